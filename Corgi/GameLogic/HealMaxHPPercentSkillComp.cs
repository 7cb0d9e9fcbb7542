/*
 * Heals a percentage of the target's maximum HP times the stack count. It then runs its own
 * shorter pipeline: the caster's MaxHPHealChange enhancement and ApplyHeal, with no pre features,
 * variation or critical.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealMaxHPPercentSkillComp : HealSkillComp
    {
        public HealMaxHPPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);
            // Example: MaxHP 8000, AmountPercent 5 and StackCount 2 give 800. _activeCount is not
            // applied here.
            output.Amount = target.MaxHP * (AmountPercent / 100.0f);
            output.Amount *= StackCount;

            // 회복은 강화와 무시한다.(회복상승으로 처리)
            output.IgnoreEnhance = true;

            return DoApply(output, actionInput, logNode);
        }

        /// <summary>
        /// Shares the signature of the base protected overload and hides it, so calls made from
        /// this class use this shorter version.
        /// </summary>
        protected bool DoApply(SkillOutputActive output, ActionInput actionInput, CombatLogNode logNode)
        {
            float amount = 0;
            amount = output.Amount;
            amount = Caster.ApplyEnhance(EnhanceType.MaxHPHealChange, output);
            output.Amount = amount;

            HealSkillCompLogNode healNode = new HealSkillCompLogNode(DungeonLogType.HealHP, output);

            logNode.AddResult(healNode);
            return ApplyHeal(output, actionInput, healNode);
        }

    }

}
