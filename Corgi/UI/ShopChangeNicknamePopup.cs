/*
 * Asks for a new nickname and checks it locally, confirms through a Yes/No dialog, then sends
 * ShopChangeNickname and closes itself when the server accepts. An empty input, or a name equal to
 * the current one ignoring case, only shows an OK dialog.
 */
using System;

using Corgi;
using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;

using UnityEngine;

namespace Corgi.UI
{
	public class ShopChangeNicknamePopup : PopupBase
	{
		public UIInput nicknameInput;
		
		public UILabel price;
		public UILabel errorMsg;
		
		
		
		public ShopChangeNicknamePopup()
		{
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.ShopChangeNicknamePopup;
			
			base.Awake();
			
			SetCloseBasePopup( true );
		}
		
		
		public override void Open()
		{
			base.Open();
			
			// Hides the error label each time the popup opens.
			if( null != errorMsg  )
			{
				errorMsg.gameObject.SetActive(false);
			}
		}
		
		public void SetPrice(int p)
		{
			if( null != price  )
			{
				price.text = p.ToString();
			}
		}

		public void OnClickOk()
		{
			Debug.Log("ShopChangeNicknamePopup : OnClickOk()");

			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			if (null != nicknameInput
				&& null != dialog)
			{
				// 공백
				if (string.IsNullOrEmpty(nicknameInput.text))
				{
					string message = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ShopChangeNicknamePopup_3"));
					dialog.ShowDialog(message, DialogType.OKOnly);
				}
				else
				{
					string title = CorgiStaticStringData.Instance.GetLabelString("ShopChangeNicknamePopup_1");

					// 이름 다르게
					if (nicknameInput.text != null 
						&& nicknameInput.text.ToLower() != Player.Instance.Nickname.ToLower())
					{
						// 확인
						string message = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ShopChangeNicknamePopup_5"), nicknameInput.text);
						// The request is sent only from OnConfirmDialogHandler, after the user
						// answers Yes.
						dialog.ShowDialog(message, DialogType.YesNo, OnConfirmDialogHandler);
					}
					// 이름 같은
					else
					{
						// 에러
						string message = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ShopChangeNicknamePopup_9"), nicknameInput.text);
						dialog.ShowDialog(message, DialogType.OKOnly);
					}

					// The title is applied after either dialog is shown.
					dialog.Title = title;
				}
			}
		}

		private void OnConfirmDialogHandler(DialogAnswerType dialogAnswer)
		{
			// Any answer other than Yes sends nothing and leaves the popup open.
			if(DialogAnswerType.Yes == dialogAnswer
				&& null != nicknameInput)
			{
				CorgiClient.Instance.Request(new ShopChangeNickname(nicknameInput.value, OnCallbackChangeNickname));
			}
		}

		private void OnCallbackChangeNickname(CorgiRequest req)
		{
			// A failed change leaves the popup open.
			if (req.IsOk)
			{
				Close();
			}
		}
	}
}
