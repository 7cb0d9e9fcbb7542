/*
 * Drives a Hive login/logout button. The child UIIconLabel found in Awake is refreshed on Start
 * and on every re-enable. It reads Logout only for an authenticated non-guest session and Login
 * otherwise. A click from a guest starts Hive login. A full user gets a yes/no confirmation whose
 * Yes answer logs out. An unauthenticated session restarts the game phase. In every case an active
 * Google Play session is then signed out.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickHiveLogInOut : MonoBehaviour {
		private UIIconLabel _label;
		// Use this for initialization
		void Awake()
		{		
			_label = GetComponentInChildren<UIIconLabel>();
		}
		
		void Start()
		{
			UpdateLoginState();
		}
		
		void OnEnable()
		{
			UpdateLoginState();
		}
		
		private void UpdateLoginState()
		{
			if(!(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk))
			{
				_label.LatterText = GameDataString.GetString("Login");
				return;
			}
			
			if(_label != null)
			{
				// Guests read Login because OnClick sends them to Hive login rather than logout.
				if(!CorgiUserInfo.Instance.isGuset)
				{
					_label.LatterText = GameDataString.GetString("Logout");
					Debug.Log("UpdateLoginState : logout");
				}
				else
				{
					_label.LatterText = GameDataString.GetString("Login");
					Debug.Log("UpdateLoginState : login");
				}
			}
		}
		
		void OnClick()
		{
			Debug.Log("ClickHiveLogInOut : OnClick");
			
			if(CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
			{
				if(CorgiUserInfo.Instance.isGuset)
				{
					//hive login
					CorgiHiveHelper.Instance.Login();			
				}else{
					//confirm logout
					Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
					
					if(dialog != null)
					{
						string text = GameDataString.GetString("DialogTextHiveLogOut");
						dialog.ShowDialog(text, DialogType.YesNo, OnConfirmLogoutHandler);						
					}
				}
			}else{
				//need hive login
				GamePhaseManager.Instance.Restart();

			}
			
			if(CorgiUserInfo.Instance.isPgsLogined)
			{	
				GooglePlayManager.Instance.setGooglePlayServiceSignOut();
			}
				
		}
		
		
		/// <summary>
		/// Any answer other than Yes leaves the session as it is.
		/// </summary>
		void OnConfirmLogoutHandler(DialogAnswerType answer)
		{
			if(answer == DialogAnswerType.Yes)
			{
				//hive logout, kill my gameserver connection
				CorgiHiveHelper.Instance.Logout(null);
			}
		}
	}
}
