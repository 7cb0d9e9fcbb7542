/*
 * On click, opens the URL stored under the "ConfigUrlSubscriptionInfo" game string in the external
 * browser.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickSubscriptionInfo : MonoBehaviour {
		private string m_strURL = string.Empty;
		
		void OnClick()
		{
			Debug.Log("ClickSubscriptionInfo - OnClick " + m_strURL);
			m_strURL = GameDataString.GetString("ConfigUrlSubscriptionInfo");
			Application.OpenURL(m_strURL);
		}		
	}
}
