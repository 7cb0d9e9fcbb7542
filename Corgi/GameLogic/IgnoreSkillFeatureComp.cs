/*
 * Feature that sets one ignore flag, either on the skill output (defence, enhancement, critical,
 * events, mez/blind, immunity) or on the skill comp (cooldown). It can act in the pre or the post
 * phase, but only once per pre/post pair, which _isActive tracks.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	[Serializable]
	public class IgnoreSkillFeatureComp : SkillFeatureComp
	{
		private SkillFeatureIgnoreType _ignoreType;
        /// <summary>
        /// Set by OnActive once a flag is applied; DoApplyPre clears it and then may set it, and
        /// DoApplyPost reads it and then clears it.
        /// </summary>
        private bool _isActive;
		public IgnoreSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
		{

		}

		public override bool Load(long code)
		{
			if (!base.Load(code))
				return false;

            _ignoreType = (SkillFeatureIgnoreType)CorgiSpecHelper.ParseEnum(typeof(SkillFeatureIgnoreType), _spec.param0);
            return true;
		}

		public override bool DoApplyPre(SkillOutputActive output, CombatLogNode logNode)
		{
            var result = false;
            // Reset before each pre phase so that a value left over from an earlier application
            // cannot block this one.
            _isActive = false;
            result = OnActive(output, logNode);
            return result;
		}

        public override bool DoApplyPost(SkillOutputActive output, CombatLogNode logNode)
        {
            var result = false;
            // The post phase applies the flag only if the pre phase did not, and in either case
            // the flag is cleared for the next application.
            if (!_isActive)
                result = OnActive(output, logNode);

            _isActive = false;
            return result;
        }

        /// <summary>
        /// Unlike the other features, no activation condition is checked here; the flag depends
        /// only on _ignoreType, and an unknown type returns false.
        /// </summary>
        private bool OnActive(SkillOutputActive output, CombatLogNode logNode)
        {
            if (_ignoreType == SkillFeatureIgnoreType.Defence)
                output.IgnoreDefence = true;
            else if (_ignoreType == SkillFeatureIgnoreType.Enhance)
                output.IgnoreEnhance = true;
            else if (_ignoreType == SkillFeatureIgnoreType.Critical)
                output.IgnoreCritical = true;
            else if (_ignoreType == SkillFeatureIgnoreType.CoolTime)
                output.SkillComp.IgnoreCoolTime = true;
            else if (_ignoreType == SkillFeatureIgnoreType.Event)
                output.IgnoreEvent = true;
            else if (_ignoreType == SkillFeatureIgnoreType.MezBlind)
                output.IgnoreMezBlind = true;
            else if (_ignoreType == SkillFeatureIgnoreType.Immune)
                output.IgnoreImmune = true;
            else
                return false;

            _isActive = true;

            return true;
        }
	}
}
