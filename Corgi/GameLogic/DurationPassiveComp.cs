/*
 * Changes the duration of matching skill instances by a flat amount and a percent, each multiplied
 * by the stack count. Load reads a benefit type filter from param0 and a school filter from
 * param1.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DurationPassiveComp : PassiveSkillComp
    {
        private SkillContinuousType _continuousType;
        private SkillSchoolType _schoolType;

        public DurationPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _continuousType = (SkillContinuousType)CorgiSpecHelper.ParseEnum(typeof(SkillContinuousType), _spec.param0);
            _schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param1);
            return true;
        }

        public override bool GetDurationValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            // None matches every benefit type and All matches every school; a mismatch returns
            // true with nothing added.
            if (_continuousType != SkillContinuousType.None && _continuousType != inst.BenefitType)
                return true;
            if (_schoolType != SkillSchoolType.All && _schoolType != inst.SchoolType)
                return true;

            absValue += BaseAbsolute * StackCount;

            // BasePercent is added without scaling, so 10 with 2 stacks adds 20.
            percentValue += BasePercent * StackCount;
            return true;
        }
    }
}
