/*
 * Tracks which guides a player has completed and decides, when the game reports an event, whether
 * a guide command should run. Load builds a map from scene type to guide event to the commands
 * bound to that event. LoadGuideInfo seeds GuideConfigBook with every spec code marked not done,
 * and ParseUserData and GetUserData move the done flags to and from saved JSON. DispatchGuideEvent
 * looks up the commands for the current scene, falling back to the All scene outside Adventure.
 * HaveExecutableGuideCommand then queues at most one playable command, and Execute dequeues it and
 * starts its instant tutorial. GuideConditionSet separately holds at most one registered condition
 * per condition type.
 */
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    using System.Collections.Generic;
    using Debug = UnityEngine.Debug;

    public class GuideManager : Singleton<GuideManager>, IUserDataHandler
    {
        /// <summary>
        /// Holds one guide's code, whether it may replay after completion, and its completion flag;
        /// only Done can change after construction.
        /// </summary>
        public class GuideConfig
        {
            private long _code;
            private bool _repeat;
            private bool _done;

            public GuideConfig(long code, bool repeat, bool done)
            {
                _code = code;
                _repeat = repeat;
                _done = done;
            }

            public long Code
            {
                get { return _code; }
            }

            public bool Repeat
            {
                get { return _repeat; }
            }

            public bool Done
            {
                get { return _done; }
                set { _done = value; }
            }
        }

        /// <summary>
        /// Stores guide configs in a list that is searched linearly, so each lookup is O(n) in the
        /// number of guides; codes stay unique because Add ignores a code already present.
        /// </summary>
        public class GuideConfigBook
        {
            private List<GuideConfig> guideConfigList = new List<GuideConfig>();

            public GuideConfigBook()
            {
            }

            public bool IsExist(long code)
            {
                return guideConfigList.Exists(x => x.Code == code);
            }

            public GuideConfig Find(long code)
            {
                return guideConfigList.Find(x => x.Code == code);
            }

            /// <summary>
            /// A duplicate code leaves the first entry untouched, including its repeat and done
            /// values.
            /// </summary>
            public void Add(long code, bool repeat, bool done)
            {
                if (IsExist(code) == false)
                {
                    var guideConfig = new GuideConfig(code, repeat, done);
                    guideConfigList.Add(guideConfig);
                }
            }

            /// <summary>
            /// An unknown code is ignored rather than added.
            /// </summary>
            public void SetDone(long code, bool done)
            {
                var guideConfig = Find(code);
                if (guideConfig != null)
                {
                    guideConfig.Done = done;
                }
            }

            /// <summary>
            /// Returns false for a code never added, so an unknown guide counts as not done.
            /// </summary>
            public bool IsDone(long code)
            {
                var guideConfig = Find(code);
                return guideConfig != null && guideConfig.Done;
            }

            /// <summary>
            /// Follows the same rule as IsDone: an unknown code cannot repeat.
            /// </summary>
            public bool CanRepeat(long code)
            {
                var guideConfig = Find(code);
                return guideConfig != null && guideConfig.Repeat;
            }

            public void Clear()
            {
                guideConfigList.Clear();
            }

            /// <summary>
            /// Merges saved guide state into the book and returns false only for a null or
            /// non-array root; bad individual entries are skipped and the call still returns true.
            /// </summary>
            public bool Parse(JSONObject data)
            {
                if (data == null)
                {
                    return false;
                }

                if (data.type != JSONObject.Type.ARRAY)
                {
                    return false;
                }

                foreach (var config in data.list)
                {
                    if (config == null)
                    {
                        continue;
                    }

                    // A missing "code" field becomes -1, which the next check treats as a skip
                    // marker, so an entry whose code really is -1 is dropped too.
                    long code = !CorgiJson.IsValid(config, "code") ? -1 : CorgiJson.ParseLong(config, "code");
                    if (code == -1)
                    {
                        continue;
                    }

                    bool repeat = CorgiJson.ParseBool(config, "repeat");
                    bool done = CorgiJson.ParseBool(config, "done");

                    // For a code already known, for example one seeded from the static sheet, only
                    // the saved done flag is applied and the existing repeat value is kept;
                    // unknown saved codes are added with their saved repeat value.
                    if (IsExist(code))
                    {
                        SetDone(code, done);
                    }
                    else
                    {
                        Add(code, repeat, done);
                    }
                }

                return true;
            }

            /// <summary>
            /// Writes one object per config, with the same code, repeat and done keys that Parse
            /// reads, appended in list order.
            /// </summary>
            public JSONObject ConvertToJson()
            {
                var result = new JSONObject();

                foreach (var config in guideConfigList)
                {
                    if (config == null)
                    {
                        continue;
                    }

                    var jsonConfig = new JSONObject();

                    jsonConfig.AddField("code", config.Code);
                    jsonConfig.AddField("repeat", config.Repeat);
                    jsonConfig.AddField("done", config.Done);

                    result.Add(jsonConfig);
                }

                return result;
            }
        }

        /// <summary>
        /// Holds the active guide conditions; Register and Unregister keep at most one condition
        /// per GuideConditionType.
        /// </summary>
        public class GuideConditionSet
        {
            private List<IGuideCondition> guideConditionList = new List<IGuideCondition>();

            public GuideConditionSet()
            {
            }

            public bool IsExist(GuideConditionType conditionType)
            {
                return guideConditionList.Exists(x => x.GuideConditionType == conditionType);
            }

            public IGuideCondition Find(GuideConditionType conditionType)
            {
                return guideConditionList.Find(x => x.GuideConditionType == conditionType);
            }

            /// <summary>
            /// A null condition is ignored. When a condition of the same type exists, the new one
            /// replaces it only if its CanReplace accepts the existing one; otherwise the set is
            /// unchanged and the caller's new object stays unregistered.
            /// </summary>
            public void Register(IGuideCondition guideCondition)
            {
                if (guideCondition == null)
                {
                    return;
                }

                var targetGuideCondition = Find(guideCondition.GuideConditionType);
                if (targetGuideCondition == null)
                {
                    guideConditionList.Add(guideCondition);
                }
                else if (guideCondition.CanReplace(targetGuideCondition))
                {
                    // Removing by type before adding keeps the one-per-type rule even if several
                    // conditions of that type were present.
                    Unregister(guideCondition.GuideConditionType);
                    guideConditionList.Add(guideCondition);
                }
            }

            public void Unregister(GuideConditionType conditionType)
            {
                guideConditionList.RemoveAll(x => x.GuideConditionType == conditionType);
            }

            public void Clear()
            {
                guideConditionList.Clear();
            }
        }

        private const string CONFIG_FILE_NAME = "guideConfig.json";

        private GuideConfigBook _guideConfigBook = new GuideConfigBook();
        private GuideConditionSet _guideConditionSet = new GuideConditionSet();
        /// <summary>
        /// Maps scene type to guide event to the commands bound to that event; the inner
        /// dictionaries use GuideEventEqualityComparer, so an event built at dispatch time is
        /// matched through that comparer rather than by reference.
        /// </summary>
        private Dictionary<GuideSceneType, Dictionary<IGuideEvent, List<GuideCommand>>> _guideMap =
            new Dictionary<GuideSceneType, Dictionary<IGuideEvent, List<GuideCommand>>>();

        /// <summary>
        /// Holds at most one command: HaveExecutableGuideCommand enqueues only into an empty queue
        /// and stops after its first match, and Execute dequeues it.
        /// </summary>
        private Queue<GuideCommand> _executableGuideCommandQueue = new Queue<GuideCommand>();

        private bool _enable = true;
        public bool IsEnable
        {
            get { return _enable; }
        }

        /// <summary>
        /// Builds _guideMap from the GUIDE_INFO sheet. Each row becomes a GuideCommand via
        /// InitObject, and rows that are not SpecGuideInfo or fail to initialise are skipped. The
        /// commands are grouped by scene type and then by their event.
        /// </summary>
        public void Load()
        {
            var specGuideInfos = CorgiStaticData.Instance.GetData(CorgiSheet.GUIDE_INFO);
            if (specGuideInfos == null)
            {
                return;
            }

            var comparer = new GuideEventEqualityComparer();

            for (int i = 0; i < specGuideInfos.Count; i++)
            {
                SpecGuideInfo specGuideInfo =  specGuideInfos[i] as SpecGuideInfo;
                if (specGuideInfo == null)
                {
                    continue;
                }

                var guideCommand = new GuideCommand();

                if (guideCommand.InitObject(specGuideInfo.Code) == false)
                {
                    continue;
                }

                // The scene entry is created before the event check, so a scene whose commands all
                // lack an event still gets an empty dictionary.
                if (_guideMap.ContainsKey(specGuideInfo.GuideSceneType) == false)
                {
                    _guideMap.Add(specGuideInfo.GuideSceneType,
                        new Dictionary<IGuideEvent, List<GuideCommand>>(comparer));
                }

                if (guideCommand.GuideEvent != null)
                {
                    var guideEventDict = _guideMap[specGuideInfo.GuideSceneType];
                    if (guideEventDict.ContainsKey(guideCommand.GuideEvent) == false)
                    {
                        guideEventDict.Add(guideCommand.GuideEvent, new List<GuideCommand>());
                    }

                    // Several commands can share one event; their list order follows the sheet
                    // order, and that decides which one HaveExecutableGuideCommand tries first.
                    guideEventDict[guideCommand.GuideEvent].Add(guideCommand);
                }
            }
        }

        // IUserDataHandler
        public void InitUserDataHandler()
        {
            LoadGuideInfo();
        }

        public void OnParseFinished(bool success)
        {
            // Do nothing.
        }

        /// <summary>
        /// Seeds the config book with every spec guide as not done, then builds the event map;
        /// because Add ignores existing codes, codes already in the book keep their current state.
        /// </summary>
        private void LoadGuideInfo()
        {
            var specGuideInfos = CorgiStaticData.Instance.GetData(CorgiSheet.GUIDE_INFO);
            if (specGuideInfos == null)
            {
                return;
            }

            foreach (var data in specGuideInfos)
            {
                var specGuideInfo = data as SpecGuideInfo;
                if (specGuideInfo != null)
                {
                    _guideConfigBook.Add(specGuideInfo.Code, specGuideInfo.Repeat, false);
                }
            }

            Load();
        }

        /// <summary>
        /// Always reports success to the user-data system; when the saved JSON is null or not an
        /// array, only a warning is logged and the book keeps the entries it already holds.
        /// </summary>
        public bool ParseUserData(JSONObject data)
        {
            if (_guideConfigBook.Parse(data) == false)
            {
                Debug.LogWarning("Failed to ParseUserData<Guide>. The GuideConfigBook will be initialized.");
            }

            return true;
        }

        public JSONObject GetUserData()
        {
            return _guideConfigBook.ConvertToJson();
        }
        // ~IUserDataHandler

        public bool IsGuideDone(long guideCode)
        {
            if (_guideConfigBook != null
                && _guideConfigBook.IsDone(guideCode))
            {
                return true;
            }

            return false;
        }

        public void SetGuideDone(long guideCode, bool isDone)
        {
            if (_guideConfigBook != null)
            {
                _guideConfigBook.SetDone(guideCode, isDone);
            }
        }

        /// <summary>
        /// Joins the non-null arguments with ", " and adds the prefix " / params : ". For example,
        /// {"a", "b"} gives " / params : a, b", while an empty array or an array of only nulls
        /// gives null.
        /// </summary>
        private string printParams(string[] args)
        {
            string paramString = null;
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] != null)
                {
                    paramString += args[i];
                    if (i < args.Length - 1)
                    {
                        paramString += ", ";
                    }
                }
            }            
            
            return !string.IsNullOrEmpty(paramString) ? " / params : " + paramString : null;
        }

        /// <summary>
        /// Game code calls this to report a guide event. It does nothing while a forced tutorial or
        /// a tutorial popup is active, or when the current game phase maps to GuideSceneType.None.
        /// </summary>
        public void DispatchGuideEvent(GuideEventType guideEventType, params string[] args)
        {
            if (TutorialManager.Instance.IsForceProgressing)
            {
                return;
            }

            if (TutorialManager.Instance.IsAnyTutorialPopupPlaying())
            {
                return;
            }

            // The event is built from its type and args; a null event ends the call with nothing
            // queued.
            IGuideEvent guideEvent = GuideEventFactory.Create(guideEventType, args);
            if (guideEvent != null)
            {
                var currentSceneType = CorgiDataType.ConvertGamePhaseToGuideSceneType(GamePhaseManager.Instance.GamePhase);

                if (currentSceneType == GuideSceneType.None)
                {
                    return;
                }

                bool isExecutable = false;

                if (_guideMap.ContainsKey(currentSceneType))
                {
                    isExecutable = HaveExecutableGuideCommand(guideEvent, _guideMap[currentSceneType]);
                }

                // Commands registered for the All scene are tried only when the current scene
                // found nothing and the scene is not Adventure, so Adventure guides never fall
                // back to All.
                if (!isExecutable && currentSceneType != GuideSceneType.Adventure && _guideMap.ContainsKey(GuideSceneType.All))
                {
                    isExecutable = HaveExecutableGuideCommand(guideEvent, _guideMap[GuideSceneType.All]);
                }

                // Execute runs right after queuing, so the queue is normally empty again when the
                // next event arrives.
                if (isExecutable)
                {
                    Execute();
                }
            }
        }

        /// <summary>
        /// Queues the first command in the event's list that matches the stage, the event details,
        /// the play rules and its own IsSatisfying check, and returns true. It returns false at
        /// once while another command is still queued.
        /// </summary>
        bool HaveExecutableGuideCommand(IGuideEvent guideEvent, Dictionary<IGuideEvent, List<GuideCommand>> guideEventDict)
        {
            if (_executableGuideCommandQueue.Count > 0) return false;

            bool isExecutable = false;

            if (guideEventDict.ContainsKey(guideEvent))
            {
                var guidCommandList = guideEventDict[guideEvent];

                foreach (GuideCommand guideCommand in guidCommandList)
                {
                    // IsSame is checked in addition to the dictionary lookup; a null command or a
                    // wrong stage is skipped.
                    if (guideCommand != null && IsValidStageCode(guideCommand) && guideCommand.GuideEvent.IsSame(guideEvent))
                    {
                        // 던전 웨이브 로그에서 2번째 웨이브로 넘어간 경우 스킵하기 위해 임시 처리
                        if (guideEvent.GuideEventType == GuideEventType.SceneChange)
                        {
                            var sceneChangedEvent = guideEvent as GuideEventSceneChange;
                            // A scene change into MainMenu is not offered while the main scene
                            // manager reports IsGuidePage.
                            if (sceneChangedEvent != null && sceneChangedEvent.ChangedSceneType == GuideSceneType.MainMenu)
                            {
                                var mainSceneManager = GamePhaseManager.Instance.GetSceneManager() as MainSceneManager;
                                if (mainSceneManager != null && mainSceneManager.IsGuidePage)
                                {
                                    continue;
                                }
                            }

                        }

                        long code = guideCommand.Code;
                        // Play rule example: a guide with done true and repeat false runs again
                        // only if it is a story and the AlwaysShowStory option is on; a guide with
                        // done false runs regardless.
                        bool isDone = _guideConfigBook.IsDone(code);

                        // 플레이 조건
                        bool isPlayable = (isDone == false || _guideConfigBook.CanRepeat(code)) ||
                                          (guideCommand.IsStory && OptionManager.Instance.AlwaysShowStory);

                        if (isPlayable)
                        {
                            if (guideCommand.IsSatisfying())
                            {
                                isExecutable = true;
                                _executableGuideCommandQueue.Enqueue(guideCommand);

                                // The done flag is set when the command is queued, before it
                                // executes. Repeatable guides and story guides are never marked
                                // here, so they stay eligible. Execute clears the flag again if
                                // the tutorial fails to start.
                                if (!_guideConfigBook.CanRepeat(code) && guideCommand.IsStory == false)
                                {
                                    SetGuideDone(code, true);
                                }

                                // Only one command is queued per call, even if later commands in
                                // the list also qualify.
                                break;
                            }
                        }
                    }
                }
            }

            return isExecutable;
        }

        /// <summary>
        /// Only Adventure commands with a positive StageCode are restricted: they pass when the
        /// current dungeon is not a Raid and its current stage code equals StageCode. For example,
        /// StageCode 0 or any non-Adventure scene always passes, while StageCode 1003 passes only
        /// on stage 1003 of a non-Raid dungeon.
        /// </summary>
        bool IsValidStageCode(GuideCommand guideCommand)
        {
            if (guideCommand == null)
            {
                return false;
            }

            if (guideCommand.GuideSceneType == GuideSceneType.Adventure && guideCommand.StageCode > 0)
            {
                var dungeon = Corgi.GameLogic.DungeonManager.Instance.GetCurDungeon();
                if (dungeon != null && !(dungeon is Raid))
                {
                    var dungeonStage = dungeon.GetCurStage();
                    if (dungeonStage != null && dungeonStage.Code == guideCommand.StageCode)
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a condition from args and registers it, returning null while a forced tutorial
        /// runs. The returned object is the one the factory built, which is not the registered one
        /// if Register kept an existing condition of the same type.
        /// </summary>
        public IGuideCondition AddGuideCondition(GuideConditionType guideConditionType, params string[] args)
        {
            if (TutorialManager.Instance.IsForceProgressing)
            {
                return null;
            }

            var guideCondition = GuideConditionFactory.Create(guideConditionType, args);
            if (guideCondition != null)
            {
                _guideConditionSet.Register(guideCondition);
            }

            return guideCondition;
        }

        /// <summary>
        /// Builds a GetDungeonClearReward condition whose arguments are the dropped item codes as
        /// strings, or an empty list for a null drop; unlike AddGuideCondition, it does not check
        /// for a forced tutorial.
        /// </summary>
        public IGuideCondition AddGuideConditionDungeonClearReward(Corgi.GameLogic.Drop drop)
        {
            List<string> arg = new List<string>();
            if (drop != null)
            {
                foreach (Corgi.GameLogic.DropItem di in drop.ItemDrops)
                {
                    arg.Add(di.ItemCode.ToString());
                }
            }

            IGuideCondition guideCondition = GuideConditionFactory.Create(GuideConditionType.GetDungeonClearReward, arg);
            if (guideCondition != null)
            {
                _guideConditionSet.Register(guideCondition);
            }

            return guideCondition;
        }

        /// <summary>
        /// Adds mez types to one shared MezUpdate condition and creates it through
        /// AddGuideCondition on first use; if none exists while a forced tutorial runs, the types
        /// are dropped.
        /// </summary>
        public void AddGuideConditionMezUpdate(List<MezType> mezList)
        {
            var guideCondition = _guideConditionSet.Find(GuideConditionType.MezUpdate) as GuideConditionMezUpdate;
            if (guideCondition == null)
            {
                guideCondition = AddGuideCondition(GuideConditionType.MezUpdate) as GuideConditionMezUpdate;
            }

            if (guideCondition != null)
            {
                foreach (var type in mezList)
                {
                    guideCondition.AddMezType(type);
                }
            }
        }

        public void RemoveGuideCondition(GuideConditionType guideConditionType)
        {
            _guideConditionSet.Unregister(guideConditionType);
        }

        public IGuideCondition FindRegisteredGuideCondtion(GuideConditionType guideConditionType)
        {
            if (_guideConditionSet == null)
            {
                return null;
            }

            IGuideCondition guideCondition = _guideConditionSet.Find(guideConditionType);

            return guideCondition;
        }

        /// <summary>
        /// Runs the queued command, if there is one. Only ExecuteInstantTutorial commands act,
        /// using Message parsed as an integer tutorial code; any other command, or a Message that
        /// does not parse, is dequeued and dropped.
        /// </summary>
        public void Execute()
        {
            if (_executableGuideCommandQueue.Count > 0)
            {
                var guideCommand = _executableGuideCommandQueue.Dequeue();
                if (guideCommand != null && guideCommand.GuideCommandType == GuideCommandType.ExecuteInstantTutorial)
                {
                    int tutorialCode = -1;

                    if (int.TryParse(guideCommand.Message, out tutorialCode))
                    {
                        // If the tutorial fails to start, its done flag is reset so the same guide
                        // can fire on a later event; on success, user data is saved through
                        // UserDataManager.
                        if (TutorialManager.Instance.ExecuteInstantTutorial(tutorialCode, false) == false)
                        {
                            SetGuideDone(guideCommand.Code, false);
                        }
                        else
                        {
                            UserDataManager.Instance.Save(false);
                        }
                    }
                }
            }
        }
    }
}
