/*
 * Marks every buff and debuff on the target whose Code equals AmountAbsolute as Dead. It then
 * calls OnUpdateContinuous once, after both lists are scanned.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DispelContinuousSkillComp : ActiveSkillComp
    {
        public DispelContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // Here AmountAbsolute is used as an effect code, not an amount. All matches are
            // marked, with no count limit, no log entries and no OnDispel events.
            long code = AmountAbsolute;

            for (int i = target.BuffList.Count - 1; i >= 0; i--)
            {
                var inst = target.BuffList[i];
                if (inst.Code == code)
                {
                    inst.State = SkillInstState.Dead;
                }
            }

            for (int i = target.DebuffList.Count - 1; i >= 0; i--)
            {
                var inst = target.DebuffList[i];
                if (inst.Code == code)
                {
                    inst.State = SkillInstState.Dead;
                }
            }

            target.OnUpdateContinuous(logNode);

            return true;
        }
    }

}
