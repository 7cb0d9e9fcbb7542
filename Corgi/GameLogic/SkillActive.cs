/*
 * Active skill that also applies its passive part once per life. Entering combat, entering a
 * stage, or an OnPassive event calls InvokePassive, guarded by _isPassiveActive; death or
 * InitState clears that guard. After each InvokeActive, a skill with no casting turns left is
 * ended through DoOver and returns to Ready. A mez interrupts a skill that is still casting,
 * except while the owner is in the Silence state. DoOver is virtual so subclasses such as
 * SkillChanneling add their own cleanup.
 */
using System;
using Corgi;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillActive : Skill
    {
        /// <summary>
        /// True once the passive part is applied, so repeated enter and passive events do not stack
        /// it.
        /// </summary>
        private bool _isPassiveActive;

        public SkillActive(IUnit owner, SkillBook skillBook = null)
            : base(owner, skillBook)
        {
        }

        public SkillActive(IUnit owner, RelicItem relicItem)
            : base(owner, relicItem)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnMez, OnMez);
            _eventManager.Register(CombatEventType.OnEnterCombat, OnActive);
            _eventManager.Register(CombatEventType.OnPassive, OnActive);
            _eventManager.Register(CombatEventType.OnEnterStage, OnActive);
            _eventManager.Register(CombatEventType.OnDead, OnDead);
        }

        public override bool InitState()
        {
            _isPassiveActive = false;
            return base.InitState();
        }

        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            var result = base.InvokeActive(logNode);
            // Zero or fewer turns means the cast is finished or the skill never casts, so the
            // action is closed right after invoking.
            if (_castingTurn <= 0)
                DoOver(logNode);
            
            return result;
        }

        /// <summary>
        /// Clears the stored input and the turn counter and sets the state to Ready.
        /// </summary>
        protected virtual void DoOver(CombatLogNode logNode)
        {
            _actionInput = null;
            _castingTurn = 0;
            _actionState = ActionState.Ready;
        }

        public bool OnMez(IEventParam eventParam, CombatLogNode logNode)
        {
            // Only a skill still casting reacts. When the owner is in the Silence state the cast
            // is left running; otherwise it ends.
            if(_castingTurn > 0)
            {
                if (_owner.CheckUnitActionState(UnitActionState.Silence))
                    return false;

                DoOver(logNode);
            }

            return false;
        }

        bool OnActive(IEventParam eventParam, CombatLogNode logNode)
        {
            if (Owner.IsAlive() == false)
                return false;

            if (_isPassiveActive)
                return false;

            InvokePassive(logNode);
            _isPassiveActive = true;

            return false;
        }
        bool OnDead(IEventParam eventParam, CombatLogNode logNode)
        {
            // The flag is cleared only when the owner is actually dead, so the next enter or
            // passive event applies the passive again.
            if (Owner.IsAlive())
                return false;

            _isPassiveActive = false;

            return false;
        }
    }
}
