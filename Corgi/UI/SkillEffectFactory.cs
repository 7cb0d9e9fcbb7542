/*
 * Creates skill effect components by effect type. Create picks a component class from the
 * EffectType, adds it to a new GameObject named from the type and the code, and calls Load(code)
 * on it. The component is then returned as ISkillEffectObject. Every branch repeats the same
 * create, add, load and log steps, and only the component class and the log text differ. After a
 * successful Load, the caller holds a component that is not yet placed anywhere and decides when
 * to call Play on it.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI {
    /// <summary>
    /// Builds the effect component for an effect type on a new GameObject and loads its spec by
    /// code. It returns null when the type is unknown or the spec fails to load, so callers must
    /// check the result.
    /// </summary>
    public static class SkillEffectFactory {
        /// <summary>
        /// The code goes unchanged to Load, which looks up the spec. effectType only picks the
        /// component class and the object name. So a code whose spec does not suit the chosen class
        /// fails inside Load, as StatusSkillEffectObject.Load does for a spec that is not a status
        /// spec.
        /// </summary>
        public static ISkillEffectObject Create(long code, EffectType effectType) {
            // Names the object after the enum name and the code, for example "VFX_SPOT_1001" for
            // SPOT and code 1001.
            var objectName = string.Format("VFX_{0}_{1}", effectType, code);

            // Both casting types share one component. The spec loaded by code decides how they
            // differ.
            if (effectType == EffectType.Casting || effectType == EffectType.CASTING_FOR_SKILL_SCENE) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<CastingSkillEffectObject>();
                // When AddComponent gives null, Load is skipped and the null effect is returned
                // below, so the caller sees the same null as for a failed load.
                if (effect != null) {
                    // A failed Load logs, asserts and returns null rather than a component with no
                    // spec.
                    if (!effect.Load(code)) {
                        Debug.LogError("CastingSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                // The new GameObject is a scene root at the origin. Nothing in this method parents
                // or positions it.
                return effect;
            } else if (effectType == EffectType.Area) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<AreaSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("AreaSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.Attacked) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<AttackedSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("AttackedSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.Projectile || effectType == EffectType.CURVED_PROJECTILE) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<ProjectileSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("ProjectileSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.CustomProjectile) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<CustomProjectileSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("CustomProjectileSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.Status) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<StatusSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("StatusSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.Camera) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<CameraSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("CameraSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.GameSpeed) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<GameSpeedSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("GameSpeedSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.DungeonBGColor) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<DungeonBGColorSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("DungeonBGColorSkillEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            } else if (effectType == EffectType.AnimationTrigger) {
                var gameObject = new GameObject(objectName);
                if (gameObject == null) return null;
                var effect = gameObject.AddComponent<AnimationTriggerSkillEffectObject>();
                if (effect != null) {
                    if (!effect.Load(code)) {
                        Debug.LogError("AnimationTriggerEffectObject's Load() is failed");
                        DebugUtils.Assert(false);
                        return null;
                    }
                }
                return effect;
            }

            // Every EffectType without a branch above ends here, with an assert and a null result.
            DebugUtils.Assert(false);
            // Callers get the same null whether the type had no branch or a load failed. Only the
            // log tells the two cases apart, since this path writes no error message before
            // asserting.
            return null;
        }
    }
}
