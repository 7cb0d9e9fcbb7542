using Corgi.GameLogic;

/**
 * @class ClickCreadit
 */
namespace Corgi.UI {
public class ClickCreadit : UnityEngine.MonoBehaviour {
		
	/**
	 * @fn OnClick
	 * @brief NGUI Event, Widget 클릭시 호출 됩니다
	 */
	void OnClick() {
		UnityEngine.Debug.Log("ClickCreadit : OnClick");			
		
		if( null != MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2)
		{
			// canSkip is set before Open so the epilogue can be skipped when opened from here.
			MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2.canSkip = true;
			MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2.Open();	
		}
	}
}

}	// namespace Corgi.UI
