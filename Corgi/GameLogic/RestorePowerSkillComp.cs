/*
 * Restores power to a target from a flat amount plus attack and spell power scaled by the spec
 * factors, times the stack count. ApplyRestorePower applies the result and is reused by
 * subclasses.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
	public class RestorePowerSkillComp : ActiveSkillComp
	{
        public RestorePowerSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // Reads the actor's powers directly, bypassing the AttackPower and SpellPower
            // overrides. For example, 50 + 200 * 0.5 + 100 * 0 = 150, and two stacks make 300.
            float amount = AmountAbsolute + Actor.AttackPower * apFactor + Actor.SpellPower * spFactor;

            SkillOutputActive output = CreateSkillOutput(target);

            output.Amount = amount;
            output.Amount = output.Amount * StackCount;
            output.IgnoreDefence = true;
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            RestorePowerSkillCompLogNode skillCompLogNode = new RestorePowerSkillCompLogNode(DungeonLogType.RestorePower, output);
            logNode.AddResult(skillCompLogNode);

            return ApplyRestorePower(output, skillCompLogNode);
        }
        //---------------------------------------------------------------------
        protected bool ApplyRestorePower(SkillOutputActive output, RestorePowerSkillCompLogNode node)
        {
            IUnit target = output.Target;

            // 액션 시점에서는 체크하지 않는다
            if (!target.IsAlive())
                return false;

            // Takes AmountFinal as an int and writes it back into Amount, so the output holds the
            // value actually applied.
            int amount = output.AmountFinal;
            
            target.ChangePower(amount);

            output.Amount = amount;

            return true;
        }
    }
}
