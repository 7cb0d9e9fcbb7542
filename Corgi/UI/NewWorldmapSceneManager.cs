/*
 * Runs the world-map scene for two seasons, first-season maps 1–3 and second-season maps 4–6, each
 * with a normal and a heroic variant. BeginPhase sends the prologue and epilogue to cutscene
 * coroutines and otherwise starts ProcessLoadWorldmap, which loads the map, shows it and places
 * group buttons according to the player's clear records. Clicking a group runs an enter coroutine
 * that animates the camera, blocks input and opens the dungeon list; closing the list runs the
 * matching exit coroutine. Dungeon entry goes through the party popup and a server request that
 * switches to Combat on success. Active season, map and group live in GamePhaseManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.Spec;
using Corgi.Protocol;
using static Corgi.Spec.SpecDungeon;
using Corgi.GameLogic;



namespace Corgi.UI
{
    /// <summary>
    /// Awake sets _sceneManagerType to Worldmap. base.BeginPhase is reached before Start only for
    /// the WorldMap phase, and after Start for every phase except CharacterInfo, prologue and
    /// epilogue.
    /// </summary>
    public class NewWorldmapSceneManager : SceneManager
    {
       
        /// <summary>
        /// Inclusive bounds for first-season map codes; every season-one loop visits maps 1, 2 and
        /// 3.
        /// </summary>
        private static readonly int MIN_MAP_CODE = 1;
        private static readonly int MAX_MAP_CODE = 3;
        /// <summary>
        /// Inclusive bounds for second-season map codes, walked the same way as 4, 5 and 6.
        /// </summary>
        private static readonly int MIN_MAPS2_CODE = 4;
        private static readonly int MAX_MAPS2_CODE = 6;

        /// <summary>
        /// Season-one dungeon list; Awake and each method that opens it set its worldSceneManager
        /// back to this instance first.
        /// </summary>
        public DungeonListPanel dugeonListPanel;
        public DungeonListPanelS2 dugeonListPanelS2;
        /// <summary>
        /// Start replaces this with the WorldmapScroller on the registered WORLDMAP_PANEL widget
        /// when that widget exists; OnDungeonListClose uses it to pin the scroll to the active map.
        /// </summary>
        public WorldmapScroller dungeonGroupPanel;
        /// <summary>
        /// UI texture that shows the season-one map camera's output; CreateWorlmapRT gives it the
        /// render texture and DestoryWorldmapRT destroys its material.
        /// </summary>
        public UITexture UIworldmapRT;
        /// <summary>
        /// Created once in Awake and released in OnDestroy; ActiveWorldmapRT binds a camera only
        /// while this is non-null.
        /// </summary>
        private RenderTexture worldmapRT;
        //버튼
        private UIButton SpecialDungeonButton;
        /// <summary>
        /// Both buttons are read from the world-map cover in Start; while they are null the open
        /// checks return false and HideBottomDungeonButtons leaves their panels where they are.
        /// </summary>
        private UIButton RaidButton;

        // 던전 그룹
        public List<DungeonGroupButton> dungeonGroupButtons = new List<DungeonGroupButton>();

        /// <summary>
        /// Asset sets for the two season-one variants; ShowWorldMap and HeroicDungeonToggle keep
        /// exactly one of them active.
        /// </summary>
        public WorldmapAssetGroup worldmapNormal;
        public WorldmapAssetGroup worldmapHeroic;
        /// <summary>
        /// SetMap returns without doing anything while this is true.
        /// </summary>
        bool _init = false;
        /// <summary>
        /// Set as Start's last step. BeginPhase uses it to tell the first entry, where only
        /// WorldMap is handled, from later phase changes, and OnDisable hides the maps only once it
        /// is set.
        /// </summary>
        bool _isStartCalled = false;
        /// <summary>
        /// Refreshed by CheckHeroDungeonOpen from each season's last normal dungeon;
        /// HeroicDungeonToggle and HeroicDungeonToggleS2 return at once while their flag is false.
        /// </summary>
        bool _isActiveHeroDungeon = false;
        bool _isActiveHeroDungeonS2 = false;
        /// <summary>
        /// True while an enter or exit coroutine is moving the camera; read from outside through
        /// IsDungeonEnterExitCameraMoving.
        /// </summary>
        bool isCameraMoving = false;

        /// <summary>
        /// The objects that make up one map variant, assigned in the inspector.
        /// </summary>
        [Serializable]
        public class WorldmapAssetGroup
        {
            public Animation animationRoot;
            public WorldmapScroller worldmapScroller;
            public Camera worldmapCamera;

            /// <summary>
            /// Toggles only the animation root and the camera, skipping null members; the
            /// scroller's state is left unchanged.
            /// </summary>
            public void SetActive(bool isActive)
            {
                if (animationRoot != null) animationRoot.gameObject.SetActive(isActive);
                if (worldmapCamera != null) worldmapCamera.gameObject.SetActive(isActive);
            }
        }

        public bool IsActiveHeroDungeon { get { return _isActiveHeroDungeon; } }

        /// <summary>
        /// These return the very list instances that the UpdateActive methods clear and refill in
        /// place, so a held reference always shows the latest refresh.
        /// </summary>
        public List<Corgi.Spec.SpecDungeonGroupInfo> ActiveNormalDungeonGroups { get { return activeNormalDungeonGroupList; } }

		public List<Corgi.Spec.SpecDungeonGroupInfo> ActiveNormalDungeonGroupsS2 { get { return activeNormalDungeonGroupListS2; } }

        public List<Corgi.Spec.SpecDungeonGroupInfo> ActiveHeroicDungeonGroups { get { return activeHeroicDungeonGroupList; } }

		public List<Corgi.Spec.SpecDungeonGroupInfo> ActiveHeroicDungeonGroupsS2 { get { return activeHeroicDungeonGroupListS2; } }

		/// <summary>
		/// Cache of the last successful partner fetch. OnClickDungeonButton compares
		/// _lastGetPartnerTime with the configured gap, and DateTime.MinValue makes the first click
		/// always send a request.
		/// </summary>
		List<Corgi.GameLogic.Partner> _partnerList = new List<Corgi.GameLogic.Partner>();
		DateTime _lastGetPartnerTime = DateTime.MinValue;

        /// <summary>
        /// Chooses the animation root by the active map type and returns null for any other type;
        /// PlayWorldmapAnimation then plays nothing and returns 0.
        /// </summary>
        public Animation CurWorldmapAnimation
        {
            get
            {
                if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal) return worldmapNormal.animationRoot;
                if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic) return worldmapHeroic.animationRoot;

                return null;
            }
        }

        /// <summary>
        /// Same choice as CurWorldmapAnimation, for the scroller; callers check for null before
        /// using it.
        /// </summary>
        public WorldmapScroller CurWorldmapScroller
        {
            get
            {
                if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal) return worldmapNormal.worldmapScroller;
                if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic) return worldmapHeroic.worldmapScroller;

                return null;
            }
        }

        public bool IsDungeonEnterExitCameraMoving { get { return isCameraMoving; } }

        /// <summary>
        /// True only when the raid is open, the button exists and its parent panel sits exactly at
        /// x = 0, the position HideBottomDungeonButtons(false) springs it to. Each read runs
        /// CheckRaidOpen, which can send a background raid-list request.
        /// </summary>
        public bool IsActiveRaidButton
        {
            get
            {
                if (!CheckRaidOpen() || RaidButton == null)
                {
                    return false;
                }
                var transform = RaidButton.transform.parent;
                if (transform.localPosition.x == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same test as IsActiveRaidButton for the special dungeon button, whose hidden position is
        /// x = 200 instead of -200.
        /// </summary>
        public bool IsActiveSpecialDungeonButton
        {
            get
            {
                if (!CheckSpecialDungeonOpen() || SpecialDungeonButton == null)
                {
                    return false;
                }
                var transform = SpecialDungeonButton.transform.parent;

                if (transform.localPosition.x == 0)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsLoadingWorldmap { get { return _isLoadingWorldmap; } }


		/// <summary>
		/// Only dungeon code 11 counts. EnterDungeon sends no DungeonEnter request for it and calls
		/// OnTestDungeonEnter directly.
		/// </summary>
		bool IsTestDungeon(long dungeonCode)
		{
			if( dungeonCode == 11 )
			{
				return true;
			}

			return false;
		}


        /// <summary>
        /// Frees the render texture and its material, then removes this instance from
        /// GuildRaidManager's listeners.
        /// </summary>
        protected void OnDestroy()
        {
            DestoryWorldmapRT();

            GuildRaidManager.Instance.RemoveListener(this);
        }

        /// <summary>
        /// Runs before Start. It sets the scene type, links the season-one list back to this
        /// manager, hides the second-season render view and creates the render texture, so the
        /// texture exists before any map camera is bound to it.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _sceneManagerType = SceneManagerType.Worldmap;
            if (dugeonListPanel != null) dugeonListPanel.worldSceneManager = this;
            OnActiveRTS2(false);
            CreateWorlmapRT();
        }

        /// <summary>
        /// Collects UI references registered by other objects, places the scroller, hides the party
        /// popup, applies the state held in GamePhaseManager and handles a pending guild-raid
        /// return. _isStartCalled is set last, so any BeginPhase call that arrives earlier takes
        /// the first-entry path.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            var widget = UIWidgetRegister.GetWidget(UIWidgetType.WORLDMAP_PANEL);
            if (widget != null)
                dungeonGroupPanel = widget.GetComponent<WorldmapScroller>();
            var worldmapCoverPanel = GamePhaseManager.Instance.GetWorldmapCover();
            if (worldmapCoverPanel != null)
            {
                SpecialDungeonButton = worldmapCoverPanel.specialDungeonButton;
                RaidButton = worldmapCoverPanel.raidButton;
            }
            {
                // Starting a drag on the map panel calls WorldmapBuilder.ShowDungeonName, bringing
                // the dungeon names back.
                var widgetDy = UIWidgetRegister.GetWidget(UIWidgetType.WorldmapDragPanel);
                if ((null != widgetDy) && (null != widgetDy.GetComponent<UIScrollView>()))
                {
                    widgetDy.GetComponent<UIScrollView>().onDragStarted += MonoSingleton<WorldmapBuilder>.instance.ShowDungeonName;
                }
            }

            if (CurWorldmapScroller != null)
                CurWorldmapScroller.InitWorldmapPosition();

            // Passing false also calls ActiveWorldmapRT, which binds the active map camera to the
            // render texture.
            ShowPartySelectDialog(false);

            SetCurrentState();
            GlobalNavigationManager gnb = GetGNB();
            if(gnb != null)
            {
                gnb.ActiveGuildChatObj(GuildManager.Instance.HasGuild);
            }

			// A pending guild-raid return opens the guild home once and then clears the flag, so
			// later Starts do not repeat it.
			if (_gamePhaseManager.IsGuildRaid && gnb != null)
			{
                gnb.GoToGuildHome(GuildManager.Instance.MyGuildInfo, GuildManager.Instance.MyGuildMemberInfo, GuildManager.Instance.GuildAchievement);
				_gamePhaseManager.IsGuildRaid = false;
			}


            _isStartCalled = true;
        }

        /// <summary>
        /// Graphics quality 0 gives a 1024×1024 texture and any other value 512×512, with no depth
        /// buffer, mipmaps or anisotropic filtering. It returns early when the texture already
        /// exists, so repeated calls do not build a second one.
        /// </summary>
        private void CreateWorlmapRT()
        {
            if (worldmapRT != null) return;
            int rtSize = 512;
            if (OptionManager.Instance.OptionValues.graphicQuality == 0)
            {
                rtSize = 1024;
            }
            worldmapRT = new RenderTexture(rtSize, rtSize, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            if (worldmapRT != null)
            {
                worldmapRT.name = "worldmapRT";
                worldmapRT.generateMips = false;
                worldmapRT.anisoLevel = 0;
                // The texture is set both as the material's _MainTex and as the UITexture's
                // mainTexture.
                UIworldmapRT.material.SetTexture("_MainTex", worldmapRT);
                UIworldmapRT.mainTexture = worldmapRT;
            }
        }

        /// <summary>
        /// Release frees the GPU memory before Destroy removes the object, and the field is nulled
        /// so a later CreateWorlmapRT builds a new texture. The material is destroyed only when a
        /// texture existed.
        /// </summary>
        private void DestoryWorldmapRT()
        {
            if (worldmapRT != null)
            {
                worldmapRT.Release();
                UnityEngine.GameObject.Destroy(worldmapRT);
                worldmapRT = null;
                if (UIworldmapRT.material != null)
                {
                    UnityEngine.GameObject.Destroy(UIworldmapRT.material);
                    UIworldmapRT.material = null;
                }
            }
        }

        /// <summary>
        /// True from the start of ProcessLoadWorldmap; the CharacterInfo branch leaves the
        /// coroutine before the reset below.
        /// </summary>
        bool _isLoadingWorldmap = false;
        /// <summary>
        /// The effect camera's depth saved by the prologue before raising it; the prologue's end
        /// and the skip path both write it back.
        /// </summary>
        float _savedEffectCameraDepth;

        /// <summary>
        /// Season 1 asks WorldmapBuilder for the normal or heroic map, polls each frame until
        /// isLoadWorldmap reports it ready, then shows it and fills the buttons. Season 2 runs the
        /// whole OnCrtGotoS2 load and then reopens the active group when there is one.
        /// </summary>
        private IEnumerator ProcessLoadWorldmap()
        {
            _isLoadingWorldmap = true;

            var worldmapType = GamePhaseManager.Instance.ActiveWorldmapType;
            var seasonType = GamePhaseManager.Instance.ActiveSeasonType;

            if (seasonType == SeasonType.Season1)
            {
                if (worldmapType == WorldmapType.Normal)
                {
                    MonoSingleton<WorldmapBuilder>.instance.LoadWorldmapNormal();
                }
                else
                {
                    MonoSingleton<WorldmapBuilder>.instance.LoadWorldmapHeroic();
                }
                while (!MonoSingleton<WorldmapBuilder>.instance.isLoadWorldmap(worldmapType))
                {
                    yield return true;
                }
                ShowWorldMap(worldmapType);
                SetMap();
            }
            else if (seasonType == SeasonType.Season2)
            {
                // false means no loading door is closed or opened around this load.
                yield return StartCoroutine(OnCrtGotoS2(false));
                // -1 marks no active group. During the epilogue the group is not reopened.
                if ((_gamePhaseManager.ActiveDungeonGroupCode != -1) && (_gamePhaseManager.GamePhase != EGamePhase.Epilogue))
                {
                    OnClickDungeonGroupButton(_gamePhaseManager.ActiveDungeonGroupCode);
                }
            }

            // A load started from the character info phase reapplies the state and puts the phase
            // back to WorldMap.
            if (GamePhase == EGamePhase.CharacterInfo)
            {
                SetCurrentState();
                GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
                yield break;
            }
            _isLoadingWorldmap = false;
            yield return 0;
        }

        /// <summary>
        /// Filled by the UpdateActive methods below and handed out through the read-only properties
        /// above.
        /// </summary>
        List<SpecDungeonGroupInfo> activeNormalDungeonGroupList = new List<SpecDungeonGroupInfo>();
        List<SpecDungeonGroupInfo> activeNormalDungeonGroupListS2 = new List<SpecDungeonGroupInfo>();

        List<SpecDungeonGroupInfo> activeHeroicDungeonGroupList = new List<SpecDungeonGroupInfo>();
		List<SpecDungeonGroupInfo> activeHeroicDungeonGroupListS2 = new List<SpecDungeonGroupInfo>();

        /// <summary>
        /// Rebuilds the season-one heroic list over maps 1–3 with one running count of non-null
        /// groups. The first group is always added. Group n (n &gt; 0) is added only when the
        /// dungeon at n-1 of the last-heroic-dungeon code list has a record with clearState
        /// "clear". Example: with groups A, B, C and last codes [x, y], B needs x cleared and C
        /// needs y cleared, whether or not B was added.
        /// </summary>
        private void UpdateActiveHeroicDungeonGroupList()
        {
            activeHeroicDungeonGroupList.Clear();
            var count = 0;
            // 가장 마지막 히어로 던전 필요 요구치 데이터 리스트
            // 항마
            for (int mapCode = MIN_MAP_CODE; mapCode <= MAX_MAP_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                // Fetched again for each map but indexed with the running count, so its positions
                // run across all three maps.
                var defaultDungeonCodeList = CorgiLogicHelper.GetMakeLastHeroicDungeonCodeList();

                foreach (var loop in dungeonSpecMap.heroicDungeonGroup)
                {
                    if (loop == null)
                    {
                        continue; // 패스
                    }
                    if (count > 0)
                    {
                        // 인덱스에서 항상 -1값을 요구하고 있다.
                        var id = defaultDungeonCodeList[count - 1];
                        var result = Player.Instance.GetHeroicDungeonProcess(id);

                        // 진행하려는 던전의 플레이 기록이 없음. 그래서 넘어간다.
                        if (result == null)
                        {
                            // The count still advances for a skipped group, so each later group
                            // stays paired with its own prerequisite.
                            ++count;
                            continue;
                        }
                        // 플레이는 했지만 클리어는 못함
                        if (result != null && result.clearState != "clear")
                        {
                            ++count;
                            continue;
                        }
                    }
                    ++count;
                    activeHeroicDungeonGroupList.Add(loop);
                }
            }
        }

		/// <summary>
		/// Rebuilds the second-season heroic list over maps 4–6. The first non-null group is always
		/// added. A later group with at least one dungeon is added when its first dungeon already
		/// has a record, or else when the list entry at index-1 exists and all of that entry's
		/// dungeons are cleared. Groups with an empty dungeon list are never added but still
		/// advance index.
		/// </summary>
		private void UpdateActiveHeroicDungeonGroupListS2()
		{
            activeHeroicDungeonGroupListS2.Clear();

            var index = 0;
			for (int mapCode = MIN_MAPS2_CODE; mapCode <= MAX_MAPS2_CODE; ++mapCode)
			{
				var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
				foreach (var dungeonGroup in dungeonSpecMap.heroicDungeonGroup)
				{
					if (dungeonGroup == null) continue;
                    if (index == 0)
                    {
                        activeHeroicDungeonGroupListS2.Add(dungeonGroup);
                    }
                    else if (dungeonGroup.dungeonCodeList.Count > 0)
                    {
                        var process = Player.Instance.GetDungeonProcess(dungeonGroup.dungeonCodeList[0]);
                        if (process == null)
                        {
                            int backIndex = index - 1;
                            // The entry at list position index-1 is the previous group only while
                            // every earlier group was added. After one skip the list is shorter
                            // than index (skip at 3 leaves Count 3, next backIndex 3), so later
                            // groups pass only through an existing record.
                            if (activeHeroicDungeonGroupListS2.Count > backIndex)
                            {
                                // Starts true, so a null previous entry or one with no dungeons
                                // counts as cleared; any missing or uncleared record sets it false
                                // and ends the scan.
                                var clear = true;
                                var spec = activeHeroicDungeonGroupListS2[backIndex];
                                if (spec != null)
                                {
                                    for (int i = 0; i < spec.dungeonCodeList.Count; i++)
                                    {
                                        var dunSpec = spec.dungeonCodeList[i];
                                        var dunProccess = Player.Instance.GetDungeonProcess(dunSpec);

                                        if (dunProccess != null)
                                        {
                                            if (dunProccess.clearState != "clear")
                                            {
                                                clear = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            clear = false;
                                            break;
                                        }
                                    }
                                }
                                if (clear)
                                {
                                    activeHeroicDungeonGroupListS2.Add(dungeonGroup);
                                }
                            }
                        }
                        else if(process != null)
                        {
                            activeHeroicDungeonGroupListS2.Add(dungeonGroup);
                        }
                    }
                    ++index;
                }
			}
		}

        /// <summary>
        /// Normal-map form of the season-one heroic rule: group n needs the dungeon at n-1 of
        /// GetMakeLastDungeonCodeList cleared in the normal records.
        /// </summary>
        private void UpdateActiveDungeonGroupList()
        {
            activeNormalDungeonGroupList.Clear();
            var count = 0;
            for (int mapCode = MIN_MAP_CODE; mapCode <= MAX_MAP_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                var defaultDungeonCodeList = CorgiLogicHelper.GetMakeLastDungeonCodeList();

                foreach (var loop in dungeonSpecMap.dungeonGroup)
                {
                    if (loop == null)
                    {
                        continue; // 패스
                    }

                    if (count > 0)
                    {
                        // 인덱스에서 항상 -1값을 요구하고 있다.
                        var id = defaultDungeonCodeList[count - 1];
                        var result = Player.Instance.GetNormalDungeonProcess(id);

                        // 진행하려는 던전의 플레이 기록이 없음. 그래서 넘어간다.
                        if (result == null)
                        {
                            ++count;
                            continue;
                        }
                        // 플레이는 했지만 클리어는 못함
                        if (result != null && result.clearState != "clear")
                        {
                            ++count;
                            continue;
                        }
                    }
                    ++count;
                    activeNormalDungeonGroupList.Add(loop);
                }
            }
        }

		/// <summary>
		/// Same rule as UpdateActiveHeroicDungeonGroupListS2, applied to the normal groups of maps
		/// 4–6.
		/// </summary>
		private void UpdateActiveDungeonGroupListS2()
		{
            activeNormalDungeonGroupListS2.Clear();

            var index = 0;
			for (int mapCode = MIN_MAPS2_CODE; mapCode <= MAX_MAPS2_CODE; ++mapCode)
			{
				var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
				foreach (var dungeonGroup in dungeonSpecMap.dungeonGroup)
				{
					if (dungeonGroup == null) continue;

                    if (index == 0)
                    {
                        activeNormalDungeonGroupListS2.Add(dungeonGroup);
                    }
                    else if (dungeonGroup.dungeonCodeList.Count > 0)
                    {
                        var process = Player.Instance.GetDungeonProcess(dungeonGroup.dungeonCodeList[0]);
                        if (process == null)
                        {
                            int backIndex = index - 1;
                            if (activeNormalDungeonGroupListS2.Count > backIndex)
                            {
                                var clear = true;
                                var spec = activeNormalDungeonGroupListS2[backIndex];
                                if (spec != null)
                                {
                                    for (int i = 0; i < spec.dungeonCodeList.Count; i++)
                                    {
                                        var dunSpec = spec.dungeonCodeList[i];
                                        var dunProccess = Player.Instance.GetDungeonProcess(dunSpec);

                                        if (dunProccess != null)
                                        {
                                            if (dunProccess.clearState != "clear")
                                            {
                                                clear = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            clear = false;
                                            break;
                                        }
                                    }
                                }
                                if (clear)
                                {
                                    activeNormalDungeonGroupListS2.Add(dungeonGroup);
                                }
                            }
                        }
                        else if(process != null)
                        {
                            activeNormalDungeonGroupListS2.Add(dungeonGroup);
                        }
                    }
                    ++index;
                }
			}
		}

        private void OnEnable()
        {
        }

        /// <summary>
        /// Deactivating the object stops its coroutines, so a load cut off midway would leave
        /// m_loadingS2 true; clearing it here lets a later OnCrtGotoS2 run. Once Start has run,
        /// both season-one maps are also hidden.
        /// </summary>
        private void OnDisable()
        {
            if (this.gameObject == null) return;
            m_loadingS2 = false;
            if (_isStartCalled)
            {
                if (MonoSingleton<WorldmapBuilder>.instance != null)
                {
                    MonoSingleton<WorldmapBuilder>.instance.HideWorldmap(WorldmapType.Normal, true);
                    MonoSingleton<WorldmapBuilder>.instance.HideWorldmap(WorldmapType.Heroic, true);
                }
            }
        }

        /// <summary>
        /// Activates one variant and deactivates the other. Only the first time a map is shown in
        /// the WorldMap phase (flag held in GamePhaseManager) does it scroll to a start position.
        /// </summary>
        private void ShowWorldMap(WorldmapType worldmapType)
        {
            if (worldmapType == WorldmapType.Normal)
            {
                if (worldmapNormal != null) worldmapNormal.SetActive(true);
                if (worldmapHeroic != null) worldmapHeroic.SetActive(false);
            }
            else
            {
                if (worldmapNormal != null) worldmapNormal.SetActive(false);
                if (worldmapHeroic != null) worldmapHeroic.SetActive(true);
            }

            if ((GamePhase == EGamePhase.WorldMap) &&
                !GamePhaseManager.Instance.IsSetStartingWorldmapPosition)
            {
                GamePhaseManager.Instance.IsSetStartingWorldmapPosition = true;

                CheckAndMoveWorldmapStartPosition();
            }
        }

        /// <summary>
        /// With no group (-1) or a code below 1000 it replays the last animation state at its first
        /// frame (speed -1, time 0), closes the list, enables the map UI and reopens special
        /// dungeons for Term or SubStory. In Season 1 with a group it jumps the group's enter clip
        /// to its end and opens that group's list with the map UI off. Season 2 only closes the
        /// lists. Every path then refreshes availability and restarts the world-map BGM.
        /// </summary>
        private void SetCurrentState()
        {
            
            if (_gamePhaseManager.ActiveDungeonGroupCode == -1 || _gamePhaseManager.ActiveDungeonGroupCode < 1000)
            {
                string AnimStateName = _gamePhaseManager.LastPlayedDungeonAnimState;
                PlayWorldmapAnimation(CurWorldmapAnimation, AnimStateName, WrapMode.Clamp, -1, 0, true);

                if (dugeonListPanel != null) { dugeonListPanel.Close(); }

                EnableWorldmapUI(true);

                if (_gamePhaseManager.ActiveDungeonType == DungeonType.Term || _gamePhaseManager.ActiveDungeonType == DungeonType.SubStory)
                {
                    OnClickSpecialDungeonButton();
                }
            }
            else if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season1)
            {
                string AnimStateName = GetCurrentAnimationState();
                PlayWorldmapAnimation(CurWorldmapAnimation, AnimStateName, WrapMode.Clamp, 1, 1, true);
                
                SetDungeonGroup(_gamePhaseManager.ActiveDungeonGroupCode);            

                EnableWorldmapUI(false);
            }
            else if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season2)
            {
                if (dugeonListPanel != null) { dugeonListPanel.Close(); }
                var widget = GamePhaseManager.Instance.GetTierDungeonGroupPanel();
                if (null != widget) widget.Close();
            }

            CheckSpecialDungeonOpen();
            CheckRaidOpen();
            CheckHeroDungeonOpen();
            CheckSeason2Open();

            SoundHelper.SetSceneBgmPlay(EGamePhase.WorldMap);
            
        }

        /// <summary>
        /// Plays the opening cutscene. The normal map is drawn through the top UI layer while
        /// camera_1to2_fix runs backwards from 52 s and twelve localized lines appear on fixed
        /// delays. It then closes the door, rewinds the clip, restores layers and depth, and moves
        /// to MainMenu. PrologueSkip stops it by its string name, which works only because
        /// BeginPhase starts it by name.
        /// </summary>
        private IEnumerator ProcessProloguePlay()
        {
            Debug.Log("start ProcessProloguePlay");
            SoundHelper.SetSceneBgmPlay(EGamePhase.Prologue);
            PrologueMessagePopup prologueMessagePopup = GamePhaseManager.Instance.GetPrologueMessagePopup();

            if (prologueMessagePopup == null)
                Debug.LogWarning("prologueMessagePopup == null");

            prologueMessagePopup.Active = true;
            prologueMessagePopup.Open();

           
            yield return 0;

            Camera cam = CorgiTools.FindCameraForLayer(CorgiLayer.UILayer);

            if (cam != null)
            {

                // The regular UI camera is switched off through CameraManager by its name.
                CameraManager.Instance.DisableCamera(cam.name);

                yield return 0;

                Debug.Log("disable ui camera");
            }

            if (UIworldmapRT != null)
            {
                
                var worldmapRtPanel = UIworldmapRT.GetComponentInParent<UIPanel>();
                
                if (worldmapRtPanel != null)
                {
                    // Moving the RT panel and its children to TopUILayer lets the top UI camera
                    // draw the map while the UI camera is off.
                    CorgiArtTools.SetLayer(worldmapRtPanel.gameObject, CorgiLayer.TopUILayer, true);
                }
                

                
                Camera topUICamera = CorgiArtTools.FindCameraForLayer(CorgiLayer.TopUILayer);
                Camera effectCamera = CorgiArtTools.FindCameraForLayer(CorgiLayer.EffectLayer);

                if (topUICamera != null && effectCamera != null)
                {
                    _savedEffectCameraDepth = effectCamera.depth;
                    // Effect depth becomes top UI depth + 1; a top UI camera at depth 10 puts
                    // effects at 11, over the map.
                    effectCamera.depth = topUICamera.depth + 1;

                    
                }

                

            }

            List<string> strPrologueText = new List<string>();
            // Loads keys prologue_0 to prologue_11; the sequence below reads indices 0 through 11,
            // so fewer than 12 entries would fail.
            for (int i = 0; i < 12; ++i)
            {
                strPrologueText.Add(CorgiLogicHelper.GetPrologueText("prologue_" + i));
            }

            // The prologue always uses the normal map, whatever type is active.
            MonoSingleton<WorldmapBuilder>.instance.SetActiveWorldmap(WorldmapType.Normal);

            ActiveWorldmapRT();

            // Every dungeon flag and name is hidden so only the cutscene shows.
            foreach (var dungeonFlag in MonoSingleton<WorldmapBuilder>.instance.dungeonFlagList)
            {
                dungeonFlag.SetActiveDungeon(false);
            }
            MonoSingleton<WorldmapBuilder>.instance.HideDungeonNameAll();



            yield return 0;

            // Starts the popup's CoverFadeIn by name with 0.3 as its argument.
            prologueMessagePopup.StartCoroutine("CoverFadeIn", 0.3f);


            ////////////Effect/////////////////
            var fxGo = (GameObject)GameObject.Instantiate(prologueMessagePopup.prefabPrologueFx);
            if (fxGo != null)
            {

                prologueMessagePopup.prologueFxGo = fxGo.GetComponentInChildren<ParticleSystem>();
                fxGo.SetActive(true);
            }
            //////////////////////////

            EnableWorldmapUI(false);

            // Player scrolling is off while the animation drives the view.
            worldmapNormal.worldmapScroller.enabled = false;

            if (MonoSingleton<WorldmapBuilder>.instance.worldmapNormal != null)
            {
                Animation animationRoot = worldmapNormal.animationRoot;

                if (animationRoot == null)
                    Debug.LogWarning("animationRoot == null");

                AnimationState animState = animationRoot["camera_1to2_fix"];
                var cameraMovingSpeedRatio = 1f;



                // Negative speed with time 52 plays the clip backwards from 52 s;
                // cameraMovingSpeedRatio is 1, so playTime stays 52.
                var playTime = 52.0f;
                animState.speed = -1.0f;
                animState.time = playTime;

                animationRoot.Play(animState.name);

                playTime *= (1.0f / cameraMovingSpeedRatio);

                // With Japanese voice the voice starts at once and the 3 s wait follows; with any
                // other voice language the wait comes first.
                if (OptionManager.Instance.OptionValues.languageVoice == LangType.ja)
                {
                    SoundHelper.PlayPrologueVoice("prologue", 0);
                    yield return new WaitForSeconds(3.0f);
                }
                else
                {
                    yield return new WaitForSeconds(3.0f);
                    SoundHelper.PlayPrologueVoice("prologue", 0);
                }

                // After the first 3 s wait the delays are 6, 2, 3, 2, 4, 7, 4, 3, 6, 3, 4, 4, 3
                // and 5 s, 56 s in all before the door closes.
                prologueMessagePopup.ShowMessage(strPrologueText[0], false);
                yield return new WaitForSeconds(6.0f);

                prologueMessagePopup.ShowMessage(strPrologueText[1], false);
                yield return new WaitForSeconds(2.0f);
                

                // The first effect is stopped with its children before the second is spawned; from
                // here on fxGo refers to the second effect.
                prologueMessagePopup.prologueFxGo.Stop(true);

                ////fx2///////
                fxGo = (GameObject)GameObject.Instantiate(prologueMessagePopup.prefabPrologueFx2);
                if (fxGo != null)
                {
                    prologueMessagePopup.prologueFxGo2 = fxGo.GetComponentInChildren<ParticleSystem>();
                    fxGo.SetActive(true);
                }
                //////////////////////////////


                prologueMessagePopup.ShowMessage(strPrologueText[2], true);
                yield return new WaitForSeconds(3.0f);

                prologueMessagePopup.prologueFxGo2.GetComponent<ParticleSystem>().Stop(true);

                yield return new WaitForSeconds(2.0f);

                prologueMessagePopup.ShowMessage(strPrologueText[3], false);
                yield return new WaitForSeconds(4.0f);
                prologueMessagePopup.ShowMessage(strPrologueText[4], true);
                yield return new WaitForSeconds(7.0f);

                prologueMessagePopup.ShowMessage(strPrologueText[5], false);
                yield return new WaitForSeconds(4.0f);
                prologueMessagePopup.ShowMessage(strPrologueText[6], false);
                yield return new WaitForSeconds(3.0f);
                prologueMessagePopup.ShowMessage(strPrologueText[7], true);
                yield return new WaitForSeconds(6.0f);
                prologueMessagePopup.ShowMessage(strPrologueText[8], false);
                yield return new WaitForSeconds(3.0f);
                // Reverse playback slows to 0.6 and later to 0.5 of normal speed for the closing
                // lines.
                animState.speed = -0.6f;
                prologueMessagePopup.ShowMessage(strPrologueText[9], false);
                yield return new WaitForSeconds(4.0f);
                prologueMessagePopup.ShowMessage(strPrologueText[10], true);
                yield return new WaitForSeconds(4.0f);

                animState.speed = -0.5f;

                prologueMessagePopup.ShowMessage(strPrologueText[11], true);
                yield return new WaitForSeconds(3);

                yield return new WaitForSeconds(5.0f);

                
                // The door covers the reset; the loop waits for it to stop moving before the clip
                // is rewound.
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();

                while(MonoSingleton<GlobalUI>.instance.uiLoadingDoor.m_isMoving)
                {
                    yield return 0;
                }

                // Rewind plus Sample puts the camera back at the clip's start in this frame,
                // without waiting for the next update.
                animState.time = 0;

                animationRoot.Rewind(animState.name);
                animationRoot.Sample();

            
            }

            //depth 원래대로
            if (UIworldmapRT != null)
            {
                // Undoes the earlier layer change so the UI camera draws the RT panel again.
                var worldmapRtPanel = UIworldmapRT.GetComponentInParent<UIPanel>();
                if (worldmapRtPanel != null)
                {
                    CorgiArtTools.SetLayer(worldmapRtPanel.gameObject, CorgiLayer.UILayer, true);
                }

                Camera effectCamera = CorgiArtTools.FindCameraForLayer(CorgiLayer.EffectLayer);
                if (effectCamera != null)
                {
                    effectCamera.depth = _savedEffectCameraDepth;


                }
            }
          

            GameObject.Destroy(fxGo);
            prologueMessagePopup.Close();


            NewTagIconManager.Instance.isShowPrologue = false;

            GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;
            yield return 0;
        }

        /// <summary>
        /// Stops the name-started prologue and runs only its cleanup half through CrtPrologueSkip.
        /// </summary>
        public void PrologueSkip()
        {
            StopCoroutine("ProcessProloguePlay");

            StartCoroutine("CrtPrologueSkip");
        }

        /// <summary>
        /// Waits for the closed door, then restores the RT panel's layer and the effect camera's
        /// depth, rewinds camera_1to2_fix to its start, destroys the first prologue effect, closes
        /// the popup and moves to MainMenu.
        /// </summary>
        private IEnumerator CrtPrologueSkip()
        {
            MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();
            while (MonoSingleton<GlobalUI>.instance.uiLoadingDoor.m_isMoving)
            {
                yield return 0;
            }

            //미리 설정해둬서 화면 끊김을 없애자
            if (UIworldmapRT != null)
            {
                var worldmapRtPanel = UIworldmapRT.GetComponentInParent<UIPanel>();
                if (worldmapRtPanel != null)
                {
                    CorgiArtTools.SetLayer(worldmapRtPanel.gameObject, CorgiLayer.UILayer, true);
                }

                Camera effectCamera = CorgiArtTools.FindCameraForLayer(CorgiLayer.EffectLayer);
                if (effectCamera != null)
                {
                    effectCamera.depth = _savedEffectCameraDepth;

                    
                }

                
            }

            Animation animationRoot = worldmapNormal.animationRoot;

            if (animationRoot != null)
            {
                AnimationState animState = animationRoot["camera_1to2_fix"];
                animState.time = 0;

                animationRoot.Rewind(animState.name);
                animationRoot.Sample();
            }

            PrologueMessagePopup prologueMessagePopup = GamePhaseManager.Instance.GetPrologueMessagePopup();

            if (prologueMessagePopup == null)
                Debug.LogWarning("prologueMessagePopup == null");

            
            GameObject.Destroy(prologueMessagePopup.prologueFxGo);
            prologueMessagePopup.Close();

            NewTagIconManager.Instance.isShowPrologue = false;

            GamePhaseManager.Instance.GamePhase = EGamePhase.MainMenu;

        }

        /// <summary>
        /// Prologue and epilogue start their coroutines by name and return without calling the
        /// base. Other phases reset BGM, title, GNB and broadcasts. Before Start only WorldMap is
        /// handled, with the base first and the load second. After Start, CharacterInfo shows
        /// accomplished feats and redirects to WorldMap without reaching the base, while WorldMap
        /// starts the load and falls through to base.BeginPhase.
        /// </summary>
        public override void BeginPhase(EGamePhase gamePhase)
        {
            if (gamePhase == EGamePhase.Prologue)
            {
                StartCoroutine("ProcessProloguePlay");
                return;
            }

            if (gamePhase == EGamePhase.Epilogue)
            {
                StartCoroutine("ProcessEpiloguePlay");
                return;
            }

            SoundHelper.SetSceneBgmPlay(EGamePhase.WorldMap);

            OnUpdateTitle();
            ShowPartySelectDialog(false);

            GlobalNavigationManager gnb = GetGNB();
            if (gnb != null && !gnb.IsOpen) { gnb.Open(); }
            BroadcastManager.Instance.IsActive = true;

            if (!_isStartCalled)
            {
                if (gamePhase == EGamePhase.WorldMap)
                {
                    base.BeginPhase(gamePhase);
                    StartCoroutine("ProcessLoadWorldmap");
                }
                return;
            }

            switch (gamePhase)
            {
                case EGamePhase.CharacterInfo:
                    GamePhaseManager.Instance.CheckAndShowAccomplishFeats();

                    GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
                    return;
                case EGamePhase.WorldMap:
                    StartCoroutine("ProcessLoadWorldmap");
                    break;
            }

            
            base.BeginPhase(gamePhase);
        }

        /// <summary>
        /// Any type other than Normal is filled as the heroic map.
        /// </summary>
        private void SetMap()
        {
            if (_init) return;

            if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
            {
                SetNormalMap();
            }
            else
            {
                SetHeroicMap();
            }
        }

        /// <summary>
        /// Hides both button sets, then lets SetDungeonGroupButtonsS2 fill maps 4–6 with one
        /// running index, so buttons and overlays are numbered 0, 1, 2… across all three maps.
        /// Explore progress then updates now and every 60 s.
        /// </summary>
        private void SetNormalMapS2()
        {
            ClearDungeonButtons();

            int dungeonIndex = 0;
            for (int mapCode = MIN_MAPS2_CODE; mapCode <= MAX_MAPS2_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                SetDungeonGroupButtonsS2(ref dungeonIndex, dungeonSpecMap, false);
            }

            // When the repeat is already scheduled, a direct call refreshes at once instead of
            // adding a second repeat.
            if (!IsInvoking("UpdateDungeonGroupUI"))
            {
                InvokeRepeating("UpdateDungeonGroupUI", 0.0f, 60f);
            }
            else
            {
                UpdateDungeonGroupUI();
            }
        }

        /// <summary>
        /// Heroic form of SetNormalMapS2, using each map's heroic groups.
        /// </summary>
        private void SetHeroMapS2()
        {
            
            ClearDungeonButtons();
            int dungeonIndex = 0;
            for (int mapCode = MIN_MAPS2_CODE; mapCode <= MAX_MAPS2_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                SetDungeonGroupButtonsS2(ref dungeonIndex, dungeonSpecMap, true);
            }
            if (!IsInvoking("UpdateDungeonGroupUI"))
            {
                InvokeRepeating("UpdateDungeonGroupUI", 0.0f, 60f);
            }
            else
            {
                UpdateDungeonGroupUI();
            }
        }

        /// <summary>
        /// Until the builder has loaded the normal map, it cancels any queued retry and requeues
        /// itself with Invoke(…, 0f), which Unity runs on a later frame, so at most one retry is
        /// pending. Once loaded it activates the map, rebuilds flags, fills maps 1–3 with one
        /// running index and binds the camera to the render texture.
        /// </summary>
        private void SetNormalMap()
        {
            // 나중에 실행해랑!!
            if (!MonoSingleton<WorldmapBuilder>.instance.isLoadedWorldmapNormal())
            {
                CancelInvoke("SetNormalMap");
                Invoke("SetNormalMap", 0f);
                return;
            }

            if (MonoSingleton<WorldmapBuilder>.instance != null)
            {
                MonoSingleton<WorldmapBuilder>.instance.SetActiveWorldmap(WorldmapType.Normal);
                MonoSingleton<WorldmapBuilder>.instance.InitWorldmapDungeonFlagList();
            }

            // 던젼 아이콘 & 버튼
            ClearDungeonButtons();

            int dungeonIndex = 0;
            for (int mapCode = MIN_MAP_CODE; mapCode <= MAX_MAP_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                SetDungeonGroupButtons(ref dungeonIndex, dungeonSpecMap);
            }

            // Names stay hidden during the prologue, which hides them itself.
            if (MonoSingleton<WorldmapBuilder>.instance != null && GamePhaseManager.Instance.GamePhase != EGamePhase.Prologue)
            {
                MonoSingleton<WorldmapBuilder>.instance.ShowDungeonName();
            }

            ActiveWorldmapRT();
        }

        /// <summary>
        /// Same retry pattern as SetNormalMap. It hides all names and, through
        /// ResetDungeonGroupButtons, the dungeon indicators before placing heroic buttons.
        /// </summary>
        private void SetHeroicMap()
        {
            // 나중에 실행해랑!!
            if (!MonoSingleton<WorldmapBuilder>.instance.isLoadedWorldmapHeroic())
            {
                CancelInvoke("SetHeroicMap");
                Invoke("SetHeroicMap", 0f);
                return;
            }

            if (MonoSingleton<WorldmapBuilder>.instance != null)
            {
                MonoSingleton<WorldmapBuilder>.instance.SetActiveWorldmap(WorldmapType.Heroic);
                MonoSingleton<WorldmapBuilder>.instance.InitWorldmapDungeonFlagList();
                MonoSingleton<WorldmapBuilder>.instance.HideDungeonNameAll();               
            }            

            // 던젼 아이콘 & 버튼
            ResetDungeonGroupButtons();

            int dungeonIndex = 0;
            for (int mapCode = MIN_MAP_CODE; mapCode <= MAX_MAP_CODE; ++mapCode)
            {
                var dungeonSpecMap = CorgiStaticData.Instance.GetMap(mapCode);
                SetHeroicDungeonGroupButtons(mapCode, dungeonSpecMap);
            }

            ActiveWorldmapRT();
        }

        /// <summary>
        /// Second-season buttons, hidden by ClearDungeonButtons and ResetDungeonGroupButtons and
        /// switched together by SetEnableDungeonGroup.
        /// </summary>
        [SerializeField]
        System.Collections.Generic.List<DungeonGroupButton> m_listDungeonGroupButtonsS2 = new System.Collections.Generic.List<DungeonGroupButton>();
        public List<UnityEngine.Transform> dungeonGroupRoot = new List<Transform>();

        /// <summary>
        /// Per-group overlays created on first use by SetDungeonGroupButtonsS2, reused by later
        /// fills, and destroyed when the player returns to Season 1.
        /// </summary>
        List<DungeonGroupWorldmapUI> m_listDungeonGroupWorldmapUI = new List<DungeonGroupWorldmapUI>();

        [SerializeField]
        WorldmapSeason2 m_worldmapS2;

        [SerializeField]
        GameObject m_goWorldmapDragPannel;
        [SerializeField]
        private Animation m_WorldmapDungeonEnterUiAnimation;
        [SerializeField]
        private UIPanel m_panelwordmapS2RT;
        [SerializeField]
        private GameObject m_goDungeonStaticGroupPanel;

        [SerializeField]
        private GameObject m_goDungeonGroupPanel;

        /// <summary>
        /// Second-season portals, shown only when the entry dungeon is cleared and the map UI is
        /// enabled.
        /// </summary>
        [SerializeField]
        private GameObject[] m_S2Portal;

        [SerializeField]
        private GameObject m_prefabDungeonGroupWorldmapUI;

        [SerializeField]
        private UIRoot m_uiRoot;

        [SerializeField]
        private Camera m_dungeonGroupUICamera;

        /// <summary>
        /// Read through m_worldmapS2 on each access, so it follows whichever controller the loaded
        /// second-season map has.
        /// </summary>
        private WorldmapS2Controller worldmapS2Controller
        {
            get
            {
                return m_worldmapS2.controller;
            }
        }

        /// <summary>
        /// Hides both button sets but leaves dungeon flags alone, unlike ResetDungeonGroupButtons.
        /// </summary>
        private void ClearDungeonButtons()
        {
            foreach (var loop in dungeonGroupButtons)
            {
                if (loop != null) loop.SetActive(false);
            }


            foreach (var loop in m_listDungeonGroupButtonsS2)
            {
                if (loop != null) loop.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the first 15 season-one buttons (GetDungeonGroupButton returns null past the list)
        /// and their indicators numbered i + 1. It then hides every second-season button and the
        /// indicator with the same 1-based number.
        /// </summary>
        private void ResetDungeonGroupButtons()
        {
            // 개별 던젼 버튼
            for (var i = 0; i < 15; ++i)
            {
                var button = GetDungeonGroupButton(i);
                if (button != null)
                {
                    button.SetActive(false);

                    // 노멀모드의 던젼 플레그를 없앤다
                    if ((MonoSingleton<WorldmapBuilder>.instance != null) && (WorldmapBuilder.IsInit == true))
                    {
                        MonoSingleton<WorldmapBuilder>.instance.HideDungeonIndicator(i + 1);
                    }
                }
            }

			var guerillaIndex = 0;
			foreach (var loop in m_listDungeonGroupButtonsS2)
			{
				if (loop != null)
				{
					loop.SetActive(false);

					// 노멀모드의 던젼 플레그를 없앤다
					if ((MonoSingleton<WorldmapBuilder>.instance != null) && (WorldmapBuilder.IsInit == true))
					{
						MonoSingleton<WorldmapBuilder>.instance.HideDungeonIndicator(guerillaIndex + 1);
					}
				}
				guerillaIndex++;
			}
        }

        /// <summary>
        /// Button slots start at (tier-1)*5: map 1 uses 0–4, map 2 5–9 and map 3 10–14. The first
        /// slot of each map is always shown; a later group shows when the first dungeon of the
        /// previous non-null group on the same map is a cleared heroic dungeon. Null groups are
        /// skipped without using a slot.
        /// </summary>
        private void SetHeroicDungeonGroupButtons(int tier, DungeonSpecMap dungeonSpecMap)
        {
            // 이전 마지막 히어로 던전 클리어 했는지 확인
            UpdateActiveHeroicDungeonGroupList();
            long BeforeBuffer = 0;
            var buffIndex = (tier-1) * 5;
            var index = buffIndex;
            foreach (var dungeonGroup in dungeonSpecMap.heroicDungeonGroup)
            {
                if (dungeonGroup == null) continue;
                // && binds tighter than ||, so this reads as (map 1 and slot 0) or (map 2 and slot
                // 5) or (map 3 and slot 10).
                if (tier == MIN_MAP_CODE && index == 0 || tier == 2 && index == 5 || tier == 3 && index == 10)
                {
                    var button = GetDungeonGroupButton(index);
                    if (button != null)
                    {
                        button.ButtonLongID = dungeonGroup.Code;
                        button.MapCode = dungeonSpecMap.code;
                        button.SetActive(true);
                        // 해당 던전 버튼의 인덱스를 ID로 활성화 한다.
                        // 스크롤 여부에 따라 해당 인덱스의 루트를 활성화/ 비활성화 한다. ( 거리계산 활성화 개념 )
                        if ((MonoSingleton<WorldmapBuilder>.instance != null) && WorldmapBuilder.IsInit)
                        {
                            // Flags are numbered from 1, one above the button slot.
                            MonoSingleton<WorldmapBuilder>.instance.SetDungeonFlag(index + 1, dungeonGroup.Code);
                            var flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(dungeonGroup.Code);
                            if (flag != null)
                            {
                                flag.ShowDungeonNameText(false);
                            }
                        }
                           
                    }
                }

                if (Player.Instance.IsClearHeroicDungeon(BeforeBuffer) == true)
                {
                    var button = GetDungeonGroupButton(index);
                    if (button != null)
                    {
                        button.ButtonLongID = dungeonGroup.Code;
                        button.MapCode = dungeonSpecMap.code;
                        button.SetActive(true);
                        // 해당 던전 버튼의 인덱스를 ID로 활성화 한다.
                        // 스크롤 여부에 따라 해당 인덱스의 루트를 활성화/ 비활성화 한다. ( 거리계산 활성화 개념 )
                        if ((MonoSingleton<WorldmapBuilder>.instance != null) && WorldmapBuilder.IsInit)
                        {
                            MonoSingleton<WorldmapBuilder>.instance.SetDungeonFlag(index + 1, dungeonGroup.Code);
                            var flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(dungeonGroup.Code);
                            if (flag != null)
                            {
                                flag.ShowDungeonNameText(false);
                            }
                        }
                    }
                }
                // Keeps this group's first dungeon code for the next group's test.
                BeforeBuffer = dungeonGroup.dungeonCodeList[0];
                ++index;
            }
        }

		/// <summary>
		/// Fills one second-season map from the caller's running index, adding one per non-null
		/// group. Each group gets its button from WorldmapSeason2 by index and an overlay, created
		/// when the index is past the end of m_listDungeonGroupWorldmapUI and reused otherwise. The
		/// overlay shows only when the group's first dungeon is cleared, checked by its sequence
		/// number.
		/// </summary>
		private void SetDungeonGroupButtonsS2(ref int dungeonIndex, DungeonSpecMap dungeonSpecMap, bool isHero)
		{
			// Refreshes the second-season normal list, and for heroic fills also the heroic list,
			// so the exposed properties follow what is placed.
			UpdateActiveDungeonGroupListS2();
			// 가장 마지막 일반 던전 필요 요구치 데이터 리스트
			var defaultDungeonCodeList = CorgiLogicHelper.GetMakeLastDungeonCodeList();

            List<SpecDungeonGroupInfo> SpecValue = dungeonSpecMap.dungeonGroup;
            if (isHero == true)
            {
                SpecValue = dungeonSpecMap.heroicDungeonGroup;
                UpdateActiveHeroicDungeonGroupListS2();
            }

            if (SpecValue == null) {
                return;
            }
            foreach (var dungeonGroup in SpecValue)
			{
				if (dungeonGroup == null) continue;

				var button = m_worldmapS2.GetDungeonGroupButton(dungeonIndex);
				if (button != null)
				{
					button.dungeonGroupCode = dungeonGroup.code;
					button.mapCode = dungeonSpecMap.code;
					button.gameObject.SetActive(true);
				}

                if ((m_listDungeonGroupWorldmapUI != null) && (null != m_prefabDungeonGroupWorldmapUI))
                {
                    DungeonGroupWorldmapUI tr = null;
                    // Overlays are appended on first use; a later fill reuses the entry at the
                    // same index.
                    if (dungeonIndex >= m_listDungeonGroupWorldmapUI.Count)
                    {
                        var trObj = GameObject.Instantiate(m_prefabDungeonGroupWorldmapUI) as GameObject;
                        if (null != trObj)
                        {
                            
                            tr = trObj.GetComponent<DungeonGroupWorldmapUI>();
                            m_listDungeonGroupWorldmapUI.Add(tr);

                            UIButton button02 = tr.GetComponentInChildren<UIButton>();
                            if (button02 != null)
                            {
                                // New overlays get a tutorial tag built from the second-season
                                // group-button prefix and the index.
                                button02.gameObject.SetTutorialTag(CorgiTutorialTag.S2_WORLDMAP_DUNGEON_GROUP_BUTTON_PREFIX, dungeonIndex);
                            }
                        }
                    }
                    else
                    {
                        tr = m_listDungeonGroupWorldmapUI[dungeonIndex];
                    }

                    if (null != tr)
                    {
                        bool isClear = false;
                        if((null != dungeonGroup.dungeonCodeList ) && (dungeonGroup.dungeonCodeList.Count > 0 ) )
                        {
                            var dungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeonGroup.dungeonCodeList[0]);
                            if (dungeonInfo != null)
                            {
                                isClear = Player.Instance.IsClearDungeon( dungeonInfo.sequence );
                            }
                        }

                        tr.Init(m_worldmapS2.controller, m_uiRoot.gameObject, button.gameObject, m_worldmapS2.worldmapCamera, m_dungeonGroupUICamera, dungeonSpecMap.code,dungeonGroup.code, dungeonIndex, OnClickDungeonGroupButton);
                        // The overlay of a group whose first dungeon is not cleared stays hidden
                        // but keeps its index.
                        tr.gameObject.SetActive(isClear);
                    }
                }

				++dungeonIndex;
			}
		}

        /// <summary>
        /// For each overlay the group is looked up as normal, then heroic. Every explore with a
        /// start time above 0 gives a remaining fraction (end - now) / (end - start), and the
        /// smallest one wins; progress is 1 minus that. With start 0, end 1000 and now 750 the
        /// fraction is 0.25, so progress is 0.75. With no running explore progress is 0.
        /// </summary>
        public void UpdateDungeonGroupUI()
        {
            if (m_listDungeonGroupWorldmapUI == null) return;
            long serverTime = CorgiTime.GetUtcNowMillisOffset();
            for (int i = 0; i < m_listDungeonGroupWorldmapUI.Count; ++i)
            {
                var ui = m_listDungeonGroupWorldmapUI[i];
                if (null == ui) continue;

                var dungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(ui.dungeonGroupCode);
                if (dungeonGroupInfo == null)
                {
                    dungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(ui.dungeonGroupCode);
                }
                if ((dungeonGroupInfo != null) && (dungeonGroupInfo.exploreCode != null))
                {
                    bool isExploring = false;
                    float progressAll = 1f;
                    for (int e = 0; e < dungeonGroupInfo.exploreCode.Count; ++e)
                    {
                        long exploreCode = dungeonGroupInfo.exploreCode[e];
                        long startTime = Player.Instance.ExploreStartTimeStamp(exploreCode);
                        
                        if (startTime > 0)
                        {
                            long endTime = Player.Instance.ExploreEndTimeStamp(exploreCode);
                            float fRemainingTimeSeconds = (endTime - startTime);
                            // Past the end time the fraction goes negative, so progress exceeds 1
                            // and the completion state below turns on.
                            float progress = (endTime - serverTime) / fRemainingTimeSeconds;
                            progressAll = Mathf.Min(progressAll, progress);
                            isExploring = true;
                        }

                    }
                    if(isExploring == true )
                    {
                        ui.progress = 1f - progressAll;
                    }
                    else
                    {
                        ui.progress = 0f;
                    }

                    
                    // Explore objects are fetched by the same list index i as the overlay.
                    var obj = m_worldmapS2.GetExploreGameObject(i);
                    if (null != obj)
                    {
                        // Completion shows only while some explore is running and the smallest
                        // remaining fraction has reached 0 or below.
                        bool b = (isExploring == true) && ( progressAll <= 0f);
                        obj.SetActive(b);
                        ui.SetExploreComplteTween(b);
                    }
                    
                }
            }
          
          
        }

        /// <summary>
        /// On resume (pause false) explore progress is recalculated at once instead of at the next
        /// 60 s tick.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (pause == false)
            {
                UpdateDungeonGroupUI();
            }
        }

        /// <summary>
        /// Uses the caller's running index across maps 1–3 and the same prerequisite as
        /// UpdateActiveDungeonGroupList: index 0 always shows, index n needs the dungeon at n-1 of
        /// the last-dungeon list cleared. A skipped group still advances the index.
        /// </summary>
        private void SetDungeonGroupButtons(ref int dungeonIndex, DungeonSpecMap dungeonSpecMap)
        {
            UpdateActiveDungeonGroupList();

            // 가장 마지막 일반 던전 필요 요구치 데이터 리스트
            var defaultDungeonCodeList = CorgiLogicHelper.GetMakeLastDungeonCodeList();

            foreach (var dungeonGroup in dungeonSpecMap.dungeonGroup)
            {
                if (dungeonGroup == null) continue;

                if (dungeonIndex > 0)
                {
                    // 인덱스에서 항상 -1값을 요구하고 있다.
                    var id = defaultDungeonCodeList[dungeonIndex - 1];
                    var result = Player.Instance.GetNormalDungeonProcess(id);

                    // 진행하려는 던전의 플레이 기록이 없음. 그래서 넘어간다.
                    if (result == null)
                    {
                        ++dungeonIndex;
                        continue;
                    }
                    // 플레이는 했지만 클리어는 못함
                    if (result != null && result.clearState != "clear")
                    {
                        ++dungeonIndex;
                        continue;
                    }
                }

                var button = GetDungeonGroupButton(dungeonIndex);
                if (button != null)
                {
                    button.ButtonLongID = dungeonGroup.code;
                    button.MapCode = dungeonSpecMap.code;
                    button.SetActive(true);
                    // Advanced before SetDungeonFlag, so flags are numbered from 1.
                    dungeonIndex += 1;

                    // 해당 던전 버튼의 인덱스를 ID로 활성화 한다.
                    // 스크롤 여부에 따라 해당 인덱스의 루트를 활성화/ 비활성화 한다. ( 거리계산 활성화 개념 )
                    if ((MonoSingleton<WorldmapBuilder>.instance != null) && WorldmapBuilder.IsInit) MonoSingleton<WorldmapBuilder>.instance.SetDungeonFlag(dungeonIndex, dungeonGroup.code);
                    UIButton button02 = button.transform.transform.GetComponent<UIButton>();
                    if (button02 != null)
                    {
                        button02.isEnabled = true;
                    }

                   
                }
            }
        }

        /// <summary>
        /// Titles the GNB with the group name and opens the season-one list for that group.
        /// </summary>
        protected void SetDungeonList(Corgi.Spec.SpecDungeonGroupInfo dungeonGroup)
        {
            var gNB = GetGNB();
            if (gNB != null)
            {
                gNB.Title = dungeonGroup.name;
            }

            dugeonListPanel.worldSceneManager = this;
            dugeonListPanel.SetDungeonList(dungeonGroup);
            dugeonListPanel.Open();
        }

        /// <summary>
        /// After opening the second-season list it decides whether to open the tier section. With
        /// no active dungeon code (-1) it opens when the active group is an active tier group for
        /// the player; otherwise it opens when the active code exists in tierDungeonInfo.
        /// ActiveDungeonCode is then reset to -1, so the next open does not jump there again.
        /// </summary>
        protected void SetDungeonListS2(Corgi.Spec.SpecDungeonGroupInfo dungeonGroup)
        {
            var gNB = GetGNB();
            if (gNB != null)
            {
                gNB.Title = dungeonGroup.name;
            }

            dugeonListPanelS2.SetDungeonList(dungeonGroup);
            dugeonListPanelS2.Open();

			// 해당 던전이 만약 텀던전 구역에 속해 있다면...
			// 텀던전 바로 진입하기 위해 구분짓는 코드는 기본적으로 GamePhaseManager.Instance.ActiveDungeonCode에 
			// 던전 코드가 설정되어 있는데 -1로 설정되어 있다면....
			// GamePhaseManager.Instance.ActiveDungeonGroupCode 코드가 특정되어(예를들어 이벤트던전-제약) 텀던전 구역 코드라면...
			bool isTerm = false;

			if( GamePhaseManager.Instance.ActiveDungeonCode == -1 )
			{
				if( Player.Instance.IsActiveTierDungeon(GamePhaseManager.Instance.ActiveDungeonGroupCode) )
				{
					isTerm = true;
					dugeonListPanelS2.OpenTierDungeonGroup();
				}
			}
			else{
				var spec = CorgiStaticData.Instance.GetData("tierDungeonInfo", GamePhaseManager.Instance.ActiveDungeonCode) as SpecDungeonInfo;
				if( spec != null )
				{
					isTerm = true;
				}
			}
			if (isTerm == true)
			{
				dugeonListPanelS2.OpenTierDungeonGroup();
			}
            GamePhaseManager.Instance.ActiveDungeonCode = -1;
        }

        /// <summary>
        /// Like SetDungeonList, but fills term or periodic entries according to isTerm.
        /// </summary>
        protected void SetTermDungeonButtons(Corgi.Spec.SpecDungeonGroupInfo dungeonGroup, bool isTerm)
        {
            var gNB = GetGNB();
            if (gNB != null)
            {
                gNB.Title = dungeonGroup.name;
            }

            dugeonListPanel.worldSceneManager = this;
            dugeonListPanel.SetTermDungeonList(dungeonGroup, isTerm);
            dugeonListPanel.Open();
        }

        /// <summary>
        /// Searches the active map's normal groups, then its heroic groups, and opens the first
        /// match; with no match nothing opens.
        /// </summary>
        protected void SetDungeonGroup(long dungeonGroupCode)
        {
            var dungeonSpecMap = CorgiStaticData.Instance.GetMap(GamePhaseManager.Instance.ActiveMapCode);

            if (dungeonSpecMap.dungeonGroup != null)
            {
                foreach (var dungeonGroup in dungeonSpecMap.dungeonGroup)
                {
                    if (dungeonGroup == null) continue;
                    if (dungeonGroupCode == dungeonGroup.code)
                    {
                        SetDungeonList(dungeonGroup);
                        return;
                    }
                }
            }

            if (dungeonSpecMap.heroicDungeonGroup != null)
            {
                foreach (var dungeonGroup in dungeonSpecMap.heroicDungeonGroup)
                {
                    if (dungeonGroup == null) continue;
                    if (dungeonGroupCode == dungeonGroup.code)
                    {
                        SetDungeonList(dungeonGroup);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the second-season list instead. The heroic search runs only when the normal list
        /// is non-null, and with no match the close path runs, which plays the exit animation.
        /// </summary>
        protected void SetDungeonGroupS2(long dungeonGroupCode)
        {
            var dungeonSpecMap = CorgiStaticData.Instance.GetMap(GamePhaseManager.Instance.ActiveMapCode);

            if (dungeonSpecMap.dungeonGroup != null)
            {
                foreach (var dungeonGroup in dungeonSpecMap.dungeonGroup)
                {
                    if (dungeonGroup == null) continue;
                    if (dungeonGroupCode == dungeonGroup.code)
                    {
                        SetDungeonListS2(dungeonGroup);
                        return;
                    }
                }
                foreach (var dungeonGroup in dungeonSpecMap.heroicDungeonGroup)
                {
                    if (dungeonGroup == null) continue;
                    if (dungeonGroupCode == dungeonGroup.code)
                    {
                        SetDungeonListS2(dungeonGroup);
                        return;
                    }
                }
            }
            this.OnDungeonListClose();
        }

        /// <summary>
        /// Term groups open with isTerm true and periodic groups with false; a code found in both
        /// opens as term.
        /// </summary>
        protected void SetTermDungeonGroup(long dungeonGroupCode)
        {
            var dungeonSpecMap = CorgiStaticData.Instance.GetMap(GamePhaseManager.Instance.ActiveMapCode);

            foreach (var dungeonGroup in dungeonSpecMap.termDungeonGroup)
            {
                if (dungeonGroup == null) continue;
                if (dungeonGroupCode == dungeonGroup.code)
                {
                    SetTermDungeonButtons(dungeonGroup, true);
                    return;
                }
            }

            foreach (var dungeonGroup in dungeonSpecMap.periodicDungeonGroup)
            {
                if (dungeonGroup == null) continue;
                if (dungeonGroupCode == dungeonGroup.code)
                {
                    SetTermDungeonButtons(dungeonGroup, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null past the end instead of throwing; callers pass non-negative indices.
        /// </summary>
        private DungeonGroupButton GetDungeonGroupButton(int index)
        {
            if (index >= this.dungeonGroupButtons.Count) return null;
            return this.dungeonGroupButtons[index];
        }

        private DungeonGroupButton GetDungeonGroupButtonS2(int index)
        {
            if (index >= m_listDungeonGroupButtonsS2.Count) return null;
            return this.m_listDungeonGroupButtonsS2[index];
        }

        /// <summary>
        /// Showing the popup turns the map camera off and hiding it binds the camera to the render
        /// texture again, so the map does not render behind the popup.
        /// </summary>
        protected void ShowPartySelectDialog(bool visible)
        {
            NewPartySelectPopup partySelectDialog = GamePhaseManager.Instance.GetPartySelectDialog();

            if (partySelectDialog == null)
            {
                return;
            }
            if (visible)
            {
                DisableWorldmapRT();
                partySelectDialog.Open();
            }
            else
            {
                ActiveWorldmapRT();
                partySelectDialog.Close();
            }
        }

        /// <summary>
        /// Binds the active variant's camera to worldmapRT and activates camera and animation root.
        /// Cameras are touched only while the texture exists, but the UI texture is made fully
        /// opaque either way.
        /// </summary>
        public void ActiveWorldmapRT()
        {
            if (worldmapRT != null)
            {
                if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
                {
                    
                    if (worldmapNormal != null && worldmapNormal.worldmapCamera != null)
                    {
                        worldmapNormal.worldmapCamera.targetTexture = worldmapRT;
                        worldmapNormal.worldmapCamera.gameObject.SetActive(true);
                        if (worldmapNormal.animationRoot != null)
                        {
                            worldmapNormal.animationRoot.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (worldmapHeroic != null && worldmapHeroic.worldmapCamera != null)
                    {
                        worldmapHeroic.worldmapCamera.targetTexture = worldmapRT;
                        worldmapHeroic.worldmapCamera.gameObject.SetActive(true);
                        if (worldmapHeroic.animationRoot != null)
                        {
                            worldmapHeroic.animationRoot.gameObject.SetActive(true);
                        }
                    }
                }
               
            }
            if (UIworldmapRT != null)
            {
                UIworldmapRT.alpha = 1;
            }
        }

        /// <summary>
        /// Turns off the camera and animation root of the active variant; the camera keeps its
        /// targetTexture.
        /// </summary>
        public void DisableWorldmapRT()
        {
            if (worldmapRT != null)
            {
                if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
                {
                    if (worldmapNormal.worldmapCamera != null)
                    {
                        worldmapNormal.worldmapCamera.gameObject.SetActive(false);
                        worldmapNormal.animationRoot.gameObject.SetActive(false);
                    }
                }
                else
                {

                    if (worldmapHeroic.worldmapCamera != null)
                    {
                        worldmapHeroic.worldmapCamera.gameObject.SetActive(false);
                        worldmapHeroic.animationRoot.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by ButtonLongID that returns the first match or null.
        /// </summary>
        private DungeonGroupButton FindDungeonGroupButton(long groupCode)
        {
            foreach (var loop in dungeonGroupButtons)
            {
                if (loop != null)
                    if (loop.ButtonLongID == groupCode)
                        return loop;
            }
            return null;
        }

        /// <summary>
        /// Entry from a second-season group button; ignored while a group is being entered or is
        /// open, during the epilogue, or when any popup is on top.
        /// </summary>
        public void OnClickDungeonGroupButton(DungeonGroupButtonS2 ui)
        {
            if (m_isEnterDungeonGroupS2) return;
            if (_gamePhaseManager.GamePhase == EGamePhase.Epilogue) return;
            var popup = PopupBase.GetTopDepthPopupBase();
            if (null != popup) return;
            
            _gamePhaseManager.ActiveMapCode = ui.mapCode;
            _gamePhaseManager.ActiveDungeonGroupCode = ui.dungeonGroupCode;
            OnClickDungeonGroupButton(ui.dungeonGroupCode);
        }

        /// <summary>
        /// Same guards without the popup check.
        /// </summary>
        public void OnClickDungeonGroupButton( long mapCode, long dungeonGroupCode)
        {
            if (m_isEnterDungeonGroupS2) return;
            if (_gamePhaseManager.GamePhase == EGamePhase.Epilogue) return;
            _gamePhaseManager.ActiveMapCode = mapCode;
            _gamePhaseManager.ActiveDungeonGroupCode = dungeonGroupCode;
            OnClickDungeonGroupButton(dungeonGroupCode);
        }

        /// <summary>
        /// The map code comes from the selected season-one button when there is one, otherwise map
        /// 99 for codes below 1000; any other code keeps the current map. After storing the group
        /// and its normal or heroic type, it restarts the enter coroutine for the active season
        /// through StaticCoroutine, ending a running copy first.
        /// </summary>
        public void OnClickDungeonGroupButton(long dungeonGroupCode)
        {
            if (_gamePhaseManager.GamePhase == EGamePhase.Epilogue) return;
            if (DungeonGroupButton.Current != null)
                _gamePhaseManager.ActiveMapCode = DungeonGroupButton.Current.MapCode;
            else if (dungeonGroupCode < 1000)
                _gamePhaseManager.ActiveMapCode = 99;
            _gamePhaseManager.ActiveDungeonGroupCode = dungeonGroupCode;

            if (CorgiStaticData.Instance.IsHeroicDungeonGroupCode(dungeonGroupCode) == true)
            {
                _gamePhaseManager.ActiveDungeonType = DungeonType.Heroic;
            }
            else
            {
                _gamePhaseManager.ActiveDungeonType = DungeonType.Normal;
            }

            if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season1)
            {
                StaticCoroutine.EndCoroutine("CoAnimateDungeonGroupEnter");
                StaticCoroutine.DoCoroutine(CoAnimateDungeonGroupEnter());
            }
            else if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season2)
            {
                StaticCoroutine.EndCoroutine("CoAnimateDungeonGroupEnterS2");
                StaticCoroutine.DoCoroutine(CoAnimateDungeonGroupEnterS2());
            }
        }

        /// <summary>
        /// Asks for confirmation; GoToS2Handler starts the switch only on Yes.
        /// </summary>
        public void OnClickGotoS2()
        {
            Debug.Log("OnClickGotoS2");
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (null != dialog)
            {
                string text = CorgiStaticStringData.Instance.GetLabelString("ConfirmGotoS2");

                dialog.ShowDialog(text , DialogType.YesNo, GoToS2Handler);
            }
        }

        /// <summary>
        /// Resets to the normal map and map id 0 before loading, so a confirmed switch opens Season
        /// 2 at its first map.
        /// </summary>
        protected void GoToS2Handler(DialogAnswerType dialogAnser)
        {
            
            if (dialogAnser == DialogAnswerType.Yes)
            {
                _gamePhaseManager.ActiveWorldmapType = WorldmapType.Normal;
                _gamePhaseManager.ActiveMapID = 0;
                StartCoroutine(OnCrtGotoS2(true));
            }
        }

        /// <summary>
        /// Keeps OnCrtGotoS2 from running twice at once; cleared at its end and in OnDisable.
        /// </summary>
        bool m_loadingS2 = false;
        /// <summary>
        /// Marks Season 2, optionally closes the door, disposes the season-one maps and unloads
        /// unused assets, loads the second-season variant, rebinds controller events, fills the
        /// buttons, and finally moves to ActiveMapID and opens the door. SetCurrentState runs
        /// before the load so CheckHeroDungeonOpen has refreshed the flag that picks the heroic
        /// variant.
        /// </summary>
        public IEnumerator OnCrtGotoS2(bool useDoor)
        {
            if (m_loadingS2 == true) yield break;
            m_loadingS2 = true;
            OptionManager.Instance.EnterSeason2 = true;
            _gamePhaseManager.ActiveSeasonType = SeasonType.Season2;

            if (useDoor == true )
            {
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();
                while (MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose == false)
                {
                    yield return 0;
                }
            }

            MonoSingleton<WorldmapBuilder>.instance.HideWorldmap(WorldmapType.Normal, true);
            MonoSingleton<WorldmapBuilder>.instance.HideWorldmap(WorldmapType.Heroic, true);

            MonoSingleton<WorldmapBuilder>.instance.DisposeWorldmap();
            yield return StartCoroutine(PreloadManager.instance.UnloadUnusedAssetsCoroutine());

            SetCurrentState();
            // Heroic loads only when second-season heroic is unlocked and the heroic type is
            // active; otherwise the normal variant loads.
            bool isHero = _isActiveHeroDungeonS2 && _gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic;
            if (isHero == true)
            {
                m_worldmapS2.LoadWorldmapHeroic(m_goWorldmapDragPannel);
                
            }
            else
            {
                m_worldmapS2.LoadWorldmapNormal(m_goWorldmapDragPannel);
                
            }
            while (m_worldmapS2.isLoading)
            {
                yield return 0;
            }

            GNBShield shield = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBShield) as GNBShield;
            if (null != shield)
            {
                if (isHero == true)
                {
                    shield.OnTransformHeroic();
                }
                else
                {
                    shield.OnTransformNormal();
                }
            }

            if (worldmapS2Controller != null)
            {
                // Each handler is cleared before it is added, so repeated loads never stack
                // duplicate subscriptions.
                worldmapS2Controller.eventDragSetMap = null;
                worldmapS2Controller.eventDragSetMap += OnActiveMapID;
                worldmapS2Controller.eventScrollStart = null;
                worldmapS2Controller.eventScrollStart += OnEventScrollStart;
                worldmapS2Controller.eventScrollEnd = null;
                worldmapS2Controller.eventScrollEnd += OnEventScrollEnd;
            }

            if( (bool)m_goWorldmapDragPannel )
            {
                // Spring strength 4 here; returning to Season 1 sets it back to 8.
                m_goWorldmapDragPannel.GetComponentInChildren<UICenterOnChild>().springStrength = 4.0f;
            }
            m_worldmapS2.ShowGameObjects(true);

            yield return 0;
            if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal)
            {
                SetNormalMapS2();
            }
            else if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic)
            {
                SetHeroMapS2();
            }

            // With no group active the render view is hidden; otherwise it stays for the group
            // that ProcessLoadWorldmap reopens.
            if (_gamePhaseManager.ActiveDungeonGroupCode <= 0 )
            {
                OnActiveRTS2(false);
            }

            EnableWorldmapUI(true);

            yield return 0;
            // ActiveMapID is 0 after GoToS2Handler, or the value OnActiveMapID last stored from a
            // drag.
            SetMapS2(_gamePhaseManager.ActiveMapID);
            if (useDoor == true)
            {
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();
            }

			// Guide listeners get the season and map type as strings once the map is ready.
			GuideManager.Instance.DispatchGuideEvent(GuideEventType.WorldmapOpenComplete, new string[] { _gamePhaseManager.ActiveSeasonType.ToString() , _gamePhaseManager.ActiveWorldmapType.ToString() });
			m_loadingS2 = false;
		}

        void OnEventScrollStart()
        {

        }

        void OnEventScrollEnd()
        {

        }

        public void OnClickGotoS1()
        {
            Debug.Log("OnClickGotoS1");
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (null != dialog)
            {
                var text = CorgiStaticStringData.Instance.GetLabelString("ConfirmGotoS1");

                dialog.ShowDialog(text, DialogType.YesNo, GoToS1Handler);
            }
        }

        protected void GoToS1Handler(DialogAnswerType dialogAnser)
        {

            if (dialogAnser == DialogAnswerType.Yes)
            {
                StartCoroutine(OnCrtGotoS1());
            }
        }

        /// <summary>
        /// Sets Season 1 and the normal map, closes the door, destroys every second-season overlay,
        /// disposes that map and unloads assets, scrolls to map 3 and hides second-season objects.
        /// The season-one normal map is loaded and filled only when it is not already loaded, and
        /// the door opens at the end.
        /// </summary>
        private IEnumerator OnCrtGotoS1()
        {
            _gamePhaseManager.ActiveSeasonType = SeasonType.Season1;
            _gamePhaseManager.ActiveWorldmapType = WorldmapType.Normal;
            MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();
            while (MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose == false)
            {
                yield return 0;
            }
            if (m_listDungeonGroupWorldmapUI != null )
            {
                foreach (var loop in m_listDungeonGroupWorldmapUI)
                {
                    UnityEngine.Object.DestroyObject(loop.gameObject);
                }
                m_listDungeonGroupWorldmapUI.Clear();
            }
                
            OnDisposeWorldmapS2();
            yield return StartCoroutine(PreloadManager.instance.UnloadUnusedAssetsCoroutine());

            //스크롤 위치를 맞추고
            yield return StartCoroutine(MoveExploreCompletePosition((int)3));

            m_worldmapS2.ShowGameObjects(false);

            if (!MonoSingleton<WorldmapBuilder>.instance.isLoadWorldmap(WorldmapType.Normal))
            {
                MonoSingleton<WorldmapBuilder>.instance.LoadWorldmapNormal();
                while (!MonoSingleton<WorldmapBuilder>.instance.isLoadedWorldmapNormal())
                {
                    yield return 0;
                }
                SetNormalMap();
            }

            if ((bool)m_goWorldmapDragPannel)
            {
                m_goWorldmapDragPannel.GetComponentInChildren<UICenterOnChild>().springStrength = 8.0f;
            }

            GNBShield shield = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GNBShield) as GNBShield;
            if (null != shield)
            {
                shield.OnTransformNormal();
            }

			GuideManager.Instance.DispatchGuideEvent(GuideEventType.WorldmapOpenComplete, new string[] { _gamePhaseManager.ActiveSeasonType.ToString() , _gamePhaseManager.ActiveWorldmapType.ToString() });
			MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();
        }
        

        /// <summary>
        /// With isNormalizedTime the time is a fraction of the clip: a 4 s clip with time 0.3
        /// starts at 1.2 s. It records the state as GamePhaseManager's last played state and
        /// returns the clip length, or 0 when the animation or state is missing.
        /// </summary>
        private float PlayWorldmapAnimation(Animation animation, string animStateName, WrapMode wrapMode, float speed, float time, bool isNormalizedTime)
        {
            if (animation != null)
            {
                var animState = animation[animStateName];
                if (animState != null)
                {
                    animState.wrapMode = wrapMode;
                    animState.speed = speed;
                    animState.time = isNormalizedTime ? animState.length * time : time;


                    animation.Play(animStateName);

                    _gamePhaseManager.LastPlayedDungeonAnimState = animStateName;

                    return animState.length;
                }
            }
            return 0.0f;
        }

        /// <summary>
        /// Returns the enter animation name from the active group's dungeon flag, or null when the
        /// builder is not ready or no flag has that code; callers then skip the animation.
        /// </summary>
        private string GetCurrentAnimationState()
        {
            string resultValue = null;
            if ((MonoSingleton<WorldmapBuilder>.instance != null) && (WorldmapBuilder.IsInit == true))
            {
                var flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(_gamePhaseManager.ActiveDungeonGroupCode);
                if (flag != null)
                {
                    resultValue = flag.enterAnimationName;
                }

            }
            

            return resultValue;
        }

        /// <summary>
        /// Positive speed plays WorldmapS2_EnterDungeon forward from 0; zero or negative speed
        /// starts at the end, so -1 plays it backwards for the exit. Sample applies the first frame
        /// at once.
        /// </summary>
        public void OnEnterDungeonAnimation(float speed)
        {
            if (null != m_WorldmapDungeonEnterUiAnimation)
            {
                var animState = m_WorldmapDungeonEnterUiAnimation["WorldmapS2_EnterDungeon"];
                if (null != animState)
                {
                    animState.time = speed > 0.0f ? 0.0f : animState.length;;
                    animState.speed = speed;
                    animState.wrapMode = WrapMode.Clamp;

                    m_WorldmapDungeonEnterUiAnimation.Play(animState.clip.name);
                    m_WorldmapDungeonEnterUiAnimation.Sample();
                }
            }
        }

        /// <summary>
        /// Toggles the second-season render texture and the panel that shows it together.
        /// </summary>
        private void OnActiveRTS2(bool active)
        {
            if (null != m_worldmapS2)
            {
                m_worldmapS2.ActiveRT(active);
            }
            if (null != m_worldmapS2)
            {
                m_panelwordmapS2RT.gameObject.SetActive(active);
            }

            
        }

        /// <summary>
        /// The flag it sets stays true until the exit coroutine ends, so no second group can be
        /// entered meanwhile. It blocks input, hides the group panels, shows the render view,
        /// starts the background tween and UI animation, and moves the camera to the group. After
        /// 0.35 s it opens the list and, when an explore has finished, the explore dialog; input
        /// returns 0.5 s later.
        /// </summary>
        private IEnumerator CoAnimateDungeonGroupEnterS2()
        {
            if (m_isEnterDungeonGroupS2) yield break;
            m_isEnterDungeonGroupS2 = true;

            isCameraMoving = true;
            UICamera.InputStopping = true;

            if ((bool)m_goDungeonGroupPanel)
            {
                m_goDungeonGroupPanel.SetActive(false);
            }

            if ((bool)m_goDungeonStaticGroupPanel)
            {
                m_goDungeonStaticGroupPanel.SetActive(false);
            }

            OnActiveRTS2(true);
            if ((bool)dugeonListPanelS2)
            {
                dugeonListPanelS2.TweenBG(_gamePhaseManager.ActiveDungeonGroupCode);
            }
            OnEnterDungeonAnimation(1.0f);
            EnterDungeonGroupS2(_gamePhaseManager.ActiveDungeonGroupCode);
            yield return new WaitForSeconds(0.35f);
            SetDungeonGroupS2(_gamePhaseManager.ActiveDungeonGroupCode);

            if (GamePhaseManager.Instance.HasExploreComplteS2(_gamePhaseManager.ActiveDungeonGroupCode))
            {
                OnClickExploreGroupButton();
            }
            yield return new WaitForSeconds(0.5f);

            isCameraMoving = false;
            UICamera.InputStopping = false;
        }

        /// <summary>
        /// Plays the group's enter clip from 30% at 1.2x speed and waits length / 1.2 - 1 s; a 6 s
        /// clip waits 4 s. Without a clip the list opens at once. Input returns after a further 0.3
        /// s.
        /// </summary>
        private IEnumerator CoAnimateDungeonGroupEnter()
        {
            string AnimStateName = GetCurrentAnimationState();

            if (!string.IsNullOrEmpty(AnimStateName) && CurWorldmapAnimation != null)
            {
                isCameraMoving = true;
                UICamera.InputStopping = true;

                EnableWorldmapUI(false);

                float animSpeed = 1.2f;
                float animLength = PlayWorldmapAnimation(CurWorldmapAnimation, AnimStateName, WrapMode.Clamp, animSpeed, (float)0.3f, true);
                yield return new WaitForSeconds(animLength / animSpeed - 1f);
            }

            SetDungeonGroup(_gamePhaseManager.ActiveDungeonGroupCode);
            yield return new WaitForSeconds(0.3f);

            isCameraMoving = false;
            UICamera.InputStopping = false;            
        }

        /// <summary>
        /// Pins the season-one scroller to the active map unless the list shows special dungeons,
        /// then restarts the active season's exit coroutine, ending a running copy first.
        /// </summary>
        public void OnDungeonListClose()
        {
            if (dungeonGroupPanel != null && !dugeonListPanel.IsOpenedSpecialDungeon)
            {
                dungeonGroupPanel.SetFixPosition(GamePhaseManager.Instance.ActiveMapCode);
            }

            if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season1)
            {
                StaticCoroutine.EndCoroutine("CoAnimateDungeonGroupExit");
                StaticCoroutine.DoCoroutine(CoAnimateDungeonGroupExit());
            }
            else if (_gamePhaseManager.ActiveSeasonType == SeasonType.Season2)
            {
                StaticCoroutine.EndCoroutine("CoAnimateDungeonGroupExitS2");
                StaticCoroutine.DoCoroutine(CoAnimateDungeonGroupExitS2());
            }
        }

        /// <summary>
        /// Cached state, so SetEnableDungeonGroup touches the buttons only when the value changes.
        /// </summary>
        bool m_isEnableDungeonGroup = true;
        void SetEnableDungeonGroup(bool isEnable)
        {
            if (m_isEnableDungeonGroup == isEnable) return;
            m_isEnableDungeonGroup = isEnable;
            foreach (var loop in m_listDungeonGroupButtonsS2)
            {
                loop.gameObject.SetActive(isEnable);
            }

        }


        /// <summary>
        /// True from the start of CoAnimateDungeonGroupEnterS2 until CoAnimateDungeonGroupExitS2
        /// ends; the click handlers and HeroicDungeonToggleS2 check it.
        /// </summary>
        bool m_isEnterDungeonGroupS2 = false;
        /// <summary>
        /// Runs only after a group was entered. It plays the UI animation backwards and returns the
        /// controller to the map view. After 0.5 s it hides the render view, resets the title and
        /// the group code, and restores input and panels. Portals are hidden, then re-evaluated
        /// 0.35 s later, and only then can a new group be entered.
        /// </summary>
        private IEnumerator CoAnimateDungeonGroupExitS2()
        {
            if (m_isEnterDungeonGroupS2 == false) yield break;


            isCameraMoving = true;
            UICamera.InputStopping = true;
            OnEnterDungeonAnimation(-1.0f);
            if( null != worldmapS2Controller) 
            {
                SetMapS2(_gamePhaseManager.ActiveMapID);
                worldmapS2Controller.ExitDungeonGroup();
            }

            yield return new WaitForSeconds(0.5f);
            OnActiveRTS2(false);
            OnUpdateTitle();
            _gamePhaseManager.ActiveDungeonGroupCode = -1;
            

            isCameraMoving = false;
            UICamera.InputStopping = false;

            if ((bool)m_goDungeonGroupPanel)
            {
                m_goDungeonGroupPanel.SetActive(true);
            }
            if ((bool)m_goDungeonStaticGroupPanel)
            {
                m_goDungeonStaticGroupPanel.SetActive(true);
            }

			if (m_S2Portal != null)
			{
				for(int i = 0; i < m_S2Portal.Length; i++)
				{
					var go = m_S2Portal[i];
					if (null != go)
					{
						go.SetActive(false);
					}
				}
			}


            yield return new WaitForSeconds(0.35f);
            CheckSeason2Open();
            m_isEnterDungeonGroupS2 = false;
        }

        /// <summary>
        /// Plays the enter clip backwards at double speed from 90% and waits length / 2; a 6 s clip
        /// waits 3 s. The map UI is re-enabled before the clip starts, so the buttons slide back
        /// while it plays.
        /// </summary>
        private IEnumerator CoAnimateDungeonGroupExit()
        {
            string AnimStateName = GetCurrentAnimationState();

            if (!string.IsNullOrEmpty(AnimStateName) && CurWorldmapAnimation != null)
            {
                isCameraMoving = true;
                UICamera.InputStopping = true;

                EnableWorldmapUI(true);
                float animSpeed = -2.0f;
                float animLength = PlayWorldmapAnimation(CurWorldmapAnimation, AnimStateName, WrapMode.Clamp, animSpeed, (float)0.9f, true);
                yield return new WaitForSeconds(animLength / Math.Abs(animSpeed));
            }
            OnUpdateTitle();

            ActiveWorldmapRT();

            _gamePhaseManager.ActiveDungeonGroupCode = -1;

            isCameraMoving = false;
            UICamera.InputStopping = false;
        }

        /// <summary>
        /// Enabling turns the scroller on, hides the cover and brings the bottom buttons back;
        /// disabling does the reverse.
        /// </summary>
        private void EnableWorldmapUI(bool isEnable)
        {
            if (CurWorldmapScroller != null)
            {
                CurWorldmapScroller.enabled = isEnable;
            }

            var cover = GamePhaseManager.Instance.GetWorldmapCover();
            if (cover != null) cover.ShowWorldmapCover(!isEnable);

            HideBottomDungeonButtons(!isEnable);
        }

        /// <summary>
        /// The cache and its time change only on success, which then opens the party popup. A
        /// failure shows an error and leaves both unchanged.
        /// </summary>
        public void OnGetPartnerList(CorgiRequest req)
		{
			if( req.IsOk )
			{
				FriendGetPartnerList res = req as FriendGetPartnerList;

				_partnerList = res.SuggestList;
				_lastGetPartnerTime = DateTime.Now;

				SetPartySelectPopup();
			}
			else
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				if (dialog != null) { dialog.ShowDialog(GameDataString.GetString("DialogErrorGetPartnerList"), DialogType.OKOnly, null); }
			}
		}

		/// <summary>
		/// Loads the player's heroes and the cached partners into the popup, then shows it with the
		/// map camera off.
		/// </summary>
		void SetPartySelectPopup()
        {

            NewPartySelectPopup partySelectDialog = GamePhaseManager.Instance.GetPartySelectDialog();
            if (partySelectDialog != null)
            {
                partySelectDialog.Active = true;
                partySelectDialog.LoadMyHeroList(Player.Instance.CharList);
                partySelectDialog.LoadFriendList(_partnerList);

                ShowPartySelectDialog(true);
            }
        }

        /// <summary>
        /// Builds the party from the popup, adds the friend-slot character and stores it as the
        /// last party. DungeonManager is told first; if it refuses, the cover is hidden and nothing
        /// is sent. Code 11 goes to OnTestDungeonEnter with no request, and any other code sends
        /// DungeonEnter, with the Friend or Suggest relation when a partner was chosen. Replies
        /// arrive in OnDungeonEnter.
        /// </summary>
        public void EnterDungeon()
        {
            NewPartySelectPopup partySelectDialog = GamePhaseManager.Instance.GetPartySelectDialog();
            if (partySelectDialog == null)
            {
                return;
            }

            var charIdList = partySelectDialog.GetPartyMemeberList();

            CharacterItem memberInFriendSlot = partySelectDialog.GetPartyMemberInFriendSlot();
            if( memberInFriendSlot != null )
            {
                charIdList.Add(memberInFriendSlot.Id);
            }

            GamePhaseManager.Instance.LastPlayedCharacterList = charIdList;

            Partner friend = partySelectDialog.GetPartyFriend();

            long dungeonCode = GamePhaseManager.Instance.ActiveDungeonCode;
            //친구선택 안했으면,,,,   
            if (friend == null)
            {
                FriendManager.Instance.SetSuggestFriend(null);

                if (!DungeonManager.Instance.EnterDungeon(dungeonCode, charIdList))
                {
                    DebugUtils.Assert(false);
                    ShowCover(false);
                    return;
                }

				if( IsTestDungeon(dungeonCode))
				{
					OnTestDungeonEnter(new CorgiRequest(OnTestDungeonEnter));
				}
				else
				{
					Singleton<CorgiClient>.Instance.Request(new DungeonEnter(dungeonCode, charIdList, OnDungeonEnter));
				}
            }
            //선택했으면...
            else
            {
                if (!DungeonManager.Instance.EnterDungeon(dungeonCode, charIdList, friend))
                {
                    DebugUtils.Assert(false);
                    ShowCover(false);
                    return;
                }

				if( IsTestDungeon(dungeonCode) )
				{
					OnTestDungeonEnter(new CorgiRequest(OnTestDungeonEnter));
				}
				else if (friend.isSuggest == false)
                {
                    Singleton<CorgiClient>.Instance.Request(new DungeonEnter(dungeonCode, charIdList, DungeonJoinRelation.Friend, friend, OnDungeonEnter));
                }
                else
                {
                    Singleton<CorgiClient>.Instance.Request(new DungeonEnter(dungeonCode, charIdList, DungeonJoinRelation.Suggest, friend, OnDungeonEnter));
                }
            }
        }

		/// <summary>
		/// Closes the network cover and passes the locally created request on to OnDungeonEnter.
		/// </summary>
		public void OnTestDungeonEnter(CorgiRequest req)
		{
			if (MonoSingleton<GlobalUI>.instance.uiNetworkGlobalCover != null)
			{
				MonoSingleton<GlobalUI>.instance.uiNetworkGlobalCover.Close();
			}

			OnDungeonEnter(req);
		}

        /// <summary>
        /// On success it releases character models, records the friend's id, hands the result JSON
        /// (null with no response) to DungeonManager, stops WorldmapBuilder's invokes in Season 1
        /// and switches to Combat. On failure it hides the cover and clears the friend state.
        /// </summary>
        public void OnDungeonEnter(CorgiRequest req)
        {
            if (req.IsOk)
            {
                CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
                if (characterModelSet != null)
                {
                    characterModelSet.Release();
                }

                Partner friend = FriendManager.Instance.WithPlayedSuggestFriend;
                FriendManager.Instance.DungeonEnterFriendId = (friend == null) ? null : friend.CharId;

                CharacterItem character = (friend == null) ? null : friend.Character; 

                JSONObject jsonResult = null;
                if( req.Response != null ) { jsonResult = req.Response["result"]; }

                DungeonManager.Instance.OnEnterDungeon(jsonResult, character);
                
          
                if (GamePhaseManager.Instance.ActiveSeasonType == SeasonType.Season1)
                {
                    MonoSingleton<WorldmapBuilder>.instance.CancelInvoke();	// 클리어 여부2 체크하지 않게 해야함!!!!
                }

                _gamePhaseManager.GamePhase = EGamePhase.Combat;
            }
            else
            {
                ShowCover(false);
                FriendManager.Instance.SetSuggestFriend(null);
                FriendManager.Instance.DungeonEnterFriendId = null;
            }
        }


        public void ShowCharacterInfoPopup(CharacterItem character)
        {
            CharacterInfoDialog characterInfoDialog = GamePhaseManager.Instance.GetCharacterInfoDialog();

            if (characterInfoDialog != null)
            {
                characterInfoDialog.SetCharacterInfo(character);
                characterInfoDialog.Open();
            }
        }

        /// <summary>
        /// Term groups are always looked up on map 1.
        /// </summary>
        public void OnClickTermDungeonGroupButton(long dungeonGroupCode)
        {
            _gamePhaseManager.ActiveMapCode = 1;
            _gamePhaseManager.ActiveDungeonGroupCode = dungeonGroupCode;
            _gamePhaseManager.ActiveDungeonType = DungeonType.Term;

            SetTermDungeonGroup(_gamePhaseManager.ActiveDungeonGroupCode);
        }

		/// <summary>
		/// Syncs the server time first; the callback then builds the special list without reading
		/// the reply.
		/// </summary>
		public void OnClickSpecialDungeonButton()
		{
			Singleton<CorgiClient>.Instance.Request(new SyncServerTimestampForSpecialDungeon(OnOpenSpecialDungeonCallback));
		}

        /// <summary>
        /// Opens the list when it has at least one group; with zero groups an info dialog is shown
        /// instead.
        /// </summary>
        private void OnOpenSpecialDungeonCallback(CorgiRequest req)
        {
            dugeonListPanel.worldSceneManager = this;
            var listCount = dugeonListPanel.SetSpecialDungeonGroupList();

            if (listCount > 0)
            {                
                dugeonListPanel.Open();
                    dugeonListPanel.dungeonGroupItem.rankTipObj.SetActive(false);
            }
            else
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null) { dialog.ShowDialog(GameDataString.GetString("DialogTextNoSpecialDungeon"), DialogType.OKOnly, null); }
            }
        }

        /// <summary>
        /// Requests partners again only when more than getPartnerTimeGap seconds have passed since
        /// the last success; the config value falls back to 50 when it is zero or negative. With a
        /// gap of 50 and 30 s elapsed the cache is reused. Either way the party popup opens, here
        /// or in OnGetPartnerList.
        /// </summary>
        public void OnClickDungeonButton(long dungeonCode)
        {
            GamePhaseManager.Instance.ActiveDungeonCode = dungeonCode;

			TimeSpan timeSpan = (DateTime.Now - _lastGetPartnerTime);

			int getPartnerTimeGap = CorgiStaticData.Instance.GetConfig("getPartnerTimeGap");
			if (getPartnerTimeGap <= 0)
			{ 
				getPartnerTimeGap = 50; 
			}

			if (timeSpan.TotalSeconds > getPartnerTimeGap)
			{
				Singleton<CorgiClient>.Instance.Request(new FriendGetPartnerList(OnGetPartnerList));
			}
			else
			{
				SetPartySelectPopup();
			}

			GuideManager.Instance.AddGuideCondition(Corgi.GuideConditionType.DungeonSelect, new string[] { dungeonCode.ToString() });
        }

        /// <summary>
        /// Opens the explore dialog for the active group.
        /// </summary>
        public void OnClickExploreGroupButton()
        {
            ExploreSelectDialog exploreSelectDialog = GamePhaseManager.Instance.GetExploreSelectDialog();

            if (exploreSelectDialog != null)
            {
                exploreSelectDialog.Open();
                exploreSelectDialog.SetDungeonGroupInfo(_gamePhaseManager.ActiveDungeonGroupCode);
            }
        }


        /// <summary>
        /// A running explore opens its info dialog; otherwise the party popup opens and
        /// ActiveDungeonCode is set to the group code.
        /// </summary>
        public void OnClickExploreS2Button(long exploreCode, long dungeonGroupCode)
        {
            if (GamePhaseManager.Instance.IsExploringS2(exploreCode) == true)
            {
                var exploreInfoDialog = GamePhaseManager.Instance.GetExploreInfoDialogS2();
                if (exploreInfoDialog == null)
                {
                    return;
                }

                exploreInfoDialog.Active = true;
                exploreInfoDialog.SetExploreInfoS2(exploreCode, dungeonGroupCode);
                exploreInfoDialog.Open();
            }
            else
            {

                var explorePartySelectPopup = GamePhaseManager.Instance.GetExplorePartySelectDialogS2();
                if (explorePartySelectPopup == null)
                {
                    return;
                }

                GamePhaseManager.Instance.ActiveDungeonCode = dungeonGroupCode;
                explorePartySelectPopup.SetExploreDungeonInfoS2(exploreCode, dungeonGroupCode);
                explorePartySelectPopup.LoadMyHeroList(Player.Instance.CharList);
                explorePartySelectPopup.Open();
            }
        }

        /// <summary>
        /// Acts only in Season 1. A running explore opens its info; otherwise the map camera is
        /// rebound before the explore party popup opens.
        /// </summary>
        public void OnClickExploreDungeonButton(long dungeonGroupCode)
        {
            if (GamePhaseManager.Instance.ActiveSeasonType == SeasonType.Season1)
            {
                if (GamePhaseManager.Instance.IsExploring(dungeonGroupCode) == true)
                {
                    var exploreInfoDialog = GamePhaseManager.Instance.GetExploreInfoDialog();
                    if (exploreInfoDialog == null)
                    {
                        return;
                    }

                    exploreInfoDialog.Active = true;
                    exploreInfoDialog.SetExploreInfo(dungeonGroupCode);
                    exploreInfoDialog.Open();
                }
                else
                {

                    var explorePartySelectPopup = GamePhaseManager.Instance.GetExplorePartySelectDialog();
                    if (explorePartySelectPopup == null)
                    {
                        return;
                    }

                    GamePhaseManager.Instance.ActiveDungeonCode = dungeonGroupCode;


                    ActiveWorldmapRT();

                    explorePartySelectPopup.Active = true;
                    explorePartySelectPopup.SetExploreDungeonInfo(dungeonGroupCode);
                    explorePartySelectPopup.LoadMyHeroList(Player.Instance.CharList);
                    explorePartySelectPopup.Open();
                }
            }
        }
        
        /// <summary>
        /// Opens the abyss dialog and titles the GNB; without the dialog only the log runs.
        /// </summary>
        public void OnClickAbyssStartPopupButton()
		{
			UIAbyssStartDialog abyssStartDialog = GamePhaseManager.Instance.GetAbyssStartDialog();

			if (abyssStartDialog != null)
			{
				abyssStartDialog.Open();

                GlobalNavigationManager gnb = GetGNB();
                if (gnb != null)
                {
                    gnb.Title = GameDataString.GetLabelString("labelString_Abyss");
                }
            }

            Debug.Log("OnClickAbyssStartPopupButton");
		}

        /// <summary>
        /// Closes the season-one list first, then opens the side-story dialog linked back to this
        /// manager.
        /// </summary>
        public void OnClickSubStoryButton()
        {
            UISubStoryDialog subStoryDialog = GamePhaseManager.Instance.GetSubStoryDialog();

            if (subStoryDialog != null)
            {
                if (dugeonListPanel != null) { dugeonListPanel.Close(); }

                subStoryDialog.worldSceneManager = this;

                subStoryDialog.Open();
                
                GlobalNavigationManager gnb = GetGNB();
                if (gnb != null)
                {
                    gnb.Title = GameDataString.GetLabelString("labelString_SubStory");
                }
            }
        }

        /// <summary>
        /// Opens the side-story party popup for the dungeon and marks the active type as SubStory,
        /// which SetCurrentState checks on return.
        /// </summary>
        public void OnClickSubStoryDungeonButton(SpecSubStoryDungeonInfo dungeonInfo)
        {
            UISubStoryPartyPopup subStoryPartyDialog = GamePhaseManager.Instance.GetSubStoryPartyDialog();

            if (subStoryPartyDialog != null)
            {
                subStoryPartyDialog.worldSceneManager = this;
                subStoryPartyDialog.Open();
                subStoryPartyDialog.Init(dungeonInfo);
                
                GlobalNavigationManager gnb = GetGNB();
                if (gnb != null)
                {
                    gnb.Title = GameDataString.GetLabelString("labelString_SubStory");
                }

                _gamePhaseManager.ActiveDungeonType = DungeonType.SubStory;
            }
        }
        /// <summary>
        /// Requests the friend raid list; the popup opens only when the request succeeds.
        /// </summary>
        public void OnClickRaidPopupButton()
        {
            Singleton<CorgiClient>.Instance.Request(new RaidGetList("friend", OnRaidGetListCallback));
        }

        private void OnRaidGetListCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
            {
                return;
            }

            var raidListPopup = GamePhaseManager.Instance.GetRaidListDialog();
            if (raidListPopup == null)
            {
                return;
            }

            raidListPopup.Active = true;

            raidListPopup.isGuildGuerilla = false;
            raidListPopup.Open();
        }

        /// <summary>
        /// The cover is hidden whatever the outcome; on success the raid's dungeon code is stored
        /// and the phase switches to Combat.
        /// </summary>
        public void OnOpenRaidCallback(CorgiRequest req)
        {
            ShowCover(false);

            if (req.IsOk)
            {
            PGSHelper.CheckPGS_JoinRaid();
				RaidOpen raidOpen = req as RaidOpen;
				if( raidOpen != null )
				{
					GamePhaseManager.Instance.ActiveDungeonCode = raidOpen.DungeonCode;
				}

				DungeonManager.Instance.OnOpenRaid(req.Response["result"]);
                _gamePhaseManager.GamePhase = EGamePhase.Combat;
            }
        }

        /// <summary>
        /// Unlike opening a raid, the cover is hidden here only on failure.
        /// </summary>
        public void OnJoinRaidCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                PGSHelper.CheckPGS_JoinRaid();
				RaidJoin raidJoin = req as RaidJoin;
				if (raidJoin != null)
				{
					GamePhaseManager.Instance.ActiveDungeonCode = raidJoin.DungeonCode;
				}

				DungeonManager.Instance.OnOpenRaid(req.Response["result"]);
                _gamePhaseManager.GamePhase = EGamePhase.Combat;
            }
            else
            {
                ShowCover(false);
            }
        }

        /// <summary>
        /// Tells DungeonManager the abyss party, then sends AbyssEnter with the player's current
        /// trying state; the reply goes to OnEnterAbyssCallback.
        /// </summary>
        public void EnterAbyss()
        {
            Debug.Log("EnterAbyss");

            AbyssPartySelectPopup abyssParatyDialog = GamePhaseManager.Instance.GetAbyssPartySelectDialog();

            if (abyssParatyDialog == null)
            {
                return;
            }

            var charIdList = abyssParatyDialog.GetPartyMemeberList();
            DungeonManager.Instance.EnterAbyss(charIdList);
            if (!Singleton<CorgiClient>.Instance.Request(new AbyssEnter(Player.Instance.AbyssInfo.isTrying, charIdList, OnEnterAbyssCallback)))
            {
                return;
            }
        }

        private void OnEnterAbyssCallback(CorgiRequest req)
        {
            Debug.Log("OnEnterAbyssCallback");
            if (req.IsOk)
            {
                JSONObject jsonRsult = null;
                if ( req.Response != null ) { jsonRsult = req.Response["result"]; }
                
                DungeonManager.Instance.OnEnterAbyss(jsonRsult);
                _gamePhaseManager.GamePhase = EGamePhase.Combat;
            }
            else
            {
                ShowCover(false);
            }
        }

        /// <summary>
        /// Works only when season-one heroic is unlocked. It closes the list, waits 1 s and flips
        /// between the normal and heroic maps, loading the heroic map when needed. SetHeroicMap and
        /// SetNormalMap keep retrying on later frames until their map is loaded.
        /// </summary>
        public IEnumerator HeroicDungeonToggle()
        {
            if (_isActiveHeroDungeon == false)
            {
                yield break;
            }
            dugeonListPanel.Close();

            yield return new WaitForSeconds(1.0f);

            if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal)
            {
                _gamePhaseManager.ActiveWorldmapType = WorldmapType.Heroic;

                if (!MonoSingleton<WorldmapBuilder>.instance.isLoadedWorldmapHeroic())
                {
                    MonoSingleton<WorldmapBuilder>.instance.LoadWorldmapHeroic();
                }
                worldmapNormal.SetActive(false);
                worldmapHeroic.SetActive(true);
                SetHeroicMap();
            }
            else if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic)
            {
                _gamePhaseManager.ActiveWorldmapType = WorldmapType.Normal;

                // A missing normal animation root makes the builder reactivate the normal map and
                // rebuild flags before the switch.
                if (worldmapNormal.animationRoot == null)
                {
                    MonoSingleton<WorldmapBuilder>.instance.SetActiveWorldmap(WorldmapType.Normal);
                    MonoSingleton<WorldmapBuilder>.instance.InitWorldmapDungeonFlagList();
                }
                worldmapHeroic.SetActive(false);
                worldmapNormal.SetActive(true);
                SetNormalMap();
            }
            OnUpdateTitle();
        }

        /// <summary>
        /// Unsubscribes the three controller events before disposing, so the old controller no
        /// longer calls back into this instance.
        /// </summary>
        private void OnDisposeWorldmapS2()
        {
            if (worldmapS2Controller != null)
            {
                worldmapS2Controller.eventDragSetMap -= OnActiveMapID;
                worldmapS2Controller.eventScrollStart -= OnEventScrollStart;
                worldmapS2Controller.eventScrollEnd -= OnEventScrollEnd;
            }


            if (null != m_worldmapS2)
            {
                m_worldmapS2.DisposeWorldmap();
            }
        }

        /// <summary>
        /// If a group is open, closes its list and waits until the exit coroutine clears
        /// m_isEnterDungeonGroupS2. It then disposes the current second-season map, loads the other
        /// variant, fills its buttons, waits for loading, unloads unused assets, rebinds events,
        /// moves to ActiveMapID and closes both lists.
        /// </summary>
        public IEnumerator HeroicDungeonToggleS2()
        {
            if (_isActiveHeroDungeonS2 == false)
            {
                yield break;
            }
            if (m_isEnterDungeonGroupS2 == true)
            {
                dugeonListPanelS2.Close();
                OnDungeonListClose();
                while (m_isEnterDungeonGroupS2 == true)
                {
                    yield return 0;
                }
            }

            if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal)
            {
                _gamePhaseManager.ActiveWorldmapType = WorldmapType.Heroic;

                OnDisposeWorldmapS2();
                m_worldmapS2.LoadWorldmapHeroic(m_goWorldmapDragPannel);
                SetHeroMapS2();
            }
            else if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Heroic)
            {
                _gamePhaseManager.ActiveWorldmapType = WorldmapType.Normal;

                OnDisposeWorldmapS2();
                m_worldmapS2.LoadWorldmapNormal(m_goWorldmapDragPannel);
                SetNormalMapS2();
            }

            while (m_worldmapS2.isLoading)
            {
                yield return 0;
            }
           
            // 구지 리소스들의 로딩 비동기를 열어둘 필요는 없다고 판단함! 어차피 보이지 않을 상태임
            yield return StartCoroutine(PreloadManager.instance.UnloadUnusedAssetsCoroutine());

            worldmapS2Controller.eventDragSetMap = null;
            worldmapS2Controller.eventDragSetMap += OnActiveMapID;
            worldmapS2Controller.eventScrollStart = null;
            worldmapS2Controller.eventScrollStart += OnEventScrollStart;
            worldmapS2Controller.eventScrollEnd = null;
            worldmapS2Controller.eventScrollEnd += OnEventScrollEnd;

            

            SetMapS2(_gamePhaseManager.ActiveMapID);

            dugeonListPanelS2.Close();

            TierDungeonGroupPanel ui = GamePhaseManager.Instance.GetTierDungeonGroupPanel();
            if (null != ui) ui.Close();
        }

        private void OnClearS2RT()
        {
        }

        /// <summary>
        /// Any map type other than Normal gets the heroic title.
        /// </summary>
        private void OnUpdateTitle()
        {
            GlobalNavigationManager gnb = GetGNB();
            if (gnb != null)
            {
                if (_gamePhaseManager.ActiveWorldmapType == WorldmapType.Normal)
                {

                    gnb.Title = GameDataString.GetString("WorldmapNormalTitle");
                }
                else
                {

                    gnb.Title = GameDataString.GetString("WorldmapHeroicTitle");
                }
            }
        }

        /// <summary>
        /// Enables the button to match IsOpenSpecialDungeon and, when open, runs the new-tag check;
        /// without a button it returns false.
        /// </summary>
        private bool CheckSpecialDungeonOpen()
        {
            if (SpecialDungeonButton == null)
            {
                return false;
            }
            var result = false;
            if (Player.Instance.IsOpenSpecialDungeon() == true)
            {
                result = true;

                NewTagIconManager.Instance.UserLoginCheckNewSpecialDungeonState();
            }


            UIButtonIDEx button02 = SpecialDungeonButton.GetComponent<UIButtonIDEx>();
            if (null != button02)
            {
                button02.IsEnabled = result;
            }
            

            return result;
        }

        /// <summary>
        /// Open when normal dungeon 10025 is cleared, any inventory item is a raid invite, or a
        /// raid is playing. When open it sends a background raid-list request whose callback
        /// updates the new-raid tag, so every call, including each read of IsActiveRaidButton, can
        /// issue a request.
        /// </summary>
        private bool CheckRaidOpen()
        {

            if (RaidButton == null)
            {
                return false;
            }
            var result = false;
            if (Player.Instance.IsClearNormalDungeon(10025) == true)
            {
                result = true;
            }

            var itemList = Player.Instance.InventoryItemList;



            foreach (var item in itemList)
            {
                if (item.ItemType == InventoryItemType.RAID_INVITE_ITEM)
                {
                    result = true;
                    break;
                }
            }


            if (RaidManager.Instance.FindPlayingRaid() != null)
            {
                result = true;

            }



            if (result == true)
            {
                Singleton<CorgiClient>.Instance.Request(new RaidGetList_Background("friend", OnCheckNewRaidList));
            }




            UIButtonIDEx button02 = RaidButton.GetComponent<UIButtonIDEx>();
            if (null != button02)
            {
                button02.IsEnabled = result;
            }

            return result;
        }

        private void OnCheckNewRaidList(CorgiRequest req)
        {
            NewTagIconManager.Instance.UserLoginCheckNewRaidState();

            return;
        }

        /// <summary>
        /// Each season's heroic map unlocks when its configured last normal dungeon is cleared;
        /// both flags are reset first, so they reflect only the current records.
        /// </summary>
        private void CheckHeroDungeonOpen()
        {
            int normalDungeon_S1_Code = CorgiStaticData.Instance.GetConfig("lastNormalDungeonCodeS1");
            int normalDungeon_S2_Code = CorgiStaticData.Instance.GetConfig("lastNormalDungeonCodeS2");

            _isActiveHeroDungeon = false;
            // S1의 마지막 던전
            if (Player.Instance.IsClearNormalDungeon(normalDungeon_S1_Code) == true)
            {
                _isActiveHeroDungeon = true;
            }
            
            _isActiveHeroDungeonS2 = false;
            // S2의 마지막 던전
            if (Player.Instance.IsClearNormalDungeon(normalDungeon_S2_Code) == true)
            {
                _isActiveHeroDungeonS2 = true;
            }
        }

        /// <summary>
        /// Portals show when the configured entry dungeon is cleared as normal or heroic.
        /// </summary>
        private void CheckSeason2Open()
        {
            int normalDungeonCode = CorgiStaticData.Instance.GetConfig("Season2EntryConditionDungeonCode");
            
            bool result = Player.Instance.IsClearNormalDungeon(normalDungeonCode) || Player.Instance.IsClearHeroicDungeon(normalDungeonCode);
            if (m_S2Portal != null)
            {
                for (int i = 0; i < m_S2Portal.Length; i++)
                {
                    var go = m_S2Portal[i];
                    if (null != go)
                    {
                        go.SetActive(result);
                    }
                }
            }
        }

        /// <summary>
        /// Hiding springs the special panel to x = 200 and the raid panel to x = -200, and showing
        /// springs both to 0 with strength 16. IsActiveSpecialDungeonButton and IsActiveRaidButton
        /// compare against that 0. Portals show only when not hiding and the entry dungeon is
        /// cleared.
        /// </summary>
        private void HideBottomDungeonButtons(bool isTrue)
        {
            if(SpecialDungeonButton != null)
            {
                var panel = SpecialDungeonButton.transform.parent.GetComponent<UIPanel>();
                if (isTrue)
                {
                    SpringPanel.Begin(panel.gameObject, new Vector3(200, 0, 0), 16);
                }
                else
                {
                    SpringPanel.Begin(panel.gameObject, new Vector3(0, 0, 0), 16);
                }
                
            }
            if(RaidButton != null)
            {
                var panel = RaidButton.transform.parent.GetComponent<UIPanel>();

                if (isTrue)
                {
                    SpringPanel.Begin(panel.gameObject, new Vector3(-200, 0, 0), 16);
                }
                else
                {
                    SpringPanel.Begin(panel.gameObject, new Vector3(0, 0, 0), 16);
                }
            }

			if (m_S2Portal != null)
			{

                int normalDungeonCode = CorgiStaticData.Instance.GetConfig("Season2EntryConditionDungeonCode");

                bool result = Player.Instance.IsClearNormalDungeon(normalDungeonCode) || Player.Instance.IsClearHeroicDungeon(normalDungeonCode);
                
                foreach (var loop in m_S2Portal)
				{
					if (null != loop)
					{
						if (isTrue==false && result == true)
						{
							loop.SetActive(true);
						}
						else
						{
							loop.SetActive(false);
						}
					}
				}
			}


        }

        /// <summary>
        /// The highest in-progress explore group wins when it is a normal group of maps 1–3;
        /// otherwise the map holding the next normal dungeon to play is used; if neither matches,
        /// the scroll stays. The inner break leaves only its own map, so when a code is on several
        /// maps the last one wins.
        /// </summary>
        private void CheckAndMoveWorldmapStartPosition()
        {
            List<long> exploreDungeonList = Player.Instance.GetProcessExploreDungeonGroupList();
            if (exploreDungeonList != null)
            {
                // Ascending sort makes the last element the highest code.
                exploreDungeonList.Sort();
                int moveToMap = -1;

                long lastDungeonCode = exploreDungeonList[exploreDungeonList.Count - 1];
                for (int i = 1; i <= 3; ++i)
                {
                    DungeonSpecMap dungeonSpecMap = CorgiStaticData.Instance.GetMap(i);
                    foreach (SpecDungeonGroupInfo dungeonGroup in dungeonSpecMap.dungeonGroup)
                    {
                        if (lastDungeonCode == dungeonGroup.Code)
                        {
                            moveToMap = i;
                            break;
                        }
                    }
                }

                if (moveToMap != -1)
                {
                    StartCoroutine("MoveExploreCompletePosition", moveToMap);
                    return;
                }
            }

            int nextPlayNormalLastDungeonCode = Player.Instance.GetNextPlayNormalLastDungeonCode();
            if (nextPlayNormalLastDungeonCode != -1)
            {
                int nextPlayNormalMapCode = -1;

                int nextPlayDungeonCode = nextPlayNormalLastDungeonCode;

                for (int i = 1; i <= 3; ++i)
                {
                    DungeonSpecMap dungeonSpecMap = CorgiStaticData.Instance.GetMap(i);
                    foreach (SpecDungeonGroupInfo dungeonGroup in dungeonSpecMap.dungeonGroup)
                    {
                        if (dungeonGroup.dungeonCodeList.Contains(nextPlayDungeonCode))
                        {
                            nextPlayNormalMapCode = i;
                            break;
                        }
                    }
                }

                if (nextPlayNormalMapCode != -1)
                {
                    StartCoroutine("MoveNextPlayDungeonPosition", nextPlayNormalMapCode);
                    return;
                }
            }



        }

        //가이드 퀘스트 버튼 팝 UI 더블클릭 이동 요소. 가이드가 제시하는 월드맵으로 바로 이동함. S1만.!!
        public void GotoWorldmap(long mapCode)
        {
            // Season-one scroll jump to the given map code.
            Debug.Log("GotoWorldmap : " + mapCode);

            StartCoroutine(MoveExploreCompletePosition((int)mapCode));
        }

        /// <summary>
        /// Springs the drag panel to x = -1440 × (mapCode - 1): map 1 at 0, map 2 at -1440, map 3
        /// at -2880. The coroutine ends after one frame while the spring keeps moving on its own.
        /// </summary>
        private IEnumerator MoveExploreCompletePosition(int mapCode)
        {
            var widget = UIWidgetRegister.GetWidget(UIWidgetType.WorldmapDragPanel);
            if (widget != null)
            {
                var scrollView = widget.GetComponent<UIScrollView>();
                SpringPanel.Begin(scrollView.gameObject, new Vector3(-1440 * (mapCode - 1), 0, 0), 16);
            }
            yield return 0;
        }

        /// <summary>
        /// Same scroll as MoveExploreCompletePosition, started by name from
        /// CheckAndMoveWorldmapStartPosition.
        /// </summary>
        private IEnumerator MoveNextPlayDungeonPosition(int mapCode)
        {
            var widget = UIWidgetRegister.GetWidget(UIWidgetType.WorldmapDragPanel);
            if (widget != null)
            {
                var scrollView = widget.GetComponent<UIScrollView>();
                SpringPanel.Begin(scrollView.gameObject, new Vector3(-1440 * (mapCode - 1), 0, 0), 16);
            }
            yield return 0;
        }

        public void ClickWideToggle()
        {
        }

        /// <summary>
        /// Turns a 1-based map code into the 0-based id SetMapS2 expects; code 2 gives id 1.
        /// </summary>
        public void GotoWorldmapS2(long mapCode)
        {
            SetMapS2((int)(mapCode) - 1);
        }

        /// <summary>
        /// Looks the group up as normal, then heroic; with no match it uses map 0 and group id 1.
        /// The group id is at least 1, and the controller enters the group before the map is set.
        /// </summary>
        public void EnterDungeonGroupS2(long DungeonGroupCode)
        {
            int mapId = 0;
            int dungeonId = 1;
            var groupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(DungeonGroupCode);
            if (groupInfo == null)
            {
                groupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(DungeonGroupCode);
            }
            if (groupInfo != null)
            {
                mapId = groupInfo.mapId;
                dungeonId = Mathf.Max(1, groupInfo.dungeonGroupId);
            }
            if (null != worldmapS2Controller)
            {
                worldmapS2Controller.EnterDungeonGroup(dungeonId);
            }
            SetMapS2(mapId);
        }

        /// <summary>
        /// Same lookup, but the map is set before the move, and nothing happens without a
        /// controller.
        /// </summary>
        public void MoveDungeonGroupS2(long DungeonGroupCode)
        {
            int mapId = 0;
            int dungeonId = 1;
            var groupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(DungeonGroupCode);
            if (groupInfo == null)
            {
                groupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(DungeonGroupCode);
            }
            if (groupInfo != null)
            {
                dungeonId = Mathf.Max(1, groupInfo.dungeonGroupId);
                mapId = groupInfo.mapId;
            }
            if (null != worldmapS2Controller)
            {
                SetMapS2(mapId);
                worldmapS2Controller.MoveDungeonGroup(dungeonId);
            }
        }

        /// <summary>
        /// Resets the controller and shows map mapId, springs the drag panel to page mapId + 1
        /// (mapId 2 gives x = -2880) and stores the id in GamePhaseManager.
        /// </summary>
        public void SetMapS2(int mapId)
        {
            if (null != worldmapS2Controller)
            {
                worldmapS2Controller.Reset();
                worldmapS2Controller.SetMap(mapId);
            }

            StartCoroutine(MoveExploreCompletePosition(mapId+1));

            OnActiveMapID(mapId);

        }

        /// <summary>
        /// Also subscribed to the controller's drag event, so dragging to another map updates
        /// ActiveMapID.
        /// </summary>
        private void OnActiveMapID( int mapId )
        {
            _gamePhaseManager.ActiveMapID = mapId;
        }

        /// <summary>
        /// Keeps a second epilogue from starting while one runs.
        /// </summary>
        bool m_ProcessEpiloguePlay = false;
        /// <summary>
        /// Blocks input, disables the map UI, plays the epilogue BGM and waits for the whole
        /// ProcessLoadWorldmap. It then raises the second-season render panel to depth 900 on the
        /// top UI layer, plays the controller's epilogue and waits for the unskippable popup to
        /// close. Afterwards it restores the panel, releases input, re-enables the UI and returns
        /// to WorldMap.
        /// </summary>
        private IEnumerator ProcessEpiloguePlay()
        {
            if (m_ProcessEpiloguePlay == true) yield break;
            m_ProcessEpiloguePlay = true;
            Debug.Log("start ProcessEpiloguePlay");

            UICamera.InputStopping = true;

            this.EnableWorldmapUI(false);
            SoundHelper.SetSceneBgmPlay(EGamePhase.Epilogue);
            yield return StartCoroutine(ProcessLoadWorldmap());

            OnActiveRTS2(true);
            // 100 is used only when the panel is missing, and then nothing is restored from it.
            int depth = 100;
            if(null != m_panelwordmapS2RT )
            {
                depth = m_panelwordmapS2RT.depth;
                m_panelwordmapS2RT.depth = 900;
                CorgiArtTools.SetLayer(m_panelwordmapS2RT.gameObject, CorgiLayer.TopUILayer , true);
            }

            if( null != worldmapS2Controller )
            {
                worldmapS2Controller.PlayEpilogue();
            }

            if (null != MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2 )
            {
                MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2.canSkip = false;
                MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2.Open();
                while (MonoSingleton<GlobalUI>.instance.uiEpiloguePopupS2.IsOpen)
                {
                    yield return 0;
                }
            }

            OnActiveRTS2(false);
            if (null != m_panelwordmapS2RT)
            {
                CorgiArtTools.SetLayer(m_panelwordmapS2RT.gameObject, CorgiLayer.UILayer, true);
                m_panelwordmapS2RT.depth = depth;
            }


            m_ProcessEpiloguePlay = false;
            UICamera.InputStopping = false;
            this.EnableWorldmapUI(true);
            GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
            yield return 0;
        }
    }
}
