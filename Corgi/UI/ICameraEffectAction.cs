/*
 * Camera effect contract: set up from a spec and from the caster, target and camera container,
 * with Duration, PostDuration, RollBack and Clear as its phase calls.
 */
namespace Corgi.UI
{
    public interface ICameraEffectAction
    {
        bool SetSpec(Spec.SpecCameraSkillEffectObjectInfo spec);
        void SetTransformInfo(Unit caster, Unit target, UnityEngine.GameObject cameraContainer);
        void Duration();
        void PostDuration();
        void RollBack();
        void Clear();
    }
}
