/*
 * On click, opens the URL stored under the "ConfigUrlSourceLicense" game string in the external
 * browser.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickOpenSourceLicense : MonoBehaviour {
		private string m_strURL = string.Empty;
		
		void OnClick()
		{
			Debug.Log("ClickOpenSourceLicense : OnClick " + m_strURL);
			m_strURL = GameDataString.GetString("ConfigUrlSourceLicense");
			Application.OpenURL(m_strURL);
		}		
	}
}
