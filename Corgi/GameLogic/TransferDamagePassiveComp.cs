/*
 * Moves incoming damage elsewhere. Load builds a damage skill component from spec param2,
 * targeting the side named by param0. On OnBeingPreHit carrying an active skill output, the
 * passive logs itself, runs that damage component with the incoming output, and then zeroes the
 * incoming output.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    /**
    * 받는 데미지 전가 스킬
    */
    [Serializable]
    public class TransferDamagePassiveComp : PassiveSkillComp
    {
        private DamageSkillOutputSkillComp _dmgComp = null;

        public TransferDamagePassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {

        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            SkillTargetType targetType = (SkillTargetType)(int)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), _spec.param0);
            long dmgSkillCode = (long)_spec.param2;
            // A damage skill code of zero or less asserts and fails Load.
            if (dmgSkillCode <= 0)
            {
                DebugUtils.Assert(false);
                return false;
            }

            _dmgComp = (DamageSkillOutputSkillComp)SkillCompFactory.CreateSkillComp(Owner, Owner, Actor, dmgSkillCode);
            if (_dmgComp == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // The target type from param0 decides whom the transferred damage hits.
            _dmgComp.SetTargetList(targetType);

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
            // Only events that carry an active skill output trigger the transfer.
            if (outputEventParam == null)
            {
                return false;
            }
            SkillOutputActive srcSkillOutput = outputEventParam.Output as SkillOutputActive;
            if (srcSkillOutput == null)
            {
                return false;
            }

            // 메인 패시브 로그
            SkillOutputPassive skillOutput = this.CreateSkillOutput(srcSkillOutput.Target);
            skillOutput.Load(Code);
            PassiveSkillCompLogNode node = new PassiveSkillCompLogNode(DungeonLogType.MASTER, skillOutput);
            logNode.AddResult(node);

            // 데미지 처리
            _dmgComp.DoApply(srcSkillOutput, node);
            // Zeroed only after the damage component has used the output, so the transferred
            // damage is computed from the original values.
            srcSkillOutput.SetZero();
            
            
            return true;
        }


    }
}
