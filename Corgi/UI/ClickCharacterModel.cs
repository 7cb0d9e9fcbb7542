using Corgi.GameLogic;

namespace Corgi.UI {
/**
 * @class ClickCharacterModel
 * @brief Hero Dialog에서 캐릭터 모델을 클릭한 경우(탭한 경우) 이벤트가 발생 합니다
 */
public class ClickCharacterModel : UnityEngine.MonoBehaviour {
	
	/**
	 * @var owner
	 * @brief  콜백 메시지(리턴값) 받을때 SendMessage 적용 대상 
	 */
	protected UnityEngine.Component owner;
	
	/// <summary>
	/// Drops the owner reference so no message is sent after destruction.
	/// </summary>
	void OnDestroy() {
		owner = null;
	}
	
	public void SetOwner(UnityEngine.Component behaviour) {
		owner = behaviour;
	}
	
	/**
	* @fn OnClick
	* @brief NGUI Event, Widget 클릭시 호출 됩니다
	*/
	void OnClick() {
		if(null != owner) {
			// DontRequireReceiver keeps a missing OnClickCharacterModel handler from raising an
			// error.
			owner.SendMessage("OnClickCharacterModel", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}

}
