/*
 * Removes every buff and debuff on one target whose caster has this comp's caster's UnitIndex,
 * marks each Dead, then calls OnUpdateContinuous once. It derives from DispelSkillComp but
 * replaces that DoApply entirely. The IsDispel flag, the AmountAbsolute limit, the dispel log
 * nodes and the OnDispel events therefore play no part here.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DispelOwnContinuousSkillComp : DispelSkillComp
    {
        public DispelOwnContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            long code = AmountAbsolute;

            // Finishes every buff and debuff on target that this caster applied, matching by
            // UnitIndex.
            for (int i = target.BuffList.Count - 1; i >= 0; i--)
            {
                var inst = target.BuffList[i];
                if (Caster.UnitIndex == inst.Caster.UnitIndex)
                {
                    inst.State = SkillInstState.Dead;
                }
            }

            for (int i = target.DebuffList.Count - 1; i >= 0; i--)
            {
                var inst = target.DebuffList[i];
                if (Caster.UnitIndex == inst.Caster.UnitIndex)
                {
                    inst.State = SkillInstState.Dead;
                }
            }
            target.OnUpdateContinuous(logNode);

            return true;
        }
    }
}
