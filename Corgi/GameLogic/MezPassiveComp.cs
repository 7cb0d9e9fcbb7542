using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Crowd control carried by a continuous instance: param0 names the MezType and param2 its
    /// grade (0 to 4), which the target's resist roll reads.
    /// </summary>
    [System.Serializable]
    public class MezPassiveComp : PassiveSkillComp
    {
        private MezType _mezType;
        private int _mezGrade;

        public MezPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public MezType MezType
        {
            get { return _mezType; }
        }

        public int MezGrade
        {
            get { return _mezGrade; }
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _mezType = (MezType)CorgiSpecHelper.ParseEnum(typeof(MezType), _spec.param0);
            _mezGrade = (int)_spec.param2;

            return true;
        }

        public override string GetSCTKey()
        {
            return CorgiString.Format("Mez_{0}", _mezType);
        }
    }
}
