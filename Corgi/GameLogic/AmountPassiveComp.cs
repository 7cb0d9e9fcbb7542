/*
 * Adjusts the strength of other passive components by adding a flat amount and percentage
 * modifiers, each scaled by this component's stack count. GetAmountValue first filters by the
 * school read from param0, then accepts only certain passive kinds, and writes the result into the
 * caller's running totals.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AmountPassiveComp : PassiveSkillComp
    {
        private SkillSchoolType _schoolType;

        public AmountPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param0);
            
            return true;
        }

        public override bool GetAmountValue(PassiveSkillComp passiveComp, ref float absValue, ref float percentPlus, ref float percentMinus)
        {
            // All and None both match every school; any other value must equal the other passive's
            // school.
            if (_schoolType != SkillSchoolType.All && 
                _schoolType != SkillSchoolType.None && 
                passiveComp.SchoolType != _schoolType)
                return false;

            bool isValid = false;
            // Continuous damage and heal changers always qualify. Buff and Stat passives qualify
            // only as a positive damage Enhance or a non-positive heal Weaken.
            if(passiveComp.PassiveType == PassiveEffectType.ChangeContinuousSkillDamage || passiveComp.PassiveType == PassiveEffectType.ChangeContinuousSkillHeal)
            {
                isValid = true;
            }
            else if (passiveComp.PassiveType == PassiveEffectType.Buff ||
                     passiveComp.PassiveType == PassiveEffectType.Stat)
            {
                if(passiveComp.SkillType == SkillType.Enhance &&
                   passiveComp.SkillInst.BenefitType == SkillContinuousType.Damage &&
                   passiveComp.SCTPositive)
                {
                    isValid = true;
                }
                else if(passiveComp.SkillType == SkillType.Weaken && 
                        passiveComp.SkillInst.BenefitType == SkillContinuousType.Heal &&
                        !passiveComp.SCTPositive)
                {
                    isValid = true;
                }
            }

            if(!isValid)
                return false;

            absValue += BaseAbsolute * StackCount;

            // Positive percents add linearly: 10 with 3 stacks adds 0.3 to percentPlus.
            if (BasePercent > 0)
            {
                percentPlus += (float)BasePercent / 100 * StackCount;
            }
            else
            {
                // Zero or negative percents multiply once per stack. For example, -20 with 2
                // stacks scales percentMinus by 0.8 twice, to 0.64 of its value, while 0 leaves it
                // unchanged.
                for (int i = 0; i < StackCount; ++i)
                {
                    percentMinus *= 1 + ((float)BasePercent / 100);
                }
            }

            return true;
        }
    }
}
