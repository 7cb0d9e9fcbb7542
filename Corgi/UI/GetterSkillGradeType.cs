/*
 * Holds a skill grade type set in the Unity inspector and exposes it read-only.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class GetterSkillGradeType : MonoBehaviour
	{
		[SerializeField]
		private SkillGradeType m_eSkillGradeType;
		
		public SkillGradeType Type
		{
			get{return m_eSkillGradeType;}
		}
	}
}
