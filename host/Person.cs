using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>
	/// --play: a person at the title screen, as the start needs one: touches the screen, chooses
	/// the guest sign-in, answers Yes to its question and types a nickname. Each choice goes
	/// through the handler the button would call, and is logged. Nothing else is touched.
	/// </summary>
	public class Person
	{
		private readonly string m_nickname;
		private float m_nextAt = 0f;
		private bool m_touched, m_guest, m_nicknameSent;

		public Person(string nickname)
		{
			m_nickname = nickname;
		}

		/// <summary>Once a frame; acts at most once a second, as a person reads before tapping.</summary>
		public void Update()
		{
			if (Time.realtimeSinceStartup < m_nextAt)
				return;

			LoginPopup login = UnityEngine.Object.FindObjectOfType<LoginPopup>();
			if (login == null)
				return;

			if (!m_touched && Visible(login.touchTheScreenButton))
			{
				Act("touches the screen");
				m_touched = true;
				login.OnClickTouchTheScreenButton();
				return;
			}

			if (!m_guest && Visible(login.guestButton))
			{
				Act("chooses Guest");
				m_guest = true;
				login.OnClickGuestLoginButton();
				return;
			}

			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			if (m_guest && !m_nicknameSent && dialog != null && dialog.IsOpen && dialog.Button00 != null && dialog.Button00.Label == GetYes())
			{
				Act("answers " + dialog.Button00.Label + " to: " + dialog.Message);
				dialog.OnClickButton(0);
				return;
			}

			if (!m_nicknameSent && login.nicknamePopup != null && login.nicknamePopup.IsOpen && login.nicknamePopup.nicknameInput != null)
			{
				Act("types the nickname " + m_nickname);
				m_nicknameSent = true;
				login.nicknamePopup.nicknameInput.value = m_nickname;
				login.nicknamePopup.OnCheckNicknameButton();
			}
		}

		private static string GetYes()
		{
			string yes = GameDataString.GetString("DialogAnswerYes");
			return string.IsNullOrEmpty(yes) ? "Yes" : yes;
		}

		private static bool Visible(Component c)
		{
			return c != null && c.gameObject.activeInHierarchy;
		}

		private void Act(string what)
		{
			System.Console.WriteLine("[host] person " + what);
			m_nextAt = Time.realtimeSinceStartup + 1f;
		}
	}
}
