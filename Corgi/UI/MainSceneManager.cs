/*
 * Drives the main-menu scene. On the Connect phase it picks the next destination: prologue,
 * tutorial, a resume-combat dialog, an iOS quick action, or the main menu. On the MainMenu phase
 * it fills the navigation bar, the VIP and dungeon progress panels, the flagship character and the
 * background. Awake subscribes panel refreshers to onUpdateUserInfo, which Update fires whenever
 * GamePhaseManager marks the user info invalid. The background prefab for the first stage of the
 * player's next dungeon is loaded asynchronously from ResourcePool. A saved combat is held in
 * _savedCombatManager between HaveUnfinishedDungeon and the dialog answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class MainSceneManager : SceneManager
    {
        public delegate void UpdateUserInfoCallback();
        /// <summary>
        /// Multicast refresh list, built in Awake only from the panels that are assigned.
        /// </summary>
        private UpdateUserInfoCallback onUpdateUserInfo;

        public PopupBase mainMenuPopup;


        [SerializeField] private DungeonprogressPopup m_DungeonprogressPopup;


        public MainMenuSlidePanel mainMenuSlidePanel;
        [SerializeField] private MainSceneInteraction _mainSceneInteraction;

        public GameObject mainBGContainer;

        /// <summary>
        /// Name of the last background whose load was started; SetMainBG compares against it to
        /// skip reloading the same background.
        /// </summary>
        private string _mainBGName;

        public CharacterModelController flagshipCharacter;

        public VIPPanel vipPanel;

        /// <summary>
        /// Background instance taken from the pool; it is released back when the next background is
        /// ready.
        /// </summary>
        private GameObject m_goDungeonBG;
		
	    /// <summary>
	    /// Set by HaveUnfinishedDungeon. It is resumed on a Yes answer, given up on a No answer,
	    /// and set to null once the give-up request succeeds.
	    /// </summary>
	    private CombatManager _savedCombatManager;

        /// <summary>
        /// Returns false when no slide panel is assigned; otherwise it reports the panel's
        /// IsGuildPage.
        /// </summary>
        public bool IsGuidePage
        {
            get
            {
                return (mainMenuSlidePanel != null) ? mainMenuSlidePanel.IsGuildPage : false;
            }
        }

        /// <summary>
        /// Both panels start hidden and are shown by BeginPhase(MainMenu). The VIP subscription
        /// calls vipPanel.SetVipInfo directly, so the status message is not refreshed on
        /// invalidation.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _sceneManagerType = SceneManagerType.Main;

            if (vipPanel != null)
            {
                vipPanel.gameObject.SetActive(false);
                onUpdateUserInfo += vipPanel.SetVipInfo;
            }

            if( null != m_DungeonprogressPopup )
            {
                m_DungeonprogressPopup.gameObject.SetActive(false);
                onUpdateUserInfo += SetDungeonProgressInfo;
            }
        }

        /// <summary>
        /// The background is set once here. BeginPhase(MainMenu) calls SetMainBG again, and the
        /// name comparison there prevents a second load of the same background.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetMainBG();
        }

        private uint UnsignedLeftShift(int number, int shift)
        {
            return (uint)((number << shift) | (number >> (32 - shift)));
        }

        private uint UnsignedRightShift(int number, int shift)
        {
            return (uint)((number >> shift) | (number << (32 - shift)));
        }

        void Update()
        {
            // The flag is cleared before the handlers run, so one invalidation causes one refresh.
            // A handler that sets the flag again triggers another refresh on the next frame.
            if (GamePhaseManager.Instance.InvalidateUserInfo)
            {
                GamePhaseManager.Instance.InvalidateUserInfo = false;

                if (onUpdateUserInfo != null)
                    onUpdateUserInfo();
            }
        }

        public void MoveToMainPage()
        {
            if (mainMenuSlidePanel != null)
            {
                mainMenuSlidePanel.MoveToMainPage();
            }
        }


        /// <summary>
        /// Returns true only when a new background load was started. For example, if _mainBGName is
        /// "A" and the next dungeon resolves to "A", nothing is loaded and the method returns
        /// false.
        /// </summary>
        private bool SetMainBG()
        {
            if (Player.Instance != null)
            {
                int nextDungeonCode		= Player.Instance.GetNextPlayDungeonCode();
                string nextMainBGName	= string.Empty;
                SpecDungeonInfo specDungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(nextDungeonCode);
                if (specDungeonInfo!=null&&specDungeonInfo.stages != null &&
                    specDungeonInfo.stages.Count > 0)
                {
                    SpecStageInfo stageInfo = CorgiStaticData.Instance.GetData("stageInfo", specDungeonInfo.stages[0]) as SpecStageInfo;
                    if(stageInfo != null)
                    {
                        SpecDungeonBGInfo specDungeonBGInfo = (SpecDungeonBGInfo)CorgiStaticData.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, stageInfo.dungeonBGInfoCode);
                        nextMainBGName	= (specDungeonBGInfo == null)? null:specDungeonBGInfo.background;
                    }

                    // The heroic lookup runs second. When both sheets have the stage code, the
                    // heroic background overrides the normal one, and a heroic entry without BG
                    // info resets the name to null.
                    stageInfo = CorgiStaticData.Instance.GetData("heroicStageInfo", specDungeonInfo.stages[0]) as SpecStageInfo;
                    if(stageInfo != null)
                    {
                        SpecDungeonBGInfo specDungeonBGInfo = (SpecDungeonBGInfo)CorgiStaticData.Instance.GetData(CorgiSheet.DUNGEON_BG_INFO, stageInfo.dungeonBGInfoCode);
                        nextMainBGName	= (specDungeonBGInfo == null)? null:specDungeonBGInfo.background;
                    }
                }
                if (null != mainBGContainer &&
                    nextMainBGName != null &&
                    nextMainBGName != _mainBGName &&
                    LoadMainBG(nextMainBGName) == true)
                {
                    // The name is recorded as soon as the coroutine is started, not when the asset
                    // has finished loading.
                    _mainBGName = nextMainBGName;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as the load coroutine is started, before the asset is available.
        /// </summary>
        public bool LoadMainBG(string mainBGName)
        {
            if (null != mainBGContainer && mainBGName != null)
            {
                StartCoroutine(OnCrtLoadMainBG(mainBGName));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Waits one frame at a time until the pooled resource is ready. The old background is
        /// cleared only after that, so it stays visible while the new one loads.
        /// </summary>
        IEnumerator OnCrtLoadMainBG(string mainBGName)
        {
            mainBGName = mainBGName.Trim();
            IResourcesStack cStatck = ResourcePool.instance.GetResourcesStack("DungeonBG/" + mainBGName);
            while (cStatck.IsDone == false)
            {
                yield return 0;
            }

            ClearMainBG();

            m_goDungeonBG = cStatck.Alloc();
            if (m_goDungeonBG != null)
            {
                // Mesh colliders are removed from the instance before it is parented under
                // mainBGContainer and its DungeonBG is initialised with false.
                m_goDungeonBG.DestroyMeshColliders();

                m_goDungeonBG.transform.parent = mainBGContainer.transform;

                DungeonBG dungeonBG = m_goDungeonBG.GetComponent<DungeonBG>();

                if (dungeonBG != null)
                {
                    dungeonBG.Init(false);
                }
            }



        }

        private void ClearMainBG()
        {
            if (null != mainBGContainer)
            {
                ResourcePool.instance.Release(m_goDungeonBG);
            }
        }

        /// <summary>
        /// Refreshes both the VIP info and the status message.
        /// </summary>
        private void SetVipInfo()
        {
            if (vipPanel != null)
            {
                vipPanel.SetVipInfo();
                vipPanel.SetStatusMessage();
            }
        }

        private void SetDungeonProgressInfo()
        {
            if( null != m_DungeonprogressPopup )
            {
                m_DungeonprogressPopup.SetInfo();
            }
        }

        /// <summary>
        /// The order of the Connect checks matters. Coupon handling runs first and does not stop
        /// the flow. After it, the first branch that applies returns: prologue, tutorial, resume
        /// dialog, quick action, and finally the main menu. Only the MainMenu branch calls
        /// base.BeginPhase.
        /// </summary>
        public override void BeginPhase(EGamePhase gamePhase)
        {
            if (gamePhase == EGamePhase.Connect)
            {
			    // 쿠폰코드 처리
			    if( null != DeepLink.instance && DeepLink.instance.hasCoupon == true && DeepLink.instance.loaded == false )
			    {
                    UnityEngine.Debug.Log("[DeepLink] MainSceneManager Find Coupon");

                    // JSON of the current server parameters, passed to the deep-link coroutine.
                    string jsonData = CorgiHiveHelper.Instance.MakeJsonCurrentServerParam();

				    UIGameStartLoading.StartPlatformActivityIndicator();
				
				    StartCoroutine( DeepLink.instance.CrtExcuteDeepLink( jsonData ) );
				
				    UIGameStartLoading.StopPlatformActivityIndicator();			
			    }
			    else
			    {
                    UnityEngine.Debug.Log("[DeepLink] MainSceneManager No Coupon");
                    if (null != DeepLink.instance)
                        DeepLink.instance.print();
			    }

                // Broadcasts are switched off while connecting and switched back on in the
                // MainMenu phase.
                BroadcastManager.Instance.IsActive = false ;

                if (Singleton<NewTagIconManager>.Instance.isShowPrologue && Singleton<TutorialManager>.Instance.IsEnable
                    && Singleton<TutorialManager>.Instance.IsOpeningChapter)
                {
                    // A zero-delay Invoke defers the phase change until after this BeginPhase call
                    // has returned.
                    Invoke("StartProloguePhase", 0);
                    return;
                }

                if (Singleton<TutorialManager>.Instance.IsEnable 
                    && Singleton<TutorialManager>.Instance.IsOpeningChapter
                    && Singleton<TutorialManager>.Instance.ExecuteTutorial() )
                {
                    return;
                }

                // HaveUnfinishedDungeon also stores the saved combat. If no dialog UI is
                // available, the flow falls through to the quick action and main menu checks.
                if (HaveUnfinishedDungeon())
                {
                    Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                    if (dialog != null)
                    {
                        // The player's answer arrives in OnCombatContinueDialogHandler.
                        dialog.ShowDialog(GameDataString.GetString("DialogTextCombatContinue"), DialogType.YesNo, OnCombatContinueDialogHandler, true, 0f);
                        return;
                    }
                }
                // 던젼 중 앱이 죽었을 경우
                // 처리 과정에서 MainSceneManager.StartMainPhase()을 처리할 지 애매한 경우가 존재하여
                // 각 함수 별로 코드를 나누는 것보다 여기에다가 ios QuickAction 처리 구문을 넣는것이 나을 것 같아서 이 곳에 추가함

                if (IosQuickAction.instance != null && IosQuickAction.instance.IsAvailableIosQuickAction() && IosQuickAction.instance.ProcessIosQuickAction() == true) {
                    return;
                }

                Invoke("StartMainPhase", 0);
            }
            else if (gamePhase == EGamePhase.MainMenu)
            {
                SoundHelper.SetSceneBgmPlay( gamePhase );
                BroadcastManager.Instance.IsActive = true;
                // When Id is null, the panels, character and popup are skipped, but the
                // interaction, the full banner and base.BeginPhase still run.
                if (Player.Instance.Id != null)
                {
                    GlobalNavigationManager globalNavigation = GetGNB();
                    if (globalNavigation != null)
                    {
                        // The title shows the guild shop string on the guild page and the player's
                        // nickname otherwise.
                        if (mainMenuSlidePanel.IsGuildPage)
                        {
                            globalNavigation.Title = CorgiStaticStringData.Instance.GetGuildSystemString("guildShopTap3");
                        }
                        else
                        {
                            globalNavigation.Title = Player.Instance.Nickname;
                        }
                        if (globalNavigation.IsOpen == false)
                            globalNavigation.Open();
                    }
                    SetMainBG();
                    SetVipInfo();
                    if (vipPanel != null)
                        vipPanel.gameObject.SetActive(true);
                    if (null != m_DungeonprogressPopup)
                        m_DungeonprogressPopup.gameObject.SetActive(true);
                    SetDungeonProgressInfo();
                    if (Player.Instance.FlagShipChar != null && flagshipCharacter != null)
                    {
                        flagshipCharacter.ModelName = Player.Instance.FlagShipChar.ModelName;
                        flagshipCharacter.gameObject.SetActive(true);
                        // The environment colour comes from the dungeon being processed. This can
                        // differ from the next-play dungeon that SetMainBG uses for the
                        // background.
                        string nextMainBGName		= Player.Instance.GetProcessingDungeonBGName();
                        SpecDungeonBGInfo specDungeonBGInfo = CorgiStaticData.Instance.GetDungeonBGInfo(nextMainBGName) ;
                        if(specDungeonBGInfo != null)
                        {
                            flagshipCharacter.SetEnvironmentColor(specDungeonBGInfo.environmentColor);
                        }
                    }
                    if (mainMenuPopup != null)
                    {
                        mainMenuPopup.Open();
                    }
                }
                else
                {
                    Debug.LogError("Player.Instance.Id is null in the Mainmenu scene.");
                }

                if (_mainSceneInteraction != null)
                {
                    _mainSceneInteraction.Set();
                }					

                // The full banner is requested only while isStartShowFullbanner is false.
                if( false == CorgiHiveHelper.Instance.isStartShowFullbanner )
                {
                    CorgiHiveHelper.Instance.ShowFullbanner();
                }
                
                base.BeginPhase(gamePhase);
            }
        }

        /// <summary>
        /// Only the MainMenu phase needs cleanup here, which is closing the main menu popup.
        /// </summary>
        public override void EndPhase(EGamePhase gamePhase)
        {
            if (gamePhase == EGamePhase.MainMenu)
            {
                if (mainMenuPopup != null)
                {
                    mainMenuPopup.Close();
                }
            }
        }


        private void StartMainPhase()
        {
            GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
        }

        private void StartProloguePhase()
        {
            // The flag is cleared before switching phase, so the prologue branch in BeginPhase
            // does not fire again.
            Singleton<NewTagIconManager>.Instance.isShowPrologue = false;
            GamePhaseManager.Instance.GamePhase = EGamePhase.Prologue;
        }

        /// <summary>
        /// Returns true only when the player has a DungeonId, a saved combat loads, and its current
        /// dungeon is a Dungeon, Abyss, Raid or GuildRaid with the same id. For example, with
        /// DungeonId "d1" and a saved Raid with id "d2", it returns false. _savedCombatManager is
        /// assigned whenever DungeonId is non-empty, even when false is returned.
        /// </summary>
        private bool HaveUnfinishedDungeon()
        {
            string dungeonId = Player.Instance.DungeonId;
            if (!string.IsNullOrEmpty(dungeonId))
            {
                _savedCombatManager = UserDataManager.Instance.LoadCombat();
                if (_savedCombatManager != null)
                {
                    IDungeon curDungeon = _savedCombatManager.GetCurDungeon();
                    if (curDungeon != null)
                    {
                        if(curDungeon is GameLogic.Dungeon)
                        {
                            if (curDungeon.DungeonId == dungeonId)
                            {
                                return true;
                            }
                        }
                        else if(curDungeon is GameLogic.Abyss)
                        {
                            Abyss abyss = curDungeon as Abyss;
                            if(abyss != null)
                            {
                                if (abyss.DungeonId == dungeonId)
                                {
                                    return true;
                                }
                            }
                        }else if(curDungeon is GameLogic.Raid)
                        {
                            Raid raid = curDungeon as Raid;
                            if(raid != null)
                            {
                                if (raid.DungeonId == dungeonId)
                                {
                                    return true;
                                }
                            }
                        }else if(curDungeon is GameLogic.GuildRaid)
                        {
                            GuildRaid guildRaid = curDungeon as GuildRaid;
                            if(guildRaid != null)
                            {
                                if (guildRaid.DungeonId == dungeonId)
                                {
                                    return true;
                                }
                            }
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A give-up request is sent only when the saved current dungeon is a plain Dungeon. Abyss
        /// and raid saves leave the player state unchanged here.
        /// </summary>
        private void ClearUnfinishedDungeon()
        {
            if (_savedCombatManager != null)
            {
                var curD = _savedCombatManager.GetCurDungeon();
                if (curD != null && curD is Dungeon) {
                    CorgiClient.Instance.Request(new DungeonGiveupIgnoreError(curD.DungeonId, OnClearUnfinishedDungeonCallback));
                }
            }
        }

        public void OnClearUnfinishedDungeonCallback(CorgiRequest req)
        {
            // On success the player's dungeon id and the saved combat are cleared, so
            // HaveUnfinishedDungeon returns false on the next Connect.
            if (req.IsOk)
            {
                Player.Instance.DungeonId = null;
                _savedCombatManager = null;
            }
        }

        
        void OnCombatContinueDialogHandler(DialogAnswerType dialogAnswer)
        {
            // Yes hands the saved combat to DungeonManager and then switches to the Combat phase.
            if (dialogAnswer == DialogAnswerType.Yes)
            {
                if (_savedCombatManager != null)
                {
                    DungeonManager.Instance.SetManagerForLoad(_savedCombatManager);
                    GamePhaseManager.Instance.GamePhase = EGamePhase.Combat;
                }
            }
            else
            {
                // The main phase starts right away without waiting for the give-up response.
                ClearUnfinishedDungeon();
                StartMainPhase();
            }
        }

        public void OnTestCallback(CorgiRequest req)
        {
            JSONObject result = req.Response;
            
            string code = CorgiJson.ParseString(result["status"], "code");

            try
            {
            }
            catch(System.Exception)
            {
            }
        }

    }
}
