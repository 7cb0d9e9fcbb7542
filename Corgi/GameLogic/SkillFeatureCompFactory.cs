/*
 * Builds the feature subclass that matches a feature code's type. The spec is read here only to
 * pick the class, and the subclass's Load then reads it again to fill its fields. Null is returned
 * for an unknown code, a failed load or an unhandled type, and only the last of these asserts.
 */
using Corgi.Spec;

namespace Corgi.GameLogic
{
	public static class SkillFeatureCompFactory
	{
		public static SkillFeatureComp Create(long code, ActiveSkillComp skillComp)
		{
            var spec = CorgiStaticData.Instance.GetData("skillFeatureInfo", code) as SpecSkillFeatureInfo;
			if (spec == null)
				return null;

            // A recognised type whose Load fails falls through to the final return null without
            // asserting.
            if (spec.type == SkillFeatureType.AmplifyingDamage)
            {
                AmplifyingDamageSkillFeatureComp comp = new AmplifyingDamageSkillFeatureComp(skillComp);
                if (comp.Load(code))
                    return comp;
            }
			else if (spec.type == SkillFeatureType.Ignore)
			{
				IgnoreSkillFeatureComp comp = new IgnoreSkillFeatureComp(skillComp);
				if (comp.Load(code))
					return comp;
			}
            else if (spec.type == SkillFeatureType.DrainHP)
            {
                DrainHPSkillFeatureComp comp = new DrainHPSkillFeatureComp(skillComp);
                if (comp.Load(code))
                    return comp;
            }
			else if (spec.type == SkillFeatureType.Force)
			{
				ForceSkillFeatureComp comp = new ForceSkillFeatureComp(skillComp);
				if (comp.Load(code))
					return comp;
			}
            else if (spec.type == SkillFeatureType.Enhance)
            {
                EnhanceSkillFeatureComp comp = new EnhanceSkillFeatureComp(skillComp);
                if (comp.Load(code))
                    return comp;
            }
            else if (spec.type == SkillFeatureType.AmountFactor)
            {
                AmountFactorSkillFeatureComp comp = new AmountFactorSkillFeatureComp(skillComp);
                if (comp.Load(code))
                    return comp;
            }
			else
			{
				DebugUtils.Assert(false);
				return null;
			}

			return null;
		}
	}
}
