using Corgi.GameLogic;

/**
 * @class ClickEnding
 */
namespace Corgi.UI {
public class ClickEnding : UnityEngine.MonoBehaviour {
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		// Only logs the click; nothing else happens.
		UnityEngine.Debug.Log("ClickEnding : OnClick");

	}
}

}	// namespace Corgi.UI
