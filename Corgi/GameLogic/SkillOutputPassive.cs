/*
 * Output of a passive skill. The skill instance serves as the skill actor and as the source of the
 * caster, and the passive component and target are stored alongside it. The output is never
 * immune, and Load looks up on-passive spec data for positive codes only.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillOutputPassive : GameObject<SpecSkillOnPassiveInfo>, ISkillOutput
    {
        private SkillInst _inst;
        private PassiveSkillComp _skillComp;
        private IUnit _target;

        public SkillOutputPassive(SkillInst skillInst, PassiveSkillComp skillComp, IUnit target)
        {
            _inst = skillInst;
            _skillComp = skillComp;
            _target = target;
        }

        public IUnit Caster
        {
            // The caster is read through the instance on every call, so a null instance throws
            // here.
            get {return _inst.Caster;}
        }

        public ISkillActor SkillActor
        {
            get { return _inst; }
        }

        public ISkillComp SkillComp
        {
            get { return _skillComp; }
        }
        public PassiveSkillComp PassiveSkillComp
        {
            get { return _skillComp; }
        }
        public IUnit Target { get {return _target;} }

        public bool IsImmune => false;

        public override bool Load(long code)
        {
            if (code <= 0)
            {
                return true;
            }

            // Here the spec lookup happens before the caster check, and a missing caster only
            // triggers a debug assert.
            _spec = (SpecSkillOnPassiveInfo)CorgiStaticData.Instance.GetData("skillOnPassiveInfo", code);
            if (Caster == null) DebugUtils.Assert(false);
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            return true;
        }
    }
}
