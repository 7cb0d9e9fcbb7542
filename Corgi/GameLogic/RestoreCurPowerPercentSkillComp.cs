/*
 * Restores power in proportion to the target's current power, multiplies it by the stack count,
 * and applies it through ApplyRestorePower.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
	public class RestoreCurPowerPercentSkillComp : RestorePowerSkillComp
	{
        public RestoreCurPowerPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);

            // For example, CurPower 5000 at 20 percent gives 1000, and three stacks on the next
            // line make 3000.
            output.Amount = (float)target.CurPower * (float)AmountPercent / 100.0f; // int형 곱셈은 오버플로우 난다;;
            output.Amount = output.Amount * StackCount;
            // Defence, enhancement and critical are all bypassed for restores.
            output.IgnoreDefence = true;
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            RestorePowerSkillCompLogNode skillCompLogNode = new RestorePowerSkillCompLogNode(DungeonLogType.RestorePower, output);
            logNode.AddResult(skillCompLogNode);

            return ApplyRestorePower(output, skillCompLogNode);
        }
    }
}
