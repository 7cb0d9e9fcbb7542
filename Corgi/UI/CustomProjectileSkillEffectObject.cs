/*
 * Fires a projectile effect one or more times toward a target, with an optional second effect
 * placed at the target. PreDurationPhase must run before DurationPhase so that the shot count,
 * repeat delay and list index are ready. DurationPhase positions the current effect object through
 * the base SetTransform and places any target effect. It then calls ShootProjectile, which tweens
 * the newest object in _effectObjectList. Between repeats it allocates a fresh object through
 * OnCrtCreateEffect, which appends to the list and advances _effectObjectIndex. Clear returns the
 * target effect and every listed object to ResourcePool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CustomProjectileSkillEffectObject : ProjectileSkillEffectObject 
    {
        protected GameObject _targetEffectObject;

        /// <summary>
        /// Shots still to fire. It is set to 1 when the spec asks for no repeats, so DurationPhase
        /// takes its single-shot path.
        /// </summary>
        protected int _remainedrepeatCount;
        protected float _repeatDelay;
        protected bool _durationOver;

        /// <summary>
        /// One-based position of the object to shoot. ShootProjectile reads entry
        /// _effectObjectIndex - 1, so 0 means there is nothing to shoot. OnCrtCreateEffect
        /// increments it once per allocation attempt, keeping it equal to the list length.
        /// </summary>
        private int _effectObjectIndex = 0;
        private List<GameObject> _effectObjectList = new List<GameObject>();

		public CustomProjectileSkillEffectObject()
            : base()
        {

        }

        /// <summary>
        /// BONE looks the anchor up by name on the unit's model, and MULTIPLE looks it up by name
        /// alone. When no anchor is found, or for any other anchor type, it falls back to the base
        /// camera-relative position.
        /// </summary>
        protected override Vector3 GetAnchorPosition(Unit unit, EffectAnchorType anchorType, string anchorName)
        {
            if (unit == null)
            {
                return Vector3.zero;
            }

            SkillEffectAnchor anchor = null;
            switch (anchorType)
            {
                case EffectAnchorType.BONE:
                    anchor = SkillEffectAnchor.GetSkillEffectAnchors(unit.GetModel(), anchorName);
                    if (anchor != null) { return anchor.transform.position; }
                    break;
                case EffectAnchorType.MULTIPLE:
                    anchor = SkillEffectAnchor.FindSkillEffectAnchors(anchorName);
                    if (anchor != null) { return anchor.transform.position; }
                    break;
            }
            return base.GetAnchorPosition(unit, anchorType, anchorName);
        }

        /// <summary>
        /// Only validates state and gathers materials for Alpha; it does not move the object.
        /// Positioning happens later, inside DurationPhase, through base.SetTransform.
        /// </summary>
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

            _materialList = CorgiArtTools.GetAllRendererMaterials(_effectObject);

            return true;
        }

        protected override void PreFadeInPhase()
        {
        }

        /// <summary>
        /// Fade-in is skipped; the base PreFadeInPhase runs inside DurationPhase once the object
        /// has been positioned.
        /// </summary>
        protected override IEnumerator FadeInPhase()
        {
            yield break;
        }

        protected override void PreDurationPhase()
        {
            if (_spec == null || _projectileSpec == null) { return; }
            // For example, RepeatCount 3 gives three shots, while 0 or a negative value gives
            // exactly one.
            if (_projectileSpec.RepeatCount <= 0)
            {
                _remainedrepeatCount = 1;
            }
            else
            {
                _remainedrepeatCount = _projectileSpec.RepeatCount;
                // Points the index at the last object already created, so the first shot uses the
                // object allocated before this phase.
                _effectObjectIndex = _effectObjectList != null ? _effectObjectList.Count : 0;
            }

            _repeatDelay = (float)_projectileSpec.RepeatDelay;
            _durationOver = false;
        }

        protected override IEnumerator DurationPhase()
        {
            if (_spec == null || _projectileSpec == null) { yield break; }
            // Calls the projectile base version, which computes _basePosition and _targetPosition
            // and places the current _effectObject at the start point. The one-frame yield lets
            // that placement take effect before PreFadeInPhase.
            base.SetTransform();
            yield return 0;

            base.PreFadeInPhase();

            if (string.IsNullOrEmpty(_projectileSpec.TargetEffectName) == false)
            {
                yield return StartCoroutine(OnCrtCreateTargetEffect());
                // Recomputes _targetPosition from the target anchor without the Returnable swap,
                // so the shots below head to the target anchor.
                SetTargetEffectTransform();
            }            

            float durationDelay = (float)_spec.Duration;
            if (_remainedrepeatCount <= 1)
            {
                ShootProjectile();
                yield return new WaitForSeconds(durationDelay);
            }
            else
            {
                // Trace for RepeatCount 3, RepeatDelay 0.2 and Duration 1: shoot, 2 left, wait
                // 0.2, allocate; shoot, 1 left, wait 0.2, allocate; shoot, 0 left, wait 1, stop.
                // That makes three shots and two new objects.
                while (_remainedrepeatCount > 0 && _durationOver == false)
                {
                    ShootProjectile();
                    _remainedrepeatCount--;
                    float delay = _remainedrepeatCount == 0 ? durationDelay : _repeatDelay;
                    yield return new WaitForSeconds(delay);
                    // Leaving the loop here avoids allocating an object after the final shot that
                    // would never be fired.
                    if (_remainedrepeatCount == 0) { break; }

                    yield return StartCoroutine(OnCrtCreateEffect());
                    base.SetTransform();
                    yield return 0;

                    base.PreFadeInPhase();
                }
            }
            yield break;
        }

        /// <summary>
        /// Tweens the newest listed object to _targetPosition over Duration, easing each axis
        /// separately. The index must lie between 1 and the list count.
        /// </summary>
        private void ShootProjectile()
        {
            if (_spec == null || _projectileSpec == null ||
                _effectObjectList == null || _effectObjectList.Count < _effectObjectIndex || _effectObjectIndex <= 0) 
            {
                return; 
            }

            GameObject effectObject = _effectObjectList[_effectObjectIndex - 1];
            if (effectObject == null) { return; }
            // An object that is already moving is not restarted.
            if (LeanTween.isTweening(effectObject) == true) { return; }

            // Only the AnimationCurve and Magnetic curve types move the object; any other type
            // leaves it in place.
            switch (_projectileSpec.OrbitCurveType)
            {
            case OrbitCurveType.AnimationCurve:
            case OrbitCurveType.Magnetic:
                {
                    LeanTween.moveX(effectObject, _targetPosition.x, (float)_spec.Duration)
                    .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveX));
                    LeanTween.moveY(effectObject, _targetPosition.y, (float)_spec.Duration)
                    .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveY));
                    LeanTween.moveZ(effectObject, _targetPosition.z, (float)_spec.Duration)
                    .setEase(CorgiTools.GetLeanTweenEaseType(_projectileSpec.OrbitCurveZ));
                }
                break;
            }
        }

        protected bool SetTargetEffectTransform()
        {
            if (_spec == null || _projectileSpec == null ||
                _caster == null || _target == null)
            {
                return false;
            }

            if (_targetEffectObject == null || _effectContainer == null)
            {
                return false;
            }

            _targetPosition = GetAnchorPosition(_target, _spec.Anchor, _spec.anchorName);
            if (_target is Monster)
            {
                // Monster targets get the same AdjustEffectPosition shift, with 5, that the base
                // applies.
                _targetPosition = AdjustEffectPosition(_targetPosition, 5f);
            }

            // The world position is set first, and the parent is assigned afterward; Unity keeps
            // the world position when the parent changes.
            _targetEffectObject.transform.position = _targetPosition;
            _targetEffectObject.transform.parent = _effectContainer.transform;

            return true;
        }

        /// <summary>
        /// Waits a frame at a time until the pool stack for the spec's effect has loaded, then
        /// allocates one object and parents it here, inactive. If no stack exists, it returns
        /// without touching the list or the index.
        /// </summary>
        protected override IEnumerator OnCrtCreateEffect()
        {
            var cResourceStack = ResourcePool.instance.GetResourcesStack(Corgi.CorgiConst.GetEffectPath(_spec.EffectName));
            if (cResourceStack == null)
            {
                _effectObject = null;
                yield break;
            }

            while (!cResourceStack.IsDone)
            {
                yield return 0;
            }

            _effectObject = cResourceStack.Alloc();

            if (null != _effectObject)
            {
                _effectObject.transform.parent = this.transform;
                _effectObject.SetActive(false);

                if (_effectObjectList != null)
                {
                    _effectObjectList.Add(_effectObject);
                }
            }
            else
            {
                _effectObject = null;
                // A failed allocation is still recorded as null so the index stays aligned with
                // the list.
                _effectObjectList.Add(null);
            }

            _effectObjectIndex++;
        }
		
		/// <summary>
		/// Uses the same pooled loading pattern for the target effect. The object is kept only in
		/// _targetEffectObject and is never added to the shot list.
		/// </summary>
		private IEnumerator OnCrtCreateTargetEffect()
		{
            if (_projectileSpec == null) { yield break; }

			var cResourceStack = ResourcePool.instance.GetResourcesStack(Corgi.CorgiConst.GetEffectPath(_projectileSpec.TargetEffectName));
			if (cResourceStack == null)
			{
				_targetEffectObject = null;
				yield break;
			}
			
			while (!cResourceStack.IsDone)
			{
				yield return 0;
			}
			
			_targetEffectObject = cResourceStack.Alloc();
			
			if (null != _targetEffectObject)
			{
				_targetEffectObject.transform.parent = this.transform;
			}
			
			yield break;
		}

        /// <summary>
        /// Returns the given object to the pool only when it is a GameObject.
        /// </summary>
        private void ReleaseProjectileEffectObject(object param)
        {
            GameObject target = param as GameObject;
            if (target == null) { return; }
            ResourcePool.instance.Release(target);
        }

        protected override void Hide()
        {
            ResourcePool.instance.Release(_targetEffectObject);
            _targetEffectObject = null;
            base.Hide();
        }

        /// <summary>
        /// Releases the target effect and each non-null shot object. The list is then dropped; the
        /// null checks in PreDurationPhase and ShootProjectile treat a null list as empty.
        /// </summary>
        protected override void Clear()
        {
            if(ResourcePool.instance != null)
            {
                ResourcePool.instance.Release(_targetEffectObject);
            }

            if(_effectObjectList != null)
            {
                for (int i = 0; i < _effectObjectList.Count; i++)
                {
                    if(_effectObjectList[i] != null)
                    {
                        ResourcePool.instance.Release(_effectObjectList[i]);
                    }
                }
            }

            _effectObjectList = null;
            _effectObject = null;
            base.Clear();
        }
    }
}
