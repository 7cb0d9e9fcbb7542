/*
 * Drains the target's power by the cost of the skill that produced this component. It reuses the
 * restore-power path with a negative amount. Nested SkillInst actors are unwrapped through their
 * SkillActor links until a Skill is found. If the chain ends at anything else, nothing is applied
 * and false is returned.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ConsumePowerSkillComp : RestorePowerSkillComp
    {
        public ConsumePowerSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            float amount = 0f;
            ISkillActor skillActor = _actor;
            // Walks outward from the actor. Each SkillInst is replaced by its own SkillActor, and
            // the walk stops at a Skill, a null link or any other actor type.
            while (skillActor != null)
            {
                if (skillActor is Skill)
                {
                    break;
                }
                SkillInst skillInst = skillActor as SkillInst;
                if (skillInst == null)
                {
                    break;
                }
                skillActor = skillInst.SkillActor;
            }

            if (skillActor == null || !(skillActor is Skill))
            {
                return false;
            }
            Skill skill = skillActor as Skill;

            // The cost is negated so the restore path lowers power: a PowerCost of 30 becomes -30.
            amount = -1 * skill.PowerCost;

            SkillOutputActive output = CreateSkillOutput(target);
            output.Amount = amount;

            output.Amount = output.Amount;

            // These flags mark the output so later stages can skip defence, enhancement and
            // critical handling.
            output.IgnoreDefence = true;
            output.IgnoreEnhance = true;
            output.IgnoreCritical = true;

            // The result node is logged as ConsumePower and attached to the parent node before the
            // power change is applied.
            RestorePowerSkillCompLogNode restoreNode = new RestorePowerSkillCompLogNode(DungeonLogType.ConsumePower, output);
            logNode.AddResult(restoreNode);
            return ApplyRestorePower(output, restoreNode);
        }
    }
}
