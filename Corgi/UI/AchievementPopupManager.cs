/*
 * Shows the three-tab feat, achievement and ranking dialog, loading each tab's data from the
 * server the first time that tab is shown after the dialog was last closed. A tab button handler
 * switches the visible page, sends a request if the tab's IsInitialized flag is false, and the
 * response callback opens the dialog if needed and builds the rows. Feat and achievement rows are
 * cached as plain data, and only up to maxSlot slot objects are created. A UIWrapContent callback
 * rebinds those recycled slots from the cache by index while scrolling. Ranking rows are all
 * created by a coroutine into two UITables, and Close resets every tab so the next open fetches
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class AchievementPopupManager : DialogBase
    {
        public enum AchievementTabMenu
        {
            Feat = 0,
            Achievement,
            Ranking,
            Max,
        }

        public enum PopupType
        {
            Player=0,
            Friend,
        }

        public enum RankType
        {
            BestRecord = 0,
            WeekTopRecord,
        }

        /// <summary>
        /// Inspector-configured widgets for one tab page, plus the tab's load state, which the
        /// dialog reads in SwitchTab to decide whether to show the empty message.
        /// </summary>
        [System.Serializable]
        public class AchievementTabInfo
        {
            public AchievementTabMenu tabType;

            public UIScrollView scrollView;
            public UITable tableList;
            public UITable subtableList;

            public GameObject slotItemBase;
            public GameObject tabPage;
            public SocialTabButton tabButton;

            public UIWrapContent wrapContents;

            
            /// <summary>
            /// Set once a tab's list has been built, and reset for every tab by Close; the click
            /// handlers only send a server request while it is false.
            /// </summary>
            protected bool _init;
            public List<UILabel> labelList = new List<UILabel>();

            /// <summary>
            /// Only SetFeatList assigns this; SwitchTab reads it to choose between showing and
            /// hiding the empty message.
            /// </summary>
            protected bool _isEmpty = false;

            public bool IsInitialized
            {
                get { return _init; }
                set { _init = value; }
            }

            public bool IsEmpty
            {
                get { return _isEmpty; }
                set { _isEmpty = value; }
            }

            /// <summary>
            /// Hides the slot template so that only its instantiated copies show in the list.
            /// </summary>
            public void Awake()
            {
                slotItemBase.SetActive(false);
            }

            /// <summary>
            /// Shows or hides the page, the button's selected look and each extra label together,
            /// so a tab's parts never get out of step.
            /// </summary>
            public void SetActive(bool isActive)
            {
                tabPage.SetActive(isActive);
                tabButton.SetTabButton(isActive);
                foreach (UILabel label in labelList) {
                    label.gameObject.SetActive(isActive);
                }
            }

        }

        /// <summary>
        /// Cached data for one feat row, kept so that a recycled slot can be refilled when the wrap
        /// list scrolls it back into view.
        /// </summary>
        public class FeatItem
        {
            public FeatInfo featInfo;
            public int titleCode;
            public PopupType popupType;

            public void Set(FeatInfo info, int code, PopupType type)
            {
                this.featInfo = info;
                this.titleCode = code;
                this.popupType = type;
            }
        }

        /// <summary>
        /// Cached data for one achievement row, with the completed flag that decides how the slot
        /// is drawn.
        /// </summary>
        public class AchievementItem {
            public AchievementState achieveStat;
            public bool IsComplete;

            public void Set(AchievementState state, bool isComplete)
            {
                this.achieveStat = state;
                this.IsComplete = isComplete;
            }
        }

        // tab
        public List<AchievementTabInfo> TabInfoList = new List<AchievementTabInfo>();
        
        /// <summary>
        /// Slot objects actually instantiated for each list; the feat and achievement lists hold at
        /// most maxSlot entries, while the ranking list holds one per ranking row.
        /// </summary>
        private List<FeatScrollItem> FeatScrollItemList = new List<FeatScrollItem>();
        private List<RankingScrollItem> RankingScrollItemList = new List<RankingScrollItem>();
        private List<AchievementScrollItem> AchievementScrollItemList = new List<AchievementScrollItem>();

        /// <summary>
        /// Starts at Max, which matches no real tab, so the first SwitchTab call never takes its
        /// early return.
        /// </summary>
        private AchievementTabMenu currentTab = AchievementTabMenu.Max;

        /// <summary>
        /// Every feat and achievement row in display order; the wrap callbacks index these with the
        /// absolute value of realIndex.
        /// </summary>
        private List<FeatItem> _cachedFeatList = new List<FeatItem>();
        private List<AchievementItem> _cachedAchievementList = new List<AchievementItem>();
        /// <summary>
        /// Cap on slot objects per wrap list. With the default of 6 and 20 feats, six slots are
        /// created and the other 14 rows are shown by rebinding those six.
        /// </summary>
        public int maxSlot = 6;

        // empty message
        public UISprite emptyBg;
        public UILabel emptyTextLabel;

        public UIToggle firstTab;

        // gameobject
        public UILabel rankTipText;
        public GameObject abyssSlotItemBase;

        /// <summary>
        /// Counts of rows added since the last clear; they name the slots and set the wrap range,
        /// and they match the cache counts.
        /// </summary>
        private int _featAddNum;
        private int _achieveAddNum;

        private List<DungeonRankInfo> dungeonRankInfoList = new List<DungeonRankInfo>();
        private List<WeeklyRankInfo> weeklyRankInfoList = new List<WeeklyRankInfo>();

        /// <summary>
        /// Drops the parsed ranking data held by the dialog when the object goes away.
        /// </summary>
        private void OnDestroy()
        {
            dungeonRankInfoList.Clear();
            weeklyRankInfoList.Clear();
        }

        /// <summary>
        /// The widget type is assigned before base.Awake, and the dialog closes itself at the end,
        /// so it starts hidden with every tab uninitialized.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.AchievementDialog;
            base.Awake();

            foreach (var tabInfo in TabInfoList) {
                tabInfo.Awake();
                tabInfo.SetActive(false);
                if (tabInfo.tabType == AchievementTabMenu.Feat) {
                    // The feat and achievement pages recycle slots, so their wrap lists need a
                    // callback that refills a slot each time it is moved to a new index.
                    tabInfo.wrapContents.onInitializeItem = OnWrapContentFeatItem;
                }
                if (tabInfo.tabType == AchievementTabMenu.Achievement) {
                    tabInfo.wrapContents.onInitializeItem = OnWrapContentAchievementItem;
                }
            }

            HideEmptyMessage();

            if (null != abyssSlotItemBase) {
                abyssSlotItemBase.SetActive(false);
            }

            // The dialog title is the same for every tab and popup type.
            Title = GameDataString.GetLabelString("labelString_scene0_main_125");

            Close();
        }

        /// <summary>
        /// Opens the dialog on the given tab, for either the player's own data or a friend's.
        /// </summary>
        public void Open(AchievementTabMenu tab, PopupType popupType)
        {
            _useOpenCloseAnimation = true;

            // A friend's view shows only the feat page: other tab buttons are hidden and the feat
            // button's collider is turned off so it can't be clicked. No request is sent here, so
            // the caller is expected to fill the list through SetFeatList.
            if (popupType == PopupType.Friend) {
                NewTagIconManager.Instance.HideNew(NewTagIconType.GNB_Social);
                foreach (AchievementTabInfo tabInfo in TabInfoList) {
                    if (tabInfo != null && tabInfo.tabButton != null) {
                        UIButtonColor button = tabInfo.tabButton.GetComponent<UIButtonColor>();
                        if (button != null) {
                            if (tabInfo.tabType != AchievementTabMenu.Feat) {
                                button.gameObject.SetActive(false);
                            }
                            else {
                                button.GetComponent<Collider>().enabled = false;
                            }
                        }
                    }
                }
                SwitchTab(tab);
                base.Open();
            }
            else {
                // For the player, every tab button is restored. The click handler for the
                // requested tab sends the request, and the dialog is opened by that request's
                // callback, not here.
                foreach (AchievementTabInfo tabInfo in TabInfoList) {
                    if (tabInfo != null && tabInfo.tabButton != null) {
                        UIButtonColor button = tabInfo.tabButton.GetComponent<UIButtonColor>();
                        if (button != null) {
                            button.GetComponent<Collider>().enabled = true;
                            button.gameObject.SetActive(true);
                        }
                    }
                }
                switch (tab) {
                    case AchievementTabMenu.Feat:
                        OnClickFeatTabButton();
                        break;
                    case AchievementTabMenu.Ranking:
                        OnClickRankingTabButton();
                        break;
                    case AchievementTabMenu.Achievement:
                        OnClickAchievementTabButton();
                        break;
                }
            }

            // Marks the full-screen dialog as open on the character model set; Close clears the
            // same flag.
            CharacterModelSet gnbModel = GamePhaseManager.Instance.GetCharacterModelSet();
            if (gnbModel != null){
                gnbModel.IsGNBFullScreenDialogOpen = true;
            }
        }

        /// <summary>
        /// Makes the current tab's scroll panel visible once the open animation ends, in case
        /// CrtSetRanking had set its alpha to 0.
        /// </summary>
        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();
            foreach (AchievementTabInfo tabInfo in TabInfoList) {
                if (tabInfo != null) {
                    if (tabInfo.tabType == currentTab) {
                        tabInfo.scrollView.panel.alpha = 1.0f;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every tab is marked uninitialized, so reopening any tab requests its data again. The
        /// feat and achievement slots are destroyed here, while ranking slots are only cleared when
        /// CrtSetRanking next runs.
        /// </summary>
        public override void Close()
        {
            foreach (AchievementTabInfo tabInfo in TabInfoList) {
                if (tabInfo != null) {
                    tabInfo.IsInitialized = false;
                }
            }

            _useOpenCloseAnimation = false;
            ClearAchievementList();
            ClearFeatList();

            base.Close();

            CharacterModelSet gnbModel = GamePhaseManager.Instance.GetCharacterModelSet();
            if (gnbModel != null) {
                gnbModel.IsGNBFullScreenDialogOpen = false;
            }
        }

        /// <summary>
        /// Activates the selected page and deactivates all others. For a tab that was already
        /// loaded it restores the empty message from the stored IsEmpty flag. A tab that isn't
        /// loaded yet is left to its loader to decide.
        /// </summary>
        private void SwitchTab(AchievementTabMenu selectedTab)
        {
            if (currentTab == selectedTab) return;

            currentTab = selectedTab;
            foreach (AchievementTabInfo tabInfo in TabInfoList) {
                if (tabInfo != null) {
                    if (tabInfo.tabType == currentTab) {
                        tabInfo.SetActive(true);

                        if (tabInfo.IsInitialized) {
                            if (tabInfo.IsEmpty) {
                                ShowEmptyMessage(tabInfo.tabType);
                            } else {
                                HideEmptyMessage();
                            }
                        }
                    }
                    else {
                        tabInfo.SetActive(false);
                    }
                }
            }

            // 성취 탭 활성화시 새로운 업적이 있으면 끔.
            if (AchievementTabMenu.Feat == currentTab) {
                // Showing the feat page clears its new-content marker, and the menu marker is
                // cleared as well, but only when the social marker isn't also set.
                if (NewTagIconManager.Instance.IsNew(NewTagIconType.AchievementTab)) {
                    NewTagIconManager.Instance.HideNew(NewTagIconType.AchievementTab);
                    if (!NewTagIconManager.Instance.IsNew(NewTagIconType.GNB_Social)) {
                        NewTagIconManager.Instance.HideNew(NewTagIconType.MenuInEtc);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search for the tab config of the given type; returns null if no entry in
        /// TabInfoList has that type.
        /// </summary>
        private AchievementTabInfo GetTabInfo(AchievementTabMenu currentTab)
        {
            foreach (AchievementTabInfo tabInfo in TabInfoList) {
                if (tabInfo != null) {
                    if (tabInfo.tabType == currentTab) {
                        return tabInfo;
                    }
                }
            }
            return null;
        }

        private void HideEmptyMessage()
        {
            if (emptyBg != null) {
                emptyBg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only the feat and ranking tabs have their own text; for any other tab the label keeps
        /// whatever it last showed.
        /// </summary>
        private void ShowEmptyMessage(AchievementTabMenu currentTab)
        {
            if (emptyBg != null) {
                emptyBg.gameObject.SetActive(true);
                switch (currentTab) {
                    case AchievementTabMenu.Feat:
                        emptyTextLabel.text = GameDataString.GetString("FeatListEmptyText");
                        break;
                    case AchievementTabMenu.Ranking:
                        emptyTextLabel.text = GameDataString.GetString("RankListEmptyText");
                        break;
                }
            }
        }

        /// <summary>
        /// Sort comparer for dungeon ranks: a larger grade value comes first, and equal grades are
        /// ordered by ascending DungeonCode. Null entries go last. If either dungeon has no spec
        /// entry, -1 is returned.
        /// </summary>
        private int ComparerDungeonGrade(DungeonRankInfo a, DungeonRankInfo b)
        {

            if (a == null) return 1;
            if (b == null) return -1;

            // grade 작은 순 (a-b-c-d-e-f)
            var dungeonInfoA = Singleton<CorgiStaticData>.Instance.GetData(StaticData.tierDungeonInfo, a.DungeonCode) as SpecDungeonInfo;
            var dungeonInfoB = Singleton<CorgiStaticData>.Instance.GetData(StaticData.tierDungeonInfo, b.DungeonCode) as SpecDungeonInfo;
            if (dungeonInfoA == null) return -1;
            if (dungeonInfoB == null) return -1;

            if (dungeonInfoA.grade > dungeonInfoB.grade)
                return -1;
            else if (dungeonInfoA.grade < dungeonInfoB.grade)
                return 1;

            // Example: grades 2 and 2 with codes 5 and 3 give CompareCode, which returns 1, so
            // code 3 comes first.
            return CompareCode(a,b);
        }

        /// <summary>
        /// Ascending order of DungeonCode, with a null entry placed after a non-null one.
        /// </summary>
        private int CompareCode(DungeonRankInfo a, DungeonRankInfo b)
        {
            if (a == null) return 1;
            if (b == null) return -1;

            // code 작은 순 (1, 2, 3)
            if (a.DungeonCode < b.DungeonCode) return -1;
            else if (a.DungeonCode > b.DungeonCode) return 1;
            else return 0;
        }

        /// <summary>
        /// Rebuilds the ranking page from the server JSON. The main table gets the current abyss
        /// row, the current total row, the current dungeon rows sorted by ComparerDungeonGrade, and
        /// then the same three for the previous period. The sub table gets current and then
        /// previous weekly rows. The panel stays transparent until the end.
        /// </summary>
        private IEnumerator CrtSetRanking(JSONObject dungeonRanks)
        {
            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Ranking);
            if (tabInfo != null && tabInfo.scrollView != null) {
                tabInfo.scrollView.panel.alpha = 0.0f;
            }

            HideEmptyMessage();
            ClearScrollItemList(RankingScrollItemList);

            dungeonRankInfoList.Clear();
            weeklyRankInfoList.Clear();

            // Waits one frame after the old slots are destroyed so that they are gone before the
            // new ones are added and the tables repositioned.
            yield return 0;

            // 어비스
            if (CorgiJson.IsValid(dungeonRanks, "abyssRanks")) {
                var abyssRankInfo = new AbyssRankInfo();
                // The abyss row is only added when the JSON loads successfully. It uses its own
                // template, abyssSlotItemBase.
                if (abyssRankInfo.Load(dungeonRanks["abyssRanks"])) {

                    GameObject slot = Instantiate(abyssSlotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = tabInfo.tableList.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);
                    var slotRank = slot.GetComponent<RankingScrollItem>();

                    if (slotRank != null) {
                        slotRank.Set(abyssRankInfo, DungeonRankingState.Current);
                        RankingScrollItemList.Add(slotRank);
                    }
                }
            }

            // 랭킹 info 담기
            DungeonRankInfo totalRankInfo = null;
            foreach (var childJson in CorgiJson.ParseArray(dungeonRanks, "dungeonRanks")) {
                var dungeonRankInfo = new DungeonRankInfo();
                dungeonRankInfo.Load(childJson);

                // The same "dungeonRanks" array is parsed twice, once for Current and once for
                // Prev entries. An entry with DungeonCode > 0 becomes a per-dungeon row. One with
                // DungeonGroupCode > 0 becomes the total row, and if several match, the last one
                // wins.
                if (dungeonRankInfo.DungeonRankingState == DungeonRankingState.Current) {
                    if (dungeonRankInfo.DungeonCode > 0)
                        dungeonRankInfoList.Add(dungeonRankInfo);

                    if (dungeonRankInfo.DungeonGroupCode > 0) {
                        totalRankInfo = dungeonRankInfo;
                    }
                }

            }


            // 순서대로 소팅
            dungeonRankInfoList.Sort(ComparerDungeonGrade);

            // 총합 생성
            if (totalRankInfo != null) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                slot.transform.parent = tabInfo.tableList.transform;
                slot.transform.localScale = Vector3.one;

                slot.SetActive(true);
                var slotRank = slot.GetComponent<RankingScrollItem>();

                if (slotRank != null) {
                    slotRank.Set(totalRankInfo);
                    RankingScrollItemList.Add(slotRank);
                }

            }

            // 랭킹슬롯 생성
            for (int i = 0; i < dungeonRankInfoList.Count; i++) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                slot.transform.parent = tabInfo.tableList.transform;
                slot.transform.localScale = Vector3.one;

                slot.SetActive(true);
                var slotRank = slot.GetComponent<RankingScrollItem>();

                if (slotRank != null) {
                    slotRank.Set(dungeonRankInfoList[i]);
                    RankingScrollItemList.Add(slotRank);
                }
            }
            

            // 어비스
            if (CorgiJson.IsValid(dungeonRanks, "abyssPreviousRanks")) {
                var abyssRankInfo = new AbyssRankInfo();
                if (abyssRankInfo.Load(dungeonRanks["abyssPreviousRanks"])) {

                    GameObject slot = Instantiate(abyssSlotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = tabInfo.tableList.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);
                    var slotRank = slot.GetComponent<RankingScrollItem>();

                    if (slotRank != null) {
                        slotRank.Set(abyssRankInfo, DungeonRankingState.Prev);
                        RankingScrollItemList.Add(slotRank);
                    }
                }
            }

            // The list is reused for the previous period, so it is cleared and the total reset
            // before the second pass.
            dungeonRankInfoList.Clear();
            totalRankInfo = null;
            foreach (var childJson in CorgiJson.ParseArray(dungeonRanks, "dungeonRanks")) {
                var dungeonRankInfo = new DungeonRankInfo();
                dungeonRankInfo.Load(childJson);

                if (dungeonRankInfo.DungeonRankingState == DungeonRankingState.Prev) {
                    if (dungeonRankInfo.DungeonCode > 0)
                        dungeonRankInfoList.Add(dungeonRankInfo);

                    if (dungeonRankInfo.DungeonGroupCode > 0) {
                        totalRankInfo = dungeonRankInfo;
                    }
                }

            }

            // 순서대로 소팅
            dungeonRankInfoList.Sort(ComparerDungeonGrade);

            // 총합 생성
            if (totalRankInfo != null) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                slot.transform.parent = tabInfo.tableList.transform;
                slot.transform.localScale = Vector3.one;
                slot.SetActive(true);
                var slotRank = slot.GetComponent<RankingScrollItem>();

                if (slotRank != null) {
                    slotRank.Set(totalRankInfo);
                    RankingScrollItemList.Add(slotRank);
                }

            }

            // 랭킹슬롯 생성
            for (int i = 0; i < dungeonRankInfoList.Count; i++) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                slot.transform.parent = tabInfo.tableList.transform;
                slot.transform.localScale = Vector3.one;

                slot.SetActive(true);
                var slotRank = slot.GetComponent<RankingScrollItem>();

                if (slotRank != null) {
                    slotRank.Set(dungeonRankInfoList[i]);
                    RankingScrollItemList.Add(slotRank);
                }
            }        

            // Weekly rows go into subtableList, which is only shown when the second sub tab is
            // selected. Only entries whose Load returns true are added.
            foreach (var childJson in CorgiJson.ParseArray(dungeonRanks, "ranks")) {
                var weeklyRankInfo = new WeeklyRankInfo();
                if (weeklyRankInfo.Load(childJson)) {
                    weeklyRankInfoList.Add(weeklyRankInfo);

                    GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = tabInfo.subtableList.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);

                    var slotRank = slot.GetComponent<RankingScrollItem>();
                    if (slotRank != null) {
                        slotRank.Set(weeklyRankInfo, DungeonRankingState.Current);
                        RankingScrollItemList.Add(slotRank);
                    }
                }
            }

            foreach (var childJson in CorgiJson.ParseArray(dungeonRanks, "previousRanks")) {
                var weeklyRankInfo = new WeeklyRankInfo();
                if (weeklyRankInfo.Load(childJson)) {
                    weeklyRankInfoList.Add(weeklyRankInfo);

                    GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = tabInfo.subtableList.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);

                    var slotRank = slot.GetComponent<RankingScrollItem>();
                    if (slotRank != null) {
                        slotRank.Set(weeklyRankInfo, DungeonRankingState.Prev);
                        RankingScrollItemList.Add(slotRank);
                    }
                }
            }

            // Repositions both tables while the sub table is still active, then hides the sub
            // table so the page opens on the main table. This matches OnClickRankingSubTab(0).
            if (tabInfo != null) {
                tabInfo.IsInitialized = true;
                tabInfo.tableList.Reposition();
                tabInfo.subtableList.Reposition();

                tabInfo.subtableList.gameObject.SetActive(false);
                tabInfo.scrollView.ResetPosition();
                tabInfo.scrollView.panel.alpha = 1.0f;
            }
        }

        /// <summary>
        /// Caches the row, then creates a slot only while fewer than maxSlot exist. Past that point
        /// it just widens the wrap range and lets WrapContent rebind the existing slots.
        /// </summary>
        private void CreateAchievementScrollItem(AchievementTabInfo tabInfo, AchievementState achievementState,
                                      bool isCompleted)
        {
            _achieveAddNum++;

            AchievementItem achiveItem = new AchievementItem();
            achiveItem.Set(achievementState, isCompleted);
            _cachedAchievementList.Add(achiveItem);

            AchievementTabInfo achievementTabInfo = GetTabInfo(AchievementTabMenu.Achievement);
            if (AchievementScrollItemList.Count < maxSlot) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                // Slot names follow insertion order, and SortAlphabetically uses the names to
                // order the wrap list's children.
                slot.name = _achieveAddNum.ToString();
                slot.transform.parent = tabInfo.wrapContents.transform;
                slot.transform.localPosition = Vector3.zero;
                slot.transform.localScale = Vector3.one;
                slot.SetActive(true);

                var scrollItem = slot.GetComponent<AchievementScrollItem>();

                scrollItem.owner = this;
                scrollItem.Set(achievementState, isCompleted);

                AchievementScrollItemList.Add(scrollItem);

                // The range after N rows covers indices 0 down to -(N-1); see SetWrapMinMax.
                SetWrapMinMax(_achieveAddNum - 1, 0, achievementTabInfo);
                tabInfo.wrapContents.SortAlphabetically();
            }
            else {
                SetWrapMinMax(_achieveAddNum - 1, 0, achievementTabInfo);
                achievementTabInfo.wrapContents.WrapContent();
            }
            achievementTabInfo.scrollView.ResetPosition();
        }

        /// <summary>
        /// Builds the achievement rows from the player's achievement groups in three passes. The
        /// first adds groups that are accomplished but not completed, the second adds groups still
        /// in progress, and the third adds completed groups, which are flagged as complete. The
        /// order of passes is the order on screen.
        /// </summary>
        private void SetAchievementList()
        {
            HideEmptyMessage();
            ClearAchievementList();

            // 각 업적별 데이터
            List<StaticSpecData> data = Singleton<CorgiStaticData>.Instance.GetData(StaticData.achievementInfo);
            // The spec data read just above isn't used by the rest of this method.
            Dictionary<long, AchievementGroup> achieveGroup = Player.Instance.Achievement.MakeAchievementGroup();

            // 업적탭
            AchievementTabInfo achieveTabInfo = GetTabInfo(AchievementTabMenu.Achievement);
            if (achieveTabInfo != null) {
                achieveTabInfo.IsInitialized = true;

                foreach (var pair in achieveGroup) {
                    AchievementGroup group = pair.Value;
                    if (!group.IsAccomplished())
                        continue;

                    if (group.IsCompleted())
                    {
                        continue;
                    }

                    AchievementState achieveState = group.GetNextAchievement();
                    if (achieveState != null) {
                        CreateAchievementScrollItem(achieveTabInfo, achieveState, false);
                    }
                }

                // 진행중
                foreach (var pair in achieveGroup) {
                    AchievementGroup group = pair.Value;
                    if (!group.IsProcess())
                        continue;

                    AchievementState achieveState = group.GetNextAchievement();
                    if (achieveState != null) {
                        CreateAchievementScrollItem(achieveTabInfo, achieveState, false);
                    }
                }

                // 완료한 업적
                foreach (var pair in achieveGroup) {
                    AchievementGroup group = pair.Value;
                    if (!group.IsCompleted())
                        continue;

                    AchievementState achieveState = group.GetNextAchievement();
                    if (achieveState != null) {
                        CreateAchievementScrollItem(achieveTabInfo, achieveState, true);
                    }
                }

                // The scroll reset is invoked with zero delay rather than called directly, which
                // defers it until after this call has returned.
                achieveTabInfo.scrollView.Invoke("ResetPosition", 0);
                achieveTabInfo.wrapContents.SortAlphabetically();
            }
        }

        /// <summary>
        /// Like CreateAchievementScrollItem, this instantiates up to maxSlot slots and extends the
        /// wrap range for the rest. The select button is enabled only on the player's own list.
        /// </summary>
        private void CreateFeatScrollItem(AchievementTabInfo tabInfo, FeatItem featItem, PopupType popupType, int titleCode)
        {
            _featAddNum++;

            AchievementTabInfo featTabInfo = GetTabInfo(AchievementTabMenu.Feat);
            if (FeatScrollItemList.Count < maxSlot) {
                GameObject slot = Instantiate(tabInfo.slotItemBase, Vector3.zero, Quaternion.identity) as GameObject;
                slot.name = _featAddNum.ToString();
                slot.transform.parent = tabInfo.wrapContents.transform;
                slot.transform.localPosition = Vector3.zero;
                slot.transform.localScale = Vector3.one;
                slot.SetActive(true);

                var scrollItem = slot.GetComponent<FeatScrollItem>();

                scrollItem.owner = this;
                scrollItem.Set(featItem.featInfo, titleCode);
                scrollItem.EnableSelectButton(popupType == PopupType.Player);

                FeatScrollItemList.Add(scrollItem);
                SetWrapMinMax(_featAddNum -1, 0, featTabInfo);
                tabInfo.wrapContents.SortAlphabetically();
                featTabInfo.scrollView.ResetPosition();
            }
            else {
                SetWrapMinMax(_featAddNum -1, 0, featTabInfo);
                featTabInfo.wrapContents.WrapContent();
            }
        }
        
        /// <summary>
        /// Sets the wrap range to minIndex = -min and maxIndex = max. Example: 3 rows give (2, 0),
        /// so indices 0, -1 and -2. When min is 0, minIndex becomes -1 because in NGUI's
        /// UIWrapContent equal minIndex and maxIndex mean no limit. The extra index -1 is then
        /// skipped by the wrap callbacks, which check it against the row count.
        /// </summary>
        private void SetWrapMinMax(int min, int max, AchievementTabInfo tabInfo) {
            tabInfo.wrapContents.maxIndex = max;
            tabInfo.wrapContents.minIndex = min;
            tabInfo.wrapContents.minIndex *= -1;
            if (min == 0) {
                tabInfo.wrapContents.minIndex = -1;
            }
        }

        /// <summary>
        /// Called by the wrap list when a recycled slot moves to realIndex, which is zero or
        /// negative here. Example: realIndex -4 refills the slot from _cachedFeatList[4].
        /// </summary>
        private void OnWrapContentFeatItem(GameObject go, int wrapIndex, int realIndex)
        {
            FeatScrollItem featScrollItem = go.GetComponent<FeatScrollItem>();

            int max = Mathf.Abs(realIndex);

            // Ignores indices past the last row, such as -1 when there is only one feat.
            if (_featAddNum <= max)
                return;

            FeatItem featItem = _cachedFeatList[max];

            featScrollItem.owner = this;
            featScrollItem.Set(featItem.featInfo, featItem.titleCode);
            featScrollItem.EnableSelectButton(featItem.popupType == PopupType.Player);
        }

        /// <summary>
        /// The same rebinding as OnWrapContentFeatItem, done for achievement rows from
        /// _cachedAchievementList.
        /// </summary>
        private void OnWrapContentAchievementItem(GameObject go, int wrapIndex, int realIndex)
        {
            AchievementScrollItem featScrollItem = go.GetComponent<AchievementScrollItem>();

            int max = Mathf.Abs(realIndex);

            if (_achieveAddNum <= max)
                return;

            AchievementItem achievementItem = _cachedAchievementList[max];
            featScrollItem.owner = this;
            featScrollItem.Set(achievementItem.achieveStat, achievementItem.IsComplete);
            featScrollItem.owner = this;
        }

        /// <summary>
        /// Higher grade first; within the same grade, the earlier accomplishDateTime comes first.
        /// </summary>
        private static int FeatSort(FeatInfo a, FeatInfo b)
        {
            if (a.grade > b.grade)
            {
                return -1;
            }
            else if (a.grade == b.grade)
            {
                return a.accomplishDateTime.CompareTo(b.accomplishDateTime);
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Fills the feat tab for the player or a friend. Sorting puts higher grades first, and
        /// then the feat whose featCode equals titleCode is moved to the top. Example: grades 5, 5
        /// and 3 with the title on the grade-3 feat display as 3, 5, 5. Rows are created for every
        /// cached item, and the tab is marked empty if the list had none.
        /// </summary>
        public void SetFeatList(List<FeatInfo> featList, PopupType popupType, int titleCode)
        {
            HideEmptyMessage();
            ClearFeatList();

            // This sorts the caller's list in place.
            featList.Sort(FeatSort);

            for (int i = 0; i < featList.Count; i++) {
                if (featList[i].featCode == titleCode) {
                    FeatItem slotItem = new FeatItem();
                    slotItem.Set(featList[i], titleCode, popupType);
                    _cachedFeatList.Add(slotItem);
                }
            }
            
            for (int i = 0; i < featList.Count; i++) {
                if (featList[i].featCode != titleCode) {
                    FeatItem slotItem = new FeatItem();
                    slotItem.Set(featList[i], titleCode, popupType);
                    _cachedFeatList.Add(slotItem);
                }
            }

            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Feat);
            if (tabInfo != null) {
                tabInfo.IsInitialized = true;
                foreach (FeatItem featItem in _cachedFeatList) {
                    CreateFeatScrollItem(tabInfo, featItem, popupType, titleCode);
                }
                
                tabInfo.scrollView.Invoke("ResetPosition", 0);

                tabInfo.IsEmpty = featList.Count == 0;
                if (featList.Count == 0) {
                    ShowEmptyMessage(tabInfo.tabType);
                }
            }
        }

        /// <summary>
        /// Resets the counter and cache along with the slots, so that slot names and wrap indices
        /// start from 1 and 0 again.
        /// </summary>
        private void ClearFeatList()
        {
            _featAddNum = 0;
            _cachedFeatList.Clear();
            foreach (FeatScrollItem scrollItem in FeatScrollItemList)
            {
                Destroy(scrollItem.gameObject);
            }
            FeatScrollItemList.Clear();
        }

        private void ClearAchievementList()
        {
            _achieveAddNum = 0;
            _cachedAchievementList.Clear();
            foreach (AchievementScrollItem scrollItem in AchievementScrollItemList) {
                Destroy(scrollItem.gameObject);
            }
            AchievementScrollItemList.Clear();
        }

        /// <summary>
        /// Used for the ranking slots, which are created without a slot cap and so are all real
        /// objects.
        /// </summary>
        private void ClearScrollItemList(List<RankingScrollItem> scrollItemList)
        {
            foreach (MonoBehaviour scrollItem in scrollItemList)
            {
                DestroyObject(scrollItem.gameObject);
            }
            scrollItemList.Clear();
        }

        #region 이벤트


        /// <summary>
        /// 랭킹 탭 버튼 클릭
        /// </summary>
        public void OnClickRankingTabButton()
        {
            // Selecting the ranking tab always returns to the first sub tab and its toggle, even
            // if the ranking page was shown before.
            SwitchTab(AchievementTabMenu.Ranking);
            firstTab.value = true;
            OnClickRankingSubTab(0);

            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Ranking);
            if (tabInfo != null) {
                if (!tabInfo.IsInitialized) {
                    // Only the first visit after a close sends the request; the callback starts
                    // CrtSetRanking.
                    CorgiClient.Instance.Request(new RankGetRankDungeonList(Player.Instance.Nickname, OnRankGetRankDungeonListCallback));

                }
            }

            if (rankTipText != null) {
                // With a limit above 1, the tip is formatted from the strings for the current
                // limit and the one below it. Example: MyRankLimit 3 reads "rankLimit3" and
                // "rankLimit2".
                if (Player.Instance.MyRankLimit > 1) {
                    string labelString = Singleton<CorgiStaticStringData>.Instance.GetString
                                                (LangStringType.labelString, "labelString_RankingLimited");
                    string rankLimitStr = Singleton<CorgiStaticStringData>.Instance.GetString
                                                (LangStringType.rankingInfo, "rankLimit" + Player.Instance.MyRankLimit.ToString());   
                    string prevlimitlimitStr = Singleton<CorgiStaticStringData>.Instance.GetString
                                                (LangStringType.rankingInfo, "rankLimit" + (Player.Instance.MyRankLimit -1).ToString());   
                    rankTipText.text =  CorgiString.Format(labelString, rankLimitStr, prevlimitlimitStr);
                } else {
                    string labelString = Singleton<CorgiStaticStringData>.Instance.GetString
                                                (LangStringType.labelString, "labelString_RankingNoLimited");
                    rankTipText.text = labelString;
                }
            }
        }

        /// <summary>
        /// On a failed request nothing happens, so in player mode the dialog stays closed. On
        /// success the dialog is opened first if needed, and then the coroutine builds the rows.
        /// </summary>
        private void OnRankGetRankDungeonListCallback(CorgiRequest req)
        {
            if (!req.IsOk) return;

            var rankGetRankDungeonList = req as RankGetRankDungeonList;
            if (rankGetRankDungeonList != null) {
                if (!IsOpen)
                    Open();

                // 생성
                StartCoroutine(CrtSetRanking(rankGetRankDungeonList.DungeonRanks));
            }
        }

        /// <summary>
        /// 업적 탭 버튼 클릭
        /// </summary>
        public void OnClickAchievementTabButton()
        {
            SwitchTab(AchievementTabMenu.Achievement);

            // achievement 업데이트
            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Achievement);
            if (tabInfo != null) {
                if (!tabInfo.IsInitialized) {
                    CorgiClient.Instance.Request(new UserGetAchievement(OnUserGetAchievementCallback));
                }
            }
        }

        /// <summary>
        /// Opens the dialog if needed and rebuilds the achievement rows from the player's state.
        /// The response object itself isn't read here.
        /// </summary>
        private void OnUserGetAchievementCallback(CorgiRequest req)
        {
            if (!req.IsOk) return;

            if (!IsOpen)
                Open();

            SetAchievementList();
        }

        /// <summary>
        /// 성취 탭 버튼 클릭
        /// </summary>
        public void OnClickFeatTabButton()
        {
            SwitchTab(AchievementTabMenu.Feat);

            // feat 업데이트
            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Feat);
            if (tabInfo != null) {
                if (!tabInfo.IsInitialized) {
                    CorgiClient.Instance.Request(new UserGetFeatList(Player.Instance.Id, OnGetFeatListCallback ));
                }
            }
        }

        /// <summary>
        /// Fills the feat tab from the player's own feat list, using the player's current title
        /// code so that the title feat comes first.
        /// </summary>
        private void OnGetFeatListCallback(CorgiRequest req)
        {
            if (!req.IsOk) return;

            var userGetFeatList = req as UserGetFeatList;
            if (userGetFeatList != null) {
                if (!IsOpen)
                    Open();

                SetFeatList(userGetFeatList.featList, PopupType.Player, Player.Instance.TitleCode);
            }
        }

        /// <summary>
        /// Applies the player's new title to every live slot and every cached row. Updating the
        /// cache matters because recycled slots are refilled from it. After that, the VIP panel on
        /// the main scene refreshes its title.
        /// </summary>
        private void OnUserFeatTitleCallback(CorgiRequest req)
        {
            foreach (FeatScrollItem scrollItem in FeatScrollItemList)
            {
                scrollItem.UpdateSelectTitleState(Player.Instance.TitleCode);
            }

            for (int i = 0; i < _cachedFeatList.Count; i++) {
                _cachedFeatList[i].titleCode = Player.Instance.TitleCode;
            }

            // vip갱신
            MainSceneManager mainSceneManager = GamePhaseManager.Instance.GetSceneManager() as MainSceneManager;
            if (mainSceneManager != null)
            {
                VIPPanel vipPanel = mainSceneManager.vipPanel;
                if (vipPanel != null)
                {
                    vipPanel.UpdateFeatTitle();
                }
            }
        }

        /// <summary>
        /// Forces a refetch of achievements: the tab is cleared and marked uninitialized, so the
        /// click handler sends a new request. If the achievement tab is already current, SwitchTab
        /// returns early and only the request is made.
        /// </summary>
        public void UpdateAchievementList()
        {
            ClearAchievementList();

            AchievementTabInfo tabInfo = GetTabInfo(AchievementTabMenu.Achievement);
            if (tabInfo != null) {
                tabInfo.IsInitialized = false;
                OnClickAchievementTabButton();
            }
        }


        /// <summary>
        /// Sub tab 0 shows the main ranking table and any other value shows the weekly table. The
        /// visible table is repositioned and the scroll position reset.
        /// </summary>
        public void OnClickRankingSubTab(int subTabNum)
        {
            var tabInfo = GetTabInfo(AchievementTabMenu.Ranking);
            if (tabInfo == null || tabInfo.scrollView == null) {
                Debug.Log("TabInfo is NULL");
                return;
            }

            if (subTabNum == 0) {
                tabInfo.tableList.gameObject.SetActive(true);
                tabInfo.subtableList.gameObject.SetActive(false);
                tabInfo.tableList.Reposition();
            }
            else {
                tabInfo.tableList.gameObject.SetActive(false);
                tabInfo.subtableList.gameObject.SetActive(true);
                tabInfo.subtableList.Reposition();
            }

            tabInfo.scrollView.ResetPosition();
        }


        #endregion
    }
}
