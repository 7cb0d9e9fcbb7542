/*
 * Fills a ranking dialog from server JSON and draws it as a pooled list of row widgets. Each of
 * the three loaders (dungeon, weekly and abyss) clears and rebuilds a full list and a friend list,
 * records the rank type and state, sorts the friend list by rank and calls Invalidate. Invalidate
 * picks the list for the current state and tab and sets the title. It then shows or hides the tab
 * buttons and the annotation, and grows or hides pooled rows before filling them in order.
 * SwitchTab changes the tab and redraws, and Open always returns to tab 0. The reward button
 * closes this dialog and opens the shared reward dialog for the same rank type.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// Shows one ranking at a time (dungeon, weekly or abyss), with a full-ranking tab at index 0
    /// and a friends tab. Only the current, finished and previous states draw anything.
    /// </summary>
    public class AchievementRankListDialog : DialogBase
    {
        [SerializeField]
        protected GameObject rankInfoScrollItemGo;

        [SerializeField]
        protected UIScrollView scrollView;

        [SerializeField]
        protected UITable scrollItemTable;

        [SerializeField]
        protected GameObject emptyBgGO;

        /// <summary>
        /// Buttons are kept in tab-index order, and SwitchTab selects the one whose position equals
        /// the chosen index.
        /// </summary>
        public List<SocialTabButton> tabButtonList = new List<SocialTabButton>();

        [SerializeField]
        protected GameObject tabButtonsGO;

        [SerializeField]
        protected GameObject annotateGO;

        /// <summary>
        /// Holds the state set by the last loader. Invalidate and SetDungeonRankingState branch on
        /// it, and any value other than Current, Finished or Prev draws nothing.
        /// </summary>
        protected DungeonRankingState _dungeonRankingState;

        /// <summary>
        /// Full list: own rank first, then the legend user if present, then the other entries in
        /// the order received. This list is never sorted.
        /// </summary>
        protected List<RankInfo> _rankInfoList = new List<RankInfo>();
        /// <summary>
        /// Friend list: own rank and legend user plus friend entries, sorted ascending by Rank
        /// after each load.
        /// </summary>
        protected List<RankInfo> _friendRankInfoList = new List<RankInfo>();
        /// <summary>
        /// Pool of row widgets that CreateRankInfoScrollItem grows and nothing shrinks. Row i shows
        /// entry i of the chosen list.
        /// </summary>
        protected List<RankInfoScrollItem> _rankInfoScrollItemList = new List<RankInfoScrollItem>();

        /// <summary>
        /// Passed to every row's SetRankInfo. Weekly loads fix it to Raid and abyss loads fix it to
        /// Floor.
        /// </summary>
        protected DungeonRankingType _dungeonRankingType;

        protected int _currentTabIndex;

        // TIER 던젼의 Key.
        protected long _dungeonCode;

        // TIER 던젼의 TYPE.
        protected DungeonType _dungeonType;

        /// <summary>
        /// Set only by SetWeeklyRankList. Its integer value builds the rankingInfo_name_ title key
        /// and selects the spec for weekly rewards.
        /// </summary>
        protected WeeklyRankType _weeklyRankType;

        // TIER 던젼의 이름
        protected string _dungeonName;
        public string DungeonName { get { return _dungeonName; } set { _dungeonName = value; } }

        /// <summary>
        /// Picks the title override in Invalidate and the reward dialog that OnClickRewardButton
        /// opens.
        /// </summary>
        protected RankType _rankType;

        /// <summary>
        /// Shows the empty-list background. Invalidate sets it on every draw that gets past the
        /// state check.
        /// </summary>
        public bool EmptyListMessgaeVisible { set { emptyBgGO.SetActive(value); } }

        void OnDestroy()
        {
            _rankInfoList.Clear();
            _friendRankInfoList.Clear();
        }


        #region UI

        [SerializeField]
        protected GameObject goRankListOffset;
        [SerializeField]
        protected GameObject goDesc;
        [SerializeField]
        protected UIPanel scrollViewPanel;
        /// <summary>
        /// Layout captured in Awake so ShowDesc can shift and shrink the list from fixed values and
        /// later restore them exactly. Both stay 0 if either reference is unset, and in that case
        /// ShowDesc changes no layout.
        /// </summary>
        float m_originalScrollViewOffsetY;
        float m_originalScrollViewSizeY;
        [SerializeField]
        protected UILabel lbDesc;


        /// <summary>
        /// Records the list's starting position and clip height before any ShowDesc call, and
        /// starts with the description block hidden.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.AchievementRankListDialog;

            base.Awake();

            if (scrollViewPanel != null && goRankListOffset != null)
            {
                m_originalScrollViewOffsetY = goRankListOffset.transform.localPosition.y;
                m_originalScrollViewSizeY = scrollViewPanel.clipRange.w;
            }

            if (goDesc != null)
            {
                goDesc.SetActive(false);
            }
        }

        #endregion UI

        public override void Open()
        {
            // Resetting to tab 0 also redraws from the data last loaded, because SwitchTab calls
            // Invalidate, so the dialog always opens on the full list.
            SwitchTab(0);

            base.Open();

            // The row table stays inactive while the open transition runs and is turned back on in
            // OnOpenComplete.
            if (scrollItemTable != null)
            {
                scrollItemTable.gameObject.SetActive(false);
            }

            Debug.Log(m_originalScrollViewOffsetY + " : " + m_originalScrollViewSizeY);
        }

        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            if (scrollItemTable != null)
            {
                scrollItemTable.gameObject.SetActive(true);
            }

            if (scrollView != null)
            {
                // The scroll reset is scheduled through Invoke with no delay instead of being
                // called directly here.
                scrollView.Invoke("ResetPosition", 0.0f);
            }
        }

        /// <summary>
        /// Stores the dungeon key, type and name. The name becomes the title in Invalidate and in
        /// the reward dialog, and the key selects the reward spec in OnClickRewardButton, so call
        /// this before a loader if the first draw should show the name.
        /// </summary>
        public void SetDungeonInfo(long dungeonCode, DungeonType dungeonType, string dungeonName)
        {
            _dungeonCode = dungeonCode;
            _dungeonType = dungeonType;
            DungeonName = dungeonName;
        }

        /// <summary>
        /// Dungeon loader: reads the state from the JSON "state" string and adds own rank to both
        /// lists. It adds the legend user to both lists when config showRankingLegendUser is
        /// nonzero, then adds dungeonRanks to the full list only and friendRanks to the friend list
        /// only. Entries whose Load fails are skipped, but unlike the weekly and abyss loaders this
        /// one keeps entries with Rank -1.
        /// </summary>
        public void SetRankList( RankType rankType, JSONObject rankListJson, DungeonRankingType dungeonRankingType)
        {
            _rankType = rankType;
            
            _rankInfoList.Clear();
            _friendRankInfoList.Clear();

            _dungeonRankingState = (DungeonRankingState) CorgiSpecHelper.ParseEnum(typeof(DungeonRankingState), rankListJson.ParseString("state"));
            _dungeonRankingType = dungeonRankingType;

            if (rankListJson == null)
                return;

            JSONObject myRankJson = rankListJson.ParseObject("myRank");
            if (myRankJson != null)
            {
                RankInfo rankInfo = new RankInfo();
                if (rankInfo.Load(myRankJson))
                {
                    // The loaded own-rank entry is given the local player's id and flagged as own
                    // rank, and both lists share this same object.
                    rankInfo.UserId = Player.Instance.Id;
                    rankInfo.IsMyRank = true;

                    _rankInfoList.Add(rankInfo);
                    _friendRankInfoList.Add(rankInfo);
                }
            }

            if (CorgiStaticData.Instance.GetConfig("showRankingLegendUser") != 0)
            {
                JSONObject legendRankJson = rankListJson.ParseObject("legendUser");
                if (legendRankJson != null)
                {
                    RankInfo rankInfo = new RankInfo();
                    if (rankInfo.Load(legendRankJson))
                    {

                        rankInfo.IsLegend = true;

                        _rankInfoList.Add(rankInfo);
                        _friendRankInfoList.Add(rankInfo);
                    }
                }
            }

            foreach (var dungeonRankJson in rankListJson.ParseArray("dungeonRanks"))
            {
                RankInfo rankInfo = new RankInfo();
                if (rankInfo.Load(dungeonRankJson))
                {
                    _rankInfoList.Add(rankInfo);
                }
            }

            foreach (var friendRankJson in rankListJson.ParseArray("friendRanks"))
            {
                RankInfo rankInfo = new RankInfo();
                if (rankInfo.Load(friendRankJson))
                {
                    _friendRankInfoList.Add(rankInfo);
                }
            }

            // Example: friend ranks loaded as 5, 2, 9 end up as 2, 5, 9. List.Sort is not stable,
            // so entries with equal Rank may come out in any order.
            _friendRankInfoList.Sort(new System.Comparison<RankInfo>(compare));

            Invalidate();
        }

        /// <summary>
        /// Shows or hides the description block and sets its text even when hiding. Both branches
        /// compute from the values saved in Awake, so repeated calls with true do not pile up.
        /// </summary>
        public void ShowDesc(bool isShow, string strDesc)
        {
            if (null != goDesc)
            {
                goDesc.SetActive(isShow);
            }
            if (null != lbDesc)
            {
                lbDesc.text = strDesc;
            }

            if (isShow)
            {
                //리스트 크기 조절
                if (null != scrollViewPanel && null != goRankListOffset)
                {
                    // Example: with a saved offset y of -200 and a clip height of 600, showing
                    // moves the list to -130 and clips it to 460 high, and hiding returns it to
                    // -200 and 600.
                    float height = 140;
                    float offset = height * 0.5f;

                    Vector3 localPos = goRankListOffset.transform.localPosition;
                    localPos.y = m_originalScrollViewOffsetY + offset;
                    goRankListOffset.transform.localPosition = localPos;

                    var clipRange = scrollViewPanel.clipRange;
                    clipRange.w = m_originalScrollViewSizeY - height;
                    scrollViewPanel.clipRange = clipRange;
                }
            }
            else
            {
                if (null != scrollViewPanel && null != goRankListOffset)
                {
                    var localPos = goRankListOffset.transform.localPosition;
                    localPos.y = m_originalScrollViewOffsetY;
                    goRankListOffset.transform.localPosition = localPos;

                    var clipRange = scrollViewPanel.clipRange;
                    clipRange.w = m_originalScrollViewSizeY;
                    scrollViewPanel.clipRange = clipRange;
                }
            }
        }

        /// <summary>
        /// Weekly loader: the caller supplies the state instead of it being read from JSON. Null
        /// array entries and entries with Rank -1 are dropped, and a missing ranks or friendRanks
        /// array is skipped. There is no legend user.
        /// </summary>
        public void SetWeeklyRankList(JSONObject rankListJson, WeeklyRankType type, DungeonRankingState state)
        {
            _rankType = RankType.Weekly;

            _rankInfoList.Clear();
            _friendRankInfoList.Clear();

            _dungeonRankingState = state;
            _weeklyRankType = type;
            _dungeonRankingType = DungeonRankingType.Raid;

            JSONObject myRankJson = rankListJson.ParseObject("myRank");
            if (myRankJson != null)
            {
                RankInfo rankInfo = new RankInfo();
                if (rankInfo.Load(myRankJson) && rankInfo.Rank != -1)
                {
                    rankInfo.UserId = Player.Instance.Id;
                    rankInfo.IsMyRank = true;

                    _rankInfoList.Add(rankInfo);
                    _friendRankInfoList.Add(rankInfo);
                }
            }

            // The full list reads the "ranks" array here, not dungeonRanks.
            List<JSONObject> ranksJson = rankListJson.ParseArray("ranks");
            if (ranksJson != null)
            {
                for (int i = 0; i < ranksJson.Count; i++)
                {
                    JSONObject dungeonRankJson = ranksJson[i];
                    if (dungeonRankJson == null)
                        continue;

                    RankInfo rankInfo = new RankInfo();
                    if (rankInfo.Load(dungeonRankJson) && rankInfo.Rank != -1)
                    {
                        _rankInfoList.Add(rankInfo);
                    }
                   
                }
            }

            List<JSONObject> friendRanksJson = rankListJson.ParseArray("friendRanks");
            if (friendRanksJson != null)
            {
                for (int i = 0; i < friendRanksJson.Count; i++)
                {
                    JSONObject friendRankJson = friendRanksJson[i];
                    if (friendRankJson == null)
                        continue;

                    RankInfo rankInfo = new RankInfo();
                    if (rankInfo.Load(friendRankJson) && rankInfo.Rank != -1)
                    {
                        _friendRankInfoList.Add(rankInfo);
                    }

                }
            }

            _friendRankInfoList.Sort(new System.Comparison<RankInfo>(compare));

            Invalidate();
        }

        //어비스 랭크 리스트
        public void SetAbyssRankList(JSONObject rankListJson, DungeonRankingState state)
        {
            // Abyss loader: it has the same shape as the weekly one but reads myAbyssRank,
            // abyssRanks and abyssFriendRanks, builds AbyssRankInfo2 entries and drops those with
            // Rank -1.
            _rankType = RankType.Abyss;

            _rankInfoList.Clear();
            _friendRankInfoList.Clear();

            _dungeonRankingState = state;
            _dungeonRankingType = DungeonRankingType.Floor;

            JSONObject myRankJson = rankListJson.ParseObject("myAbyssRank");
            if (myRankJson != null)
            {
                AbyssRankInfo2 rankInfo = new AbyssRankInfo2();
                if (rankInfo.Load(myRankJson) && rankInfo.Rank != -1)
                {
                    rankInfo.UserId = Player.Instance.Id;
                    rankInfo.IsMyRank = true;

                    _rankInfoList.Add(rankInfo);
                    _friendRankInfoList.Add(rankInfo);
                }
            }

            
            foreach (var dungeonRankJson in rankListJson.ParseArray("abyssRanks"))
            {
                AbyssRankInfo2 rankInfo = new AbyssRankInfo2();
                if (rankInfo.Load(dungeonRankJson) && rankInfo.Rank != -1)
                {
                    _rankInfoList.Add(rankInfo);
                }
            }
            
            foreach (var friendRankJson in rankListJson.ParseArray("abyssFriendRanks"))
            {
                AbyssRankInfo2 rankInfo = new AbyssRankInfo2();
                if (rankInfo.Load(friendRankJson) && rankInfo.Rank != -1)
                {
                    _friendRankInfoList.Add(rankInfo);
                }
            }

            _friendRankInfoList.Sort(new System.Comparison<RankInfo>(compare));

            Invalidate();
        }


        /// <summary>
        /// Redraws from the current state, tab and rank type. Any state other than current, finished
        /// or previous returns at once, leaving the title, tabs and rows as they were.
        /// </summary>
        private void Invalidate()
        {
            // Stays null only for states the switch rejects, and those return before it is read.
            List<RankInfo> rankInfoList = null;

            switch (_dungeonRankingState)
            {
                case DungeonRankingState.Current:
                case DungeonRankingState.Finished:
                    Title = CorgiString.Format("'{0}'", DungeonName);

                    // Current and Finished show the full list on tab 0 and the friend list on any
                    // other tab.
                    rankInfoList = (_currentTabIndex == 0 ? _rankInfoList : _friendRankInfoList);
                    break;

                // The previous state always shows the full list, whichever tab was selected, and its tab
                // buttons are hidden.
                case DungeonRankingState.Prev:
                    Title = CorgiString.Format("'{0}'", DungeonName);

                    rankInfoList = _rankInfoList;
                    break;

                default:
                    return;
            }

            // Abyss and weekly loads replace the dungeon-name title set above. Abyss uses a fixed
            // label, and weekly looks up a string by its type number, so type 2 reads key
            // rankingInfo_name_2.
            if (_rankType == RankType.Abyss)
            {
                Title = GameDataString.GetLabelString("labelString_Abyss");

            
            }
            else if(_rankType == RankType.Weekly)
            {
                Title = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.rankingInfo,
                    "rankingInfo_name_" + ((int)_weeklyRankType).ToString()); ;
            }

            // Shows or hides the tab buttons and the annotation before the rows are filled.
            SetDungeonRankingState(_dungeonRankingState);

            // 랭크리스트 갯수 설정.(ScrollItem 활성화...)
            SetRankInfoScrollItemCount(rankInfoList.Count);

            // 데이터가 없음.
            if (rankInfoList.Count <= 0)
            {
                EmptyListMessgaeVisible = true;
            }
            else
            {
                EmptyListMessgaeVisible = false;

                // The pool can be shorter than the list when the row prefab is unset or an
                // instance lacks RankInfoScrollItem. In that case no row is filled and the
                // reposition and scroll reset are skipped, though the empty message is already
                // hidden.
                if (_rankInfoScrollItemList.Count < rankInfoList.Count)
                    return;

                for (int i = 0; i < rankInfoList.Count; ++i)
                {
                    RankInfo rankInfo = rankInfoList[i];

                    RankInfoScrollItem scrollItem = _rankInfoScrollItemList[i];
                    if (scrollItem != null)
                    {
                        scrollItem.SetRankInfo(rankInfo, _dungeonRankingType);
                    }
                }

                if (scrollItemTable != null)
                {
                    // Lays the rows out again, since rows were just shown or hidden and given new
                    // content.
                    scrollItemTable.Reposition();
                }

                if (scrollView != null)
                {
                    scrollView.Invoke("ResetPosition", 0.0f);
                }
            }
        }

        private void SetActiveGO(GameObject GO, bool active)
        {
            if (GO != null)
            {
                GO.SetActive(active);
            }
        }

        /// <summary>
        /// Tab buttons show only in Current and Finished, the annotation only in Prev, and both are
        /// hidden in any other state. The parameter has the same name as the field and is the value
        /// read.
        /// </summary>
        private void SetDungeonRankingState(DungeonRankingState _dungeonRankingState)
        {
            switch (_dungeonRankingState)
            {
                case DungeonRankingState.Current:
                case DungeonRankingState.Finished:
                    SetActiveGO(tabButtonsGO, true);
                    SetActiveGO(annotateGO, false);
                    break;

                case DungeonRankingState.Prev:
                    SetActiveGO(tabButtonsGO, false);
                    SetActiveGO(annotateGO, true);
                    break;
                default:
                    SetActiveGO(tabButtonsGO, false);
                    SetActiveGO(annotateGO, false);
                    break;

            }
        }

        /// <summary>
        /// Example: with 3 pooled rows, a list of 5 creates 2 more and shows all five. A later call
        /// with 2 hides rows 2 to 4 but keeps them for reuse.
        /// </summary>
        private void SetRankInfoScrollItemCount(int itemCount)
        {
            // 만들어진 아이템 수가 부족할 경우
            // 프리팹을 Instance하여 랭크 리스트 테이블에 추가함
            if (itemCount > _rankInfoScrollItemList.Count)
            {
                CreateRankInfoScrollItem(itemCount - _rankInfoScrollItemList.Count);
            }

            // 처음 아이템부터, 아이템 수만큼 활성화함
            for (int i = 0; i < _rankInfoScrollItemList.Count; i++)
            {
                RankInfoScrollItem scroollItem = _rankInfoScrollItemList[i];

                if (scroollItem != null)
                {
                    scroollItem.gameObject.SetActive(i < itemCount);
                }
            }
        }

        private bool CreateRankInfoScrollItem(int itemCount)
        {
            // Creates nothing and returns false when no prefab is set.
            if (rankInfoScrollItemGo == null)
                return false;

            for (int i = 0; i < itemCount; ++i)
            {
                GameObject go = GameObject.Instantiate(rankInfoScrollItemGo, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.parent = scrollItemTable.transform;
                // Setting transform.parent keeps world scale, so local scale is reset to one to
                // match the table.
                go.transform.localScale = Vector3.one;

                RankInfoScrollItem tierInfoScrollItem = go.GetComponent<RankInfoScrollItem>();
                if (tierInfoScrollItem != null)
                {
                    _rankInfoScrollItemList.Add(tierInfoScrollItem);
                }
            }

            // The template is deactivated only after copying, so copies made while it was active
            // start active. Later copies start inactive, and SetRankInfoScrollItemCount activates
            // the ones it needs right after creating them.
            rankInfoScrollItemGo.SetActive(false);
            return true;
        }

        private void SwitchTab(int tabIndex)
        {
            // Tab 0 is the full list and any other index is the friend list. The choice only
            // matters in the current and finished states.
            _currentTabIndex = tabIndex;

            // 탭 버튼을 갱신함.
            for (int i = 0; i < tabButtonList.Count; i++)
            {
                SocialTabButton tabButton = tabButtonList[i];

                if (tabButton != null)
                {
                    // Only the button at the chosen index is set as selected.
                    tabButton.SetTabButton(i == tabIndex);
                }
            }

            Invalidate();
        }

        public void OnClickTabButton(int tabIndex)
        {
            // Handler for the tab buttons, passing the tab index through.
            SwitchTab(tabIndex);
        }

        /// <summary>
        /// Dungeon and dungeon-group rewards: closes this dialog, titles the shared reward dialog
        /// with the dungeon name, hands this dialog over as ReservedPopup and opens it. If the
        /// reward dialog is not registered, nothing happens and this dialog stays open.
        /// </summary>
        public void OpenRankRewardDialog(string rankingRewardSet)
        {
            RankRewardDialog dialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.RankRewardDialog) as RankRewardDialog;
            if (null != dialog)
            {
                Close();

                dialog.Active = true;
                dialog.Title = CorgiString.Format("'{0}'", DungeonName);

                dialog.ReservedPopup = this;
                dialog.SetRankingReward(rankingRewardSet);

                dialog.Open();
            }
        }

        /// <summary>
        /// Same flow as the dungeon version, titled with the weekly ranking name from the same key
        /// Invalidate uses.
        /// </summary>
        public void OpenWeeklyRankRewardDialog(string rankingRewardSet)
        {
            RankRewardDialog dialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.RankRewardDialog) as RankRewardDialog;
            if (null != dialog)
            {
                Close();

                dialog.Active = true;
                dialog.Title = CorgiString.Format("'{0}'", Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.rankingInfo,
                    "rankingInfo_name_" + ((int)_weeklyRankType).ToString()));

                dialog.ReservedPopup = this;
                dialog.SetWeeklyRankingReward(rankingRewardSet);

                dialog.Open();
            }
        }
        /// <summary>
        /// Same flow for abyss, with a fixed title and no reward-set string.
        /// </summary>
        public void OpenAbyssRankRewardDialog()
        {
            RankRewardDialog dialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.RankRewardDialog) as RankRewardDialog;
            if (null != dialog)
            {
                Close();

                dialog.Active = true;
                dialog.Title = CorgiString.Format("'{0}'", GameDataString.GetLabelString("labelString_Abyss"));
                dialog.ReservedPopup = this;
                dialog.SetAbyssRankingReward();

                dialog.Open();
            }
        }
        public void OnClickRewardButton()
        {
            // Abyss and weekly are chosen by rank type, and DungeonGroup looks up the group reward
            // by dungeon code. Any other type uses the dungeon spec, and if the dungeon or group
            // spec is missing nothing opens.
            if (_rankType == RankType.Abyss)
            {
                OpenAbyssRankRewardDialog();
            }
            else if (_rankType == RankType.Weekly)
            {
                SpecRankingInfo rankingInfo = CorgiLogicHelper.GetSpecRankingInfo((int)_weeklyRankType);

                OpenWeeklyRankRewardDialog(rankingInfo.rankingReward);
            }
            else if (_rankType == RankType.DungeonGroup)
            {
                var dungeonGroupInfo = CorgiLogicHelper.GetSpecTierDungeonGroupInfo(this._dungeonCode);
                if (null != dungeonGroupInfo)
                {
                    OpenRankRewardDialog(dungeonGroupInfo.rankingReward);
                }
            }
            else
            {
                SpecDungeonInfo dungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(this._dungeonCode);
                if (null != dungeonInfo)
                {
                    Debug.LogWarning(dungeonInfo.Code + " / " + dungeonInfo.rankingReward);
                    OpenRankRewardDialog(dungeonInfo.rankingReward);
                }
            }
        }

        /// <summary>
        /// Orders entries ascending by Rank, and equal ranks compare as 0. Every loader uses it to
        /// sort the friend list.
        /// </summary>
        public int compare(RankInfo a, RankInfo b)
        {
            if (a.Rank < b.Rank)
                return -1;
            else if (a.Rank > b.Rank)
                return 1;

            return 0;
        }
    }
}
