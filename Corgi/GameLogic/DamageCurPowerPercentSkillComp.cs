/*
 * Deals damage equal to a percentage of the target's own CurPower, scaled by _activeCount and
 * StackCount. The result goes straight into the shared DamageSkillComp.ApplyDamage pipeline, so
 * the base DoApply's caster-side enhance, critical and variation steps never run on it.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DamageCurPowerPercentSkillComp : DamageSkillComp
    {
        public DamageCurPowerPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);
            // Example: CurPower 50, AmountPercent 10 and _activeCount 1 give 5 before StackCount.
            output.Amount = (target.CurPower * AmountPercent / 100.0f) * _activeCount;
            output.Amount *= StackCount;

            // 데미지는 방어력과 무시한다.
            output.IgnoreDefence = true;
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            DungeonLogType logType = DungeonLogType.DamageHP;

            DamageSkillCompLogNode dmgNode = new DamageSkillCompLogNode(logType, output);
            logNode.AddResult(dmgNode);
            // Returns false only when ApplyDamage finds the target already dead; an immune target
            // still yields true.
            bool beDead = DamageSkillComp.ApplyDamage(this, output, actionInput, dmgNode);
            if (beDead == false)
            {
                return false;
            }
            return true;
        }
    }
}
