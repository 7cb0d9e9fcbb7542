using Corgi.GameLogic;

namespace Corgi.UI {
/**
 * @class ClickGuildHome
 */
public class ClickGuildHome : UnityEngine.MonoBehaviour {
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		UnityEngine.Debug.Log("ClickGuildHome : OnClick");	

		Singleton<GamePhaseManager>.Instance.GetGNB().GoToGuildHome(Singleton<GuildManager>.Instance.MyGuildInfo, Singleton<GuildManager>.Instance.MyGuildMemberInfo, Singleton<GuildManager>.Instance.GuildAchievement); 

		// After moving to guild home, the chat popup is closed if there is one.
		ChatingPopup chatingPopup = Singleton<GamePhaseManager>.Instance.GetChatingPopup();

		if(null != chatingPopup)			
			chatingPopup.Close();
	}
}
} // end of Corgi.UI namespace
