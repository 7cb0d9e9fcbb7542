/*
 * Adds no fields or event handlers: Load only defers to the base load and returns its result, so
 * this class differs from PassiveSkillComp only by its type.
 */
namespace Corgi.GameLogic
{
    [System.Serializable]
    public class IgnoreArmorPassiveComp : PassiveSkillComp
    {
        #region public function
        public IgnoreArmorPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if(!base.Load(code))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
