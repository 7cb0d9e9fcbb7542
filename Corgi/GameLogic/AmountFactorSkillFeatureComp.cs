/*
 * Skill feature that runs before a skill's output is set and, when its condition passes, zeroes
 * the weaker of the active skill's attack power and spell power so that only the stronger one
 * counts.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AmountFactorSkillFeatureComp : SkillFeatureComp
    {
        public AmountFactorSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            return true;
        }

        public override bool DoApplyPre(SkillOutputActive output, CombatLogNode logNode)
        {
            var target = output.Target;
            if (CheckActive(target, output, logNode) <= 0)
                return false;

            // Returns false when the output's skill comp is not an ActiveSkillComp, since only
            // that type carries the two power values.
            ActiveSkillComp skillComp = null;
            if (output.SkillComp is ActiveSkillComp)
                skillComp = (ActiveSkillComp)output.SkillComp;

            if (skillComp == null)
                return false;

            // A tie goes to the else branch: with AttackPower 50 and SpellPower 50, AttackPower
            // becomes 0. The change is written to the skill comp itself, not to the output.
            if (skillComp.AttackPower > skillComp.SpellPower)
                skillComp.SpellPower = 0;
            else
                skillComp.AttackPower = 0;

            return true;
        }
    }
}
