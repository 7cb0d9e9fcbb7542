/*
 * Runs the dialog for advancing a luxury item to its next tier by spending copies of it and gold,
 * either once or a configured number of times in one go. SetJewelCombine is the entry point: it
 * clears the panels, works out the gold discount, rebuilds the list of unlocked luxury items that
 * have an advance target, and can preselect one item. Clicking a slot fills the source and target
 * panels and prices the two buttons through SelectItem. A button sends a LuxuryEnhance request. On
 * success the callback refreshes the open fusion dialog, plays a timed effect and then rebuilds
 * the whole dialog with nothing selected.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	public class JewelCombineDialogS2 : DialogBase
	{
		public InventorySlot srcLuxuryItem;
		public InventorySlot destLuxuryItem;
		public UILabel srcLuxuryName;
		public UILabel destLuxuryName;
		public UISprite jewelEffectObj;
		public GameObject errorDescObj;
		public GameObject itemPrefab;
		public GameObject GridRoot;
		public GameObject	groupVipTag;
		public UILabel 		labelVipBonus;
		public GameObject combineCostDiscountTagGO;
		public UILabel	combineCostDiscountLabel;
		public ResourceButton CombineButton;
		public ResourceButton Combine5XButton;
		public UILabel  advanceContinueText;

		/// <summary>
		/// One entry per distinct item code, sorted by descending code; cachedSlotList holds the
		/// slots built from it at the same indices, so a code found in one list also has a slot in
		/// the other.
		/// </summary>
		private List<LuxuryItem> cachedItemList = new List<LuxuryItem>();
		private LuxuryItem selectedItem;
		private List<InventorySlot> cachedSlotList = new List<InventorySlot>();
		private InventorySlot preSelectItem;
		/// <summary>
		/// Number of copies one advance consumes; only IsCanCombine assigns it, and SelectItem
		/// shows it as the source slot's stack.
		/// </summary>
		private int needCount = 0;
		private bool IsSelect = false;
		private bool isCanCombine = false;
		private int jewelAdvanceNum = 0;
		/// <summary>
		/// Sum of the event and VIP percentages; SelectItem only tests it for being above zero, and
		/// the actual price uses totalPercent.
		/// </summary>
		private int totalDiscount = 0;
		private float totalPercent = 0.0f;

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.LuxuryCombinePopup;
			// Multiplier for the bulk button: it scales both the copies required in IsCanCombineX5
			// and the 5x gold price, and it is passed as the count in the bulk request.
			jewelAdvanceNum = Singleton<CorgiStaticData>.Instance.GetConfig("luxuryAdvanceContinue");
			if(advanceContinueText != null)
			{
				string luxuryAdvanceContinue = GameDataString.GetString("luxuryAdvanceContinue");
				advanceContinueText.text = CorgiString.Format(luxuryAdvanceContinue, jewelAdvanceNum);
			}
			base.Awake();
		}

		LuxuryItem GetListItem(long code)
		{
			for(int i = 0; i < cachedItemList.Count; i++)
			{
				if(code == cachedItemList[i].Code)
				{
					return cachedItemList[i];
				}
			}
			return null;
		}

		InventorySlot GetSlotItem(long code)
		{
			for(int i = 0; i < cachedSlotList.Count; i++)
			{
				if(code == cachedSlotList[i].InventoryItem.Code)
				{
					return cachedSlotList[i];
				}
			}
			return null;
		}

		bool IsCanCombine()
		{
			// Combinable only when the spec has a positive advanceCode and the player owns at
			// least luxuryAdvanceValue copies; for example, 7 owned with a value of 5 passes and
			// sets needCount to 5.
			SpecLuxuryInfo info = CorgiLogicHelper.GetLuxuryInfo(selectedItem.Code);
			if(info != null)
			{
				if(info.advanceCode <= 0)
				{
					return false;
				}

				SpecLuxuryAdvanceInfo curInfo = CorgiLogicHelper.GetLuxuryAdvanceInfo(info.luxuryType, info.luxuryGrade);

				if (selectedItem.CurStack >= curInfo.luxuryAdvanceValue)
				{
					needCount = curInfo.luxuryAdvanceValue;
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		bool IsCanCombineX5()
		{
			SpecLuxuryInfo info = CorgiLogicHelper.GetLuxuryInfo(selectedItem.Code);
			if(info != null)
			{
				if(info.advanceCode <= 0)
				{
					return false;
				}

				SpecLuxuryAdvanceInfo curInfo = CorgiLogicHelper.GetLuxuryAdvanceInfo(info.luxuryType, info.luxuryGrade);

				// Same test as IsCanCombine, scaled by the bulk count: a value of 5 with a
				// multiplier of 5 needs 25 copies.
				if (selectedItem.CurStack >= curInfo.luxuryAdvanceValue * jewelAdvanceNum)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		void Reset()
		{
			selectedItem = null;
			jewelEffectObj.spriteName = string.Empty;
			srcLuxuryItem.Clear();
			destLuxuryItem.Clear();
			srcLuxuryName.text = string.Empty;
			destLuxuryName.text = string.Empty;
			errorDescObj.SetActive(false);
			IsSelect = false;
			isCanCombine = false;
			// Both buttons are disabled until a valid item is selected again.
			CombineButton.ExternalCondition = false;
			Combine5XButton.ExternalCondition = false;
		}

		public void SetVip()
		{
			totalDiscount = 0;

			//Discount event
			int discountInt = 0;
			IOperationEvent discountEvent =Singleton<OperationEventManager>.Instance.GetAvailableEvent(OperationEventType.LuxuryEnhanceDiscount, 0);
			// The event discount counts only when both of its widgets are assigned; otherwise
			// discountInt stays 0 and the event has no effect on the price.
			if(combineCostDiscountTagGO != null && combineCostDiscountLabel != null)
			{
				if(discountEvent == null)
				{
					combineCostDiscountTagGO.SetActive(false);
				}
				else
				{
					combineCostDiscountTagGO.SetActive(true);
					discountInt = discountEvent.Modifier;
					totalDiscount = totalDiscount + discountInt;
					combineCostDiscountLabel.text = CorgiString.Format(GameDataString.GetString("eventLuxuryEnhanceDiscount"),discountInt);
				}
			}
			//VIP 
			if(groupVipTag != null)
			{
				groupVipTag.SetActive(false);
			}
			SpecVipBonusInfo vipbuff = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
			int vipBuffInt = vipbuff != null ? vipbuff.luxuryEnhanceCostDiscount : 0;
			if (vipBuffInt > 0)
			{ 
				if(groupVipTag != null)
				{
					groupVipTag.SetActive(true);
				}
				if(labelVipBonus != null)
				{
					labelVipBonus.fontSize = 24;
					labelVipBonus.text =CorgiString.Format("[c5b58b]{0}\n-{1}%[-]", GameDataString.GetLabelString("labelString_scene0_main_5"),
						vipBuffInt
					);
				}
				totalDiscount = totalDiscount + vipBuffInt;
			}
			// The two discounts multiply instead of adding: 10% VIP and 20% event give 0.9 × 0.8 =
			// 0.72, which is 28% off, while totalDiscount records 30.
			float vipbuff2 = ( 100 - vipBuffInt )/ 100f;
			float discount2 =(100 - discountInt) / 100f;
			totalPercent = vipbuff2 * discount2;
		}

		public void SetJewelCombine(LuxuryItem item = null)
		{
			// Order matters: the selection is cleared and the discount computed before
			// SetLuxuryList rebuilds the slots that the preselection below searches.
			Reset();
			SetVip();
			SetLuxuryList();

			if(CombineButton != null)
			{
				CombineButton.FormerText = GameDataString.GetString("LuxuryAdvanceTitleButton");
				CombineButton.ResourceButtonLabel.ResourceType = ResourceType.Gold;
				CombineButton.LatterText = string.Empty;
			}

			if(Combine5XButton != null)
			{
				Combine5XButton.FormerText = string.Empty;
				Combine5XButton.LatterText = string.Empty;
			}
			
			if(item != null)
			{
				// The item passed in is matched by code against the rebuilt list, so its stack
				// comes from the current inventory count rather than from the caller's object.
				selectedItem = GetListItem(item.Code);
				if(selectedItem != null)
				{
					isCanCombine = IsCanCombine();
					if(isCanCombine)
					{
						// Cannot return null here, because every cached item received a slot at
						// the same index in SetLuxuryList.
						InventorySlot slotItem = GetSlotItem(selectedItem.Code);
						slotItem.IsSelected = true;
						IsSelect = true;
						preSelectItem = slotItem;
						SelectItem();
					}
					else
					{
						// An item that cannot be combined still fills the panels and button
						// prices, but its names are blanked, the error text is shown and no slot
						// is highlighted.
						SelectItem();
						srcLuxuryName.text = string.Empty;
						destLuxuryName.text = string.Empty;
						errorDescObj.SetActive(true);
					}
				}
			}
		}

		void SelectItem()
		{
			srcLuxuryItem.SetItem(selectedItem);
			// The source slot shows the number of copies consumed rather than the number owned.
			srcLuxuryItem.Stack = needCount;
			srcLuxuryName.text = selectedItem.GetTooltipTitle();
			SpecLuxuryInfo luxuryInfo = CorgiLogicHelper.GetLuxuryInfo(selectedItem.Code);
			// The target preview is a fresh item loaded from the source's advanceCode, so it
			// reflects the next tier and not anything in the inventory.
			LuxuryItem luxuryItem = new LuxuryItem();
			luxuryItem.Load(luxuryInfo.advanceCode);
			destLuxuryItem.SetItem(luxuryItem);
			destLuxuryName.text = luxuryItem.GetTooltipTitle();
			SpecLuxuryAdvanceInfo info = CorgiLogicHelper.GetLuxuryAdvanceInfo(luxuryInfo.luxuryType, luxuryInfo.luxuryGrade);
			int cost = info.luxuryAdvanceGold;
			if(totalDiscount > 0)
			{
				// The price is rounded up after applying the combined factor: 1000 × 0.72 gives
				// 720, and 1001 gives 720.72, which becomes 721.
				cost = (int)Math.Ceiling((double)(totalPercent * cost));
			}
			CombineButton.ExternalCondition = isCanCombine;
			CombineButton.RequiredResource = cost;
			CombineButton.LatterText = cost.ToString();
			// The bulk price multiplies the already rounded single price, so a 721 single price
			// with a multiplier of 5 gives 3605.
			int cost5x = cost * jewelAdvanceNum ;
			Combine5XButton.ExternalCondition = IsCanCombineX5();
			Combine5XButton.RequiredResource =cost5x;
			Combine5XButton.LatterText = cost5x.ToString();
		}

		public void OnClickSlot(GameObject sender)
		{
			if(sender.GetComponent<InventorySlot>() != null)
			{
				InventorySlot slot = sender.GetComponent<InventorySlot>();
				if(slot.InventoryItem == null)
				{
					return;
				}

				// Clicking the highlighted slot again clears the whole selection through Reset.
				// Any other slot moves the highlight from preSelectItem, which is only touched
				// while IsSelect is true.
				if(slot.IsSelected)
				{
					slot.IsSelected = false;
					Reset();
				}
				else
				{
					if(IsSelect)
					{
						preSelectItem.IsSelected = false;
					}
					
					slot.IsSelected = true;
					selectedItem = slot.InventoryItem as LuxuryItem;
					preSelectItem = slot;
					IsSelect = true;
					isCanCombine = IsCanCombine();
					
					if(isCanCombine)
					{
						errorDescObj.SetActive(false);
						SelectItem();
					}
					else
					{
						SelectItem();
						srcLuxuryName.text = string.Empty;
						destLuxuryName.text = string.Empty;
						errorDescObj.SetActive(true);
					}
				}
			}
		}

		void ResetRoot()
		{
			Transform child = null;
			// The loop has no increment and always takes child 0, so it ends only when childCount
			// reaches zero; it depends on each destroy taking the child out of GridRoot.
			for(int i = 0; i < GridRoot.transform.childCount; )
			{
				child = GridRoot.transform.GetChild(0);
				if(child == null)
				{
					continue;
				}
				if(child.gameObject == null)
				{
					continue;
				}
				NGUITools.Destroy(child.gameObject);
				child = null;
			}
		}

		bool CheckSameitem(long code)
		{
			// Returns true when the code is not yet in the list, meaning the item may still be
			// added.
			for(int i = 0; i < cachedItemList.Count; i++)
			{
				if(cachedItemList[i].Code == code)
				{
					return false;
				}
			}
			return true;
		}

		int CompareCode(IInventoryItem a, IInventoryItem b)
		{
			// Sorts in descending order of code.
			if (a.Code > b.Code)
			{
				return -1;
			}
			else if (a.Code < b.Code)
			{
				return 1;
			}
			else
				return 0;
		}

		void SetLuxuryList()
		{
			ResetRoot();
			
			cachedItemList.Clear();
			cachedSlotList.Clear();

			foreach(IInventoryItem item in Player.Instance.InventoryItemList)
			{
				if(item == null)
				{
					continue;
				}
				if(item.IsLocked)
				{
					continue;
				}
				if(item.ItemType != InventoryItemType.Luxury)
				{
					continue;
				}
				SpecLuxuryInfo specInfo = CorgiLogicHelper.GetLuxuryInfo(item.Code);
				// Only items with a spec and a positive advanceCode are listed, so every listed
				// item has a target tier.
				if(specInfo != null && specInfo.advanceCode > 0)
				{
					LuxuryItem arrayItem = new LuxuryItem();
					arrayItem.InitObject(item.Code);
					// The stack is the inventory's total count for the code, so repeated entries
					// for one code become a single slot showing that total.
					arrayItem.CurStack = Player.Instance.Inventory.GetInventoryItemCount(InventoryItemType.Luxury, item.Code);
					if(CheckSameitem(item.Code))
					{
						cachedItemList.Add(arrayItem);
					}
				}
			}

			cachedItemList.Sort(CompareCode);

			for(int i = 0; i < cachedItemList.Count; i++)
			{
				InventorySlot slot = NGUITools.AddChild(GridRoot, itemPrefab).GetComponent<InventorySlot>();
				slot.gameObject.SetActive(true);
				slot.SetOwner(gameObject);
				slot.ShowItemName = true;
				slot.SetItem(cachedItemList[i]);
				cachedSlotList.Add(slot);
			}
			// The scroll view is reset and the grid repositioned only after all slots are added,
			// so the layout uses the final set of children.
			GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			GridRoot.GetComponent<UIGrid>().Reposition();
		}

		public void OnClickCombineButton()
		{
			if(selectedItem == null)
			{
				return;
			}
			LuxuryEnhance reqeust = new LuxuryEnhance(selectedItem, new CorgiRequestCallback(LuxuryEnhanceCallBack));
			CorgiClient.Instance.Request(reqeust);
		}

		public void OnClickCombineX5Button()
		{
			if(selectedItem == null)
			{
				return;
			}
			LuxuryEnhance reqeust = new LuxuryEnhance(selectedItem, jewelAdvanceNum, new CorgiRequestCallback(LuxuryEnhanceCallBack));
			CorgiClient.Instance.Request(reqeust);
		}

		void LuxuryEnhanceCallBack(CorgiRequest req)
		{
			if(!req.IsOk)
			{
				return;
			}
			RefreshJewelDialog();
			// The coroutine is started by its name string, so renaming ShowEffect breaks this call
			// without any compile error.
			StartCoroutine("ShowEffect", req);
		}

		IEnumerator ShowEffect(CorgiRequest req)
		{
			// The effect cover is turned on first and every exit path turns it off again,
			// including the early exit when the effect resource cannot be loaded.
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
			MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup", false, 0f);
			var res = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
			if (res == null)
			{
				GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
				SetJewelCombine();
				yield break;
			}
			while (!res.IsDone)
				yield return 0;
			
			GameObject effectGO = res.Alloc();
			CorgiArtTools.SetLayer(effectGO,CorgiLayer.EffectLayer,true);
			effectGO.transform.position = destLuxuryItem.transform.position;
			effectGO.transform.localScale = Vector3.one * 0.4f;

			// The overlay sprite appears at once with zero duration, sits on the target slot and
			// takes the target's icon. The target slot is then cleared, so the icon seems to leave
			// it.
			TweenAlpha.Begin(jewelEffectObj.gameObject, 0f, 1f);
			jewelEffectObj.transform.position = destLuxuryItem.transform.position;
			Singleton<UIAtlasManager>.Instance.SetIconSprite(jewelEffectObj, destLuxuryItem.IconName);
			destLuxuryItem.Clear();

			yield return new WaitForSeconds(3f);
			
			if(effectGO != null)
			{
				effectGO.SetActive(false);
			}
			if (res!=null)
				res.Release(effectGO);
			SoundHelper.PlayUISound("sound_ui_skill_gradeup_result");
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();

			// After the 3-second effect the icon flies toward the list and fades over 0.5 seconds.
			// SetJewelCombine with no argument then rebuilds everything from the new inventory and
			// leaves nothing selected.
			LeanTween.move(jewelEffectObj.gameObject, GridRoot.transform.position, 0.5f);
			TweenAlpha.Begin(jewelEffectObj.gameObject, 0.5f, 0f);

			yield return new WaitForSeconds(0.5f);
			SetJewelCombine();
		}

		public void RefreshJewelDialog()
		{
			// Only an open, enabled fusion dialog is refreshed; if it is absent or inactive, the
			// call does nothing.
			JewelFusionDialogS2 jewelFusionDialogS2 = GamePhaseManager.Instance.GetJewelFusionDialogS2();
			if(jewelFusionDialogS2 == null)
			{
				return;
			}
			if(!jewelFusionDialogS2.isActiveAndEnabled)
			{
				return;
			}
			jewelFusionDialogS2.ResetJewelList();
		}
	}
}
