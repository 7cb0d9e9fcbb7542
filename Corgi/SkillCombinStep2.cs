/*
 * Runs the second combine step: it lists the player's unlocked, non-Hire skill items one grade
 * below the target grade, lets the player select exactly the required number of them, and sends a
 * synthesis request with their ids. Init sets cost, required count and grade before it builds
 * slots, fills the list and checks the button, so it must run first. The list is drawn through a
 * fixed pool of slot groups reused by a UIWrapContent, and selection lives in selectedList, so it
 * survives rows being redrawn. On success an effect plays, then a tooltip shows the resulting
 * item, and its OK button calls the confirm callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi;
using Corgi.StaticTable;
using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.UI;

public delegate void OnClickPrevButton();
public delegate void OnClickConfirmButton();

public class SkillCombineStep2 : MonoBehaviour 
{
	public UISprite PreGradeSprite;
	public UISprite NextGradeSprite;
	public UISprite TypeSprite;
	
	public UILabel TypeLabel;
	public UILabel SelectCountLabel;
	public UILabel MiddleText;
	
	public GameObject ScrollGroupPrafab;

	public GameObject GridRoot;

	public UIScrollView scrollview;
	
	private List<SlotGroup> _slotGroupList = new List<SlotGroup>();

	public ResourceButton CombineButton;

	/// <summary>
	/// Number of slot-group rows created once and then recycled by the wrap content.
	/// </summary>
	public int maxSlotGroup = 7;

	List<IInventoryItem> cachedSkillItemList = new List<IInventoryItem>();

	public UIWrapContent _wrapContent;

	public GameObject EffectCover;

	private int maxSelectNum;
	/// <summary>
	/// Slots per group, taken from the created group; used to turn a wrap row index into an item
	/// index.
	/// </summary>
	private int inventorySlotNum;

	private OnClickPrevButton PrevFunction;
	private OnClickConfirmButton ConfirmFunction;
	
	/// <summary>
	/// Kept equal to selectedList.Count by OnClickSlot.
	/// </summary>
	private int SelectedCount;
	private List<IInventoryItem> selectedList = new List<IInventoryItem>();
	
	private int ConfirmSkillGrade;
	private string ConfirmSkillType;

	private int NeedCost;

	/// <summary>
	/// Makes slot creation happen once, so calling Init again reuses the same groups.
	/// </summary>
	private bool IsInitSlot = false;
	
	public void Init(int selectGrade, SkillType selectType, OnClickPrevButton prevFunc, OnClickConfirmButton confirmFunc)
	{
		PrevFunction = prevFunc;
		ConfirmFunction = confirmFunc;
		
		// Cost and required count come from the synthesis tables for the chosen grade and type.
		NeedCost = CorgiLogicHelper.GetScrollSynthesisCost(selectGrade, selectType);
		maxSelectNum = CorgiLogicHelper.GetScrollSynthesisScrollCount(selectGrade);
		SelectedCount = 0;
		selectedList.Clear();

		ConfirmSkillGrade = selectGrade;
		ConfirmSkillType = selectType.ToString();

		SetGradeSprite();
		SetType(selectType);
		
		this.gameObject.SetActive(true);
		EffectCover.SetActive(false);

		// 조합비용 텍스트 셋팅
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
		SlotGroup slotGroup = null;
		
		for (int cnt = 0; cnt < maxSlotGroup; ++cnt)
		{
			slotGroup = NGUITools.AddChild(GridRoot, ScrollGroupPrafab).GetComponent<SlotGroup>();
			slotGroup.Index = cnt;

			InventorySlot[] invenSlots = slotGroup.InventorySlots;
			foreach (InventorySlot invenSlot in invenSlots)
			{
				invenSlot.SetOwner(this.gameObject);
				invenSlot.Clear();
			}
			// Each group is instantiated from the same prefab, so the count from any group stands
			// for all of them.
			inventorySlotNum = invenSlots.Length;

			_slotGroupList.Add(slotGroup);
		}

		if (_wrapContent != null)
		{
			// From here on the wrap content redraws recycled rows through
			// OnWrapContentInitializeItem.
			_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
		}
		
		IsInitSlot = true;
	}

	private void SetGradeSprite()
	{
		// Grade 3 gives "skill_slot_2_back" for the source grade and "skill_slot_3_back" for the
		// result grade.
		PreGradeSprite.spriteName = CorgiString.Format("{0}{1}{2}","skill_slot_",ConfirmSkillGrade-1,"_back");
		NextGradeSprite.spriteName = CorgiString.Format("{0}{1}{2}","skill_slot_",ConfirmSkillGrade,"_back");
	}

	private void SetType(SkillType selectType)
	{
		TypeLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.SkillGradeText, selectType.ToString());
		TypeSprite.spriteName = CorgiString.Format("{0}{1}","dn_type_icon_skill_type",((int)selectType));
	}
	
	/// <summary>
	/// The combine button is enabled only when gold covers NeedCost and the selection count equals
	/// the required count exactly.
	/// </summary>
	private void SetButton()
	{
		CombineButton.IsEnabled = true;
		
		if (NeedCost > Singleton<Player>.Instance.Gold)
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
		// Assumes GridRoot's parent holds the scroll view.
		GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		GridRoot.GetComponent<UIGrid>().Reposition();
	}

	private void ResetRoot()
	{
		for (int cnt = 0; cnt < GridRoot.transform.childCount; )
		{
			Transform child = GridRoot.transform.GetChild(0);
			if (child == null)
				continue;
			
			GameObject childObject = child.gameObject;
			if (childObject == null)
				continue;
			
			NGUITools.Destroy(childObject);
		}
	}

	private static int CompareItemByCode(IInventoryItem a, IInventoryItem b)
	{
		if (a.Code > b.Code)
			return -1;
		
		return 1;
	}

	/// <summary>
	/// Rebuilds the candidate list from inventory, clears and hides every slot, fills slots in
	/// order across groups until the list runs out, then resets wrap bounds and scroll position.
	/// </summary>
	public void SetSkillList()
	{	
		cachedSkillItemList.Clear();
		
		foreach (IInventoryItem item in Singleton<Player>.Instance.InventoryItemList)
		{
			if (item == null)
				continue;
			
			if (item.IsLocked == true)
				continue;
			
			// 스킬, 스크롤 아이템만
			if (item.ItemType != InventoryItemType.Skill)
				continue;
			
			// 잡인 경우
			if (Singleton<Player>.Instance.GetSkillItem(item.Id).SkillType == SkillType.Hire)
				continue;
			
			if (Singleton<Player>.Instance.GetSkillItem(item.Id).SkillGrade != ConfirmSkillGrade-1)
				continue;
			
			cachedSkillItemList.Add(item);
		}

		// The comparer puts higher codes first, and Reverse then leaves the list with lower codes
		// first.
		cachedSkillItemList.Sort(CompareItemByCode);
		cachedSkillItemList.Reverse();
		
		foreach (SlotGroup slotGroup in _slotGroupList)
		{
			InventorySlot[] invenSlots = slotGroup.InventorySlots;
			foreach (InventorySlot invenSlot in invenSlots)
			{
				invenSlot.Clear();
				invenSlot.gameObject.SetActive(false);
			}
		}

		if (cachedSkillItemList.Count > 0)
		{
			int itemIndex = 0;
			foreach (SlotGroup slotGroup in _slotGroupList)
			{
				InventorySlot[] invenSlots = slotGroup.InventorySlots;
				foreach (InventorySlot invenSlot in invenSlots)
				{
					IInventoryItem item = cachedSkillItemList[itemIndex++];
					
					if (item != null)
					{
						invenSlot.gameObject.SetActive(true);
						invenSlot.ShowItemName = true;
						
						invenSlot.SetItem(item);
					}
					
					if (cachedSkillItemList.Count <= itemIndex)
						break;
				}
				
				if (cachedSkillItemList.Count <= itemIndex)
					break;
			}
		}

		SetWrapMinMax();

		// The coroutine is started by name so that it can be stopped by name; this keeps only one
		// reset loop running.
		StopCoroutine("ResetPosition");
		StartCoroutine("ResetPosition");
	}
	
	/// <summary>
	/// Resets the scroll view and wrap layout, waits a frame, re-wraps, waits again, then keeps
	/// resetting until the view's vertical offset is within 50 units.
	/// </summary>
	System.Collections.IEnumerator ResetPosition()
	{
		scrollview.ResetPosition();
		_wrapContent.mFirstTime = true;
		_wrapContent.ResetChildPositions();
		
		yield return null;
		
		_wrapContent.WrapContent();
		
		yield return null;

		while(System.Math.Abs(scrollview.transform.localPosition.y) > 50.0f)
		{
			scrollview.ResetPosition();
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Rows run from minIndex up to 0. With 10 items and 4 slots per group, 10/4 = 2 gives minIndex
	/// -2; with fewer than 4 items it is forced to -1.
	/// </summary>
	void SetWrapMinMax()
	{
		_wrapContent.maxIndex = 0;		
		_wrapContent.minIndex = cachedSkillItemList.Count/inventorySlotNum;
		_wrapContent.minIndex *= -1;
		
		if(_wrapContent.minIndex == 0)
			_wrapContent.minIndex = -1;
	}
	
	public void OnClickPrevButton()
	{
		PrevFunction();
		
		StopCoroutine("ResetPosition");
	}

	/// <summary>
	/// Clicking toggles a slot's selection. Selecting is refused once the required count is reached
	/// or if the item is already in selectedList.
	/// </summary>
	public void OnClickSlot(GameObject sender)
	{
		if (sender.GetComponent<InventorySlot>() != null)
		{
			InventorySlot slot = sender.GetComponent<InventorySlot>();

			if(slot.InventoryItem == null)
				return;
			
			if (slot.IsSelected)
			{
				slot.IsSelected = false;
				SelectedCount--;
				foreach (IInventoryItem inventoryItem in selectedList)
				{
					if (slot.InventoryItem == inventoryItem)
					{
						selectedList.Remove(inventoryItem);
						// The break is required: removing from a List while a foreach is still
						// iterating it throws on the next step.
						break;
					}
				}
			}
			else
			{
				if (SelectedCount < maxSelectNum)
				{
					if(selectedList.Contains(slot.InventoryItem))
						return;

					// 선택된 아이템으로 변경
					slot.IsSelected = true;
					SelectedCount++;
					selectedList.Add(slot.InventoryItem);
				}
			}
		}
		
		SetSelectCount();
		SetButton();
	}

	private void SetSelectCount()
	{
		string color = CorgiColor.BBC_COLOR_WHITE;
		
		// The count is drawn light red until the required number is selected.
		if (SelectedCount < maxSelectNum)
			color = CorgiColor.BBC_COLOR_LIGHT_RED;

		SelectCountLabel.text = CorgiString.Format("{0}{1}{2}{3}{4}{5}{6}", 
		                                           "(", 
		                                           color,
		                                           SelectedCount.ToString(), 
		                                           "/",
		                                           CorgiColor.BBC_COLOR_WHITE,
		                                           maxSelectNum,
		                                           ")");
	}

	public void SkillSynthesis()
	{
		List<string> selectedItemList = new List<string>();
		foreach (IInventoryItem item in selectedList)
			selectedItemList.Add(item.Id);


		// With nothing selected, no request is sent.
		if( selectedItemList.Count > 0 )
		{
			Singleton<CorgiClient>.Instance.Request(new SkillBookSynthesis(ConfirmSkillGrade, ConfirmSkillType, selectedItemList, OnSkillSynthesisCallback));
		}
	}

	private void OnSkillSynthesisCallback(CorgiRequest req)
	{
		if (!req.IsOk)
			return;

		StartCoroutine("ShowEffectSkillSynthesis", req);
	}
	
	/// <summary>
	/// Shows both effect covers, plays the sound, loads the effect synchronously, waits about 4.2
	/// seconds, then returns the effect to the pool. The result item shown is the first non-null
	/// entry in the added items, or else in the updated items.
	/// </summary>
	private System.Collections.IEnumerator ShowEffectSkillSynthesis(CorgiRequest req)
	{
		EffectCover.SetActive(true);
		Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);

		MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup", false, 0f);
		
		IResourcesStack resStack = MonoSingleton<ResourcePool>.instance.GetResourcesStack(CorgiConst.SKILL_LEARN_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
		if (resStack == null)
			yield break;
		
		while (!resStack.IsDone)
			yield return null;
		
		GameObject effectGO = resStack.Alloc();
		
		yield return new WaitForSeconds(4.2f);

		if (effectGO != null)
		{
			effectGO.SetActive(false);
		}
		
		if (resStack != null)
		{
			resStack.Release(effectGO);
		}
		
		SkillBookSynthesis synthesisreq = req as SkillBookSynthesis;
		IInventoryItem resultItem = null;
		
		if (synthesisreq != null)
		{
			ItemChanges itemChanges = synthesisreq.ItemChanges;
			
			foreach (IInventoryItem inventoryItem in itemChanges.AddItems)
			{
				if (inventoryItem != null)
				{
					resultItem = inventoryItem;
					break;
				}
			}

			if (resultItem == null)
			{
				foreach (IInventoryItem inventoryItem in itemChanges.UpdateItems)
				{
					if (inventoryItem != null)
					{
						resultItem = inventoryItem;
						break;
					}
				}
			}
		}
		
		EffectCover.SetActive(false);
		
		if (resultItem != null)
		{
			ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
			tooltip.Active = true;
			tooltip.Clear();
			tooltip.SetTooltip(resultItem);
			// OK on the tooltip hands control back through the confirm callback.
			tooltip.onClickOk = OnClickToSkillbookButton;
			tooltip.Open();
		}
		
		Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);
		
		Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
		Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
	}
	
	private void OnClickToSkillbookButton()
	{
		ConfirmFunction();
	}
	
	/// <summary>
	/// realIndex is zero or negative because of the bounds set in SetWrapMinMax. With realIndex -2
	/// and 4 slots, the row shows items 8 to 11. A row that starts past the end of the list is
	/// hidden completely.
	/// </summary>
	private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		SlotGroup slotGroup = go.GetComponent<SlotGroup>();
		SlotGroup slotOriginGroup = _slotGroupList[wrapIndex];
		
		InventorySlot[] InvenSlots = slotGroup.InventorySlots;
		
		foreach (InventorySlot invenSlot in InvenSlots)
		{
			invenSlot.Clear();
		}
		
		int checkItem = Mathf.Abs(realIndex);
		checkItem *= InvenSlots.Length;
		
		// 아이템이 없으면 비활성화하고 마무리
		if (cachedSkillItemList.Count <= checkItem)
		{
			foreach (InventorySlot invenSlot in InvenSlots)
			{
				invenSlot.gameObject.SetActive(false);
			}
			return;
		}
		
		int itemIndex = checkItem;
		int invenCount = InvenSlots.Length;
		
		int slotCount = 0;
		
		foreach (InventorySlot invenSlot in InvenSlots)
		{
			IInventoryItem item = cachedSkillItemList[itemIndex++];
			
			if (item != null)
			{
				slotCount++;
				
				invenSlot.gameObject.SetActive(true);
				invenSlot.ShowItemName = true;
				
				invenSlot.SetItem(item);
				
				// Restores the selection highlight that Clear removed, so selection survives
				// scrolling.
				foreach (IInventoryItem inventoryItem in selectedList)
				{
					if (item == inventoryItem)
					{
						invenSlot.IsSelected = true;
						break;
					}
				}
				
				// When the list ends partway through a row, the slots after the last filled one
				// are hidden.
				if (cachedSkillItemList.Count <= itemIndex)
				{
					for (int cnt = slotCount; cnt < invenCount; cnt++)
						InvenSlots[cnt].gameObject.SetActive(false);
					
					break;
				}
			}
		}
	}
}
