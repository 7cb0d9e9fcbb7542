/*
 * Drives a dialog for reworking one equipment item in two modes: changing a single selected
 * sub-stat option, and resetting the item's smelt levels. SetEquipItem must run before either
 * panel is used, because it caches the item and character that every later step reads. Each mode
 * shows a gem price taken from static reset info, asks for a yes/no confirmation, then sends a
 * request. On success a coroutine plays the effect, applies item and cost changes, rebuilds the
 * dialog from the returned item, and flags character, inventory and resource views for refresh.
 */
using UnityEngine;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI {

	public class EquipReSmeltDialog : DialogBase {
		public InventorySlot srcEquipSlot;
		/// <summary>
		/// One bar per sub-stat slot; bar i is drawn from SubStat[i].
		/// </summary>
		public EquipSmeltBar[] SmeltBarOptionList = new EquipSmeltBar[3];

		public UILabel srcEquipNameLabel;
		public UILabel srcEquipOption;


		// #옵션초기화 Dialog
		public DialogBase OptionChangePanel;
		public DialogBase ReSmeltPanel;
		public GameObject optionChangeCover;
		public ResourceButton buttonOptionChange;
		/// <summary>
		/// Gem cost of the next option reset, used in the confirmation text; it keeps its last
		/// value when no reset info is found.
		/// </summary>
		private int optionChangeCost;
        
		// #재인챈트 Dialog
		public GameObject reSmeltDiscountTagGO;
		public UILabel reSmeltDiscountLabel;
		public UILabel[] LabelOptionDescList = new UILabel[3];
		public UILabel[] LabelOptionSmeltList = new UILabel[3];
		public SmeltOptionChangeSlot[] changeSlotList = new SmeltOptionChangeSlot[3];
		/// <summary>
		/// Index of the sub-stat chosen for option change; -1 means none, which blocks the request
		/// in OnClickChangeButton.
		/// </summary>
		private int selectedIndex = -1;
		public GameObject reSmeltCover;
		public EquipSmeltBar[] ReSmeltBarOptionList = new EquipSmeltBar[3];
		public UILabel[] LabelReSmeltOptionDescList = new UILabel[3];
		public ResourceButton buttonReSmelt;
		private int reSmeltCost;
		private CharacterItem cachedCharItem;
		private EquipItem cachedEquipItem;
		private int cachedCost;

		public UILabel LabelSmeltCount;
		private int _smeltCount;

		public int SmeltCount {
			get {
				return _smeltCount;
			}
			// The label is optional; when present it shows the "smeltLevel" format string filled
			// with the new count.
			set {
				_smeltCount = value;
				if (LabelSmeltCount != null) {
					string txt = Singleton<CorgiStaticStringData>.Instance.GetString(Corgi.LangStringType.labelString, "smeltLevel");
					LabelSmeltCount.text = CorgiString.Format(txt, value);
				}
			}
		}

		protected override void Awake() {
			CorgiWidgetType = UIWidgetType.EquipReSmeltDialog;
			base.Awake();

			// Gives each non-null slot this dialog as its owner.
			for (int i=0; i<changeSlotList.Length; i++) {
				if (changeSlotList[i] != null) {
					changeSlotList[i].owner = this;
				}
			}
		}

		/// <summary>
		/// Clearing the selection and hiding both sub-panels keeps a reopened dialog from showing a
		/// previous item's state.
		/// </summary>
		public override void Open() {
			selectedIndex = -1;
			OptionChangePanel.Active = false;
			ReSmeltPanel.Active = false;
			base.Open();
		}

		void OnDestroy() {
			cachedCharItem = null;
			cachedEquipItem = null;
		}

		protected override void OnOpenComplete () {
			base.OnOpenComplete();

			SetEquipSmeltBar();
		}

		/// <summary>
		/// Does nothing until SetEquipItem has cached an item. Each bar is reset before SetLevel so
		/// its fill animation starts again from the first block.
		/// </summary>
		private void SetEquipSmeltBar() {
			if (cachedEquipItem == null) return;

			for(int i=0; i<SmeltBarOptionList.Length; i++) {
				if (SmeltBarOptionList[i] != null) {
					SmeltBarOptionList[i].Reset();
					SmeltBarOptionList[i].SetLevel(cachedEquipItem.SubStat[i].statValueList);
				}
			}
		}

		/// <summary>
		/// Caches the item and character, then fills the summary: name, three "desc +value" lines,
		/// the total smelt count, and each sub-stat's own count as "(+n)". Indices 0 to 2 are read
		/// directly, so the item needs at least three sub-stats. A null item leaves the cache and
		/// labels unchanged.
		/// </summary>
		public void SetEquipItem(CharacterItem charInst, EquipItem equipItem) {
			if (equipItem == null) return;
			cachedEquipItem = equipItem;
			cachedCharItem = charInst;

			srcEquipSlot.SetItem(equipItem);
			srcEquipNameLabel.text = equipItem.GetTooltipTitle();
			srcEquipOption.text = CorgiString.Format("{0} +{1}\n{2} +{3}\n{4} +{5}",
				equipItem.GetTooltipSubStatDesc(0), equipItem.SubStat[0].StatValue,
				equipItem.GetTooltipSubStatDesc(1), equipItem.SubStat[1].StatValue,
				equipItem.GetTooltipSubStatDesc(2), equipItem.SubStat[2].StatValue);
			
			SmeltCount = equipItem.SmeltCount;

			for(int i=0; i<LabelOptionSmeltList.Length; i++) {
				if (LabelOptionDescList[i] != null)
					LabelOptionDescList[i].text = equipItem.GetTooltipSubStatValueDesc(i);
				if (LabelOptionSmeltList[i] != null)
					LabelOptionSmeltList[i].text = CorgiString.Format("(+{0})", equipItem.SubStat[i].smeltCount);
			}
		}

		// 옵션초기화
		public void OnClickOptionChangeButton() {
			// Slots and price are filled before the panel opens; removing the cover lets the
			// player pick an option.
			SetOptionChangeSlot();
			OptionChangePanel.Open();
			optionChangeCover.SetActive(false);
		}

		// 재인챈트
		public void OnClickReSmeltButton() {
			ReSmeltPanel.Open();
			SetReSmeltOption();
			reSmeltCover.SetActive(false);
		}

		/// <summary>
		/// Clears the selection and each slot's state before closing both panels.
		/// </summary>
		public void OnClickBackButton() {
			selectedIndex = -1;

			for (int i = 0; i < changeSlotList.Length; i++) {
				changeSlotList[i].Reset();
			}

			OptionChangePanel.Close();
			ReSmeltPanel.Close();
		}

		public void SelectOption(int index) {
			selectedIndex = index;
		}

		public void SetOptionChangeSlot() {
			string tmpStr = string.Empty;
			// Each slot shows "desc +value" for its own sub-stat index.
			for (int i = 0; i < changeSlotList.Length; i++) {
				if (changeSlotList[i] != null) {
					changeSlotList[i].Reset();
					tmpStr = CorgiString.Format("{0} +{1}",cachedEquipItem.GetTooltipSubStatDesc(i),
						cachedEquipItem.SubStat[i].StatValue);
					
					changeSlotList[i].SetDesc(tmpStr, i, false);
				}
			}
			UpdateOptionChangePrice();
		}

		/// <summary>
		/// Reads the entry for the next attempt; for example, an item reset twice reads entry 3. If
		/// no entry exists, the previous cost and button text stay.
		/// </summary>
		private void UpdateOptionChangePrice() {
			// 초기화 비용
			var info = Singleton<CorgiStaticData>.Instance.GetSmeltResetInfo(cachedEquipItem.OptionResetCount + 1);
			if (info == null) return;
			optionChangeCost = info.optionResetGem;
			if (buttonOptionChange != null) {
				buttonOptionChange.FormerText = GameDataString.GetString("smeltAllReset");
				buttonOptionChange.RequiredResource = optionChangeCost;
				buttonOptionChange.LatterText = optionChangeCost.ToString();
			}
		}

		public void OnClickChangeButton() {
			// With nothing selected, only an OK notice appears and no request is sent.
			if (selectedIndex == -1) {
				Dialog ui = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (ui != null) {
					string textKey = GameDataString.GetString("ConfirmTextEquipSmeltOptionSelect");
					ui.Layer = CorgiLayer.GlobalUILayer;
					ui.ShowDialog(textKey, DialogType.OKOnly);
				}
			} else {
				ConfirmOptionChange();
			}
		}

		private void ConfirmOptionChange() {
			Dialog ui = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (ui != null) {
				string textKey = GameDataString.GetString("ConfirmTextEquipSmeltOptionReset");
				string msg = CorgiString.Format(textKey, optionChangeCost);

				ui.Layer = CorgiLayer.GlobalUILayer;
				ui.ShowDialog(msg, DialogType.YesNo, ConfirmEquipSmeltHandler);
			}
		}

		/// <summary>
		/// Only a Yes answer sends the request; any other answer does nothing.
		/// </summary>
		private void ConfirmEquipSmeltHandler(DialogAnswerType type) {
			if (type == DialogAnswerType.Yes) {
				ChangeOption();
			}
		}

		private void ChangeOption() {
			Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.EquipResetOption(cachedEquipItem, selectedIndex, OnChangeOptionCallback));
		}

		private void OnChangeOptionCallback(CorgiRequest req) {
			// On failure nothing is changed locally: no effect, no cost deduction, no refresh.
			if (req.IsOk == false) {
				return;
			}
			StartCoroutine(ChangeOptionComplete(req));
		}

		/// <summary>
		/// The response item is parsed first so the animation can show its new value. Item and cost
		/// changes are applied only after the effect finishes. The price is then re-read because it
		/// depends on the returned item's OptionResetCount.
		/// </summary>
		private IEnumerator ChangeOptionComplete(CorgiRequest req) {
			var castReq = req as Corgi.Protocol.EquipResetOption;
			// A request of another type ends the coroutine with nothing applied.
			if (castReq == null) yield break;
			
			EquipItem resEquip = new EquipItem();
			resEquip.Load(castReq.equipJson);

			yield return StartCoroutine(ChangeEffect(resEquip));

			#region // req - process
			// 인벤에서 인벤으로 Item 변경
			Corgi.Protocol.ApiPostProcessor.UpdateItemChanges(castReq.itemChanges);
			// 비용 차감
			Corgi.Protocol.ApiPostProcessor.UpdateConsumeResult(castReq.consumeResult);
			#endregion

			SetEquipItem(cachedCharItem, resEquip);
			UpdateOptionChangePrice();
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
		}

		private IEnumerator ChangeEffect(EquipItem resEquip) {
			// The cover stays active for the whole animation. selectedIndex must still be valid
			// here, since it picks both the new text and the slot to animate.
			optionChangeCover.SetActive(true);

			var desc = CorgiString.Format("{0} +{1}", resEquip.GetTooltipSubStatDesc(selectedIndex), resEquip.SubStat[selectedIndex].StatValue);
			yield return StartCoroutine(changeSlotList[selectedIndex].ChangeEffect(desc));

			optionChangeCover.SetActive(false);
		}

		/// <summary>
		/// Each bar is redrawn from its stat value list. Each label shows GetTooltipSubStatDesc(i,
		/// true) with the value. The re-smelt price is refreshed last.
		/// </summary>
		private void SetReSmeltOption() {
			for(int i=0; i<cachedEquipItem.SubStat.Count; i++) {
				if (ReSmeltBarOptionList[i] != null) {
					ReSmeltBarOptionList[i].Reset();
					ReSmeltBarOptionList[i].SetLevel(cachedEquipItem.SubStat[i].statValueList);
				}

				LabelReSmeltOptionDescList[i].text = CorgiString.Format("{0} +{1}",
					cachedEquipItem.GetTooltipSubStatDesc(i, true),
					cachedEquipItem.SubStat[i].StatValue);
			}

			UpdateReSmeltPrice();
		}

		private void UpdateReSmeltPrice() {
			// 주괴 재연성 비용
			var info = Singleton<CorgiStaticData>.Instance.GetSmeltResetInfo(cachedEquipItem.SmeltResetCount + 1);
			if (info == null) return;
			reSmeltCost = info.smeltResetGem;
			if (buttonReSmelt != null) {
				buttonReSmelt.FormerText = GameDataString.GetString("smeltAllReset");
				buttonReSmelt.RequiredResource = reSmeltCost;
				buttonReSmelt.LatterText = reSmeltCost.ToString();
			}
		}

		/// <summary>
		/// Re-smelt covers the whole item, so unlike option change no selection is checked.
		/// </summary>
		public void OnClickReSmelt() {
			Dialog ui = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (ui != null) {
				string textKey = GameDataString.GetString("ConfirmTextEquipSmeltReset");
				string msg = CorgiString.Format(textKey, reSmeltCost);

				ui.Layer = CorgiLayer.GlobalUILayer;
				ui.ShowDialog(msg, DialogType.YesNo, ConfirmEquipReSmeltHandler);
			}
		}

		private void ConfirmEquipReSmeltHandler(DialogAnswerType type) {
			if (type == DialogAnswerType.Yes) {
				EquipReSmelt();
			}
		}

		private void EquipReSmelt() {
			Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.EquipResetSmelt(cachedEquipItem, OnEquipReSmeltCallback));
		}

		private void OnEquipReSmeltCallback(CorgiRequest req) {
			if (req.IsOk == false) {
				return;
			}
			StartCoroutine(ReSmeltComplete(req));
		}

		/// <summary>
		/// Follows the same order as ChangeOptionComplete. It also calls SetEquipSmeltBar, because
		/// SetEquipItem alone does not redraw the main bars from the returned item's stat lists.
		/// </summary>
		private IEnumerator ReSmeltComplete(CorgiRequest req) {
			var castReq = req as Corgi.Protocol.EquipResetSmelt;
			if (castReq == null) yield break;
			
			EquipItem resEquip = new EquipItem();
			resEquip.Load(castReq.equipJson);

			yield return StartCoroutine(ReSmeltEffect(resEquip));

			#region // req - process
			// 인벤에서 인벤으로 Item 변경
			Corgi.Protocol.ApiPostProcessor.UpdateItemChanges(castReq.itemChanges);
			// 비용 차감
			Corgi.Protocol.ApiPostProcessor.UpdateConsumeResult(castReq.consumeResult);
			#endregion

			SetEquipItem(cachedCharItem, resEquip);
			SetEquipSmeltBar();
			UpdateReSmeltPrice();
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
		}

		private IEnumerator ReSmeltEffect(EquipItem resEquip) {
			reSmeltCover.SetActive(true);

			// Bars animate one after another. Each bar's ReSmeltEffect runs to completion with the
			// new smeltCount before that bar's label switches to the new value.
			for(int i=0; i<ReSmeltBarOptionList.Length; i++) {
				yield return StartCoroutine(ReSmeltBarOptionList[i].ReSmeltEffect(resEquip.SubStat[i].smeltCount));
				LabelReSmeltOptionDescList[i].text = CorgiString.Format("{0} +{1}",
					resEquip.GetTooltipSubStatDesc(i, true), resEquip.SubStat[i].StatValue);
			}
			
			reSmeltCover.SetActive(false);
		}
	}
}
