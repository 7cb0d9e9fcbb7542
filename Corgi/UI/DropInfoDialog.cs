/*
 * Runs the combat drop dialog. Open chooses between the drop-item tab and the abyss info tab.
 * SetDropInfo sets the title, rebuilds the item slots from a Drop and, for eligible dungeons,
 * computes scaled exp and gold rewards. Item slots are created under DropItemRoot from
 * DropItemPrefab, and all of them are destroyed before each rebuild. The give-up flow runs from
 * the button handler to a yes/no dialog, whose Yes answer calls RequestGiveup to end the run and
 * close this dialog. Most inspector references are null-checked, so an unassigned field just skips
 * its part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using System;

namespace Corgi.UI
{
    public class DropInfoDialog : DialogBase
    {
        /////////////////////////////////////////////////////////////////////////
        // Private Fields
	    /////////////////////////////////////////////////////////////////////////

        [SerializeField]
        private CombatOptionPopup combatOptionPopup;

        public GameObject DropItemPrefab;
        public GameObject DropItemRoot;
        /////////////////////////////////////////////////////////////////////////
        // Public Fields
	    /////////////////////////////////////////////////////////////////////////

        public GameObject DropSlotBG;
        public UIButton commentButton;
        public Transform dropInfoDialogTrans;

        public UISprite dropItemPopupBoxSprite;
        ////////////////////////
        public UILabel guideLabel;

        public UILabel goldLabel;
        public UILabel expLabel;

        public GameObject expAndGoldGO;
        public GameObject guideLabelGO;

        public UIButton GiveupButton;

        private Vector3 COMMENT_BUTTON_POS1 = new Vector3(-242.5f, 83.2f, 0f);
        private Vector3 COMMENT_BUTTON_POS2 = new Vector3(-217f, -47f, 0f);

        [SerializeField]
        GameObject m_DropItem;

        [SerializeField]
        GameObject m_AbyssInfo;

        [SerializeField]
        UIToggle m_tabDropItem;

        [SerializeField]
        UIToggle m_tabAbyssInfo;

        /////////////////////////////////////////////////////////////////////////
        // Private Fields
	    /////////////////////////////////////////////////////////////////////////

        List<DropItemSlot> dropItemSlotList = new List<DropItemSlot>();
        /// <summary>
        /// Holds the ItemDrops list of the last Drop given to SetItemDrops. It keeps the same
        /// reference and is not a copy.
        /// </summary>
        List<DropItem> cachedDropItemList;

        /// <summary>
        /// SetDropInfo stores this before its null checks, so it updates even when the rest of
        /// SetDropInfo returns early.
        /// </summary>
        DungeonState _dungeonState;

        /////////////////////////////////////////////////////////////////////////
        // Accessor to Private Fields
	    /////////////////////////////////////////////////////////////////////////

        public string GuideLabel
        {
            // A null or empty value hides guideLabelGO, and any other text shows it. SetDropInfo
            // passes null to clear and hide the guide.
            set
            {
                if (guideLabel != null)
                {
                    guideLabel.text = value;
                }

                if (guideLabelGO != null)
                {
                    guideLabelGO.SetActive(!string.IsNullOrEmpty(value));
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // Override from 'DialogBase'
	    /////////////////////////////////////////////////////////////////////////

        protected override void Awake()
        {
            // Both assignments come before base.Awake, so they are already set when the base setup
            // runs.
            _useOpenCloseAnimation = false;
            CorgiWidgetType = UIWidgetType.DropInfoDialog;

            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void Open()
        {
            base.Open();

            CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            bool isAbyss = combatScene.IsAbyss();
            if (isAbyss)
            {
                if (null != commentButton)
                {
                    commentButton.gameObject.SetActive(false);
                }
            }
            else
            {
                if (null != commentButton)
                {
                    commentButton.gameObject.SetActive(true);
                }
            }

            // While an abyss run is still going (state neither Finish nor Lose), only the abyss
            // info tab is shown and selected. Otherwise, including every non-abyss dungeon and a
            // finished or lost abyss, the drop item tab is shown and selected.
            if (isAbyss && Singleton<DungeonManager>.Instance.State != DungeonState.Finish
                && Singleton<DungeonManager>.Instance.State != DungeonState.Lose)
            {
                if (null != m_DropItem)
                {
                    m_DropItem.SetActive(false);
                }

                if (null != m_tabDropItem)
                {
                    m_tabDropItem.gameObject.SetActive(false);
                }

                if (null != m_AbyssInfo)
                {
                    m_AbyssInfo.SetActive(true);
                }

                if (null != m_tabAbyssInfo)
                {
                    m_tabAbyssInfo.gameObject.SetActive(true);
                    m_tabAbyssInfo.value = true;
                }
            }
            else
            {
                if (null != m_DropItem)
                {
                    m_DropItem.SetActive(true);
                }

                if (null != m_tabDropItem)
                {
                    m_tabDropItem.gameObject.SetActive(true);
                    m_tabDropItem.value = true;
                }

                if (null != m_AbyssInfo)
                {
                    m_AbyssInfo.SetActive(false);
                }

                if (null != m_tabAbyssInfo)
                {
                    m_tabAbyssInfo.gameObject.SetActive(false);
                }
            }

            // This runs after the tab choice above in both branches.
            if (combatOptionPopup != null)
                combatOptionPopup.ActiveDropItemTab();
        }

        public override void Close()
        {
            base.Close();
        }

        /////////////////////////////////////////////////////////////////////////
        // Public Methods
	    /////////////////////////////////////////////////////////////////////////

        public void ClearSlots()
        {
            // Clears each slot's content but keeps the slot objects. Null entries are skipped.
            foreach (var slot in dropItemSlotList)
            {
                if (slot != null)
                {
                    slot.Clear();
                }
            }
        }

        public void SetGold(int goldDelta)
        {
            if (goldLabel != null)
            {
                // Writes the plain number, while SetExp adds an "Exp. " prefix.
                goldLabel.text = goldDelta.ToString();
            }
        }

        public void SetExp(int expDelta)
        {
            if (expLabel != null)
            {
                expLabel.text = CorgiString.Format("Exp. {0}", expDelta);
            }
        }

        private void SetItemDrops(Drop dropList)
        {
            // Destroys the slots from the previous call first, so repeated calls do not pile up
            // children under DropItemRoot.
            this.ResetRoot();

            int itemCount = 0;
            int goldDrop = dropList.GoldDrop;
            List<DropItem> itemDrops = dropList.ItemDrops;
            cachedDropItemList = dropList.ItemDrops;

            // The gold label is only written when the drop gold is positive. At zero the label
            // keeps its earlier text.
            if (goldDrop > 0)
            {
                SetGold(goldDrop);
            }

            DropItemSlot dropItemSlot = null;
            UIGrid dropItemRootGrid = DropItemRoot.GetComponent<UIGrid>();

            foreach (DropItem dropItem in itemDrops)
            {
                // Each type is looked up in its own static table ("skillInfo", "equipInfo" or
                // "itemInfo"). A code missing from its table creates no slot, and None entries
                // create nothing.
                switch (dropItem.ItemType)
                {
                    // Null Item
                    case InventoryItemType.None:

                        // nothing for result if drop item is none type.
                        break;

                    // 스킬 아이템.
                    case InventoryItemType.Skill:

                        SpecSkillInfo specSkillInfo =
                            (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", dropItem.ItemCode);
                        if (specSkillInfo != null)
                        {
                            dropItemSlot = GetDropItemSlot(DropItemRoot, DropItemPrefab);
                            if (dropItemSlot != null)
                            {
                                dropItemSlot.SetItem(specSkillInfo);
                            }
                        }

                        break;

                    // 장비.
                    case InventoryItemType.Equip:

                        SpecEquipInfo specEquipInfo =
                            (SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", dropItem.ItemCode);
                        if (specEquipInfo != null)
                        {
                            dropItemSlot = GetDropItemSlot(DropItemRoot, DropItemPrefab);
                            if (dropItemSlot != null)
                            {
                                dropItemSlot.SetItem(specEquipInfo);
                            }
                        }

                        break;

                    // Item
                    default:

                        // Covers every item type other than None, Skill and Equip.
                        SpecItemInfo specItemInfo =
                            (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", dropItem.ItemCode);
                        if (specItemInfo != null)
                        {
                            dropItemSlot = GetDropItemSlot(DropItemRoot, DropItemPrefab);
                            if (dropItemSlot != null)
                            {
                                // The spec object from GetData is changed in place, so its
                                // stackCount is swapped to the dropped stack only for SetItem and
                                // then restored. Later readers of that same object see the
                                // original value, and the slot's own Stack is set to the dropped
                                // amount.
                                int specStackCount = specItemInfo.stackCount;
                                specItemInfo.stackCount = dropItem.Stack;
                                dropItemSlot.SetItem(specItemInfo);
                                specItemInfo.stackCount = specStackCount;
                                dropItemSlot.Stack = dropItem.Stack;
                            }
                        }

                        break;
                }
            }

            // Asks the grid to lay out the new children. The scroll view must sit on
            // DropItemRoot's parent, and it is scrolled back to its start.
            dropItemRootGrid.repositionNow = true;
            DropItemRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Adds a prefab instance as a child of parent and returns its DropItemSlot component.
        /// Returns null if no instance was made.
        /// </summary>
        DropItemSlot GetDropItemSlot(GameObject parent, GameObject prefab)
        {
            GameObject inst = NGUITools.AddChild(parent, prefab);
            if (inst != null)
            {
                return inst.GetComponent<DropItemSlot>();
            }

            return null;
        }

        private void ResetRoot()
        {
            Transform childtf = null;
            // Always takes child 0 until none remain. The loop only ends because each
            // NGUITools.Destroy call removes the child from DropItemRoot, which lowers childCount
            // on every pass.
            while (DropItemRoot.transform.childCount > 0)
            {
                childtf = DropItemRoot.transform.GetChild(0);
                if (childtf == null)
                    continue;

                var gobj = childtf.gameObject;
                if (gobj == null)
                    continue;

                NGUITools.Destroy(gobj);
                childtf = null;
            }
        }

        public void ShowDropInfoDialogTransform()
        {
            if (dropInfoDialogTrans != null)
            {
                dropInfoDialogTrans.gameObject.SetActive(true);
            }
        }

        public void HideDropInfoDialogTransform()
        {
            if (dropInfoDialogTrans != null)
            {
                dropInfoDialogTrans.gameObject.SetActive(false);
            }
        }

        public void SetDropInfo(DungeonState dungeonState, IDungeon dungeon, Drop dropList)
        {
            // Hides the guide text before anything else, even if the method returns early below.
            GuideLabel = null;

            _dungeonState = dungeonState;

            // On early return, the title, slots and reward labels keep whatever the previous call
            // left.
            if (dungeon == null || dropList == null)
            {
                return;
            }

            // Example: a normal dungeon at CurStage 0 with StageSize 5 shows "Name ( 1 / 5 )".
            // Abyss shows its label string with CorgiConst.INFINITE as the total, and raids show
            // only the name.
            if (dungeon is Abyss)
            {
                var abyssString = GameDataString.GetLabelString("labelString_Abyss");
                Title = CorgiString.Format("{0} ( {1} / {2} )", abyssString, dungeon.CurStage + 1,
                    CorgiConst.INFINITE);
            }
            else if (dungeon is Raid)
            {
                Title = CorgiString.Format("{0}", dungeon.DungeonName);
            }
            else if (dungeon is GuildRaid)
            {
                Title = CorgiString.Format("{0}", dungeon.DungeonName);
            }
            else
            {
                Title = CorgiString.Format("{0} ( {1} / {2} )", dungeon.DungeonName, dungeon.CurStage + 1, dungeon.StageSize);
            }

            SetCloseBasePopup(true);

            if (combatOptionPopup != null)
                combatOptionPopup.Open();

            if (dropItemPopupBoxSprite != null)
            {
                dropItemPopupBoxSprite.spriteName = "ui_popup_box";
            }

            // The reward panel is hidden here and shown again only if the reward branch below
            // runs.
            if (expAndGoldGO != null)
            {
                expAndGoldGO.SetActive(false);
            }

            if (GiveupButton != null)
            {
                GiveupButton.gameObject.SetActive(true);
            }

            // SetItemDrops may put the drop's GoldDrop into the gold label. The reward branch
            // below overwrites it with SetGold(rewardGold) when it runs.
            this.SetItemDrops(dropList);

            // 던전은 던젼 정보를 참고해서 던젼의 스테이지 보상을 계산해준다.
            SpecDungeonInfo specDungeonInfo =
                CorgiLogicHelper.GetSpecDungeonInfo(dungeon.Code) as SpecDungeonInfo;
            // Rewards are computed only when the dungeon spec exists and the type string is
            // non-empty and does not contain "subStory". Otherwise the exp/gold panel stays
            // hidden.
            if (specDungeonInfo != null && !String.IsNullOrEmpty(dungeon.DungeonTypeString)
                && !dungeon.DungeonTypeString.Contains("subStory"))
            {
                // 보상 경험치는 스테이지의 클리어 갯수에 비례해서 감소함.
                int rewardExp = specDungeonInfo.rewardExp;
                int rewardGold = 0;

                // Counts only non-friend characters. A count of 1 uses rewardGold, 2 uses
                // rewardGold2, and any other count (0, 3 or more) uses rewardGold3.
                int usingCharCount = 0;
                foreach (var character in Singleton<DungeonManager>.Instance.CharList)
                {
                    if (character.IsFriend)
                        continue;

                    usingCharCount++;
                }

                if (usingCharCount == 1)
                    rewardGold = specDungeonInfo.rewardGold;
                else if (usingCharCount == 2)
                    rewardGold = specDungeonInfo.rewardGold2;
                else
                    rewardGold = specDungeonInfo.rewardGold3;

                // Example: CurStage 3 with 10 stages gives 0.3. A rewardExp of 1000 becomes 300
                // and a gold of 500 becomes 150, with the int casts truncating any fraction. At
                // CurStage 0 both rewards become 0.
                float decreaser = ((float)dungeon.CurStage / (float)specDungeonInfo.stages.Count);

                rewardExp = (int)(rewardExp * decreaser);
                rewardGold = (int)(rewardGold * decreaser);

                // 주간보스 패널티 적용
                if (specDungeonInfo.code <= 10159 && specDungeonInfo.code >= 10011)
                {
                    // The highest Level among non-null, non-friend characters. It stays 0 if there
                    // are none.
                    int maxLevel = 0;
                    DungeonManager dm = Singleton<DungeonManager>.Instance;
                    if (dm != null && dm.CharList != null)
                    {
                        for (int i = 0; i < dm.CharList.Count; ++i)
                        {
                            Corgi.GameLogic.Character character = dm.CharList[i];

                            if (character == null || character.IsFriend)
                                continue;

                            maxLevel = Mathf.Max(maxLevel, character.Level);
                        }
                    }

                    // Clamped at 0, so a party at or under the recommended level gets no penalty.
                    float levelDifference = Mathf.Max(0, maxLevel - specDungeonInfo.recommendedLevel);

                    // Example: a max level of 62 against a recommended 50 gives a difference of
                    // 12, so (12-1)/5 = 2.2 floors to 2 and gold is scaled by 0.6. Differences of
                    // 1 to 5 give index 0 (rate 1). A difference of 0 gives -1, which the clamp
                    // below lifts to 0.
                    int penaltyLevel = (int)Mathf.Floor((levelDifference - 1) / 5);

                    float[] penaltyRates =
                    {
                        1f, 0.8f, 0.6f, 0.5f, 0.3f, 0.2f, 0.1f
                    };

                    // Clamps the index to the range 0 to 6, so any difference of 31 or more uses
                    // the last rate, 0.1.
                    int arrayIndex = Mathf.Max(0, Mathf.Min(penaltyRates.Length - 1, penaltyLevel));
                    rewardGold = (int)(penaltyRates[arrayIndex] * rewardGold);
                }

                if (expAndGoldGO != null)
                {
                    expAndGoldGO.SetActive(true);
                }

                SetExp(rewardExp);
                SetGold(rewardGold);
            }
        }

        /// <summary>
        /// Returns the abyssFloor of the nearest checkpoint stage at or below the current stage. It
        /// returns 1 when the current stage is 0 or when no checkpoint is found.
        /// </summary>
        int GetAbyssCheckFloor()
        {
            int prevAbyssFloor = 1;
            int curCheckPointNum = Singleton<DungeonManager>.Instance.GetCurDungeon().CurStage;
            var dataList = CorgiStaticData.Instance.GetData("abyssStageInfo");

            if (curCheckPointNum == 0)
            {
                return 1;
            }

            // Walks down to index 0 and treats each list index as the stage number. It stops at
            // the first entry with checkPoint set.
            for (int i = curCheckPointNum; i >= 0; i--)
            {
                SpecStageInfo info = dataList[i] as SpecStageInfo;

                if (info.checkPoint)
                {
                    prevAbyssFloor = info.abyssFloor;
                    break;
                }
            }

            return prevAbyssFloor;
        }

        /////////////////////////////////////////////////////////////////////////
        // Event Handlers
	    /////////////////////////////////////////////////////////////////////////

        public void OnClickGiveupButton()
        {
            Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
            if (dialogUI != null)
            {
                string content = string.Empty;
                string title = string.Empty;

                CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;

                if (combatScene.IsAbyss())
                {
                    title = GameDataString.GetString("CombatDialogTitleGiveUp");
                    // The message gets the 1-based current floor and the floor of the checkpoint
                    // from GetAbyssCheckFloor.
                    content = CorgiString.Format(GameDataString.GetString("CombatDialogAbyssTextGiveUp"), Singleton<DungeonManager>.Instance.GetCurDungeon().CurStage + 1 , GetAbyssCheckFloor());
                }
                else if (combatScene.IsRaid() || combatScene.IsGuildRaid())
                {
                    content = GameDataString.GetString("CombatDialogRaidTextGiveUp");
                    title = GameDataString.GetString("CombatDialogRaidTitleGiveUp");
                }
                else
                {
                    content = GameDataString.GetString("CombatDialogTextGiveUp");
                    title = GameDataString.GetString("CombatDialogTitleGiveUp");
                }

                // ShowDialog sets the content and the callback, the title is assigned afterwards,
                // and Open displays the dialog.
                dialogUI.ShowDialog(content, DialogType.YesNo, OnGiveUpDialogCallBack);
                dialogUI.Title = title;
                dialogUI.Open();
            }
        }

        public void OnGiveUpDialogCallBack(DialogAnswerType answerType)
        {
            // Only Yes does anything. Every other answer just leaves the dialog.
            switch (answerType)
            {
                case DialogAnswerType.Yes:
                    RequestGiveup();
                    break;
                case DialogAnswerType.No:
                    break;
                case DialogAnswerType.OK:
                    break;
                case DialogAnswerType.Cancel:
                    break;
                default:
                    break;
            }
        }

        public void RequestGiveup()
        {
            CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            if (combatScene != null)
            {
                // An abyss give-up is settled on the client by marking the run lost and showing
                // the result dialog. Other dungeons go through the combat scene's give-up request.
                if (combatScene.IsAbyss())
                {
                    Singleton<DungeonManager>.Instance.State = DungeonState.Lose;
                    combatScene.ShowCombatResultDialog(true);
                }
                else
                {
                    combatScene.RequestDungeonGiveup();
                }

                // Runs for both branches, but only when the scene manager is a CombatSceneManager.
                // Otherwise nothing happens.
                this.Close();
            }
        }

        public void OnClickUserCommentButton()
        {
            CommentBoardDialog boardDialog = GamePhaseManager.Instance.GetCommentBoardDialog();
            if (boardDialog != null)
            {
                CombatSceneManager combatScene = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;

                // Chooses the board key in this order: abyss, guild raid, raid, then dungeon. The
                // first match wins, and every key is paired with the active dungeon code.
                bool isAbyss = combatScene.IsAbyss();
                if (isAbyss)
                {
                    boardDialog.SetBoard("abyss", GamePhaseManager.Instance.ActiveDungeonCode);
                }
                else if (combatScene.IsGuildRaid())
                {
                    boardDialog.SetBoard("guildRaid", GamePhaseManager.Instance.ActiveDungeonCode);
                }
                else if (combatScene.IsRaid())
                {
                    boardDialog.SetBoard("raid", GamePhaseManager.Instance.ActiveDungeonCode);
                }
                else
                {
                    boardDialog.SetBoard("dungeon", GamePhaseManager.Instance.ActiveDungeonCode);
                }

                boardDialog.Open();
            }
        }
    }
}
