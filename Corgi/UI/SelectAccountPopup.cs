/*
 * Shows the asia and global accounts from a VidDuplicationInfo and sends the one whose toggle is
 * on to the server with SelectVid. The popup closes only when that request succeeds.
 */
using Corgi;
using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class SelectAccountPopup : PopupBase
	{
		[UnityEngine.SerializeField] private ShortAccountInfo m_asia = null;
		[UnityEngine.SerializeField] private ShortAccountInfo m_global = null;


		public SelectAccountPopup()
		{
		}
		
		public override void Open()
		{
			base.Open();
			
			// 체크 정보 리셋
			CorgiUserInfo.Instance.isNicknameOk = false;
		}

		public void Set(VidDuplicationInfo info)
		{
			if (null != m_asia)
			{
				m_asia.Set(info.asia);
			}

			if (null != m_global)
			{
				m_global.Set(info.global);
			}
		}

		public void OnClickOk()
		{
			UnityEngine.Debug.Log("SelectAccountPopup : OnClickOk()");


			// select
			string userId = string.Empty;


			// asia
			if (null != m_asia)
			{
				UIToggle toggle = m_asia.GetComponentInChildren<UIToggle>();

				if (null != toggle
					&& toggle.value)
				{
					userId = m_asia.userId;
					UnityEngine.Debug.Log("asia");
				}
			}

			// global
			if (null != m_global)
			{
				// Global is read after asia, so if both toggles are on the global id wins; if
				// neither is on, an empty userId is sent.
				UIToggle toggle = m_global.GetComponentInChildren<UIToggle>();

				if(null != toggle
					&& true == toggle.value)
				{
					userId = m_global.userId;
					UnityEngine.Debug.Log("global");
				}
			}


			// selectVID
			CorgiClient.Instance.Request(new SelectVid(userId, OnCallbackSelectVid));
		}

		private void OnCallbackSelectVid(CorgiRequest req)
		{
			// On failure the popup stays open.
			if(true == req.IsOk)
			{
				// 닫는다.
				Close();
			}
		}
	}
}
