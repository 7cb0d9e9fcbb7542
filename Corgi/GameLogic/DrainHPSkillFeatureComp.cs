/*
 * Post-output feature that, when its condition passes, restores HP to the caster of the skill in
 * proportion to activations and to the output. It builds a separate drain output from the original
 * target, the skill actor and the hitter, runs it through the drain enhancement and critical
 * steps, changes the hitter's HP by the result, and logs the HP change that was actually applied.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DrainHPSkillFeatureComp : SkillFeatureComp
    {
        /// <summary>
        /// _changeType, from param0, picks a flat or a percent heal; _value, from param2, is
        /// truncated to an int.
        /// </summary>
        private StatChangeType _changeType;
        private int _value;

        public DrainHPSkillFeatureComp(ActiveSkillComp skillComp) : base(skillComp)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            _value = (int)_spec.param2;

            return true;
        }

        // HP 회복
        public override bool DoApplyPost(SkillOutputActive output, CombatLogNode logNode)
        {
            var target = output.Target;
            var hitter = output.SkillComp.Caster;

            // A dead hitter gains nothing, and this is checked before the condition, so the
            // condition is then not evaluated.
            if (hitter.IsAlive() == false)
            {
                return false;
            }

            int active = 0;
            active = CheckActive(target, output, logNode);

            if (active <= 0)
                return false;

            float amount = 0f;

            // Absolute heals _value per activation. Percent takes a share of the finished amount:
            // with _value 20, active 2 and Amount 150, the heal is 150 * 40 / 100 = 60. Any other
            // change type heals nothing.
            if (_changeType == StatChangeType.Absolute)
                amount = _value * active;
            else if (_changeType == StatChangeType.Percent)
                amount = (output.Amount * (_value * active)) / 100f;
            else
                return false;

            SkillOutputActive drainOutput = new SkillOutputActive(target, output.SkillActor, output.ActiveSkillComp, hitter);
            drainOutput.Amount = amount;
            // The order of steps: drain-output enhancement on the drain output's caster, then the
            // critical step, then drain-input enhancement on its target, then the general Drain
            // enhancement unless the output ignores enhancement.
            drainOutput.Amount = drainOutput.Caster.ApplyEnhance(EnhanceType.DrainOutput, drainOutput);
            drainOutput.Caster.ApplyCritical(drainOutput, drainOutput.ForceCritical);
            drainOutput.Amount = drainOutput.Target.ApplyEnhance(EnhanceType.DrainInput, drainOutput);

            if (drainOutput.IgnoreEnhance == false)
                drainOutput.Amount = drainOutput.Target.ApplyEnhance(EnhanceType.Drain, drainOutput);

            // The amount is truncated to int before ChangeHP, and the log records the delta that
            // ChangeHP returns, not the computed amount.
            int delta = hitter.ChangeHP((int)drainOutput.Amount);

            var drainResult = new DrainHPSkillCompLogNode(DungeonLogType.DrainHP, drainOutput, delta);
            logNode.AddResult(drainResult);

            return true;
        }
    }
}
