/*
 * On click, opens the skill almanac dialog fetched from GamePhaseManager, doing nothing if none is
 * available.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickSkillAlmanac : MonoBehaviour {
		void OnClick()
		{
			Debug.Log("ClickSkillAlmanac : OnClick");
			SkillAlmanacDialog skillAlmanacDialog = GamePhaseManager.Instance.GetSkillAlmanacDialog();
			if(skillAlmanacDialog == null)
			{
				return;
			}
			skillAlmanacDialog.Open();
		}
	}
}
