/*
 * Lets the player enhance one equip item by using up either dust items or a spare copy of the same
 * equip. SetEquipItem caches the item, fills the next-level preview and the dust requirements,
 * adds a slot for each spare copy and sets the base gold cost. Open then picks dust mode, and
 * SetVip applies VIP and event discounts and sets up the three enhance buttons. A button click
 * sets the boost flags, ConfirmEquipEnhance checks gold and dust and lists what will be consumed,
 * and OK sends the EquipEnhance request. The callback plays an effect coroutine, applies the
 * server's item changes and refreshes the dialog through SetEquipItem and Open.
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
	public class EquipEnhanceDialog : DialogBase
	{
		/// <summary>
		/// Shows the item being enhanced exactly as it is now.
		/// </summary>
		public InventorySlot srcEquipSlot;

		public UILabel srcEquipNameLabel;

		public UILabel srcEquipMaxLevelLabel;

		public UILabel enhanceStateDescLabel;

		/// <summary>
		/// Shows the item as it would be after enhancing: a copy one level higher, or the item
		/// itself once it has reached its max.
		/// </summary>
		public InventorySlot prevEquipSlot;

		public UILabel prevEquipNameLabel;

		public UILabel prevEquipDescLabel;

		/// <summary>
		/// Each slot has a DustItemCode, and that code's required count is recomputed from grade
		/// and level in three methods.
		/// </summary>
		public List<DustItemSlot> dustSlotList = new List<DustItemSlot>();

		public UISprite dustSlotBG;

		public UISprite equipSlotBG;

		public UISprite dustSelectBG;

		public GameObject enhanceRewardTagGO;

		public UILabel enhanceRewardLabel;

		public UIPanel materialEquipItemPanel;

		public GameObject materialEquipPrefab;

		public GameObject materialRoot;

		/// <summary>
		/// Holds one slot for each spare copy created by SetEquipItem. ResetRoot empties it and
		/// destroys the slot objects.
		/// </summary>
		private List<InventorySlot> materialSlotList = new List<InventorySlot>();

		public GameObject groupVipTag;

		public UISprite spriteVIPTag;

		public UILabel labelVipBonus;

		public UIAnchor anchorVipButtons;

		public ResourceButton buttonVipEnhance;

		public ResourceButton buttonVipEnhance2x;

		public ResourceButton buttonBoostWithItem;

		public GameObject prefabFxEnhanceProcess;

		public GameObject prefabFxEnhanceOk;

		/// <summary>
		/// Passed to the enhance description tooltip and reused when the dialog refreshes after a
		/// request.
		/// </summary>
		private CharacterItem cachedCharItem;

		private EquipItem cachedEquipItem;

		/// <summary>
		/// True means dust is consumed. False means the selected copy in materialSlotList is
		/// consumed.
		/// </summary>
		private bool selectDustItem;

		/// <summary>
		/// SetEquipItem sets the base cost, and SetVip replaces it with the discounted cost. So
		/// SetEquipItem must run before each Open, or the discount would be applied to an already
		/// discounted value.
		/// </summary>
		private int cachedGoldCost;

		/// <summary>
		/// These two flags are set by the button handlers and read again when the confirm dialog is
		/// answered. At most one of them is true.
		/// </summary>
		private bool _useVipBoost;

		private bool _useBoostItem;

		/// <summary>
		/// A value of -1 means not yet loaded. SetVip reads the code from config the first time it
		/// is needed.
		/// </summary>
		private long _boostItemCode = -1L;

		/// <summary>
		/// Drops the cached items when the dialog is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			cachedCharItem = null;
			cachedEquipItem = null;
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.EquipEnhanceDialog;
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
			foreach (InventorySlot materialSlot in materialSlotList)
			{
				materialSlot.Clear();
			}
		}

		/// <summary>
		/// Every open starts in dust mode, which clears any selected copy.
		/// </summary>
		public override void Open()
		{
			base.Open();
			SwitchEnhanceMaterial(true);
			SetVip();
		}

		/// <summary>
		/// Deactivating and reactivating the material panel, then resetting its scroll view, puts
		/// the copy list back at its start position.
		/// </summary>
		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();
			if (materialEquipItemPanel != null)
			{
				materialEquipItemPanel.gameObject.SetActive(false);
				materialEquipItemPanel.gameObject.SetActive(true);
				UIScrollView componentInChildren = materialEquipItemPanel.GetComponentInChildren<UIScrollView>();
				if (componentInChildren != null)
				{
					componentInChildren.ResetPosition();
				}
			}
		}

		/// <summary>
		/// Until SetEquipItem has cached an item, this only hides the VIP tag and shows the button
		/// anchor.
		/// </summary>
		private void SetVip()
		{
			if (groupVipTag != null)
			{
				groupVipTag.SetActive(false);
			}
			if (anchorVipButtons != null)
			{
				anchorVipButtons.gameObject.SetActive(true);
			}
			if (cachedEquipItem == null)
			{
				return;
			}
			SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(cachedEquipItem.EquipGrade);
			if (equipGradeInfo == null)
			{
				Debug.LogError("equipGradeInfo == null");
				return;
			}
			int num = 0;
			// The event lookup is keyed by the item's grade. Its Modifier is an event discount
			// percent.
			IOperationEvent availableEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.EquipEnhanceReward, (int)cachedEquipItem.EquipGrade);
			if (enhanceRewardTagGO != null && enhanceRewardLabel != null)
			{
				if (availableEvent == null)
				{
					enhanceRewardTagGO.SetActive(false);
				}
				else
				{
					enhanceRewardTagGO.SetActive(true);
					num = availableEvent.Modifier;
					enhanceRewardLabel.text = CorgiString.Format(GameDataString.GetString("eventEquipEnhanceDiscount"), num);
				}
			}
			SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
			// The VIP discount is a percent, or 0 without a bonus entry.
			int num2 = (vipBonusInfo != null) ? vipBonusInfo.equipEnhanceCostDiscount : 0;
			if (num2 > 0)
			{
				if (groupVipTag != null)
				{
					groupVipTag.SetActive(true);
				}
				if (labelVipBonus != null && spriteVIPTag != null)
				{
					labelVipBonus.fontSize = 24;
					labelVipBonus.text = CorgiString.Format("[c5b58b]{0}\n-{1}%[-]", GameDataString.GetLabelString("labelString_scene0_main_5"), num2);
					spriteVIPTag.spriteName = "premium_tag";
				}
			}
			// The two discounts multiply rather than add. For example, VIP 50 and event 50 give
			// 0.5 × 0.5 = 0.25, so a cost of 1000 becomes ceil(250) = 250. When both are 0 the
			// cost is left unchanged.
			int num3 = num2 + num;
			float num4 = (float)(100 - num2) / 100f;
			float num5 = (float)(100 - num) / 100f;
			float num6 = num4 * num5;
			int gold = (num3 == 0) ? cachedGoldCost : ((int)Math.Ceiling(num6 * (float)cachedGoldCost));
			cachedGoldCost = gold;
			int num7 = 0;
			int num8 = 0;
			if (Player.Instance.HasVipBonus(VipBonusType.EquipEnhanceBoost))
			{
				// Counts the VIP boosts left: the allowance minus the boosts already used. It
				// stays 0 without the bonus.
				num7 = vipBonusInfo.equipEnhanceBoost - Player.Instance.VipStateInfo.equipEnhanceBoostCount;
			}
			if (_boostItemCode <= 0)
			{
				_boostItemCode = CorgiStaticData.Instance.GetConfig("equipEnhanceBoostItemCode");
			}
			num8 = Player.Instance.GetInventoryItemStack(_boostItemCode);
			if (buttonVipEnhance != null)
			{
				buttonVipEnhance.FormerText = GameDataString.GetShortTooltipButtonName(UIShortTopltipButtonType.EquipEnhance);
				buttonVipEnhance.RequiredResource = gold;
				buttonVipEnhance.LatterText = gold.ToString();
				// Each button's ExternalCondition is false once IntensionCount has reached the
				// grade's maxEnhance, so enhancing stops at the cap.
				buttonVipEnhance.ExternalCondition = (equipGradeInfo.maxEnhance > cachedEquipItem.IntensionCount);
			}
			// The boost-item button replaces the VIP 2x button only when the player holds boost
			// items and has no VIP boosts left. Otherwise the 2x button is shown, and it is
			// enabled only while boosts remain.
			if (num8 > 0 && num7 <= 0)
			{
				if (buttonVipEnhance2x != null)
				{
					buttonVipEnhance2x.gameObject.SetActive(false);
				}
				if (buttonBoostWithItem != null)
				{
					buttonBoostWithItem.gameObject.SetActive(true);
					string latterText = CorgiString.Format("{0} ({1})", gold, num8);
					buttonBoostWithItem.RequiredResource = gold;
					buttonBoostWithItem.LatterText = latterText;
					buttonBoostWithItem.ExternalCondition = (equipGradeInfo.maxEnhance > cachedEquipItem.IntensionCount);
				}
			}
			else
			{
				if (buttonBoostWithItem != null)
				{
					buttonBoostWithItem.gameObject.SetActive(false);
				}
				if (buttonVipEnhance2x != null)
				{
					buttonVipEnhance2x.gameObject.SetActive(true);
					string latterText2 = CorgiString.Format("{0} ({1})", gold, num7);
					buttonVipEnhance2x.RequiredResource = gold;
					buttonVipEnhance2x.LatterText = latterText2;
					buttonVipEnhance2x.ExternalCondition = (equipGradeInfo.maxEnhance > cachedEquipItem.IntensionCount && num7 > 0);
				}
			}
		}

		/// <summary>
		/// Swaps which background is highlighted. Dust mode also deselects every copy, so
		/// EquipEnhance will not send one.
		/// </summary>
		private void SwitchEnhanceMaterial(bool useDust)
		{
			selectDustItem = useDust;
			if (useDust)
			{
				dustSlotBG.spriteName = "bg_box_inner2";
				equipSlotBG.spriteName = "bg_box_inner1";
				dustSelectBG.enabled = true;
				foreach (InventorySlot materialSlot in materialSlotList)
				{
					materialSlot.IsSelected = false;
				}
			}
			else
			{
				dustSlotBG.spriteName = "bg_box_inner1";
				equipSlotBG.spriteName = "bg_box_inner2";
				dustSelectBG.enabled = false;
			}
		}

		/// <summary>
		/// Destroys every spawned copy slot. The loop depends on each destroyed child leaving
		/// materialRoot at once, so that childCount drops.
		/// </summary>
		private void ResetRoot()
		{
			materialSlotList.Clear();
			Transform transform = null;
			while (materialRoot.transform.childCount > 0)
			{
				transform = materialRoot.transform.GetChild(0);
				if (transform == null || transform.gameObject == null)
				{
					continue;
				}
				NGUITools.Destroy(transform.gameObject);
				transform = null;
			}
		}

		/// <summary>
		/// A null item is ignored and the previous state is kept. If the next-level enhance info or
		/// the grade info is missing, the method returns after caching the item, and the labels and
		/// cachedGoldCost keep their old values.
		/// </summary>
		public void SetEquipItem(CharacterItem charInst, EquipItem equipItem)
		{
			if (equipItem == null)
			{
				return;
			}
			ResetRoot();
			cachedEquipItem = equipItem;
			cachedCharItem = charInst;
			SpecEquipEnhanceInfo equipEnhanceInfo = CorgiLogicHelper.GetEquipEnhanceInfo(equipItem.IntensionCount + 1);
			if (equipEnhanceInfo == null)
			{
				return;
			}
			SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(equipItem.EquipGrade);
			if (equipGradeInfo == null)
			{
				return;
			}
			foreach (InventorySlot materialSlot in materialSlotList)
			{
				materialSlot.Clear();
			}
			srcEquipSlot.SetItem(equipItem);
			srcEquipNameLabel.text = equipItem.GetTooltipTitle();
			// Below the cap, a fresh item is loaded from the same code and raised one level for
			// the preview. Its random stats are copied from the source after the title is set.
			if (equipItem.IntensionCount < equipGradeInfo.maxEnhance)
			{
				EquipItem equipItem2 = new EquipItem();
				equipItem2.Load(equipItem.Code);
				equipItem2.IntensionCount = equipItem.IntensionCount + 1;
				prevEquipSlot.SetItem(equipItem2);
				prevEquipNameLabel.text = equipItem2.GetTooltipTitle();
				equipItem2.SetCopyRandomStat_ForSeason1(equipItem);
				prevEquipDescLabel.text = equipItem.GetTooltipEquipEnhance_ForSeason1(cachedCharItem);
				equipItem2 = null;
			}
			else
			{
				prevEquipSlot.SetItem(equipItem);
				prevEquipNameLabel.text = equipItem.GetTooltipTitle();
				prevEquipDescLabel.text = equipItem.GetTooltipEquipEnhanceMax_ForSeason1();
			}
			if (equipGradeInfo != null)
			{
				foreach (DustItemSlot dustSlot in dustSlotList)
				{
					int enhanceDustRequireCount = equipGradeInfo.GetEnhanceDustRequireCount(dustSlot.DustItemCode);
					// Each dust count is the base count × ceil(level / 10) × the next level's
					// modifier, truncated. For example, base 5 at level 25 with modifier 1.5 gives
					// 5 × 3 × 1.5 = 22.5, so 22 is required.
					float num = (float)Math.Ceiling((float)equipItem.EquipLevel / 10f) * equipEnhanceInfo.dustCountModifier;
					enhanceDustRequireCount = (int)(enhanceDustRequireCount * num);
					dustSlot.SetItem(null, enhanceDustRequireCount);
				}
			}
			string @string = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "maxEquipLvText");
			srcEquipMaxLevelLabel.text = CorgiString.Format(@string, equipGradeInfo.maxEnhance);
			if (equipItem.IntensionCount >= equipGradeInfo.maxEnhance)
			{
				if (enhanceStateDescLabel != null)
				{
					enhanceStateDescLabel.text = GameDataString.GetString("EquipEnhanceDescMaxCount");
				}
			}
			else if (enhanceStateDescLabel != null)
			{
				enhanceStateDescLabel.text = "[999999]" + GameDataString.GetLabelString("labelString_scene0_main_20") + "[-]";
			}
			Inventory inventory = Player.Instance.Inventory;
			// A copy can serve as material only if it shares the item's code, is not the item
			// itself, and is neither equipped nor locked.
			IInventoryItem[] array = inventory.FindItems(equipItem.Code);
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (equipItem.Id != array[i].Id && !Player.Instance.IsEquippedItem(array[i].Id) && !array[i].IsLocked)
					{
						GameObject gameObject = NGUITools.AddChild(materialRoot, materialEquipPrefab);
						InventorySlot component = gameObject.GetComponent<InventorySlot>();
						component.SetOwner(base.gameObject);
						component.ShowItemName = true;
						component.onClickSlot = OnClickEquipItemSlot;
						component.SetItem(array[i]);
						materialSlotList.Add(component);
					}
				}
				materialRoot.GetComponent<UIGrid>().repositionNow = true;
			}
			else
			{
				foreach (InventorySlot materialSlot2 in materialSlotList)
				{
					materialSlot2.Clear();
				}
			}
			// Base gold is ceil(level / 10) × the next level's goldCost. Level 25 with goldCost
			// 100 gives 300. Open discounts it afterwards.
			int gold = (int)(Math.Ceiling((float)equipItem.EquipLevel / 10f) * equipEnhanceInfo.goldCost);
			cachedGoldCost = gold;
		}

		public void OnClickUseDustItem()
		{
			SwitchEnhanceMaterial(true);
		}

		/// <summary>
		/// Uses the same dust formula as SetEquipItem. Returns false when there is no enhance info
		/// for the next level, and true when the grade info is missing. Stops at the first dust the
		/// player has too little of.
		/// </summary>
		private bool CheckEnoughDust()
		{
			bool result = true;
			SpecEquipEnhanceInfo equipEnhanceInfo = CorgiLogicHelper.GetEquipEnhanceInfo(cachedEquipItem.IntensionCount + 1);
			if (equipEnhanceInfo == null)
			{
				return false;
			}
			SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(cachedEquipItem.EquipGrade);
			if (equipGradeInfo != null)
			{
				foreach (DustItemSlot dustSlot in dustSlotList)
				{
					int enhanceDustRequireCount = equipGradeInfo.GetEnhanceDustRequireCount(dustSlot.DustItemCode);
					float num = (float)Math.Ceiling((float)cachedEquipItem.EquipLevel / 10f) * equipEnhanceInfo.dustCountModifier;
					enhanceDustRequireCount = (int)(enhanceDustRequireCount * num);
					int inventoryItemStack = Player.Instance.GetInventoryItemStack(dustSlot.DustItemCode);
					if (inventoryItemStack < enhanceDustRequireCount)
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Clicking a copy switches to copy mode and selects only that slot, so no more than one
		/// copy is selected.
		/// </summary>
		private void OnClickEquipItemSlot(InventorySlot senderSlot)
		{
			if (senderSlot == null)
			{
				return;
			}
			SwitchEnhanceMaterial(false);
			foreach (InventorySlot materialSlot in materialSlotList)
			{
				materialSlot.IsSelected = false;
			}
			senderSlot.IsSelected = true;
		}

		public void OnClickEnhanceButton()
		{
			_useVipBoost = false;
			_useBoostItem = false;
			ConfirmEquipEnhance();
		}

		public void OnClickBoostEnhanceButton()
		{
			_useVipBoost = true;
			_useBoostItem = false;
			ConfirmEquipEnhance();
		}

		public void OnClickBoostEnhanceWithItemButton()
		{
			_useVipBoost = false;
			_useBoostItem = true;
			ConfirmEquipEnhance();
		}

		/// <summary>
		/// Gold is checked against the discounted cost. Dust is checked only in dust mode.
		/// </summary>
		private void ConfirmEquipEnhance()
		{
			if (Player.Instance.Gold < cachedGoldCost)
			{
				GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughGoldEquipEnhance"), DialogType.OKOnly);
				return;
			}
			if (selectDustItem)
			{
				if (!CheckEnoughDust())
				{
					GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNotEnoughDustEquipEnhance"), DialogType.OKOnly);
					return;
				}
			}
			Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
			if (dialogUI != null)
			{
				// The item-list sub page shows the player what the confirmation will consume.
				dialogUI.SetSubPage(DialogSubType.ItemList);
				DialogSubPageSet curDialogSubPage = dialogUI.CurDialogSubPage;
				if (curDialogSubPage)
				{
					if (selectDustItem)
					{
						List<IInventoryItem> list = new List<IInventoryItem>();
						SpecEquipEnhanceInfo equipEnhanceInfo = CorgiLogicHelper.GetEquipEnhanceInfo(cachedEquipItem.IntensionCount + 1);
						if (equipEnhanceInfo == null)
						{
							// Returns without showing the confirmation when the next level has no
							// enhance info.
							return;
						}
						SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(cachedEquipItem.EquipGrade);
						if (equipGradeInfo != null)
						{
							foreach (DustItemSlot dustSlot in dustSlotList)
							{
								int enhanceDustRequireCount = equipGradeInfo.GetEnhanceDustRequireCount(dustSlot.DustItemCode);
								float num = (float)Math.Ceiling((float)cachedEquipItem.EquipLevel / 10f) * equipEnhanceInfo.dustCountModifier;
								enhanceDustRequireCount = (int)(enhanceDustRequireCount * num);
								// Dust types that need a count of 0 are left out of the list.
								if (enhanceDustRequireCount > 0)
								{
									DustItem dustItem = new DustItem();
									dustItem.Load(dustSlot.DustItemCode);
									dustItem.CurStack = enhanceDustRequireCount;
									list.Add(dustItem);
								}
							}
						}
						// Enhancing with a boost item adds one enhancer to the list of consumed
						// items.
						if (_useBoostItem)
						{
							EnhancerItem enhancerItem = new EnhancerItem();
							enhancerItem.Load(_boostItemCode);
							enhancerItem.CurStack = 1;
							list.Add(enhancerItem);
						}
						curDialogSubPage.SetItemList(list);
					}
					else
					{
						IInventoryItem inventoryItem = null;
						foreach (InventorySlot materialSlot in materialSlotList)
						{
							// If several slots report selected, the last one wins. The item stays
							// null when no copy is selected.
							if (materialSlot.IsSelected)
							{
								inventoryItem = materialSlot.InventoryItem;
							}
						}
						List<IInventoryItem> list2 = new List<IInventoryItem>();
						list2.Add(inventoryItem);
						if (_useBoostItem)
						{
							EnhancerItem enhancerItem2 = new EnhancerItem();
							enhancerItem2.Load(_boostItemCode);
							enhancerItem2.CurStack = 1;
							list2.Add(enhancerItem2);
						}
						curDialogSubPage.SetItemList(list2);
						list2.Clear();
						list2 = null;
					}
				}
				string tooltipText = null;
				// The confirmation text is chosen in this order: boost item, then VIP boost, then
				// plain. The item name is null when its spec is missing.
				if (_useBoostItem)
				{
					string itemName = null;
					SpecItemInfo specItemInfo = CorgiStaticData.Instance.GetData("itemInfo", _boostItemCode) as SpecItemInfo;
					if (specItemInfo != null)
					{
						itemName = specItemInfo.name;
					}
					tooltipText = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhanceWithBoost"), cachedGoldCost, itemName);
				}
				else if (_useVipBoost)
				{
					tooltipText = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhanceWithVip"), cachedGoldCost);
				}
				else
				{
					tooltipText = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhance"), cachedGoldCost);
				}
				// Moves the dialog to the global UI layer before showing it.
				dialogUI.Layer = CorgiLayer.GlobalUILayer;
				dialogUI.ShowDialog(tooltipText, DialogType.OKCancel, ConfirmEquipEnhanceHandler);
			}
		}

		/// <summary>
		/// Any answer other than OK sends nothing. The flags set by the button are still in place
		/// here.
		/// </summary>
		private void ConfirmEquipEnhanceHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.OK)
			{
				EquipEnhance(_useVipBoost, _useBoostItem);
			}
		}

		/// <summary>
		/// Dust mode sends only the target id. Copy mode also sends the selected copy's id, which
		/// is an empty string when no slot is selected.
		/// </summary>
		private void EquipEnhance(bool useBoost, bool useBoostItem)
		{
			if (selectDustItem)
			{
				CorgiClient.Instance.Request(new Corgi.Protocol.EquipEnhance(cachedEquipItem.Id, useBoost, useBoostItem, OnEquipEnhanceCallback));
			}
			else
			{
				string equipId = string.Empty;
				foreach (InventorySlot materialSlot in materialSlotList)
				{
					if (materialSlot.IsSelected)
					{
						equipId = materialSlot.InventoryItem.Id;
					}
				}
				CorgiClient.Instance.Request(new Corgi.Protocol.EquipEnhance(cachedEquipItem.Id, equipId, useBoost, useBoostItem, OnEquipEnhanceCallback));
			}
		}

		/// <summary>
		/// A failed request returns silently. On success, Alpha 0 hides the dialog while the effect
		/// plays. The coroutines are started by name, so each string must match its method name.
		/// </summary>
		private void OnEquipEnhanceCallback(CorgiRequest req)
		{
			if (!req.IsOk)
			{
				return;
			}
			Alpha = 0f;
			Corgi.Protocol.EquipEnhance equipEnhance = req as Corgi.Protocol.EquipEnhance;
			if (equipEnhance.IsSuccess)
			{
				StartCoroutine("ShowEffectEquipEnhanceOk", req);
			}
			else
			{
				StartCoroutine("ShowEffectEquipEnhanceFailed", req);
			}
		}

		/// <summary>
		/// Waits one frame at a time while the global cover is open. Timeline: the process effect
		/// plays at 0 s, the OK effect at 3.8 s, the process effect hides at 4.3 s and the OK
		/// effect at 6.8 s. Both are destroyed 7 s after they were created.
		/// </summary>
		private IEnumerator ShowEffectEquipEnhanceOk(CorgiRequest req)
		{
			GlobalCover globalCover = GlobalUI.instance.uiGlobalCover;
			if (globalCover != null)
			{
				while (globalCover.IsOpen)
				{
					yield return 0;
				}
			}
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
			SoundManager.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance", false);
			GameObject effectGo = UnityEngine.Object.Instantiate(prefabFxEnhanceProcess);
			UnityEngine.Object.Destroy(effectGo, 7f);
			yield return new WaitForSeconds(3.8f);
			GameObject effectOkGo = UnityEngine.Object.Instantiate(prefabFxEnhanceOk);
			UnityEngine.Object.Destroy(effectOkGo, 7f);
			yield return new WaitForSeconds(0.5f);
			effectGo.SetActive(false);
			yield return new WaitForSeconds(2.5f);
			effectOkGo.SetActive(false);
			// The response's item changes and consumption are applied only after the effects have
			// finished.
			JSONObject json = req.Response;
			JSONObject itemChanges = CorgiJson.ParseObject(json["result"], "itemChanges");
			JSONObject consumeResult = CorgiJson.ParseObject(json["result"], "consumeResult");
			ApiPostProcessor.UpdateItemChanges(itemChanges);
			Player.Instance.UpdateConsumeResult(consumeResult);
			// The enhanced item is read again by id to get its new state. If it is not found, the
			// tooltip is skipped and SetEquipItem ignores the null.
			EquipItem resultEquipItem = Player.Instance.GetEquip(cachedEquipItem.Id);
			if (resultEquipItem != null)
			{
				ItemTooltipDialog tooltipUi = GamePhaseManager.Instance.GetItemTooltip();
				if (tooltipUi != null)
				{
					tooltipUi.Active = true;
					tooltipUi.SetTooltip(resultEquipItem);
					tooltipUi.Open();
				}
			}
			SoundHelper.PlayUISound("sound_ui_enhance_ok");
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
			// Shows the dialog again and recomputes the base cost. Open runs 0.3 s later through
			// Invoke by name, which reapplies the discounts.
			Active = true;
			SetEquipItem(cachedCharItem, resultEquipItem);
			Invoke("Open", 0.3f);
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
		}

		/// <summary>
		/// Uses the same cover wait and process effect as the success path, but no OK effect. After
		/// 3.8 s it shows the failure message.
		/// </summary>
		private IEnumerator ShowEffectEquipEnhanceFailed(CorgiRequest req)
		{
			GlobalCover globalCover = GlobalUI.instance.uiGlobalCover;
			if (globalCover != null)
			{
				while (globalCover.IsOpen)
				{
					yield return 0;
				}
			}
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
			SoundManager.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance", false);
			GameObject effectGo = UnityEngine.Object.Instantiate(prefabFxEnhanceProcess);
			UnityEngine.Object.Destroy(effectGo, 7f);
			yield return new WaitForSeconds(3.8f);
			effectGo.SetActive(false);
			string msg = GameDataString.GetString("DialogTextFailedToEquipEnhance");
			GamePhaseManager.Instance.GetDialogUI().ShowDialog(msg, DialogType.OKOnly);
			// Still applies whatever item changes and consumption the response reports.
			JSONObject json = req.Response;
			JSONObject itemChanges = CorgiJson.ParseObject(json["result"], "itemChanges");
			JSONObject consumeResult = CorgiJson.ParseObject(json["result"], "consumeResult");
			ApiPostProcessor.UpdateItemChanges(itemChanges);
			Player.Instance.UpdateConsumeResult(consumeResult);
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
			// Refreshes from the cached item object rather than reading it again, then opens the
			// dialog at once.
			SetEquipItem(cachedCharItem, cachedEquipItem);
			Open();
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
		}
	}
}
