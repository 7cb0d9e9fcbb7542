/*
 * Second combine step: lists the player's unlocked, non-Guardian skill items exactly one grade
 * below the target. The player must pick exactly the number the recipe requires, and combining
 * sends a SkillBookSynthesis request. The list is held in cachedSkillItemList and shown through a
 * fixed set of SlotGroup rows that UIWrapContent recycles while scrolling, so
 * OnWrapContentInitializeItem maps each row back to a slice of that list and restores selection
 * highlights from selectedList. Init runs each time a grade and type are chosen, resetting the
 * selection, cost and list. After a successful request an effect plays, the resulting item appears
 * in a tooltip, and its OK button calls the confirm callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;


namespace Corgi.UI
{
        public class SkillCombineStep2 : MonoBehaviour
        {
                #region 변수

                [SerializeField] public UISprite PreGradeSprite;   //<-- 2단계 스킬 아틀라스
                [SerializeField] public UISprite NextGradeSprite;
                [SerializeField] public UISprite TypeSprite;       //<-- 타입 이미지
                [SerializeField] public UILabel TypeLabel;


                [SerializeField] public UILabel SelectCountLabel;  //<-- 00/0개
                [SerializeField] public UILabel MiddleText;


                /// <summary>
                /// Number of SlotGroup rows created once; the wrap content scrolls the whole list
                /// through these rows.
                /// </summary>
                [SerializeField] public  int maxSlotGroup = 7;
                [SerializeField] public GameObject ScrollGroupPrafab;
                [SerializeField] public GameObject GridRoot;       //슬롯 추가할 그리드
                [SerializeField] public UIScrollView scrollview;
                
                [SerializeField] public ResourceButton CombineButton;
                
                [SerializeField] public  UIWrapContent _wrapContent;
                /// <summary>
                /// Recipe count of skills to pick for the chosen grade; the combine button requires
                /// exactly this many.
                /// </summary>
                private int maxSelectNum;
                /// <summary>
                /// Slots per SlotGroup, used to turn row indexes into list offsets.
                /// </summary>
                private int inventorySlotNum;

                private List<SlotGroup> _slotGroupList = new List<SlotGroup>();
                /// <summary>
                /// Filtered, ordered skill items that back both the initial fill and every recycled
                /// row.
                /// </summary>
                private List<IInventoryItem> cachedSkillItemList = new List<IInventoryItem>();


                [SerializeField]
                public GameObject EffectCover;

                private OnClickPrevButtonDelegate PrevFunction;
                private OnClickConfirmButtonDelegate ConfirmFunction;

                private int SelectedCount;      //선택 개수
                private int ConfirmSkillGrade;  //선택된 레벨
                /// <summary>
                /// Enum name of the chosen SkillType, sent with the synthesis request.
                /// </summary>
                private string ConfirmSkillType;        //선택된 타입

                private int NeedCost;           //필요한 돈의 양

                /// <summary>
                /// Items picked in this step, compared by reference with slot items; its length
                /// tracks SelectedCount.
                /// </summary>
                private List<IInventoryItem> selectedList = new List<IInventoryItem>();

                #endregion

                /// <summary>
                /// Set once the slot rows exist, so later Init calls reuse them instead of adding
                /// more children.
                /// </summary>
                private bool IsInitSlot = false;

                #region 인터페이스

                public void Init(
                        int selectGrade, SkillType selectType, OnClickPrevButtonDelegate prevFunc,
                        OnClickConfirmButtonDelegate confirmFunc)
                {
                        PrevFunction = prevFunc;
                        ConfirmFunction = confirmFunc;

                        // Cost, pick count and the cleared selection are set before the list and
                        // button are refreshed below, because SetSelectCount and SetButton read
                        // them.
                        NeedCost = CorgiLogicHelper.GetScrollSynthesisCost(selectGrade, selectType);

                        maxSelectNum = CorgiLogicHelper.GetScrollSynthesisScrollCount(selectGrade);
                        SelectedCount = 0;
                        selectedList.Clear();

                        ConfirmSkillGrade = selectGrade;
                        ConfirmSkillType = selectType.ToString();

                        SetGradeSprite();
                        SetType(selectType);

                        gameObject.SetActive(true);
                        EffectCover.SetActive(false);

                        if (CombineButton != null)
                        {
                                CombineButton.FormerText = GameDataString.GetString("Combine");
                                CombineButton.LatterText = NeedCost.ToString();
                                CombineButton.RequiredResource = NeedCost;
                        }

                        InitSlotGroup();
                        SetSelectCount();
                        SetSkillList();
                        SetButton();

                        MiddleText.text = CorgiString.Format(GameDataString.GetString("CombineScrollInfo4"), maxSelectNum);
                }

                private void InitSlotGroup()
                {
                        if(IsInitSlot)
                                return;
                        
                        _slotGroupList.Clear();

                        SlotGroup group = null;
                        for (int index = 0; index < maxSlotGroup; ++index)
                        {
                                // Each row is instantiated from the prefab under GridRoot; its
                                // slots get this object as owner and are emptied.
                                group = NGUITools.AddChild(GridRoot, ScrollGroupPrafab).GetComponent<SlotGroup>();

                                group.Index = index;
                                var slots = group.InventorySlots;
                                foreach(InventorySlot slot in slots)
                                {
                                        slot.SetOwner(gameObject);
                                        slot.Clear();
                                }

                                // Overwritten on every row, so the value is the slot count of the
                                // last group; all rows are assumed to have the same count.
                                inventorySlotNum = slots.Length;

                                _slotGroupList.Add(group);
                        }
                        
                        if (_wrapContent != null)
                        {
                                // From now on the wrap content calls back here to fill each row it
                                // recycles.
                                _wrapContent.onInitializeItem = OnWrapContentInitializeItem;
                        }
                        
                        IsInitSlot = true;
                }

                private void SetGradeSprite()
                {
                        // Sprite names are built from the grade: grade 3 gives skill_slot_2_back
                        // for the material grade and skill_slot_3_back for the result.
                        PreGradeSprite.spriteName = CorgiString.Format("{0}{1}{2}", "skill_slot_", ConfirmSkillGrade - 1, "_back");
                        NextGradeSprite.spriteName = CorgiString.Format("{0}{1}{2}", "skill_slot_", ConfirmSkillGrade, "_back");
                }

                private void SetType(SkillType selectType)
                {
                        TypeLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, selectType.ToString());
                        // The type icon uses the enum's integer value as its suffix.
                        TypeSprite.spriteName = CorgiString.Format("{0}{1}", "dn_type_icon_skill_type", (int)selectType);
                }

                /// <summary>
                /// The combine button is enabled only when gold covers NeedCost and the pick count
                /// equals maxSelectNum exactly.
                /// </summary>
                private void SetButton()
                {
                        CombineButton.IsEnabled = true;

                        if (NeedCost > Player.Instance.Gold)
                        {
                                CombineButton.IsEnabled = false;
                        }

                        if (SelectedCount != maxSelectNum)
                        {
                                CombineButton.IsEnabled = false;
                        }
                }

                public void Show(bool isShow)
                {
                        gameObject.SetActive(isShow);
                        // The scroll view is expected on GridRoot's parent; resetting it and
                        // repositioning the grid returns the list to its top layout.
                        GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                        GridRoot.GetComponent<UIGrid>().Reposition();
                }

                /// <summary>
                /// 스킬북 조합팝업 View 개편
                /// </summary>
                private void ResetRoot()
                {
                        // Always takes child 0 and never advances index, so the loop ends only
                        // once GridRoot's childCount reaches zero, which needs each destroyed
                        // child to leave the hierarchy at once.
                        for(int index = 0; index < GridRoot.transform.childCount; )
                        {
                                Transform current = GridRoot.transform.GetChild(0);
                                if(current == null)
                                        continue;

                                GameObject gameObj = current.gameObject;
                                if(gameObj == null)
                                        continue;

                                NGUITools.Destroy(gameObj);
                        }
                }

                /// <summary>
                /// Puts higher codes first; equal codes return 1, never 0.
                /// </summary>
                private static int CompareItemByCode(IInventoryItem a, IInventoryItem b)
                {
                        if (a.Code > b.Code)
                        {
                                return -1;
                        }

                        return 1;
                }

                #endregion

                #region 화면구성

                /*그리드안에 슬롯을 채움*/
                public void SetSkillList()
                {
                        cachedSkillItemList.Clear();
                        foreach (IInventoryItem inventoryItem in Player.Instance.InventoryItemList)
                        {
                                if (inventoryItem == null) continue;
                                if (inventoryItem.IsLocked) continue;
                                if (inventoryItem.ItemType != InventoryItemType.Skill) continue;
                                // The skill item is looked up by inventory id to read its type and
                                // grade; Guardian skills are never offered as material.
                                if (Player.Instance.GetSkillItem(inventoryItem.Id).SkillType == SkillType.Guardian) continue;
                                // Only skills exactly one grade below the target are kept, such as
                                // grade 2 for a grade-3 combine.
                                if (Player.Instance.GetSkillItem(inventoryItem.Id).SkillGrade == ConfirmSkillGrade - 1) cachedSkillItemList.Add(inventoryItem);
                        }
                        
                        // Sort by Code
                        cachedSkillItemList.Sort(CompareItemByCode);
                        // Reversing the descending sort gives ascending code order: codes 9, 5, 7
                        // sort to 9, 7, 5 and end as 5, 7, 9.
                        cachedSkillItemList.Reverse();

                        foreach(SlotGroup group in _slotGroupList)
                        {
                                var slots = group.InventorySlots;
                                foreach(InventorySlot slot in slots)
                                {
                                        // Every slot is emptied and hidden before refilling, so
                                        // slots past the end of a shorter list stay hidden.
                                        slot.Clear();
                                        slot.gameObject.SetActive(false);
                                }
                        }
                        
                        if (cachedSkillItemList.Count > 0)
                        {
                                // Fills the existing rows with the first items of the list; the
                                // two break checks stop at the last item, so the index never
                                // passes the list end.
                                int itemidx = 0;
                                foreach(SlotGroup group in _slotGroupList)
                                {
                                        var slots = group.InventorySlots;
                                        foreach(InventorySlot slot in slots)
                                        {
                                                IInventoryItem item = cachedSkillItemList[itemidx++];
                                                if(item != null)
                                                {
                                                        slot.gameObject.SetActive(true);
                                                        slot.ShowItemName = true;
                                                        slot.SetItem(item);
                                                }

                                                if(cachedSkillItemList.Count <= itemidx)
                                                        break;
                                        }
                                        
                                        if(cachedSkillItemList.Count <= itemidx)
                                                break;
                                }
                        }

                        // The row range is updated before the scroll coroutine re-wraps the rows.
                        SetWrapMinMax();
                        
                        // The coroutine is started by name so it can be stopped by name here and
                        // in OnClickPrevButton, keeping two resets from running at once.
                        StopCoroutine("ResetPosition");
                        StartCoroutine("ResetPosition");
                }
                
                /// <summary>
                /// Resets the scroll and row layout and lets a frame pass before re-wrapping the
                /// rows. It then keeps snapping the view back each frame while its local y is more
                /// than 50 units from zero.
                /// </summary>
                private IEnumerator ResetPosition()
                {
	                scrollview.ResetPosition();
	                _wrapContent.mFirstTime = true;
	                _wrapContent.ResetChildPositions();
			                
	                yield return null;
			                
	                _wrapContent.WrapContent();
			                
	                yield return null;
	                
	                while (Mathf.Abs(scrollview.transform.localPosition.y) > 50.0f)
	                {
		                scrollview.ResetPosition();
		                yield return null;
	                }
                }

                private void SetWrapMinMax()
                {
                        _wrapContent.maxIndex = 0;
                        // minIndex is the negative count of full rows, at least -1, with maxIndex
                        // 0. For example, 23 items with 4 slots per row give 23/4 = 5, so rows 0
                        // to -5 (six rows, 24 slots), while 3 items give 0, which becomes -1.
                        _wrapContent.minIndex = cachedSkillItemList.Count / inventorySlotNum;
                        _wrapContent.minIndex *= -1;
                        if(_wrapContent.minIndex == 0) _wrapContent.minIndex = -1;
                }

                #region 버튼 콜백함수

                public void OnClickPrevButton()
                {
                        // The delegate set by Init must be present; the running scroll reset is
                        // stopped after returning to Step1.
                        PrevFunction();
                        
                        StopCoroutine("ResetPosition");
                }

                public void OnClickSlot(GameObject sender)
                {
                        // Clicks on objects without an InventorySlot still refresh the count label
                        // and button below.
                        if (sender.GetComponent<InventorySlot>() != null)
                        {
                                InventorySlot slot = sender.GetComponent<InventorySlot>();
                                if (slot.InventoryItem == null)
                                {
                                        return;
                                }

                                // A selected slot can always be deselected; its item is removed
                                // from selectedList by reference.
                                if (slot.IsSelected)
                                {
                                        slot.IsSelected = false;
                                        --SelectedCount;
                                        foreach (IInventoryItem item in selectedList)
                                        {
                                                if (slot.InventoryItem == item)
                                                {
                                                        selectedList.Remove(item);
                                                        break;
                                                }
                                        }
                                }
                                else if (SelectedCount < maxSelectNum)
                                {
                                        // New picks are accepted only below maxSelectNum, so once
                                        // the quota is full, clicks on unselected slots do
                                        // nothing; an item already in selectedList is not added
                                        // twice.
                                        if (selectedList.Contains(slot.InventoryItem))
                                        {
                                                return;
                                        }

                                        slot.IsSelected = true;
                                        ++SelectedCount;
                                        selectedList.Add(slot.InventoryItem);
                                }
                        }

                        SetSelectCount();
                        SetButton();
                }

                private void SetSelectCount()
                {
                        // Shows, for example, (2/3) with the picked count in light red while below
                        // the quota and in white once it is reached.
                        string color = CorgiColor.BBC_COLOR_WHITE;
                        if (SelectedCount < maxSelectNum)
                        {
                                color = CorgiColor.BBC_COLOR_LIGHT_RED;
                        }

                        SelectCountLabel.text = CorgiString.Format("{0}{1}{2}{3}{4}{5}{6}", "(", color, SelectedCount.ToString(),
                                "/", CorgiColor.BBC_COLOR_WHITE, maxSelectNum, ")");
                }

                public void SkillSynthesis()
                {
                        List<string> idList = new List<string>();
                        foreach (IInventoryItem item in selectedList)
                        {
                                idList.Add(item.Id);
                        }

                        // No request is sent for an empty selection.
                        if (idList.Count > 0)
                        {
                                CorgiClient.Instance.Request(new SkillBookSynthesis(ConfirmSkillGrade, ConfirmSkillType, idList, OnSkillSynthesisCallback));
                        }
                }

                private void OnSkillSynthesisCallback(CorgiRequest req)
                {
                        // Failed requests end here with no effect or tooltip, leaving the
                        // selection as it was.
                        if (!req.IsOk)
                        {
                                return;
                        }

                        // Started by name with the request as its single argument.
                        StartCoroutine("ShowEffectSkillSynthesis", req);
                }

                private IEnumerator ShowEffectSkillSynthesis(CorgiRequest req)
                {
                        // Both this step's cover and the GNB's cover are shown while the effect
                        // plays.
                        EffectCover.SetActive(true);
                        GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);

                        SoundManager.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup", false, 0f);

                        var effectStack = ResourcePool.instance.GetResourcesStack(
                                CorgiConst.SKILL_LEARN_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
                        GameObject effectGO = null;
                        if (effectStack != null)
                        {
                                // Waits frame by frame until the pooled effect is loaded, then
                                // allocates one instance and holds it for 4.2 seconds before
                                // returning it to the pool.
                                while (effectStack.IsDone == false)
                                {
                                        yield return null;
                                }

                                effectGO = effectStack.Alloc();

                                yield return new WaitForSeconds(4.2f);
                        }

                        if (effectGO != null)
                        {
                                effectGO.SetActive(false);
                        }
                        if (effectStack != null)
                        {
                                effectStack.Release(effectGO);
                        }

                        // A reply of any other request type yields no result item.
                        SkillBookSynthesis synthesisreq = req as SkillBookSynthesis;

                        IInventoryItem resultItem = null;
                        if (synthesisreq != null)
                        {
                                ItemChanges itemChanges = synthesisreq.ItemChanges;

                                // The result is the first non-null added item; if none was added,
                                // the first non-null updated item is used instead.
                                foreach (IInventoryItem t in itemChanges.AddItems)
                                {
                                        IInventoryItem item = t;

                                        if (item != null)
                                        {
                                                resultItem = item;
                                                break;
                                        }
                                }

                                if (null == resultItem)
                                {
                                        foreach (IInventoryItem t in itemChanges.UpdateItems)
                                        {
                                                IInventoryItem item = t;

                                                if (item != null)
                                                {
                                                        resultItem = item;
                                                        break;
                                                }
                                        }
                                }
                        }

                        EffectCover.SetActive(false);
                        // Without a result item no tooltip opens, so the confirm callback is not
                        // reached and Step2 stays shown.
                        if (resultItem != null)
                        {
                                ItemTooltipDialog tooltip = GamePhaseManager.Instance.GetItemTooltip();
                                tooltip.Active = true;
                                tooltip.Clear();
                                tooltip.SetTooltip(resultItem);
                                // Confirming the tooltip returns the dialog to a reset Step1
                                // through ConfirmFunction.
                                tooltip.onClickOk = OnClickToSkillbookButton;
                                tooltip.Open();
                        }

                        GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
                        GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
                        GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
                }

                private void OnClickToSkillbookButton()
                {
	                ConfirmFunction();
                }

                private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
                {
                        // go is the recycled row; realIndex runs from 0 downward for rows further
                        // down the list, matching the range set in SetWrapMinMax.
                        SlotGroup group = go.GetComponent<SlotGroup>();
                        SlotGroup originalGroup = _slotGroupList[wrapIndex];
                        InventorySlot[] slots = group.InventorySlots;

                        foreach(InventorySlot slot in slots)
                                slot.Clear();
                        
                        // Each row covers one slot-length slice: realIndex -2 with 4 slots starts
                        // at item 8. Rows past the end of the list are hidden entirely.
                        int itemidx = Mathf.Abs(realIndex) * slots.Length;
                        if(cachedSkillItemList.Count <= itemidx)
                        {
                                foreach(InventorySlot slot in slots)
                                        slot.gameObject.SetActive(false);
                                
                                return;
                        }
                        
                        int length = slots.Length;
                        int j = 0;
                        foreach(InventorySlot slot in slots)
                        {
                                IInventoryItem item = cachedSkillItemList[itemidx++];
                                if(item != null)
                                {
                                        ++j;
                                        
                                        slot.gameObject.SetActive(true);
                                        slot.ShowItemName = true;
                                        slot.SetItem(item);
                                        // The slots were cleared above, so selection highlights
                                        // are restored from selectedList by reference.
                                        foreach (IInventoryItem selectedItem in selectedList)
                                        {
                                                if (item == selectedItem)
                                                {
                                                        slot.IsSelected = true;
                                                        break;
                                                }
                                        }
                                  
                                        // When the list ends mid-row, j is the number of filled
                                        // slots and the slots from j onward are hidden. For
                                        // example, 10 items with 4 slots leave slots 2 and 3
                                        // hidden in the row starting at item 8.
                                        if(cachedSkillItemList.Count <= itemidx)
                                        {
                                                for(int i = j; i < length; ++i)
                                                        slots[i].gameObject.SetActive(false);
                                                break;
                                        }
                                }
                        }
                }

                #endregion

                #endregion
        }
}
