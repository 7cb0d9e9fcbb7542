/*
 * Holds a skill school type set in the Unity inspector and exposes it read-only.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class GetterSkillSchoolType : MonoBehaviour
	{
		[SerializeField]
		private SkillSchoolType m_eSkillSchoolType;
		
		public SkillSchoolType Type
		{
			get{return m_eSkillSchoolType;}
		}
	}
}
