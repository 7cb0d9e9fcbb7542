/*
 * On click, opens the Hive inquiry screen for non-guest users. Guests instead get a yes/no dialog
 * asking for Hive login, and answering Yes starts that login.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickInquriy : MonoBehaviour {
		private string m_strURL = string.Empty;
		
		void OnClick()
		{
			Debug.Log("ClickInquriy : OnClick ");
			
			if(CorgiUserInfo.Instance.isGuset)
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
					
				if(dialog != null)
				{				
					string text = GameDataString.GetString("changeServerNeedHiveLogin");
					dialog.ShowDialog(text, DialogType.YesNo, OnConfirmHiveLoginHandler);						
				}
				
				// Guests stop here even when no dialog UI exists.
				return;
			}		
			
			CorgiHiveHelper.Instance.ShowInquriy();
		}
		
		void OnConfirmHiveLoginHandler(DialogAnswerType answer)
		{
			if(answer == DialogAnswerType.Yes)
			{
				CorgiHiveHelper.Instance.Login();
			}
		}
		
	}
}
