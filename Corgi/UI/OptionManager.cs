/*
 * Keeps the player's settings in one shared OptionValues object, stores them as JSON in a local
 * file, and pushes them into Unity quality, frame-rate and audio settings, the sound manager, the
 * push helper and any registered observers. The constructor fills in defaults, loads the file
 * (writing one from the defaults if it cannot be read), parses it in two passes, and applies the
 * result through ApplyOption, which ends by notifying observers. Sort-type, token-shop and
 * tier-dungeon setters write back through a save that is delayed by half a second and merged with
 * other changes; most other changes stay in memory until Save or another write. Graphic quality is
 * applied only on the first SetGraphicQuality call for each instance; after that only
 * SetDefaultGraphicQuality can change it. Several read-only properties derive per-quality resource
 * limits from static config, with built-in fallback tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.UI {

    /// <summary>
    /// The constructor does all the initialising, loading and applying, so creating the singleton
    /// instance reads the option file and changes Unity's global settings as a side effect.
    /// </summary>
    public class OptionManager : Singleton<OptionManager>, IUserDataHandler {

        #region Default Option Values

        public const SocialSortType DEFAULT_FRIEND_SORT_TYPE = SocialSortType.LastelyConnectionOrder;
        public const SocialSortType DEFAULT_PARTNER_SORT_TYPE = SocialSortType.LastelyConnectionOrder;

        #endregion Default Option Values

        #region variables

        private const string OPTION_FILE_NAME = "OptionConfig.json";

        /// <summary>
        /// These strings are the JSON field names in the option file and in GetUserData output.
        /// Renaming one makes existing saved files lose that field: the parsers skip keys they
        /// cannot find, so the value stays at its current or default setting.
        /// </summary>
        private const string GRAPHIC_QUALITY_KEY = "graphicQuality";
        private const string FRAME_RATE_KEY = "frameRate";
        private const string BGM_VOLUME_KEY = "BGMVolume";
        private const string SFX_VOLUME_KEY = "SFXVolume";
        private const string MUTE_KEY = "mute";

        private const string SERVER_KEY = "server";
        private const string LANGUAGE_KEY = "language";

        private const string LANGUAGE_VOICE_KEY = "language_voice";

        private const string DISPLAY_MONSTER_NAME_KEY = "display_monster_name";
        private const string DISPLAY_PERCENT_KEY = "display_percent";

        private const string ALIM_VIBRATION_KEY = "alim_vibration";
        private const string ALWAYS_SHOW_STORY_KEY = "always_show_story_name";
        private const string DISPLAY_CHATING_PREVIEW_KEY = "display_chating_preview_name";
        private const string ALIM_EXPLORE_END_KEY = "alim_explore_end";
        private const string ALIM_MAIL_KEY = "alim_mail";
        private const string ALIM_NIGHT_NOTICE_KEY = "alim_night_notice";
        private const string ALIM_RAID_BOSS = "alim_raid_boss";
        private const string ALIM_PUSH_ON = "alim_push_on";

        private const string COMBAT_SPEED = "combat_speed";

        private const string PARTY_SORT_TYPE = "party_sort_type";
        private const string PARTY_FRIEND_SORT_TYPE = "party_friend_sort_type";
        private const string FRIEND_SORT_TYPE = "friend_sort_type";

        private const string ALL_SORT_TYPE = "all_sort_type";       
        private const string EQUIP_SORT_TYPE = "equip_sort_type";
        private const string SCROLL_SORT_TYPE = "scroll_sort_type";
        private const string ETC_SORT_TYPE = "etc_sort_type";
        private const string SKILL_ENHANCE_SORT_TYPE = "skill_enhance_sort_type";

        /// <summary>
        /// The two season keys are parsed by ParseUserData but written only when GetUserData is
        /// called with forServer true. The local file written by SaveAsFile never contains them.
        /// </summary>
        private const string ENTER_SEASON2 = "enter_season2";
        private const string ACTIVE_SEASON_TYPE = "active_season_type";

        private const string TOKEN_SHOP_CHARACTER_TYPE = "tokenShopCharacterType";
        private const string TOKEN_SHOP_TIER = "tokenShopTier";
        private const string TIER_DUNGEON_TAB = "jsonTierDungeonTab";

        // options change event observers
        private List<WeakReference> _optionObserverList;

        /// <summary>
        /// The only store of option state. Getters read it, the parse methods and setters overwrite
        /// individual fields, and GetUserData serialises it. Replacing it through the OptionValues
        /// setter swaps the whole object without saving or applying it.
        /// </summary>
        private OptionValues _currentOptionValues = new OptionValues();

        // set to true, in InitUserDataHandler()
        private bool _init = false;

        // set to true, on Load()
        private bool _isOptionLoaded = false;

        // control
        private bool _isEnableLongKey = true;

        /// <summary>
        /// Handle of the pending delayed save. It is non-null only between SaveOptionDelayed
        /// scheduling a save and SaveOptionNow running it, and it is how repeated setter calls are
        /// merged into one write.
        /// </summary>
        private LTDescr _saving;

        #endregion variables

        #region constructor

        /// <summary>
        /// The order matters. The graphic-quality flag must be set before Load, because Load
        /// reaches ApplyOption, which calls SetGraphicQuality. Defaults must be in place before the
        /// file is parsed, so keys missing from the file keep their default values.
        /// </summary>
        public OptionManager() {
            _optionObserverList = new List<WeakReference>();
            _isEnableLongKey = true;

            /**
             *  SetGraphicQuality 상태를 추후 확인해야 하기 때문에 플래그를 활성화 합니다.
             */
            m_isFirstSetGraphicQuality = true;
            // Fills _currentOptionValues with defaults once. LoadFromFile may write those defaults
            // straight to disk if no readable file exists yet.
            InitUserDataHandler();
            // _isOptionLoaded is still false throughout this call, so SetFPS and
            // RefreshForcedSetFPS return early while loading. The first frame rate set is the
            // plain 60/30/15 choice from SetFrameRate, not the lobby or combat adjustment.
            _isOptionLoaded = Load();
            if (!_isOptionLoaded) {
                Debug.LogError("Failed to load an option file.");
            }
            // Keeps the device screen from dimming or sleeping while the app is running.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        #endregion constructor

        #region get methods

        public bool IsLowQuality {
            get {
                // Index 2 is the lowest quality option, matching the case 2 branch in
                // OnSetForceGraphicQuality.
                return (OptionValues.graphicQuality == 2);
            }
        }

        public bool IsOptionLoaded {
            get {
                return _isOptionLoaded;
            }
        }

        public int PreloadCharacterModelCount {
            get {
                // The config key is the name with the quality index appended, for example
                // "preloadCharacterModelCount1" for medium. When the lookup returns -1, the
                // built-in table is used instead: 6 for high or any unknown index, 4 for medium, 2
                // for low.
                int nCount = CorgiStaticData.Instance.GetConfig("preloadCharacterModelCount" + OptionValues.graphicQuality);
                if (nCount == -1) {
                    switch (OptionValues.graphicQuality) { // high
                        default: nCount = 6; break;
                        case 2: nCount = 2; break; // low
                        case 1: nCount = 4; break; // mid
                    }
                }
                return nCount;
            }
        }

        public int MaxCharacterModelCount {
            get {
                // Falls back when the lookup returns -1: 9 for high or any unknown index, and 7
                // for both medium and low.
                int nCount = CorgiStaticData.Instance.GetConfig("maxCharacterModelCount" + OptionValues.graphicQuality);
                if (nCount == -1) {
                    switch (OptionValues.graphicQuality) { // high
                        default: nCount = 9; break;
                        case 1: // mid
                        case 2: nCount = 7; break; // low
                    }
                }
                return nCount;
            }
        }

        public int MaxDisposeWaitingCount {
            get {
                int nCount = CorgiStaticData.Instance.GetConfig("maxDisposeWaitingCount" + OptionValues.graphicQuality);
                if (nCount == -1) {
                    // Half of MaxCharacterModelCount, truncated toward zero. Without config
                    // entries, high gives 9 * 0.5 = 4.5, which becomes 4, and medium or low give 7
                    // * 0.5 = 3.5, which becomes 3.
                    nCount = (int)((float)MaxCharacterModelCount * 0.5f);
                }
                return nCount;
            }
        }

        public int MaxAttackedEffectObjectCount {
            get {
                int nCount = CorgiStaticData.Instance.GetConfig("maxAttackedEffectObjectCount" + OptionValues.graphicQuality);
                if (nCount == -1) {
                    switch (OptionValues.graphicQuality) { // high
                        default: nCount = 4; break;
                        case 2: nCount = 1; break; // low
                        case 1: nCount = 2; break; // mid
                    }
                }
                return nCount;
            }
        }

        public bool DisposeUnusedCharacterModelWhenCombatStart {
            get {
                // When the per-quality lookup returns -1, the value becomes 1 whatever the quality
                // index, so the property is true by default. Any configured value other than 1
                // makes it false.
                int nValue = CorgiStaticData.Instance.GetConfig("disposeUnusedCharModelWhenCombatStart" + OptionValues.graphicQuality);
                if (nValue == -1) {
                    switch (OptionValues.graphicQuality) {
                        case 0: // high
                        case 1: // mid
                        case 2: // low
                            break;
                    }
                    nValue = 1;
                }
                return ((nValue == 1) ? true : false);
            }
        }

        public bool DisposeLowWeightCharacterModel {
            get {
                int nValue = CorgiStaticData.Instance.GetConfig("disposeLowWeightCharacterModel");
                // 강제로 1 => -1 로 바꿈, 현재 SpecData에 -1 이 입력되어 있음.
                return ((nValue == 1 || nValue == -1) ? true : false);
            }
        }

        public int HudTextEntryCountPerUnit {
            get {
                int nCount = CorgiStaticData.Instance.GetConfig("hudTextEntryCountPerUnit" + OptionValues.graphicQuality);
                // Unlike the other limits, this falls back on any value of zero or below, not only
                // -1. Index 0 gives 10 and index 1 gives 7; low and any other index give 3.
                if (nCount <= 0) {
                    switch (OptionValues.graphicQuality) {
                        case 0: nCount = 10; break; // high
                        case 1: nCount = 7; break; // mid
                        default: nCount = 3; break; // low
                    }
                }
                return nCount;
            }
        }

        public OptionValues OptionValues {
            get {
                return this._currentOptionValues;
            }
            set {
                this._currentOptionValues = value;
            }
        }

        /// <summary>
        /// CombatOptionValues is a struct, so the getter returns a detached snapshot of five
        /// fields. Changing the snapshot has no effect until it is assigned back through the
        /// setter.
        /// </summary>
        public CombatOptionValues CombatOptionValues {
            get {
                CombatOptionValues newCombatOptionValues;
                newCombatOptionValues.bgmVolume = _currentOptionValues.bgmVolume;
                newCombatOptionValues.sfxVolume = _currentOptionValues.sfxVolume;
                newCombatOptionValues.combatSpeed = _currentOptionValues.combatSpeed;
                newCombatOptionValues.displayMonsterName = _currentOptionValues.displayMonsterName;
                newCombatOptionValues.displayPercent = _currentOptionValues.displayPercent;
                return newCombatOptionValues;
            }

            // Copies the five fields back into the shared store. It does not save, apply the
            // values to audio or time scale, or notify observers.
            set {
                _currentOptionValues.bgmVolume = value.bgmVolume;
                _currentOptionValues.sfxVolume = value.sfxVolume;
                _currentOptionValues.combatSpeed = value.combatSpeed;
                _currentOptionValues.displayMonsterName = value.displayMonsterName;
                _currentOptionValues.displayPercent = value.displayPercent;
            }
        }

        public LangType CurrentLanguageTextType {
            get {
                return _currentOptionValues.languageText;
            }
        }

        protected LangType CurrentLangTextType {
            get {
                return _currentOptionValues.languageText;
            }

            // Setting the text language also pushes it into DefaultLanguage and the static string
            // table, so lookups switch immediately, not only on the next ApplyOption.
            set {
                _currentOptionValues.languageText = value;
                DefaultLanguage.Lang = value;
                CorgiStaticStringData.Instance.Lang = value;
            }
        }

        protected LangType CurrentLangVoiceType {
            get {
                return _currentOptionValues.languageVoice;
            }

            set {
                _currentOptionValues.languageVoice = value;
            }
        }

        public float BGMVolume {
            get {
                return _currentOptionValues.bgmVolume;
            }
        }

        public float SfxVolume {
            get {
                return _currentOptionValues.sfxVolume;
            }
        }

        public int CombatSpeed {
            get {
                return _currentOptionValues.combatSpeed;
            }
        }

        public bool DisplayMonsterName {
            get {
                return _currentOptionValues.displayMonsterName;
            }
        }

        public bool DisplayUnitHPPercent {
            get {
                return _currentOptionValues.displayPercent;
            }
        }

        public bool AlwaysShowStory {
            get {
                return _currentOptionValues.alwaysShowStory;
            }
        }

        public bool DisplayChatingPreview {
            get {
                return _currentOptionValues.displayChatingPreview;
            }
        }

        /// <summary>
        /// A runtime-only switch. It is not part of the JSON and is not persisted.
        /// </summary>
        public bool IsEnableLongKey {
            get {
                return _isEnableLongKey;
            }
            set {
                _isEnableLongKey = value;
            }
        }

        /// <summary>
        /// Each of these UI choice setters stores the value and calls SaveOptionDelayed. For
        /// example, changing three sort types within 0.2 seconds produces a single file write 0.5
        /// seconds after the first change, and that write contains all three values.
        /// </summary>
        public SocialSortType FriendSortType {
            get {
                return _currentOptionValues.friendSortType;
            }
            set {
                _currentOptionValues.friendSortType = value;
                SaveOptionDelayed();
            }
        }

        public SocialSortType PartySortType {
            get {
                return _currentOptionValues.partySortType;
            }
            set {
                _currentOptionValues.partySortType = value;
                SaveOptionDelayed();
            }
        }

        public SocialSortType PartyFriendSortType {
            get {
                return _currentOptionValues.partyFriendSortType;
            }
            set {
                _currentOptionValues.partyFriendSortType = value;
                SaveOptionDelayed();
            }
        }

        public ItemSortType AllSortType {
            get {
                return _currentOptionValues.allSortType;
            }
            set {
                _currentOptionValues.allSortType = value;
                SaveOptionDelayed();
            }
        }

        public ItemSortType EquipSortType {
            get {
                return _currentOptionValues.equipSortType;
            }
            set {
                _currentOptionValues.equipSortType = value;
                SaveOptionDelayed();
            }
        }

        public ItemSortType ScrollSortType {
            get {
                return _currentOptionValues.scrollSortType;
            }
            set {
                _currentOptionValues.scrollSortType = value;
                SaveOptionDelayed();
            }
        }

        public ItemSortType EtcSortType {
            get {
                return _currentOptionValues.etcSortType;
            }
            set {
                _currentOptionValues.etcSortType = value;
                SaveOptionDelayed();
            }
        }

        public ItemSortType SkillEnhanceSortType {
            get {
                return _currentOptionValues.skillEnhanceSortType;
            }
            set {
                _currentOptionValues.skillEnhanceSortType = value;
                SaveOptionDelayed();
            }
        }
        /// <summary>
        /// Unlike the sort setters, the two season properties do not schedule a save, and
        /// SaveAsFile leaves them out of the file. They only leave memory through the public
        /// GetUserData().
        /// </summary>
        public bool EnterSeason2 
        {
            get
            {
                return _currentOptionValues.enterSeason2;
            }
            set
            {
                if (_currentOptionValues.enterSeason2 !=value )
                {
                    _currentOptionValues.enterSeason2 = value;
                }
            }
        }
        public SeasonType ActiveSeasonType
        {
            get
            {
                return _currentOptionValues.activeSeasonType;
            }
            set
            {
                _currentOptionValues.activeSeasonType = value;
            }
        }

        public CharacterType tokenShopCharacterType {
            get {
                return _currentOptionValues.tokenShopCharacterType;
            }
            set {
                _currentOptionValues.tokenShopCharacterType = value;
                SaveOptionDelayed();
            }
        }

        public int tokenShopTier {
            get {
                return _currentOptionValues.tokenShopTier;
            }
            set {
                _currentOptionValues.tokenShopTier = value;
                SaveOptionDelayed();
            }
        }

        /// <summary>
        /// If the tab list was never created, the call does nothing and nothing is saved. Otherwise
        /// the list records the choice and a delayed save follows.
        /// </summary>
        public void SetTierDungeonGroupTab(long tierDungeonGroupCode, DungeonGrade tab) {
            if (_currentOptionValues.tierDungeonTabList == null) {
                return;
            }
            _currentOptionValues.tierDungeonTabList.setDungeonGradeTab(tierDungeonGroupCode, tab);
            SaveOptionDelayed();
        }

        /// <summary>
        /// Returns DIFF_B when there is no tab list; otherwise the list decides the tab for that
        /// group code.
        /// </summary>
        public DungeonGrade GetTierDungeonGroupTab(long tierDungeonGroupCode) {
            if (_currentOptionValues.tierDungeonTabList == null) {
                return DungeonGrade.DIFF_B;
            }
            return _currentOptionValues.tierDungeonTabList.getDungeonGradeTab(tierDungeonGroupCode);
        }
        #endregion get methods

        /// <summary>
        /// Returns true unconditionally, so a caller only learns that the instance exists.
        /// </summary>
        public bool CheckInstance() {
            return true;
        }

        #region IUserDataHandler

        /// <summary>
        /// Guarded by _init, so the defaults are written only on the first call. Later calls cannot
        /// wipe values that were parsed from the file.
        /// </summary>
        public void InitUserDataHandler() {
            if (!_init) {
                _init = true;
                _currentOptionValues.Init();
            }
        }

        /// <summary>
        /// Applies the current values only after a successful parse. A failed parse leaves the
        /// system settings as they were.
        /// </summary>
        public void OnParseFinished(bool success) {
            if (success) {
                ApplyOption();
            }
        }

        /// <summary>
        /// On success, LoadFromFile has already applied the options, so this applies them a second
        /// time. That is harmless for graphics because of the first-call guard. On failure, Reset
        /// writes the current in-memory values over the file and tries to read it again.
        /// </summary>
        public bool Load() {
            if (LoadFromFile()) {
                ApplyOption();
                return true;
            }
            return Reset();
        }

        /// <summary>
        /// Applies the options before writing them, so the running game and the file agree. Returns
        /// false only when SaveAsFile caught an exception.
        /// </summary>
        public bool Save() {
            ApplyOption();
            if (!SaveAsFile()) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites the file with whatever is currently in memory, normally the Init defaults,
        /// and returns whether reading it back succeeded.
        /// </summary>
        public bool Reset() {
            CreateNewFile();
            return LoadFromFile();
        }

        #endregion IUserDataHandler

        #region option usage


        /**
         *  SetGraphicQuality 상태를 추후 확인해야 하기 때문에 플래그를 활성화 합니다.
         */
        protected bool m_isFirstSetGraphicQuality;
        /// <summary>
        /// Only the first call for each instance takes effect; the flag is raised in the
        /// constructor. Later calls, including every later ApplyOption, are ignored, so changing
        /// graphicQuality at runtime needs OnSetForceGraphicQuality, as SetDefaultGraphicQuality
        /// does.
        /// </summary>
        public void SetGraphicQuality(int optionIndex) {

            if( m_isFirstSetGraphicQuality == false )
            {
                return;
            }
            m_isFirstSetGraphicQuality = false;

            OnSetForceGraphicQuality( optionIndex );
        }


        private void OnSetForceGraphicQuality( int optionIndex )
        { 
            
            // Maps the option index onto Unity's own quality level list. Low is level 1 when there
            // are at least two levels; high is the last level.
            string[] GraphicQualityList = QualitySettings.names;
            // For six levels (0 to 5): low = min(5, 1) = 1 and high = max(5, 0) = 5. With a single
            // level, both become 0.
            int lowGraphicQualityLevel = System.Math.Min(GraphicQualityList.Length - 1, 1);
            int highGraphicQualityLevel = System.Math.Max(GraphicQualityList.Length - 1, 0);
            int selectedGraphicQualityLevel = 0;

            switch (optionIndex) {
                case 0: // High
                    selectedGraphicQualityLevel = highGraphicQualityLevel;
                    break;
                case 1: // Medium
                default:
                    // Medium is the rounded midpoint between low and high; for six levels that is
                    // 1 + (5 - 1) / 2 = 3. Any unknown index also lands here because default
                    // shares this branch.
                    selectedGraphicQualityLevel = Mathf.RoundToInt(lowGraphicQualityLevel + (highGraphicQualityLevel - lowGraphicQualityLevel) / 2f);
                    break;
                case 2: // Low
                    selectedGraphicQualityLevel = lowGraphicQualityLevel;
                    break;
            }
            Debug.Log(CorgiString.Format("QualitySettings : {0}/{1} ", QualitySettings.GetQualityLevel(), selectedGraphicQualityLevel));
            // Skips SetQualityLevel when the level is already active. The false argument tells
            // Unity not to apply expensive changes such as anti-aliasing immediately.
            if (QualitySettings.GetQualityLevel() != selectedGraphicQualityLevel) {
                QualitySettings.SetQualityLevel(selectedGraphicQualityLevel, false);
            }
        }

        public void SetFrameRate(int optionIndex) {

            // Turns off vertical sync, because Unity ignores targetFrameRate while vSyncCount is
            // non-zero.
            if (QualitySettings.vSyncCount != 0) {
                QualitySettings.vSyncCount = 0;
            }

            // Index 0 gives 60, index 2 gives 15, and 1 or any other index gives 30.
            switch (optionIndex) {
                case 0: // High - 60 FPS
                    Application.targetFrameRate = 60;
                    break;
                default:
                case 1: // Medium - 30 FPS
                    Application.targetFrameRate = 30;
                    break;
                case 2: // Low - 15 FPS
                    Application.targetFrameRate = 15;
                    break;
            }

            // After the base rate is set, the lobby or combat adjustment is applied. For option 0
            // outside combat, the rate goes 60 and then 30. In combat it stays at 60.
            if (Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat) {
                RefreshForcedSetFPS(false);
            }
            else {
                RefreshForcedSetFPS(true);
            }
        }

        /// <summary>
        /// Does nothing before the first successful load. Otherwise it snaps the request down to
        /// one of three rates: 45 becomes 30, 29 becomes 15, and 120 becomes 60.
        /// </summary>
        public void SetFPS(int fps) {
            if (!_isOptionLoaded) {
                return;
            }
            // 여기에 들어오면 무조건 영구적으로 세팅합니다.
            if (fps >= 60) {
                Application.targetFrameRate = 60;
            }
            else if (fps >= 30) {
                Application.targetFrameRate = 30;
            }
            else {
                Application.targetFrameRate = 15;
            }
        }

        /// <summary>
        /// Pauses the AudioListener and sets its global volume together, so muting silences all
        /// audio through the listener, whatever the separate BGM and SFX volumes are.
        /// </summary>
        public void SetMute(bool mute) {
            if (mute) {
                AudioListener.pause = true;
                AudioListener.volume = 0.0f;
            }
            else {
                AudioListener.pause = false;
                AudioListener.volume = 1.0f;
            }
        }

        /// <summary>
        /// Only index 2 speeds combat up, to 1.3x time scale. Indexes 0, 1 and any other value all
        /// give normal speed.
        /// </summary>
        public void SetCombatSpeed(int optionIndex) {

            switch (optionIndex) {
                case 0:  // Normal Speed
                    Singleton<GamePhaseManager>.Instance.CombatTimeScale = 1.0f;
                    break;
                case 1:  // Normal Speed 2
                    Singleton<GamePhaseManager>.Instance.CombatTimeScale = 1.0f;
                    break;
                case 2:  // Fast
                    Singleton<GamePhaseManager>.Instance.CombatTimeScale = 1.3f;
                    break;
                default: // Normal Speed
                    Singleton<GamePhaseManager>.Instance.CombatTimeScale = 1.0f;
                    break;
            }
        }

        public void SetBGMVolume(float volume) {
            // Clamps the volume to the range 0 to 1, so 1.5 becomes 1 and -0.2 becomes 0. If no
            // SoundManager exists yet, nothing is applied, but the stored option keeps its value
            // for the next ApplyOption.
            volume = Math.Min(Math.Max(0.0f, volume), 1.0f);
            if (SoundManager.instance != null) {
                SoundManager.instance.BgmVolume = volume;
            }
        }

        public void SetSFXVolume(float volume) {
            // Same clamping as BGM. The NGUI volume below is set even when there is no
            // SoundManager.
            volume = Math.Min(Math.Max(0.0f, volume), 1.0f);
            if (SoundManager.instance != null) {
                SoundManager.instance.SeVolume = volume;
            }
            NGUITools.soundVolume = volume * 2;		// NGUI 버튼 사운드의 경우 2배 키워서 described되어있다. NGUITools.soundVolume = 1; 참조.
        }

        public void SetServer(string server) {

        }

        public void SetLanguageText(string lan) {

        }

        public void SetLanguageVoice(string lan) {

        }

        public void SetDisplayName(bool isOn) {

        }

        public void SetDisplayPercent(bool isOn) {

        }

        public void SetAlimVibration(bool isOn) {
            Singleton<CorgiHiveHelper>.Instance.SetPushVibrate(isOn);
        }

        /// <summary>
        /// One option switches two push channels, explore and timetable, together.
        /// </summary>
        public void SetAlimExploreEnd(bool isOn) {
            Singleton<CorgiHiveHelper>.Instance.SetPushOnOff_Explore(isOn);
            Singleton<CorgiHiveHelper>.Instance.SetPushOnOff_TimeTable(isOn);


        }

        public void SetAlimMail(bool isOn) {
        }
        public void SetAlimNightNotice(bool isOn) {
        }
        public void SetAlimRaidBoss(bool isOn) {
        }
        public void SetAlwaysShowStory(bool isOn) {
        }

        public void SetDisplayChatingPreview(bool isOn) {
        }

        public void SetAlimPushOn(bool isOn) {
        }

        public void SetPushServerSettings(bool isPush, bool isNotice, bool isNightNotice) {

            DebugUtils.LogWarningForce("SetPushServerSettings : " + isPush + ", " + isNotice + ", " + isNightNotice);
            // Only when the text language is Korean is the night-notice flag passed to the push
            // helper. For other languages the two-argument overload is used and the night-notice
            // setting is not sent.
            if (CurrentLanguageTextType == LangType.ko) {
                Singleton<CorgiHiveHelper>.Instance.SetPushOnOff(isPush, isNotice, isNightNotice);
            }
            else {
                Singleton<CorgiHiveHelper>.Instance.SetPushOnOff(isPush, isNotice);
            }

        }

        public void SetDefaultGraphicQuality(int i_nDefaultGraphicQuality) {
            // Higher numbers mean lower quality, with 2 as low. For example, with a stored quality
            // of 0 and a device default of 2, the quality drops to 2, is forced onto the engine
            // and is written to disk at once. With a stored quality of 2 and a default of 1, only
            // defaultGraphicQuality changes.
            if (_currentOptionValues.defaultGraphicQuality != i_nDefaultGraphicQuality) {
                _currentOptionValues.defaultGraphicQuality = i_nDefaultGraphicQuality;

                // 현재 이미 저장된 값보다 디바이스의 용량이 더 낮으면 디바이스 값으로 다시 세팅함
                if (_currentOptionValues.defaultGraphicQuality > _currentOptionValues.graphicQuality) {
                    // Calls the forcing method directly because SetGraphicQuality ignores every
                    // call after the first, and writes the file without waiting for the delayed
                    // save.
                    _currentOptionValues.graphicQuality = _currentOptionValues.defaultGraphicQuality;
                    OnSetForceGraphicQuality(_currentOptionValues.defaultGraphicQuality);
                    SaveAsFile();
                }
            }
        }
        #endregion option usage

        #region load & save

        /// <summary>
        /// Not a template. It serialises the current in-memory values, so what the new file holds
        /// depends on what has already been parsed or set.
        /// </summary>
        private void CreateNewFile() {
            SaveAsFile();
        }

        private bool LoadFromFile() {
            // An unreadable file is replaced before reading, so a first run reads back the
            // defaults it has just written.
            if (!CorgiFile.CanRead(OPTION_FILE_NAME)) {
                CreateNewFile();
            }

            string optionJson = CorgiFile.ReadStringFromFile(OPTION_FILE_NAME);
            // A null read means loading failed, so Load falls back to Reset.
            if (optionJson != null) {
                JSONObject jsonObject = new JSONObject(optionJson);
                // The ParseUserData shown always returns true, so in practice success depends only
                // on the read. The second parser also returns true regardless of whether its
                // UI-option parsing succeeded.
                if (ParseUserData(jsonObject)) {
                    ParseUserDataInClient(jsonObject);
                    ApplyOption();
                    return true;
                }
            }
            return false;
        }

        private void SaveOptionDelayed() {
            if (_saving != null) {
                return;
            }
            // Only one save is pending at a time; calls made while it waits return early. The
            // write still includes their changes because SaveAsFile serialises the current values
            // when the timer fires.
            _saving = LeanTween.delayedCall(0.5f, new Action(SaveOptionNow));
        }

        private void SaveOptionNow() {
            // The handle is cleared before writing, so a setter called during or after the write
            // schedules a new save and is not lost.
            _saving = null;
            SaveAsFile();
        }

        private bool SaveAsFile() {
            if (string.IsNullOrEmpty(OPTION_FILE_NAME)) {
                return false;
            }
            bool success;
            // Any exception from building or writing the JSON is swallowed and reported only as
            // false.
            try
            {
                // forServer false leaves out the season fields, so the local file carries every
                // option except those two.
                JSONObject userDataJSON = GetUserData(false);

                CorgiFile.WriteStringToFile(userDataJSON.print(), OPTION_FILE_NAME);
                success = true;
            }
            catch
            {
                success = false;
            }

            return success;
        }

        #endregion load & save


        // apply current loaded options to system(all good things start here)
        // call this when you loaded options successfully from a file or default
        public void ApplyOption() {
            // Engine settings are applied first, then audio, display, and push settings. Notify
            // runs last so that observers see the fully applied state.
            SetGraphicQuality(_currentOptionValues.graphicQuality);
            SetFrameRate(_currentOptionValues.frameRate);

            SetMute(_currentOptionValues.mute);
            SetCombatSpeed(_currentOptionValues.combatSpeed);
            SetBGMVolume(_currentOptionValues.bgmVolume);
            SetSFXVolume(_currentOptionValues.sfxVolume);

            SetServer(_currentOptionValues.server);
            SetLanguageText(OptionConst.GetLangString(_currentOptionValues.languageText));
            SetLanguageVoice(OptionConst.GetLangString(_currentOptionValues.languageVoice));
            SetDisplayName(_currentOptionValues.displayMonsterName);
            SetDisplayPercent(_currentOptionValues.displayPercent);
            SetDisplayChatingPreview(_currentOptionValues.displayChatingPreview);

            SetAlimVibration(_currentOptionValues.alimVibration);
            SetAlimExploreEnd(_currentOptionValues.alimGame);
            SetAlimMail(_currentOptionValues.alimNotice);
            SetAlimNightNotice(_currentOptionValues.alimNightNotice);
            SetAlwaysShowStory(_currentOptionValues.alwaysShowStory);

            SetAlimPushOn(_currentOptionValues.alimPushOn);     // Hive
            SetPushServerSettings(_currentOptionValues.alimPushOn, _currentOptionValues.alimNotice, _currentOptionValues.alimNightNotice);

            // Called on every apply, including both applies made during Load, so observers may
            // receive duplicate updates with unchanged values.
            Notify();
        }

        #region observer

        /// <summary>
        /// Ignores null and observers that are already listed, comparing by reference. Weak
        /// references let an observer be collected without calling Detach; its dead entry stays in
        /// the list and is skipped.
        /// </summary>
        public void Attach(IOptionObserver observer) {
            if (observer == null) {
                return;
            }

            if (_optionObserverList != null) {
                for (int i = 0; i < _optionObserverList.Count; i++) {
                    if (_optionObserverList[i] == null) {
                        continue;
                    }
                    var objectToCheck = _optionObserverList[i].Target as IOptionObserver;
                    if (objectToCheck == observer) {
                        return;
                    }
                }
            }

            // Attaching the same observer again after it has been collected creates a new entry,
            // because a dead reference's Target no longer matches.
            _optionObserverList.Add(new WeakReference(observer));
        }

        public void Detach(IOptionObserver observer) {
            if (observer == null) {
                return;
            }

            if (_optionObserverList != null) {
                // Walks the list backwards so that RemoveAt does not shift entries that have not
                // been checked yet. All matching entries are removed, and dead entries are left in
                // place.
                for (int i = _optionObserverList.Count; i-- > 0; ) {
                    if (_optionObserverList[i] == null) {
                        continue;
                    }
                    var objectToCheck = _optionObserverList[i].Target as IOptionObserver;
                    if (objectToCheck == observer) {
                        _optionObserverList.RemoveAt(i);
                    }
                }
            }
        }

        protected void Notify() {
            if (_optionObserverList != null) {
                for (int i = 0; i < _optionObserverList.Count; i++) {
                    if (_optionObserverList[i] == null) {
                        continue;
                    }
                    // A collected observer gives a null Target and is skipped silently.
                    var objectToCheck = _optionObserverList[i].Target as IOptionObserver;
                    if (objectToCheck != null) {
                        objectToCheck.UpdateOptionChange();
                    }
                }
            }
        }

        #endregion observer



        /// <summary>
        /// Each field is overwritten only when its key is present with the expected JSON type. A
        /// missing or mistyped key keeps the current value, so a partial file merges over the
        /// defaults and does not reset them.
        /// </summary>
        public bool ParseUserData(JSONObject data) {
            // bgm volume
            if (CorgiJson.IsValidDouble(data, BGM_VOLUME_KEY)) {
                _currentOptionValues.bgmVolume = (float)CorgiJson.ParseDouble(data, BGM_VOLUME_KEY);
            }
            // sfx volume
            if (CorgiJson.IsValidDouble(data, SFX_VOLUME_KEY)) {
                _currentOptionValues.sfxVolume = (float)CorgiJson.ParseDouble(data, SFX_VOLUME_KEY);
            }
            // mute
            if (CorgiJson.IsValidBool(data, MUTE_KEY)) {
                _currentOptionValues.mute = CorgiJson.ParseBool(data, MUTE_KEY);
            }

            // 이하 하이브 연동 정보
            // server
            if (CorgiJson.IsValidString(data, SERVER_KEY)) {
                _currentOptionValues.server = CorgiJson.ParseString(data, SERVER_KEY);
            }

            // Monster Name
            if (CorgiJson.IsValidBool(data, DISPLAY_MONSTER_NAME_KEY)) {
                _currentOptionValues.displayMonsterName = CorgiJson.ParseBool(data, DISPLAY_MONSTER_NAME_KEY);
            }

            // Monster Percent
            if (CorgiJson.IsValidBool(data, DISPLAY_PERCENT_KEY)) {
                _currentOptionValues.displayPercent = CorgiJson.ParseBool(data, DISPLAY_PERCENT_KEY);
            }

            // Chating Preview
            if (CorgiJson.IsValidBool(data, DISPLAY_CHATING_PREVIEW_KEY)) {
                _currentOptionValues.displayChatingPreview = CorgiJson.ParseBool(data, DISPLAY_CHATING_PREVIEW_KEY);
            }
            // Alim_Vibration
            if (CorgiJson.IsValidBool(data, ALIM_VIBRATION_KEY)) {
                _currentOptionValues.alimVibration = CorgiJson.ParseBool(data, ALIM_VIBRATION_KEY);
            }

            //Always show story
            if (CorgiJson.IsValidBool(data, ALWAYS_SHOW_STORY_KEY)) {
                _currentOptionValues.alwaysShowStory = CorgiJson.ParseBool(data, ALWAYS_SHOW_STORY_KEY);
            }

            // Alim_Game
            if (CorgiJson.IsValidBool(data, ALIM_EXPLORE_END_KEY)) {
                _currentOptionValues.alimGame = CorgiJson.ParseBool(data, ALIM_EXPLORE_END_KEY);
            }

            // Alim_Mail
            if (CorgiJson.IsValidBool(data, ALIM_MAIL_KEY)) {
                _currentOptionValues.alimNotice = CorgiJson.ParseBool(data, ALIM_MAIL_KEY);
            }

            // Alim_Night_Notice
            if (CorgiJson.IsValidBool(data, ALIM_NIGHT_NOTICE_KEY)) {
                _currentOptionValues.alimNightNotice = CorgiJson.ParseBool(data, ALIM_NIGHT_NOTICE_KEY);
            }

            // Alim_Push_On
            if (CorgiJson.IsValidBool(data, ALIM_PUSH_ON)) {
                _currentOptionValues.alimPushOn = CorgiJson.ParseBool(data, ALIM_PUSH_ON);
            }

            //Season 2
            if(CorgiJson.IsValidBool(data,ENTER_SEASON2))
            {
                _currentOptionValues.enterSeason2 = CorgiJson.ParseBool(data, ENTER_SEASON2);
            }
            if (CorgiJson.IsValidString(data, ACTIVE_SEASON_TYPE))
            {
                _currentOptionValues.activeSeasonType = (SeasonType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SeasonType), CorgiJson.ParseString(data, ACTIVE_SEASON_TYPE));
            }
            // Returns true even when no key matched; an empty JSON object counts as a successful
            // parse.
            return true;
        }
        // 최초1회만 로딩되는 옵션값을 추가하시려면 여기에.
        public bool ParseUserDataInClient(JSONObject data) {
            // Graphic quality and frame rate are read here. This method is called only from
            // LoadFromFile, so these values come from the local file and not from the shared parse
            // path.
            if (CorgiJson.IsValidInt(data, GRAPHIC_QUALITY_KEY)) {
                _currentOptionValues.graphicQuality = CorgiJson.ParseInt(data, GRAPHIC_QUALITY_KEY);
            }
            if (CorgiJson.IsValidInt(data, FRAME_RATE_KEY)) {
                _currentOptionValues.frameRate = CorgiJson.ParseInt(data, FRAME_RATE_KEY);
            }

            // language
            if (CorgiJson.IsValidString(data, LANGUAGE_KEY)) {
                string langKey = null;
                // Starts from the current language, so a string that is not a LangType name is
                // logged and the old value is kept.
                LangType newLangType = CurrentLangTextType;

                try {
                    langKey = CorgiJson.ParseString(data, LANGUAGE_KEY);
                    newLangType = (LangType)Enum.Parse(typeof(LangType), langKey);
                }
                catch {
                    Debug.LogError("failed to parse a LANGUAGE_KEY value as LangType : " + langKey);
                }
                // Always assigned through the setter, even after a failed parse, so
                // DefaultLanguage and the string table are resynchronised with the stored value.
                CurrentLangTextType = newLangType;
            }

            // language voice
            if (CorgiJson.IsValidString(data, LANGUAGE_VOICE_KEY)) {
                string langVolKey = null;
                LangType newLangVoltype = CurrentLangVoiceType;

                try {
                    langVolKey = CorgiJson.ParseString(data, LANGUAGE_VOICE_KEY);
                    newLangVoltype = (LangType)Enum.Parse(typeof(LangType), langVolKey);
                }
                catch {
                    Debug.LogError("failed to parse a LANGUAGE_KEY value as LangType : " + langVolKey);
                }
                CurrentLangVoiceType = newLangVoltype;
            }
            else {
                // With no voice key, the voice language follows the text language that was just
                // parsed. For example, a file with language "ko" and no voice key yields Korean
                // voice.
                CurrentLangVoiceType = CurrentLangTextType;
            }


            // The returned success flag is ignored; a UI-options parse error is only logged.
            ParseUIOptions(data);

            return true;
        }

        private bool ParseUIOptions(JSONObject data) {
            bool success = true;
            // A single try covers every UI field. If an exception occurs partway through, the
            // fields parsed before it keep their new values and the later ones keep their previous
            // values.
            try {
                // 전투 배속 
                if (CorgiJson.IsValidInt(data, COMBAT_SPEED)) {
                    _currentOptionValues.combatSpeed = CorgiJson.ParseInt(data, COMBAT_SPEED);
                }

                // 길드 정렬 타입 - 파티
                if (CorgiJson.IsValidString(data, PARTY_SORT_TYPE)) {
                    _currentOptionValues.partySortType = (SocialSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SocialSortType), CorgiJson.ParseString(data, PARTY_SORT_TYPE));
                }

                // 길드 정렬 타입 - 파티에서 친구팝업
                if (CorgiJson.IsValidString(data, PARTY_FRIEND_SORT_TYPE)) {
                    _currentOptionValues.partyFriendSortType = (SocialSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SocialSortType), CorgiJson.ParseString(data, PARTY_FRIEND_SORT_TYPE));
                }

                // 길드 정렬 타입 - 친구
                if (CorgiJson.IsValidString(data, FRIEND_SORT_TYPE)) {
                    _currentOptionValues.friendSortType = (SocialSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(SocialSortType), CorgiJson.ParseString(data, FRIEND_SORT_TYPE));
                }
                #region Storage

   
                // 창고 정렬 타입 - 전체(Normal)
                if (CorgiJson.IsValidString(data, ALL_SORT_TYPE)) {
                    _currentOptionValues.allSortType = (ItemSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ItemSortType), CorgiJson.ParseString(data, ALL_SORT_TYPE));
                }

                // 창고 정렬 타입 - 장비(Equip)
                if (CorgiJson.IsValidString(data, EQUIP_SORT_TYPE)) {
                    _currentOptionValues.equipSortType = (ItemSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ItemSortType), CorgiJson.ParseString(data, EQUIP_SORT_TYPE));
                }

                // 창고 정렬 타입 - 주문서(Scroll)
                if (CorgiJson.IsValidString(data, SCROLL_SORT_TYPE)) {
                    _currentOptionValues.scrollSortType = (ItemSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ItemSortType), CorgiJson.ParseString(data, SCROLL_SORT_TYPE));
                }

                // 창고 정렬 타입 - 기타(Etc)
                if (CorgiJson.IsValidString(data, ETC_SORT_TYPE)) {
                    _currentOptionValues.etcSortType = (ItemSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ItemSortType), CorgiJson.ParseString(data, ETC_SORT_TYPE));
                }

                // 창고 정렬 타입 - 각인(skill_enhance)
                if (CorgiJson.IsValidString(data, SKILL_ENHANCE_SORT_TYPE)) {
                    _currentOptionValues.skillEnhanceSortType = (ItemSortType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ItemSortType), CorgiJson.ParseString(data, SKILL_ENHANCE_SORT_TYPE));
                }
                #endregion Storage

                #region TokenShop
                if (CorgiJson.IsValidString(data, TOKEN_SHOP_CHARACTER_TYPE)) {
                    _currentOptionValues.tokenShopCharacterType = (CharacterType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(CharacterType), CorgiJson.ParseString(data, TOKEN_SHOP_CHARACTER_TYPE));
                }
                if (CorgiJson.IsValidInt(data, TOKEN_SHOP_TIER)) {
                    _currentOptionValues.tokenShopTier = CorgiJson.ParseInt(data, TOKEN_SHOP_TIER);
                }
                #endregion TokenShop
                #region TierDungeonTab
                // Uses the untyped validity check, so any present value is passed to ParseArray,
                // and the tab list rebuilds itself from that array.
                if (CorgiJson.IsValid(data, TIER_DUNGEON_TAB)) {
                    List<JSONObject> tabSettingList = CorgiJson.ParseArray(data, TIER_DUNGEON_TAB);
                    _currentOptionValues.tierDungeonTabList.Load(tabSettingList);
                }
                #endregion TierDungeonTab
            }
            catch {
                Debug.LogError("An error is occured on parsing UI Options.");
                success = false;
            }

            return success;
        }



        // OPTION_FILE_NAME 파일에 셋팅할 Json 데이터(userDataJSON) 를 가져온다.
        public JSONObject GetUserData() {
            // The public variant includes the two season fields, which the file-writing path
            // leaves out.
            return GetUserData(true);
        }

        // OPTION_FILE_NAME 파일에 셋팅할 Json 데이터(userDataJSON) 를 가져온다.
        private JSONObject GetUserData(bool forServer) {

            ///jsonUserData 를 OPTION_FILE_NAME 파일에 셋팅 
            JSONObject jsonUserData = new JSONObject();

            // Numbers and booleans are stored as JSON values, and enums are stored by name through
            // ToString. That matches the parsers, which read them back by name, so renaming an
            // enum member breaks reading old files for that field.
            jsonUserData.AddField(GRAPHIC_QUALITY_KEY, _currentOptionValues.graphicQuality);
            jsonUserData.AddField(FRAME_RATE_KEY, _currentOptionValues.frameRate);

            jsonUserData.AddField(BGM_VOLUME_KEY, _currentOptionValues.bgmVolume);
            jsonUserData.AddField(SFX_VOLUME_KEY, _currentOptionValues.sfxVolume);
            jsonUserData.AddField(MUTE_KEY, _currentOptionValues.mute);

            jsonUserData.AddField(SERVER_KEY, _currentOptionValues.server);
            jsonUserData.AddField(LANGUAGE_KEY, _currentOptionValues.languageText.ToString());
            jsonUserData.AddField(LANGUAGE_VOICE_KEY, _currentOptionValues.languageVoice.ToString());

            jsonUserData.AddField(DISPLAY_MONSTER_NAME_KEY, _currentOptionValues.displayMonsterName);
            jsonUserData.AddField(DISPLAY_PERCENT_KEY, _currentOptionValues.displayPercent);


            jsonUserData.AddField(ALIM_VIBRATION_KEY, _currentOptionValues.alimVibration);
            jsonUserData.AddField(ALWAYS_SHOW_STORY_KEY, _currentOptionValues.alwaysShowStory);
            jsonUserData.AddField(DISPLAY_CHATING_PREVIEW_KEY, _currentOptionValues.displayChatingPreview);
            jsonUserData.AddField(ALIM_EXPLORE_END_KEY, _currentOptionValues.alimGame);
            jsonUserData.AddField(ALIM_MAIL_KEY, _currentOptionValues.alimNotice);
            jsonUserData.AddField(ALIM_NIGHT_NOTICE_KEY, _currentOptionValues.alimNightNotice);
            // The raid-boss key is written from the same alimGame value as the explore-end key.
            jsonUserData.AddField(ALIM_RAID_BOSS, _currentOptionValues.alimGame);
            jsonUserData.AddField(ALIM_PUSH_ON, _currentOptionValues.alimPushOn);

            jsonUserData.AddField(COMBAT_SPEED, _currentOptionValues.combatSpeed);

            jsonUserData.AddField(PARTY_SORT_TYPE, _currentOptionValues.partySortType.ToString());
            jsonUserData.AddField(PARTY_FRIEND_SORT_TYPE, _currentOptionValues.partyFriendSortType.ToString());
            jsonUserData.AddField(FRIEND_SORT_TYPE, _currentOptionValues.friendSortType.ToString());

            jsonUserData.AddField(ALL_SORT_TYPE, _currentOptionValues.allSortType.ToString());
            jsonUserData.AddField(EQUIP_SORT_TYPE, _currentOptionValues.equipSortType.ToString());
            jsonUserData.AddField(SCROLL_SORT_TYPE, _currentOptionValues.scrollSortType.ToString());
            jsonUserData.AddField(ETC_SORT_TYPE, _currentOptionValues.etcSortType.ToString());
            jsonUserData.AddField(SKILL_ENHANCE_SORT_TYPE, _currentOptionValues.skillEnhanceSortType.ToString());

            jsonUserData.AddField(TOKEN_SHOP_CHARACTER_TYPE, _currentOptionValues.tokenShopCharacterType.ToString());

            jsonUserData.AddField(TOKEN_SHOP_TIER, _currentOptionValues.tokenShopTier);
            jsonUserData.AddField(TIER_DUNGEON_TAB, _currentOptionValues.tierDungeonTabList.getJson());

            // Adds the season fields only for the server payload, so they never reach
            // OptionConfig.json through SaveAsFile.
            if (forServer)
            {
                jsonUserData.AddField(ENTER_SEASON2, _currentOptionValues.enterSeason2);
                jsonUserData.AddField(ACTIVE_SEASON_TYPE, _currentOptionValues.activeSeasonType.ToString());
            }

            return jsonUserData;
        }









        /// <summary>
        /// Does nothing until the first load has finished. After that it adjusts the rate only when
        /// the frame-rate option is 0 (the 60 FPS choice). Every other choice keeps the rate
        /// SetFrameRate gave it.
        /// </summary>
        public void RefreshForcedSetFPS(bool isLobby) {
            if (!_isOptionLoaded) {
                return;
            }

            // force하게 FPS 변경
            if (this.OptionValues.frameRate == 0) {
                //로비에서만 먼저 30으로 바꾼다.
                if (isLobby) {
                    // In the lobby, a rate above 30 is lowered to 30, so the high option runs at
                    // 30 there. A rate of 30 or less is left unchanged.
                    if (Application.targetFrameRate > 30) {
                        SetFPS(30);
                    }
                }
                else {
                    // Outside the lobby, the high option is set back to 60.
                    SetFPS(60);
                }
            }
        }
    }
}
