/*
 * Runs the always-present navigation bar: it shows the screen title and the gold and gem counters,
 * and it turns button clicks into game phase changes. Player resource observers registered in
 * Start call OnResourceUpdate. A first or zero change is written straight to the label; any other
 * change becomes a delta that a coroutine counts down over frames with sound and tweens. Moves out
 * of the world map run as coroutines that block input and pause tutorials, close the door widget,
 * switch GamePhase and open the door again. After a scene opens, CrtCheckOrderBasedPopup shows
 * queued popups one at a time, while Update polls guild membership whenever the player has no
 * guild.
 */
using UnityEngine;
using System.Collections;
using Corgi;
using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.UI
{
	/// <summary>
	/// Open, Close and the coroutines share the lazily cached bar widgets below, the gold and gem
	/// delta counters, and the ordered-popup flag.
	/// </summary>
	public class GlobalNavigationManager : PopupBase, IResourceUpdateObserver
	{
		// Scene & Tutorial 연관 객체
		[SerializeField]	GNBSelector[] _sceneNotification;
		
		public UILabel TitleLabel;
		public UILabel GoldLabel;
		public UILabel GemLabel;
		/// <summary>
		/// Used without a null check by SetGuildTitle and ActiveGuildChatObj; the Title setter
		/// reaches SetGuildTitle whenever the player has a guild, so this must be assigned in the
		/// scene.
		/// </summary>
		public GuildChatObject guildChatObj;
		
		/// <summary>
		/// ShowEffectCover toggles and re-layers this panel; isShowEffectCover reads it without a
		/// null check.
		/// </summary>
		public UIPanel effectBgPanel;
		/// <summary>
		/// World position where the point effect appears for positive gold or gem changes; when
		/// null, CrtShowIconPointEffect exits at once and no effect is shown.
		/// </summary>
		public Transform iconPointEffectAnchor;
		
		/// <summary>
		/// -1 means no value has been shown yet; OnResourceUpdate then sets the label directly
		/// instead of animating a delta.
		/// </summary>
		int _gold = -1;
		int _gem = -1;

		string _title = null;
		
		/// <summary>
		/// Amount still to be counted onto the label; the counting coroutine drains it toward zero,
		/// and a new delta first flushes whatever remains.
		/// </summary>
		int _goldDelta = 0;
		int _gemDelta = 0;

		/// <summary>
		/// True while the ordered popup sequence runs; achievement and feat checks called with
		/// instantCheck return null then, so they do not cut into the sequence.
		/// </summary>
		bool _isCheckingOrderBasedPopup = false;

		/// <summary>
		/// Resolved on first use from GamePhaseManager by the IsValid methods and cached after
		/// that.
		/// </summary>
		protected GNBShield	_shieldEffect = null;
		protected GNBCharacter _characterAnimation = null;
		protected GNBShop	_shopAnimation = null;
		/// <summary>
		/// Fetched once in Start; every navigation click handler returns early while this is null
		/// or while the door is animating.
		/// </summary>
		protected GNBDoor _doorEffect = null;

		/// <summary>
		/// Realtime seconds of the last guild membership poll; set in Awake and after each request
		/// sent from Update.
		/// </summary>
		private float m_fCheckTime = 0;

		#region Property
		/// <summary>
		/// The getter returns the last value assigned, not the label text, so it can differ from
		/// the label when TitleLabel is missing.
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			// 화면 타이틀에 지형의 이름을 표기한다.
			set 
			{
				// The label is only touched when its text actually changes. The first title (while
				// _title is still null) appears at full alpha; later titles fade from 0 to 1 over
				// one second, and any running tween on the label is cancelled first so two fades
				// cannot fight.
				if( TitleLabel != null && TitleLabel.text != value )
				{
					TitleLabel.text = value;
					if (_title == null)
					{
						TitleLabel.alpha = 1f;
					}
					else
					{
						TitleLabel.alpha = 0f;
						LeanTween.cancel(TitleLabel.gameObject);
						LeanTween.value(TitleLabel.gameObject, UpdateTitleAlpha, 0f, 1f, 1f);
					}
				}
				// Stored even when the label is missing or unchanged, which marks later titles for
				// the fade-in path.
				_title = value;

				// While in a guild, the guild chat object is given the same string through
				// SetGuildTitle.
				if (GuildManager.Instance.HasGuild)
				{
					SetGuildTitle(value);
				}
			}
		}

		/// <summary>
		/// Setter only: stores the value and rewrites the label with no animation; the counting
		/// coroutine uses it for each step.
		/// </summary>
		public int Gold
		{
			set 
			{ 
				_gold = value;
				if( GoldLabel != null )
					GoldLabel.text = CorgiString.Format("{0}", _gold);
			}
		}
		
		/// <summary>
		/// A leftover delta from an earlier count is applied at once before the new one replaces
		/// it, so no gold is lost when counting restarts. Example: _gold 100 with 40 still pending
		/// and a new value of 30: the label jumps to 140, then counts 30 more up to 170.
		/// </summary>
		public int GoldDelta
		{
			set
			{
				if(_goldDelta != 0)
				{
					Gold = _gold + _goldDelta;
				}
				
				_goldDelta = value;
				
				// Stopping by name only works because the coroutine is started by the same string
				// just below.
				StopCoroutine("CoProcessUpdateGoldCounting");
				if (this.gameObject != null) 
				{
					StartCoroutine("CoProcessUpdateGoldCounting");
				} 
				else 
				{ 
					// Without a live object the whole delta is applied in one step and cleared,
					// with no counting.
					Gold = _gold + _goldDelta;
					_goldDelta = 0;
				}
			}
		}
		
		/// <summary>
		/// Gem counterpart of Gold: stores the value and rewrites the label with no animation.
		/// </summary>
		public int Gem
		{
			set 
			{ 
				_gem = value;
				if( GemLabel != null )
					GemLabel.text = CorgiString.Format("{0}", _gem); 
			}
		}
		
		/// <summary>
		/// Same flush-then-restart rule as GoldDelta, applied to the gem counter and its coroutine.
		/// </summary>
		public int GemDelta
		{
			set
			{
				if(_gemDelta != 0)
				{
					Gem = _gem + _gemDelta;
				}
				
				_gemDelta = value;
				
				StopCoroutine("CoProcessUpdateGemCounting");
				if (this.gameObject != null) 
				{
					StartCoroutine("CoProcessUpdateGemCounting");
				} 
				else 
				{ 
					Gem = _gem + _gemDelta;
					_gemDelta = 0;
				} 
			}
		}
		#endregion
		
		#region System function
		/// <summary>
		/// Besides the widget type, hides the effect cover and starts the guild poll timer from
		/// now, so the first poll in Update comes only after one full interval.
		/// </summary>
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GNB;
			
			base.Awake(); 
			
			ShowEffectCover(false);
			m_fCheckTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Registering for gem and gold here is what feeds OnResourceUpdate; if the door widget is
		/// not registered yet, every navigation click is ignored.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Player.Instance.AttachResourceUpdateObserver (ResourceType.Gem, this);
			Player.Instance.AttachResourceUpdateObserver (ResourceType.Gold, this);
			_doorEffect = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBDoor) as GNBDoor;
		}

		// 길드 채팅 표시를 위해서 사용
		private void Update()
		{
			// Polls only while the player has no guild and the guild manager is ready. The
			// interval comes from guild config in minutes, with 10 used when the value is zero or
			// negative.
			if(!GuildManager.Instance.HasGuild && 
				GuildManager.Instance.isReady)
			{
				// 마지막 체크한지 서버설정값에 따라 주기적으로 체크해야한다
				int iCheckTime = GuildManager.Instance.GetGuildConfig("appellationJoinSignal");
				if(iCheckTime <= 0)
					iCheckTime = 10;
				
				// Minutes to seconds: a config value of 5 gives a poll every 300 seconds.
				float fRefreshTime = iCheckTime*60;
				if((Time.realtimeSinceStartup - m_fCheckTime) > fRefreshTime)
				{
					// 길드가입물어보고 가입되어 있으면 정보 호출(채팅표시)
					GuildManager.Instance.RequestGuildCheckMyGuild(OnCallbackGuildCheckMyGuild);
					// The timer resets when the request is sent, not when the reply arrives, so a
					// slow or failed reply does not trigger a new request every frame.
					m_fCheckTime = Time.realtimeSinceStartup;
				}
			}
		}
		
		/// <summary>
		/// A non-empty guild id means the player now has a guild; full guild info is fetched next,
		/// and its callback connects chat. The result code is not checked.
		/// </summary>
		private void OnCallbackGuildCheckMyGuild(CodeType resultCode, string guildId )
		{
			if(!string.IsNullOrEmpty(guildId) )
			{
				GuildManager.Instance.RequestGuildInfo(OnCallbackGuildInfo);
			}
		}
		
		/// <summary>
		/// Connects the guild chat server and refreshes the guild main panel if one exists; the
		/// received guild data is not used here.
		/// </summary>
		private void OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo member, GuildAchievement achievement, BlessingInfo blessing)
		{
			// 길드 채팅서버 연결
			GuildManager.Instance.ConnectChaitng();
			
			if(null != GuildMainPanel.instance)
			{
				GuildMainPanel.instance.SetMyGuild();
			}
		}
		
		// 앱일시정지시 종료됨(웹블락다이얼로그에서 사용필요)
		void OnApplicationPause(bool pause)
		{
			if(pause)
			{
				if(GuildManager.Instance.HasGuild)
				{
				}
			}
			else
			{
				// 길드 체크
				GuildManager.Instance.RequestGuildCheckMyGuild(OnCallbackGuildCheckMyGuild2);
			}
		}
		
		/// <summary>
		/// On resume with a guild, chat is reconnected if it dropped and guild info is reloaded;
		/// without a guild, the guild main panel is refreshed so it reflects having left.
		/// </summary>
		private void OnCallbackGuildCheckMyGuild2(CodeType resultCode, string guildId)
		{
			bool bhasGuild = !string.IsNullOrEmpty(guildId);
			if(bhasGuild)
			{
				if (ChatingManager.Instance != null && !ChatingManager.Instance.IsConnected)
				{
					ChatingManager.Instance.Reconnect();
				}
				
				GuildManager.Instance.RequestGuildInfo(OnCallbackGuildInfo);
			}
			else
			{
				// 길드 탈퇴 팝업에서 사용함(뒤로가기)
				if(null != GuildMainPanel.instance)
				{
					GuildMainPanel.instance.SetMyGuild();
				}
			}
		}
		
		/// <summary>
		/// Example: with three selectors and scene level 1, entry 1 opens while 0 and 2 close; a
		/// scene level outside the array closes them all.
		/// </summary>
		void SetSceneNotification()
		{
			if(_sceneNotification == null || _sceneNotification.Length <= 0)
				return;
			
			int sceneLevel = GamePhaseManager.GetSceneLevel(GamePhaseManager.Instance.GamePhase);
			
			for(int level = 0; level < _sceneNotification.Length; level++)
			{
				GNBSelector sceneSelector = _sceneNotification[level];
				if(sceneSelector != null)
				{
					if(level == sceneLevel)
						sceneSelector.Open();
					else
						sceneSelector.Close();
				}
			}
		}
		
		/// <summary>
		/// Returns false while the widget is not registered and tries the lookup again on the next
		/// call, so callers skip the widget that time.
		/// </summary>
		protected bool IsValidShieldEffect()
		{
			if(_shieldEffect != null)
				return true;
			
			_shieldEffect = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBShield) as GNBShield;
			return (_shieldEffect != null);
		}
		
		/// <summary>
		/// Same lazy lookup and caching for the character animation widget.
		/// </summary>
		protected bool IsValidCharacterAnimation()
		{
			if(_characterAnimation != null)
				return true;
			
			_characterAnimation = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBCharacter) as GNBCharacter;
			return (_characterAnimation != null);
		}
		
		/// <summary>
		/// Same lazy lookup and caching for the shop animation widget.
		/// </summary>
		protected bool IsValidShopAnimation()
		{
			if(_shopAnimation != null)
				return true;
			
			_shopAnimation = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBShop) as GNBShop;
			return (_shopAnimation != null);
		}

		/// <summary>
		/// The character id is set before Open; nothing happens when the dialog is unavailable.
		/// </summary>
		public void ShowChargeStaminaDialog(string characterId)
		{
			UIStaminaUseDialog di = GamePhaseManager.Instance.GetStaminaUseDialog();
			if(di != null) 
			{ 
				di.SetCharagerId(characterId);
				di.Open();
			}
		}

		/// <summary>
		/// Does nothing without a panel. Otherwise the panel is kept above the shared cover: a
		/// cover at depth 50 and a panel at 10 makes the panel 51, and a panel already higher keeps
		/// its depth. With no cover the depth becomes 1000.
		/// </summary>
		public void ShowEffectCover(bool isShow)
		{
			if( effectBgPanel == null )
				return;
		
			effectBgPanel.gameObject.SetActive(isShow);
			
			SimpleCover cover = GamePhaseManager.Instance.GetCover ();
			if( cover != null ) 
			{
				if( effectBgPanel.depth < cover.GetComponent<UIPanel>().depth )
			   		effectBgPanel.depth = cover.GetComponent<UIPanel>().depth + 1;
			}
			else
			{
				effectBgPanel.depth = 1000;
			}

			// The component check keeps repeated calls from stacking PressTimescaleChanger
			// components on the panel.
			if( effectBgPanel.gameObject.GetComponent<PressTimescaleChanger>() == null )
				effectBgPanel.gameObject.AddComponent<PressTimescaleChanger>();
		}
		
		/// <summary>
		/// Uses activeInHierarchy, so it reports false when a parent is inactive even if the panel
		/// itself is active.
		/// </summary>
		public bool isShowEffectCover
		{
			get
			{
				return effectBgPanel.gameObject.activeInHierarchy;
			}
		}
		
		/// <summary>
		/// Returns the opened dialog so the caller can wait on IsOpen, or null when nothing opens:
		/// an instant check during the ordered sequence, a forced or playing tutorial, no pending
		/// achievements, a missing or already open dialog, or no next achievement.
		/// </summary>
		public AchievementAccomplishDialog CheckAccomplishAchievement(bool instantCheck = false)
		{
			if (instantCheck && _isCheckingOrderBasedPopup)
			{
				return null;
			}
			
			if (TutorialManager.Instance.IsForceProgressing || TutorialManager.Instance.IsAnyTutorialPopupPlaying())
			{
				return null;
			}

			if (Player.Instance.Achievement == null || Player.Instance.Achievement.GetNextAchievementCount () <= 0)
				return null;

			AchievementAccomplishDialog achievementAccomplishDialog = GamePhaseManager.Instance.GetAchievementAccomplishDialog ();
			if (achievementAccomplishDialog == null)
			{
				return null;
			}
			
			if (achievementAccomplishDialog.IsOpen)
			{
				return null;
			}

			var achievementState = Player.Instance.Achievement.NextAccomplishAchievement ();
			
			if (achievementState == null)
				return null;

			//리뷰팝업 체크
			CheckReviewUIPopup(achievementState.AchievementStepCode);
			
			achievementAccomplishDialog.Set (achievementState);
			achievementAccomplishDialog.Open ();
			return achievementAccomplishDialog;
		}

		/// <summary>
		/// The config holds step codes as longs, each cast to int for comparison; the first match
		/// opens the review prompt, and the break keeps a duplicate code from opening it twice.
		/// </summary>
		void CheckReviewUIPopup(int AchievementStepCode)
		{
			long[] conditions = CorgiStaticData.Instance.GetConfigArray("evaluationUIPopupCondition");
			if(conditions == null) return;

			foreach (var condition in conditions)
			{
				int iCondition = (int)condition;
				if(iCondition == AchievementStepCode)
				{
					OpenReviewUI();
					break;
				}
			}
		}

		/// <summary>
		/// With a missing message string it logs an error and shows nothing; otherwise the title is
		/// set before ShowDialog, and the answer goes to GotoReviewPage.
		/// </summary>
		void OpenReviewUI()
		{
			Dialog di = GamePhaseManager.Instance.GetDialogUI();
			if (null != di) 
			{
				string msg = GameDataString.GetSystemString("evaluationBonus");
				if (string.IsNullOrEmpty(msg))
				{
					Debug.LogError("OpenReviewUI Message is Null");
					return;
				}

				di.Title = GameDataString.GetSystemString("evaluationBonusTitle");
				di.ShowDialog(msg, DialogType.YesNo, GotoReviewPage, true);
			}
		}

		/// <summary>
		/// Only Yes opens the review URL read from string data; every other answer is ignored.
		/// </summary>
		void GotoReviewPage( DialogAnswerType type )
		{
			if(type == DialogAnswerType.Yes)
			{
				string strUrl = GameDataString.GetString("ConfigUrlReview");
				Application.OpenURL(strUrl);
			}
		}
		
		/// <summary>
		/// Same guards as the achievement check, except there is no pending-count precheck; it
		/// returns null when the player has no updated feats.
		/// </summary>
		public FeatsAccomplishDialog CheckAccomplishFeat(bool instantCheck = false)
		{
			if (instantCheck && _isCheckingOrderBasedPopup)
			{
				return null;
			}
			
			if (TutorialManager.Instance.IsForceProgressing || TutorialManager.Instance.IsAnyTutorialPopupPlaying())
			{
				return null;
			}
		
			FeatsAccomplishDialog featsAccomplishDialog = GamePhaseManager.Instance.GetFeatsAccomplishDialog ();
			if (featsAccomplishDialog == null)
			{
				return null;
			}
			
			if (featsAccomplishDialog.IsOpen)
			{
				return null;
			}
			
			var updateAccomplishFeats = Player.Instance.UpdateAccomplishFeats;
			
			if (updateAccomplishFeats == null || updateAccomplishFeats.HasFeats == false)
				return null;
			
			featsAccomplishDialog.Set (updateAccomplishFeats);
			featsAccomplishDialog.Open ();
			return featsAccomplishDialog;
		}

		public bool isPlayingEffect(ParticleSystem particle)
		{
			return particle != null && particle.isPlaying; 
		}

		/// <summary>
		/// Simulate advances the system by from seconds before Play, so it starts part-way through
		/// its cycle; looping is forced on.
		/// </summary>
		public void PlayEffect(ParticleSystem particle, float from)
		{
			if(particle != null)
			{
				particle.Simulate(from);
				particle.loop = true;
				particle.Play();
			}
		}
		
		public void StopEffect(ParticleSystem particle)
		{
			if(particle != null)
			{
				particle.Stop();
			}
		}
		
		/// <summary>
		/// Reloads new-tag state, fires four background requests with null callbacks, and opens the
		/// companion widgets. The mail check runs by name 0.1 seconds later, after the scene
		/// notification is set.
		/// </summary>
		public void Open()
		{
			base.Open();

			if (NewTagIconManager.Instance != null)
			{
				NewTagIconManager.Instance.Load();
				NewTagIconManager.Instance.UpdateNewStateAll();
			}

			CorgiClient.Instance.Request( new SyncServerTimestamp(null) );
			CorgiClient.Instance.Request( new UserGetAchievementBackground(null) );
			CorgiClient.Instance.Request( new FriendGetListBackground(null) );
			CorgiClient.Instance.Request( new FriendGetRequestedListBackground(null) );
			
			if(IsValidShieldEffect()) _shieldEffect.Open();
			if(IsValidCharacterAnimation()) _characterAnimation.Open();
			if(IsValidShopAnimation()) _shopAnimation.Open();
			
			SetSceneNotification();

			Invoke ("ProcessNewMailCheck", 0.1f);

			ApiPostProcessor.CheckUpdateInventoryFull();
			ApiPostProcessor.CheckCanAllCharacterUpgrade();
		}

		/// <summary>
		/// The flag is set before the activity check, so when the object is inactive and the
		/// coroutine cannot start, it stays true until StopCheckingOrderBasedPopup clears it. A
		/// running sequence is stopped first so only one runs.
		/// </summary>
		public void StartCheckingOrderBasedPopup(EGamePhase gamePhase)
		{
			_isCheckingOrderBasedPopup = true;
			StopCoroutine("CrtCheckOrderBasedPopup");
			
			if (this.gameObject.activeInHierarchy)
			{
				StartCoroutine("CrtCheckOrderBasedPopup", gamePhase);
			}
		}
		
		/// <summary>
		/// Clearing the flag lets instant achievement and feat checks run again.
		/// </summary>
		public void StopCheckingOrderBasedPopup(EGamePhase gamePhase)
		{
			StopCoroutine("CrtCheckOrderBasedPopup");
			_isCheckingOrderBasedPopup = false;
		}

		/// <summary>
		/// Each step opens at most one popup and yields frame by frame until it closes, so popups
		/// never overlap; the flag set here blocks instant checks until the end.
		/// </summary>
		private IEnumerator CrtCheckOrderBasedPopup(EGamePhase gamePhase)
		{
			SetSceneNotification();

			_isCheckingOrderBasedPopup = true;
			
			// GlobalUI -> LoadingDoor 같이 존재하는 경우만 해당 부분을 처리.
			if(null != DeepLink.instance && DeepLink.instance.hasCoupon && !DeepLink.instance.loaded)
			{
				Debug.Log("[DeepLink] GNB find a coupon");
				string server = CorgiHiveHelper.Instance.MakeJsonCurrentServerParam();
				UIGameStartLoading.StartPlatformActivityIndicator();
				StartCoroutine(DeepLink.instance.CrtExcuteDeepLink(server));
				UIGameStartLoading.StopPlatformActivityIndicator();
			}
			
			// Waits while the loading door is closed, so the popups appear once the scene is
			// visible.
			if(GlobalUI.instance != null && GlobalUI.instance.uiLoadingDoor != null)
			{
				while(GlobalUI.instance.uiLoadingDoor.IsClose)
					yield return 0;
			}
			
			// When ExecuteTutorial returns true, waits until the tutorial popup closes and no
			// sequential tutorial popup is playing.
			if(TutorialManager.Instance.ExecuteTutorial())
			{
				var tutorialPopup = GamePhaseManager.Instance.GetTutorialPopup();
				if(tutorialPopup != null)
				{
					while(tutorialPopup.IsOpen || TutorialManager.Instance.IsTutorialPopupPlaying(TutorialPopupType.Sequencial))
						yield return 0;
				}
			}

			if(null != DeepLink.instance && DeepLink.instance.hasCoupon && DeepLink.instance.loaded)
			{
				// 보류하는 경우가 있어서 넣었는데 튜토를 방해한다고 기획팀에서 인지.
				if( !TutorialManager.Instance.IsForceProgressing )
				{
					Debug.Log("[DeepLink] Coupon Dialog Open");
					
					string msgFormat = string.Empty;
					int errorCode = DeepLink.instance.code;
					
					// Maps the deep link code to a system string key; grouped codes share one
					// message, and any code not listed uses the deepLinkErrorCode008 text.
					switch(errorCode)
					{
					default:	// 정의되지 않은 에러
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode008");
						break;
					
					case 400:
					case 401:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode006");
						break;
						
					case 200:
					case 500:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode001");
						break;
					
					case 100:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode000");
						break;
					
					case 202:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode002");
						break;
					
					case 300:
					case 301:
					case 302:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode003");
						break;
					
					case 303:
					case 304:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode004");
						break;
					
					case 305:
					case 306:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode005");
						break;
					
					case 501:
						msgFormat = CorgiStaticStringData.Instance.GetSystemString("deepLinkErrorCode007");
						break;
					}
	
					// The chosen format receives the coupon as {0} and the code as {1}.
					string msg = CorgiString.Format(msgFormat, DeepLink.instance.coupon, DeepLink.instance.code );
					Dialog di = GamePhaseManager.Instance.GetDialogUI();
					if(null != di)
					{
						di.ShowDialog(msg);
						// After a half-second wait, IsOpen is polled each frame until the player
						// closes the dialog.
						yield return new WaitForSeconds(0.5f);
						
						while(di.IsOpen)
							yield return 0;
					}

					// Cleared whether or not a dialog UI was available to show the message.
					DeepLink.instance.Clear();
				}
			}

			// Main menu only: the newbie package is prepared but not waited on, while attendance
			// (including its pending response) and the FP reward are each waited on.
			if (gamePhase == EGamePhase.MainMenu)
			{
				var newbiePackageDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.NewbiePackagePopup) as NewbiePackageDialog;
				if (newbiePackageDialog != null && newbiePackageDialog.Init())
				{
					newbiePackageDialog.SetPackageInfo ();
				}

				var attendanceDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.AttendanceRewardDialog) as AttendanceDialog;
				if (attendanceDialog != null && attendanceDialog.Init())
				{
					while(attendanceDialog.IsOpen || attendanceDialog.IsWaitingResponce)
						yield return 0;
				}

				FPRewardDialog fpRewardDialog = CheckReward();
				if( fpRewardDialog != null )
				{
					while ( fpRewardDialog.IsOpen) 
						yield return 0;
				}
			}

			// gamePhase is the value passed in and never changes, so for Dungeon the coroutine
			// stays here until StopCheckingOrderBasedPopup or a restart stops it; the remaining
			// steps run only for other phases.
			while (gamePhase == EGamePhase.Dungeon)
			{
				yield return 0;
			}

			// Guide events fire before the instant tutorial check, after a one-frame yield, so a
			// guide can start an instant tutorial that the next step waits on.
			if (Player.Instance.NewMail)
			{
				GuideManager.Instance.DispatchGuideEvent(GuideEventType.HaveNewMail);
			}
			GuideManager.Instance.DispatchGuideEvent(GuideEventType.SceneChange, gamePhase.ToString());
		
			yield return 0;

			var tutorialInstantPopup = GamePhaseManager.Instance.GetInstantTutorialPopup();
			if (tutorialInstantPopup != null) 
			{
				while (tutorialInstantPopup.IsOpen || TutorialManager.Instance.IsTutorialPopupPlaying(TutorialPopupType.Instant))
					yield return 0;
			}

			// Called with instantCheck false so these checks run even though the flag is set;
			// feats come first, then achievements, then the friend suggestion.
			FeatsAccomplishDialog featDialog = CheckAccomplishFeat();
			if (featDialog != null)
			{
				while (featDialog.IsOpen)
					yield return 0;
			}
			
			AchievementAccomplishDialog achievementDialog = CheckAccomplishAchievement();
			if (achievementDialog != null)
			{
				while (achievementDialog.IsOpen)
					yield return 0;
			}			

			SuggestFriendAddPopup suggestFriendPopup = CheckSuggestFriend();
			if (suggestFriendPopup != null)
			{
				while (suggestFriendPopup.IsOpen)
					yield return 0;
			}

			yield return 0;

			// The suggestion is reset with null after this step, whether or not the popup was
			// shown.
			FriendManager.Instance.SetSuggestFriend(null);

			// Clearing the flag here ends the sequence, and instant checks work again.
			_isCheckingOrderBasedPopup = false;
			GameLauncher.PrintStopWatch("MainSceneManager Open");
		}
		
		/// <summary>
		/// Acts only on a positive FP delta. The dialog is opened and filled, then the delta and
		/// help count are zeroed so the same reward is not shown twice. Example: Delta 30 and
		/// HelpCount 2 give a dialog showing 30 and 2, and both fields become 0.
		/// </summary>
		private FPRewardDialog CheckReward()
		{
			if( Player.Instance.FpResult.Delta > 0 )
			{
				var fpRewardDialog = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.RewardFP);
				if (fpRewardDialog != null)
				{
					FPRewardDialog fpDialog = fpRewardDialog as FPRewardDialog;
					if (fpDialog != null)
					{
						fpDialog.Open();
						fpDialog.Set( Player.Instance.FpResult.Delta, Player.Instance.FpResult.HelpCount, null );
						
						Player.Instance.FpResult.Delta = 0;
						Player.Instance.FpResult.HelpCount = 0;
						
						return fpDialog;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// A chain of guards: the suggested friend must exist, match the friend used to enter the
		/// dungeon, not already be a friend, and be flagged for suggestion, and the dungeon must
		/// not have been given up. The dialog is returned even when SetFriendInfo fails and it
		/// stays closed; the caller then sees IsOpen false and moves on.
		/// </summary>
		public SuggestFriendAddPopup CheckSuggestFriend()
		{
			SuggestFriendAddPopup suggestDialog = GamePhaseManager.Instance.GetSuggestFriendAddDialog();
			if (suggestDialog == null)
			{
				return null;
			}

			var withPlayedSuggestFriend = FriendManager.Instance.WithPlayedSuggestFriend;
			if (withPlayedSuggestFriend == null)
			{
				return null;
			}

			if (withPlayedSuggestFriend.CharId != FriendManager.Instance.DungeonEnterFriendId)
			{
				return null;
			}

			if (FriendManager.Instance.HasFriend(withPlayedSuggestFriend.Name))
			{
				return null;
			}

			if (DungeonManager.Instance.IsGiveUpDungeon)
			{
				return null;
			}

			if (!withPlayedSuggestFriend.isSuggest)
			{
				return null;
			}

			suggestDialog.Active = true;
			suggestDialog.Title = withPlayedSuggestFriend.Name;
			if (suggestDialog.SetFriendInfo(withPlayedSuggestFriend, FriendManager.Instance.SuggestFriendNickName, FriendManager.Instance.SuggestFriendId))
			{
				suggestDialog.Open();
			}
			
			return suggestDialog;
		}
		
		/// <summary>
		/// After the base close, the companion widgets that Open started are closed too, when they
		/// are registered.
		/// </summary>
		public override void Close()
		{
			base.Close();
			if(IsValidShieldEffect()) _shieldEffect.Close();
			if(IsValidCharacterAnimation()) _characterAnimation.Close();
			if(IsValidShopAnimation()) _shopAnimation.Close();
		}

		/// <summary>
		/// Any existing TweenScale is removed first so repeated counts do not stack. The new one
		/// ping-pongs between scale 1.1 and 1 over 0.3 seconds, with a curve that overshoots to 1.5
		/// at 20% of the time.
		/// </summary>
		private TweenScale CreateTweenScaleCounting(UILabel label)
		{
			if(label.GetComponent<TweenScale>())
				GameObject.Destroy(label.GetComponent<TweenScale>());

			TweenScale tweenScale = label.gameObject.AddComponent<TweenScale>();
			tweenScale.duration = 0.3f;
			tweenScale.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenScale.to = new Vector3(1, 1, 1);
			tweenScale.style = UITweener.Style.PingPong;
			tweenScale.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1.5f), new Keyframe(1, 1));

			return tweenScale;
		}

		/// <summary>
		/// Same replace-first rule for the colour tween, which ping-pongs white to red over 0.2
		/// seconds after counting ends.
		/// </summary>
		private TweenColor CreateTweenColorCounting(UILabel label)
		{
			if(label.GetComponent<TweenColor>())
				GameObject.Destroy(label.GetComponent<TweenColor>());

			TweenColor tweenColor = label.gameObject.AddComponent<TweenColor>();
			tweenColor.duration = 0.2f;
			tweenColor.from = new Color(1, 1, 1, 1);
			tweenColor.to = new Color(1, 0, 0, 1);
			tweenColor.style = UITweener.Style.PingPong;
			return tweenColor;
		}

		/// <summary>
		/// Each frame adds one fifth of what remains, using integer division toward zero, and adds
		/// the rest once that fifth is 0. Example: 23 goes 4, 3, 3, 2, 2, 1, 1, 1, 1, 1, then 4,
		/// reaching 0 in eleven frames; negative deltas shrink the same way.
		/// </summary>
		private IEnumerator CoProcessUpdateGoldCounting()
		{
			SoundHelper.PlayUISound("sound_ui_gold_update", 1.1f);

			TweenScale tween = CreateTweenScaleCounting(GoldLabel);

			// The point effect is shown only for gains, never for spending.
			if(_goldDelta > 0 && GoldLabel != null)
				StartCoroutine( CrtShowIconPointEffect(iconPointEffectAnchor) );
			
			while(Mathf.Abs(_goldDelta) > 0)
			{
				int delta = _goldDelta / 5;
				if(Mathf.Abs(delta) == 0)
				{
					delta = _goldDelta;
				}
				
				Gold = _gold + delta;
				_goldDelta -= delta;
				yield return 0;
			}
			
			// After counting, the label flashes red for 0.4 seconds, then both tweens are
			// destroyed and the label returns to unit scale and white.
			CreateTweenColorCounting(GoldLabel);

			yield return new WaitForSeconds(0.4f);
			Destroy(tween);
			GoldLabel.transform.localScale = Vector3.one;

			Destroy(GoldLabel.GetComponent<TweenColor>());
			GoldLabel.color = Color.white;
			yield return 0;
		}
		
		/// <summary>
		/// Gem counterpart of the gold count, with its own sound and pitch and the same one-fifth
		/// stepping and cleanup.
		/// </summary>
		private IEnumerator CoProcessUpdateGemCounting()
		{
			SoundHelper.PlayUISound("sound_ui_gem_update", 1.2f);

			TweenScale tweenScale = CreateTweenScaleCounting(GemLabel);

			if(_gemDelta > 0 && GemLabel != null)
				StartCoroutine( CrtShowIconPointEffect(iconPointEffectAnchor) );
			
			while(Mathf.Abs(_gemDelta) > 0)
			{
				int delta = _gemDelta / 5;
				if(Mathf.Abs(delta) == 0)
				{
					delta = _gemDelta;
				}
				
				Gem = _gem + delta;
				_gemDelta -= delta;
				yield return 0;
			}
			
			TweenColor tweenColor = CreateTweenColorCounting(GemLabel);
			
			yield return new WaitForSeconds(0.4f);
			
			Destroy(tweenScale);
			GemLabel.transform.localScale = Vector3.one;
			
			Destroy(tweenColor);
			GemLabel.color = Color.white;
			yield return 0;
		}

		/// <summary>
		/// Takes an effect from the resource pool, waits until it has loaded, puts it on the UI
		/// layer, and toggles it inactive then active so OnEnable runs again on a reused instance.
		/// It is placed at the anchor and returned to the pool after two seconds.
		/// </summary>
		private IEnumerator CrtShowIconPointEffect(Transform anchor)
		{
			if(anchor == null)
				yield break;
			
			IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.ICON_POINT_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
			if(resStack == null)
				yield break;
			
			while(!resStack.IsDone)
				yield return 0;
			
			GameObject effectGO = resStack.Alloc();
			if(effectGO != null)
			{
				CorgiArtTools.SetLayer(effectGO, CorgiLayer.UILayer);
				effectGO.SetActive(false);
				effectGO.SetActive(true);
				
				effectGO.transform.position = anchor.position;
				yield return new WaitForSeconds(2.0f);
				resStack.Release(effectGO);
			}
		}

		/// <summary>
		/// LeanTween callback for the title fade; ignored when the label is missing.
		/// </summary>
		private void UpdateTitleAlpha(float alpha)
		{
			if (TitleLabel != null)
			{
				TitleLabel.alpha = alpha;
			}
		}

		#endregion
		
		#region IResourceUpdateObserver
		/// <summary>
		/// The delta is added to the value currently shown, not set to to. Example: the first
		/// update 0 to 500 with _gold at -1 sets 500 directly; a later 500 to 650 becomes GoldDelta
		/// 150 and counts up to 650.
		/// </summary>
		public void OnResourceUpdate(ResourceType resType, int from, int to)
		{
			if(resType == ResourceType.Gold)
			{
				int delta = to - from;
				
				if( _gold == -1 || delta == 0 )
					Gold = to;
				else
					GoldDelta = delta;
			}
			else if(resType == ResourceType.Gem)
			{
				int delta = to - from;
				
				if( _gem == -1 || delta == 0 )
					Gem = to;
				else
					GemDelta = delta; 
			}
		}
		#endregion
		
		/// <summary>
		/// Invoked by name 0.1 seconds after Open; shows the mail tab new tag when the player has
		/// new mail.
		/// </summary>
		private void ProcessNewMailCheck()
		{
			if(Player.Instance.NewMail)	//	우편
			{
				NewTagIconManager.Instance.ShowNew(NewTagIconType.MailTab);
				NewTagIconManager.Instance.ShowNew(NewTagIconType.MailTab);
			}
		}
		
		#region IGlobalNavigationCallbackHandler
		/// <summary>
		/// Ignored while the door is missing or animating. From the world map the change runs
		/// through the door coroutine, while other phases switch at once; in the Character phase it
		/// only resets the character scene. Past the guards, the inventory new tag is always
		/// hidden.
		/// </summary>
		public void OnClickCharacterButton()
		{
			if( _doorEffect == null ) return;
			if( _doorEffect.IsClosing || _doorEffect.IsOpenning ) return;
			
			if( GamePhaseManager.Instance.GamePhase != EGamePhase.Character )
			{
				if( GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap )
				{
					// 캐릭터 Open 시, 월드맵일 경우, Door Open Effect 후 EGamePhase 설정.
					StartCoroutine("CharacterOpen");
				}
				else
				{
					GamePhaseManager.Instance.GamePhase = EGamePhase.Character;
					Title = GameDataString.GetString("TitleInventory");
				}
				
				if(IsValidCharacterAnimation()) _characterAnimation.OnClick();
			}
			else
			{
				CharacterSceneManager charSceneManager = GamePhaseManager.Instance.GetSceneManager() as CharacterSceneManager;
				if(charSceneManager != null) charSceneManager.Reset();
			}
			NewTagIconManager.Instance.HideNew(NewTagIconType.InventoryButton);
		}

		/// <summary>
		/// Starts the door opening, yields one frame, then waits while IsOpenning is true; it is
		/// started by name, so callers that yield on it resume only once the door is open.
		/// </summary>
		private IEnumerator OpenDoor()
		{
			if( _doorEffect == null )
				yield break;

			_doorEffect.OpenDoor();
			
			yield return 0;
			
			while( _doorEffect.IsOpenning )
				yield return 0;
		}

		/// <summary>
		/// Mirror of OpenDoor for closing: waits one frame, then waits while IsClosing is true.
		/// </summary>
		private IEnumerator CloseDoor()
		{
			if( _doorEffect == null )
				yield break;

			_doorEffect.CloseDoor();

			yield return 0;

			while( _doorEffect.IsClosing )
				yield return 0;
		}

		/// <summary>
		/// Lets non-coroutine callers start the guild home transition.
		/// </summary>
		public void GoToGuildHome( GuildInfo info, GuildMemberInfo member, GuildAchievement achievement )
		{
			StartCoroutine( GoGuildHome( info, member, achievement ) );
		}

		/// <summary>
		/// From the world map or dungeon it runs the full door transition with input blocked and
		/// the tutorial paused, checking the phase again after the door closes and reopening the
		/// bar if needed. Other non-main phases switch at once. It then opens the guild page on the
		/// main menu slide panel when a main scene manager is present.
		/// </summary>
		public IEnumerator GoGuildHome( GuildInfo info, GuildMemberInfo member, GuildAchievement achievement )
		{
			if( GamePhaseManager.Instance.GamePhase != EGamePhase.MainMenu )
			{
				if( GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap ||
					GamePhaseManager.Instance.GamePhase == EGamePhase.Dungeon )
				{
					TutorialManager.Instance.PauseEnabledTutorial = true;
					UICamera.InputStopping = true;
					yield return StartCoroutine( "CloseDoor" );
					
					if( GamePhaseManager.Instance.GamePhase != EGamePhase.MainMenu )
					{
						GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
						// 길드 Update
						Corgi.GameLogic.Player instance = Corgi.GameLogic.Player.Instance;
					}
					
					if(!IsOpen)
						Open();
					
					yield return 0;
					
					yield return StartCoroutine( "OpenDoor" );
					
					UICamera.InputStopping = false;
					TutorialManager.Instance.PauseEnabledTutorial = false;
				}
				else
				{
					GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
				}

			}

			MainSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as MainSceneManager;
			if( sceneManager != null )
			{
				if( sceneManager.mainMenuSlidePanel != null )
				{
					sceneManager.mainMenuSlidePanel.SetGuildMainPage( info, member, achievement );
				}
			}
		}

		/// <summary>
		/// Door transition to the main menu: input and tutorials stay blocked from the door closing
		/// until it has opened again.
		/// </summary>
		public IEnumerator HomeOpen()
		{
			TutorialManager.Instance.PauseEnabledTutorial = true;
			UICamera.InputStopping = true;
			yield return StartCoroutine("CloseDoor");

			if(GamePhaseManager.Instance.GamePhase != EGamePhase.MainMenu)
			{
				GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
				// 길드 Update
				Corgi.GameLogic.Player instance = Corgi.GameLogic.Player.Instance;
			}

			yield return 0;
			yield return StartCoroutine("OpenDoor");

			UICamera.InputStopping = false;
			TutorialManager.Instance.PauseEnabledTutorial = false;
		}
		
		/// <summary>
		/// Sets the Character phase and inventory title while the door is shut, and reopens the bar
		/// if it was closed, before the door opens.
		/// </summary>
		private IEnumerator CharacterOpen()
		{
			TutorialManager.Instance.PauseEnabledTutorial = true;
			UICamera.InputStopping = true;
			
			yield return StartCoroutine("CloseDoor");
			
			GamePhaseManager.Instance.GamePhase = EGamePhase.Character;
			Title = GameDataString.GetString("TitleInventory");
			
			if(!IsOpen)
				Open();
			
			yield return 0;
			
			yield return StartCoroutine("OpenDoor");
			
			UICamera.InputStopping = false;
			TutorialManager.Instance.PauseEnabledTutorial = false;
		}
		
		/// <summary>
		/// Switches to the Shop phase and title behind the closed door, only if not already in the
		/// shop.
		/// </summary>
		private IEnumerator ShopOpen()
		{
			TutorialManager.Instance.PauseEnabledTutorial = true;
			UICamera.InputStopping = true;
			
			yield return StartCoroutine("CloseDoor");

			if(GamePhaseManager.Instance.GamePhase != EGamePhase.Shop)
			{
				GamePhaseManager.Instance.GamePhase = EGamePhase.Shop;
				Title = GameDataString.GetString("TitleShop");
			}
			
			yield return 0;
			
			yield return StartCoroutine("OpenDoor");
			
			UICamera.InputStopping = false;
			TutorialManager.Instance.PauseEnabledTutorial = false;
		}

		/// <summary>
		/// Entering the world map sets the phase, waits a frame, then waits for the Season 1 map
		/// build and the scene manager load before closing the Season 2 dungeon list. Inside the
		/// world map it instead toggles the heroic dungeon view for the active season. The shield
		/// then transforms to match the map type before the door opens.
		/// </summary>
		private IEnumerator WorldmapOpen()
		{
			if(GlobalUI.instance.uiGlobalCover)
				GlobalUI.instance.uiGlobalCover.Open();

			// 텔레포트 동안만 막음
			TutorialManager.Instance.PauseEnabledTutorial = true;
			UICamera.InputStopping = true;
			
			if(IsValidShieldEffect()) _shieldEffect.OnClick();
			
			yield return StartCoroutine("CloseDoor");
			
			if(GamePhaseManager.Instance.GamePhase != EGamePhase.WorldMap)
			{
				// 월드맵으로 나가다.
				GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
				yield return 0;

				// 월드맵 세팅
				SeasonType activeSeasonType = GamePhaseManager.Instance.ActiveSeasonType;

				if (activeSeasonType == SeasonType.Season1)
				{
					while (WorldmapBuilder.instance.isLoadWorldmap(GamePhaseManager.Instance.ActiveWorldmapType) == false)
					{
						yield return 0;
					}
				}

				NewWorldmapSceneManager worldmapSceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
				if (worldmapSceneManager != null)
				{
					while (worldmapSceneManager.IsLoadingWorldmap)
					{
						yield return 0;
					}

					worldmapSceneManager.dugeonListPanelS2.Close();
				}

				yield return 0;
			}
			else
			{
				NewWorldmapSceneManager worldmapSceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
				if (worldmapSceneManager != null)
				{
					SeasonType activeSeasonType = GamePhaseManager.Instance.ActiveSeasonType;

					if (activeSeasonType == SeasonType.Season1)
					{
						yield return StartCoroutine(worldmapSceneManager.HeroicDungeonToggle());
						if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
						{
							while (WorldmapBuilder.instance.isLoadedWorldmapHeroic() == false)
							{
								yield return 0;
							}
						}
					}
					else if (activeSeasonType == SeasonType.Season2)
					{
						yield return StartCoroutine(worldmapSceneManager.HeroicDungeonToggleS2());
					}
				}

				yield return 0;
			}

			if (GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap)
			{
				NewWorldmapSceneManager worldmapSceneManager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
				if (worldmapSceneManager != null)
				{
					if (IsValidShieldEffect())
					{
						if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
						{
							_shieldEffect.OnTransformNormal();
						}
						else
						{
							_shieldEffect.OnTransformHeroic();
						}
					}
				}
			}

			yield return StartCoroutine("OpenDoor");
			
			UICamera.InputStopping = false;
			// 텔레포트 동안만 막음
			TutorialManager.Instance.PauseEnabledTutorial = false; 
			
			// Fired after input is unblocked, carrying the active season and world map type as
			// strings; the global cover closes last.
			GuideManager.Instance.DispatchGuideEvent(GuideEventType.WorldmapOpenComplete, GamePhaseManager.Instance.ActiveSeasonType.ToString(), GamePhaseManager.Instance.ActiveWorldmapType.ToString());
			
			if(GlobalUI.instance.uiGlobalCover)
				GlobalUI.instance.uiGlobalCover.Close();
		}
		
		/// <summary>
		/// Starts WorldmapOpen even in the world map phase, where it toggles the heroic view
		/// instead of entering.
		/// </summary>
		public void OnClickWorldmapButton()
		{
			if( _doorEffect == null ) return;
			if(_doorEffect.IsOpenning || _doorEffect.IsClosing)
				return;
			
			StartCoroutine( "WorldmapOpen" );
			
			SoundHelper.PlayUISound("sound_ui_gnb_worldmap");
		}

		/// <summary>
		/// Same door rules as the character button, switching to the Shop phase; clicking while
		/// already in the shop does nothing.
		/// </summary>
		public void OnClickShopButton()
		{
			if( _doorEffect == null ) return;
			if(_doorEffect.IsOpenning || _doorEffect.IsClosing)
				return;
			
			if(GamePhaseManager.Instance.GamePhase != EGamePhase.Shop)
			{
				if( GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap )
				{
					// 상점 Open 시, 월드맵일 경우, Door Open Effect 후 EGamePhase 설정.
					StartCoroutine("ShopOpen");
				}
				else
				{
					GamePhaseManager.Instance.GamePhase = EGamePhase.Shop;
					Title = GameDataString.GetString("TitleShop");
				}
				
				if(IsValidShopAnimation()) _shopAnimation.OnClick();
			}
		}

		/// <summary>
		/// Outside the main menu it switches to the main menu (through the door from the world
		/// map); inside it, the main scene leaves a guide page back to the main page.
		/// </summary>
		public void OnClickHomeButton()
		{
			if( _doorEffect == null ) return;
			if(_doorEffect.IsClosing || _doorEffect.IsOpenning)
				return;

			if(GamePhaseManager.Instance.GamePhase != EGamePhase.MainMenu)
			{
				if( GamePhaseManager.Instance.GamePhase == EGamePhase.WorldMap )
				{
					// 메인 Open 시, 월드맵일 경우, Door Open Effect 후 EGamePhase 설정.
					StartCoroutine("HomeOpen");
				}
				else
				{
					GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
				}
			}
			else
			{
				MainSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager<MainSceneManager>();
				if (sceneManager != null && sceneManager.IsGuidePage)
				{
					sceneManager.MoveToMainPage();
				}
			}
		}

		/// <summary>
		/// Opens the achievement tab for the player; nothing happens if the popup is missing or
		/// already open.
		/// </summary>
		public void OnClickAchievementButton()
		{
			AchievementPopupManager achievementDialog = GamePhaseManager.Instance.GetAchievementDialog();
			if (achievementDialog == null || achievementDialog.IsOpen)
			{
				return;
			}
			
			achievementDialog.Open (AchievementPopupManager.AchievementTabMenu.Achievement, AchievementPopupManager.PopupType.Player);
		}

		/// <summary>
		/// Same as OnClickAchievementButton, for callers outside the button binding.
		/// </summary>
		public void ShowAchievementList()
		{
			AchievementPopupManager achievementDialog = GamePhaseManager.Instance.GetAchievementDialog();
			if (achievementDialog == null || achievementDialog.IsOpen)
			{
				return;
			}
			achievementDialog.Open (AchievementPopupManager.AchievementTabMenu.Achievement, AchievementPopupManager.PopupType.Player);
		}

		/// <summary>
		/// Inside the shop scene it switches straight to the gem tab; elsewhere tab index 3 is set
		/// before the phase change to Shop.
		/// </summary>
		public void OnClickPlusButton()
		{
			ShopSceneManager shopSceneManager = GamePhaseManager.Instance.GetSceneManager() as ShopSceneManager;
			if(shopSceneManager != null)
			{
				shopSceneManager.OnClickTabGemShop();
				return;
			}
			
			GamePhaseManager.Instance.ShopTabIndex = 3;
			GamePhaseManager.Instance.GamePhase = EGamePhase.Shop;
			Title = GameDataString.GetString("TitleShop");
		}

		public void OnClickOptionButton()
		{
			OptionDialog di = GamePhaseManager.Instance.GetOptionDialog();
			if(di == null) return;
			di.Open();
		}

		/// <summary>
		/// Opens the social dialog unless it is missing or already open.
		/// </summary>
		public void OnClickMailButton()
		{
			SocialPopupManager dlg = GamePhaseManager.Instance.GetSocialDialog();
			if(dlg == null || dlg.IsOpen) return;
			dlg.Open();
		}

		/// <summary>
		/// No null check on guildChatObj; it must be assigned before this is called.
		/// </summary>
		public void ActiveGuildChatObj( bool isActive )
		{
			guildChatObj.gameObject.SetActive(isActive);
		}

		public void SetGuildTitle( string name )
		{
			guildChatObj.SetGuildName(name);
		}
		#endregion
	}
}
