/*
 * Lets the player pick a jewel from the inventory to fuse into an equipment item, or pay gems to
 * remove the jewel already bound to it. SetJewelFusion must run first: it caches the equipment,
 * fills the source labels, works out the unbind gem cost and builds the jewel list. OnClickSlot
 * keeps at most one jewel selected, copies it into the material slot and sets the gold fusion
 * cost. The fusion button sends a LuxuryEquip request whose success starts the ShowEffectFusion
 * coroutine, which ends by closing the dialog; the unbind button hands the cached equipment and
 * jewel to JewelUnBindPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Corgi;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class JewelFusionDialogS2 : DialogBase
	{
		public InventorySlot srcItem;		// 원본 아이템
		public UILabel srcNameLabel;
		public UILabel srcSetNameLabel;
		public UILabel srcJewelEffectLabel;
		public UISprite srcJewelDotIcon;

		public InventorySlot materialJewel;				// 선택한 아이템
		public UILabel materialJewelNameLabel;
		public UILabel materialJewelDescLabel;

		public GameObject itemPrefab;
		public GameObject GridRoot;						// 인벤토리 보주 리스트

		public ResourceButton FusionButton;
		public ResourceButton UnBindButton;

		public JewelUnBindPopup UnBindPopup;

		/// <summary>
		/// Equipment passed to SetJewelFusion; fusion and unbind both return early while it is
		/// null.
		/// </summary>
		private EquipItem cachedItem = null;
		/// <summary>
		/// Jewel bound to cachedItem, loaded from its LuxuryCode; it is replaced only when that
		/// code is above zero, and it is what the unbind popup receives.
		/// </summary>
		private LuxuryItem luxuryItem = null;

		private EquipType cachedEquipType;

		private IInventoryItem selectedItem = null;
		/// <summary>
		/// Slot last marked selected, so choosing another slot can clear its highlight; it is read
		/// only while IsSelect is true.
		/// </summary>
		private InventorySlot preSelectItem;
		/// <summary>
		/// One entry per distinct jewel code, rebuilt by SetLuxuryList and sorted by descending
		/// code.
		/// </summary>
		private List<IInventoryItem> cachedItemList = new List<IInventoryItem>();
		/// <summary>
		/// Gold cost of fusing the selected jewel, taken from its advance spec in OnClickSlot.
		/// </summary>
		private int NeedCost = 0;
		private bool IsSelect = false;
		/// <summary>
		/// True only when cachedItem carries a jewel whose spec was found; the unbind button's
		/// condition follows it.
		/// </summary>
		private bool IsBind = false;

		private void OnDestroy()
		{
			cachedItem = null;
		}

		protected override void Awake() {
			CorgiWidgetType = UIWidgetType.EquipJewelFusionDialogS2;
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
		}


		#region JewelFusion

		/// <summary>
		/// Precondition: item must be an EquipItem, since its EquipType is read straight after the
		/// cast. Any earlier selection is reset so that opening the dialog for another item starts
		/// clean.
		/// </summary>
		public void SetJewelFusion(IInventoryItem item)
		{
			selectedItem = null;
			IsSelect = false;
			EquipItem equipItem = item as EquipItem;
			cachedItem = equipItem;
			cachedEquipType = equipItem.EquipType;

			// 원본 슬롯 셋팅
			srcItem.SetItem(equipItem);
			srcNameLabel.text = equipItem.GetTooltipTitle();
			srcSetNameLabel.text = equipItem.GetTooltipSetItemName();
			srcJewelDotIcon.gameObject.SetActive(false);
			IsBind = false;
			// Stays 0 when the item has no jewel or its spec is missing, so the unbind button then
			// shows and requires 0 gems while IsBind stays false.
			int resetGem = 0;

			if (equipItem.LuxuryCode > 0)
			{
				luxuryItem = new LuxuryItem();
				luxuryItem.Load(equipItem.LuxuryCode);
				SpecLuxuryInfo luxuryInfo = CorgiLogicHelper.GetLuxuryInfo(equipItem.LuxuryCode);

				if (luxuryInfo != null)
				{
					srcJewelDotIcon.gameObject.SetActive(true);
					Singleton<UIAtlasManager>.Instance.SetIconSprite(srcJewelDotIcon, luxuryInfo.dotIcon);
					srcJewelEffectLabel.text = luxuryItem.GetTooltipDesc(cachedEquipType);
					IsBind = true;
					SpecLuxuryAdvanceInfo lvInfo = CorgiLogicHelper.GetLuxuryAdvanceInfo(luxuryInfo.luxuryType, luxuryInfo.luxuryGrade);
					// The unbind gem cost depends on the bound jewel's type and grade.
					resetGem = lvInfo.luxuryClearBindGem;
				}
			}
			else
				srcJewelEffectLabel.text = GameDataString.GetString("Empty");

			// 버튼 셋팅
			if (FusionButton != null)
			{
				FusionButton.FormerText = GameDataString.GetString("LuxuryFusionButton");
				// The gold cost text is filled in only once a material jewel is selected in
				// OnClickSlot.
				FusionButton.LatterText = string.Empty;
			}

			if (UnBindButton != null)
			{
				UnBindButton.FormerText = GameDataString.GetString("LuxuryResetButton");
				UnBindButton.LatterText = resetGem.ToString();
				UnBindButton.ResourceButtonLabel.ResourceType = ResourceType.Gem;
				UnBindButton.RequiredResource = resetGem;
			}

			// 합성 보석 셋팅
			materialJewelDescLabel.text = string.Empty;
			materialJewelNameLabel.text = string.Empty;
			materialJewel.Clear();

			// 리스트 출력
			SetLuxuryList();

			#region Set Button
			SetFusionButtonEnable();
			SetUnBindButtonEnabel();
			#endregion
		}
		/// <summary>
		/// Repeats the tail of SetJewelFusion, but keeps the cached equipment, its jewel and the
		/// unbind cost.
		/// </summary>
		public void ResetJewelList()
		{
			selectedItem = null;
			IsSelect = false;

			// 합성 보석 셋팅
			materialJewelDescLabel.text = string.Empty;
			materialJewelNameLabel.text = string.Empty;
			materialJewel.Clear();

			// 리스트 출력
			SetLuxuryList();

			#region Set Button
			SetFusionButtonEnable();
			SetUnBindButtonEnabel();
			#endregion
		}
		/// <summary>
		/// Returns true when no entry with this code is in cachedItemList yet, so SetLuxuryList
		/// adds each jewel code once.
		/// </summary>
		private bool CheckSameitem(long code)
		{
			for(int i=0; i<cachedItemList.Count; i++)
			{
				if(cachedItemList[i].Code == code)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Comparison for List.Sort that gives descending Code order; codes 3, 7, 5 become 7, 5, 3.
		/// </summary>
		private int CompareCode(IInventoryItem a, IInventoryItem b)
		{
			if(a.Code > b.Code)
				return -1;
			else if(a.Code < b.Code)
				return 1;
			else
				return 0;
	
		}
		/// <summary>
		/// Destroys the old slots before building new ones, so repeated calls never pile up
		/// duplicate slots under GridRoot.
		/// </summary>
		private void SetLuxuryList()
		{
			ResetRoot();
			cachedItemList.Clear();
			foreach(IInventoryItem item in Singleton<Player>.Instance.InventoryItemList)
			{
				if(item == null)
					continue;
				// Locked items and non-jewel items are never offered as fusion material.
				if(item.IsLocked == true)
					continue;
				if(item.ItemType != InventoryItemType.Luxury)
					continue;	// 보석이 아닌거는 스킵
	
				SpecLuxuryInfo luxurySpecInfo = CorgiLogicHelper.GetLuxuryInfo(item.Code);
				if (luxurySpecInfo != null)
				{
					LuxuryItem luxItem = new LuxuryItem();
					luxItem.InitObject(item.Code);
					// The stack shown is the total inventory count for this code, so several
					// inventory entries of one jewel collapse into a single slot that shows their
					// combined count.
					luxItem.CurStack = Singleton<Player>.Instance.Inventory.GetInventoryItemCount(InventoryItemType.Luxury, item.Code);
					if(CheckSameitem(item.Code))
						cachedItemList.Add(luxItem);
				}
			}
			cachedItemList.Sort(CompareCode);
			// 인벤토리 보석 리스트 출력
			for(int i = 0; i < cachedItemList.Count; i++)
			{
				// Each slot reports clicks to this dialog through SetOwner, which is how
				// OnClickSlot receives them.
				InventorySlot slot = (NGUITools.AddChild(GridRoot, itemPrefab)).GetComponent<InventorySlot>();
				slot.gameObject.SetActive(true);
				slot.SetOwner(gameObject);
				slot.ShowItemName = true;
				slot.SetItem(cachedItemList[i]);
			}
			// The scroll position is reset and the grid re-laid out only after the new children
			// exist; GridRoot's parent must carry a UIScrollView.
			GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			GridRoot.GetComponent<UIGrid>().Reposition();

		}

		/// <summary>
		/// Clicking the selected slot deselects it; clicking another slot moves the single
		/// selection there and clears the previous slot's highlight through preSelectItem.
		/// </summary>
		public void OnClickSlot(GameObject sender)
		{
			if (sender.GetComponent<InventorySlot>() != null)
			{
				InventorySlot slot = sender.GetComponent<InventorySlot>();
				if (slot.InventoryItem == null)
					return;

				if (slot.IsSelected == true)
				{
					slot.IsSelected = false;
					selectedItem = null;
					IsSelect = false;
					materialJewelDescLabel.text = string.Empty;
					materialJewelNameLabel.text = string.Empty;
				}
				else
				{
					if(IsSelect == true)
						preSelectItem.IsSelected = false;
					slot.IsSelected = true;
					selectedItem = slot.InventoryItem;
					preSelectItem = slot;
					IsSelect = true;
					SpecLuxuryInfo luxuryInfo = CorgiLogicHelper.GetLuxuryInfo(selectedItem.Code);
					if (luxuryInfo != null)
					{
						SpecLuxuryAdvanceInfo lvInfo = CorgiLogicHelper.GetLuxuryAdvanceInfo(luxuryInfo.luxuryType, luxuryInfo.luxuryGrade);
						// If the jewel has no spec, NeedCost keeps the value from the previous
						// selection, or 0 at first.
						NeedCost = lvInfo.luxuryFusionGold;
					}
					FusionButton.ResourceButtonLabel.ResourceType = ResourceType.Gold;
					FusionButton.RequiredResource = NeedCost;
					FusionButton.LatterText = NeedCost.ToString();
				}
			}
			// Runs after either branch, so the material slot and both buttons reflect
			// selectedItem.
			SetLuxuryItem();

			SetFusionButtonEnable();
			SetUnBindButtonEnabel();

		}

		private void SetUnBindButtonEnabel()
		{
			UnBindButton.ExternalCondition = IsBind;
		}
		private void SetFusionButtonEnable()
		{
			FusionButton.ExternalCondition = (selectedItem != null);
		}
		private void SetLuxuryItem()
		{
			if (selectedItem == null)
				materialJewel.Clear();
			else
			{
				materialJewel.SetItem(selectedItem);
				materialJewel.Stack = 0;
				// selectedItem comes from a list slot, which holds a LuxuryItem built in
				// SetLuxuryList, so this cast matches.
				LuxuryItem luxItem = selectedItem as LuxuryItem;
				materialJewelNameLabel.text = luxItem.GetTooltipTitle();
				materialJewelDescLabel.text = luxItem.GetTooltipDesc(cachedEquipType);
			}
		}

		/// <summary>
		/// The index never advances: each pass destroys the first child, and the loop ends once
		/// GridRoot has no children left.
		/// </summary>
		private void ResetRoot()
		{
			Transform child = null;
			for (int i = 0; i < GridRoot.transform.childCount;)
			{
				child = GridRoot.transform.GetChild(0);
				if (child == null)
					continue;

				if (child.gameObject == null)
					continue;

				NGUITools.Destroy(child.gameObject);

				child = null;
			}
		}

		public void OnClickFusionButton()
		{
			if (cachedItem == null) return;

			if (selectedItem == null) return;

			// The request names the equipment and the chosen jewel code; the dialog reacts only in
			// LuxuryEquipCallBack.
			Singleton<CorgiClient>.Instance.Request(new LuxuryEquip(cachedItem, selectedItem.Code, LuxuryEquipCallBack));


		}

		private void LuxuryEquipCallBack(CorgiRequest req)
		{
			// On failure nothing changes, and the dialog stays open with its selection.
			if (!req.IsOk)
				return;
			// The coroutine is started by name, so renaming ShowEffectFusion breaks this call
			// without a compile error.
			StartCoroutine("ShowEffectFusion", req);
		}
		/// <summary>
		/// Covers the screen, plays the effect (when its resource is found) for 3 seconds, marks
		/// inventory, character and resources for refresh, shows the resulting item, then closes
		/// the dialog.
		/// </summary>
		private IEnumerator ShowEffectFusion(CorgiRequest req)
		{
			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);

			MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup");

			IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
			GameObject effectGO = null;
			if (resStack != null)
			{
				// Waits one frame at a time until the resource has loaded.
				while (!resStack.IsDone)
				{
					yield return 0;
				}

				effectGO = resStack.Alloc();
				CorgiArtTools.SetLayer(effectGO, CorgiLayer.UILayer, true);

				effectGO.transform.position = srcItem.transform.position;
				effectGO.transform.localScale = Vector3.one * 0.4f;

				// The 3 second wait happens only when the effect resource exists; otherwise the
				// result shows at once.
				yield return new WaitForSeconds(3);
			}

			if (effectGO != null)
				effectGO.SetActive(false);

			if (resStack != null)
				resStack.Release(effectGO);

			SoundHelper.PlayUISound("sound_ui_skill_gradeup_result");

			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

			// req is the LuxuryEquip sent from OnClickFusionButton, and its resultEquip is read
			// here.
			LuxuryEquip luxuryEquip = req as LuxuryEquip;
			EquipItem resultItem = luxuryEquip.resultEquip;
			if (resultItem != null)
			{
				ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
				tooltip.Clear();
				tooltip.SetTooltip(resultItem);
				tooltip.Open();
			}

			// The cover comes off only after the result tooltip is opened.
			Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);

			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();

			Close();
		}

		/// <summary>
		/// Opens the popup before filling it; the popup then sends the unbind request and reopens
		/// this dialog with the result.
		/// </summary>
		public void OnClickUnBindButton()
		{
			if (cachedItem == null)
				return;
			UnBindPopup.Open();
			UnBindPopup.ShowPopup(cachedItem, luxuryItem);
		}

		/// <summary>
		/// Opens the combine dialog without a preselected item and leaves this dialog open.
		/// </summary>
		public void OnClickJewelCombineButton()
		{
			JewelCombineDialogS2 dlg = Singleton<GamePhaseManager>.Instance.GetJewelCombineDialogS2();
			if (dlg == null)
				return;

			dlg.Active = true;
			dlg.Open();
			dlg.SetJewelCombine(null);
		}

		#endregion
	}
}
