/*
 * Adds its base absolute and percent values, times its stack count, to a skill's power cost
 * totals. It applies only when the skill's school equals the one Load reads from param0, or to
 * every skill when that value is All.
 */
namespace Corgi.GameLogic
{
    [System.Serializable]
    public class ReducePowerCostPassiveComp : PassiveSkillComp
    {
        #region field
        SkillSchoolType _schoolType;
        #endregion


        #region public function
        public ReducePowerCostPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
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

            _schoolType = (SkillSchoolType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param0);

            return true;
        }

        /// <summary>
        /// Always returns true, whether or not it contributed. For example, BaseAbsolute 2 and
        /// BasePercent 5 with 3 stacks add 6 and 15 to the two totals.
        /// </summary>
        public override bool GetPowerCostValue(Skill skill, ref float absValue, ref float percentValue)
        {
            SkillSchoolType schoolType = skill.SchoolType;
            if (_schoolType == SkillSchoolType.All)
            {
                absValue += BaseAbsolute * StackCount;
                percentValue += BasePercent * StackCount;
            }
            else if (_schoolType == schoolType)
            {
                absValue += BaseAbsolute * StackCount;
                percentValue += BasePercent * StackCount;
            }
            return true;
        }
 
        #endregion
    }
}
