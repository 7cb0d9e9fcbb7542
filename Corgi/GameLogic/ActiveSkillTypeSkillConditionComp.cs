/*
 * Defines a skill condition that loads a condition type from the spec's first parameter and passes
 * only when the triggering active output was a critical hit.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActiveSkillTypeSkillConditionComp : SkillConditionComp
    {
        ActiveSkillConditionType _conType;

        public ActiveSkillTypeSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            bool isResult = base.Load(code);

            if (isResult == false)
                return false;

            // Parses param0 into an ActiveSkillConditionType. base.Load must succeed first because
            // it fills _spec.
            _conType = (ActiveSkillConditionType)CorgiSpecHelper.ParseEnum(typeof(ActiveSkillConditionType), _spec.param0);

            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit caster = GetUnit(owner, target, output);


            // Outputs that are not SkillOutputActive never pass. The result is 1 for pass and 0
            // for fail.
            SkillOutputActive outputActive = output as SkillOutputActive;

            if (outputActive == null)
                return 0;

            if (outputActive.IsCritical)
                return 1;

            return 0;
        }
    }
}
