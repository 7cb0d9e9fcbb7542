/*
 * Pre-output feature that, when its condition passes, marks the output as a forced critical.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	[Serializable]
	public class ForceSkillFeatureComp : SkillFeatureComp
	{
		private SkillFeatureForceType _forceType;

		public ForceSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
		{

		}

		public override bool Load(long code)
		{
			if (!base.Load(code))
				return false;

            _forceType = (SkillFeatureForceType)CorgiSpecHelper.ParseEnum(typeof(SkillFeatureForceType), _spec.param0);
            return true;
		}

		public override bool DoApplyPre(SkillOutputActive output, CombatLogNode logNode)
		{
			var target = output.Target;

			int active = 0;;
			active = CheckActive(target, output, logNode);

			if (active <= 0)
				return false;

			// Critical is the only force type handled; any other type returns false and leaves the
			// output unchanged.
			if (_forceType == SkillFeatureForceType.Critical)
				output.ForceCritical = true;
			else
				return false;

			return true;
		}
	}
}
