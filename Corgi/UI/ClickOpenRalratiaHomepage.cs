/*
 * On click, opens the URL stored under the "ConfigUrlRalratiaHomepage" game string in the external
 * browser.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickOpenRalratiaHomepage : MonoBehaviour {
		private string m_strURL = string.Empty;
		
		void OnClick()
		{
			Debug.Log("ClickOpenRalratiaHomepage : OnClick " + m_strURL);
			m_strURL = GameDataString.GetString("ConfigUrlRalratiaHomepage");
			Application.OpenURL(m_strURL);
		}		
	}
}
