/*
 * Skill that stays in the Casting state for several turns. DoAction starts it: it sets Casting,
 * loads CastingTurn, stores the input, runs the first tick and starts the cooldown. Each
 * DoPreAction during casting takes one turn off and runs another tick, or cancels the channel when
 * the target has died. Skill instances registered through RegisterRef belong to the channel.
 * OnCasterTurn forwards the caster's turn to each of them, and DoOver marks them dead and drops
 * them.
 */
using System;
using System.Collections.Generic;
using Corgi;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillChanneling : SkillActive
    {
        /// <summary>
        /// Instances tied to the running channel; emptied by every DoOver.
        /// </summary>
        List<SkillInst> _skillInstList = new List<SkillInst>();

        public SkillChanneling(IUnit owner, SkillBook skillBook = null)
            : base(owner, skillBook)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnFinishStage, OnFinishStage);
            _eventManager.Register(CombatEventType.OnCasterTurn, OnCasterTurn);
        }

        public void RegisterRef(SkillInst inst)
        {
            _skillInstList.Add(inst);
        }

        /// <summary>
        /// With CastingTurn 3, DoAction runs one tick, and then DoPreAction runs three more as the
        /// counter goes 2, 1, 0. The last tick ends the channel.
        /// </summary>
        public override ActionProgress DoPreAction(CombatLogNode logNode)
        {
            if (ActionState == ActionState.Casting)
            {
                DebugUtils.Assert(_castingTurn > 0);
                _castingTurn -= 1;

                // A dead target cancels before the tick: a CancelCasting entry is logged, the
                // channel ends, and Doing is returned.
                if (_actionInput.TargetIndex >= 0 && !_actionInput.CheckTargetAlive())
                {
                    CancelCastingLogNode noTargetLogNode = new CancelCastingLogNode(DungeonLogType.CancelCasting, _owner, this);
                    logNode.AddResult(noTargetLogNode);
                    DoOver(logNode);

                    return ActionProgress.Doing;
                }
            }

            // Each tick is logged in its own Channeling node added under the caller's node.
            ChannelingLogNode castingLogNode = new ChannelingLogNode(DungeonLogType.Channeling, _owner, this, _actionInput);

            var result = InvokeActive(castingLogNode);
            logNode.AddResult(castingLogNode);
            // When the counter hits zero, the tick has already called DoOver through
            // SkillActive.InvokeActive. This second call finds the instance list empty and only
            // resets the state again.
            if (_castingTurn <= 0)
                DoOver(logNode);
            else if (_actionInput.TargetIndex > 0 && !_actionInput.CheckTargetAlive())
            {
                CancelCastingLogNode noTargetLogNode = new CancelCastingLogNode(DungeonLogType.CancelCasting, _owner, this);
                logNode.AddResult(noTargetLogNode);
                DoOver(logNode);
            }

            return result;
        }

        /// <summary>
        /// Passive skills, skills that are not Ready, and a CastingTurn of zero or less are
        /// rejected with an assert and Error.
        /// </summary>
        public override ActionProgress DoAction(ActionInput input, CombatLogNode logNode)
        {
            if (ActivateType == ActionActivateType.Passive)
            {
                DebugUtils.Assert (false);
                return ActionProgress.Error;
            }

            if(ActionState != ActionState.Ready)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }

            IUnit targetUnit = null;
            if (input.TargetIndex >= 0)
            {
                targetUnit = Singleton<DungeonManager>.Instance.GetUnit(input.TargetIndex);
            }

            if (CastingTurn <= 0)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }

            // State and counter must be set before invoking, or the base InvokeActive would see
            // zero turns and end the channel at once.
            _actionState = ActionState.Casting;
            _castingTurn = this.CastingTurn;
            _actionInput = input;

            var result = InvokeActive(logNode);

            // The cooldown starts when the channel begins, not when it ends.
            ApplyCoolTime();

            if (input.TargetIndex > 0 && !input.CheckTargetAlive())
            {
                CancelCastingLogNode noTargetLogNode = new CancelCastingLogNode(DungeonLogType.CancelCasting, _owner, this);
                logNode.AddResult(noTargetLogNode);
                DoOver(logNode);

                // The channel is cancelled after its first tick because the target died, and the
                // call still reports Hold.
                return ActionProgress.Hold;
            }

            return result;
        }

        /// <summary>
        /// The base result is discarded and Hold is always returned, so every tick reports the
        /// channel as ongoing.
        /// </summary>
        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            var result = base.InvokeActive(logNode);

            return ActionProgress.Hold;
        }

        /// <summary>
        /// Succeeds only while casting turns remain; otherwise nothing changes and false is
        /// returned.
        /// </summary>
        public override bool CancelCasting(CombatLogNode logNode)
        {
            if (_castingTurn <= 0)
                return false;

            DoOver(logNode);

            return true;
        }

        /// <summary>
        /// Each tied instance is marked Dead, its duration reset, and its target's continuous
        /// effects updated. The list is then cleared so a repeated DoOver does nothing more.
        /// </summary>
        protected override void DoOver(CombatLogNode logNode)
        {
            base.DoOver(logNode);

            foreach (var inst in _skillInstList)
            {
                inst.State = SkillInstState.Dead;
                inst.ResetDurationOver();
                inst.Target.OnUpdateContinuous(logNode);
            }

            _skillInstList.Clear();
        }

        #region Event

        /// <summary>
        /// The cooldown is saved before DoOver and restored after it, so ending the channel at
        /// stage end leaves the remaining cooldown as it was.
        /// </summary>
        private bool OnFinishStage(IEventParam eventParam, CombatLogNode logNode)
        {
            int cool = _curCoolTime;
            DoOver(logNode);
            _curCoolTime = cool;
            return false;
        }

        bool OnCasterTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            for (int i = 0; i < _skillInstList.Count; ++i)
            {
                var skillInst = _skillInstList[i];
                // Null entries are skipped rather than removed.
                if (skillInst == null)
                    continue;

                skillInst.OnEvent(CombatEventType.OnCasterTurn, eventParam, logNode);
            }

            return false;
        }
        #endregion
    }

}
