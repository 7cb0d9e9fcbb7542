using Corgi;

namespace Corgi.UI {
/**
 * @class ClickCommunity
 */
public class ClickCommunity : UnityEngine.MonoBehaviour {
	
	private string m_strURL = string.Empty;
	
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		UnityEngine.Debug.Log("ClickCommunity : OnClick " + m_strURL);
		
		// The URL is read from the string table on every click.
		m_strURL = Corgi.GameDataString.GetString("ConfigUrlCommunity");
		UnityEngine.Application.OpenURL(m_strURL);
	}
}

}	// namespace Corgi.UI
