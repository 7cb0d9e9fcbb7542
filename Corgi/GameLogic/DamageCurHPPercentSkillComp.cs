/*
 * Deals damage equal to a percentage of the target's current HP, multiplied by the activation and
 * stack counts. It sets the flags that skip defence, enhancement and critical, and logs the hit
 * under DamageHP.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DamageCurHPPercentSkillComp : DamageSkillComp
    {
        public DamageCurHPPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);

            float rate = AmountPercent;
            // 그레이드 5이상의 대상에게는 참여인원에 따라서 레이드의경우 공격력 감소
            if (target.UnitGrade >= 5)
            {
                DungeonManager manager = DungeonManager.Instance;
                if (manager != null && manager.GetCurDungeon() != null)
                {
                    var raid = manager.GetCurDungeon() as Raid;
                    if (raid != null)
                        rate /= raid.MaxPlayer; // 파티 변경시 레이드 규정상 파티원 수는 줄지 않음.
                }
            }
            // Example: CurHP 5000 and AmountPercent 10 against a grade 5 target in a raid with
            // MaxPlayer 4 give a rate of 2.5. That makes 5000 * 2.5 / 100 = 125, then multiplied
            // by _activeCount and StackCount.
            output.Amount = (target.CurHP * rate / 100.0f) * _activeCount;
            output.Amount *= StackCount;

            output.IgnoreDefence = true;
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            DungeonLogType logType = DungeonLogType.DamageHP;

            DamageSkillCompLogNode dmgNode = new DamageSkillCompLogNode(logType, output);
            logNode.AddResult(dmgNode);
            // ApplyDamage returns false only when the target was already dead. So this result
            // reports whether damage was processed, not whether the target died.
            bool beDead = DamageSkillComp.ApplyDamage(this, output, actionInput, dmgNode);
            if (beDead == false)
            {
                return false;
            }
            return true;
        }
    }

}
