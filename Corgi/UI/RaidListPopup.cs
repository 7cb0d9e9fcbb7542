/*
 * Drives a raid list dialog with three tabs: normal raids in progress, boss raids in progress and
 * completed raids. Each tab is a page plus a tab button, and each list is backed by its own
 * RaidScrollList. Open resets the dialog to the in-progress tab, enables the boss tab only if the
 * player has a max-level character, and fills the lists from RaidManager, using the guild lists
 * when isGuildGuerilla is set. SwitchTab is the only place that changes currentTabState, and it
 * also closes the detail overlay and the balloon guide. The detail overlay hides the tab pages
 * while it shows a cloned raid slot and one damage row per member; HideOverayRaidDetailInfo
 * restores the pages and destroys those clones.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class RaidListPopup : DialogBase
    {
        /// <summary>
        /// The numeric values double as indexes into TabInfoList, so the inspector list must be
        /// ordered to match them.
        /// </summary>
        public enum eTabMenu
        {
            eTab_RaidPlaying = 0,
            eTab_BossRaidPlaying = 1,
            eTab_RaidCompleted = 2,
            /// <summary>
            /// Counts the tabs, and is also used as the "no tab selected" state so that the first
            /// SwitchTab call is never skipped as a repeat.
            /// </summary>
            eTab_Max
        };

        /// <summary>
        /// Serializable so each tab's page, button, scroll view and template slot can be wired up
        /// in the inspector.
        /// </summary>
        [System.Serializable]
        public class TabInfo
        {
            public eTabMenu tabType;
            public UIScrollView scrollView;
            public GameObject slotItemBase;
            public GameObject tabPage;
            public SocialTabButton tabButton;

            /// <summary>
            /// Hides the template slot so that only instantiated copies appear in the list.
            /// </summary>
            public void Awake()
            {
                slotItemBase.SetActive(false);
            }

            /// <summary>
            /// Keeps the page visibility and the button's selected look in step; HideTab(true)
            /// bypasses this and hides pages only, leaving the buttons as they are.
            /// </summary>
            public void SetActive(bool isTrue)
            {
                tabPage.SetActive(isTrue);
                tabButton.SetTabButton(isTrue);
            }

            /// <summary>
            /// Null-guarded because a tab may have no button assigned; GetTabInfo's caller uses
            /// this to grey out the boss tab.
            /// </summary>
            public void SetTabButtonEnabled(bool enabled)
            {
                if (tabButton != null)
                {
                    tabButton.SetEnabled(enabled);
                }
            }
        };

        /// <summary>
        /// Selects the guild raid lists and the guild new-tag instead of the regular ones, and is
        /// passed on to the summon dialog's inventory load.
        /// </summary>
        public bool isGuildGuerilla;
        public RaidScrollList raidPlayingList;
        public RaidScrollList raidCompletedList;
        public RaidScrollList bossRaidPlayingList;
        public List<TabInfo> TabInfoList = new List<TabInfo>();
        /// <summary>
        /// Starts at eTab_Max so that no tab counts as current until SwitchTab picks one.
        /// </summary>
        protected eTabMenu currentTabState = eTabMenu.eTab_Max;
        public PopupBase raidDetailInfoPopup;
        public UITable raidDetailInfoTable;
        public Transform raidDetailGroupBossInfo;
        public SlotItemRaidMemberHistory raidDetailSlotBase;

        [SerializeField] private UILabel m_lbBossRaidInfo;
        [SerializeField] private UILabel m_lbBossRaidInfo2;

        [SerializeField] private UILabel m_lbBossRaidSummonButtonLabel;
        [SerializeField] private UIButton m_btnBossRaidSummonButton;

        [SerializeField] private UIProgressBar m_pbBossRaidCharge;

        /// <summary>
        /// The widget type is set before base.Awake, presumably so the base setup sees it.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.RaidList;
            base.Awake();
            _title = "raidListPopup";
            foreach (TabInfo tabInfo in TabInfoList)
            {
                tabInfo.Awake();
                // Every tab starts hidden; SwitchTab then shows exactly one.
                tabInfo.SetActive(false);
            }

            if(raidDetailSlotBase != null)
            {
                raidDetailSlotBase.gameObject.SetActive(false);
            }

            // Reset to eTab_Max so the SwitchTab call below is not skipped by its "same tab"
            // check.
            currentTabState = eTabMenu.eTab_Max;
            SwitchTab(eTabMenu.eTab_RaidPlaying);
        }

        /// <summary>
        /// Lets a derived class run DialogBase.Awake without this class's tab setup.
        /// </summary>
        protected void BaseAwake()
        {
            base.Awake();
        }

        public override void Open()
        {
            base.Open();

            
            if (raidDetailSlotBase != null)
            {
                raidDetailSlotBase.gameObject.SetActive(false);
            }

            // Puts currentTabState on eTab_RaidPlaying whether or not it already was, so the
            // branches below always see that tab.
            SwitchTab(eTabMenu.eTab_RaidPlaying);

            // 보스 레이드 탭 버튼 활성화 조건 확인
            var tab = GetTabInfo(eTabMenu.eTab_BossRaidPlaying);
            if(tab != null)
            {
                // The boss tab stays disabled until the player owns a max-level character; clicks
                // on it then go to OnClickDisabledBossRaidTabButton.
                bool enabled = Singleton<Corgi.GameLogic.Player>.Instance.HasMaxLevelCharacter();
                tab.SetTabButtonEnabled(enabled);
            }

            if (isGuildGuerilla)
            {
                // The guild path loads only one list; with the tab forced above, that list is the
                // guild in-progress list.
                if (currentTabState == eTabMenu.eTab_RaidPlaying)
                    LoadRaidPlayingList(RaidManager.Instance.GuildRaidPlayingList);
                else
                    LoadRaidCompletedList(RaidManager.Instance.GuildRaidCompletedList);

                // 뉴 아이콘 제거.
                Singleton<NewTagIconManager>.Instance.HideNew(NewTagIconType.RaidListPopupGuild);
            }
            else
            {
                // Because the tab is always eTab_RaidPlaying here, the non-guild path loads the
                // in-progress list and then, through the else below, the completed list as well.
                if (currentTabState == eTabMenu.eTab_RaidPlaying)
                    LoadRaidPlayingList(RaidManager.Instance.RaidPlayingList);

                if (currentTabState == eTabMenu.eTab_BossRaidPlaying)
                    LoadBossRaidPlayingList(RaidManager.Instance.BossRaidPlayingList);
                else
                    LoadRaidCompletedList(RaidManager.Instance.RaidCompletedList);

                // 뉴 아이콘 제거.
                Singleton<NewTagIconManager>.Instance.HideNew(NewTagIconType.RaidDungeon);
                // Calls HideNew and then UpdateHidingData on the same tag, which presumably stores
                // the hidden state rather than only changing the icon.
                Singleton<NewTagIconManager>.Instance.UpdateHidingData(NewTagIconType.RaidDungeon);
            }
        }

        public override void Close()
        {
            base.Close();

            // Closes the detail overlay first so its cloned slots are destroyed before the lists
            // are cleared.
            HideOverayRaidDetailInfo();

            if (raidPlayingList != null)
            {
                // Clearing destroys the instantiated slots and empties the caches, so the next
                // Open rebuilds every list from scratch.
                raidPlayingList.Clear();
            }

            if (raidCompletedList != null)
            {
                raidCompletedList.Clear();
            }

            if (bossRaidPlayingList != null)
            {
                bossRaidPlayingList.Clear();
            }

            // 말풍선 UI 상태 복구를 위해서 닫기
            var popup = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.BalloonGuidePopup) as BalloonGuidePopup;
            if (popup != null)
            {
                popup.Close();
            }
        }

        /// <summary>
        /// Each loader does nothing when its list is not assigned. Otherwise it clears the list and
        /// hands it the new data; the slots are built on a later frame by RaidScrollList's
        /// coroutine.
        /// </summary>
        private void LoadRaidPlayingList(List<RaidInfo> raidList)
        {
            if (raidPlayingList == null)
            {
                return;
            }

            raidPlayingList.Clear();
            raidPlayingList.SetLoadList(raidList);
        }

        /// <summary>
        /// Public entry point so other code can refresh the boss raid list from RaidManager's
        /// current data.
        /// </summary>
        public void UpdateLoadBossRaidPlayingList()
        {
            LoadBossRaidPlayingList(RaidManager.Instance.BossRaidPlayingList);
        }

        private void LoadBossRaidPlayingList(List<RaidInfo> raidList)
        {
            if (bossRaidPlayingList == null)
            {
                return;
            }

            bossRaidPlayingList.Clear();
            bossRaidPlayingList.SetLoadList(raidList);
        }

        private void LoadRaidCompletedList(List<RaidInfo> raidList)
        {
            if (raidCompletedList == null)
            {
                return;
            }

            raidCompletedList.Clear();
            raidCompletedList.SetLoadList(raidList);
        }

        /// <summary>
        /// Hiding affects only the pages, while showing goes through TabInfo.SetActive and so also
        /// resets the button. Showing indexes TabInfoList by the enum value.
        /// </summary>
        private void HideTab(bool isHide)
        {
            if( isHide )
            {
                foreach (TabInfo tabInfo in TabInfoList)
                {
                    tabInfo.tabPage.SetActive(false);
                }
            }
            else
            {
                TabInfoList[(int)currentTabState].SetActive(true);
            }
        }

        /// <summary>
        /// Returns null when the requested tab is already current; click handlers use that to skip
        /// reloading. Otherwise it returns the tab's TabInfo.
        /// </summary>
        protected TabInfo SwitchTab(eTabMenu selectTab)
        {
            if (currentTabState == selectTab)
            {
                return null;
            }

            currentTabState = selectTab;
            foreach (TabInfo tabInfo in TabInfoList)
            {
                tabInfo.SetActive(false);
            }

            // Indexes by enum value, unlike GetTabInfo's search by tabType, so TabInfoList order
            // must match eTabMenu.
            TabInfoList[(int)currentTabState].SetActive(true);

            // Switching tabs always dismisses an open detail overlay, which also puts the tab
            // pages back.
            HideOverayRaidDetailInfo();

            // The balloon guide is left open only when moving to the boss tab.
            if(currentTabState != eTabMenu.eTab_BossRaidPlaying)
            {
                var popup = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.BalloonGuidePopup) as BalloonGuidePopup;
                if (popup != null)
                {
                    popup.Close();
                }
            }

            if(selectTab == eTabMenu.eTab_BossRaidPlaying)
            {
                // BossRaid UI에서 현재 상태 보여주기
                OnSetBossRaidInfo();
            }

            return TabInfoList[(int)currentTabState];
        }

        /// <summary>
        /// Linear search by tabType that skips null entries; returns null if no entry has the
        /// requested type.
        /// </summary>
        protected TabInfo GetTabInfo(eTabMenu tapType)
        {
            foreach (TabInfo tabInfo in TabInfoList)
            {
                if (tabInfo != null && tabInfo.tabType == tapType)
                {
                    return tabInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Refuses to open the summon dialog while the player already has a raid in progress, and
        /// shows a message instead.
        /// </summary>
        public void OnClickRaidBossSummonButton()
        {
            RaidInfo playingRaid = RaidManager.Instance.FindPlayingRaid();
            if(playingRaid != null)
            {
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextAreadyPlayingRaid"));
                return;
            }

            RaidBossSummonPopup raidBossSummonDialog = Singleton<GamePhaseManager>.Instance.GetRaidBossSummonDialog();
            if (raidBossSummonDialog != null)
            {
                raidBossSummonDialog.Active = true;
                raidBossSummonDialog.Open();
                // Opens the dialog first and then loads the summon item inventory, passing the
                // guild flag so the matching inventory is loaded.
                raidBossSummonDialog.LoadSummonItemInventory(isGuildGuerilla);
            }
        }

        public void OnClickBossRaidBossSummonButton()
        {
            Debug.Log("OnClickBossRaidBossSummonButton");

            var questBattleDialog = Singleton<GamePhaseManager>.Instance.GetBossRaidSummonDialog() as BossRaidSummonDialog;
            if (questBattleDialog != null)
            {
                questBattleDialog.Open();
            }
        }

        public void OnClickBossRaidGemChargeButton()
        {
            Debug.Log("OnClickBossRaidGemChargeButton");

            var dialog = Singleton<GamePhaseManager>.Instance.GetBossRaidGemChargeDialog() as BossRaidGemChargeDialog;
            if (dialog != null)
            {
                dialog.Open();
            }
        }

        /// <summary>
        /// Does nothing when the tab is already current. If the list is idle it reloads, which
        /// SetLoadList skips when the data is unchanged; if a load is running it only resets the
        /// scroll position on the next Invoke tick.
        /// </summary>
        public void OnClickRaidPlayingTabButton()
        {
            TabInfo tabInfo = SwitchTab(eTabMenu.eTab_RaidPlaying);
            if (tabInfo != null)
            {
                if (raidPlayingList.IsProcessLoadFriends == false)
                {
                    if (isGuildGuerilla)
                        LoadRaidPlayingList(RaidManager.Instance.GuildRaidPlayingList);
                    else
                        LoadRaidPlayingList(RaidManager.Instance.RaidPlayingList);
                }
                else
                {
                    tabInfo.scrollView.Invoke("ResetPosition", 0.0f);
                }
            }
        }

        /// <summary>
        /// Same flow as the in-progress tab, using the completed lists.
        /// </summary>
        public void OnClickRaidCompletedTabButton()
        {
            TabInfo tabInfo = SwitchTab(eTabMenu.eTab_RaidCompleted);
            if (tabInfo != null)
            {
                if (raidCompletedList.IsProcessLoadFriends == false)
                {
                    if (isGuildGuerilla)
                        LoadRaidCompletedList(RaidManager.Instance.GuildRaidCompletedList);
                    else
                        LoadRaidCompletedList(RaidManager.Instance.RaidCompletedList);
                }
                else
                {
                    tabInfo.scrollView.Invoke("ResetPosition", 0.0f);
                }
            }
        }

        /// <summary>
        /// Same flow again, but with no guild variant: it always reads RaidManager's
        /// BossRaidPlayingList.
        /// </summary>
        public void OnClickBossRaidPlayingTabButton()
        {
            TabInfo tabInfo = SwitchTab(eTabMenu.eTab_BossRaidPlaying);
            if (tabInfo != null)
            {
                if (bossRaidPlayingList.IsProcessLoadFriends == false)
                {
                    LoadBossRaidPlayingList(RaidManager.Instance.BossRaidPlayingList);
                }
                else
                {
                    tabInfo.scrollView.Invoke("ResetPosition", 0.0f);
                }
            }
        }

        /// <summary>
        /// Shown when the disabled boss tab is clicked. It shows a balloon notice 35 units above
        /// the dialog title, or above this popup's own transform if there is no title, with width
        /// 570. The balloon opens with DelayedOpen(0) and closes with DelayedClose(5).
        /// </summary>
        public void OnClickDisabledBossRaidTabButton()
        {
            var popup = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.BalloonGuidePopup) as BalloonGuidePopup;
            if (popup != null)
            {
                Vector3 targetOffset = new Vector3(0, 35f, 0);
                Transform target = (dialogTitle != null) ? dialogTitle.transform : transform;

                string guideString = GameDataString.GetSystemString("NoticeBossRaidOpen");

                popup.Active = true;
                popup.SetGuideText(guideString, 570, target, targetOffset, UIWidget.Pivot.Bottom);
                popup.DelayedOpen(0);
                popup.DelayedClose(5);
            }
        }

        /// <summary>
        /// Public entry point for refreshing the boss raid counters and charge bar from outside.
        /// </summary>
        public void UpdateSetBossRaidInfo()
        {
            OnSetBossRaidInfo();
        }

        /// <summary>
        /// Each widget is null-guarded and filled from RaidManager.bossRaidStat, so a layout may
        /// leave any of them out.
        /// </summary>
        private void OnSetBossRaidInfo()
        {
            if (null != m_lbBossRaidInfo)
            {
                int available = (int)Singleton<RaidManager>.Instance.bossRaidStat.openableCount;
                m_lbBossRaidInfo.text = CorgiString.Format(GameDataString.GetLabelString("labelString_BossRaid_2"), available);
            }

            if (null != m_lbBossRaidInfo2)
            {
                int enterable = (int)Singleton<RaidManager>.Instance.bossRaidStat.enterableCount;
                m_lbBossRaidInfo2.text = CorgiString.Format(GameDataString.GetLabelString("labelString_BossRaid_5"), enterable);
            }

            if (null != m_lbBossRaidSummonButtonLabel)
            {
                int available = (int)Singleton<RaidManager>.Instance.bossRaidStat.openableCount;
                // Negative openable counts show as 0 on the button label, although the info label
                // above prints the raw value.
                available = Mathf.Max(0, available);
                m_lbBossRaidSummonButtonLabel.text = CorgiString.Format(GameDataString.GetLabelString("labelString_BossRaid_4"), available);

                if(null != m_btnBossRaidSummonButton)
                {
                    // The button's enabled state is set only when its label exists too, because it
                    // sits inside the label's null check.
                    m_btnBossRaidSummonButton.isEnabled = Singleton<RaidManager>.Instance.CanSummonBossRaid;
                }
            }

            if (null != m_pbBossRaidCharge)
            {
                int stmValue = Singleton<CorgiStaticData>.Instance.GetConfig("bossRaidParticipateTime");
                // The config value is in seconds; multiplying by 1000 matches the millisecond
                // timestamps below. Widening to long first keeps the product from overflowing int.
                long stmUpdateTime = (long)stmValue * 1000; // millisecond
                
                long remainTime = CorgiTime.GetUtcNowMillisOffset() - Singleton<RaidManager>.Instance.bossRaidStat.lastTimestampToEnterFriend;
                // The fill is the time elapsed since lastTimestampToEnterFriend divided by the
                // full period. For example, a config of 600 gives 600000 ms, and 300000 ms elapsed
                // gives a value of 0.5.
                m_pbBossRaidCharge.value = (float)remainTime / (float)stmUpdateTime;
            }
        }

        /// <summary>
        /// Hides the tab pages and opens the overlay. It then clones the clicked slot under
        /// raidDetailGroupBossInfo and adds one history row per raid member;
        /// HideOverayRaidDetailInfo later destroys all of these clones.
        /// </summary>
        public void ShowOverayRaidDetailInfo(RaidInfo raid, SlotItemRaidBoss slotRaid)
        {
            HideTab(true);

            raidDetailInfoPopup.Open();

            GameObject slot = Instantiate(slotRaid.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            if (slot != null)
            {
                slot.transform.parent = raidDetailGroupBossInfo;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;

                slotRaidOveray = slot.GetComponent<SlotItemRaidBoss>();
                // The clone's detail button shows a zoom-out sprite, so it reads as the overlay's
                // close control.
                slotRaidOveray.raidDetailButton.normalSprite = "ui_bt_raid_zoomout";
                slotRaidOveray.SetRaidInfo(raid);
            }

            // Ranks follow MemberList order starting at 1, and every row gets the damage of the
            // member at index 0 as its reference.
            int rank = 1;
            int totalMonsterHP = (raid == null) ? 0 : raid.GetTotalRaidMonsterHP();
            List<RaidMember> sortedMemeberList = raid.MemberList;
            foreach (RaidMember info in sortedMemeberList)
            {
                GameObject slotObj = Instantiate(raidDetailSlotBase.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                slotObj.transform.parent = raidDetailInfoTable.transform;
                slotObj.transform.localScale = Vector3.one;
                slotObj.transform.localPosition = Vector3.zero;
                slotObj.SetActive(true);

                SlotItemRaidMemberHistory slotScript = slotObj.GetComponent<SlotItemRaidMemberHistory>();
                slotScript.SetRaidMemeberInfo(rank++, sortedMemeberList[0].damage, totalMonsterHP, raid.RewardDamagePercent, info);
                slotMemberHistoryList.Add(slotScript);
            }

            // Asks the UITable to lay out the newly added rows.
            raidDetailInfoTable.repositionNow = true;
        }
        /// <summary>
        /// Holds the rows and the cloned boss slot created by ShowOverayRaidDetailInfo so they can
        /// be destroyed when the overlay is hidden.
        /// </summary>
        private List<SlotItemRaidMemberHistory> slotMemberHistoryList = new List<SlotItemRaidMemberHistory>();
        private SlotItemRaidBoss slotRaidOveray;
        public void HideOverayRaidDetailInfo()
        {
            // Returns early when the overlay is closed, so Close and SwitchTab can call this
            // unconditionally without re-showing a tab page.
            if (raidDetailInfoPopup.IsOpen == false)
            {
                return;
            }

            HideTab(false);

            raidDetailInfoPopup.Close();

            foreach (SlotItemRaidMemberHistory slot in slotMemberHistoryList)
            {
                Destroy(slot.gameObject);
            }
            slotMemberHistoryList.Clear();

            if (slotRaidOveray != null)
            {
                Destroy(slotRaidOveray.gameObject);
                slotRaidOveray = null;
            }
        }
    }
}
