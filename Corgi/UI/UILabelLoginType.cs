/*
 * Blanks the label in Awake. In Start, once the game-server login flag is set, it shows either the
 * guest or the regular login-type string, chosen by the user's guest flag.
 */
using System.Text;
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	[RequireComponent(typeof(UILabel))]
	public class UILabelLoginType : MonoBehaviour
	{
		#region member variable
		private UILabel m_uiLabel;
		#endregion

		private void Awake()
		{
			m_uiLabel = GetComponent<UILabel>();
			m_uiLabel.text = string.Empty;
		}

		private void Start()
		{
			if (false == CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
				return;

			if (CorgiUserInfo.Instance.isGuset)
				m_uiLabel.text = GameDataString.GetString("LoginTypeGuest");
			else
				m_uiLabel.text = GameDataString.GetString("LoginTypeHive");
		}
	}
}
