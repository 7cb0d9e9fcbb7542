/*
 * Tracks which game phase is active, maps each phase to a Unity scene, and runs a per-frame state
 * machine that moves between scenes by way of a loading scene. Setting GamePhase first runs the
 * end-phase handlers. If the new phase uses the scene already loaded, the begin-phase handlers run
 * at once; otherwise nextSceneName is recorded, and Update walks through Run, Reset, Preload,
 * Load, Unload, Postload and Ready, running the begin-phase handlers at Ready. The class also
 * keeps enum-keyed registries of scene managers and UI widgets, PlayerPrefs-backed map and
 * worldmap settings, a composed Time.timeScale, explore queries over the player's characters, and
 * the teardown for restart and exit. Awake must run before Update, because Update indexes the
 * delegate table that Awake builds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public partial class GamePhaseManager : Singleton<GamePhaseManager>, ICorgiInit
    {
		/// <summary>
		/// Runs when the new phase is ready: straight from the GamePhase setter when the scene
		/// stays the same, or from UpdateSceneReady once a scene load has finished.
		/// </summary>
		public delegate void BeginPhaseHandler();
		/// <summary>
		/// Runs from the GamePhase setter before _gamePhase is overwritten, so handlers that read
		/// GamePhase still see the phase being left.
		/// </summary>
		public delegate void EndPhaseHandler();
		
		/// <summary>
		/// PlayerPrefs key behind ActiveMapID, so the value lasts across app sessions.
		/// </summary>
		private const string MAP_ID_FILE = "MAP_ID_FILE";
        /// <summary>
        /// PlayerPrefs key behind ActiveWorldmapType. The enum is stored as its int value.
        /// </summary>
        private const string WORLDMAP_TYPE_FILE = "WORLDMAP_TYPE_FILE";
        
        /// <summary>
        /// ActiveDungeonType reads and writes this same public field, so both routes see one value.
        /// Reset does not restore it.
        /// </summary>
        public DungeonType _activeDungeonType = DungeonType.Unknown;

        /// <summary>
        /// Read and written only through ExportLocked, which holds lockObject. No other state in
        /// this class is guarded by that lock.
        /// </summary>
        private bool _exportLocked;
        private object lockObject = new object();

        /// <summary>
        /// Field initializers run before this body, so _gamePhase is still Unknown here and
        /// GetSceneName gives "scene0_main". Because current and next names start out equal, the
        /// Run state sees no pending switch.
        /// </summary>
        public GamePhaseManager()
        {
            nextSceneName = GetSceneName();
            currentSceneName = nextSceneName;

            InitSceneManagerList();
            InitRegistableWidgetDict();
        }

        /// <summary>
        /// Explicit ICorgiInit member with an empty body. Disposing through that interface releases
        /// nothing held by this class.
        /// </summary>
        void ICorgiInit.Destroy() { }

        /// <summary>
        /// Seconds per frame derived from the target frame rate. For example, a targetFrameRate of
        /// 60 gives 1/60 ≈ 0.0167 s. Zero or a negative value, such as Unity's default of -1, falls
        /// back to 30 fps, which gives ≈ 0.0333 s.
        /// </summary>
        public static float FrameTime
        {
            get { return 0 < Application.targetFrameRate ? 1f / Application.targetFrameRate : 1f / 30f; }
        }

        /// <summary>
        /// The scene the state machine is heading for. It equals currentSceneName whenever no
        /// switch is pending.
        /// </summary>
        public string NextSceneName
        {
            get { return nextSceneName; }
        }

        /// <summary>
        /// Accesses take lockObject, so a read from another thread never overlaps a write made
        /// through this property.
        /// </summary>
        public bool ExportLocked
        {
            get { lock (lockObject) { return _exportLocked; } }
            set { lock (lockObject) { _exportLocked = value; } }
        }
		
		/// <summary>
		/// Reset writes this field directly, without going through the GamePhase setter, so no
		/// handlers run and no scene switch is queued.
		/// </summary>
		private EGamePhase _gamePhase = EGamePhase.Unknown;
		
		private WorldmapType _activeWorldmapType = WorldmapType.Unknown;
		
		/// <summary>
		/// Backing value for LastPlayedDungeonAnimState. Reset sets it to null.
		/// </summary>
		private string _lastPlayedDungeonAnimState;
		
		/// <summary>
		/// Backing value for IsSetStartingWorldmapPosition. Reset sets it back to false.
		/// </summary>
		private bool _setWorldmapStartingPosition = false;

        /// <summary>
        /// Plain flag with no side effects. Reset leaves it unchanged.
        /// </summary>
        private bool _isGuildRaid = false;
        public bool IsGuildRaid
        {
            get { return _isGuildRaid; }
            set { _isGuildRaid = value; }
        }

        //////////////////////////////////////////Event Handler list
        private BeginPhaseHandler OnBeginPhaseHandler;
        /// <summary>
        /// Multicast delegates built through the Set and Delete handler methods. They are null
        /// while no handler is attached, which is why every call site checks for null first.
        /// </summary>
        private EndPhaseHandler OnEndPhaseHandler;


        //////////////////////////////////

        public EGamePhase GamePhase
        {
            get { return _gamePhase; }

            // The order inside this setter matters: end handlers, then the new value, then the
            // scene lookup that depends on that value.
            set
            {
                // Assigning the phase that is already current does nothing: no handlers run and
                // the cameras are left alone.
                if (_gamePhase != value)
                {
                    if (null != OnEndPhaseHandler)
                        OnEndPhaseHandler();

                    _gamePhase = value;

                    // Long key input is switched back on at every phase change, whatever the phase
                    // before or after.
                    OptionManager.Instance.IsEnableLongKey = true;
                    // Character model cameras are switched off on every phase change, but only
                    // when a CharacterModelSet widget is currently registered.
                    CharacterModelSet characterModelSet = GetCharacterModelSet();
                    if (characterModelSet != null)
                        characterModelSet.EnableAllCamera(false);


                    // GetSceneName reads _gamePhase, so this call must stay after the assignment
                    // above to get the new phase's scene.
                    string sceneName = GetSceneName();
                    // A result of zero means the same scene. For example, MainMenu to WorldMap
                    // both give "scene0_main", so the begin handlers run now. WorldMap to Combat
                    // gives "scene3_combat", which differs, so the switch is deferred.
                    if (String.Compare(sceneName, currentSceneName) == 0)
                    {
                        if (null != OnBeginPhaseHandler)
                            OnBeginPhaseHandler();
                    }
                    else
                    {
                        // Only the target scene is recorded here. UpdateSceneRun notices the
                        // mismatch on a later frame and starts loading, and the begin handlers run
                        // later from UpdateSceneReady.
                        nextSceneName = sceneName;
                    }
                }
            }
        }

        /// <summary>
        /// Every read and write goes straight to PlayerPrefs. Nothing is cached on this object.
        /// </summary>
        public int ActiveMapID
        {
            get
            {
                int mapId = 0;

                // The first read with no stored key writes 0 and then returns it, so the key
                // exists from then on.
                if (!PlayerPrefs.HasKey(MAP_ID_FILE))
                {
                    PlayerPrefs.SetInt(MAP_ID_FILE, mapId);
                }

                mapId = PlayerPrefs.GetInt(MAP_ID_FILE);

                return mapId;
            }

            // Stored with PlayerPrefs.SetInt. As with any PlayerPrefs value, it reaches disk on
            // PlayerPrefs.Save or when the application quits.
            set
            {
                int mapId = value;
                PlayerPrefs.SetInt(MAP_ID_FILE, mapId);
            }
        }

									 
						 
        /// <summary>
        /// The stored int is cast to the enum without a range check. A stored Heroic value is
        /// downgraded to Normal, and written back, when the active season's last normal dungeon is
        /// not cleared. Reading this property can therefore change the saved value.
        /// </summary>
        public WorldmapType ActiveWorldmapType
        {
			get { 
			
                int state = 0;

                // A missing key is seeded with 0 before the read, so GetInt below always finds a
                // value.
                if (!PlayerPrefs.HasKey(WORLDMAP_TYPE_FILE))
				{
                    PlayerPrefs.SetInt(WORLDMAP_TYPE_FILE, state);
				}
				
				state = PlayerPrefs.GetInt(WORLDMAP_TYPE_FILE);

				WorldmapType type = (WorldmapType)state;						
			

				//★.도달하지 못한 지역에 대한 보정(서버 데이터==클라이언트 데이터가 되지 않아 체크 필요)
				if (type == WorldmapType.Heroic)
                {
                    // The season 1 config key is the default. Only Season2 switches to the season
                    // 2 key; any other season keeps the S1 code.
                    int lastNormalDungeonCodeS1 = CorgiStaticData.Instance.GetConfig("lastNormalDungeonCodeS1");
                    if (ActiveSeasonType == SeasonType.Season2)
                        lastNormalDungeonCodeS1 = CorgiStaticData.Instance.GetConfig("lastNormalDungeonCodeS2");

                    // Looks up progress by the configured dungeon code. The season check above
                    // decides which code is used.
                    var dungeonProcess = Player.Instance.GetNormalDungeonProcess(lastNormalDungeonCodeS1);
                    // Only the exact string "clear" counts as cleared. A missing process record
                    // also forces Normal.
                    if (dungeonProcess == null || dungeonProcess.clearState != "clear")
                    {
                        type = WorldmapType.Normal;
                        // The getter can only lower Heroic to Normal and never raises it. After
                        // this write, the saved value stays Normal until the setter stores Heroic
                        // again, even once the dungeon has been cleared.
                        PlayerPrefs.SetInt(WORLDMAP_TYPE_FILE, (int)type);
                    }
                }

                return type;						
					
			}
			
			// Stores the raw int value of the enum with no range or progress check. The downgrade
			// rule runs only in the getter.
			set {
				
				int state = (int)value;
				PlayerPrefs.SetInt(WORLDMAP_TYPE_FILE, state);	
			}
        }
										   
        //클라이언트에서 시즌 상태
        public SeasonType ActiveSeasonType
        {
            // The season is held by OptionManager. This property only passes the value through.
            get { return OptionManager.Instance.ActiveSeasonType; }
            set
            {
                // EnterSeason2 is set when Season2 is assigned and is never cleared here, so
                // switching back to another season leaves it true.
                if (value == SeasonType.Season2)
                    OptionManager.Instance.EnterSeason2 = true;

                OptionManager.Instance.ActiveSeasonType = value;
            }
        }

        /// <summary>
        /// Starts at 1. Reset does not restore it, so it keeps its last value through a restart of
        /// this manager.
        /// </summary>
        private long _activeMapCode = 1;
        public long ActiveMapCode
        {
            get { return _activeMapCode; }
            set { _activeMapCode = value; }
        }

        /// <summary>
        /// -1 means no dungeon group has been chosen. Reset puts it back to -1.
        /// </summary>
        private long _activeDungeonGroupCode = -1;
        public long ActiveDungeonGroupCode
        {
            get { return _activeDungeonGroupCode; }
            set { _activeDungeonGroupCode = value; }
        }

        public DungeonType ActiveDungeonType
        {
            get { return _activeDungeonType;  }
            set { _activeDungeonType = value; }
        }

        /// <summary>
        /// -1 means no dungeon has been chosen. Reset puts it back to -1.
        /// </summary>
        private long _activeDungeonCode = -1;
        public long ActiveDungeonCode
        {
            get { return _activeDungeonCode; }
            set { _activeDungeonCode = value; }
        }

        public DungeonType ExactDungeonTypeByCode
        {
            get
            {
                // Derived from _activeDungeonCode on every read. ActiveDungeonType, by contrast,
                // holds whatever was last assigned, so the two can disagree.
                var type = Corgi.GameLogic.CorgiLogicHelper.GetDungeonType(_activeDungeonCode);
                return type;
            }
        }
        
        /// <summary>
        /// Starts at 1, but Reset sets it to 0, so the tab chosen after a reset differs from the
        /// one chosen on first launch.
        /// </summary>
        private int _shopTabIndex = 1;
        public int ShopTabIndex
        {
            get { return _shopTabIndex; }
            set { _shopTabIndex = value; }
        }
		
        /// <summary>
        /// These invalidate flags all start true, so the first screen of each kind rebuilds. Reset
        /// sets them all back to true, and CheckInvalidateInventory can raise the inventory and
        /// character info flags.
        /// </summary>
        private bool _invalidateCharacterList = true;
        public bool InvalidateCharacterList
        {
            get { return _invalidateCharacterList; }
            set { _invalidateCharacterList = value; }
        }

        private bool _invalidateCharacterInfo = true;
        public bool InvalidateCharacterInfo
        {
            get { return _invalidateCharacterInfo; }
            set { _invalidateCharacterInfo = value; }
        }

        private bool _invalidateInventory = true;
        public bool InvalidateInventory
        {
            get { return _invalidateInventory; }
            set { _invalidateInventory = value; }
        }

        private bool _invalidateResource = true;
        public bool InvalidateResource
        {
            get { return _invalidateResource; }
            set { _invalidateResource = value; }
        }

        private bool _invalidateUserInfo = true;
        public bool InvalidateUserInfo
        {
            get { return _invalidateUserInfo; }
            set { _invalidateUserInfo = value; }
        }
						

        public string LastPlayedDungeonAnimState
        {
            get { return _lastPlayedDungeonAnimState; }
            set { _lastPlayedDungeonAnimState = value; }
        }


        /// <summary>
        /// Not cleared by Reset, so the last party survives a Reset call.
        /// </summary>
        private List<string> _lastPlayedPartyMembers = new List<string>();

        /// <summary>
        /// The getter hands out the stored list itself, so callers who edit it change this
        /// manager's state. The setter swaps the reference and accepts null.
        /// </summary>
        public List<string> LastPlayedCharacterList
        {
            get { return _lastPlayedPartyMembers; }
            set { _lastPlayedPartyMembers = value; }
        }


        /// <summary>
        /// Each of the three scale setters recomputes Time.timeScale through SetTimeScale. Reset,
        /// however, writes the backing fields directly, so Time.timeScale keeps its old value until
        /// one of these setters runs again.
        /// </summary>
        private float _baseTimeScale = 1.0f;
        public float BaseTimeScale
        {
            get { return _baseTimeScale; }
            set
            {
                _baseTimeScale = value;
                SetTimeScale();
            }
        }


        /// <summary>
        /// Multiplied with BaseTimeScale in every phase. See SetTimeScale for how the factors
        /// combine.
        /// </summary>
        private float _timeScale = 1.0f;
        public float TimeScale
        {
            get { return _timeScale; }
            set
            {
                _timeScale = value;
                SetTimeScale();
            }
        }


        /// <summary>
        /// This factor counts only while the phase is Combat. Changing GamePhase does not call
        /// SetTimeScale, so Time.timeScale keeps whatever a setter last computed until a setter
        /// runs again. Reset leaves this factor as it is.
        /// </summary>
        private float _combatTimeScale = 1.0f;
        public float CombatTimeScale
        {
            get { return _combatTimeScale; }

            set
            {
                _combatTimeScale = value;
                SetTimeScale();
            }
        }


        /// <summary>
        /// Reset sets this back to false.
        /// </summary>
        public bool IsSetStartingWorldmapPosition
        {
            get { return _setWorldmapStartingPosition; }
            set { _setWorldmapStartingPosition = value; }
        }

        /// <summary>
        /// Coroutine that must be driven by a coroutine runner. It swaps in "scene_blank" as a
        /// single-mode load so the old scene's objects go away, then unloads assets that are no
        /// longer referenced, then forces a garbage collection. Assets become unused only after the
        /// old scene is gone, so the unload has to come after the scene load.
        /// </summary>
        public IEnumerator CrtLoadBlankLevel()
        {
            Application.backgroundLoadingPriority = ThreadPriority.Normal;

            AsyncOperation asyncOpClear = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene_blank");

            // The null check lets the loop end straight away if LoadSceneAsync returned no
            // operation. Each yield of 0 waits one frame.
            while (null != asyncOpClear && false == asyncOpClear.isDone)
            {
                yield return 0;
            }

            yield return 0;

            // Unused assets are released only after the blank scene is fully active and one extra
            // frame has passed.
            AsyncOperation asyncOpUnload = Resources.UnloadUnusedAssets();

            while (null != asyncOpUnload && false == asyncOpUnload.isDone)
            {
                yield return 0;
            }

            yield return 0;

            System.GC.Collect();

            yield return 0;
        }

        /// <summary>
        /// While a collection is pending, further requests are ignored, delay included. For
        /// example, ReserveGCCollect(2) followed by ReserveGCCollect(0) gives a single collection
        /// after about two seconds.
        /// </summary>
        private bool _GCCollectReserved = false;
        public void ReserveGCCollect(float delay = 0)
        {
            if (true == _GCCollectReserved)
                return;

            _GCCollectReserved = true;

            // The coroutine is handed to StaticCoroutine, so it does not depend on this object
            // running coroutines itself.
            StaticCoroutine.DoCoroutine(CrtGCCollect(delay));
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so Time.timeScale stretches the delay. At a time scale
        /// of 0 it never finishes and _GCCollectReserved stays true, which blocks later requests.
        /// </summary>
        private IEnumerator CrtGCCollect(float delay)
        {
            if (0 < delay)
                yield return new WaitForSeconds(delay);
            else
                yield return 0;

            // A further frame always passes before the collection, even when no delay was given.
            yield return 0;

            System.GC.Collect();

            // The flag is cleared only after the collection, which opens the way for the next
            // request.
            _GCCollectReserved = false;
        }

        /// <summary>
        /// Countdown in seconds, decremented by Update. When it reaches zero, UI raycasts resume on
        /// their own.
        /// </summary>
        private float _rayCastHoldingTime = 0f;
        /// <summary>
        /// Passing true pauses UI camera raycasts for 0.3 s. Calling it again restarts the
        /// countdown at 0.3 s rather than adding to it. Passing false resumes at once. The
        /// countdown uses Time.deltaTime, so a slow time scale makes the hold last longer, and a
        /// time scale of 0 holds it until false is passed.
        /// </summary>
        public void HoldUICameraRayCast(bool enable)
        {
            if (enable)
            {
                _rayCastHoldingTime = 0.3f;
                UICamera.PuaseRayCast();
            }
            else
            {
                _rayCastHoldingTime = 0;
                UICamera.ResumeRayCast();
            }
        }

        /// <summary>
        /// Puts session state back to defaults without running any phase handlers. It does not
        /// touch sceneState, _activeMapCode, _activeDungeonType, the combat scale, IsGuildRaid, the
        /// last party list or the registered handlers.
        /// </summary>
        public void Reset()
        {
            _gamePhase = EGamePhase.Unknown;

            // Goes through the property setter, so Normal is also written to PlayerPrefs.
            ActiveWorldmapType = WorldmapType.Normal;
            _activeDungeonGroupCode = -1;
            _activeDungeonCode = -1;
            _invalidateCharacterList = true;
            _invalidateCharacterInfo = true;
            _invalidateInventory = true;
            _invalidateResource = true;
            _invalidateUserInfo = true;
            _shopTabIndex = 0;

            _lastPlayedDungeonAnimState = null;

            _setWorldmapStartingPosition = false;

            _baseTimeScale = 1.0f;
            _timeScale = 1.0f;

            // _gamePhase is Unknown by this point, so both names become "scene0_main" and the Run
            // state sees no pending switch.
            nextSceneName = GetSceneName();
            currentSceneName = nextSceneName;

            InitSceneManagerList();
            // Every widget registration is dropped, so widgets must register again before the
            // typed getters below return them.
            InitRegistableWidgetDict();
        }


        //////////////////////sceneManager

        private BetterList<SceneManager> sceneManagerList = new BetterList<SceneManager>();

        /// <summary>
        /// Stores the manager at the index given by the enum's int value. A null manager and an
        /// out-of-range type are both ignored without any signal. Registering the same type again
        /// replaces the earlier manager.
        /// </summary>
        public void RegisterSceneManager(SceneManagerType sceneManagerType, SceneManager sceneManager)
        {
            if (null == sceneManager)
                return;
            
            if (true == IsValidSceneManagerType(sceneManagerType))
                sceneManagerList[(int)sceneManagerType] = sceneManager;
        }

        public void UnregisterSceneManager(SceneManagerType sceneManagerType)
        {
            // Clears only that slot. The list keeps its size, so the type stays valid for a later
            // registration.
            if (true == IsValidSceneManagerType(sceneManagerType))
                sceneManagerList[(int)sceneManagerType] = null;
        }

        private bool IsValidSceneManagerType(SceneManagerType sceneManagerType)
        {
            // Valid only when the index lies from 0 to size - 1. For example, with a list size of
            // 4, a type whose value is 4 is rejected.
            return (0 <= (int)sceneManagerType && sceneManagerList.size > (int)sceneManagerType);
        }

        /// <summary>
        /// Holds one widget per UIWidgetType. A later registration of the same type replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<UIWidgetType, ICorgiRegistableWidget> registableWidgetDict = new Dictionary<UIWidgetType, ICorgiRegistableWidget>();

        private void InitRegistableWidgetDict()
        {
            registableWidgetDict.Clear();
        }

        /// <summary>
        /// The return value is true only when an existing entry was replaced, even by the same
        /// widget. It is false when a new entry was added or the widget was rejected. For example,
        /// registering a Dialog twice returns false the first time and true the second.
        /// </summary>
        public bool RegisterWidget(ICorgiRegistableWidget widget)
        {
            if (null == widget)
                return false;

            UIWidgetType widgetType = widget.CorgiWidgetType;

            // Widgets that report Undefined are never stored.
            if (UIWidgetType.Undefined == widgetType)
                return false;

            if (true == registableWidgetDict.ContainsKey(widgetType))
            {
                ICorgiRegistableWidget oldWidget = registableWidgetDict[widgetType];

                // An error is logged only when the replaced entry is a different, non-null widget
                // whose ToString does not give "null", as a destroyed UnityEngine.Object's does.
                // Stale widgets are therefore replaced without a log entry.
                if (oldWidget != widget && null != oldWidget && "null" != oldWidget.ToString())
                    Debug.LogError(CorgiString.Format("[{0}] <{1}> Widget will be overwrited to <{2}>", widgetType, oldWidget, widget));

                registableWidgetDict[widgetType] = widget;
                return true;
            }

            registableWidgetDict.Add(widgetType, widget);
            return false;
        }

        /// <summary>
        /// Removes the entry under the widget's type, whichever instance is stored there. Returns
        /// true when something was removed and false for null or an unknown type.
        /// </summary>
        public bool UnregisterWidget(ICorgiRegistableWidget widget)
        {
            if (null == widget)
                return false;

            UIWidgetType widgetType = widget.CorgiWidgetType;

            if (true == registableWidgetDict.ContainsKey(widgetType))
            {
                registableWidgetDict.Remove(widgetType);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when nothing is registered for the type. Every typed getter below relies on
        /// this.
        /// </summary>
        public ICorgiRegistableWidget GetRegisteredWidget(UIWidgetType widgetType)
        {
            if (true == registableWidgetDict.ContainsKey(widgetType))
                return registableWidgetDict[widgetType];

            return null;
        }

        /// <summary>
        /// DialogBase is tried before PopupBase. Returns false when the type is not registered or
        /// the widget is neither a DialogBase nor a PopupBase.
        /// </summary>
        public bool OpenWidget(UIWidgetType widgetType)
        {
            ICorgiRegistableWidget widget = GetRegisteredWidget(widgetType);

            if (null == widget)
                return false;

            DialogBase dialog = widget as DialogBase;

            if (null != dialog)
            {
                dialog.Open();
                return true;
            }

            PopupBase popup = widget as PopupBase;

            if (null != popup)
            {
                popup.Open();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lookup and order as OpenWidget, calling Close instead of Open.
        /// </summary>
        public bool CloseWidget(UIWidgetType widgetType)
        {
            ICorgiRegistableWidget widget = GetRegisteredWidget(widgetType);

            if (null == widget)
                return false;

            DialogBase dialog = widget as DialogBase;

            if (null != dialog)
            {
                dialog.Close();
                return true;
            }

            PopupBase popup = widget as PopupBase;

            if (null != popup)
            {
                popup.Close();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Combat maps to "scene3_combat" and every other listed phase to "scene0_main". A phase
        /// missing from this switch reaches the assert and returns null.
        /// </summary>
        private string GetSceneName()
        {
            switch (_gamePhase)
            {
                case EGamePhase.Unknown:
                case EGamePhase.MainMenu:
                case EGamePhase.WorldMap:
                case EGamePhase.Dungeon:
                case EGamePhase.ExactDungeon:
                case EGamePhase.DungeonIntro:
                case EGamePhase.MainCombat:
                case EGamePhase.Equipment:
                case EGamePhase.Character:
			      case EGamePhase.CharacterInfo:
                case EGamePhase.Prologue:
                case EGamePhase.Epilogue:
                case EGamePhase.Shop:
                    return "scene0_main";


                case EGamePhase.Combat:
                    return "scene3_combat";
            }

            DebugUtils.Assert(false);

            return null;
        }

        /// <summary>
        /// Has to list the same phases as GetSceneName, so that the scene name and the manager type
        /// agree for each phase.
        /// </summary>
        private SceneManagerType GetSceneManagerType()
        {
            switch (_gamePhase)
            {
                case EGamePhase.Unknown:
                case EGamePhase.MainMenu:
                case EGamePhase.WorldMap:
                case EGamePhase.Dungeon:
                case EGamePhase.ExactDungeon:
                case EGamePhase.DungeonIntro:
					 case EGamePhase.MainCombat:
                case EGamePhase.Equipment:
                case EGamePhase.Character:
                case EGamePhase.Prologue:
                case EGamePhase.Epilogue:
                case EGamePhase.Shop:
					case EGamePhase.CharacterInfo:

                    return SceneManagerType.Main;

                case EGamePhase.Combat:
                    return SceneManagerType.Combat;
            }

            DebugUtils.Assert(false);

            return SceneManagerType.None;
        }
		
        /// <summary>
        /// Signature for the per-state handlers called by Update.
        /// </summary>
        private delegate void UpdateDelegate();

        /// <summary>
        /// States in the order a scene switch goes through them. Count is not a state; it only
        /// sizes the handler table.
        /// </summary>
        enum SceneState
        {
            Reset,
            Preload,
            Load,
            Unload,
            Postload,
            Ready,
            Run,
            Count
        }
        /// <summary>
        /// Indexed by (int)sceneState. It is null until Awake fills it, so Update must not run
        /// before Awake.
        /// </summary>
        private UpdateDelegate[] updateDelegates;

        /// <summary>
        /// currentSceneName and nextSceneName drive switching: a difference seen in Run starts a
        /// load cycle, and Postload makes them equal again.
        /// </summary>
        private string currentSceneName;
        private string nextSceneName;
        private AsyncOperation resourceUnloadTask;
        private AsyncOperation sceneLoadTask;
        /// <summary>
        /// Defaults to Reset, the enum's zero value, until Awake sets it to Run.
        /// </summary>
        private SceneState sceneState;

        /// <summary>
        /// Builds the state handler table and starts in Run. Before Awake runs, Update would index
        /// a null array.
        /// </summary>
        public void Awake()
        {
            updateDelegates = new UpdateDelegate[(int)SceneState.Count];

            updateDelegates[(int)SceneState.Reset] = UpdateSceneReset;
            updateDelegates[(int)SceneState.Preload] = UpdateScenePreload;
            updateDelegates[(int)SceneState.Load] = UpdateSceneLoad;
            updateDelegates[(int)SceneState.Unload] = UpdateSceneUnload;
            updateDelegates[(int)SceneState.Postload] = UpdateScenePostload;
            updateDelegates[(int)SceneState.Ready] = UpdateSceneReady;
            updateDelegates[(int)SceneState.Run] = UpdateSceneRun;

            // Recomputes only the target scene. currentSceneName keeps its constructor value.
            nextSceneName = GetSceneName();
            sceneState = SceneState.Run;

            // Loads synchronously and reserves room for 10 entries in the party character resource
            // stack, when that stack exists.
            IResourcesStack charactersStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SLOTITEM_PARTYCHARACTER, ResourcePool.eLoadType.E_SYNC_LOAD);

            if (null != charactersStack)
                charactersStack.Reserve(10);
        }

        public void Start()
        {
        }

        /// <summary>
        /// Calls the handler for the current state once per frame, so every state transition takes
        /// at least one frame.
        /// </summary>
        public void Update()
        {
            if (null != updateDelegates[(int)sceneState])
                updateDelegates[(int)sceneState]();

            // Raycasts are resumed only when the countdown crosses zero from a positive value, and
            // the value is then pinned at 0 so the resume happens once.
            if (0f < _rayCastHoldingTime)
            {
                _rayCastHoldingTime -= Time.deltaTime;

                if (_rayCastHoldingTime <= 0)
                {
                    _rayCastHoldingTime = 0f;
                    UICamera.ResumeRayCast();
                }
            }
        }

        /// <summary>
        /// Returns false when no Dialog widget is registered, so callers can tell whether anything
        /// was shown. Answering Reconnect calls Restart.
        /// </summary>
        public bool ShowForcedReconnectDialog(string message)
        {
            Dialog dialogUI = GetDialogUI();

            if (null != dialogUI)
            {
                dialogUI.ShowDialog(message, DialogType.Reconnect, ReconnectHandler, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the dialog with no answer handler. Returns false when no Dialog widget is
        /// registered.
        /// </summary>
        public bool ShowOKOnlyDialog(string message)
        {
            Dialog dialogUI = GetDialogUI();

            if (null != dialogUI)
            {
                dialogUI.ShowDialog(message, DialogType.OKOnly, null, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any answer other than Reconnect is ignored.
        /// </summary>
        private void ReconnectHandler(DialogAnswerType dialogAnser)
        {
            if (DialogAnswerType.Reconnect == dialogAnser)
            {
                Restart();
            }
        }

        /// <summary>
        /// Waits frame after frame until the loading door reports closed, which UpdateSceneRun
        /// requested, and only then clears the registries and collects garbage.
        /// </summary>
        private void UpdateSceneReset()
        {
            if (!MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose)
                return;

            InitSceneManagerList();
            InitRegistableWidgetDict();

            // GC 수집이 지연되면서, 일부 곳에서 백그라운드 수집으로 인한 메모리 오류 발생?
            System.GC.Collect();


            sceneState = SceneState.Preload;
        }

        /// <summary>
        /// LoadScene with a single scene argument replaces every loaded scene. The switch takes
        /// effect on a later frame, which is why the Load state keeps polling for a loader.
        /// </summary>
        private void UpdateScenePreload()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("scene_loading_plain");
            sceneState = SceneState.Load;
        }

        /// <summary>
        /// Searches for a GameSceneLoader every frame until one exists, then starts it exactly once
        /// and moves on.
        /// </summary>
        private void UpdateSceneLoad()
        {
            GameSceneLoader loader = GameObject.FindObjectOfType<GameSceneLoader>();

            if (null != loader)
            {
                loader.StartLoad();
                sceneState = SceneState.Unload;
            }
        }

        /// <summary>
        /// Waits, frame by frame, for the loader to report that level loading is complete before
        /// moving on.
        /// </summary>
        private void UpdateSceneUnload()
        {
            GameSceneLoader loader = GameObject.FindObjectOfType<GameSceneLoader>();

            if (null != loader && loader.IsLevelLoadingComplete)
            {
                sceneState = SceneState.Postload;
            }
        }

        /// <summary>
        /// After this, current and next names match, so Run does not start another cycle for the
        /// same target.
        /// </summary>
        private void UpdateScenePostload()
        {
            currentSceneName = nextSceneName;
            sceneState = SceneState.Ready;
        }

        /// <summary>
        /// The state is set to Run before the handlers run. If a handler sets GamePhase to a phase
        /// with another scene, the Run state on the next frame picks up the new target.
        /// </summary>
        private void UpdateSceneReady()
        {
            sceneState = SceneState.Run;
            //트릭 - Ready상태를 추가하여 1프레임동안 대기함
            if (null != OnBeginPhaseHandler)
                OnBeginPhaseHandler();
        }

        /// <summary>
        /// The != operator compares the strings ordinally. A GamePhase change that records a
        /// different scene is noticed here on the next Update, and Reset then waits for the door to
        /// finish closing.
        /// </summary>
        private void UpdateSceneRun()
        {
            if (currentSceneName != nextSceneName)
            {
                //트릭 - 메시지 2번 받으면 다르다고 생각하여 초기화함
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();

                sceneState = SceneState.Reset;
            }
        }

        /// <summary>
        /// For example, with base 1, timeScale 2 and combat 1.5, the result is 3 during Combat and
        /// 2 in any other phase.
        /// </summary>
        private void SetTimeScale()
        {
            if (EGamePhase.Combat == _gamePhase)
                Time.timeScale = _baseTimeScale * _timeScale * _combatTimeScale;
            else
                Time.timeScale = _baseTimeScale * _timeScale;
        }

        /// <summary>
        /// Added with +=, so adding the same handler twice makes it run twice. The Delete methods
        /// remove one occurrence per call.
        /// </summary>
        public void SetBeginPhaseHandler(BeginPhaseHandler beginPhaseHandler)
        {
            this.OnBeginPhaseHandler += beginPhaseHandler;
        }

        public void DeleteBeginPhaseHandler(BeginPhaseHandler handler)
        {
            this.OnBeginPhaseHandler -= handler;
        }


        /// <summary>
        /// Same combining rule as SetBeginPhaseHandler, applied to the end-phase list.
        /// </summary>
        public void SetEndPhaseHandler(EndPhaseHandler endPhaseHandler)
        {
            this.OnEndPhaseHandler += endPhaseHandler;
        }

        public void DeleteEndPhaseHandler(EndPhaseHandler endPhaseHandler)
        {
            this.OnEndPhaseHandler -= endPhaseHandler;
        }

        /// <summary>
        /// This and the next two loaders go through the GamePhase setter, so handlers, camera
        /// changes and scene switching all apply.
        /// </summary>
        public void LoadMainMenuScene()
        {
            GamePhase = EGamePhase.MainMenu;
        }

        public void LoadCharacterScene()
        {
            GamePhase = EGamePhase.Character;
        }
        public void LoadDungeonScene()
        {
            GamePhase = EGamePhase.Dungeon;
        }

        // 0: menu, 1: character
        public static int GetSceneLevel(EGamePhase gamePhase) { return (int)gamePhase / 10; }
                

        //////////////////////////////////////////Get registered object list

        // 항시 열려있는 UI 류의 레퍼런스를 가져옴
        public GlobalNavigationManager GetGNB() { return GetRegisteredWidget(UIWidgetType.GNB) as GlobalNavigationManager; }

        // GlobalUI 류의 UI들은 씬 이동간 초기화되어, 참조한 로컬 변수에 null 발생하는 이슈가 있어 별도로 관리하는 함수
        public Dialog GetDialogUI() { return GetRegisteredWidget(UIWidgetType.Dialog) as Dialog; }

        /// <summary>
        /// Each getter in this block looks up its key and casts with as. It returns null when
        /// nothing is registered or when the stored widget is not of the named type.
        /// </summary>
        public CharacterInfoDialog GetCharacterInfoDialog() { return GetRegisteredWidget(UIWidgetType.CharacterInfo) as CharacterInfoDialog; }

        /// <summary>
        /// Same dialog type as GetCharacterInfoDialog, but stored under its own key, so both can be
        /// registered at the same time.
        /// </summary>
        public CharacterInfoDialog GetCharacterInfoDialogEffectLayer() { return GetRegisteredWidget(UIWidgetType.CharacterInfoEffectLayer) as CharacterInfoDialog; }

        public VIPDetailInfoDialog GetVipDetailInfoDialog() { return GetRegisteredWidget(UIWidgetType.VIpDetailInfoDialog) as VIPDetailInfoDialog; }

        public SkillBookDialog GetSkillbookDialog() { return GetRegisteredWidget(UIWidgetType.SkillBookDialog) as SkillBookDialog; }
        public SkillBookDialog GetSkillbookDialogGeneral() { return GetRegisteredWidget(UIWidgetType.SkillBookDialogGeneral) as SkillBookDialog; }

        public SkillScrollSelectDialog GetSkillScrollSelectDialog() { return GetRegisteredWidget(UIWidgetType.SkillScrollSelectDialog) as SkillScrollSelectDialog; }

        public SkillEnhanceDialog GetSkillEnhanceDialog() { return GetRegisteredWidget(UIWidgetType.SkillEnhanceDialog) as SkillEnhanceDialog; }

        public SkillCombineDialog GetSkillCombineDialog() { return GetRegisteredWidget(UIWidgetType.SkillCombineDialog) as SkillCombineDialog; }

        public CurrentMaterialPopup GetMaterialDialog() { return GetRegisteredWidget(UIWidgetType.MaterialPopup) as CurrentMaterialPopup; }
        public AchievementPopupManager GetAchievementDialog() { return GetRegisteredWidget(UIWidgetType.AchievementDialog) as AchievementPopupManager; }
        public AchievementRankListDialog GetAchievementRankListDialog() { return GetRegisteredWidget(UIWidgetType.AchievementRankListDialog) as AchievementRankListDialog; }
        public AchievementAccomplishDialog GetAchievementAccomplishDialog() { return GetRegisteredWidget(UIWidgetType.AchievementAccomplishDialog) as AchievementAccomplishDialog; }
        public FeatsAccomplishDialog GetFeatsAccomplishDialog() { return GetRegisteredWidget(UIWidgetType.FeatsAccomplishDialog) as FeatsAccomplishDialog; }

        public SkillGradeUpDialog GetSkillGradeUpDialog() { return GetRegisteredWidget(UIWidgetType.SkillGradeUpDialog) as SkillGradeUpDialog; }
        public SkillAwakeDialog GetSkillAwakeDialog() { return GetRegisteredWidget(UIWidgetType.SkillAwakeDialog) as SkillAwakeDialog; }

        public JewelFusionDialog GetJewelFusionDialog() { return GetRegisteredWidget(UIWidgetType.EquipJewelFusionDialog) as JewelFusionDialog; }

        public JewelFusionDialogS2 GetJewelFusionDialogS2() { return GetRegisteredWidget(UIWidgetType.EquipJewelFusionDialogS2) as JewelFusionDialogS2; }

        /// <summary>
        /// The key name and the returned type differ: the widget must report LuxuryCombinePopup as
        /// its type to be found here.
        /// </summary>
        public JewelCombineDialogS2 GetJewelCombineDialogS2() { return GetRegisteredWidget(UIWidgetType.LuxuryCombinePopup) as JewelCombineDialogS2; }

	      public SoulStoneEnhanceDialog GetSoulStoneEnhanceDialog() { return GetRegisteredWidget(UIWidgetType.SoulStoneEnhanceDialog) as SoulStoneEnhanceDialog; }
        public MileageAccomplishDialog GetMileageAccomplishDialog() { return GetRegisteredWidget(UIWidgetType.MileageAccomplishDialog) as MileageAccomplishDialog; }
        public SoulStoneFusionDialog GetSoulStoneFusionDialog() { return GetRegisteredWidget(UIWidgetType.SoulStoneFusionDialog) as SoulStoneFusionDialog; }

        public OptionDialog GetOptionDialog() { return GetRegisteredWidget(UIWidgetType.OptionDialog) as OptionDialog; }
        public SkillAlmanacDialog GetSkillAlmanacDialog() { return GetRegisteredWidget(UIWidgetType.SkillAlmanacDialog) as SkillAlmanacDialog; }
        public ShortTooltip GetShortTooltip() { return GetRegisteredWidget(UIWidgetType.ShortTooltip) as ShortTooltip; }

        public SocialPopupManager GetSocialDialog() { return GetRegisteredWidget(UIWidgetType.SocialDialog) as SocialPopupManager; }
        public ItemTooltipDialog GetItemTooltip() { return GetRegisteredWidget(UIWidgetType.ItemTooltip) as ItemTooltipDialog; }

        public NewPartySelectPopup GetPartySelectDialog() { return GetRegisteredWidget(UIWidgetType.PartySelectDialog) as NewPartySelectPopup; }
        /// <summary>
        /// Shares its type with GetPartySelectDialog but uses a separate key.
        /// </summary>
        public NewPartySelectPopup GetRaidPartySelectDialog() { return GetRegisteredWidget(UIWidgetType.RaidPartySelectDialog) as NewPartySelectPopup; }
        public ExplorePartySelectPopup GetExplorePartySelectDialog() { return GetRegisteredWidget(UIWidgetType.ExplorePartySelectDialog) as ExplorePartySelectPopup; }
        public ExplorePartySelectPopupS2 GetExplorePartySelectDialogS2() { return GetRegisteredWidget(UIWidgetType.ExplorePartySelectDialogS2) as ExplorePartySelectPopupS2; }
        public ExploreSelectDialog GetExploreSelectDialog() { return GetRegisteredWidget(UIWidgetType.ExploreSelectDialog) as ExploreSelectDialog; }
        public AbyssPartySelectPopup GetAbyssPartySelectDialog() { return GetRegisteredWidget(UIWidgetType.AbyssPartySelectDialog) as AbyssPartySelectPopup; }
        public UIAbyssRewardDialog GetAbyssRewardDialog() { return GetRegisteredWidget(UIWidgetType.AbyssRewardDialog) as UIAbyssRewardDialog; }
        public UIAbyssStartDialog GetAbyssStartDialog() { return GetRegisteredWidget(UIWidgetType.AbyssStartDialog) as UIAbyssStartDialog; }

        public UISubStoryDialog GetSubStoryDialog() { return GetRegisteredWidget(UIWidgetType.SubStoryDialog) as UISubStoryDialog; }
        public UISubStoryPartyPopup GetSubStoryPartyDialog() { return GetRegisteredWidget(UIWidgetType.SubStoryPartyDialog) as UISubStoryPartyPopup; }

        public ChargeStaminaDialog GetStaminaChargeDialog() { return GetRegisteredWidget(UIWidgetType.StaminaChargeDialog) as ChargeStaminaDialog; }

        public WorldmapCoverPanel GetWorldmapCover() { return GetRegisteredWidget(UIWidgetType.WorldmapCover) as WorldmapCoverPanel; }


        public RaidBossSummonPopup GetRaidBossSummonDialog() { return GetRegisteredWidget(UIWidgetType.RaidBossSummonDialog) as RaidBossSummonPopup; }
        public BossRaidGemChargeDialog GetBossRaidGemChargeDialog() { return GetRegisteredWidget(UIWidgetType.BossRaidGemChargeDialog) as BossRaidGemChargeDialog; }
        public BossRaidSummonDialog GetBossRaidSummonDialog() { return GetRegisteredWidget(UIWidgetType.BossRaidSummonDialog) as BossRaidSummonDialog; }
        public ExploreInfoPopup GetExploreInfoDialog() { return GetRegisteredWidget(UIWidgetType.ExploreInfoDialog) as ExploreInfoPopup; }
        public ExploreInfoPopupS2 GetExploreInfoDialogS2() { return GetRegisteredWidget(UIWidgetType.ExploreInfoDialogS2) as ExploreInfoPopupS2; }



        public RaidListPopup GetRaidListDialog() { return GetRegisteredWidget(UIWidgetType.RaidList) as RaidListPopup; }
        public GuildGuerillaRaidPopup GetGuildGuerillaRaidDialog() { return GetRegisteredWidget(UIWidgetType.GuildGuerillaRaidPopup) as GuildGuerillaRaidPopup; }
        public SkillLearnDialog GetSkillLearnDialog() { return GetRegisteredWidget(UIWidgetType.SkillLearnDialog) as SkillLearnDialog; }
        public SellResultDialog GetSellResultDialog() { return GetRegisteredWidget(UIWidgetType.SellResultDialog) as SellResultDialog; }
        public FuseResultDialog GetFuseResultDialog() { return GetRegisteredWidget(UIWidgetType.FuseResultDialog) as FuseResultDialog; }

        public EquipDialog GetEquipDialog() { return GetRegisteredWidget(UIWidgetType.EquipDialog) as EquipDialog; }

        public RelicDialog GetRelicDialog() { return GetRegisteredWidget(UIWidgetType.RelicDialog) as RelicDialog; }
        public RelicDialog GetRelicDialogGeneral() { return GetRegisteredWidget(UIWidgetType.RelicDialogGeneral) as RelicDialog; }

        public RelicEnhanceDialog GetRelicEnhanceDialog() { return GetRegisteredWidget(UIWidgetType.RelicEnhanceDialog) as RelicEnhanceDialog; }

        public InventoryHelpPopup GetInventoryHelpDialog() { return GetRegisteredWidget(UIWidgetType.InventoryHelpDialog) as InventoryHelpPopup; }
        public LoginPopup GetLoginPopup() { return GetRegisteredWidget(UIWidgetType.LoginPopup) as LoginPopup; }
      

        public EquipEnhanceDialog GetEquipEnhanceDialog() { return GetRegisteredWidget(UIWidgetType.EquipEnhanceDialog) as EquipEnhanceDialog; }
        public EquipEnhanceDialogS2 GetEquipEnhanceDialogS2() { return GetRegisteredWidget(UIWidgetType.EquipEnhanceDialogS2) as EquipEnhanceDialogS2; }
        public EquipSmeltDialogUI GetEquipSmeltDialog() { return GetRegisteredWidget(UIWidgetType.EquipSmeltDialog) as EquipSmeltDialogUI; }
        public EquipReSmeltDialog GetEquipReSmeltDialog() { return GetRegisteredWidget(UIWidgetType.EquipReSmeltDialog) as EquipReSmeltDialog; }

        public FriendInfoDialog GetFriendInfoDialog() { return GetRegisteredWidget(UIWidgetType.FriendInfoDialog) as FriendInfoDialog; }
        public SuggestFriendAddPopup GetSuggestFriendAddDialog() { return GetRegisteredWidget(UIWidgetType.SuggestFirendAddDialog) as SuggestFriendAddPopup; }
        public FriendHomeDialog GetFriendHomeDialog() { return GetRegisteredWidget(UIWidgetType.FriendHomeDialog) as FriendHomeDialog; }
        public CommentBoardDialog GetCommentBoardDialog() { return GetRegisteredWidget(UIWidgetType.CommentBoardDialog) as CommentBoardDialog; }

        public InventoryPopup GetInventoryPopup() { return GetRegisteredWidget(UIWidgetType.InventoryPopup) as InventoryPopup; }

        /// <summary>
        /// The GamePhase setter uses this to switch off model cameras on every phase change.
        /// </summary>
        public CharacterModelSet GetCharacterModelSet() { return GetRegisteredWidget(UIWidgetType.CharacterModelSet) as CharacterModelSet; }

        public GemShopDialog GetGemShopDialog() { return GetRegisteredWidget(UIWidgetType.GemShopDialog) as GemShopDialog; }

        public PrologueMessagePopup GetPrologueMessagePopup() { return GetRegisteredWidget(UIWidgetType.ProlgoueMessagePopup) as PrologueMessagePopup; }
        public TutorialPopupManager GetTutorialPopup() { return GetRegisteredWidget(UIWidgetType.TutorialPopup) as TutorialPopupManager; }
        public TutorialPopupManager GetInstantTutorialPopup() { return GetRegisteredWidget(UIWidgetType.InstantTutorialPopup) as TutorialPopupManager; }
        public TimeTableDialog GetTimeTablePopup() { return GetRegisteredWidget(UIWidgetType.GuerillaTimeTable) as TimeTableDialog; }
        public SendMailPopup GetSendMailPopup() { return GetRegisteredWidget(UIWidgetType.SendMailDialog) as SendMailPopup; }



        public GuildInfoDialog GetGuildInfoDialog() { return GetRegisteredWidget(UIWidgetType.GuildInfoPopup) as GuildInfoDialog; }

        public GuildMarkChangePopup GetGuildMarkDialog() { return GetRegisteredWidget(UIWidgetType.GuildMarkChangePopup) as GuildMarkChangePopup; }
        
        public GuildCreateDialog GetGuildCreateDialog() { return GetRegisteredWidget(UIWidgetType.GuildCreatePopup) as GuildCreateDialog; }
        public GuildMissionDialog GetGuildMissionDialog() { return GetRegisteredWidget(UIWidgetType.GuildMissionPopup) as GuildMissionDialog; }
        public GuildShopDialog GetGuildShopDialog() { return GetRegisteredWidget(UIWidgetType.GuildShopPopup) as GuildShopDialog; }

        public GuildRankDialog GetGuildRankDialog()		{	return GetRegisteredWidget( UIWidgetType.GuildRankPopup ) as GuildRankDialog;	}

        public GuildRaidDialog GetGuildRaidDialog() { return GetRegisteredWidget(UIWidgetType.GuildRaidPopup) as GuildRaidDialog; }
        public GuildRaidPartySelectPanel GetGuildRaidPartyDialog() { return GetRegisteredWidget(UIWidgetType.GuildRaidPartyPopup) as GuildRaidPartySelectPanel; }

        public GuildSettingDialog GetGuildSettingDialog() { return GetRegisteredWidget(UIWidgetType.GuildSettingPopup) as GuildSettingDialog; }

        public ChatingPopup GetChatingPopup() { return GetRegisteredWidget(UIWidgetType.ChatingPopup) as ChatingPopup; }
        public SkinShopPanel GetSkinShopDialog() { return GetRegisteredWidget(UIWidgetType.SkinShopDialog) as SkinShopPanel; }
        public UIStaminaUseDialog GetStaminaUseDialog() { return GetRegisteredWidget(UIWidgetType.StaminaUseDialog) as UIStaminaUseDialog; }

        public StatisticDialog GetStatisticDialog() { return GetRegisteredWidget(UIWidgetType.StatisticDialog) as StatisticDialog; }

        public TierDungeonGroupPanel GetTierDungeonGroupPanel() { return GetRegisteredWidget( UIWidgetType.TierDungeonGroupPanel ) as TierDungeonGroupPanel; }

        public DungeonListPanelS2 GetDungeonListPanelS2() { return GetRegisteredWidget(UIWidgetType.DungeonListS2) as DungeonListPanelS2; }

        public DropItemInfoDialog GetDropItemInfoDialog() { return GetRegisteredWidget( UIWidgetType.DropItemInfoDialog ) as DropItemInfoDialog; }


        /// <summary>
        /// Empty body: calls have no effect.
        /// </summary>
        public void ShowCover(bool visible)
        {
        }

        /// <summary>
        /// Forwards to GlobalUI when its instance exists and otherwise does nothing.
        /// </summary>
        public void ShowHiveNetworkCover(bool visible)
        {
            // 인게임에서 네트워크 오류로 처리하는 HIVE RESULT 면 커버 보여주도록합니다.
            if (null != MonoSingleton<GlobalUI>.instance)
                MonoSingleton<GlobalUI>.instance.ShowHiveNetworkCover(visible);
        }
        // 다른 팀에서 사용함
        // 기존 GlobalCover 레퍼런스를 Simple cover로 변경
        public SimpleCover GetCover() { return GetGlobalCover(); }
        /// <summary>
        /// Returns null when no GlobalUI instance exists.
        /// </summary>
        public GlobalCover GetGlobalCover() { return null != MonoSingleton<GlobalUI>.instance ? MonoSingleton<GlobalUI>.instance.uiGlobalCover : null; }

        /// <summary>
        /// Checks only the upper bound. The public overload below filters out None before calling
        /// this.
        /// </summary>
        private SceneManager GetSceneManager(SceneManagerType sceneManagerType)
        {
            if (sceneManagerList.size > (int)sceneManagerType)
                return sceneManagerList[(int)sceneManagerType];

            return null;
        }

        /// <summary>
        /// For the main scene, a registered UnifiedSceneManager (it registers as Unified) hands back
        /// its current sub-manager; without one, the Main manager is returned as is. Phases with no
        /// manager type return null.
        /// </summary>
        public SceneManager GetSceneManager()
        {
            SceneManager sceneMgr = null;

            // Phases missing from GetSceneManagerType give None and end with null here.
            SceneManagerType type = GetSceneManagerType();

            if (SceneManagerType.None == type)
                return null;

            sceneMgr = GetSceneManager(type);

            if (SceneManagerType.Main == type)
            {
                // The Unified manager takes precedence for the main scene, even when a Main
                // manager is also registered.
                UnifiedSceneManager unifiedSceneMgr = GetSceneManager(SceneManagerType.Unified) as UnifiedSceneManager;

                if (null != unifiedSceneMgr)
                    return unifiedSceneMgr.GetCurrentSceneManager();
            }

            return sceneMgr;
        }

        /// <summary>
        /// Returns null when the current manager is of another type.
        /// </summary>
        public T GetSceneManager<T>() where T : SceneManager { return GetSceneManager() as T; }

        /// <summary>
        /// An empty or null id returns at once and never calls the callback.
        /// </summary>
        public void RequestUserInfo(string userId, CorgiRequestCallback callback = null)
        {
            if (string.IsNullOrEmpty(userId))
                return;

            CorgiClient client = CorgiClient.Instance;
            // The caller's callback is combined after the internal one, so the dialog logic runs
            // first.
            CorgiRequestCallback requestCallback = OnRequestUserInfoCallback;
            if (null != callback)
                requestCallback += callback;

            client.Request(new Protocol.UserInfo(userId, requestCallback));
        }

        /// <summary>
        /// Only a successful UserInfo response leads to a dialog. Failures are not reported here.
        /// </summary>
        public void OnRequestUserInfoCallback(CorgiRequest req)
        {
            if (true == req.IsOk)
            {
                Protocol.UserInfo userInfoProtocol = req as Protocol.UserInfo;
                if (null != userInfoProtocol)
                    ShowUserInfo(userInfoProtocol.GetUserInfo());
            }
        }

        /// <summary>
        /// Returns true when any character explores the group. Otherwise it consults the worldmap
        /// flag, but only once WorldmapBuilder is initialized.
        /// </summary>
        public bool IsExploring(long dungeonGroupCode)
        {
            if (null == Player.Instance)
                return false;

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && dungeonGroupCode == charItem.ExploreDungeonGroupCode)
                    return true;
            }

            if (null != WorldmapBuilder.instance && WorldmapBuilder.IsInit)
            {
                WorldmapDungeonFlag dungeonFlag = WorldmapBuilder.instance.GetDungeonFlag(dungeonGroupCode);
                if (null != dungeonFlag && true == dungeonFlag.IsActiveExplore())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The character must be in the player's list by reference. The code is compared as its
        /// decimal string: 301 matches "301" but not "0301".
        /// </summary>
        public bool IsExploringS2(CharacterItem charItem, long exploreCode)
        {
            if (null == Player.Instance)
                return false;

            foreach (CharacterItem character in Player.Instance.CharList)
            {
                if (null != character && charItem == character)
                {
                    if (null != charItem && exploreCode.ToString() == charItem.ExploreDungeonGroupType)
                        return true;
                }                    
            }

            return false;
        }


        /// <summary>
        /// Returns true for a listed character whose ExploreId is not null. An empty string still
        /// counts as exploring.
        /// </summary>
        public bool IsExploringS2(CharacterItem charItem)
        {
            if (null == Player.Instance)
                return false;

            foreach (CharacterItem character in Player.Instance.CharList)
            {
                if (null != character && charItem == character)
                {
                    if ( null != charItem.ExploreId)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when any character's ExploreDungeonGroupType equals the code's decimal
        /// string.
        /// </summary>
        public bool IsExploringS2(long exploreCode)
        {
            if (null == Player.Instance)
                return false;

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && exploreCode.ToString() == charItem.ExploreDungeonGroupType)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Codes that fail to parse are skipped and duplicates are kept. For example, three
        /// characters in the group with "5", "5" and "x" give [5, 5].
        /// </summary>
        public List<long> GetListExploreCodeS2(long dungeonGroupCode)
        {
            List<long> exploreList = new List<long>();

            if (null == Player.Instance)
                return exploreList;

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && dungeonGroupCode == charItem.ExploreDungeonGroupCode)
                {
                    string exploreCodeText = charItem.ExploreDungeonGroupType;

                    long exploreCode = 0;
                    if (true == long.TryParse(exploreCodeText, out exploreCode))
                    {
                        exploreCode = long.Parse(exploreCodeText);
                        exploreList.Add(exploreCode);
                    }
                }
            }



            return exploreList;
        }


        /// <summary>
        /// Counts characters, not distinct explorations. Compare ExploringCountS2.
        /// </summary>
        public int ExploringCharacterCountS2(long dungeonGroupCode)
        {
            int count = 0;

            if (null == Player.Instance)
                return count;

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && dungeonGroupCode == charItem.ExploreDungeonGroupCode)
                {
                    count+=1;
                }
            }

            return count;

        }


        /// <summary>
        /// Counts distinct ExploreId values among the group's characters. For example, ids "a", "a"
        /// and "b" give 2. Null ids compare equal to each other, so they add at most one.
        /// </summary>
        public int ExploringCountS2(long dungeonGroupCode)
        {
            if (null == Player.Instance)
                return 0;

            List<string> exploreList = new List<string>();

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && dungeonGroupCode == charItem.ExploreDungeonGroupCode)
                {

                    bool check = true;
                    foreach (string taidCode in exploreList)
                    {
                        if( taidCode == charItem.ExploreId)
                        {
                            check = false;
                            break;
                        }
                    }
                    if(true == check)
                    {
                        exploreList.Add(charItem.ExploreId);
                    }

                }
            }

            return exploreList.Count;
        }

        /// <summary>
        /// Returns true as soon as one parsable explore of the group has an end timestamp strictly
        /// earlier than the local timestamp. An equal timestamp does not count as complete.
        /// </summary>
        public bool HasExploreComplteS2(long dungeonGroupCode)
        {
            if (null == Player.Instance)
                return false;

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (null != charItem && dungeonGroupCode == charItem.ExploreDungeonGroupCode)
                {
                    long exploreCode = 0;
                    if (true == long.TryParse(charItem.ExploreDungeonGroupType, out exploreCode))
                    {
                        exploreCode = long.Parse(charItem.ExploreDungeonGroupType);

                        long dueTimeStamp = Player.Instance.ExploreEndTimeStamp(exploreCode);
                        long localTimeStamp = CorgiTime.GetUtcNowMillisOffset();

                        if (localTimeStamp > dueTimeStamp)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The dialog is activated before Set, but opened only when Set accepts the user.
        /// </summary>
        private void ShowUserInfo(User user)
        {
            FriendHomeDialog friendHomeDialog = GetFriendHomeDialog();

            if (null != friendHomeDialog)
            {
                friendHomeDialog.Active = true;

                if (true == friendHomeDialog.Set(user))
                    friendHomeDialog.Open();
            }
        }

        /// <summary>
        /// Null change lists count as zero. The inventory flag is only ever raised here, but the
        /// character info flag is copied from it, so with a clean inventory and no changes a
        /// pending character info flag is cleared.
        /// </summary>
        public void CheckInvalidateInventory(ItemChanges itemChanges)
        {
            int changeCount = 0;
            changeCount += null == itemChanges.AddItems ? 0 : itemChanges.AddItems.Count;
            changeCount += null == itemChanges.DeleteItems ? 0 : itemChanges.DeleteItems.Count;
            changeCount += null == itemChanges.UpdateItems ? 0 : itemChanges.UpdateItems.Count;

            InvalidateInventory = InvalidateInventory || 0 < changeCount;
            InvalidateCharacterInfo = InvalidateInventory;
        }

        /// <summary>
        /// Returns true only when the navigation bar is registered and its check returns a non-null
        /// result.
        /// </summary>
        public bool CheckAndShowAccomplishAchievement()
        {
            GlobalNavigationManager gnb = GetGNB();

            if (null != gnb)
                return (null != gnb.CheckAccomplishAchievement(true)) ? true : false;

            return false;
        }

        public bool CheckAndShowAccomplishFeats()
        {
            GlobalNavigationManager gnb = GetGNB();

            if (null != gnb)
                return (null != gnb.CheckAccomplishFeat(true)) ? true : false;

            return false;
        }

        /// <summary>
        /// Does nothing when no GameSceneLoader is present in the loaded scenes.
        /// </summary>
        public void DestoryLoadingUI()
        {
            // 이벤트 처리 준비가 끝났으면, 로딩 UI를 Destory
            GameSceneLoader loader = GameObject.FindObjectOfType<GameSceneLoader>();
            if (null != loader)
                loader.RequestDestoryLoading();
        }

        /// <summary>
        /// Returns false whenever the network is unreachable, even when no Dialog widget exists to
        /// show the message. The button label is set after ShowDialog.
        /// </summary>
        public bool CheckNetworkConnection()
        {
            if (NetworkReachability.NotReachable == Application.internetReachability)
            {
                Dialog dialog = GetDialogUI();

                if (null != dialog)
                {
                    string notification = string.Empty;

                    // The message language follows the system language. Chinese is split further
                    // by GetDeviceLangForChinese, and every other language gets English.
                    if (SystemLanguage.Korean == Application.systemLanguage)
                    {
                        notification = GameDataString.TextNetworkConnectionErr_ko;
                    }
                    else if (SystemLanguage.Japanese == Application.systemLanguage)
                    {
                        notification = GameDataString.TextNetworkConnectionErr_ja;
                    }
                    else if (SystemLanguage.Chinese == Application.systemLanguage)
                    {

                        LangType lang = GetDeviceLangForChinese();
                        if (LangType.zh == lang)
                            notification = GameDataString.TextNetworkConnectionErr_zh;
                        else
                            notification = GameDataString.TextNetworkConnectionErr_tw;
                    }
                    else
                    {
                        notification = GameDataString.TextNetworkConnectionErr_en;
                    }

                    dialog.ShowDialog(notification, DialogType.OKOnly, OnOkCheckNetworkConnectionHandler, true);
                    dialog.Button00.Label = "OK";
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Defaults to zh. The checks are case-sensitive substring tests and the first match wins.
        /// For example, "zh-Hant-TW" gives tw, "zh-HK" gives tw, and "zh-hans" or "en-US" fall
        /// through to zh.
        /// </summary>
        public LangType GetDeviceLangForChinese()
        {

            LangType langType = LangType.zh;

            string deviceLanguage = CorgiUserInfo.Instance.deviceLang;

            if (false == string.IsNullOrEmpty(deviceLanguage))
            {

                Debug.Log("GetDeviceLanguage : " + deviceLanguage);                
                if (true == deviceLanguage.Contains("zh-Hans") || true == deviceLanguage.Contains("zh_CN"))
                {
                    Debug.Log("Select Lang : LangType.zh");
                    langType = LangType.zh;
                }
                else if (true == deviceLanguage.Contains("zh_Hant") 
                    || true == deviceLanguage.Contains("zh-Hant")
                    || true == deviceLanguage.Contains("zh_TW"))                
                {
                    Debug.Log("Select Lang : LangType.tw");
                    langType = LangType.tw;
                }

                else if (true == deviceLanguage.Contains("zh_HK")
                    || true == deviceLanguage.Contains("zh-HK")
                    || true == deviceLanguage.Contains("zh-TW"))
                {
                    Debug.Log("Select Lang : LangType.tw");
                    langType = LangType.tw;
                }

                else if(true == deviceLanguage.Contains("zh-CN") || true == deviceLanguage.Contains("zh-SG"))
                {
                    Debug.Log("Select Lang : LangType.zh");
                    langType = LangType.zh;
                }
            }

            return langType;
        }

        /// <summary>
        /// OK goes back to the launcher scene. Other answers leave the dialog's result unhandled.
        /// </summary>
        private void OnOkCheckNetworkConnectionHandler(DialogAnswerType answer)
        {
            if (DialogAnswerType.OK == answer)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("scene0_launcher");
            }
        }

        /// <summary>
        /// Picks the title and message by the same language rules as CheckNetworkConnection. Does
        /// nothing when no Dialog widget is registered.
        /// </summary>
        public void ShowAndroidPermissionErrDialog()
        {
            Dialog dialog = GetDialogUI();
            if (null != dialog)
            {
                string notification = string.Empty;
                string title = string.Empty;

                if (SystemLanguage.Korean == Application.systemLanguage)
                {
                    title = GameDataString.TextAndroidPermissionStorageTitle_ko;
                    notification = GameDataString.TextAndroidPermissionStorage_ko;
                }
                else if (SystemLanguage.Japanese == Application.systemLanguage)
                {
                    title = GameDataString.TextAndroidPermissionStorageTitle_ja;
                    notification = GameDataString.TextAndroidPermissionStorage_ja;
                }

                else if (SystemLanguage.Chinese == Application.systemLanguage)
                {
                    LangType lang = GetDeviceLangForChinese();
                    if (LangType.zh == lang)
                    {
                        title = GameDataString.TextAndroidPermissionStorageTitle_zh;
                        notification = GameDataString.TextAndroidPermissionStorage_zh;
                    }
                    else
                    {
                        title = GameDataString.TextAndroidPermissionStorageTitle_tw;
                        notification = GameDataString.TextAndroidPermissionStorage_tw;
                    }
                }
                else
                {
                    title = GameDataString.TextAndroidPermissionStorageTitle_en;
                    notification = GameDataString.TextAndroidPermissionStorage_en;
                }

                dialog.Title = title;
                dialog.ShowDialog(notification, DialogType.OKOnly, OnOkPermissionErrorHandler, true);
                dialog.Button00.Label = "OK";
            }
        }

        /// <summary>
        /// Quits whatever the answer is.
        /// </summary>
        private void OnOkPermissionErrorHandler(DialogAnswerType answer)
        {
            Application.Quit();
        }

        /// <summary>
        /// Always returns false, whatever the command.
        /// </summary>
        public bool GMCommandHandler(string command)
        {
            return false;
        }

        /// <summary>
        /// Empty body: calls have no effect.
        /// </summary>
        public void Export()
        {
        }

        //~강제로 리스타트처리.

        public void Restart()
        {
            // Saves first, while the managers that SaveGame uses still exist, then resets or
            // destroys the shared singletons, disposes pooled resources, resets this manager, and
            // finally loads the launcher scene.
            SaveGame();

            CorgiLVLHelper.Instance.Invalidate();

            // The player is destroyed only when it exists and has an Id.
            if (Player.Instance != null && Player.Instance.Id != null)
            {
                Player.Destory();
            }

            CorgiHiveHelper.Instance.Reset();
            TutorialManager.Instance.Reset();
            CorgiUserInfo.Instance.Reset();
		    FriendManager.Destory();
            UserDataManager.Destory();
            OptionManager.Destory();
            MemoryManager.Destory();
            ObjectManager.Destory();
            RaidManager.Destory();
            CameraManager.Destory();
            UIAtlasManager.Destory();
            NewTagIconManager.Destory();
            TutorialManager.Destory();
            GuideManager.Destory();
            StaticDataManager.Destory();
            CorgiStaticData.Destory();
            PurchaseHistoryManager.Destory();
            IosQuickAction.instance.Reset();
            GuildManager.Instance.Reset();
            CharacterModelLoadManager.Instance.Reset();
            UIAtlasManager.Instance.Reset();

            if (null != SoundManager.instance)
                SoundManager.instance.ReleaseAllSoundObjects();

            if (null != WorldmapBuilder.instance)                
                WorldmapBuilder.instance.ResetWorldmapAnimationState();         


            ResourcePool.instance.DisposeAll(false);

            // Runs after the other managers are torn down. It also writes Normal to the worldmap
            // PlayerPrefs key.
            Reset();
            GameObject dontDestroyInstance = GameObject.Find("_TitleLoader");
            if (null != dontDestroyInstance)
            {
                // SendMessage uses its default options here, so Unity logs an error if no
                // component on that object handles the message.
                dontDestroyInstance.SendMessage("OnDestroyDontDestroyInstance");
            }

            // Clears Unity's asset bundle cache before relaunch, so cached bundles must be fetched
            // again.
            Caching.CleanCache();

            UnityEngine.SceneManagement.SceneManager.LoadScene("scene0_launcher");
        }

        /// <summary>
        /// Same teardown as Restart, except that CorgiLVLHelper is not invalidated and pooled
        /// resources are not disposed. It ends by quitting instead of loading the launcher.
        /// </summary>
        public void DestroyAndExit()
        {
            SaveGame();

            if (Player.Instance != null && Player.Instance.Id != null)
            {
                Player.Destory();
            }

            CorgiHiveHelper.Instance.Reset();
            TutorialManager.Instance.Reset();
            CorgiUserInfo.Instance.Reset();
            FriendManager.Destory();
            UserDataManager.Destory();
            OptionManager.Destory();
            MemoryManager.Destory();
            ObjectManager.Destory();
            RaidManager.Destory();
            CameraManager.Destory();
            UIAtlasManager.Destory();
            NewTagIconManager.Destory();
            TutorialManager.Destory();
            GuideManager.Destory();
            StaticDataManager.Destory();
            CorgiStaticData.Destory();
            PurchaseHistoryManager.Destory();
            IosQuickAction.instance.Reset();
            GuildManager.Instance.Reset();
            CharacterModelLoadManager.Instance.Reset();
            UIAtlasManager.Instance.Reset();

            if (null != SoundManager.instance)
                SoundManager.instance.ReleaseAllSoundObjects();

            if (null != WorldmapBuilder.instance)
                WorldmapBuilder.instance.ResetWorldmapAnimationState();

            Reset();

            GameObject dontDestroyInstance = GameObject.Find("_TitleLoader");
            if (null != dontDestroyInstance)
            {
                dontDestroyInstance.SendMessage("OnDestroyDontDestroyInstance");
            }

            Caching.CleanCache();

            // Application.Quit has no effect in the Unity editor.
            Application.Quit();
        }

        /// <summary>
        /// Saves only after user data has loaded, so nothing is written from an uninitialized
        /// state. The saves run in a fixed order: combat data, then options, then new tag icons.
        /// </summary>
        public void SaveGame()
        {
            if (true == UserDataManager.Instance.IsUserDataLoaded)
            {
                UserDataManager.Instance.SaveCombat();
                Debug.Log("UserDataManager.Instance.SaveCombat()");

                OptionManager.Instance.Save();
                Debug.Log("OptionManager.Instance.Save()");

                NewTagIconManager.Instance.Save();
                Debug.Log("NewTagIconManager.Instance.Save()");
            }
        }
    }

}
