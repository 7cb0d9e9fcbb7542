/*
 * Builds the camera effect action for an effect type and hands it the camera spec. Only
 * ZoomInOnTarget and CameraShake yield an action. Any other type, or a spec the new action
 * rejects, yields null, so callers must check the result.
 */
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public static class CameraEffectActionFactory
    {
        public static ICameraEffectAction Create(CameraEffectType cameraEffectType, SpecCameraSkillEffectObjectInfo spec)
        {
            switch (cameraEffectType)
            {
                case CameraEffectType.ZoomInOnTarget:
                    {
                        ICameraEffectAction ret = new ZoomInOnTargetAction();
                        // A rejected spec is logged and asserted, and null is returned instead of
                        // a half-configured action.
                        if (!ret.SetSpec(spec))
                        {
                            UnityEngine.Debug.LogError("ZoomInOnTargetAction's SetSpec() is failed");
                            DebugUtils.Assert(false);
                            return null;
                        }
                        return ret;
                    }                  
                case CameraEffectType.CameraShake:
                    {
                        ICameraEffectAction ret = new CameraShakeAction();
                        if (!ret.SetSpec(spec))
                        {
                            UnityEngine.Debug.LogError("CameraShakeAction's SetSpec() is failed");
                            DebugUtils.Assert(false);
                            return null;
                        }
                        return ret;
                    }
            }

            return null;
        }
    }
}
