/*
 * Adds its base absolute and percent values, times its stack count, to a mez total for matching
 * skill instances. Load reads a continuous-type filter from param0 and a school filter from
 * param1; a value of All on either one turns that filter off.
 */
namespace Corgi.GameLogic
{
    [System.Serializable]
    public class MezGradePassiveComp : PassiveSkillComp
    {
        #region field
        private SkillContinuousType _continuousType;
        private SkillSchoolType _schoolType;
        #endregion


        #region public function
        public MezGradePassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }
        #endregion


        #region public function
        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _continuousType = (SkillContinuousType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SkillContinuousType), _spec.param0);
            _schoolType = (SkillSchoolType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param1);

            return true;
        }

        /// <summary>
        /// Always returns true, including when a filter rejects the instance and the totals are
        /// left unchanged. For example, BaseAbsolute 5 and BasePercent 10 with 3 stacks add 15 and
        /// 30, the percent being added as is without dividing by 100.
        /// </summary>
        public override bool GetMezValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            if (_continuousType != SkillContinuousType.All)
            {
                if (_continuousType != inst.BenefitType)
                {
                    return true;
                }
            }

            if (_schoolType != SkillSchoolType.All)
            {
                if (_schoolType != inst.SchoolType)
                {
                    return true;
                }
            }

            absValue += BaseAbsolute * StackCount;
            percentValue += BasePercent * StackCount;

            return true;
        }

        #endregion
    }
}
