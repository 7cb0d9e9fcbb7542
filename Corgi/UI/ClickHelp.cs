/*
 * On click, opens the URL stored under the "ConfigUrlHelp" game string in the external browser.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickHelp : MonoBehaviour {
		private string m_strURL = string.Empty;
		
		void OnClick()
		{
			Debug.Log("ClickHelp : OnClick " + m_strURL);
			m_strURL = GameDataString.GetString("ConfigUrlHelp");
			Application.OpenURL(m_strURL);
		}		
	}
}
