/*
 * Base projectile effect. Load narrows the spec to a projectile spec. SetTransform takes the start
 * point from the caster anchor plus the spec offset and the end point from the target anchor,
 * swapping the two for Returnable effects. Fade-in rotates the object to face its travel
 * direction, the duration phase tweens each axis to the end point, and fade-out tweens Alpha from
 * 1 to 0. Subclasses change how anchors resolve by overriding GetAnchorPosition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class ProjectileSkillEffectObject : SkillEffectObject
    {
        protected Corgi.Spec.SpecProjectileSkillEffectObjectInfo _projectileSpec;

        protected List<Material> _materialList;
        protected Vector3 _basePosition;
        protected Vector3 _targetPosition;

        protected float _alpha = 1f;
        /// <summary>
        /// Writes the alpha into every collected material that has a _Color property and leaves the
        /// RGB unchanged. It has no visible effect until SetTransform fills _materialList.
        /// </summary>
        public float Alpha
        {
            get
            {
                return _alpha;
            }
            set
            {
                _alpha = value;
                if (_materialList != null)
                {
                    foreach (Material material in _materialList)
                    {
                        if (material != null && material.HasProperty("_Color"))
                        {
                            var materialColor = material.color;
                            materialColor.a = _alpha;
                            material.color = materialColor;
                        }
                    }
                }
            }
        }


		public ProjectileSkillEffectObject()
            : base()
        {
        }

        /// <summary>
        /// Load fails when the loaded spec is not a projectile spec.
        /// </summary>
        public override bool Load(long code)
        {
            if (base.Load(code))
            {
                _projectileSpec = _spec as Corgi.Spec.SpecProjectileSkillEffectObjectInfo;
            }
            return _projectileSpec != null;
        }

        protected virtual Vector3 GetAnchorPosition(Unit unit, EffectAnchorType anchorType, string anchorName)
        {
            if (unit == null)
            {
                return Vector3.zero;
            }
            
            // A null unit yields Vector3.zero. Otherwise the unit supplies a position relative to
            // the effect container.
            return unit.GetEffectPositionForCamera(anchorType, _effectContainer);
        }

        protected override bool SetTransform()
        {
            if (_spec == null || _projectileSpec == null || 
                _caster == null || _target == null)
            {
                return false;
            }

            if (_effectObject == null || _effectContainer == null)
            {
                return false;
            }

            _basePosition = GetAnchorPosition(_caster, _projectileSpec.startAnchor, _projectileSpec.startAnchorName);
            if (_caster is Monster)
            {
                _basePosition = AdjustEffectPosition(_basePosition, 5f);
            }

            // The offset moves only the start point.
            if (_spec.Offset != null)
            {
                _basePosition = _basePosition + CorgiTools.ConvertToVector(_spec.Offset);
            }

            _targetPosition = GetAnchorPosition(_target, _spec.Anchor, _spec.anchorName);            
            if (_target is Monster)
            {
                _targetPosition = AdjustEffectPosition(_targetPosition, 5f);
            }

            _materialList = CorgiArtTools.GetAllRendererMaterials(_effectObject);

            // Returnable effects fly from the target back to the caster.
            if (EffectType == EffectType.Returnable)
            {
                Vector3 temp = _targetPosition.Clone();
                _targetPosition = _basePosition;
                _basePosition = temp;
            }

            // The world position is set first, and Unity keeps it when the parent changes on the
            // next line.
            _effectObject.transform.position    = _basePosition;
            _effectObject.transform.parent      = _effectContainer.transform;

            return true;
        }

        /// <summary>
        /// An object left faded or rotated by an earlier run starts opaque and unrotated.
        /// </summary>
        protected override void PostSetTransform()
        {
            Alpha = 1f;
            _effectObject.transform.rotation = Quaternion.identity;
        }

        protected override IEnumerator FadeInPhase()
        {
            // With no fade-in time the object is not turned toward the target.
            if (_spec == null || _spec.FadeIn <= 0)
            {
                yield break;
            }

            // Pitch comes from atan2(y, z) and yaw from atan2(x, z), in degrees. For example, a
            // direction of (0, 0, 1) gives a rotation of (90, 0, 0), and (0, 1, 0) gives (0, 0,
            // 0). The rotation is tweened over FadeIn.
            Vector3 directionVector = _targetPosition - _basePosition;

            float xAngle = (float)Math.Atan2(directionVector.y, directionVector.z) * 180 / Mathf.PI;
            float yAngle = (float)Math.Atan2(directionVector.x, directionVector.z) * 180 / Mathf.PI;

            Vector3 rotationAngle = new Vector3(90 - xAngle, yAngle, 0);

            var tween = LeanTween.rotate(_effectObject, rotationAngle, (float)_spec.FadeIn);

			yield return StartCoroutine(base.FadeInPhase());
        }

        protected override IEnumerator DurationPhase()
        {
            // Both supported curve types move each axis to the target with its own ease, which can
            // bend the path. Other types do not move the object while the base duration runs.
            switch (_projectileSpec.OrbitCurveType)
            {
                case OrbitCurveType.AnimationCurve:
                    {
                        LeanTween.moveX(_effectObject, _targetPosition.x, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveX));
                        LeanTween.moveY(_effectObject, _targetPosition.y, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveY));
                        LeanTween.moveZ(_effectObject, _targetPosition.z, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveZ));
                        
                        break;
                    }
                case OrbitCurveType.Magnetic:
                    {
                        GameObject effectObject = _effectObject;
                        
                        LeanTween.moveX(effectObject, _targetPosition.x, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveX));
                        LeanTween.moveY(effectObject, _targetPosition.y, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveY));
                        LeanTween.moveZ(effectObject, _targetPosition.z, (float)_spec.Duration)
                        .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveZ));
                        
                        break;
                    }
            }
            yield return StartCoroutine(base.DurationPhase());
        }

        protected override IEnumerator FadeOutPhase()
        {
            // Always fades from fully opaque to transparent, whatever the current Alpha.
            LeanTween.value(this.gameObject, EffectAlphaUpdate, 1f, 0f, (float)_spec.FadeOut);
            yield return StartCoroutine(base.FadeOutPhase());
        }

        /// <summary>
        /// Logs the effect object's world position as a warning.
        /// </summary>
        private void positionLog(float val)
        {
            if (_effectObject != null)
            {
                Transform trans = _effectObject.transform;
                Debug.LogWarning("  -> x, y, z : " + trans.position.x + " / " + trans.position.y + " / " + trans.position.z);
            }
        }

        /// <summary>
        /// Returns no curve for any input.
        /// </summary>
        protected AnimationCurve GetEaseCurve(string orbitCurve)
        {
            return null;
        }

        /// <summary>
        /// Deactivates the object and moves it back to the start point before the base hide.
        /// </summary>
        protected override void Hide()
        {
            _effectObject.SetActive(false);
            _effectObject.transform.position = _basePosition;
            base.Hide();
        }

        /// <summary>
        /// Empties the material list but keeps the list object, and zeroes both positions.
        /// </summary>
        protected override void Clear()
        {
            _projectileSpec = null;
            if (_materialList != null)
            {
                _materialList.Clear();
            }
            _basePosition = Vector3.zero;
            _targetPosition = Vector3.zero;
            base.Clear();
        }

        private void EffectAlphaUpdate(float alpha)
        {
            Alpha = alpha;
        }
    }    
}
