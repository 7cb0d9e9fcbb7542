/*
 * A skill effect object whose visible part is a camera effect action rather than a spawned effect.
 * Load resolves the camera spec and builds the action through the factory. The phase overrides
 * then give the action the caster, target and camera container, start it, forward the
 * post-duration step and roll it back at the end. Transform setup and effect creation do nothing
 * and report success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.Spec;

// 摄像头特效
namespace Corgi.UI
{
    public class CameraSkillEffectObject : SkillEffectObject
    {
        SpecCameraSkillEffectObjectInfo                 _cameraSpec = null;

        private ICameraEffectAction                   _cameraEffectAction;

        private void OnDestroy()
        {
            _cameraSpec = null;
        }

        public override bool Load(long code)
        {
            if (base.Load(code))
            {
                // Load succeeds only if the base load works, the spec is a camera spec and the
                // factory returns an action.
                _cameraSpec = _spec as SpecCameraSkillEffectObjectInfo;
                if(_cameraSpec != null)
                {
                    _cameraEffectAction = CameraEffectActionFactory.Create(_cameraSpec.CameraEffectType, _cameraSpec);
                    if(_cameraEffectAction != null)
                        return true;
                }
            }

            return false;
        }

        protected override bool SetTransform()
        {
            return true;
        }


        protected override void PreFadeInPhase()
        {

        }

        protected override IEnumerator DurationPhase()
        {        
            if (_cameraEffectAction != null)
            {
                _cameraEffectAction.SetTransformInfo(_caster, _target, _cameraContainer);
                _cameraEffectAction.Duration();
            }

            yield return StartCoroutine(base.DurationPhase());
        }

        protected override void PostDurationPhase()
        {
            if (_cameraEffectAction != null)
            {
                _cameraEffectAction.PostDuration();
            }
        }

        protected override IEnumerator EndPhase()
        {
            if (_cameraEffectAction != null)
            {
                _cameraEffectAction.RollBack();
                // RollBack only starts the return, so waiting the full spec Duration keeps the end
                // phase open while it runs.
                yield return new WaitForSeconds((float)_spec.Duration);
            }
        }

        public override float Play(Unit caster, Unit target, GameObject effectContainer, ref float nodeDelay)
        {
            // Returns -1 when no spec is loaded or the effect is already playing. _cameraSpec is
            // read later without a check, so a successful Load must come first.
            if (_spec == null || _isPlaying == true)
                return -1;

            _caster = caster;
            _target = target;
			_effectContainer = effectContainer;

            StartCoroutine(PlayEffect(nodeDelay));

            // PlayEffect receives the old delay, and only the larger of StartDelay and NodeDelay
            // is added to the caller's running delay. Example: nodeDelay 0.5, StartDelay 0.2,
            // NodeDelay 0.3, EndDelay 1 and Duration 2 with RollBack set. nodeDelay becomes 0.8
            // and 3.8 is returned.
            float additionalInitTime = Mathf.Max((float)_spec.StartDelay, (float)_spec.NodeDelay);
            nodeDelay += additionalInitTime;

            // tree runtime needs additional time with timeline time (not delta time).
            float totalTime = nodeDelay + (float)_spec.EndDelay + (_cameraSpec.RollBack ? (float)_spec.Duration : 0);

            return totalTime;
        }

        protected override bool CreateEffect()
        {
            return true;
        }

        protected override void Clear()
        {
            if (_cameraEffectAction != null)
            {
                _cameraEffectAction.Clear();
            }
            _cameraEffectAction = null;
            _cameraSpec = null;

            base.Clear();
        }
    }
}
