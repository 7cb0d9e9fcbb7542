/*
 * Post-output feature that, when its condition passes, scales up the finished output amount by a
 * modifier for each activation, with an optional cap.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AmplifyingDamageSkillFeatureComp : SkillFeatureComp
    {
        /// <summary>
        /// _mod, from param2, is the fraction added per activation; _maxMod, from param3, caps the
        /// product, and 0 or less means no cap.
        /// </summary>
        private float _mod;
        private float _maxMod;

        public AmplifyingDamageSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _mod = _spec.param2;
            _maxMod = _spec.param3;
            return true;
        }

        public override bool DoApplyPost(SkillOutputActive output, CombatLogNode logNode)
        {
            int active = 0;
            active = CheckActive(output.Target, output, logNode);

            if (active <= 0)
                return false;

            // The condition result is a multiplier: with _mod 0.1, active 3 and _maxMod 0.25, mod
            // is 0.3 and is clamped to 0.25, so an Amount of 200 becomes 250.
            float mod = _mod * active;
            if (_maxMod > 0f && _maxMod < mod)
                mod = _maxMod;

            output.Amount = output.Amount + output.Amount * mod; ;

            return true;
        }
    }
}
