/*
 * Drives the options dialog by copying the stored OptionValues into a working copy, letting the UI
 * handlers edit only that copy, and writing it back to OptionManager only when Apply runs. Cancel
 * reloads the stored values and discards the edits. The first Open builds the language lists and
 * lays out the option rows, and later opens reuse them. Language popups hold display strings, and
 * the handlers map the chosen string back to a LangType through parallel lists kept in the same
 * order. Language, voice and graphics changes raise a reconnect prompt or a notice, and a
 * confirmed server switch restarts the game.
 */
namespace Corgi.UI
{
using System;
using System.Collections.Generic;
using UnityEngine;
	
	public class OptionDialog : DialogBase
	{
		[SerializeField]
		private UISprite	optionDividerSprite;

		public UISlider bgmSlider;
		public UISlider sfxSlider;

		public UIToggle muteButton;

		/// <summary>
		/// These lists are indexed directly by OptionValues.graphicQuality and frameRate, so their
		/// order must match those values.
		/// </summary>
		public List<UIToggle> graphicQulityButtons = new List<UIToggle>();
		public List<UIToggle> frameRateButtons = new List<UIToggle>();

		[SerializeField]
		private UIPopupList m_uiConnectingServer;

		[SerializeField] 
		private UIPopupList m_uiLaguage;
		[SerializeField] 
		private UIPopupList m_uiLaguageVoice;

		[SerializeField]
		private UIOnOff	m_uiAlimVibration;

		[SerializeField]
		private UIOnOff m_uiAlwaysShowStory;

        [SerializeField] 
        private UIOnOff m_uiAlimGame;
		[SerializeField] 
		private UIOnOff m_uiAlimNotice;
		[SerializeField]
		private UIOnOff m_uiAlimNightNotice;
		[SerializeField] 
		private UIOnOff m_uiAlimPushOn;

		[SerializeField]
		private UIOnOff m_uiDisplayChatingPreview;

		[SerializeField]
		private GameObject m_goCoupon;

		[SerializeField]
		private List<OptionUnit>	optionUnitList = new List<OptionUnit>();

		/// <summary>
		/// Parallel lists: entry i of _aLanguage is the display name for _aLanguageType[i], and the
		/// popup's item index is used to pick the LangType.
		/// </summary>
		private List<string> _aLanguage = new List<string>();
		private List<LangType> _aLanguageType = new List<LangType>();

		/// <summary>
		/// Same pairing for the voice popup. With the shown support checks it holds ko, en, ja and
		/// zh in that order.
		/// </summary>
		private List<string> _aLanguageVoice = new List<string>();
		private List<LangType> _langTypeVoice = new List<LangType>();

		/// <summary>
		/// The first visible option row sits at local Y -24, and each later visible row is placed
		/// 55 units lower.
		/// </summary>
		private float _optionUnitOffsetY = -24;
		private float _optionUnitGapY = 55;

		[SerializeField]
		private GameObject btnPrivateInfo;

		[SerializeField]
		private GameObject btnInquiry;

		/// <summary>
		/// Working copy of the options. OptionValues is a struct, so edits here do not reach
		/// OptionManager until ApplyOptionValues assigns the copy back.
		/// </summary>
		private OptionValues _tempOptionValues;

		/// <summary>
		/// Set after the first Open finishes building lists and layout. Handlers check it to ignore
		/// callbacks fired while the controls are first filled.
		/// </summary>
		private bool _initialized;

		#region Unity
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.OptionDialog;
			base.Awake();

            foreach (var button in graphicQulityButtons)
            {
                var component = button.GetComponent<UIButtonIDEx>();
                if (component != null)
                {
                    int id = component.ButtonID;
                    var values = Singleton<OptionManager>.Instance.OptionValues;
                    // Buttons whose ID is below the device's default quality are disabled. With a
                    // default of 2, IDs 0 and 1 are greyed out and IDs 2 and up stay usable.
                    var isEnabled = id >= values.defaultGraphicQuality;
                    component.IsEnabled = isEnabled;
                }
            }
			
			if(null != m_goCoupon)
			{
				int couponEnable = Singleton<CorgiStaticData>.Instance.GetConfig("enterCoupon");
				m_goCoupon.SetActive(couponEnable > 0);
			}

			// On iPad models the vibration toggle is forced off and disabled.
			if(SystemInfo.deviceModel.Contains("iPad") && null != m_uiAlimVibration)
			{
                m_uiAlimVibration.bIsOn = false;
                m_uiAlimVibration.bIsEnable = false;
			}			
			
