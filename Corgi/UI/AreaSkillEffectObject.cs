/*
 * Skill effect placed in space rather than on a unit. Load fills the spec from the static
 * skill-effect list. SetTransform then chooses one of two layouts: the effect sits at the spec's
 * Offset under the effect container, or, when the spec sets useFromTo, it also records caster and
 * target anchor points in a SkillEffectTransformInfo component for projectile-style travel.
 */
using UnityEngine;

using Corgi.Art;
using Corgi.GameLogic;
using Corgi.Spec;


namespace Corgi.UI
{
        public class AreaSkillEffectObject : SkillEffectObject
        {
                /// <summary>
                /// 공간에 기반한 연출인 만큼 데이타를 로딩할 때 SpecSkillEffectObjectInfo가 아니라
                /// SpecAreaSkillEffectObjectInfo에서 읽어들인다.
                /// </summary>
                public override bool Load(long code)
                {
                        // Does not call base.Load; a missing spec is logged and reported as
                        // failure.
                        _spec = CorgiStaticData.Instance.GetSkillEffectObjectList(code);
                        if (_spec == null)
                        {
                                Debug.LogError("An invalid AreaSkillEffectObject spec : " + code);
                                return false;
                        }
                        return true;
                }
                protected override bool SetTransform()
                {
                        if (_spec != null && _spec.useFromTo)
                        {
                                return SetTransformFromTo(_caster, _target);
                        }
                        return SetTransform(_caster);
                }

                protected override bool SetTransform(Unit baseUnit)
                {
                        if (_spec == null || baseUnit == null)
                        {
                                return false;
                        }

                        if ((_effectObject == null) || (_effectContainer == null))
                        {
                                return false;
                        }

                        // The unit is only null-checked. The position starts at the world origin,
                        // so the effect ends up exactly at Offset: an Offset of (0, 2, 0) puts it
                        // at (0, 2, 0) wherever the unit stands.
                        Vector3 position = Vector3.zero;

                        if (_spec.Offset != null)
                        {
                                position += CorgiTools.ConvertToVector(_spec.Offset);
                        }

                        _effectObject.transform.position = position;
                        // Parenting to the container keeps the world position just set.
                        _effectObject.transform.parent = _effectContainer.transform;

                        return true;
                }

                protected virtual Vector3 GetAnchorPosition(Unit unit, EffectAnchorType anchorType)
                {
                        if (unit == null)
                        {
                                return Vector3.zero;
                        }

                        return unit.GetEffectPositionForCamera(anchorType, this._effectContainer);
                }

                // for projectile
                protected bool SetTransformFromTo(Unit caster, Unit target)
                {
	                // The caster placement must succeed first. If the spec, caster, effect object
	                // or container is missing, the whole call returns false without touching
	                // From/To.
	                if (SetTransform(caster))
	                {
		                Vector3 from = GetAnchorPosition(caster, EffectAnchorType.UnitCenter);
		                if (caster is Monster)
		                {
			                from = AdjustEffectPosition(from, 5.0f);
		                }
		                // The start point is always the caster's center, while the end uses the
		                // spec's anchor; a null target gives Vector3.zero here.
		                Vector3 to = GetAnchorPosition(target, _spec.Anchor);
		                if (target is Monster)
		                {
			                to = AdjustEffectPosition(to, 5.0f);
		                }

		                // The component is reused if the effect object already carries one,
		                // otherwise it is added on demand.
		                SkillEffectTransformInfo info = _effectObject.GetComponent<SkillEffectTransformInfo>();
		                if (info == null)
		                {
			                info = _effectObject.AddComponent<SkillEffectTransformInfo>();
		                }

		                if (info != null)
		                {
			                info.From = from;
			                info.To = to;
		                }

		                return true;
	                }
	                return false;
                }
        }
}
