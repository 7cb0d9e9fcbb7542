/*
 * Visual skill effect contract: loaded by code, played from a caster to a target inside a
 * container, stopped, and given a camera container.
 */
using UnityEngine;

namespace Corgi.UI
{
    public interface ISkillEffectObject
    {
        GameObject  EffectObject { get; }
        EffectType  EffectType { get; }
        long        Code { get; }
        string      Name { get; }

        bool Load(long code);
        /// <summary>
        /// Play returns a float and takes nodeDelay by ref, so it can move the running delay
        /// forward for whatever plays next.
        /// </summary>
        float Play(Unit caster, Unit target, GameObject effectContainer, ref float nodeDelay);
        void Stop();
        void SetCameraContainer(GameObject container);
    }
}
