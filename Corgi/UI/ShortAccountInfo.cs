/*
 * Fills one account summary row from a VidInfo and keeps its userId for SelectAccountPopup to
 * read.
 */
using UnityEngine;

using Corgi;
using Corgi.UI;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class ShortAccountInfo : MonoBehaviour
	{
		[SerializeField] private UILabel m_lbServer = null;
		[SerializeField] private UILabel m_lbNickName = null;
		[SerializeField] private UILabel m_lbLevel = null;
		[SerializeField] private UILabel m_lbGold = null;
		[SerializeField] private UILabel m_lbGem = null;

		private string m_userId = string.Empty;

		public string userId
		{
			get	{ return m_userId; }
		}

		public void Set(VidInfo info)
		{
			// Stored even when the labels are missing.
			m_userId = info.userId;

			if (null != m_lbNickName)
			{
				m_lbNickName.text = info.nickname;
			}

			if (null != m_lbLevel)
			{
				// E.g. level 30 with CS 1200 shows "30(CS 1200)".
				m_lbLevel.text = CorgiString.Format("{0}(CS {1})", info.level, info.CS);
			}

			if (null != m_lbGold)
			{
				m_lbGold.text = info.gold.ToString();
			}

			if (null != m_lbGem)
			{
				m_lbGem.text = info.gem.ToString();
			}
		}
	}
}
