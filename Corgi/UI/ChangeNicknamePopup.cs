/*
 * Popup that sends the typed nickname to the server in a ChangeNickname request and closes itself
 * only when that request succeeds. Opening it clears the user's nickname-ok flag.
 */
using UnityEngine;
using Corgi.Protocol;



namespace Corgi.UI
{
	public class ChangeNicknamePopup : PopupBase
	{
		public UIInput nicknameInput;

		public override void Open()
		{
			base.Open();

			CorgiUserInfo.Instance.isNicknameOk = false;
		}

		// 확인 버튼
		public void OnClickOk()
		{
			Debug.Log("NicknameChangePopup : OnClickOk()");
			CorgiClient.Instance.Request(new ChangeNickname(nicknameInput.value, OnCallbackChangeNickname));
		}

		void OnCallbackChangeNickname(CorgiRequest req)
		{
			// On failure nothing happens and the popup stays open.
			if (req.IsOk == true)
			{
				this.Close();
				return;
			}
		}
	}
}
