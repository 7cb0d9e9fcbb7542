/*
 * Turns the Escape key, which Unity also reports for the Android back button, into one back step,
 * polled from Update. A press is ignored within half a second of the last handled one, and while
 * the loading door, the GNB door or the global cover is moving or shown. A handled press goes
 * through these cases in order: the quit prompt during a tutorial popup or the effect cover, then
 * closing the top popup, then an action chosen by game phase.
 */
using UnityEngine;
using Corgi.UI;

namespace Corgi
{
	public class InputEventManager : ICorgiInit
	{		
		/// <summary>
		/// Realtime of the last handled press. Realtime is unaffected by Time.timeScale, so the
		/// debounce also works while the game is paused.
		/// </summary>
		float m_secCheck = 0f;
		/// <summary>
		/// Only OnOpenConfirmGameQuit flips this flag. A second call closes the dialog through
		/// OnClickEscape instead of opening it again, and the quit handler does not reset the flag.
		/// </summary>
		bool m_isOpenedGameQuit = false;
		
		#region ICorgiInit
		void ICorgiInit.Destroy ()
		{
		}
		
		public void Awake()
		{
		}

		public void Start()
		{
		}

		public void Update()
		{
			OnProcessEventBackButton();
		}
		#endregion
		
		/// <summary>
		/// 튜토리얼이 진행중인지 체크
		/// </summary>
		/// <returns>true 진행중</returns>
		bool OnIsTutorialPlaying()
		{
			if((null == TutorialManager.Instance))
				return false;
			
			return TutorialManager.Instance.IsAnyTutorialPopupPlaying();
		}
		
		/// <summary>
		/// 글로벌 커버가 오픈된 상태인지
		/// </summary>
		/// <returns>true 오픈</returns>
		bool OnIsShowEffectCover()
		{
			if((null == GamePhaseManager.Instance))
				return false;
			
			GlobalNavigationManager gnb = GamePhaseManager.Instance.GetGNB();
			if(null == gnb) return false;
			
			return gnb.isShowEffectCover;
		}
		
		/// <summary>
		/// 이벤트 처리가 가능한 상태인지 
		/// </summary>
		bool OnIsCanBackStep()
		{
			if(null == GlobalUI.instance) return false;
			if(null == GlobalUI.instance.uiLoadingDoor) return false;
			if(GlobalUI.instance.uiLoadingDoor.IsMoving) return false;
			if(GlobalUI.instance.uiLoadingDoor.IsClose) return false;		

			if((null == GamePhaseManager.Instance))
				return false;
			
			GNBDoor gnbDoor = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBDoor) as GNBDoor;
			if(null != gnbDoor)
			{
				if(gnbDoor.IsClosing || gnbDoor.IsOpenning)
					return false;
			}
			
			if (null != GlobalUI.instance.uiGlobalCover && GlobalUI.instance.uiGlobalCover.IsOpen)
				return false;			
			
			return true;
		}
		
		/// <summary>
		/// 글로비 백버튼 이벤트 처리
		/// </summary>
		void OnProcessEventBackButton()
		{
			
			float realtimeSinceStartup = Time.realtimeSinceStartup;		
			
			// Example: after a press handled at 10.0 s, a press at 10.3 s is ignored and one at
			// 10.6 s is processed. Presses that are rejected do not restart this window.
			if(realtimeSinceStartup - m_secCheck < 0.5f)
				return;
			
			if( !Input.GetKeyDown( KeyCode.Escape ) ) return;

			if(OnIsCanBackStep())
			{
				OnBackStep();
				m_secCheck = realtimeSinceStartup;
			}
			

		}

		void OnBackStep()
		{
			// Tutorial and effect-cover checks take priority, so an open popup is closed only when
			// neither applies.
			PopupBase popup = PopupBase.GetTopDepthPopupBase();

			if( OnIsTutorialPlaying() )
			{// 튜토리얼 팝업 진행중.
				OnOpenConfirmGameQuit();
			}
			else if(OnIsShowEffectCover())
			{// 글로벌 커버가 오픈된 상태면 
				OnOpenConfirmGameQuit();
			}
			else if( null != popup )
			{// 오픈된 팝업이 있는 경우.
				OnCloseOpenedPopup(popup);
			}			
			else
			{
				// GamePhaseManager.Instance needs no null check here, because OnIsCanBackStep
				// already returned false when it was null.
				switch(GamePhaseManager.Instance.GamePhase)
				{
						case EGamePhase.Dungeon:
						case EGamePhase.MainMenu:
						case EGamePhase.Village:
						case EGamePhase.INGAME_QUEST:
						OnClickHomeButton();
					break;
				// In instance rank the press is consumed with no action, but the debounce timer is
				// still reset.
				case EGamePhase.INSTANCE_RANK:
					break;
				case EGamePhase.Combat:
                    // Runs only when the current scene manager is a CombatSceneManager, and then
                    // calls its OnClickDropInfoButton.
                    OnPopupGiveupDialog();
					break;
				default:
					OnOpenConfirmGameQuit();
					break;
				}
			}
			
		}
		void OnClickHomeButton()
		{
			GlobalNavigationManager gnb = GamePhaseManager.Instance.GetGNB();
			if(null != gnb)
			{				
				gnb.OnClickHomeButton();
			}
		}

		void OnPopupGiveupDialog()
		{
			CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if(null != combatSceneManager)
			{
                combatSceneManager.OnClickDropInfoButton();
			}
		}
		
		void OnOpenConfirmGameQuit()
		{
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			if(null != dialog)
			{
				if(!m_isOpenedGameQuit)
				{
					string strQuit = GameDataString.GetString("ConfirmGameQuit");
					// Falls back to fixed English text when the string table has no entry.
					if(string.IsNullOrEmpty(strQuit)) strQuit = "Exit Game?";
					dialog.ShowDialog(strQuit, DialogType.OKCancel, new Dialog.DialogHandler(OnConfirmGameQuitHandler), true, 0);	
					m_isOpenedGameQuit = true;
				}
				else
				{
					dialog.OnClickEscape();
					m_isOpenedGameQuit = false; 
				}
			}
		}
		
		void OnCloseOpenedPopup(PopupBase i_popup)
		{
			if(i_popup != null)
				i_popup.OnClickEscape();
		}
		
			
		void OnConfirmGameQuitHandler(DialogAnswerType type)
		{		
			if( DialogAnswerType.OK == type )
			{
				Debug.Log("Application.Quit() 11111111");
				if(null != GamePhaseManager.Instance)
				{
					// OK sets the quit flag, saves, and restarts through GamePhaseManager instead
					// of calling Application.Quit. Cancel does nothing.
					GameLauncher.ms_willQuit = true;

					// 강제종료시 데이터를 저장한다.
					GamePhaseManager.Instance.SaveGame();
					GamePhaseManager.Instance.Restart();
				}
				Debug.Log("Application.Quit() 222222222");
			}
			else if(DialogAnswerType.Cancel == type)
			{
				
			}
		}
		
	}
}
