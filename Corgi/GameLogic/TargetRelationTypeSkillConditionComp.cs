/*
 * Activation condition that checks the relation between the owner and the unit resolved by GetUnit
 * against a relation type read from param0. Friend and Enemy compare unit types, Self compares
 * unit indexes, and All and Dynamic always pass; any other relation type fails.
 */
using System;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class TargetRelationTypeSkillConditionComp : SkillConditionComp
    {
        /// <summary>
        /// Defaults to All until Load parses param0.
        /// </summary>
        private TargetRelationType _targetRelationType = TargetRelationType.All;

        public TargetRelationTypeSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _targetRelationType = (TargetRelationType)CorgiSpecHelper.ParseEnum(typeof(TargetRelationType), _spec.param0);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            var tempTarget = GetUnit(owner, target, output);
            // No resolved unit counts as a pass, and this is checked before the null-target test,
            // so a null target with no resolved unit still returns 1.
            if (tempTarget == null)
                return 1;

            if (target == null)
                return 0;

            if (_targetRelationType == TargetRelationType.All ||
                _targetRelationType == TargetRelationType.Dynamic)
            {
                return 1;
            }

            if (_targetRelationType == TargetRelationType.Friend)
            {
                if (tempTarget.UnitType == owner.UnitType)
                    return 1;
                else
                    return 0;
            }

            // Enemy is the exact inverse of Friend: any UnitType different from the owner's
            // passes.
            if (_targetRelationType == TargetRelationType.Enemy)
            {
                if (tempTarget.UnitType == owner.UnitType)
                    return 0;
                else
                    return 1;
            }


            if (_targetRelationType == TargetRelationType.Self)
            {
                if (tempTarget.UnitIndex == owner.UnitIndex)
                    return 1;
                else
                    return 0;
            }

            return 0;
        }
    }
}
