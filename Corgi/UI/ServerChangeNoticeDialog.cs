/*
 * When opened, fills the message label with a localized server-change notice formatted with the
 * player's nickname and the current server name.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class ServerChangeNoticeDialog : PopupBase
	{
		[SerializeField] 
		private UILabel m_lbMsg;

		// Use this for initialization
		protected override void Awake () {
			CorgiWidgetType = UIWidgetType.ServerChangeNoticeDialog;
			base.Awake();
		}

		public override void Open()
		{
			base.Open();
			// An unassigned label just skips the text.
			if( null != m_lbMsg )
			{
				string chaName = Player.Instance.Nickname;
				string svrName = CorgiClient.Instance.CurrServerName;
				string serverChangeInfo = CorgiStaticStringData.Instance.GetLabelString( "ServerChangeInfo_1" );
				m_lbMsg.text = CorgiString.Format( serverChangeInfo, chaName, svrName );
			}
		}
	}
}
