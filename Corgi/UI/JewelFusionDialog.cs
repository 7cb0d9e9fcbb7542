/*
 * Runs the dialog that fuses a jewel into one equipment item. SetJewelFusion must be called first
 * with an EquipItem: it shows that item and its current jewel effect, and lists the unlocked
 * jewels whose spec targets the same equip type. Clicking a jewel slot selects it, fills the
 * material panel and sets the button's gold cost from the jewel spec. The button is enabled only
 * while a jewel is selected. A successful EquipJewelFusion request plays an effect, marks
 * inventory, character info and resources as out of date, shows a tooltip for the resulting
 * equipment and closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
	public class JewelFusionDialog : DialogBase
	{
		public InventorySlot srcItem;
		public UILabel srcNameLabel;
		public UILabel srcSetNameLabel;
		public UILabel srcDescLabel;
		public UILabel srcJewelEffectLabel;
		public InventorySlot materialJewel;
		public UILabel materialJewelDescLabel;
		public GameObject itemPrefab;
		public GameObject GridRoot;
		public ResourceButton FusionButton;

		/// <summary>
		/// The equipment passed to SetJewelFusion; the fusion request is sent for this item, and
		/// OnDestroy clears it.
		/// </summary>
		private EquipItem cachedItem;
		private EquipType cachedEquipType;
		private IInventoryItem selectedItem;
		private List<IInventoryItem> cachedItemList = new List<IInventoryItem>();
		private InventorySlot preSelectItem;
		private int NeedCost = 0;
		private bool IsSelect = false;

		void OnDestroy()
		{
			cachedItem = null;
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.EquipJewelFusionDialog;
			base.Awake();
		}
		
		protected override void Start()
		{
			base.Start();
		}

		public void SetJewelFusion(IInventoryItem item)
		{
			selectedItem = null;
			IsSelect = false;
			// The argument is cast to EquipItem and used without a null check, so the caller must
			// pass equipment.
			EquipItem equipItem = item as EquipItem;
			cachedItem = equipItem;
			cachedEquipType = equipItem.EquipType;
			srcItem.SetItem(equipItem);
			srcNameLabel.text = equipItem.GetTooltipTitle();
			srcSetNameLabel.text = equipItem.GetTooltipSetItemName();
			srcDescLabel.text = equipItem.GetTooltipDesc();
			// Shows the "Empty" text when no jewel is fitted, and the skill description when the
			// fitted jewel carries a skill.
			if(equipItem.JewelCode <= 0)
			{
				srcJewelEffectLabel.text = GameDataString.GetString("Empty");
			}
			else if(equipItem.JewelSkillCode > 0)
			{
				SpecSkillInfo info = CorgiLogicHelper.GetSpecSkillInfo(equipItem.JewelSkillCode);
				srcJewelEffectLabel.text = info.desc;
			}
			if(FusionButton != null)
			{
				FusionButton.FormerText = GameDataString.GetString("Fusion");
				FusionButton.LatterText = string.Empty;
			}
			materialJewelDescLabel.text = string.Empty;
			materialJewel.Clear();
			SetJewelList();
			SetFusionButtonEnable();
		}

		bool CheckSameitem(long code)
		{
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

		void SetJewelList()
		{
			ResetRoot();

			cachedItemList.Clear();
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
				if(item.ItemType != InventoryItemType.Jewel)
				{
					continue;
				}
				SpecJewelInfo specInfo = CorgiLogicHelper.GetSpecJewelInfo(item.Code);
				// Only jewels whose spec equip type matches the displayed equipment are listed;
				// the entry's stack is the inventory's total count for that code.
				if(specInfo.equipType == cachedEquipType)
				{
					JewelItem cacheditem = new JewelItem();
					cacheditem.InitObject(item.Code);
					cacheditem.CurStack = Player.Instance.Inventory.GetInventoryItemCount(InventoryItemType.Jewel, item.Code);
					if(CheckSameitem(item.Code))
					{
						cachedItemList.Add(cacheditem);
					}
				}
			}

			// Sorts the list by descending code before any slots are created, so slot order
			// follows the sorted list.
			cachedItemList.Sort(CompareCode);

			for(int i = 0; i < cachedItemList.Count; i++)
			{
				InventorySlot slot = NGUITools.AddChild(GridRoot, itemPrefab).GetComponent<InventorySlot>();
				slot.SetOwner(gameObject);
				slot.ShowItemName = true;
				slot.SetItem(cachedItemList[i]);
			}
			GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			GridRoot.GetComponent<UIGrid>().Reposition();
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
				// Deselecting clears the selection and the description, but leaves the button's
				// last cost text in place; the button is disabled below because nothing is
				// selected.
				if(slot.IsSelected)
				{
					slot.IsSelected = false;
					selectedItem = null;
					IsSelect = false;
					materialJewelDescLabel.text = string.Empty;
				}
				else
				{
					if(IsSelect)
					{
						preSelectItem.IsSelected = false;
					}

					slot.IsSelected = true;
					selectedItem = slot.InventoryItem;
					preSelectItem = slot;
					IsSelect = true;
					SpecJewelInfo info = CorgiLogicHelper.GetSpecJewelInfo(selectedItem.Code);
					// The gold cost comes from the selected jewel's jewelFusionCost and is stored
					// on the button as its required resource.
					NeedCost = info.jewelFusionCost;
					FusionButton.RequiredResource = NeedCost;
					FusionButton.LatterText = NeedCost.ToString();
				}
			}
			// Runs after both branches, so the material panel and the button state always match
			// the current selection.
			SetJewelItem();
			SetFusionButtonEnable();
		}

		void SetFusionButtonEnable()
		{
			// Enabled whenever a jewel is selected; the gold requirement is handed to the button
			// separately through RequiredResource.
			FusionButton.ExternalCondition = !(selectedItem == null);
		}

		void SetJewelItem()
		{
			if(selectedItem == null)
			{
				materialJewel.Clear();
			}
			else
			{
				materialJewel.SetItem(selectedItem);
				// The cast is valid for list items because SetJewelList builds every entry as a
				// JewelItem.
				JewelItem jewelItem = selectedItem as JewelItem;
				materialJewelDescLabel.text = jewelItem.GetTooltipDesc();
			}
		}

		void ResetRoot()
		{
			Transform child = null;
			// As in the list rebuild elsewhere, this loop always removes child 0 and ends only
			// when GridRoot has no children left.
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

		public void OnClickFusionButton()
		{
			if(cachedItem == null)
			{
				return;
			}
			if(selectedItem == null)
			{
				return;
			}
			// Sends the equipment together with the chosen jewel's code; the request object is
			// handed to the callback, where its result is read.
			EquipJewelFusion reqeust = new EquipJewelFusion(cachedItem, selectedItem.Code, new CorgiRequestCallback(FusionCallBack));
			CorgiClient.Instance.Request(reqeust);
		}

		void FusionCallBack(CorgiRequest req)
		{
			if(!req.IsOk)
			{
				return;
			}
			// Started by its name string, so renaming ShowEffectFusion breaks this call silently.
			StartCoroutine("ShowEffectFusion", req);
		}

		IEnumerator ShowEffectFusion(CorgiRequest req)
		{
			GamePhaseManager.Instance.GetGNB().ShowEffectCover(true);
			MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup", false, 0f);
			var res = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
			GameObject effectGO = null;
			// If the effect resource cannot be loaded, the animation and the 3-second wait are
			// skipped, but the invalidation, the tooltip and the closing still run.
			if (res != null)
			{
				while (!res.IsDone)
					yield return 0;
				
				effectGO = res.Alloc();
				CorgiArtTools.SetLayer(effectGO,CorgiLayer.EffectLayer,true);
				effectGO.transform.position = srcItem.transform.position;
				effectGO.transform.localScale = Vector3.one * 0.4f;
				
				yield return new WaitForSeconds(3f);
			}
			
			if(effectGO != null)
			{
				effectGO.SetActive(false);
			}
			if (res!=null)
				res.Release(effectGO);
			SoundHelper.PlayUISound("sound_ui_skill_gradeup_result");
			
			// Raises flags on the phase manager marking inventory, character info and resources as
			// out of date after the fusion.
			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateResource = true;
			
			EquipJewelFusion fusion = req as EquipJewelFusion;
			// The fused equipment is read back from the completed request; the tooltip opens only
			// when the request holds a result.
			EquipItem resultItem = fusion.resultEquip;
			if(resultItem != null)
			{
				ItemTooltipDialog itemTooltipDialog = GamePhaseManager.Instance.GetItemTooltip();
				itemTooltipDialog.Clear();
				itemTooltipDialog.SetTooltip(resultItem);
				itemTooltipDialog.Open();
			}

			GamePhaseManager.Instance.GetGNB().ShowEffectCover(false);
			GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
			GamePhaseManager.Instance.CheckAndShowAccomplishFeats();

			// The dialog closes after the tooltip opens, so the player sees the result instead of
			// this dialog.
			Close();
		}
	}
}
