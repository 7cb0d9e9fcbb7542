/*
 * Returns the first serialized effect, in array order, whose name appears inside the given key,
 * ignoring case, or null if there is none.
 */
using System;
using UnityEngine;

namespace Corgi.UI
{
    public class SkillEffectManager : MonoSingleton<SkillEffectManager>
    {
		[SerializeField]
		private UnityEngine.Object[] m_aEffect = null;

        public UnityEngine.Object Find(string i_strKey)
        {
			foreach(var obj in m_aEffect)
			{
				if(obj != null && obj.name != null && i_strKey.ToLower().Contains(obj.name.ToLower()) == true)
				{
					return obj;
				}
			}

            return null;
        }
    }
}
