using Corgi.GameLogic;

/**
 * @class ClickEvent
 */
namespace Corgi.UI {
public class ClickEvent : UnityEngine.MonoBehaviour {
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		UnityEngine.Debug.Log("ClickEvent : OnClick");	

		// ShowEvent is called only when the helper instance exists.
		if( null != Singleton<CorgiHiveHelper>.Instance )		
			Singleton<CorgiHiveHelper>.Instance.ShowEvent(); 
	
	}
}

}	// namespace Corgi.UI
