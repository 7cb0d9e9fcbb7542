/*
 * Shows a prompt to download a new application, counts down on the sub label once a second, then
 * restarts through GamePhaseManager. While enabled, ResourcePatch log events overwrite both
 * labels.
 */
using UnityEngine;
using System.Collections;
using Corgi.UI;

namespace Corgi
{
	public class ResourceDownloader : MonoBehaviour
	{
		[SerializeField]
		private UILabel m_uiMessageMain;
		[SerializeField]
		private UILabel m_uiMessageSub;

		private bool m_isDone = false;

		public bool IsDone
		{
			get
			{
				return m_isDone;
			}
		}

		IEnumerator Start()
		{
			m_uiMessageMain.text = "Download New Applcation Please.";

			int CNT = 10;

			// Shows eleven values, 10 through 0, so the restart comes about eleven seconds later.
			for (int i = CNT; i >= 0; i--)
			{
				m_uiMessageSub.text = i.ToString();
				yield return new WaitForSeconds(1f);
			}

			Singleton<GamePhaseManager>.Instance.Restart();
		}

		void OnEnable()
		{
			ResourcePatch.EventLog += OnLog;
			ResourcePatch.EventLogSub += OnLogSub;
		}

		void OnDisable()
		{
			ResourcePatch.EventLog -= OnLog;
			ResourcePatch.EventLogSub -= OnLogSub;
		}

		protected virtual void OnLog(string i_strMessage)
		{
			if (null != m_uiMessageMain)
				m_uiMessageMain.text = i_strMessage;
		}
		
		protected virtual void OnLogSub(string i_strMessage)
		{
			if (null != m_uiMessageSub)
				m_uiMessageSub.text = i_strMessage;
		}
	}
}
