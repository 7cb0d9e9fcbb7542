/*
 * Shows a popup for one exploration in a dungeon group: the characters on it, the preview reward
 * range, a live countdown, and buttons to cancel, finish early with gems, or claim the reward.
 * SetExploreInfo resolves the group (regular spec, then heroic) to its first explore code, and
 * OnSetExploreInfo fills the member slots from the player's character list. It also caches the
 * group code, explore code, member count and timestamps. The countdown, the gem price and the
 * three server requests all read those cached values, and each request sends the explore id of the
 * first character found in the cached group. Success callbacks switch among three layouts built
 * from the visible object lists: in progress, done awaiting claim, and reward shown.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class ExploreInfoPopup : DialogBase
    {
        #region UI Component
        public UILabel labelTitle;
        public UILabel labelDungeonName;
        public UILabel labelExploreDoneTime;
        public UILabel labelRewardGold;
        public UILabel labelPreviewRewardGold;
        public UILabel labelPreviewRewardExp;
        public UILabel labelPreviewDesc;
        /// <summary>
        /// Instantiated under exploreRewardRoot once per reward item when the reward is shown.
        /// exploreRewardRoot must carry a UIGrid, because the reward coroutine repositions it.
        /// </summary>
        public GameObject exploreSlotPrefab;
        public GameObject exploreRewardRoot;

        /// <summary>
        /// Shown behind the reward slots, and hidden again when more than five rewards are added.
        /// </summary>
        public GameObject exploreSlotBG;
        public UIButton buttonExploreCancel;
        public UIButton buttonExploreReward;
        public UIButton buttonOk;
        /// <summary>
        /// Optional. When present, its label shows the gem price to finish early, computed when the
        /// in-progress layout is built.
        /// </summary>
        public UIButtonIDEx buttonFastDone;
        #endregion

        /// <summary>
        /// Group whose exploration is shown. The cancel, claim and fast-finish paths find the
        /// participating character by this code. Reset sets it to 0, so any lookup that needs it
        /// must run before Reset.
        /// </summary>
        protected long cachedDungeonGroupCode = 0;
        /// <summary>
        /// Explore code taken from the group spec. It prices the early finish and identifies the
        /// push notification to unregister. Reset leaves it unchanged.
        /// </summary>
        protected long cachedExplorerCode;
        /// <summary>
        /// Number of characters placed into slots. It multiplies the per-character gem price, and
        /// when it is zero the price method returns a large fixed value instead.
        /// </summary>
        protected int cachedExploreCharacterNum = 0;
        /// <summary>
        /// Cached only while the exploration is still running, on the same millisecond scale as
        /// CorgiTime.GetUtcNowMillisOffset. They drive the countdown and the share of time left in
        /// the gem price.
        /// </summary>
        protected long cachedStartTimestamp;
        protected long cachedEndTimestamp;

        /// <summary>
        /// Fixed pool of member slots, filled in order. Matching characters beyond its size are not
        /// shown.
        /// </summary>
        public List<SlotItemExploreMember> charSlotList = new List<SlotItemExploreMember>();
        /// <summary>
        /// These three lists are the in-progress, done-awaiting-claim and reward-shown layouts.
        /// Every state change hides two of them and shows the third.
        /// </summary>
        public List<GameObject> visibleExploreList = new List<GameObject>();
        public List<GameObject> visibleExploreDoneList = new List<GameObject>();
        public List<GameObject> visibleExploreRewardList = new List<GameObject>();


        /// <summary>
        /// The widget type is assigned before base.Awake runs, so the value is already set during
        /// that call. The popup then starts with every member slot hidden and itself inactive.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ExploreInfoDialog;

            base.Awake();

            foreach (var item in charSlotList)
            {
                item.gameObject.SetActive(false);
            }

            Active = false;
        }

        /// <summary>
        /// Stops each slot's coroutines and hides its exp bar effect before closing, so no slot
        /// animation keeps running on a hidden popup. Null entries in the slot list are skipped.
        /// </summary>
        public override void Close()
        {
            foreach(var item in charSlotList)
            {
                if(null != item)
                {
                    item.StopAllCoroutines();
                    item.SetExpBarEffectVisible(false);
                }
            }

            base.Close();
        }
        /// <summary>
        /// Called after a cancel or a claim. The explore code and member count keep their values.
        /// </summary>
        protected void Reset()
        {
            cachedDungeonGroupCode = 0;
            cachedStartTimestamp = 0;
            cachedEndTimestamp = 0;
        }

        /// <summary>
        /// Runs once a second through InvokeRepeating while the exploration is running, and returns
        /// at once when the popup is not open. When the end time has passed, it rebuilds the popup
        /// through SetExploreInfo. That call cancels this repeat, sees the current time past the
        /// end, and shows the done layout without rescheduling.
        /// </summary>
        private void ProcessExploreTime()
        {
            if(false == IsOpen)
            {
                return;
            }

            // For example, an end time 10,000 ms after now gives a gap of 10000, and the else
            // branch shows 00:00:10.
            long gap = cachedEndTimestamp - CorgiTime.GetUtcNowMillisOffset();

            if(0 >= gap)
            {
                SetExploreInfo(cachedDungeonGroupCode);
            }
            else
            {
                DateTime localTime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
                DateTime doneTime = CorgiTime.ConvertToDatetime(cachedEndTimestamp);
                TimeSpan remainTime = doneTime - localTime;

                // Hours, minutes and seconds are each padded to two digits, so 1 h 5 min 3 s shows
                // 01:05:03.
                labelExploreDoneTime.text = CorgiString.Format("{0:D2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            }
        }

        /// <summary>
        /// Looks the group up in the regular spec first and falls back to the heroic spec, and only
        /// the group's first explore code is used. When neither spec has the group, or it lists no
        /// explore code, only the group code is cached and the popup stays as it was.
        /// </summary>
        public void SetExploreInfo(long dungeonGroupCode)
        {
            cachedDungeonGroupCode = dungeonGroupCode;

            SpecDungeonGroupInfo specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);
            if (null == specDungeonGroupInfo)
            {
                specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
            }

            if (null != specDungeonGroupInfo && null != specDungeonGroupInfo.exploreCode && 0 < specDungeonGroupInfo.exploreCode.Count) {
                OnSetExploreInfo(specDungeonGroupInfo.exploreCode[0], dungeonGroupCode);
            }
        }
        
        /// <summary>
        /// Rebuilds the popup for one exploration. Cancelling any running countdown first means at
        /// most one repeating timer exists after each call.
        /// </summary>
        protected void OnSetExploreInfo(long exploreCode, long dungeonGroupCode)
        {
			cachedDungeonGroupCode = dungeonGroupCode;
            cachedExplorerCode = exploreCode;
            long endTimestamp = 0;
            long startTimestamp = 0;
            int searchIndex = 0;
            // All slots are hidden before refilling, so members from an earlier group do not
            // remain visible.
            foreach (var item in charSlotList)
            {
                item.gameObject.SetActive(false);
            }

            base.CancelInvoke( "ProcessExploreTime" );

            int characterNum = 0;
            List <CharacterItem> charList = Singleton<Player>.Instance.CharList;
            for (int i = 0; i < charList.Count; ++i)
            {
                CharacterItem charItem = charList[i];

                if (null == charItem)
                {
                    continue;
                }

				// A character with no ExploreId is not on any exploration.
				if (null == charItem.ExploreId) 
				{
					continue;
				}

                if( searchIndex > i )
                {
                    continue;
                }

                // When the stored group type parses as an integer, it is compared as text with the
                // explore code; otherwise the character is matched by dungeon group code. For
                // example, type "301" matches explore code 301, while a non-numeric type falls
                // back to comparing group codes.
                string code = charItem.ExploreDungeonGroupType;
                long groupType = 0;
                if(Int64.TryParse(code, out groupType))
                {
                    if (charItem.ExploreDungeonGroupType != exploreCode.ToString()) 
                    {
                        continue;
                    }
                }
                else
                {
                    if (charItem.ExploreDungeonGroupCode != dungeonGroupCode) 
                    {
                        continue;
                    }
                }

                // Once every slot is filled, further matching characters are skipped, so
                // characterNum never exceeds charSlotList.Count.
                if (charSlotList.Count <= searchIndex)
                {
                    continue;
                }

                    // Each match overwrites these two values, so the last matched character's
                    // timestamps are the ones kept.
                    startTimestamp = charItem.ExploreStartStamp;
                    endTimestamp = charItem.ExploreEndStamp;
                    charSlotList[searchIndex].SetCharacter(charItem);
                    charSlotList[searchIndex].gameObject.SetActive(true);
                    searchIndex++;
                    characterNum++;
            }

            cachedExploreCharacterNum = characterNum;

            // With no members, endTimestamp stays 0, so the time check below treats the
            // exploration as ended and shows the done layout.
            if (0 == cachedExploreCharacterNum)
            {
                Debug.LogWarning("cachedExploreCharacterNum == 0");
            }

            bool isHeroicMode = false ; 
            // Resolved again from the cached group code. If neither spec has it, the early return
            // below leaves the labels and layout unchanged, but the slots stay filled.
            SpecDungeonGroupInfo specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonGroupInfo(cachedDungeonGroupCode);
            if( null == specDungeonGroupInfo )
            {
                specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
                isHeroicMode = true;
            }

            if (null == specDungeonGroupInfo)
            {
                Debug.Log("DungeonGroupInfo is null");
                return;
            }

            SpecExploreInfo specExploreInfo = Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);

            if (null != specExploreInfo)
            {
                // The preview is the per-character value times the member count, shown as a
                // plus-or-minus 5% range truncated to int. For example, exploreExp 100 with 3
                // members gives 300 with a margin of 15, shown as 285 ~ 315.
                int previewExp = specExploreInfo.exploreExp * characterNum;
                int previewExpMargin = (int)(previewExp * 0.05f);
                int previewGold = specExploreInfo.exploreGold * characterNum;
                int previewGoldMargin = (int)(previewGold * 0.05f);

                if (null != labelPreviewRewardExp)
                {
                    labelPreviewRewardExp.text = CorgiString.Format ("[71b627]Exp. {0} ~ {1}[-]", previewExp - previewExpMargin, previewExp + previewExpMargin);
                }

                if (null != labelPreviewRewardGold)
                {
                    labelPreviewRewardGold.text = CorgiString.Format ("{0} ~ {1}", previewGold - previewGoldMargin, previewGold + previewGoldMargin);
                }
            }

            // The description key is the fixed prefix followed by the group code, and a null
            // lookup clears the label.
            string previewDesc = Singleton<CorgiStaticStringData>.Instance.GetSystemString(CorgiString.Format("exploreInformation{0}", cachedDungeonGroupCode));

            if (null != previewDesc)
            {
                labelPreviewDesc.text = previewDesc;
            }
            else
            {
                labelPreviewDesc.text = string.Empty;
            }

            // The exploration has ended when now is past endTimestamp. Only a running exploration
            // caches its timestamps and starts the countdown, with zero delay so the label fills
            // at once and then every second.
            long localTime = CorgiTime.GetUtcNowMillisOffset();
            bool isEnd = false;
            if (localTime > endTimestamp)
            {
                isEnd = true;
            }
            else
            {
                isEnd = false;
                cachedStartTimestamp = startTimestamp;
                cachedEndTimestamp = endTimestamp;
                base.InvokeRepeating( "ProcessExploreTime", 0.0f, 1.0f );
            }
			
            labelDungeonName.text = CorgiString.Format("{0}", specDungeonGroupInfo.ExploreName);
            if(isEnd)
            {
                foreach (var item in visibleExploreList)
                {
                    item.SetActive(false);
                }

                foreach (var item in visibleExploreRewardList)
                {
                    item.SetActive(false);
                }

                foreach (var item in visibleExploreDoneList)
                {
                    item.SetActive(true);
                }

                // Done layout: the claim button is the only one shown.
                buttonExploreCancel.gameObject.SetActive( false );
                buttonOk.gameObject.SetActive(false);
                buttonExploreReward.gameObject.SetActive( true );

                labelTitle.text = GameDataString.GetString("ExploreTitleDone");
            }
            else
            {
                foreach (var item in visibleExploreDoneList)
                {
                    item.SetActive(false);
                }

                foreach (var item in visibleExploreRewardList)
                {
                    item.SetActive(false);
                }

                foreach (var item in visibleExploreList)
                {
                    item.SetActive(true);
                }
                
                // In-progress layout: cancel is shown, along with the early-finish button when one
                // is assigned.
                buttonExploreReward.gameObject.SetActive(false);
                buttonOk.gameObject.SetActive(false);
                buttonExploreCancel.gameObject.SetActive(true);

                labelTitle.text = GameDataString.GetString("ExploreTitlePlay");

                if (null != buttonFastDone)
                {
                    // Priced from the timestamps just cached. The countdown does not update this
                    // label afterwards.
                    int gemCost = GetGemCostExploreFastDoneS2(exploreCode);
                    buttonFastDone.Label = gemCost.ToString();
                    buttonFastDone.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// The early-finish price is members × per-character gem price × GetExploreTimeRatio × the
        /// share of time left, rounded up. For example, 2 members at 10 gems each, with a ratio of
        /// 1 and 30 of 60 minutes left, gives ceil(2 × 10 × 0.5) = 10. A missing spec or zero
        /// members returns a large fixed value instead.
        /// </summary>
        public int GetGemCostExploreFastDoneS2(long exploreCode)
        {
            SpecExploreInfo specExploreInfo = Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);
            if (null == specExploreInfo)
            {
                Debug.LogWarning("specDungeonGroupInfo is null");                
                return 99999;
            }

            if(0 == cachedExploreCharacterNum)
            {
                Debug.LogWarning("cachedExploreCharacterNum == 0");                
                return 999999;
            }

            long fullMillis = (cachedEndTimestamp - cachedStartTimestamp);
            long leftMillis = (cachedEndTimestamp - CorgiTime.GetUtcNowMillisOffset());
            float timeCost = CorgiLogicHelper.GetExploreTimeRatio() * leftMillis / fullMillis;
            double exactGemCost = Math.Ceiling(cachedExploreCharacterNum * specExploreInfo.exploreInstantGem * timeCost);
            int gemCost = (int)exactGemCost;
            // Once the end time has passed, leftMillis is zero or negative, and this floor keeps
            // the price at least 1.
            if(0 >= gemCost)
            {
                 gemCost = 1;
            }
            return gemCost;
        }

        /// <summary>
        /// Asks for confirmation first. Only a Yes answer goes on to ExploreCancel.
        /// </summary>
        public void OnClickExploreCacnelButton()
        {
            Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (null != dlg)
            {
                string mesaage = Singleton<CorgiStaticStringData>.Instance.GetSystemString("cancelExplore");
                dlg.ShowDialog(mesaage, DialogType.YesNo, ConfirmExploreCancelHandler);
            }
        }

        private void ConfirmExploreCancelHandler(DialogAnswerType type)
        {
            if(DialogAnswerType.Yes == type)
            {
                ExploreCancel();
            }
        }

        /// <summary>
        /// Sends one request, for the first character in the cached group that has an ExploreId,
        /// and none when there is no such character. Matching here uses the group code only, unlike
        /// the slot fill, which may match by group type.
        /// </summary>
        protected virtual void ExploreCancel()
        {
            List<CharacterItem> charList = Singleton<Player>.Instance.CharList;

            foreach (var item in charList)
            {
                if (null == item.ExploreId)
                {
                    continue;
                }

                if (item.ExploreDungeonGroupCode != cachedDungeonGroupCode)
                {
                    continue;
                }

                RequestExploreCancel(item.ExploreId);
                break;
            }
        }

        /// <summary>
        /// Virtual, so a derived popup can change how the request is sent. OnExploreCancelCallback
        /// handles the response.
        /// </summary>
        protected virtual void RequestExploreCancel(string exploreId)
        {
            Singleton<CorgiClient>.Instance.Request(new ExploreCancel(exploreId, OnExploreCancelCallback));
        }

        /// <summary>
        /// On failure nothing changes. On success the group's worldmap flag and time gauge are
        /// cleared while cachedDungeonGroupCode is still set, because Reset below zeroes it. Then
        /// the push is unregistered, the countdown stops and the popup closes.
        /// </summary>
        private void OnExploreCancelCallback(CorgiRequest req)
        {
            if (false == req.IsOk)
            {
                return;
            }

            if (MonoSingleton<WorldmapBuilder>.instance != null && WorldmapBuilder.IsInit)
            {
                WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(cachedDungeonGroupCode);

                if (flag != null)
                {
                    flag.ResetAllExploreFlag();
                    flag.SetExploreTimeGauge(0.0f);
                }
            }

            Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore(cachedExplorerCode);
            base.CancelInvoke("ProcessExploreTime");
            Reset();
            Close();
            // When the active dungeon group code is not -1, the dungeon list panel on the worldmap
            // scene is closed as well.
            if (Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode != -1)
            {
                NewWorldmapSceneManager worldmapSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
                if (null != worldmapSceneManager)
                {
                    worldmapSceneManager.dugeonListPanel.Close();
                }
            }
        }

        /// <summary>
        /// Finds the first character of the cached group with an ExploreId and claims that
        /// exploration. Nothing is sent when no character matches.
        /// </summary>
        public virtual void OnClickExploreRewardButton()
        {
            List <CharacterItem> charList = Singleton<Player>.Instance.CharList;

            foreach (var item in charList)
            {
                if (null == item.ExploreId)
                {
                    continue;
                }

                if (item.ExploreDungeonGroupCode != cachedDungeonGroupCode)
                {
                    continue;
                }

                RequestExploreDone(item.ExploreId);
                break;
            }
        }

        protected virtual void RequestExploreDone(string exploreId)
        {
            Singleton<CorgiClient>.Instance.Request(new ExploreDone(exploreId, OnExploreRewardCallback));
        }

        /// <summary>
        /// On failure nothing changes. On success it plays the sound, unregisters the push, and
        /// removes the completion effect and flag state before Reset zeroes the group code. It then
        /// switches to the reward layout and fills it through the coroutine.
        /// </summary>
        private void OnExploreRewardCallback(CorgiRequest req)
        {
            if (false == req.IsOk)
            {
                return;
            }

            SoundHelper.PlayUISound("sound_ui_explore_reward");
            Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore(cachedExplorerCode);
            PGSHelper.CheckPGS_ExploreDone ();
			
            if (MonoSingleton<WorldmapBuilder>.instance != null && WorldmapBuilder.IsInit)
            {
                WorldmapDungeonFlag flag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag(cachedDungeonGroupCode);

                if (flag != null)
                {
                    MonoSingleton<WorldmapBuilder>.instance.DeleteFxExploreComplete(flag);
                    flag.ResetAllExploreFlag();
                    flag.SetExploreTimeGauge(0.0f);
                }
            }

            base.CancelInvoke( "ProcessExploreTime" );
            Reset();

            buttonExploreReward.gameObject.SetActive( false );
            // OK replaces the claim button, so the reward layout can only be dismissed.
            buttonOk.gameObject.SetActive(true);

            foreach (var item in visibleExploreDoneList)
            {
                item.SetActive(false);
            }

            foreach (var item in visibleExploreList)
            {
                item.SetActive(false);
            }

            foreach (var item in visibleExploreRewardList)
            {
                item.SetActive(true);
            }

            // Started by name so that the coroutine's StopCoroutine("ProcessExploreRewardFx") can
            // stop it. The cast yields null for any other request type, and the coroutine exits on
            // null.
            var exploreDone = req as ExploreDone;
            base.StartCoroutine("ProcessExploreRewardFx", exploreDone);

            if (Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode != -1)
            {
                NewWorldmapSceneManager worldmapSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
                if (null != worldmapSceneManager)
                {
                    worldmapSceneManager.dugeonListPanel.Close();
                }
            }

            // The response's result field is passed on to the guild contribution missions.
            var result = req.Response["result"];
            Singleton<GuildManager>.Instance.guildContributeMissions.Load(result);

        }

        /// <summary>
        /// Writes every added, updated and deleted item as a warning. The index keeps counting
        /// across all three lists, and null or None entries are skipped without taking a number.
        /// </summary>
        void LogItemChanges(ItemChanges itemChanges)
        {
            Debug.LogWarning("----- LogItemChanges -----");
            int index = 0;
            foreach (var item in itemChanges.AddItems)
            {
                if (null == item || InventoryItemType.None == item.ItemType)
                {
                    continue;
                }

                Debug.LogWarning(index + ". ADD -> " + item.ItemType + " / " + item.Code + " / " + item.CurStack);
                index++;
            }
            foreach (var item in itemChanges.UpdateItems)
            {
                if (null == item || InventoryItemType.None == item.ItemType)
                {
                    continue;
                }
                Debug.LogWarning(index + ". UPDATE -> " + item.ItemType + " / " + item.Code + " / " + item.CurStack);
                index++;
            }
            foreach (var item in itemChanges.DeleteItems)
            {
                if (null == item || InventoryItemType.None == item.ItemType)
                {
                    continue;
                }
                Debug.LogWarning(index + ". DELETE -> " + item.ItemType + " / " + item.Code + " / " + item.CurStack);
                index++;
            }

            Debug.LogWarning("=========================");
        }

        /// <summary>
        /// Fills the reward view: the gold label, the exp gain on each member slot matched by
        /// CharacterId, and one slot per reward item after clearing the old ones. Nothing yields
        /// before the end, so all of it runs in the frame the coroutine starts.
        /// </summary>
        IEnumerator ProcessExploreRewardFx(ExploreDone exploreDone)
        {
            if (null == exploreDone || null == exploreRewardRoot)
            {
                base.StopCoroutine("ProcessExploreRewardFx");
                yield break;
            }

            // Input is blocked while the slots are built and is re-enabled before the final yield.
            UICamera.InputStopping = true;

            var resourceResult = exploreDone.ResourceResult;
            var itemChanges = exploreDone.ItemChanges;
            var charRewards = exploreDone.CharRewards;

            labelRewardGold.text = resourceResult.GoldDelta.ToString();

            // A slot with no matching entry in CharRewards gets no exp change.
            foreach (var slot in charSlotList)
            {
                foreach (var expResult in charRewards)
                {
                    if (slot.CharacterId == expResult.CharacterId)
                    {
                        slot.SetAddExp(expResult.ExpDelta);
                        break;
                    }
                }
            }


            // Clears the slots from any earlier claim so rewards do not pile up.
            ResetRoot();

            List <IInventoryItem> skillEquipItemList = new List<IInventoryItem>();
            List <DropItem> etcItemList = new List<DropItem>();
            ExploreRewardSlot exploreSlot = null;
            UIGrid grid = exploreRewardRoot.GetComponent<UIGrid>();
            exploreSlotBG.SetActive(true);
            int rewardCount = 0;

            // Slots are added only when merging succeeds, with skill and equip items first and
            // other drops after them. When merging fails, no slots are added and the background
            // stays visible.
            if(Corgi.GameLogic.CorgiLogicHelper.GetMergedItemChangeList(itemChanges, ref skillEquipItemList, ref etcItemList))
            {
                foreach(var item in skillEquipItemList)
                {
                    exploreSlot = NGUITools.AddChild(exploreRewardRoot, exploreSlotPrefab).GetComponent<ExploreRewardSlot>();
                    if (null != exploreSlot)
                    {
                        exploreSlot.SetReward(item);
                        rewardCount++;
                    }
                }

                foreach (var item in etcItemList)
                {
                    exploreSlot = NGUITools.AddChild(exploreRewardRoot, exploreSlotPrefab).GetComponent<ExploreRewardSlot>();
                    if (null != exploreSlot)
                    {
                        exploreSlot.SetReward(item);
                        rewardCount++;
                    }
                }

                // More than five slots hides the background; for example, 6 rewards hide it and 5
                // keep it.
                if(5 < rewardCount)
                {
                    exploreSlotBG.SetActive(false);
                }
            

                // The grid lays out the new children, and the scroll view, if any, scrolls back to
                // its start.
                grid.repositionNow = true;
                UIScrollView scrollView = exploreRewardRoot.GetComponentInParent<UIScrollView>();
                if (null != scrollView)
                {
                    scrollView.ResetPosition();
                }
            }

            UICamera.InputStopping = false;

            yield return 0;
        }

        /// <summary>
        /// Destroys the first child repeatedly until the root has none left. A missing root returns
        /// at once.
        /// </summary>
        protected void ResetRoot()
        {
            if (null == exploreRewardRoot)
            {
                return;
            }

            Transform child = null;
            while (0 < exploreRewardRoot.transform.childCount)
            {
                child = exploreRewardRoot.transform.GetChild(0);
                if (null == child)
                {
                    continue;
                }

                if (null == child.gameObject)
                {
                    continue;
                }

                NGUITools.Destroy(child.gameObject);
                child = null;
            }
        }

        /// <summary>
        /// The group spec is needed only for the name in the confirmation. When the player has
        /// fewer gems than the current price, an error dialog is shown instead and nothing is sent.
        /// </summary>
        public void OnClickExploreFastDoneButton()
        {
            SpecDungeonGroupInfo specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecDungeonGroupInfo(cachedDungeonGroupCode);

            if (null == specDungeonGroupInfo)
            {
                specDungeonGroupInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(cachedDungeonGroupCode);
                if (null == specDungeonGroupInfo)
                {
                    return;
                }
            }

            int gemCost = GetGemCostExploreFastDoneS2(cachedExplorerCode);

            if (Singleton<Player>.Instance.Gem < gemCost)
            {
                Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (null != dlg)
                {
                    string message = GameDataString.GetString("DialogTextEquipErrorNotEnoughGem");
                    dlg.ShowDialog(message, DialogType.OKOnly);
                }
                return;
            }

            Dialog dlg2 = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (null != dlg2)
            {
                string message = CorgiString.Format(GameDataString.GetString("ConfirmExploreFastDone"), specDungeonGroupInfo.ExploreName);
                dlg2.ShowDialog(message, DialogType.YesNo, ConfirmFastDoneHandler);
                dlg2.Title = GameDataString.GetString("ConfirmTitleExploreFastDone");
            }
        }

        /// <summary>
        /// On Yes, sends the early finish for the first character of the cached group with an
        /// ExploreId. Any other answer, or no matching character, sends nothing.
        /// </summary>
        protected virtual void ConfirmFastDoneHandler(DialogAnswerType type)
        {
            if(DialogAnswerType.Yes == type)
            {
                string exploreId = null;

                List <CharacterItem> charList = Singleton<Player>.Instance.CharList;

                foreach (var item in charList)
                {
                    if (null == item.ExploreId)
                    {
                        continue;
                    }

                    if (item.ExploreDungeonGroupCode != cachedDungeonGroupCode)
                    {
                        continue;
                    }

                    exploreId = item.ExploreId;
                    break;
                }

                if(null != exploreId)
                {
                    RequestExploreFastDone(exploreId);
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived popup can change how the request is sent.
        /// OnExploreFastDoneCallback handles the response.
        /// </summary>
        protected virtual void RequestExploreFastDone(string exploreId)
        {
            Singleton<CorgiClient>.Instance.Request(new ExploreFastDone(exploreId, OnExploreFastDoneCallback));
        }

        /// <summary>
        /// On success it stops the countdown, unregisters the push and switches to the done layout
        /// with the claim button. Reset is not called, so cachedDungeonGroupCode still lets the
        /// claim button find the character.
        /// </summary>
        private void OnExploreFastDoneCallback(CorgiRequest req)
        {
            if (false == req.IsOk)
            {
                return;
            }

            base.CancelInvoke("ProcessExploreTime");

            Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore(cachedExplorerCode);

            foreach (var item in visibleExploreList)
            {
                item.SetActive(false);
            }

            foreach (var item in visibleExploreRewardList)
            {
                item.SetActive(false);
            }

            foreach (var item in visibleExploreDoneList)
            {
                item.SetActive(true);
            }

            buttonExploreCancel.gameObject.SetActive( false );
            buttonOk.gameObject.SetActive(false);
            buttonExploreReward.gameObject.SetActive( true );


            labelTitle.text = GameDataString.GetString("ExploreTitleDone");
        }
    }
}
