/*
 * Heals by a share of another skill's output. The plain DoApply always fails; only the overload
 * given a SkillOutputActive heals. It heals AmountPercent percent of that output's Amount plus
 * AmountAbsolute, so 400 at 50 percent plus 10 gives 210, then runs HealSkillComp's pipeline.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealSkillOutputSkillComp : HealSkillComp
    {
        public HealSkillOutputSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            return false;
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput skillOutput, CombatLogNode logNode)
        {
            SkillOutputActive outputActive = skillOutput as SkillOutputActive;
            if (outputActive == null)
            {
                return false;
            }
            SkillOutputActive output = CreateSkillOutput(target);
            output.Load(Code);
            // 참조한 것에 일정 비율로 적용
            output.Amount = outputActive.Amount * AmountPercent / 100.0f + AmountAbsolute;

            // These flags are set on the new output, not on the source one.
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            // That pipeline applies critical regardless of IgnoreCritical, while IgnoreEnhance
            // skips only the target's InputMaxHPHealChange.
            return DoApply(output, actionInput, logNode);
        }
    }

}
