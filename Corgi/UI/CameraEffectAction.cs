/*
 * Base camera effect action that stores the spec, caster, target and camera container. Duration,
 * PostDuration and RollBack do nothing here and are left for subclasses to override, while Clear
 * drops every stored reference.
 */
using UnityEngine;

using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Art;

namespace Corgi.UI
{
        public class CameraEffectAction : ICameraEffectAction
        {
                protected SpecCameraSkillEffectObjectInfo _spec;
                protected GameObject _cameraContainer;
                protected Unit _caster;
                protected Unit _target;

                /// <summary>
                /// Reports whether a spec was given, so a null spec yields false.
                /// </summary>
                public bool SetSpec(SpecCameraSkillEffectObjectInfo spec)
                {
                        _spec = spec;
                        return (_spec != null);
                }

                /// <summary>
                /// Only stores the references; none of them is null-checked.
                /// </summary>
                public void SetTransformInfo(Unit caster, Unit target, GameObject cameraContainer)
                {
                        _caster = caster;
                        _target = target;
                        _cameraContainer = cameraContainer;
                }

                public virtual void Duration()
                {
                }

                public virtual void PostDuration()
                {
                }

                public virtual void RollBack()
                {
                }

                public virtual void Clear()
                {
                        _spec = null;
                        _caster = null;
                        _target = null;
                        _cameraContainer = null;
                }
        }
}
