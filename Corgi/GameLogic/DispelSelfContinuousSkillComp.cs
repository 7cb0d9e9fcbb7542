/*
 * Ends or shrinks the continuous instance that owns this component. A dispel amount of -1 kills
 * it, and any other value removes that many stacks through DoStack with a negated count.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DispelSelfContinuousSkillComp : DispelSkillComp
    {
        public DispelSelfContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillInst inst = Actor as SkillInst;
            if (inst == null)
            {
                return false;
            }

            long amountDispel = AmountAbsolute;

            // Example: AmountAbsolute 2 calls DoStack(-2). The method returns false on every path.
            if (amountDispel == -1)
            {
                inst.State = SkillInstState.Dead;
            }
            else
            {
                inst.DoStack((int)(-1*amountDispel));
            }

            // Refreshes the caster's continuous effects, not the target's.
            Caster.OnUpdateContinuous(logNode);
            return false;
        }
    }

}
