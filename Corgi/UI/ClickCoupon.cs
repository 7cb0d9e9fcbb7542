using Corgi.GameLogic;

/**
 * @class ClickCoupon
 */
namespace Corgi.UI {
public class ClickCoupon : UnityEngine.MonoBehaviour {
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		// Only logs the click; nothing else happens.
		UnityEngine.Debug.Log("ClickCoupon : OnClick");
	}
}

}	// namespace Corgi.UI
