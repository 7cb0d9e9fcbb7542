/*
 * Temporarily changes GamePhaseManager.TimeScale. FixedUpdate measures elapsed time and ramps the
 * scale from 1 to the spec GameSpeed over FadeIn, holds it for Duration, then ramps it back to 1
 * over FadeOut and moves the phase to Hide. FadeInPhase starts the sequence by setting the phase
 * and resetting the timer. The phase coroutines only wait for FixedUpdate to advance _phase.
 */
using System.Collections;

using UnityEngine;
using Corgi.Spec;

namespace Corgi.UI
{    
    public class GameSpeedSkillEffectObject : SkillEffectObject
    {
        private SpecGameSpeedSkillEffectObjectInfo _gameSpeedSpec;

        private float _gameSpeed;

        private float _timeCount = 0f;

		public GameSpeedSkillEffectObject()
            : base()
        {

        }

        public override bool Load(long code)
        {
            bool result = false;
            if (base.Load(code))
            {
                _gameSpeedSpec = _spec as SpecGameSpeedSkillEffectObjectInfo;
                if (_gameSpeedSpec != null)
                {
                    // Negative spec speeds are clamped to 0 in this cached value; the ramps in
                    // FixedUpdate read the spec value itself.
                    _gameSpeed         = Mathf.Max(0.0f, (float)_gameSpeedSpec.GameSpeed);                    
                    result             = true;
                }
            }
            return result;
        }

        protected void FixedUpdate()
        {
            // No timing happens outside the three active phases.
            if (_phase != SkillEffectObjectPhase.FadeIn &&
                _phase != SkillEffectObjectPhase.Duration &&
                _phase != SkillEffectObjectPhase.FadeOut)
            {
                return;
            }

            float timeScale = Singleton<GamePhaseManager>.Instance.TimeScale;
            // Dividing by the current scale estimates elapsed time independent of the slowdown.
            // For example, 0.02 / 0.5 adds 0.04. A scale of 0 uses unscaledDeltaTime, which avoids
            // a division by zero.
            _timeCount += (timeScale > 0f ? (Time.deltaTime / timeScale) : Time.unscaledDeltaTime);

            switch (_phase)
            {
                case SkillEffectObjectPhase.FadeIn:
                    {
                        if (_timeCount >= _spec.FadeIn)
                        {
                            _timeCount = 0f;
                            _phase = SkillEffectObjectPhase.Duration;
                            Singleton<GamePhaseManager>.Instance.TimeScale = (float)_gameSpeedSpec.GameSpeed;
                            break;
                        }
                        // Linear ramp from 1 down to GameSpeed. With GameSpeed 0.5, FadeIn 1 and a
                        // timer of 0.25, the scale is 0.5 + 0.5 × 0.75 = 0.875.
                        Singleton<GamePhaseManager>.Instance.TimeScale = (float)(_gameSpeedSpec.GameSpeed + (1f - _gameSpeedSpec.GameSpeed) * ( 1f- (_timeCount / _spec.FadeIn)));
                    }
                    break;
                case SkillEffectObjectPhase.Duration:
                    {
                        if (_timeCount >= _spec.Duration)
                        {
                            _timeCount = 0f;
                            _phase = SkillEffectObjectPhase.FadeOut;
                        }
                    }
                    break;
                case SkillEffectObjectPhase.FadeOut:
                    {
                        if (_timeCount >= _spec.FadeOut)
                        {
                            _timeCount = 0f;
                            _phase = SkillEffectObjectPhase.Hide;
                            Singleton<GamePhaseManager>.Instance.TimeScale = 1f;
                            break;
                        }
                        // Reverse ramp back toward 1. With the same numbers, a timer of 0.25 gives
                        // 0.5 + 0.5 × 0.25 = 0.625.
                        Singleton<GamePhaseManager>.Instance.TimeScale = (float)(_gameSpeedSpec.GameSpeed + (1f - _gameSpeedSpec.GameSpeed) * (_timeCount / _spec.FadeOut));
                    }
                    break;
                default:
                    Debug.LogError(CorgiString.Format("Invalid phase. <phase : {0}>" + _phase));
                    break;
            }   
        }

        /// <summary>
        /// Resets the timer and yields each frame until FixedUpdate moves the phase on.
        /// </summary>
        protected override IEnumerator FadeInPhase()
        {
            _phase     = SkillEffectObjectPhase.FadeIn;
            _timeCount = 0f;
            while (_phase == SkillEffectObjectPhase.FadeIn)
            {
                yield return 0;
            }
        }

        protected override IEnumerator DurationPhase()
        {
            while (_phase == SkillEffectObjectPhase.Duration)
            {
                yield return 0;
            }
        }

        protected override IEnumerator FadeOutPhase()
        {
            while (_phase == SkillEffectObjectPhase.FadeOut)
            {
                yield return 0;
            }
            // Restores normal speed once fade-out ends.
            Singleton<GamePhaseManager>.Instance.TimeScale = 1f;
        }
    }
}
