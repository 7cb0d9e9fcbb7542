/*
 * Restores the target's power by a percentage of the Actor's PowerRegen times stack count, logs
 * the output, then applies it through the inherited restore step.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
	public class RestorePowerRegenPercentSkillComp : RestorePowerSkillComp
	{
        public RestorePowerRegenPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);

            // Scales the Actor's PowerRegen: regen 40 at 50 percent with 2 stacks gives 40.
            output.Amount = Actor.PowerRegen * (AmountPercent / 100.0f);
            output.Amount = output.Amount * StackCount;

            RestorePowerSkillCompLogNode skillCompLogNode = new RestorePowerSkillCompLogNode(DungeonLogType.RestorePower, output);
            // Logged before applying, so a dead target still gets an entry even though
            // ApplyRestorePower then returns false.
            logNode.AddResult(skillCompLogNode);

            return ApplyRestorePower(output, skillCompLogNode);
        }
    }
}
