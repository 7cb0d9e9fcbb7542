using Corgi.GameLogic;

namespace Corgi.UI {
/**
 * @class ClickChatingNotice
 */
public class ClickChatingNotice : UnityEngine.MonoBehaviour {
		
		private ChatingPopup m_uiChatingPopup;
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		UnityEngine.Debug.Log("ClickChatingOpen : OnClick");
		// The popup is cached after the first successful lookup and looked up again on each click
		// while it is null.
		if(null == m_uiChatingPopup) {
			m_uiChatingPopup = Singleton<GamePhaseManager>.Instance.GetChatingPopup();
		}
		
		if(null == m_uiChatingPopup) {
			UnityEngine.Debug.Log("if(null==m_uiChatingPopup)");
			return;
		}
	
		m_uiChatingPopup.Open();	
	}
}

}	// namespace Corgi.UI
