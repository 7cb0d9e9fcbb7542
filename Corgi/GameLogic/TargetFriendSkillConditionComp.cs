/*
 * Activation condition that passes when the unit resolved by GetUnit has the same unit type as the
 * owner; it also passes when no unit is resolved, and fails when the passed target is null.
 */
using System;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class TargetFriendSkillConditionComp : SkillConditionComp
    {
        public TargetFriendSkillConditionComp(IUnit caster) : base(caster)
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

            // Only UnitType is compared, so a resolved unit that is the owner itself also passes.
            if (tempTarget.UnitType != owner.UnitType)
                return 0;

            return 1;
        }
    }
}
