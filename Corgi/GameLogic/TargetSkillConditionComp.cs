/*
 * Activation condition that passes only when the unit resolved by GetUnit is the passed target,
 * compared by unit index; no resolved unit passes and a null target fails.
 */
using System;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class TargetSkillConditionComp : SkillConditionComp
    {

        public TargetSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            var tempTarget = GetUnit(owner, target, output);
            if (tempTarget == null)
                return 1;

            if (target == null)
                return 0;

            // Units are matched by UnitIndex, not by reference.
            if (target.UnitIndex != tempTarget.UnitIndex)
                return 0;

            return 1;
        }
    }
}
