/*
 * Camera effect actions that turn, zoom or shake the camera container with LeanTween tweens and
 * later return it to rest. Each action takes the target, the container and the spec from its
 * CameraEffectAction base. Duration starts the effect. An overridden RollBack tweens the container
 * back over half the spec duration and then zeroes its local position and rotation. The effect
 * tweens are keyed on the container, so LeanTween.cancel on it stops whatever is still running.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.UI
{
    public class ZoomInOnTargetAction : CameraEffectAction
    {
        public override void Duration()
        {
            if (_target == null || _cameraContainer == null)
                return;

            // The returned effect position is used as a direction and scaled by EffectStrength to
            // give the local destination. For example, (0,0,1) with strength 3 moves the container
            // to local (0,0,3) over the spec Duration in seconds.
            Vector3 direction = _target.GetEffectPositionForCamera(EffectAnchorType.Target, _cameraContainer);

            LeanTween.moveLocal(_cameraContainer, direction * _spec.EffectStrength, (float)_spec.Duration).setEase(CorgiTools.GetLeanTweenEaseType(_spec.EaseFunc));
        }

        // camera back to normal position
        public override void RollBack()
        {
            if (_target == null || _cameraContainer == null)
                return;

            Vector3 direction = Vector3.zero;

            // Cancelling first stops a zoom still in progress, so two moveLocal tweens never drive
            // the position at once.
            LeanTween.cancel(_cameraContainer);
            LeanTween.moveLocal(_cameraContainer, direction * _spec.EffectStrength, (float)_spec.Duration * 0.5f).setOnComplete(InitCameraPosition).setEase(CorgiTools.GetLeanTweenEaseType(_spec.EaseFunc));
        }

        private void InitCameraPosition()
        {
            if (_cameraContainer == null)
                return;

            _cameraContainer.transform.localPosition = Vector3.zero;
            _cameraContainer.transform.localRotation = Quaternion.identity;
        }
    }

    public class ZoomInOnTargetActionTest : CameraEffectAction
    {
        private Vector3 _direction = Vector3.zero;
        protected float _fieldOfView = 0;
        protected Camera[] _cameras = null;
        private Vector3 _targetEulerAngle = Vector3.zero;
        private float _duration = 0.0f;
        private float _angleFactor = 0.0f;
        LeanTweenType _tweenType = LeanTweenType.linear;

        public override void Duration()
        {
            if (_target == null || _cameraContainer == null)
                return;

            Vector3 destPos = _target.GetEffectPositionForCamera(EffectAnchorType.BASE, _cameraContainer);
            // Only the horizontal direction to the target's BASE anchor is kept, so the turn is
            // pure yaw.
            _direction = destPos - _cameraContainer.transform.position;
            _direction.y = 0.0f;
            _cameraContainer.transform.rotation = Quaternion.LookRotation(_direction);
            _targetEulerAngle = _cameraContainer.transform.localEulerAngles;
            // Yaw above 180 is wrapped to a negative value so scaling it turns the short way. 350
            // becomes -10, and a factor of 0.5 then gives -5 rather than 175.
            if (_targetEulerAngle.y > 180.0f)
                _targetEulerAngle.y -= 360;
            _cameraContainer.transform.localEulerAngles = Vector3.zero;

            Debug.LogWarning(_targetEulerAngle);
            _cameras = _cameraContainer.transform.GetComponentsInChildren<Camera>();

            if (_cameras != null && _cameras.Length > 0)
            {
                _duration = (float)_spec.Duration;
                _fieldOfView = _cameras[0].fieldOfView;
                _tweenType = CorgiTools.GetLeanTweenEaseType(_spec.EaseFunc);
                // Two tweens run in parallel over Duration. One is a 0 to 1 factor that
                // SetEulerAngle multiplies into the target angles. The other narrows the field of
                // view by 10 degrees from the first camera's value on every child camera.
                LeanTween.value(_cameraContainer, SetEulerAngle, 0f, 1f, _duration).setEase(_tweenType);
                LeanTween.value(_cameraContainer, SetFieldOfView, _fieldOfView, _fieldOfView - 10.0f, _duration).setEase(_tweenType);
            }
        }

        // camera back to normal position
        public override void RollBack()
        {
            if (_target == null || _cameraContainer == null)
                return;

            if (_cameras != null && _cameras.Length > 0)
            {
                LeanTween.cancel(_cameraContainer);
                float fov = _cameras[0].fieldOfView;
                // Starting from the stored factor and the current field of view lets the return
                // begin wherever an interrupted zoom stopped. It ends at the field of view saved
                // in Duration.
                LeanTween.value(_cameraContainer, SetEulerAngle, _angleFactor, 0f, _duration * 0.5f).setEase(_tweenType);
                LeanTween.value(_cameraContainer, SetFieldOfView, fov, _fieldOfView, _duration * 0.5f).setEase(_tweenType).setOnComplete(InitCameraPosition);
            }
        }

        void SetEulerAngle(float value)
        {
            _angleFactor = value;
            if (_cameraContainer != null)
                _cameraContainer.transform.localEulerAngles = _targetEulerAngle * value;
        }

        void SetFieldOfView(float value)
        {
            if (_cameras != null)
            {
                for (int i = 0; i < _cameras.Length; ++i)
                    _cameras[i].fieldOfView = value;
            }
        }

        private void InitCameraPosition()
        {
            if (_cameraContainer == null)
                return;

            _cameraContainer.transform.localPosition = Vector3.zero;
            _cameraContainer.transform.localRotation = Quaternion.identity;
        }
    }

    public class CameraShakeAction : CameraEffectAction
    {
        private float shakeTime; //Time in seconds before shaking is finished.

        public override void Duration()
        {
            shakeTime = (float)_spec.Duration;
            Shake();
        }

        private void Shake()
        {
            if(_cameraContainer == null)
                return;

            float range = 1f * _spec.EffectStrength;
            float rangle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
            // Two endlessly repeating shake tweens run around the vertical and horizontal axes,
            // with different periods and a 0.05 s offset. EffectStrength sets their angle in
            // degrees.
            LeanTween.rotateAround(_cameraContainer, Vector3.up, range, 0.1f).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(-1);
            LeanTween.rotateAround(_cameraContainer, Vector3.right, range, 0.125f).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(-1).setDelay(0.05f);

            // The repeats never end on their own; this delayed call stops them after shakeTime
            // seconds.
            LeanTween.delayedCall(shakeTime, ShakeOver);
        }

        public void ShakeOver()
        {
            if (_cameraContainer == null)
                return;

            // The loops can stop mid-swing, so position and rotation are zeroed after cancelling.
            LeanTween.cancel(_cameraContainer);
            _cameraContainer.transform.localPosition = Vector3.zero;
            _cameraContainer.transform.localRotation = Quaternion.identity;
        }
    }

}
