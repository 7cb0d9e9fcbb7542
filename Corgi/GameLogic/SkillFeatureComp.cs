/*
 * Base for skill features. It loads its spec from the skill feature table, optionally builds one
 * activation condition comp, and provides CheckActive along with two virtual hooks, pre and post
 * output, which by default do nothing and return false. Subclasses call base.Load first and then
 * read their own params from _spec.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillFeatureComp : GameObject<SpecSkillFeatureInfo>
    {
        protected SkillFeatureType _type;
        protected ActiveSkillComp _skillComp;
		protected SkillConditionComp _conditionComp;

        public SkillFeatureComp(ActiveSkillComp skillComp)
        {
            _skillComp = skillComp;
        }

        public override bool Load(long code)
        {
            _spec = CorgiStaticData.Instance.GetData("skillFeatureInfo", code) as SpecSkillFeatureInfo;
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            _type = _spec.type;

			// A code of 0 or less means no condition. A condition whose Load fails is dropped,
			// which makes CheckActive treat the feature as always active.
			if (_spec.activeConditionCode > 0)
			{
				_conditionComp = SkillConditionCompFactory.Create(_spec.activeConditionCode, _skillComp.Owner);
				if (_conditionComp != null && _conditionComp.Load(_spec.activeConditionCode) == false)
					_conditionComp = null;
			}

            return true;
        }

        // output 세팅될 때
        public virtual bool DoApplyPre(SkillOutputActive output, CombatLogNode logNode)
        {
            return false;
        }

        // output 세팅값을 사용
        public virtual bool DoApplyPost(SkillOutputActive output, CombatLogNode logNode)
        {
            return false;
        }

		public int CheckActive(IUnit target, ISkillOutput output, CombatLogNode logNode)
		{
			// Returns an activation count rather than a bool: the shown features treat 0 or less
			// as inactive and scale their effects by positive values, and with no condition the
			// count is 1.
			if (_conditionComp == null)
				return 1;

			return _conditionComp.CheckActive(_skillComp.Owner, target, output, logNode);
		}
    }
}
