/*
 * Scales the aggro a target holds, using a rate built from AmountPercent and applied through the
 * caster's ChangeAggro.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AggroPercentOnMeSkillComp : ActiveSkillComp
    {
        public AggroPercentOnMeSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        //
        // target에게 나에게 있는 어그로의 percentage만큼 어그로를 채워준다.
        //
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            float rate = 1f;
            // Example: AmountPercent 30 gives a rate of 1.3, and AmountPercent -100 gives 0.
            rate = 1f + AmountPercent / 100f;

            return Caster.ChangeAggro(target, rate, logNode);
        }
    }

}
