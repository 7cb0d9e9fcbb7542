/*
 * Runs an equipment enhancement screen. The player picks material items in an embedded inventory
 * panel and sees a live preview of the experience gained, the resulting enhance level and the main
 * stat values, then confirms paying a gold cost to send an enhance request. SetEquipItem caches
 * the target item and its base gold cost. SetVip then applies event and VIP discounts to that cost
 * and sets up the boost buttons, and each selection change feeds SetEquipExpBar. After
 * confirmation, the request callback animates the bar, applies the server's item and resource
 * changes and rebuilds the dialog from the returned item, while isEnhanceProcess blocks closing,
 * clicks and previews.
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
	public class EquipEnhanceDialogS2 : DialogBase
	{
		private const float DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT = 0.1f;

		public InventorySlot srcEquipSlot;

		public UILabel srcEquipNameLabel;
		public UILabel srcEquipMaxLevelLabel;
		public UILabel srcEquipMainStatLabel1;
		public UILabel srcEquipMainStatLabel2;
		public UILabel srcEquipMainStatNextLabel1;
		public UILabel srcEquipMainStatNextLabel2;

		public InventoryPanel inventoryPanel;

		public UISliceSpriteBar equipExpBar;
		public UISliceSpriteBar nextEquipExpBar;
		public Transform equipExpBarThumb;
		public UILabel labelEquipExp;
		public UILabel labelSumExp;
		public UILabel labelSumSelect;
		public UILabel labelCurLevel;
		public UILabel labelNextLevel;

		public GameObject enhanceRewardTagGO;
		public UILabel enhanceRewardLabel;
		public GameObject enhanceCostDiscountTagGO;
		public UILabel enhanceCostDiscountLabel;

		public GameObject groupVipTag;
		public UISprite spriteVIPTag;
		public UILabel labelVipBonus;
		public UIAnchor anchorVipButtons;
		public ResourceButton buttonVipEnhance;
		public ResourceButton buttonVipEnhance2x;
		public ResourceButton buttonBoostWithItem;

		public GameObject prefabFxEnhanceProcess;
		public GameObject prefabFxEnhanceOk;

		private List<InventorySortInfo> sortInfoListEquip = new List<InventorySortInfo>();

		private CharacterItem cachedCharItem;
		private EquipItem cachedEquipItem;

		/// <summary>
		/// Gold cost of one enhance. SetEquipItem stores the undiscounted base cost here and SetVip
		/// overwrites it with the discounted cost. ConfirmEquipEnhance compares it with the
		/// player's gold and quotes it in the confirmation text.
		/// </summary>
		private int cachedGoldCost;

		/// <summary>
		/// Enhance level predicted by the last preview. It is reset to 0 by Open and at the start
		/// of each SetEquipExpBar run.
		/// </summary>
		private int _expectedLevel;
		/// <summary>
		/// True only when an item is cached and the preview lands exactly on EnhanceMaxLevel; the
		/// &gt; 0 check keeps a reset value of 0 from matching an item whose cap is 0.
		/// </summary>
		public bool IsExpectedLevelMax { get { return (cachedEquipItem != null && cachedEquipItem.EnhanceMaxLevel == _expectedLevel && _expectedLevel > 0); } }

		/// <summary>
		/// Code of the boost item, -1 until SetVip loads it from the equipEnhanceBoostItemCode
		/// config entry, which it does only while the value is not positive.
		/// </summary>
		private long _boostItemCode = -1;

		/// <summary>
		/// Boost mode of the pending enhance; the click handlers set these so that at most one is
		/// true, and SetEquipExpBar multiplies the previewed experience by the booster ratio when
		/// either is set.
		/// </summary>
		private bool _useVipBoost;
		private bool _useBoostItem;

		/// <summary>
		/// Multiplier from an active experience boost event, e.g. Modifier 50 gives 1.5. SetVip
		/// sets it to 0 when no event applies, and SetEquipExpBar applies it only when it is
		/// positive, so 0 means no change.
		/// </summary>
		private float opExpUpEventAmount = 1.0f;

		/// <summary>
		/// Set by EquipEnhance just before the request is sent, and cleared on a failed response or
		/// at the end of ShowEnhanceProcess. While it is set, closing, button clicks and selection
		/// previews are ignored.
		/// </summary>
		private bool isEnhanceProcess;

		/// <summary>
		/// Drops the cached item references when the dialog object is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			cachedCharItem = null;
			cachedEquipItem = null;
		}

		protected override void Awake()
		{
			// The widget type is assigned before base.Awake so that it is already set when the
			// base initialization runs.
			this.CorgiWidgetType = UIWidgetType.EquipEnhanceDialogS2;
			base.Awake();

			// The panel is initialized and given this dialog as owner once per dialog lifetime,
			// not on every Open.
			inventoryPanel.Init();
			inventoryPanel.SetOwner(this.gameObject);

			if (nextEquipExpBar != null)
			{
				// Starts the preview bar empty so that no projected gain shows before anything is
				// selected.
				nextEquipExpBar.SetFillRatio(0.0f);
			}
		}

		public override void Open()
		{
			base.Open();

			equipExpBar.gameObject.SetActive(true);
			// Re-applies the bar's current fill with the thumb passed, so the thumb is placed
			// against the bar again after OnCloseComplete hid it.
			equipExpBar.SetFillRatio(equipExpBar.fillAmount, equipExpBarThumb);

			if (equipExpBarThumb != null)
			{
				equipExpBarThumb.gameObject.SetActive(true);
			}

			// Each opening starts with no predicted level, no pending request and no boost choice.
			_expectedLevel = 0;

			isEnhanceProcess = false;

			_useVipBoost = false;
			_useBoostItem = false;
			// SetVip reads cachedGoldCost as its base, so it relies on SetEquipItem having set the
			// item and cost first.
			SetVip();
			StartCoroutine("StartingInventory");
		}

		/// <summary>
		/// Resets the panel, puts it into equipment-enhance selection mode (the 5 matches the "/5"
		/// shown in labelSumSelect), hands it the target item, fills it, then shows it.
		/// </summary>
		private IEnumerator StartingInventory()
		{
			inventoryPanel.ResetSelectMode();
			inventoryPanel.StartSelectMode(InventorySelectModeType.EquipEnhance, 5);

			if (cachedEquipItem != null)
			{
				inventoryPanel.selectedEquipEnhanceItem = cachedEquipItem;
			}

			inventoryPanel.SetEquipEnhanceS2Inven();

			// Waits one frame between filling the panel and calling Hide(false).
			yield return null;

			inventoryPanel.Hide(false);
		}

		public override void Close()
		{
			// Closing is refused while an enhance is running, so the animation and the result
			// handling finish on an open dialog.
			if (this.isEnhanceProcess)
				return;

			base.Close();
		}

		protected override void OnCloseComplete()
		{
			// Same guard for the close-complete step; the thumb is hidden only on a real close.
			if (this.isEnhanceProcess)
				return;

			if (equipExpBarThumb != null)
			{
				equipExpBarThumb.gameObject.SetActive(false);
			}

			base.OnCloseComplete();
		}

		/// <summary>
		/// Refreshes the event tags, the VIP tag and the three enhance buttons for the cached item,
		/// and discounts cachedGoldCost. If no item is cached, or no enhance stat info exists for
		/// its level, it only hides the VIP tag and shows the button anchor.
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
				return;

			var enchanceInfo = CorgiStaticData.Instance.GetEnhanceStatInfo(cachedEquipItem.EquipLevel);

			if (enchanceInfo == null)
				return;

			// Reset so that the experience event multiplier stays off unless an event is found
			// below.
			opExpUpEventAmount = 0.0f;

			var expBoostUpEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.EquipEnhanceExpBoost, (int)cachedEquipItem.EquipGrade);
			if (enhanceRewardTagGO != null && enhanceRewardLabel != null)
			{
				if (expBoostUpEvent == null)
				{
					enhanceRewardTagGO.SetActive(false);
				}
				else
				{
					enhanceRewardTagGO.SetActive(true);

					// The event modifier is a percentage on top of 100, e.g. Modifier 50 gives
					// (100 + 50) / 100 = 1.5. That value is shown in the tag and used by
					// SetEquipExpBar.
					var amount = (100 + expBoostUpEvent.Modifier) / 100.0f;
					opExpUpEventAmount = amount;

					enhanceRewardLabel.text = CorgiString.Format(GameDataString.GetString("eventEquipExpBoostUp"), amount);
				}
			}

			// Event cost discount in percent; it stays 0 when there is no event or the tag objects
			// are missing.
			var costModifierValue = 0;
			var enhanceCostDiscountEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.EquipEnhanceCost, (int)cachedEquipItem.EquipGrade);
			if (enhanceCostDiscountTagGO != null && enhanceRewardLabel != null)
			{
				if (enhanceCostDiscountEvent == null)
				{
					enhanceCostDiscountTagGO.SetActive(false);
				}
				else
				{
					enhanceCostDiscountTagGO.SetActive(true);

					costModifierValue = enhanceCostDiscountEvent.Modifier;
					enhanceCostDiscountLabel.text = CorgiString.Format(GameDataString.GetString("eventEquipEnhanceDiscount"), costModifierValue);
				}
			}

			var vipBonus = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipType);
			// VIP cost discount in percent from the player's VIP tier, 0 when the tier has no
			// bonus info.
			var vipCostModifierValue = (vipBonus != null) ? vipBonus.equipEnhanceCostDiscount : 0;
			if (vipCostModifierValue > 0)
			{
				if (groupVipTag != null)
				{
					groupVipTag.SetActive(true);
				}

				if (labelVipBonus != null && spriteVIPTag != null)
				{
					labelVipBonus.fontSize = 24;
					labelVipBonus.text = CorgiString.Format("[c5b58b]{0}\n-{1}%[-]", GameDataString.GetLabelString("labelString_scene0_main_5"), vipCostModifierValue);
					spriteVIPTag.spriteName = "premium_tag";
				}
			}

			var totalCostModifier = vipCostModifierValue + costModifierValue;

			// The two discounts multiply rather than add. With a base of 1200, a VIP discount of
			// 25 and an event discount of 50, the ratio is 0.75 × 0.5 = 0.375 and the cost is 450.
			// The sum is used only to skip the multiplication when both discounts are 0.
			var vipCostRatio = (100 - vipCostModifierValue) / 100.0f;
			var eventCostRatio = (100 - costModifierValue) / 100.0f;

			var equipCostRatio = vipCostRatio * eventCostRatio;
			// Rounds up, so a fractional cost is charged as the next whole gold amount.
			var modifedGoldCost = (totalCostModifier != 0)? (int)Math.Ceiling((double)(equipCostRatio * this.cachedGoldCost)) : this.cachedGoldCost;
			// Overwrites the base cost, so this method expects SetEquipItem to have stored the
			// undiscounted cost before it runs.
			this.cachedGoldCost = modifedGoldCost;

			var boostCount = 0;
			var itemCount = 0;
			if (Singleton<Player>.Instance.HasVipBonus(VipBonusType.EquipEnhanceBoost))
			{
				// Remaining VIP boosts are the tier's allowance minus those already used, e.g. 3 -
				// 1 = 2. The count stays 0 without the VIP boost bonus.
				boostCount = vipBonus.equipEnhanceBoost - Singleton<Player>.Instance.VipStateInfo.equipEnhanceBoostCount;
			}

			// The boost item code is looked up from config once and kept for later calls.
			if (_boostItemCode <= 0)
			{
				_boostItemCode = CorgiStaticData.Instance.GetConfig("equipEnhanceBoostItemCode");
			}
			itemCount = Singleton<Player>.Instance.GetInventoryItemStack(_boostItemCode);

			if (buttonVipEnhance != null)
			{
				buttonVipEnhance.FormerText = GameDataString.GetShortTooltipButtonName(UIShortTopltipButtonType.EquipEnhanceS2);
				buttonVipEnhance.RequiredResource = modifedGoldCost;
				buttonVipEnhance.LatterText = modifedGoldCost.ToString();
				// The normal enhance button is usable only while the item's intension count is
				// below maxEnchance for its level.
				buttonVipEnhance.ExternalCondition = enchanceInfo.maxEnchance > cachedEquipItem.IntensionCount;
			}


			// The item boost button replaces the VIP 2x button only when the player owns boost
			// items and has no VIP boosts left. Otherwise the 2x button shows with its remaining
			// count and is disabled at zero.
			if (itemCount > 0 && boostCount <= 0)
			{
				// 부스트 아이템 사용
				if (buttonVipEnhance2x != null)
				{
					buttonVipEnhance2x.gameObject.SetActive(false);
				}
				if (buttonBoostWithItem != null)
				{
					buttonBoostWithItem.gameObject.SetActive(true);

					// The label shows the cost followed by the stack count, e.g. "450 (3)".
					var latterText = CorgiString.Format("{0} ({1})", modifedGoldCost, itemCount);
					buttonBoostWithItem.RequiredResource = modifedGoldCost;
					buttonBoostWithItem.LatterText = latterText;
					buttonBoostWithItem.ExternalCondition = itemCount > 0;
				}
			}
			else
			{
				// 부스트 버튼 사용
				if (buttonBoostWithItem != null)
				{
					buttonBoostWithItem.gameObject.SetActive(false);
				}

				if (buttonVipEnhance2x != null)
				{
					buttonVipEnhance2x.gameObject.SetActive(true);

					var latterText = CorgiString.Format("{0} ({1})", modifedGoldCost, boostCount);
					buttonVipEnhance2x.RequiredResource = modifedGoldCost;
					buttonVipEnhance2x.LatterText = latterText;
					// Requires both room below maxEnchance and at least one remaining VIP boost.
					buttonVipEnhance2x.ExternalCondition = enchanceInfo.maxEnchance > cachedEquipItem.IntensionCount && boostCount > 0;
				}
			}
		}

		/// <summary>
		/// Caches the target item and character, fills the name, stat, level and experience
		/// widgets, and stores the undiscounted gold cost. A null item leaves everything unchanged.
		/// A level with no enhance stat info caches the item but leaves the widgets and the cost as
		/// they were.
		/// </summary>
		public void SetEquipItem(CharacterItem charInst, EquipItem equipItem)
		{
			if (equipItem == null)
				return;

			if (labelSumExp != null)
			{
				labelSumExp.text = string.Empty;
			}

			if (labelSumSelect != null)
			{
				// The selection counter starts at 0 of 5 because a new target clears the preview.
				labelSumSelect.text = CorgiString.Format("({0}/{1})", 0, 5);
			}

			this.cachedEquipItem = equipItem;
			this.cachedCharItem = charInst;

			var enchanceInfo = CorgiStaticData.Instance.GetEnhanceStatInfo(equipItem.EquipLevel);
			if (enchanceInfo == null)
				return;

			srcEquipSlot.SetItem(equipItem);
			srcEquipNameLabel.text = equipItem.GetTooltipName();

			srcEquipMainStatLabel1.text = equipItem.GetTooltipMainStatDesc_ForSeason2(0);
			srcEquipMainStatLabel2.text = equipItem.GetTooltipMainStatDesc_ForSeason2(1);
			srcEquipMainStatNextLabel1.text = string.Empty;
			srcEquipMainStatNextLabel2.text = string.Empty;

			if (labelCurLevel != null)
			{
				labelCurLevel.text = CorgiString.Format("+{0}", equipItem.IntensionCount);
			}

			// The next-level label starts equal to the current level until SetEquipExpBar predicts
			// a higher one.
			if (labelNextLevel != null)
			{
				labelNextLevel.text = CorgiString.Format("+{0}", equipItem.IntensionCount);
			}

			string maxEquipLevelText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "maxEquipLvText");
			srcEquipMaxLevelLabel.text = CorgiString.Format(maxEquipLevelText, equipItem.EnhanceMaxLevel);

			var maxSkillExpText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "maxSkillExpText");
			if (equipItem.IsEnhanceLevelMax == false)
			{
				// The bar shows progress toward the next enhance level, e.g. 30 stacked exp
				// against an enhanceExp of 120 fills 0.25 and reads "30/120". If that next level
				// has no info, the method returns before the cost is stored.
				var enchanceInfoS2 = CorgiLogicHelper.GetEquipEnhanceInfoS2(equipItem.IntensionCount + 1);
				if (enchanceInfoS2 == null)
					return;

				var fillRatio = equipItem.StackedExp / (float)enchanceInfoS2.enhanceExp;
				equipExpBar.SetFillRatio(fillRatio, equipExpBarThumb);
				labelEquipExp.text = CorgiString.Format("{0}/{1}", equipItem.StackedExp, enchanceInfoS2.enhanceExp);
			}
			else
			{
				// At the cap the bar is full and the label shows the max text instead of numbers.
				equipExpBar.SetFillRatio(1.0f, equipExpBarThumb);
				labelEquipExp.text = maxSkillExpText;
			}

			if (nextEquipExpBar != null)
			{
				nextEquipExpBar.SetFillRatio(0f);
			}

			// The base cost grows linearly with the current enhance count: goldCost 1000, increase
			// 50 and count 4 give 1000 + 4 × 50 = 1200. SetVip applies the discounts to this value
			// afterwards.
			int modifiedGoldCost = (int)(enchanceInfo.goldCost
			                         + (equipItem.IntensionCount * enchanceInfo.goldCostIncrease));
			this.cachedGoldCost = modifiedGoldCost;
		}

		/// <summary>
		/// Selection-change handler. It is ignored during an enhance so that the preview does not
		/// overwrite the result animation.
		/// </summary>
		private void OnSelectionSlot(GameObject sender)
		{
			if (this.isEnhanceProcess)
				return;

			SetEquipExpBar();
		}

		/// <summary>
		/// Previews the outcome of the current selection. It sums the material experience, applies
		/// the boost and event multipliers, asks CorgiLogicHelper for the level the total would
		/// reach, updates the stat, level and bar widgets, and stores that level in _expectedLevel.
		/// It requires cachedEquipItem to be set.
		/// </summary>
		private void SetEquipExpBar()
		{
			if (inventoryPanel == null || equipExpBar == null || nextEquipExpBar == null)
				return;

			var itemCount = 0;
			float addedExp = 0.0f;

			// Config values are percentages turned into ratios, e.g. 50 becomes 0.5.
			var ratioSameEquip = CorgiStaticData.Instance.GetConfig("sameEquipRatio") / 100.0f;
			var ratioEnhanceEquip = CorgiStaticData.Instance.GetConfig("enhanceRatio") / 100.0f;
			var ratioEnhanceItemBoost = CorgiStaticData.Instance.GetConfig("equipBosterRatio") / 100.0f;

			var selectedItems = inventoryPanel.SelectedItemList;
			foreach (var selectItem in selectedItems)
			{
				if (selectItem == null)
					continue;

				// Fortune equipment contributes a flat configured amount, whatever its own level.
				var fortuneEquipItem = (selectItem as FortuneEquipItem);
				if (fortuneEquipItem != null)
				{
					var exp = CorgiStaticData.Instance.GetConfig("fortuneEquipExp");
					addedExp += exp;
				}

				var equipItem = (selectItem as EquipItem);
				if (equipItem != null)
				{
					var equipInfo = CorgiLogicHelper.GetSpecEquipInfo(selectItem.Code);

					// An item with no spec is logged and skipped, and it does not count toward
					// itemCount.
					if (equipInfo == null)
					{
						Debug.LogError("equipInfo == null : " + selectItem.Code);
						continue;
					}

					// Material experience grows by the enhance ratio per enhance level of the
					// material, and it is scaled by sameEquipRatio when the material has the same
					// code as the target. E.g. materialExp 100, count 3 and ratio 0.5 give 100 +
					// 100 × 3 × 0.5 = 250, then 500 with a same-equipment ratio of 2.0; the
					// product is rounded up.
					var equipExp = Mathf.Ceil((equipInfo.materialExp + (equipInfo.materialExp * equipItem.IntensionCount * ratioEnhanceEquip))
					                          * ((cachedEquipItem.Code != selectItem.Code) ? 1 : ratioSameEquip));

					addedExp += equipExp;
				}
				itemCount++;
			}

			// Either boost multiplies the whole sum by the booster ratio. Rounding up happens
			// after each multiplier, so a sum of 101 with a ratio of 1.5 becomes 152.
			var additionalRatio = (_useVipBoost == true || _useBoostItem == true) ? ratioEnhanceItemBoost : 1;

			addedExp = Mathf.Ceil(addedExp * additionalRatio);

			if (opExpUpEventAmount > 0)
			{
				addedExp = Mathf.Ceil(addedExp * opExpUpEventAmount);
			}

			if (labelSumExp != null)
			{
				string strExp = GameDataString.GetString("Exp");

				labelSumExp.text = CorgiString.Format("+{0} {1}", addedExp, strExp);
			}

			if (labelSumSelect != null)
			{
				labelSumSelect.text = CorgiString.Format("{0}/{1}", itemCount, 5);
			}

			// Cleared first so that IsExpectedLevelMax is false while the preview is recomputed.
			_expectedLevel = 0;

			var newLevelExp = 0;
			var newMaxLevelExp = 0;

			// The total is the target's stacked experience plus the preview. The helper returns
			// the level it reaches for the given EnhanceMaxLevel, along with the experience bounds
			// used for the bar.
			var totalExp = cachedEquipItem.StackedExp + (int)addedExp;
			var sampleLevel = CorgiLogicHelper.GetSampleEquipLevelByExp(cachedEquipItem.EnhanceMaxLevel, totalExp, out newLevelExp, out newMaxLevelExp);

			// With experience added, each main stat shows its current text plus the gain in green.
			// The gain is the stat at the predicted level minus the current stat, and the next
			// label shows current plus gain.
			if (addedExp > 0)
			{
				if (cachedEquipItem.MainStat[0] != null)
				{
					var type = cachedEquipItem.MainStat[0].statType;
					var statVal = cachedEquipItem.GetMainStat_ForSeason2(0);
					var enchStatVal = cachedEquipItem.GetEnhanceMainStat_ForSeason2(0, sampleLevel);
					var addedStat = enchStatVal - statVal;

					srcEquipMainStatLabel1.text = CorgiString.Format("{0}{1}(+{2})", cachedEquipItem.GetTooltipMainStatDesc_ForSeason2(0), CorgiColor.BBC_COLOR_LIGHT_GREEN, addedStat);
					srcEquipMainStatNextLabel1.text = (cachedEquipItem.GetMainStat_ForSeason2(0) + addedStat).ToString();
				}

				// The second main stat is optional, so the code checks both that it exists and
				// that its entry is not null.
				if (cachedEquipItem.MainStat.Count > 1 && cachedEquipItem.MainStat[1] != null)
				{
					var type = cachedEquipItem.MainStat[1].statType;
					var statVal = cachedEquipItem.GetMainStat_ForSeason2(1);
					var enchStatVal = cachedEquipItem.GetEnhanceMainStat_ForSeason2(1, sampleLevel);
					var addedStat = enchStatVal - statVal;

					srcEquipMainStatLabel2.text = CorgiString.Format("{0}{1}(+{2})", cachedEquipItem.GetTooltipMainStatDesc_ForSeason2(1), CorgiColor.BBC_COLOR_LIGHT_GREEN, addedStat);
					srcEquipMainStatNextLabel2.text = (cachedEquipItem.GetMainStat_ForSeason2(1) + addedStat).ToString();
				}
			}
			else
			{
				srcEquipMainStatLabel1.text = cachedEquipItem.GetTooltipMainStatDesc_ForSeason2(0);
				srcEquipMainStatLabel2.text = cachedEquipItem.GetTooltipMainStatDesc_ForSeason2(1);
				srcEquipMainStatNextLabel1.text = cachedEquipItem.GetMainStat_ForSeason2(0).ToString();
				srcEquipMainStatNextLabel2.text = cachedEquipItem.GetMainStat_ForSeason2(1).ToString();
				nextEquipExpBar.SetFillRatio(0.0f);
			}

			if (labelNextLevel != null)
			{
				labelNextLevel.text = CorgiString.Format("+{0}", sampleLevel);
			}

			// Passes the predicted level's bounds, so the label reads totalExp/newMaxLevelExp, or
			// the max text once the total reaches that bound.
			SetEquipExpBarLabel(newLevelExp, totalExp, newMaxLevelExp);

			// On a predicted level-up the current bar is hidden and the preview bar shows progress
			// inside the new level, e.g. a total of 150 against a bound of 200 fills 0.75. At the
			// cap the ratio stays 1.
			if (sampleLevel > cachedEquipItem.IntensionCount)
			{
				var incRatio = 1.0f;
				if(sampleLevel < cachedEquipItem.EnhanceMaxLevel)
				{
					incRatio = Mathf.Min(1.0f, (float)totalExp / (float)newMaxLevelExp);
				}

				equipExpBar.gameObject.SetActive(false);
				nextEquipExpBar.SetFillRatio(incRatio, equipExpBarThumb);
			}
			else
			{
				// Without a level-up, the preview bar extends the current bar to (CurExp + added)
				// / bound, capped at 1. With nothing added, the preview bar is cleared and the
				// current bar is re-applied to place the thumb.
				var incRatio = (float)(cachedEquipItem.CurExp + addedExp) / (float)newMaxLevelExp;
				incRatio = Mathf.Min(incRatio, 1.0f);

				equipExpBar.gameObject.SetActive(true);

				if (addedExp > 0)
				{
					nextEquipExpBar.SetFillRatio(incRatio, equipExpBarThumb);
				}
				else
				{
					equipExpBar.SetFillRatio(equipExpBar.fillAmount, equipExpBarThumb);
					nextEquipExpBar.SetFillRatio(0f);
				}
			}

			_expectedLevel = sampleLevel;
		}
		
		/// <summary>
		/// Writes "exp/max" while exp is below currentLevelMaxExp, and the max text otherwise.
		/// </summary>
		private void SetEquipExpBarLabel(int previousLevelMaxExp, int exp, int currentLevelMaxExp)
		{
			if (labelEquipExp == null)
				return;

			string maxEquipSkillExpText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "maxSkillExpText");
			labelEquipExp.text = (exp < currentLevelMaxExp) ? CorgiString.Format("{0}/{1}", exp, currentLevelMaxExp) : maxEquipSkillExpText;

		}

		/// <summary>
		/// Plain enhance: both boost flags are cleared before confirmation so that a previous
		/// choice is not reused.
		/// </summary>
		public void OnClickEnhanceButton()
		{
			if (this.isEnhanceProcess)
				return;

			_useVipBoost = false;
			_useBoostItem = false;
		
			ConfirmEquipEnhance();
		}

		/// <summary>
		/// VIP boost enhance; only the VIP flag is set.
		/// </summary>
		public void OnClickBoostEnhanceButton()
		{
			if (this.isEnhanceProcess)
				return;

			_useVipBoost = true;
			_useBoostItem = false;
			
			ConfirmEquipEnhance();
		}

		/// <summary>
		/// Boost item enhance; only the item flag is set.
		/// </summary>
		public void OnClickBoostEnhanceWithItemButton()
		{
			if (this.isEnhanceProcess)
				return;

			_useVipBoost = false;
			_useBoostItem = true;
			
			ConfirmEquipEnhance();
		}

		/// <summary>
		/// Checks gold first, then that something is selected, and on either failure shows an
		/// OK-only message and stops. Otherwise it lists the selection in the confirm sub page and
		/// asks OK/Cancel with a message chosen by boost mode. Gold is checked against the already
		/// discounted cachedGoldCost.
		/// </summary>
		private void ConfirmEquipEnhance()
		{
			Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
			if (dialogUI == null)
			{
				return;
			}

			//Calculate Needed Gold
			if (Player.Instance.Gold < this.cachedGoldCost)
			{
				dialogUI.ShowDialog(GameDataString.GetString("DialogTextNotEnoughGoldEquipEnhance"), DialogType.OKOnly, null);
				return;
			}

			// Null slots in the panel's selection are dropped, so an empty list means nothing was
			// chosen.
			var selectedList = new List<IInventoryItem>();
			foreach (var item in inventoryPanel.SelectedItemList)
			{
				if(item != null)
					selectedList.Add(item);
			}

			if (selectedList.Count == 0)
			{
				dialogUI.ShowDialog(GameDataString.GetString("ConfirmTextEquipSelect"), DialogType.OKOnly, null);
				return;
			}

			string message = null;

			dialogUI.SetSubPage(DialogSubType.EquipEnhanceConfirm);
			DialogSubPageSet subPage = dialogUI.CurDialogSubPage;
			if (subPage)
			{
				subPage.SetItemList(selectedList);
			}

			// The boost item takes precedence over the VIP boost if both flags are set. The item
			// name comes from static item data and stays null if the code has no entry.
			if (_useBoostItem == true)
			{
				string itemName = null;
				var itemData = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", _boostItemCode);
				if (itemData != null)
				{
					itemName = itemData.name;
				}

				message = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhanceWithBoost"), cachedGoldCost, itemName);	
			}
			else if (_useVipBoost == true)
			{
				message = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhanceWithVip"), this.cachedGoldCost);
			}
			else
			{
				message = CorgiString.Format(GameDataString.GetString("ConfirmTextEquipEnhance"), this.cachedGoldCost);
			}

			// The layer is set before ShowDialog displays the confirmation.
			dialogUI.Layer = CorgiLayer.GlobalUILayer;
			dialogUI.ShowDialog(message, DialogType.OKCancel, ConfirmEquipEnhanceHandler);
		}

		/// <summary>
		/// Only OK proceeds, and it reads the boost flags set by the click handler that opened the
		/// confirmation.
		/// </summary>
		private void ConfirmEquipEnhanceHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.OK)
			{
				EquipEnhance(_useVipBoost, _useBoostItem);
			}
		}

		/// <summary>
		/// Splits the selection into equipment ids and fortune equipment codes, and sends one
		/// EquipEnhance request with the boost flags. isEnhanceProcess is set before this step, and
		/// the request is sent only when at least one material is found.
		/// </summary>
		private void EquipEnhance(bool useBoost, bool useBoostItem)
		{
			if (this.cachedEquipItem == null)
				return;

			this.isEnhanceProcess = true;

			List<string> idList = new List<string>();
			List<long> makerEquipCode = new List<long>();

			List<IInventoryItem> list = inventoryPanel.SelectedItemList;
			if (list != null)
			{
				foreach (IInventoryItem item in list)
				{
					if (item != null)
					{
						if (item.ItemType == InventoryItemType.Equip)
						{
							idList.Add(item.Id);
						}
						else if (item.ItemType == InventoryItemType.FortuneEquip)
						{
							makerEquipCode.Add(item.Code);
						}
					}
				}
			}

			if (idList.Count > 0
			    || makerEquipCode.Count > 0)
			{
				Singleton<CorgiClient>.Instance.Request(
					new Protocol.EquipEnhance(this.cachedEquipItem.Id, idList, makerEquipCode, useBoost, useBoostItem,
					                          OnEquipEnhanceCallback));
			}
		}

		/// <summary>
		/// On failure, only the busy flag is cleared, leaving the selection and preview in place.
		/// On success, the preview is recomputed one last time, the cost is zeroed until
		/// SetEquipItem and SetVip rebuild it, the inventory is hidden and the result animation
		/// starts.
		/// </summary>
		private void OnEquipEnhanceCallback(CorgiRequest req)
		{
			if (req == null || req.IsOk == false)
			{
				this.isEnhanceProcess = false;
				return;
			}

			SetEquipExpBar();
			cachedGoldCost = 0;

			inventoryPanel.Hide(true);
			nextEquipExpBar.SetFillRatio(0f);
			equipExpBar.gameObject.SetActive(true);

			StartCoroutine("ShowEnhanceProcess", req);
		}

		/// <summary>
		/// Loads the enhanced item from the response JSON, animates from the cached level to the
		/// returned level, then applies the item and resource changes and rebuilds the dialog from
		/// the new item. cachedEquipItem still holds the pre-enhance item here, so its count is the
		/// starting level.
		/// </summary>
		private IEnumerator ShowEnhanceProcess(CorgiRequest req)
		{
			var equipEnhance = req as Protocol.EquipEnhance;
			if (equipEnhance == null) yield break;
			EquipItem resEquip = new EquipItem();
			resEquip.Load(equipEnhance.equipJson);

			int level = cachedEquipItem.IntensionCount;
			int exp = resEquip.StackedExp;
			int resLevel = resEquip.IntensionCount;
			int nextLevelExp = resEquip.MaxExp;

			if (equipExpBarThumb != null)
			{
				equipExpBarThumb.gameObject.SetActive(true);
			}

			if (level < resLevel)
			{
				float fillRatio = 0.0f;
				// A zero next-level bound is treated as a full bar, which avoids a division by
				// zero.
				if (nextLevelExp == 0)
				{
					fillRatio = 1.0f;
				}
				else
				{
					fillRatio = Mathf.Min(1.0f, (float)exp / (float)nextLevelExp);
				}

				SoundHelper.PlayUISound("sound_ui_enhance_gauge");
				// The level-up animation runs for 1 second; otherwise it runs for 0.3 seconds with
				// the level label held at one value.
				yield return StartCoroutine(ShowExpBarAnimation(fillRatio, level, resLevel, 1.0f));
			}
			else
			{
				float fillRatio = 0.0f;
				fillRatio = Mathf.Min(1.0f, (float)resEquip.StackedExp / (float)nextLevelExp);

				SoundHelper.PlayUISound("sound_ui_enhance_gauge");
				yield return StartCoroutine(ShowExpBarAnimation(fillRatio, resLevel, resLevel, 0.3f));
			}

			ApiPostProcessor.UpdateItemChanges(equipEnhance.itemChanges);
			ApiPostProcessor.UpdateConsumeResult(equipEnhance.consumeResult);

			// SetEquipItem resets the base cost before SetVip discounts it, and then the inventory
			// is rebuilt for the new state.
			SetEquipItem(cachedCharItem, resEquip);
			SetVip();

			StartCoroutine("StartingInventory");
			_useVipBoost = false;

			// The busy flag is cleared only after the dialog is rebuilt, so no click or close
			// interferes with the update.
			this.isEnhanceProcess = false;

			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
			
			if (equipExpBarThumb != null)
			{
				equipExpBarThumb.gameObject.SetActive(false);
			}

			yield return null;
		}

		/// <summary>
		/// Starts two parallel tweens, the bar fill rising from 0 and the level label going from
		/// preLevel to resLevel, then waits for their duration so the caller resumes after both
		/// end.
		/// </summary>
		private IEnumerator ShowExpBarAnimation(float fillAmount, int preLevel, int resLevel, float time)
		{
			if (equipExpBar != null)
			{
				LeanTween.value(equipExpBar.gameObject, UpdateFillAmount, 0.0f, fillAmount, time);
			}

			if (labelCurLevel != null)
			{
				LeanTween.value(labelCurLevel.gameObject, UpdateLevel, preLevel, resLevel, time);
			}

			yield return new WaitForSeconds(time);
		}

		private void UpdateLevel(float level)
		{
			if (labelCurLevel != null)
			{
				// The tweened value is a float truncated for display, so the label steps through
				// whole levels.
				labelCurLevel.text = CorgiString.Format("+{0}", (int)level);
			}
		}

		private void UpdateFillAmount(float amount)
		{
			if (equipExpBar != null)
			{
				equipExpBar.SetFillRatio(amount, equipExpBarThumb);
			}
		}

		/// <summary>
		/// Clears the experience and count labels and the panel's selection.
		/// </summary>
		private void ResetSelectSlot()
		{
			if (labelSumExp != null)
			{
				labelSumExp.text = string.Empty;
			}

			if (labelSumSelect != null)
			{
				labelSumSelect.text = CorgiString.Format("({0}/{1})", 0, 5);
			}

			inventoryPanel.ResetSelectMode();
		}

		/// <summary>
		/// Plays the success sequence after waiting for the global cover to close. The process
		/// effect shows first, the OK effect follows 3.8 s later, the process effect hides 0.5 s
		/// after that and the OK effect hides 2.5 s later. Both objects are destroyed after 7 s,
		/// later than the 6.8 s of waits, so they still exist when deactivated.
		/// </summary>
		private IEnumerator ShowEffectEquipEnhanceOk(CorgiRequest req)
		{
			var globalCover = MonoSingleton<GlobalUI>.instance.uiGlobalCover;
			if (globalCover != null)
			{
				while (globalCover.IsOpen)
				{
					yield return 0;
				}
			}

			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);			
			MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance", false);

			GameObject effectGo = (GameObject)Instantiate(prefabFxEnhanceProcess);
			Destroy(effectGo, 7.0f);

			yield return new WaitForSeconds(3.8f);

			GameObject effectOkGo = (GameObject)Instantiate(prefabFxEnhanceOk);
			Destroy(effectOkGo, 7.0f);

			yield return new WaitForSeconds(0.5f);

			effectGo.SetActive(false);

			yield return new WaitForSeconds(2.5f);
			effectOkGo.SetActive(false);

			// apply data
			var res = req.Response;

			// Item and consume changes come from the "result" object of the raw response and are
			// applied before the tooltip reads the updated equipment from the player.
			var json = req.Response;
			var itemChanges = CorgiJson.ParseObject(json["result"], "itemChanges");
			var consumeResult = CorgiJson.ParseObject(json["result"], "consumeResult");

			ApiPostProcessor.UpdateItemChanges(itemChanges);
			Player.Instance.UpdateConsumeResult(consumeResult);

			// The tooltip opens only if the player still has an item under the cached id.
			var resultEquipItem = Player.Instance.GetEquip(cachedEquipItem.Id);
			if (resultEquipItem != null)
			{
				ItemTooltipDialog itemTooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
				if (itemTooltip != null)
				{
					itemTooltip.Active = true;
					itemTooltip.SetTooltip(resultEquipItem);
					itemTooltip.Open();
				}
			}

			SoundHelper.PlayUISound("sound_ui_enhance_ok"); 

			// Flags the character, inventory and resource views to refresh.
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;
			
			var resJson = res["result"];
			
			ApiPostProcessor.UpdateAchievement(resJson);
			ApiPostProcessor.UpdateFeat(resJson);

			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);

			// Reactivates the dialog, and Invoke reopens it 0.3 s later.
			this.Active = true;
			SetEquipItem(this.cachedCharItem, resultEquipItem);
			
			Invoke("Open", 0.3f);

			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
		}

		/// <summary>
		/// Failure counterpart of the success sequence. It uses the same cover wait and process
		/// effect, shows a failure message after 3.8 s, and still applies the item and consume
		/// changes carried in the response.
		/// </summary>
		private IEnumerator ShowEffectEquipEnhanceFailed(CorgiRequest req)
		{
			var globalCover = MonoSingleton<GlobalUI>.instance.uiGlobalCover;
			if (globalCover != null)
			{
				while (globalCover.IsOpen)
				{
					yield return 0;
				}
			}

			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);

			MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance", false);

			GameObject effectGo = (GameObject)Instantiate(prefabFxEnhanceProcess);
			Destroy(effectGo, 7.0f);

			yield return new WaitForSeconds(3.8f);

			effectGo.SetActive(false);

			var msg = GameDataString.GetString("DialogTextFailedToEquipEnhance");
			Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(msg, DialogType.OKOnly, null);

			// apply data
			var res = req.Response;

			var json = req.Response;
			var itemChanges = CorgiJson.ParseObject(json["result"], "itemChanges");
			var consumeResult = CorgiJson.ParseObject(json["result"], "consumeResult");

			ApiPostProcessor.UpdateItemChanges(itemChanges);
			Player.Instance.UpdateConsumeResult(consumeResult);

			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;

			var resJson = res["result"];
			
			ApiPostProcessor.UpdateAchievement(resJson);
			ApiPostProcessor.UpdateFeat(resJson);

			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);

			// Rebuilds the dialog from the cached, unchanged item and reopens it immediately.
			SetEquipItem(this.cachedCharItem, this.cachedEquipItem);
			this.Open();
			
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
		}
	}
}
