/*
 * Turns an incoming active skill output into a heal. Load builds a heal comp from the spec and
 * sets its target type. On each pre-hit event that carries an active skill output, OnBeingPreHit
 * logs a passive entry and runs that heal comp against the output. OnBeingPreHit uses the heal
 * comp without a null check, so Load must have succeeded first. Unlike the damage-transfer
 * passive, it does not zero the source output.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    /**
    * 받거나 주는 힐 대상 변경
    */
    [Serializable]
    public class TransferHealPassiveComp : PassiveSkillComp
    {
        private HealSkillOutputSkillComp _healComp = null;

        public TransferHealPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            // param0 gives the heal targets, and param2 gives the heal comp's code, which must be
            // positive.
            SkillTargetType targetType = (SkillTargetType)(int)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), _spec.param0);
            long healSkillCode = (long)_spec.param2;
            if (healSkillCode <= 0)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // A factory result that is not a HealSkillOutputSkillComp throws on this cast.
            _healComp = (HealSkillOutputSkillComp)SkillCompFactory.CreateSkillComp(Owner, Owner, Actor, healSkillCode);
            if (_healComp == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // The heal's targets come from the spec's target type, not from whoever the hit was
            // aimed at.
            _healComp.SetTargetList(targetType);

            return true;
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnBeingPreHit, this.OnBeingPreHit);
        }

        private bool OnBeingPreHit(IEventParam eventParam, CombatLogNode logNode)
        {
            // 아웃풋이 없으면 실행하지 않음
            EventParamSkillOutput outputEventParam = eventParam as EventParamSkillOutput;
            if (outputEventParam == null)
            {
                return false;
            }
            // Outputs that are not active skill outputs are ignored.
            SkillOutputActive srcSkillOutput = outputEventParam.Output as SkillOutputActive;
            if (srcSkillOutput == null)
            {
                return false;
            }

            // 메인 패시브 로그
            SkillOutputPassive skillOutput = this.CreateSkillOutput(srcSkillOutput.Target);
            skillOutput.Load(Code);
            // The heal comp's results are added under this node, so they nest beneath the
            // passive's log entry.
            PassiveSkillCompLogNode node = new PassiveSkillCompLogNode(DungeonLogType.MASTER, skillOutput);
            logNode.AddResult(node);

            // 힐 처리
            _healComp.DoApply(srcSkillOutput, node);

            // Returns true only when the heal was run.
            return true;
        }
    }
}