			// Animation is switched off for this first Close so the dialog starts hidden without
			// playing its close animation; Open turns it back on.
			_useOpenCloseAnimation = false;
			Close(); // 시작시 접힌 상태.
		}

		protected override void Start()
		{
			base.Start();
		}
		#endregion


		#region Basic
		public override void Open()
		{
			_useOpenCloseAnimation = true;
			base.Open();

			// Lists and layout are built only once, so the language strings read at that point
			// stay in the popups for later opens.
			if(_initialized == false)
			{
				InitOptionValues();
				SetOptionLayout();
				_initialized = true;
			}
			
            if(btnPrivateInfo != null)
            {
            	// Reads the global DefaultLanguage rather than the working copy, so an unapplied
            	// language choice does not change this button.
            	if(DefaultLanguage.Lang == LangType.tw || DefaultLanguage.Lang == LangType.zh )
            	{
            		btnPrivateInfo.gameObject.SetActive(false);
            	}
            	else
            	{
                	btnPrivateInfo.gameObject.SetActive(true);
            	}
            }
            CharacterModelSet charModel = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
            if (charModel != null)
            {
                charModel.IsGNBFullScreenDialogOpen = true;
            }
		}

        private void SetOptionLayout()
		{
            // Hidden rows take no slot: three visible rows land at -24, -79 and -134 no matter how
            // many hidden rows lie between them.
            float currOffsetY = _optionUnitOffsetY;
            // 리스트
            for (int i = 0; i < optionUnitList.Count; i++)
            {
                OptionUnit unit = optionUnitList[i];
           
                if (null != unit)
                 {
                    GameObject go = unit.GameObject;
                    if (go != null)
                    {
                        // Rows flagged UseOnlyInKorean appear only when the current text language
                        // is ko; all other rows always show.
                        bool isShow = (unit.UseOnlyInKorean == false)
                                        || (unit.UseOnlyInKorean && Singleton<OptionManager>.Instance.CurrentLanguageTextType == LangType.ko);
                        bool isLocalized = true;
                        if (isShow == true && isLocalized != false)
                        {
                            go.SetActive(true);
                            go.transform.SetLocalPositionY(currOffsetY);
                            currOffsetY -= _optionUnitGapY;
                        }
                        else
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
		}


		
		public override void Close()
		{
            // The balloon guide is closed together with the dialog so it does not stay on screen
            // by itself.
            OptionBalloonGuidePopup balloonGuidePopup = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(Corgi.UIWidgetType.OptionBalloonGuidePopup) as OptionBalloonGuidePopup;
            
            if (balloonGuidePopup)
                balloonGuidePopup.Close();
			
            base.Close();
            CharacterModelSet charModel = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
            if (charModel != null)
            {
                charModel.IsGNBFullScreenDialogOpen = false;
            }
        }
		#endregion

		
		#region Private
        private void AddLanguageType(LangType type)
        {
            _aLanguageType.Add(type);
            _aLanguage.Add(OptionConst.GetLangString(type));
        }

		public void InitOptionValues()
		{
            // Both lists are cleared before filling so the pair stays index-aligned if this method
            // runs again.
            _aLanguage.Clear();
            _aLanguageType.Clear();

			AddLanguageType(LangType.ko);
			AddLanguageType(LangType.en);
			AddLanguageType(LangType.ja);
			AddLanguageType(LangType.zh);
			AddLanguageType(LangType.tw);	
			AddLanguageType(LangType.es);
			AddLanguageType(LangType.fr);		
			AddLanguageType(LangType.de);
			AddLanguageType(LangType.it);
			AddLanguageType(LangType.ru);
			AddLanguageType(LangType.pt);			

			if(m_uiLaguage != null)
			{
	            m_uiLaguage.items = _aLanguage;
	            // The popup first shows the first entry. RollbackOptionValues at the end replaces
	            // it with the stored language.
	            m_uiLaguage.value = _aLanguage.Count <= 0 ? "N/A" : _aLanguage[0];
			}


            _aLanguageVoice.Clear();
            _langTypeVoice.Clear();

            _langTypeVoice.Add(LangType.ko);
            _aLanguageVoice.Add(OptionConst.GetLangVoiceString(LangType.ko));

            _langTypeVoice.Add(LangType.en);
            _aLanguageVoice.Add(OptionConst.GetLangVoiceString(LangType.en));

			_langTypeVoice.Add(LangType.ja);
			_aLanguageVoice.Add(OptionConst.GetLangVoiceString(LangType.ja));

            // Chinese voice is added only when supported. It is appended last so its position
            // matches its index in _langTypeVoice.
            if (OptionConst.SupportChineseVoice(LangType.zh))
            {
                _langTypeVoice.Add(LangType.zh);
                _aLanguageVoice.Add(OptionConst.GetLangVoiceString(LangType.zh));
            }

            if (m_uiLaguageVoice != null)
            {
	            m_uiLaguageVoice.items = _aLanguageVoice;
	            m_uiLaguageVoice.value = _aLanguageVoice.Count <= 0 ? "N/A" : _aLanguageVoice[0];
            }
			// Loads the stored values into the working copy and the controls. This must come after
			// the popups have their items.
			RollbackOptionValues();
		}

		void ApplyOptionValues()
		{
            // The differences are measured before the working copy is assigned, because afterwards
            // the stored and working values would be equal.
            bool isChangeLanguageText = Singleton<OptionManager>.Instance.OptionValues.languageText != _tempOptionValues.languageText;
            bool isChangeLanguageVoice = Singleton<OptionManager>.Instance.OptionValues.languageVoice != _tempOptionValues.languageVoice;
            bool isChangeGraphicQuality = Singleton<OptionManager>.Instance.OptionValues.graphicQuality != _tempOptionValues.graphicQuality;

            // Assigning the struct copies its fields, but the TierDungeonTabList reference inside
            // it is shared rather than duplicated.
            Singleton<OptionManager>.Instance.OptionValues = _tempOptionValues;
            Singleton<OptionManager>.Instance.Save();
			Singleton<UserDataManager>.Instance.Save(false);

			SetOptionValues(_tempOptionValues);

            // Only one message is shown per apply: a text language change wins over a voice
            // change, which wins over a graphics change. ms_changeLanguage is set only when
            // ShowForcedReconnectDialog returns true.
            if (isChangeLanguageText)
            {
                string targetString = GameDataString.GetString("DialogTextOptionLanguageChange");
                if (Singleton<GamePhaseManager>.Instance.ShowForcedReconnectDialog(targetString))
                {
                    GameLauncher.ms_changeLanguage = true;
                }
            }
            else if (isChangeLanguageVoice)
            {
                string targetString = GameDataString.GetString("DialogTextOptionLanguageChange");
                if (Singleton<GamePhaseManager>.Instance.ShowForcedReconnectDialog(targetString))
                {
                    GameLauncher.ms_changeLanguage = true;
                }
            }
            else if(isChangeGraphicQuality)
			{
                var targetDialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (targetDialog != null)
                {
                    var stringData = Singleton<CorgiStaticStringData>.Instance.GetSystemString("graphicQuality");
                    targetDialog.ShowDialog(stringData);
                }
			}
            return;
		}

		private void RollbackOptionValues()
		{
			// Discards any unapplied edits by taking a fresh copy of the stored values.
			_tempOptionValues = Singleton<OptionManager>.Instance.OptionValues;
			SetOptionValues(_tempOptionValues);
		}

		private void ResetOptionValues()
		{
			// OptionManager's values are reset first, then copied into the working copy and pushed
			// to the controls.
			Singleton<OptionManager>.Instance.Reset();
			_tempOptionValues = Singleton<OptionManager>.Instance.OptionValues;
			SetOptionValues(_tempOptionValues);
		}

		private void SetOptionValues(OptionValues optionValues)
		{
			// graphicQuality and frameRate must be valid indices into the button lists; List
			// indexing throws otherwise.
			graphicQulityButtons[optionValues.graphicQuality].value = true;
			frameRateButtons[optionValues.frameRate].value = true;

			bgmSlider.value = optionValues.bgmVolume;
			sfxSlider.value = optionValues.sfxVolume;

			muteButton.value = optionValues.mute;

			// The server popup is refilled from CorgiClient on every call and shows the entry at
			// CurrServerIndex.
			m_uiConnectingServer.items	= Singleton<CorgiClient>.Instance.GetServerList();
			m_uiConnectingServer.value	= m_uiConnectingServer.items[Singleton<CorgiClient>.Instance.CurrServerIndex];

			// 언어설정
            m_uiLaguage.value = OptionConst.GetLangString(optionValues.languageText);

            // The stored voice goes through GetPossibleLangVoiceType first, so a stored tw voice
            // is shown as English.
            LangType langVoice = OptionConst.GetPossibleLangVoiceType(optionValues.languageVoice);
		    m_uiLaguageVoice.value = OptionConst.GetLangVoiceString(langVoice);

            m_uiAlimVibration.bIsOn = optionValues.alimVibration;
            m_uiAlimGame.bIsOn		= optionValues.alimGame;
            m_uiAlimNotice.bIsOn	= optionValues.alimNotice;
			m_uiAlimNightNotice.bIsOn = optionValues.alimNightNotice;
			m_uiAlimNightNotice.bIsEnable = optionValues.alimNotice ? true : false;	// 몰래보기 옵션은 메일 푸시가 켜져 있는 경우에만 활성화.
			m_uiAlwaysShowStory.bIsOn = optionValues.alwaysShowStory;
			m_uiAlimPushOn.bIsOn	= optionValues.alimPushOn;
            m_uiDisplayChatingPreview.bIsOn = optionValues.displayChatingPreview;
		}

		/// <summary>
		/// Logs each Unity quality level index and its name as warnings.
		/// </summary>
		void ShowQualityList()
		{
			string[] qualityNames = QualitySettings.names;

			for(int i = 0; i < qualityNames.Length; i++)
			{
				Debug.LogWarning(i + " / " + qualityNames[i]);
			}
		}
		#endregion


		#region Interface
		public void Apply()
		{
			ApplyOptionValues();
			Close();
		}

		public void Cancel()
		{
			RollbackOptionValues();
			Close();
		}

        public void OnClickGraphicOption(int optionIndex)
        {
            _tempOptionValues.graphicQuality = optionIndex;
        }

		public void OnClickFrameRateOption(int optionIndex)
		{
			_tempOptionValues.frameRate = optionIndex;
		}

		public void OnClickMuteButton()
		{
			_tempOptionValues.mute = !_tempOptionValues.mute;
		}

		public void OnChangeLanguage()
		{
            if (_aLanguageType.Count == 0)
                return;

			// The selected display string is looked up in the popup items, and IndexOf returns the
			// first match, so two languages sharing a name resolve to the earlier one. A value
			// that is not found gives -1, which is clamped to 0 (ko); an index past the type list
			// is clamped to its last entry.
			int langIndex = UIPopupList.current.items.IndexOf(UIPopupList.current.value);

			if (langIndex < 0)
				langIndex = 0;
			else if(langIndex >= _aLanguageType.Count)
				langIndex = _aLanguageType.Count - 1;

			_tempOptionValues.languageText = _aLanguageType[langIndex];
		}

		public void OnChangeLanguageVoice()
		{
		    // Relies on the voice popup's items being _aLanguageVoice, so that the index lines up
		    // with _langTypeVoice.
		    var vIdx = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
            _tempOptionValues.languageVoice = _langTypeVoice[vIdx];
		}

		public void OnChangeConnectServer()
		{
			// Skipped before the first Open completes, so values set while the controls are first
			// filled do not ask for a server change.
			if(_initialized == false)
				return;

			string oldValue = m_uiConnectingServer.items[Singleton<CorgiClient>.Instance.CurrServerIndex];
			if( oldValue == UIPopupList.current.value )
				return;

			// Guests only see a message, and no server switch happens.
			if (Singleton<CorgiUserInfo>.Instance.isGuset == true)
			{
				Dialog targetDialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (targetDialog != null)
				{
					string targetString = GameDataString.GetString("changeServerNeedHiveLogin", "$changeServerNeedHiveLogin");
					targetDialog.ShowDialog(targetString);
				}
				return;
			}

			Dialog asGameDialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (asGameDialog != null)
			{
                string targetString = GameDataString.GetString("changeServerConfirm", "$changeServerConfirm");
				asGameDialog.ShowDialog(targetString, DialogType.YesNo, OnConfirmChangerServerHandler);
			}
		}

		private void OnConfirmChangerServerHandler(DialogAnswerType answer)
		{
			if(answer == DialogAnswerType.Yes)
			{
				// Finds the chosen server by linear search. If the value is not in the list, the
				// index ends at items.Count.
				int index = 0;
				foreach (string server in m_uiConnectingServer.items) 
				{
					if( server == m_uiConnectingServer.value )
					{
						break;
					}
					index++;
				}

				// Choosing the current server again does nothing. A different server stores the
				// new index, resets CommonModuleDelegate and restarts through GamePhaseManager.
				if (index != Singleton<CorgiClient>.Instance.CurrServerIndex)
				{
					Singleton<CorgiClient>.Instance.CurrServerIndex = index;
					CommonModuleDelegate.Reset();
					Singleton<GamePhaseManager>.Instance.Restart();
				}

			}
			else
			{
				// Declining puts the popup back on the server still in use.
				m_uiConnectingServer.value	= m_uiConnectingServer.items[Singleton<CorgiClient>.Instance.CurrServerIndex];
			}
		}

		public void OnChangeBGM()
		{
			// The slider that raised the change is read from UIProgressBar.current.
			_tempOptionValues.bgmVolume = UIProgressBar.current.value;
		}

		public void OnChangeSFX()
		{
			_tempOptionValues.sfxVolume = UIProgressBar.current.value;
		}

		public void OnDisplayName()
		{
			_tempOptionValues.displayMonsterName = UIOnOff.current.bIsOn;
		}

		public void OnDisplayPercent()
		{
			_tempOptionValues.displayPercent = UIOnOff.current.bIsOn;
		}

		public void OnDisplayChatingPreview()
		{
			_tempOptionValues.displayChatingPreview = UIOnOff.current.bIsOn;
		}

		public void OnAlimVibration()
		{
			_tempOptionValues.alimVibration = UIOnOff.current.bIsOn;
			// Vibrates as a sample only when the dialog is open, setup is done and the toggle has
			// just been turned on.
			if(IsOpen == true && _tempOptionValues.alimVibration == true)
			{
				if(_initialized == false)
				{
					return;
				}
				Handheld.Vibrate();
			}
		}

		public void OnAlimExploreEnd()
		{
			_tempOptionValues.alimGame = UIOnOff.current.bIsOn;
		}

		public void OnAlimMail()
		{
			if( null == UIOnOff.current )
			{
				return;
			}

			bool isOn = UIOnOff.current.bIsOn;
			_tempOptionValues.alimNotice = isOn;
			// Night notice follows the mail setting, except when the text language is ko, where it
			// is forced off.
			_tempOptionValues.alimNightNotice = Singleton<OptionManager>.Instance.CurrentLanguageTextType != LangType.ko
				? isOn : false;

			// Refreshing the controls updates the night-notice toggle's enabled state, which
			// depends on alimNotice.
			SetOptionValues(_tempOptionValues);
			ShowAlimGuide(isOn, UIOnOff.current.transform, "NoticePush");
		}

		public void OnAlimRaidBoss()
		{
			if( null == UIOnOff.current )
			{
				return;
			}

			bool isOn = UIOnOff.current.bIsOn;
			_tempOptionValues.alimNightNotice = isOn;

			ShowAlimGuide(isOn, UIOnOff.current.transform, "NightNoticePush");
		}

		public void OnAlwaysShowStory()
		{
			_tempOptionValues.alwaysShowStory = UIOnOff.current.bIsOn;
		}

		public void OnAlimPushOn()
		{
			if( null == UIOnOff.current )
			{
				return;
			}

			bool isOn = UIOnOff.current.bIsOn;
			_tempOptionValues.alimPushOn = isOn;
			// The master push toggle switches game and mail notices along with it, and night
			// notice too unless the language is ko.
			_tempOptionValues.alimGame = isOn;
			_tempOptionValues.alimNotice = isOn;
			_tempOptionValues.alimNightNotice = Singleton<OptionManager>.Instance.CurrentLanguageTextType != LangType.ko	? isOn : false;

			SetOptionValues(_tempOptionValues);

			ShowAlimGuide(isOn, UIOnOff.current.transform, "AlimPush");
		}

		void ShowAlimGuide(bool isOn, Transform anchor, string textKey)
		{
			// Guides appear only while the dialog is open, so toggles set during setup or while
			// hidden show nothing.
			if (IsOpen == false )
			{
				return;
			}

			Vector3 offset = new Vector3(0f, 30, 0f);

			OptionBalloonGuidePopup balloonGuidePopup = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(Corgi.UIWidgetType.OptionBalloonGuidePopup) as OptionBalloonGuidePopup;

			if (balloonGuidePopup)
			{
				balloonGuidePopup.Active = true;

				// The key suffix follows the new state: turning "NoticePush" on reads
				// "NoticePushAgree", and turning it off reads "NoticePushRefuse".
				string textKeyTarget = !isOn ? GameDataString.GetString(textKey + "Refuse") : GameDataString.GetString(textKey + "Agree");

                // The current time from CorgiTime is formatted with the "ShortDateString" pattern
                // as year, month and day, then inserted into the guide text.
                DateTime dt = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
				string dateString = CorgiString.Format(GameDataString.GetSystemString("ShortDateString"), dt.Year, dt.Month, dt.Day);

                string targetText = CorgiString.Format(textKeyTarget, dateString);

                // The balloon is 460 wide and placed 30 units above the toggle, with its
                // bottom-right corner as pivot. It opens at once and closes after a delay of 2.
                balloonGuidePopup.SetGuideText(targetText, 460, anchor, offset, UIWidget.Pivot.BottomRight);

				balloonGuidePopup.DelayedOpen(0f);
                balloonGuidePopup.DelayedClose(2f);
			}
		}

        #endregion
    }
}
