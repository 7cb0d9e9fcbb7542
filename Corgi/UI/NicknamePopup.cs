/*
 * Lets the user check a nickname with the server and records an available one in CorgiUserInfo.
 * isNicknameOk becomes true only after a successful lookup that finds no existing user.
 */
using System;
using Corgi;
using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class NicknamePopup : PopupBase
	{
		public UIInput nicknameInput;
		
		public NicknamePopup()
		{
		}
		
		public override void Open()
		{
			base.Open();
			
			// 체크 정보 리셋
			CorgiUserInfo.Instance.isNicknameOk = false;
		}
		
		public void OnCheckNicknameButton()
		{
			string nickname = CorgiString.Trim(nicknameInput.value);
			if (string.IsNullOrEmpty(nickname))
			{
				// 아무것도 입력하지 않았을 때
				GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextMailEmptyUserName"), DialogType.OKOnly);
				return; 
			}
			
			// 입력 가능 여부 체크
			if (CheckNicknameVaild(nickname) == false)
			{
				return;
			}
			
			// CheckNicknameVaild returns true for any input, so only the trimmed-empty check runs
			// before the request.
			CorgiClient.Instance.Request(new UserCheckNickname(nickname, OnCheckNicknameCallback));
		}
		
		void OnCheckNicknameCallback(CorgiRequest req)
		{
			// On a failed request isNicknameOk keeps the false value set in Open.
			if (req.IsOk == false)
			{
				UnityEngine.Debug.Log("error OnCheckNicknameCallback");
				return;
			}
			
			var typedReq = req as UserCheckNickname;
			
			if (typedReq.isExists)
			{
				// 이미 생성되어 있는 닉네임
				GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextAreadyUsedNickname"), DialogType.OKOnly);
			}
			else
			{
				// 사용 가능 한 닉네임
				CorgiUserInfo.Instance.useNickname = typedReq.Nickname;
				CorgiUserInfo.Instance.isNicknameOk = true;
			}
		}
		
		bool CheckNicknameVaild(string nickname)
		{
			return true;
		}
	}
}
