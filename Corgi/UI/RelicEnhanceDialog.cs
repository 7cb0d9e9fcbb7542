/*
 * Shows a relic's current level, the next level's preview and the enhance cost, then runs the
 * enhance request and its effect. SetRelicEnhanceInfo stores the relic in cachedRelicItem.
 * SetNeedValue and RelicEnhance both read that field, so SetRelicEnhanceInfo must run before the
 * button is clicked. A click opens an OK/Cancel prompt. OK sends the request, and a successful
 * reply applies the item changes, plays the effect, refills this dialog with the returned relic
 * and refreshes the other UI.
 */
using System.Collections;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	public class RelicEnhanceDialog : DialogBase
	{
		#region Constant

		/// <summary>
		/// At this level the preview group is hidden, the cost label is cleared and the button's
		/// external condition is set to false.
		/// </summary>
		private const int MaxLevel = 10;

		#endregion

		public InventorySlot relicSrcSlot;
		public RelicTurnCostInfo srcTurnCost;
		public UILabel relicSrcName;
		public UILabel needValueLabel;
		public InventorySlot relicPrevSlot;
		public RelicTurnCostInfo prevTurnCost;
		public UILabel relicPrevName;
		public UILabel prevRelicDesc;
		public UILabel maxLevelLabel;
		public GameObject groupPrevObj;
		public GameObject maxLevelText;
		public GameObject enhanceRelicTagGO;
		public UILabel enhanceRelicLabel;
		public GameObject groupVipTag;
		public UILabel labelVipBonus;
		public InventorySlot haveRelicSlot;
		public UILabel haveRelicLabel;
		public UILabel haveRelicName;
		public InventorySlot haveFortuneCoinSlot;
		public UILabel haveFortuneCoinLabel;
		public UILabel haveFortuneCoinName;
		public ResourceButton enhanceButton;

		public GameObject prefabFxEnhanceProcess;
		public GameObject prefabFxEnhanceOk;

		/// <summary>
		/// Set by SetRelicEnhanceInfo before any spec lookup, so a later early return still leaves
		/// it pointing at the shown relic.
		/// </summary>
		RelicItem cachedRelicItem;


		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.RelicEnhanceDialog;

			base.Awake();
		}


		public override void Open()
		{
			base.Open();
		}


		public void SetRelicEnhanceInfo(RelicItem relicItem)
		{
			maxLevelText.SetActive(false);
			groupPrevObj.SetActive(true);

			relicSrcSlot.SetItem(relicItem);
			relicSrcName.text = CorgiString.Format("{0} Lv.{1}", relicItem.Name, relicItem.Level);
			cachedRelicItem = relicItem;

			// The spec is keyed by the current level. If it is null, the cost, button and preview
			// keep whatever an earlier call set.
			SpecRelicEnhanceInfo enhanceSpec = CorgiLogicHelper.GetRelicEnhanceInfo(relicItem.Level);
			if (enhanceSpec == null) {
				return;
			}

			// Runs before the max-level check, so owned counts are still shown at level 10.
			// SetNeedValue itself then blocks the button.
			SetNeedValue(enhanceSpec);

			// maxlevel
			if (relicItem.Level == MaxLevel)
			{
				maxLevelText.SetActive(true);
				groupPrevObj.SetActive(false);
				return;
			}

			long skillId = relicItem.RelicSkill;
			var srcSkillInfo = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", skillId);
			if (srcSkillInfo == null) {
				return;
			}

			srcTurnCost.SetRelicSkillInfo(srcSkillInfo.coolTime, relicItem.UseCount);

			long nId = relicItem.RelicNextSkill;
			var nSkillInfo = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", nId);
			if (nSkillInfo == null) {
				return;
			}

			relicPrevSlot.SetItem(relicItem);
			// The preview slot reuses the same relic but shows level + 1.
			relicPrevSlot.SkillLevel = relicItem.Level + 1;
			relicPrevName.text =  CorgiString.Format("{0} Lv.{1}", relicItem.Name, relicItem.Level + 1);
			prevTurnCost.SetRelicSkillInfo(nSkillInfo.coolTime, relicItem.NextUseCount);

			prevRelicDesc.text = relicItem.GetTooltipDesc(relicItem.RelicNextSkill);
		}


		void SetNeedValue(SpecRelicEnhanceInfo enhanceSpec)
		{
			int needQuantity = 0;
			int needGold = 0;
			int itemQuantity = 0;

			var fortuneCoinItem = new FortuneCoinItem();
			long fortuneItemCode = 0;  

			// A grade not listed here leaves needQuantity and needGold at 0.
			switch (cachedRelicItem.EquipGrade) {
			case EquipGrade.Common:
				needQuantity = enhanceSpec.common;
				needGold = enhanceSpec.commonGold;
				break;

			case EquipGrade.Rare:
				needQuantity = enhanceSpec.rare;
				needGold = enhanceSpec.rareGold;
				break;

			case EquipGrade.Epic:
				needQuantity = enhanceSpec.epic;
				needGold = enhanceSpec.epicGold;
				break;

			case EquipGrade.Fabled:
				needQuantity = enhanceSpec.fabled;
				needGold = enhanceSpec.fabledGold;
				break;

			case EquipGrade.Legendary:
				needQuantity = enhanceSpec.legendary;
				needGold = enhanceSpec.legendaryGold;
				break;
			
			}
            
			fortuneItemCode = CorgiLogicHelper.GetFortuneCoinCode(cachedRelicItem.EquipGrade);
			fortuneCoinItem.Load(fortuneItemCode);
			haveFortuneCoinSlot.SetItem(fortuneCoinItem);
			itemQuantity = Player.Instance.GetInventoryItemStack(fortuneItemCode);
			haveFortuneCoinName.text = fortuneCoinItem.Name;

			// enable / disable button

			int itemStack = cachedRelicItem.Stack;

			// check amount
			bool hasEnough = false;
			int count;
			// Fortune coins make up any shortfall. For example, with stack 3, need 5 and 4 coins,
			// the label reads "3(+2) / 5" and enhancing is allowed. With 1 coin it reads "3(+1) /
			// 5" and is not allowed.
			if (itemStack >= needQuantity) {
				needValueLabel.text = CorgiString.Format("{0} / {1}", itemStack, needQuantity);
				hasEnough = true;
			} else if (itemStack + itemQuantity >= needQuantity) {
				count = needQuantity - itemStack;
				needValueLabel.text = CorgiString.Format(
					"{0}{1}(+{2}){3} / {4}",
					itemStack,
					CorgiColor.BBC_COLOR_YELLOW,
                    count,
					CorgiColor.BBC_COLOR_WHITE,
					needQuantity);
				hasEnough = true;
			} else {
				needValueLabel.text = CorgiString.Format(
					"{0}{1}(+{2}){3} / {4}",
					itemStack,
					CorgiColor.BBC_COLOR_YELLOW,
					itemQuantity,
					CorgiColor.BBC_COLOR_WHITE,
					needQuantity);
			}

			// check amount for owned
			var needValueText = (string)CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "owned");
			// This overrides both the label and hasEnough, whatever the counts were.
			if (cachedRelicItem.Level == MaxLevel) {
				needValueLabel.text = string.Empty;
				hasEnough = false;
			}

			int autoConsumeDiscountPercent = 0;


			// discount
			var availableEvent = OperationEventManager.Instance.GetAvailableEvent(
				Corgi.OperationEventType.RelicEnhanceDiscount, (int)cachedRelicItem.EquipGrade);

			//
			// event
			//
			if (enhanceRelicTagGO != null && enhanceRelicLabel != null) {
				// The event discount is read only inside the null check above, so if the tag
				// objects are unassigned the event discount stays 0.
				if (availableEvent == null) {
					enhanceRelicTagGO.SetActive(false);
				} else {
					enhanceRelicTagGO.SetActive(true);
					autoConsumeDiscountPercent = availableEvent.Modifier;

					enhanceRelicLabel.text = CorgiString.Format(
						GameDataString.GetString("eventRelicEnhanceDiscount"),
						autoConsumeDiscountPercent
					);
				}
			}

			//
			// vip benefit
			//
			var vipInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
			int vipBenefitPercenet = (vipInfo != null) ? vipInfo.equipEnhanceCostDiscount : 0;
			int totalDiscountPercent = vipBenefitPercenet + autoConsumeDiscountPercent;

			// 계산 방법은 세 가지 할인율을 모두 적용하거나 lookup table을 만드는 방법인데
			// 어떻게 하든 만드는 시간이 필요하므로 그냥 간단하게 vip와 이벤트 할인율만 모두 적용하도록 한다.
			float vipDiscountRate = (100 - vipBenefitPercenet) / 100f;
			float eventDiscountRate = (100 - autoConsumeDiscountPercent) / 100f;

			// The discounts multiply rather than add. VIP 10% and event 20% give 0.9 × 0.8 = 0.72,
			// a 28% discount, not 30%. totalDiscountPercent only decides whether to apply the
			// rate.
			float totalDiscountRate = vipDiscountRate * eventDiscountRate;


			if (groupVipTag != null) {
				groupVipTag.SetActive(false);
			}

			if (vipBenefitPercenet > 0) {
				if (groupVipTag != null) {
					groupVipTag.SetActive(true);
				}
				if (labelVipBonus != null) {
					labelVipBonus.fontSize = 24;
					labelVipBonus.text = CorgiString.Format(
						"[c5b58b]{0}\n-{1}%[-]",
						GameDataString.GetLabelString("labelString_scene0_main_5"),
						vipBenefitPercenet
					);
				}
			}

			// Rounds up. For example, 0.72 × 1001 gold = 720.72, which becomes 721.
			var resultNeedGold = (totalDiscountPercent != 0) ? 
				(int)System.Math.Ceiling(totalDiscountRate * needGold) : 
				needGold;

			// 강화 버튼
			enhanceButton.FormerText   = GameDataString.GetString("Enhance");
			enhanceButton.RequiredResource = resultNeedGold;
			enhanceButton.LatterText   = resultNeedGold.ToString();
			// The button needs both the gold in RequiredResource and enough relics or coins.
			enhanceButton.ExternalCondition = hasEnough;

			// have 
			haveRelicSlot.SetItem(cachedRelicItem);
			haveRelicName.text = cachedRelicItem.Name;
			haveRelicLabel.text = CorgiString.Format("({0} {1})", needValueText, itemStack);

			// Shows the owned fortune coin count, not the relics.
			haveFortuneCoinLabel.text = CorgiString.Format("({0} {1})", needValueText, itemQuantity); 
		}


		public void OnClickRelicEnhanceButton()
		{
			var dialog = GamePhaseManager.Instance.GetDialogUI();
			if (dialog != null) {
				var message = GameDataString.GetString("whetherEnhanceRelic");

				dialog.Layer = CorgiLayer.TopUILayer;
				// Raised to the top UI layer so it shows above this dialog.
				dialog.ShowDialog(message, DialogType.OKCancel, ConfirmRelicEnhanceHandler);
			}
		}

		void ConfirmRelicEnhanceHandler(DialogAnswerType type)
		{
			if(type == DialogAnswerType.OK)
			{
				RelicEnhance();
			}
		}

		void RelicEnhance()
		{
			CorgiClient.Instance.Request(new RelicEnhance(cachedRelicItem.Id, OnRelicEnhanceCallback));
		}

		void OnRelicEnhanceCallback(CorgiRequest req)
		{
			// On a failed request nothing is refreshed and the dialog keeps its old values.
			if(req.IsOk == false)
			{
				return;
			}

			StartCoroutine(RelicEnhanceComplete(req));
		}

		IEnumerator RelicEnhanceComplete(CorgiRequest req)
		{
			var api = req as RelicEnhance;
			if(api == null)
			{
				yield break;
			}

			// Server changes are applied before the effect starts, so the enhancement is finished
			// before the effect plays.
			ApiPostProcessor.UpdateItemChanges(api.itemChanges);
			ApiPostProcessor.UpdateConsumeResult(api.consumeResult);

			// 강화 시점에서 canELseShowEvent가 false이면 연출이 바로 보여져서
			// 연출중에 버튼 터치가 풀려 다시 강화가 가능하다.
			// 따라서 강화가 다 된 시점에서 연출을 보여준다.

			yield return StartCoroutine(ShowEffectRelicEnhance());

			// Refills the dialog from the returned relic, which also recomputes cost and preview
			// for the new level.
			SetRelicEnhanceInfo(api.ResultRelicItem);

			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;

			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
            GamePhaseManager.Instance.CheckAndShowAccomplishFeats();

			var relicDialog = GamePhaseManager.Instance.GetRelicDialog();
			// Without a relic dialog, the tooltip and relic dialog refresh is skipped. The
			// invalidation flags and achievement checks have already run.
			if (relicDialog == null) {
				yield break;
			}

			// ItemTooltip 갱신 
			var itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
			if (itemTooltip != null) {
				itemTooltip.Active = true;
				itemTooltip.SetTooltip(api.ResultRelicItem);
				itemTooltip.Open();
			}
	
			// NPC RelicDialog 갱신
			relicDialog.SetCurRelic();
		}

		IEnumerator ShowEffectRelicEnhance()
		{
			// wait for closing modal dialog

			var cover = GlobalUI.instance.uiGlobalCover;		// 주의 인스턴스 잡힘
			if (cover != null) {
				// Checks once per frame until the global cover closes.
				while (cover.IsOpen) {
					yield return 0;
				}
			}

			// The effect cover is on for the whole sequence. The process effect starts at 0 s, the
			// OK effect at 3.8 s, the process effect hides at 4.3 s and the OK effect at 6.8 s.
			// The cover is removed after that.
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
			SoundManager.instance.PlaySound(SoundType.UI, "sound_ui_equip_enhance");
			var effectGo = Instantiate(prefabFxEnhanceProcess) as GameObject;
			// Each effect object is destroyed 7 s after it is created, regardless of when it is
			// hidden.
			Destroy(effectGo, 7f);

			// 폭발까지 대기
			yield return new WaitForSeconds(3.8f);

			// 연출 효과
			var effectOkGo = Instantiate(prefabFxEnhanceOk) as GameObject;
			Destroy(effectOkGo, 7f);

			// 폭발 접촉 시간까지 대기
			yield return new WaitForSeconds(0.5f);

			// 무기 연출 파편 사라짐	
			effectGo.SetActive(false);

			// 2.5초간 대기
			yield return new WaitForSeconds(2.5f);

			effectOkGo.SetActive(false);

			SoundHelper.PlayUISound("sound_ui_enhance_ok");

			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
		}
	}
}
