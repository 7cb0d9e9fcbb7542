/*
 * Pre-output feature that, when its condition passes, computes a changed value of one stat of the
 * skill's owner and hands it to the owner as a temporary stat through ApplyTempStat. The stat type
 * comes from param0, the change type from param1 and the amount from param2.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class EnhanceSkillFeatureComp : SkillFeatureComp
    {
        private StatType _statType;
        private StatChangeType _changeType;
        private float _changeValue;

        public EnhanceSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _statType = (StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), _spec.param0);
            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param1);
            _changeValue = _spec.param2;

            return true;
        }

        public override bool DoApplyPre(SkillOutputActive output, CombatLogNode logNode)
        {
            var target = output.Target;

            int active = 0;
            active = CheckActive(target, output, logNode);
            if (active <= 0)
                return false;

            // The change scales with activations. Absolute adds active * _changeValue. Percent
            // treats that product as a fraction: with stat 200, _changeValue 0.1 and active 2,
            // modStat is 200 + (int)(200 * 0.2) = 240. Fractions are truncated toward zero.
            float v = active * _changeValue;
            int tempStat = _skillComp.Owner.GetStat(_statType);
            int modStat = tempStat;
            // Any other change type leaves modStat equal to the current stat, and that value is
            // still passed to ApplyTempStat.
            if (_changeType == StatChangeType.Absolute)
            {
                modStat = tempStat + (int)v;
            }
            else if (_changeType == StatChangeType.Percent)
            {
                modStat = tempStat + (int)(tempStat * v);
            }

            _skillComp.Owner.ApplyTempStat(_statType, modStat);

            return true;
        }
    }
}
