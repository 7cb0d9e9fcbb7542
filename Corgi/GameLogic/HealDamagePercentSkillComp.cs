/*
 * Heals the target by the amount of a referenced active output, weighted by apFactor plus
 * spFactor. It calls ApplyHeal directly and skips the caster-side steps of the base DoApply.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealDamagePercentSkillComp : HealSkillComp
    {
        public HealDamagePercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
        {
            SkillOutputActive activeOutput = output as SkillOutputActive;
            float healAmount = 0.0f;
            SkillOutputActive healOutput = CreateSkillOutput(target);
            HealSkillCompLogNode healNode = new HealSkillCompLogNode(DungeonLogType.HealHP, healOutput);

            // Example: a source amount of 500 with apFactor 0.2 and spFactor 0.1 gives (int)(100 +
            // 50) = 150. A non-active output returns false with nothing logged.
            if (activeOutput != null)
            {
                // 계산되지 않은 순수 대미지 량만 가져온다.
                healAmount = (int)(activeOutput.Amount * apFactor + activeOutput.Amount * spFactor);
            }
            else
            {
                return false;
            }

            healOutput.Amount = healAmount;
            // This skips the target's InputMaxHPHealChange step, while the IncomingHeal
            // enhancement in ApplyHeal still runs.
            healOutput.IgnoreEnhance = true;

            logNode.AddResult(healNode);
            return ApplyHeal(healOutput, actionInput, healNode);
        }
    }

}
