using UnityEngine;

// 스킬 캐스팅 이펙트

namespace Corgi.UI
{
    /// <summary>
    /// Adds nothing to SkillEffectObject; the casting effect uses the base behaviour unchanged.
    /// </summary>
    public class CastingSkillEffectObject : SkillEffectObject
    {

    }
}
