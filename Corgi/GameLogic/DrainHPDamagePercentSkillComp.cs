/*
 * Heals by a percentage of the damage carried in another skill's output. It uses the heal
 * pipeline, with events suppressed on the new output.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DrainHPDamagePercentSkillComp : HealSkillComp
    {
        public DrainHPDamagePercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
        {
            SkillOutputActive outputActive = output as SkillOutputActive;

            if (outputActive == null || outputActive.Amount <= 0.0f)
            {
                return false;
            }

            // Example: 600 damage at AmountPercent 20 heals 120. Zero, negative or non-active
            // outputs heal nothing and return false.
            float damage = outputActive.Amount * (AmountPercent/100.0f);

            if (damage <= 0.0f)
            {
                return false;
            }

            SkillOutputActive outputHeal = CreateSkillOutput(target);
            outputHeal.Amount = damage;

            // 재귀 호출 방지
            outputHeal.IgnoreEvent = true;

            // A null action input is passed on, so the heal path's aggro lookup gets null.
            return DoApply(outputHeal, null, logNode);
        }
    }
}
