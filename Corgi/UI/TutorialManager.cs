/*
 * Keeps the player's tutorial progress and drives two independent tracks, the main sequential
 * tutorial and the instant tutorial, each with its own chapter and step index. Progress arrives
 * from user data through ParseUserData, which normalizes old saved chapter numbers into the live
 * range starting at 10000. It goes back out through GetUserData, which writes the interrupt start
 * chapter rather than the current one. Chapters are built lazily from spec tutorial info and
 * cached, with their commands grouped into steps by step number. Popup managers and commands
 * advance the tracks through NextStep and NextChapter, and NextChapter and ForceStopTutorial call
 * Save. Load supplies the force-progressing limit, and no tutorial starts until ParseUserData has
 * accepted data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class TutorialManager : Singleton<TutorialManager>, IUserDataHandler
    {
        // 튜토리얼 챕터 구분

        // 구 3.2 버전 튜토리얼 시작 챕터
        const int OLD_TUTORIAL_START_CHAPTER = 0;

        // 구 3.2 버전 튜토리얼 마지막 챕터
        const int OLD_TUTORIAL_END_CHAPTER = 89;

        // 시즌1 튜토리얼 시작 챕터
        const int LIVE_TUTORIAL_START_CHAPTER = 10000;

        /// <summary>
        /// JSON key for the enable flag; ParseUserData uses the data only when this key and
        /// CHAPTER_KEY are both present and valid.
        /// </summary>
        private const string ENABLE_KEY = "enable";

        private const string CHAPTER_KEY = "chapter";

        private const string TUTORIAL_CHAPTER_INDEX = "TUTORIAL_CHAPTER_INDEX";

        /// <summary>
        /// GetTutorialPopupManager fetches both popup managers from GamePhaseManager on first use
        /// and keeps them afterwards.
        /// </summary>
        private TutorialPopupManager _tutorialPopupManager;

        private TutorialPopupManager _instantTutorialPopupManager;

        /// <summary>
        /// Load reads this from static config; it is the upper offset of both force-progressing
        /// ranges checked by IsForceProgressing.
        /// </summary>
        private int _lastForceProgressingChapter = 0;

        /// <summary>
        /// Set only when ParseUserData accepts the data. Until then no tutorial can start, and
        /// IsLiveTutorial and IsForceProgressing stay false.
        /// </summary>
        private bool _configLoaded = false;

        private bool _pauseSceneChange = false;

        // 메인 튜토리얼
        private int _tutorialChapterIndex = OLD_TUTORIAL_START_CHAPTER;

        /// <summary>
        /// Step index within the current main chapter. JumpChapterTo sets it to -1 so that the next
        /// NextStep lands on step 0.
        /// </summary>
        private int _tutorialStepIndex = 0;

        /// <summary>
        /// GetUserData saves this value, not the current chapter index, under the chapter key, and
        /// ParseUserData restores both indexes from that key.
        /// </summary>
        private int _startChapterWhenInterrupted = OLD_TUTORIAL_START_CHAPTER;

        // 긴급 튜토리얼
        private int _instantTutorialChapterIndex = 0;

        /// <summary>
        /// Step within the instant chapter. ExecuteInstantTutorial resets it to 0, and StopTutorial
        /// sets it and the chapter to -1.
        /// </summary>
        private int _instantTutorialStepIndex = 0;

        private bool _pauseEnabledTutorial = false;

        /// <summary>
        /// Keeps TutorialDungeonContinueStart from starting the instant continue chapter twice;
        /// only TutorialDungeonContinueFinished clears it.
        /// </summary>
        private bool _waitingTutorialDungeonContinue = false;

        #region Public 프로퍼티

        public bool PauseEnabledTutorial
        {
            get { return _pauseEnabledTutorial; }
            set { _pauseEnabledTutorial = value; }
        }


        /// <summary> 라이브 시즌1 튜토리얼 중이면 참을 반환합니다. </summary>
        public bool IsLiveTutorial
        {
            get
            {
                if (_configLoaded && _tutorialChapterIndex >= LIVE_TUTORIAL_START_CHAPTER)
                    return true;

                return false;
            }
        }


        // 진행 강제 튜토리얼
        public bool IsForceProgressing
        {
            get
            {
                // Two ranges count here. With a limit of 20, chapters 10000 to 10020 and 0 to 20
                // are force-progressing, while 50 and 10050 are not.
                if (_configLoaded)
                {
                    // 라이브 시즌1 튜토리얼
                    if (_tutorialChapterIndex >= LIVE_TUTORIAL_START_CHAPTER && _tutorialChapterIndex <= LIVE_TUTORIAL_START_CHAPTER + _lastForceProgressingChapter)
                        return true;

                    // 레거시 시즌2 ~ 3.2버전 튜토리얼
                    if (_tutorialChapterIndex >= OLD_TUTORIAL_START_CHAPTER && _tutorialChapterIndex <= _lastForceProgressingChapter)
                        return true;
                }

                return false;
            }
        }


        // 튜토리얼이 설정에서 비활성상태인지를 반환 (첫 시작 & 진행강제 무시)
        private bool _tutorialEnable = true;
        public bool IsEnable
        {
            get { return _tutorialEnable; }
        }


        public bool IsOpeningChapter
        {
            get
            {
                return (_tutorialChapterIndex == OLD_TUTORIAL_START_CHAPTER || _tutorialChapterIndex == LIVE_TUTORIAL_START_CHAPTER);
            }
        }


        public bool IsBeforeCharacterPurchase
        {
            get
            {
                // True when the player has no character list or at most three characters; a count
                // of 3 gives true and 4 gives false.
                return (Player.Instance.CharList == null || 3 >= Player.Instance.CharList.Count);
            }
        }

        #endregion


        public bool PauseSceneChange
        {
            get { return _pauseSceneChange; }
            set { _pauseSceneChange = value; }
        }


        #region User Data 핸들러
        public int StartChapterWhenInterrupted
        {
            get { return _startChapterWhenInterrupted; }
            set
            {
                // The property saves only on an actual change, so assigning the same chapter again
                // triggers no save.
                if (_startChapterWhenInterrupted != value)
                {
                    _startChapterWhenInterrupted = value;
                    Save();
                }
            }
        }

        #region 튜토리얼 관련 데이터
        private Dictionary<int, TutorialChapter> _tutorialChapterDict = new Dictionary<int, TutorialChapter>();
        #endregion


        #region 초기화 함수
        /// <summary>
        /// Calls Clear on each cached chapter before emptying the cache; GetTutorialChapter
        /// rebuilds chapters from specs on their next access.
        /// </summary>
        public void Reset()
        {
            foreach (KeyValuePair<int, TutorialChapter> pair in _tutorialChapterDict)
            {
                TutorialChapter chapter = pair.Value;
                if (null != chapter)
                {
                    chapter.Clear();
                }
            }

            _tutorialChapterDict.Clear();
        }


        /// <summary>
        /// Only the static force-progressing limit is loaded here; the player's progress itself
        /// comes through ParseUserData.
        /// </summary>
        public void InitUserDataHandler()
        {
            Load();
        }
        #endregion


        #region 로드&세이브
        public void OnParseFinished(bool success) { }


        /** 유저 콜백 - 서버로부터 받은 데이터 팝업 튜토리얼 항목을 파싱한다 */
        public bool ParseUserData(JSONObject data)
        {
            // When either key is missing or invalid, nothing changes and the method returns
            // whatever _configLoaded already was.
            if (data.IsValidBool(ENABLE_KEY) && data.IsValidInt(CHAPTER_KEY))
            {
                _tutorialEnable = true;

                int savedChapterIndex = data.ParseInt(CHAPTER_KEY);
                _tutorialChapterIndex = GetValidTutorialChapterIndex(savedChapterIndex);

                if (_tutorialChapterIndex == -1)
                {
                    return false;
                }

                // The normalized chapter also becomes the start chapter, so GetUserData writes
                // back the normalized value rather than the raw one.
                _startChapterWhenInterrupted = _tutorialChapterIndex;

                _configLoaded = true;
            }

            return _configLoaded;
        }


        public JSONObject GetUserData()
        {
            var data = new JSONObject();
            data.AddField(ENABLE_KEY, _tutorialEnable);
            // The start chapter can lag behind _tutorialChapterIndex; after NextChapter, for
            // example, only the current index has advanced.
            data.AddField(CHAPTER_KEY, _startChapterWhenInterrupted);

            return data;
        }


        public bool JumpChapterTo(int newChapterIndex)
        {
            const string TAG = "JumpTutorialChapter";

            // Rejects a jump to the current chapter or to a chapter without spec entries.
            // GetTutorialChapter also builds and caches the target chapter as a side effect.
            if (_tutorialChapterIndex == newChapterIndex)
            {
                Debug.LogError($"A target chapter can't be same with current : {_tutorialChapterIndex} == {newChapterIndex}");
                return false;
            }

            if (GetTutorialChapter(newChapterIndex) == null)
            {
                Debug.LogError($"An invalid tutorial chapter in {TAG}() : {newChapterIndex}");
                return false;
            }

            Debug.LogWarning($"{TAG} : {_tutorialChapterIndex} -> {newChapterIndex}");
            _tutorialChapterIndex = newChapterIndex;

            // Both fields are assigned directly, so unlike the StartChapterWhenInterrupted
            // property this does not call Save.
            _startChapterWhenInterrupted = _tutorialChapterIndex;
            // Set to -1 so that a following NextStep increments it to step 0 of the new chapter.
            _tutorialStepIndex = -1;

            return true;
        }


        // savedChapterIndex 값이 0인 것은 시작점
        //     1 ~  9이면 구 3.2 버전 유저로
        //    10 ~ 89이면 시즌2 레거시 유저 또는 0일 때 처음 시작 유저로 판단
        // 10000 ~ 이면 시즌1 유저, 10000을 빼서 챕터 유효성 체크후 string table index 로 사용
        private int GetValidTutorialChapterIndex(int savedChapterIndex)
        {
            // Worked cases: a saved 10050 stays 10050 and a saved 15 becomes 10015. When the
            // biggest cleared normal dungeon code is below 10011, a saved 0 becomes 10000, while a
            // saved 3 stays 3 and so stays outside the live range.
            int validChapterIndex = 0;

            // 시즌1 유저 이거나 서버상에서 확장된 포인트 싱크
            if (savedChapterIndex >= LIVE_TUTORIAL_START_CHAPTER)
            {
                validChapterIndex = savedChapterIndex;
            }
            // 시즌1 이전 옛날 유저이면...
            else if (savedChapterIndex >= 10)
            {
                validChapterIndex = LIVE_TUTORIAL_START_CHAPTER + savedChapterIndex;
            }
            else
            {
                // 튜토리얼 번호가 0 이거나 10 이하일 때 0 부터 시작,
                // 이전 버전에서 173 이었던 퀘스트번호는 175가 되면서 전멸의 숲(장비), 전멸의 숲(스토리 모드) 순서관계에 맞지 않게 건너뛰는 이슈가 있었음.
                long biggestCleardDungeonCode = Player.Instance.GetBiggestClearedNormalDungeonCode();

                // 최초 실행 유저
                if (biggestCleardDungeonCode < 10011)
                {
                    // savedChapterIndex : before 3.2 version
                    // 0 : 최초 
                    // 1 : 10레벨 튜토리얼을 2회 이상 진행(10레벨을 넘김, 던전 진행 도중 이탈 포함)
                    // 2 : 10레벨을 넘긴 유저
                    if (savedChapterIndex <= 0)
                    {
                        validChapterIndex = LIVE_TUTORIAL_START_CHAPTER;
                    }
                    else
                    {
                        validChapterIndex = savedChapterIndex;
                    }
                }
                // 유저 던전 번호에 매치되는 챕터로 이동
                else
                {
                    // 현재 "로그인 마지막 위치"가 최우선
                    int tutorialChapterForClearedBigestDungeonStage = GetTutorialChapterForClearedDungeonCode(biggestCleardDungeonCode);

                    // For example, a saved 5 with a biggest cleared code of 10020 gets 19 from the
                    // lookup; the larger of 19 and 5 is 19, so the chapter becomes 10019.
                    validChapterIndex = LIVE_TUTORIAL_START_CHAPTER + Math.Max(tutorialChapterForClearedBigestDungeonStage, savedChapterIndex);
                }
            }

            return validChapterIndex;
        }


        // 현재까지 클리어한 최고 stage에 따른 자동 튜토리얼(상황 인식) 마지막 챕터 진행
        private int GetTutorialChapterForClearedDungeonCode(long clearedDungeonCode)
        {
            // Codes 10011 to 10015 each map to their own chapter. Later codes fall into bands that
            // end before 10025, 10035 and so on, so 10030 gives 25, and anything from 10155 up
            // gives 90.
            if (clearedDungeonCode == 10011)
                return 10;   // 10-1, 퀘스트 메타 : STOM
            if (clearedDungeonCode == 10012)
                return 11;   // 10-2,  
            if (clearedDungeonCode == 10013)
                return 12;   // 10-3,  
            if (clearedDungeonCode == 10014)
                return 13;   // 10-4,  
            if (clearedDungeonCode == 10015)
                return 15;   // 10-5,  

            if (clearedDungeonCode < 10025)
                return 19;   // 20-5,  
            if (clearedDungeonCode < 10035)
                return 25;   // 30-5,  
            if (clearedDungeonCode < 10045)
                return 31;   // 40-5,  
            if (clearedDungeonCode < 10055)
                return 37;   // 50-5,  
            if (clearedDungeonCode < 10065)
                return 42;   // 60-5,  
            if (clearedDungeonCode < 10075)
                return 47;   // 70-5,  
            if (clearedDungeonCode < 10085)
                return 53;   // 80-5,  
            if (clearedDungeonCode < 10095)
                return 58;   // 90-5,  
            if (clearedDungeonCode < 10105)
                return 62;   // 100-5,  
            if (clearedDungeonCode < 10115)
                return 67;   // 110-5,  
            if (clearedDungeonCode < 10125)
                return 72;   // 120-5,  
            if (clearedDungeonCode < 10135)
                return 78;   // 130-5,  
            if (clearedDungeonCode < 10145)
                return 84;   // 140-5,  
            if (clearedDungeonCode < 10155)
                return 88;   // 150-5,  
            if (clearedDungeonCode >= 10155)
                return 90;

            return -1;
        }

        public bool Load()
        {
            // IsForceProgressing uses the config value as an int offset; nothing else is loaded
            // here.
            _lastForceProgressingChapter = Singleton<CorgiStaticData>.Instance.GetConfig("lastForceProgressingTutorial");

            return true;
        }


        public void Save()
        {
            Debug.LogWarning(" *** TutorialManager.Save() *** [" + Player.Instance.Nickname + "] CH." + _tutorialChapterIndex + " / StartCH." + _startChapterWhenInterrupted + " / " + _lastForceProgressingChapter);
            Singleton<UserDataManager>.Instance.Save(true);
        }
        #endregion
        #endregion


        #region 팝업 컨트롤 메서드
        /// <summary> 팝업의 타입에 매칭되는 튜토리얼 매니저를 반환합니다. </summary>
        public TutorialPopupManager GetTutorialPopupManager(TutorialPopupType popupType)
        {
            // Any popup type other than Instant, unknown values included, gets the sequential
            // manager. A manager is cached once found, and a null result is looked up again on the
            // next call.
            switch (popupType)
            {
                case TutorialPopupType.Instant:
                    {
                        if (_instantTutorialPopupManager == null)
                            _instantTutorialPopupManager = Singleton<GamePhaseManager>.Instance.GetInstantTutorialPopup();
                    }
                    return _instantTutorialPopupManager;

                case TutorialPopupType.Sequencial:
                default:
                    {
                        if (_tutorialPopupManager == null)
                            _tutorialPopupManager = Singleton<GamePhaseManager>.Instance.GetTutorialPopup();
                    }
                    return _tutorialPopupManager;
            }
        }
        #endregion


        #region 프로퍼티
        private TutorialChapter CreateTutorialChapter(int chapter)
        {
            // Returns null for a chapter that is already cached; callers go through
            // GetTutorialChapter, which checks the cache first.
            if (_tutorialChapterDict.ContainsKey(chapter))
                return null;

            List<SpecTutorialInfo> list = CorgiLogicHelper.GetSpecTutorialInfoList(chapter);
            // Chapters without spec entries are not cached, so every later request queries the
            // specs again and gets null.
            if (list == null || list.Count == 0)
            {
                return null;
            }

            TutorialChapter tutorialChapter = new TutorialChapter(chapter);
            // The chapter is cached before its commands are built, so it stays cached even if
            // every command is skipped.
            _tutorialChapterDict.Add(chapter, tutorialChapter);

            for (int i = 0; i < list.Count; i++)
            {
                SpecTutorialInfo specInfo = list[i];
                if (specInfo == null)
                    continue;

                // Commands the factory cannot build are skipped without error.
                ITutorialCommand command = TutorialCommandFactory.Create(specInfo.Code, specInfo.commandType);
                if (command == null)
                    continue;


                // Commands are grouped by their Step number. The first command for a step creates
                // that step, and later commands with the same number join it in spec list order.
                TutorialStep step = tutorialChapter.GetStep(command.Step);
                if (step == null)
                {
                    step = new TutorialStep();
                    step.AddCommand(command);

                    tutorialChapter.AddStep(step);
                }
                else
                {
                    step.AddCommand(command);
                }
            }


            return tutorialChapter;
        }


        private bool HasTutorialChapter(int chapter)
        {
            if (_tutorialChapterDict.ContainsKey(chapter))
                return true;

            return false;
        }


        /// <summary> 현재 진행중인 Instant 또는 Tutorial 객체를 반환. 내부적으로 진행도에 맞는 객체가 없으면 생성해서 반환함. </summary>
        public TutorialChapter GetTutorialChapter(int chapter)
        {
            if (HasTutorialChapter(chapter))
                return _tutorialChapterDict[chapter];

            return CreateTutorialChapter(chapter);
        }


        /// <summary> 현재 진행중인 Instant 또는 Tutorial 챕터 객체(커맨드 목록)를 반환 </summary>
        public TutorialChapter GetCurrentTutorialChapter(TutorialPopupType popupType)
        {
            switch (popupType)
            {
                case TutorialPopupType.Instant:
                    // The instant and sequential tracks each have their own chapter index, but
                    // both share the same chapter cache.
                    return GetTutorialChapter(_instantTutorialChapterIndex);

                case TutorialPopupType.Sequencial:
                default:
                    return GetTutorialChapter(_tutorialChapterIndex);
            }
        }


        /// <summary> 현재 진행중인 Instant 또는 Tutorial 스텝 객체(커맨드 목록)를 반환 </summary>
        public TutorialStep GetCurrentTutorialStep(TutorialPopupType popupType)
        {
            // Returns null when the chapter cannot be built or GetStep finds nothing at the
            // current index; NextStep relies on this to detect the end of a chapter.
            TutorialChapter chapter = GetCurrentTutorialChapter(popupType);
            if (chapter != null)
            {
                switch (popupType)
                {
                    case TutorialPopupType.Instant:
                        return chapter.GetStep(_instantTutorialStepIndex);

                    case TutorialPopupType.Sequencial:
                    default:
                        return chapter.GetStep(_tutorialStepIndex);
                }
            }

            return null;
        }
        #endregion


        #region 기타

        /// <summary> 튜토리얼 팝업이 플레이중이면 참을 반환, 전환(Transition) 상태도 포함됨 </summary>
        public bool IsTutorialPopupPlaying(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopup = GetTutorialPopupManager(popupType);
            if (null == tutorialPopup)
                return false;

            // 던전 진행중 스토리모드 팝업 상호작용
            if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Dungeon)
            {
                if (tutorialPopup.State == TutorialState.Playing)
                    return true;
            }
            else
            {
                if (tutorialPopup.State == TutorialState.Playing || tutorialPopup.State == TutorialState.TRANSITION_NEXT ||
                    tutorialPopup.State == TutorialState.TRANSITION_TO_CHAPTER_START)
                    return true;
            }


            return false;
        }


        public bool IsAnyTutorialPopupPlaying()
        {
            // The sequential popup is checked first; the instant one is looked up only when the
            // sequential popup is not playing.
            return (IsTutorialPopupPlaying(TutorialPopupType.Sequencial) || IsTutorialPopupPlaying(TutorialPopupType.Instant));
        }


        public void TutorialDungeonContinueStart()
        {
            // A second call while already waiting does nothing. The flag is cleared only by
            // TutorialDungeonContinueFinished, and it stays set even if the instant tutorial below
            // fails to start.
            if (_waitingTutorialDungeonContinue)
                return;

            if (!IsForceProgressing)
            {
                Debug.LogError("TutorialManager isn't in a force progressing.");
                return;
            }

            _waitingTutorialDungeonContinue = true;

            // Starts the fixed instant chapter 999 outside story mode; the result is not checked.
            TutorialManager.Instance.ExecuteInstantTutorial(999, false);
        }

        public void TutorialDungeonContinueFinished()
        {
            _waitingTutorialDungeonContinue = false;
        }
        #endregion


        #region public meodhs (static) GameStartFlowController

        public bool ExecuteTutorial()
        {
            // Requires parsed user data, enabled tutorials and a chapter other than -1. A popup
            // that is not stopped, including one in a transition state, is left as it is and false
            // is returned.
            if (_configLoaded && _tutorialEnable && _tutorialChapterIndex != -1)
            {
                TutorialPopupManager tutorialPopupManager = this.GetTutorialPopupManager(TutorialPopupType.Sequencial);
                if (tutorialPopupManager == null)
                    return false;

                // 활성화 상태면 안됨
                if (tutorialPopupManager.State != TutorialState.Stop)
                    return false;

                bool result = tutorialPopupManager.TutorialStart();

                return result;
            }


            return false;
        }


        public bool ExecuteInstantTutorial(int tutorialChapter, bool storyMode = false)
        {
            // 긴급 튜토리얼 없음
            if (tutorialChapter < 0)
                return false;


            // Only a chapter of 0 or more reaches this point; the -1 that
            // ExecuteSeason1StoryTutorial passes when no chapter matched is stopped above.
            if (_configLoaded && _tutorialEnable)
            {
                TutorialPopupManager tutorialPopupManager = this.GetTutorialPopupManager(TutorialPopupType.Instant);
                if (tutorialPopupManager == null)
                    return false;

                // 활성화 상태면 안됨
                if (tutorialPopupManager.State != TutorialState.Stop)
                    return false;

                // 스토리모드 튜토리얼이 활성화된 상태면 안됨.
                TutorialPopupManager tutorialPopup = this.GetTutorialPopupManager(TutorialPopupType.Sequencial);
                // The instant popup may not start while the main popup is Playing, but a main
                // popup in a transition state does not prevent it.
                if (tutorialPopup != null && tutorialPopup.State == TutorialState.Playing)
                    return false;

                // The instant track's chapter and step are set before TutorialStart and stay set
                // even if the start fails.
                _instantTutorialChapterIndex = tutorialChapter;
                _instantTutorialStepIndex = 0;

                bool result = tutorialPopupManager.TutorialStart();
                if (result)
                {
                    // Story mode applies when requested or for any chapter above 1000000; chapter
                    // 1000001, for example, always runs in story mode.
                    tutorialPopupManager.SetStoryMode(storyMode || tutorialChapter > 1000000);
                }

                return result;
            }

            return false;
        }


        public bool ExecuteSeason1StoryTutorial(long dungeonCode, long stageCode, int dungeonStageIndex)
        {
            Debug.LogWarning("  *** ExecuteSeason1StoryTutorial : " + dungeonCode + " / " + stageCode + " / " + dungeonStageIndex + " / " + _tutorialChapterIndex);

            // 퀘스트에서 열린 경우, 튜토리얼 실행하지 않음
            if (dungeonCode == -1 && stageCode == -1 && dungeonStageIndex == -1)
                return false;


            long timeStart = CorgiTime.GetUtcNowMillisOffset();

            int tutorialChapter = -1;

            // Scans live chapters from 10000 up to and including the current one, building and
            // caching each along the way. When the current chapter is below 10000 the loop does
            // not run and no tutorial starts.
            for (int chapter = LIVE_TUTORIAL_START_CHAPTER; chapter <= _tutorialChapterIndex; chapter++)
            {
                TutorialChapter chapterInfo = GetTutorialChapter(chapter);
                if (chapterInfo == null)
                    continue;

                TutorialStep step0 = chapterInfo.GetStep(0);
                if (step0 == null)
                    continue;

                if (step0.TutorialSceneType != TutorialSceneType.STORY)
                    continue;


                // 스테이지 코드가 갱신된 경우
                if (step0.IsInStage(stageCode) || (dungeonStageIndex == 0 && step0.IsInDungeon(dungeonCode)))
                {
                    // The earliest matching chapter wins. Its step 0 must be a STORY step that
                    // either covers this stage, or covers this dungeon when the stage index is 0.
                    tutorialChapter = chapterInfo.Chapter;
                    break;
                }
            }


            // Elapsed milliseconds are logged as seconds, so 250 ms prints 0.25.
            long timeDelta = CorgiTime.GetUtcNowMillisOffset() - timeStart;
            Debug.LogWarning("timeDelta : " + timeDelta / 1000.0f + " sec");


            return ExecuteInstantTutorial(tutorialChapter, true);
        }
        #endregion


        /// <summary> 긴급 튜토리얼 중단 함수. 현재는 연관 함수 구조상 InterruptTutorial() + StopTutorial() 이 컨텐츠진입 시나리오 안에서 연이어 호출됨 </summary>
        public void StopTutorial(TutorialPopupType popupType)
        {
            // Only the instant track is reset; a sequential type leaves every index untouched.
            if (popupType == TutorialPopupType.Instant)
                _instantTutorialChapterIndex = _instantTutorialStepIndex = -1;
        }


        /// <summary> 긴급 튜토리얼 중단과 본편 튜토리얼 시작점을 튜토리얼 커맨드 수행중에 갱신하기 위한 함수. 현재는 3.2, 3.7 버전 관련 튜토리얼 커맨드가 사용하는 중 </summary>
        public void InterruptTutorial(TutorialPopupType popupType, int startChapter)
        {
            Debug.LogWarning("InterruptTutorial -> " + _tutorialChapterIndex);

            // Only the sequential track changes. Its step index is kept, and unlike the
            // StartChapterWhenInterrupted property nothing is saved here.
            if (popupType == TutorialPopupType.Sequencial)
            {
                _tutorialChapterIndex = startChapter;
                _startChapterWhenInterrupted = _tutorialChapterIndex;

                Debug.LogWarning("Change tutorial Chapter Index To -> " + _tutorialChapterIndex);
            }
        }

        /// <summary> 커맨드 실행 후 호출, 다음 스텝이 없으면 다음 챕터로 이동(내부 함수로 NextChapter() 호출함).
        /// 다음 챕터로가 실패하면 컨텐츠 클리어된 것으로 간주함(죽은 블럭 모드에서 주로 사용) </summary>
        public bool NextStep(TutorialPopupType popupType)
        {
            // The step index advances before the lookup, so the first call after
            // ExecuteInstantTutorial moves from step 0 to step 1.
            switch (popupType)
            {
                case TutorialPopupType.Instant:
                    _instantTutorialStepIndex++;
                    break;

                case TutorialPopupType.Sequencial:
                default:
                    _tutorialStepIndex++;
                    break;
            }

            // 각 챕터에서 스텝 체크
            TutorialStep step = GetCurrentTutorialStep(popupType);
            // For example, in chapter 10005 at step 2, if step 3 is missing the call falls through
            // to NextChapter and lands on 10006 step 0.
            if (step != null)
                return true;


            // 다음 스텝이 없으면 다음 챕터로
            return NextChapter(popupType);
        }


        /// <summary> 커맨드 실행 후 다음 챕터 체크, 다음 챕터가 없어도 게임클리어 되지 않음.
        /// 컨텐츠는 counts as cleared 하고 스토리모드 튜토리얼은 그냥 끝난 것으로 인식됨(화면 waiting 상태도 끝남)
        /// </summary>
        public bool NextChapter(TutorialPopupType popupType)
        {
            switch (popupType)
            {
                case TutorialPopupType.Instant:
                    _instantTutorialChapterIndex++;
                    _instantTutorialStepIndex = 0;

                    break;

                case TutorialPopupType.Sequencial:
                default:
                    _tutorialChapterIndex++;
                    _tutorialStepIndex = 0;
                    break;
            }

            // 각 챕터에서 스텝 체크
            TutorialChapter inst = GetCurrentTutorialChapter(popupType);
            // True only when the next chapter has spec entries; running off the end still advances
            // the index and saves.
            bool result = (inst == null ? false : true);

            // Saves on every chapter change, including for the instant track and when no next
            // chapter exists.
            Save();

            return result;
        }


        /// <summary> 튜토리얼 종료시 호출됨(무조건 신규 챕터 20000에서 종료). (컨텐츠 진입/세로 끝에 도달/던전 특정 몬스터 단계 종료 DungeonContinue command 실행 구간 해당) </summary>
        public void ForceStopTutorial()
        {
            // With a force-progressing limit below 10000, chapter 20000 lies outside both ranges,
            // so IsForceProgressing turns false; IsLiveTutorial stays true once data was parsed.
            _tutorialChapterIndex = 20000;
            _instantTutorialChapterIndex = 20000;
            _startChapterWhenInterrupted = 20000;

            Save();
        }
    }
}
