/*
 * Binds or unbinds a soul stone on one equip item. SetSoulStoneFusion caches that item, shows the
 * stone bound through its LuxuryCode, and rebuilds a grid of inventory soul stones to pick from.
 * OnClickSlot tracks the picked slot, puts that stone's fusion gold cost on FusionButton and
 * previews its skills, while SetFusionButtonEnable ties the button to whether a stone is picked.
 * OnClickFusionButton sends SoulStone_Equip with the cached item and picked stone ids; on success
 * ShowEffectFusion plays an effect, flags views for refresh, shows the result tooltip and closes
 * the dialog. OnClickUnEquipButton sends SoulStone_UnEquip, and its callback rebuilds the dialog
 * from the returned item, so SetSoulStoneFusion must run before any click handler.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    /// <summary>
    /// Binds an inventory soul stone into an equip item, or unbinds the stone already bound, and
    /// previews the selected stone's skills.
    /// </summary>
    public class SoulStoneFusionDialog : DialogBase
    {
        public InventorySlot srcItem;
        public UILabel srcNameLabel;
        public UILabel srcDesc;

        public UILabel soulStoneName;

        public InventorySlot curSoulStone;
        public UILabel curSoulStoneName;
        public UILabel soulStoneSkills;

        public GameObject itemPrefab;
        public GameObject GridRoot;

        public ResourceButton FusionButton;

        public UIButton UnBindButton;
        public UIScrollView scrollVIew;

        /// <summary>
        /// The equip item being edited. SetSoulStoneFusion sets it and OnDestroy clears it; the
        /// fusion and unbind handlers do nothing while it is null.
        /// </summary>
        private EquipItem cachedItem;
        /// <summary>
        /// The stone picked in the grid. Null means nothing is picked and keeps the fusion button
        /// disabled.
        /// </summary>
        private IInventoryItem selectedItem;
        /// <summary>
        /// The slot picked last, kept so its highlight can be cleared when another slot is picked.
        /// It is read only while IsSelect is true.
        /// </summary>
        private InventorySlot preSelectItem;

        /// <summary>
        /// Soul stones that passed the filter in SetSoulStoneList. One slot is created per entry,
        /// in list order.
        /// </summary>
        private List<IInventoryItem> cachedItemList = new List<IInventoryItem>();

        /// <summary>
        /// Fusion gold of the last picked stone that had spec info. It is shown on FusionButton as
        /// the label and as RequiredResource.
        /// </summary>
        private int NeedCost;
        private bool IsSelect;
        /// <summary>
        /// True when the equip item has a positive LuxuryCode. It sets whether UnBindButton is
        /// enabled.
        /// </summary>
        private bool IsBind;

        public SoulStoneFusionDialog()
        {
        }

        void OnDestroy()
        {
            cachedItem = null;
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SoulStoneFusionDialog;
            base.Awake();
        }

        /// <summary>
        /// The selection is reset first, so a stone picked for an earlier item can never be sent
        /// with the new one.
        /// </summary>
        public void SetSoulStoneFusion(IInventoryItem item)
        {
            selectedItem = null;
            IsSelect = false;

            EquipItem equipItem = item as EquipItem;
            cachedItem = equipItem;

            srcItem.SetItem(equipItem);
            srcNameLabel.text = equipItem.GetTooltipTitle();
            srcDesc.text = equipItem.GetTooltipDesc();

            IsBind = false;
            // A LuxuryCode of zero or less means no stone is bound. A positive code builds a
            // temporary SoulStoneItem only to read its title.
            if (equipItem.LuxuryCode <= 0)
            {
                soulStoneName.text = GameDataString.GetString("Empty");

            }
            else
            {
                SoulStoneItem soulStoneItem = new SoulStoneItem();
                soulStoneItem.Load(equipItem.LuxuryCode);

                soulStoneName.text = soulStoneItem.GetTooltipTitle();
                IsBind = true;
            }
            // Unbinding is offered only when a stone is already bound.
            UnBindButton.isEnabled = IsBind;

            if (FusionButton != null)
            {
                FusionButton.FormerText = GameDataString.GetString("LuxuryFusionButton");
                // The cost text stays empty until a stone is picked in OnClickSlot.
                FusionButton.LatterText = string.Empty;
            }

            // After the list is rebuilt selectedItem is null, so the fusion button ends up
            // disabled.
            Clear();
            SetSoulStoneList();
            SetFusionButtonEnable();
        }

        private void Clear()
        {
            // Only the preview panel is cleared. Slot highlights, selectedItem and IsSelect are
            // left to the caller.
            curSoulStone.Clear();
            curSoulStoneName.text = string.Empty;
            soulStoneSkills.text = string.Empty;
        }

        /// <summary>
        /// With no selection only the slot is cleared. The name and skills text are emptied by
        /// Clear, which the deselect path in OnClickSlot calls first.
        /// </summary>
        public void SelectSoulStone()
        {
            if (selectedItem == null)
            {
                curSoulStone.Clear();
            }
            else
            {
                curSoulStone.SetItem(selectedItem);
                // Stack is set to 0 after SetItem, so the preview slot shows the stone without the
                // inventory count.
                curSoulStone.Stack = 0;

                SoulStoneItem soulStoneItem = selectedItem as SoulStoneItem;

                curSoulStoneName.text = soulStoneItem.GetTooltipTitle();
                SetSoulStoneSkills(soulStoneItem);
            }
        }

        private void SetSoulStoneSkills(SoulStoneItem item)
        {
			soulStoneSkills.text = item.GetTooltipDesc();
            // The scroll view is reset after the text changes, so a new description starts at the
            // scroll view's start position.
            scrollVIew.ResetPosition();
        }

        // ------------------------------------------------------
        // View Click Handle
        // ------------------------------------------------------
        public void OnClickSlot(GameObject sender)
        {
            // A sender without an InventorySlot changes no selection, but the preview and button
            // are still refreshed below.
            if (sender.GetComponent<InventorySlot>() != null)
            {
                InventorySlot slot = sender.GetComponent<InventorySlot>();

                if (slot.InventoryItem == null)
                {
                    return;
                }

                // A slot whose disable cover is showing cannot be selected.
                if (slot.DisableCoverSprite.gameObject.activeSelf)
                {
                    return;
                }

                // Clicking the selected slot deselects it. Clicking another slot moves the
                // selection through preSelectItem, so at most one slot is selected at a time.
                if (slot.IsSelected)
                {
                    slot.IsSelected = false;

                    selectedItem = null;

                    IsSelect = false;
                    Clear();
                }
                else
                {
                    if (IsSelect)
                    {
                        preSelectItem.IsSelected = false;
                    }

                    slot.IsSelected = true;
                    selectedItem = slot.InventoryItem;
                    preSelectItem = slot;
                    IsSelect = true;

                    // The cost is looked up by the stone's code from the spec data, not read from
                    // the item.
                    SpecSoulStoneInfo info = CorgiLogicHelper.GetSoulStoneInfo(selectedItem.Code);

                    // Without spec info NeedCost keeps the value from the previous selection.
                    if (info != null)
                    {
                        NeedCost = info.soulStoneFusionGold;
                    }

                    FusionButton.ResourceButtonLabel.ResourceType = ResourceType.Gold;
                    FusionButton.RequiredResource = NeedCost;
                    FusionButton.LatterText = NeedCost.ToString();
                }
            }
            // Both branches end here, so the preview and the button always reflect the new
            // selection.
            SelectSoulStone();
            SetFusionButtonEnable();
        }

        private void SetFusionButtonEnable()
        {
            // This tracks selection only; gold is not compared here.
            FusionButton.ExternalCondition = !(selectedItem == null);
        }

        /// <summary>
        /// The grid and cachedItemList are rebuilt from scratch from the player's inventory on
        /// every call.
        /// </summary>
        private void SetSoulStoneList()
        {
            ResetRoot();

            cachedItemList.Clear();

            // Only non-null, unlocked soul stones that have spec info are listed.
            foreach (IInventoryItem item in Singleton<Player>.Instance.InventoryItemList)
            {
                if (item == null)
                {
                    continue;
                }

                if (item.IsLocked)
                {
                    continue;
                }

                if (item.ItemType != InventoryItemType.SoulStone)
                {
                    continue;
                }

                SpecSoulStoneInfo itemInfo = CorgiLogicHelper.GetSoulStoneInfo(item.Code);
                if (itemInfo != null)
                {
                    cachedItemList.Add(item);
                }
            }

            InventorySlot slot;
            for (int i = 0; i < cachedItemList.Count; ++i)
            {
                // Each slot is an activated copy of itemPrefab under GridRoot, with this dialog
                // set as its owner.
                slot = NGUITools.AddChild(GridRoot, itemPrefab).GetComponent<InventorySlot>();
                slot.gameObject.SetActive(true);
                
                slot.SetOwner(gameObject);
                slot.ShowItemName = true;
                slot.SetItem(cachedItemList[i]);
            }

            // GridRoot's parent must carry the UIScrollView.
            GridRoot.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            // The grid is repositioned once, after all slots are added, so it lays out the new
            // slots together.
            GridRoot.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// Every child of GridRoot is destroyed, walking from the last index down, so no slot from
        /// an earlier list is left in the grid.
        /// </summary>
        private void ResetRoot()
        {
            Transform child = null;

            for (int i = GridRoot.transform.childCount - 1; i >= 0; --i)
            {
                child = GridRoot.transform.GetChild(i);
                if (child == null)
                {
                    continue;
                }

                if (child.gameObject == null)
                {
                    continue;
                }

                NGUITools.Destroy(child.gameObject);
                child = null;
            }
        }

        /// <summary>
        /// No gold check is made here. The request carries only the equip item id and the stone id.
        /// </summary>
        public void OnClickFusionButton()
        {
            if (cachedItem == null)
            {
                return;
            }

            if (selectedItem == null)
            {
                return;
            }

            Singleton<CorgiClient>.Instance.Request(new SoulStone_Equip(cachedItem.Id, selectedItem.Id, SoulStoneEquipCallBack));
        }


        void SoulStoneEquipCallBack(CorgiRequest req)
        {
            // A failed request ends silently and the dialog stays open.
            if (req.IsOk == false)
            {
                return;
            }

            // This is the string form of StartCoroutine, so the method name must keep matching
            // ShowEffectFusion.
            StartCoroutine("ShowEffectFusion", req);
        }

        /// <summary>
        /// The effect cover is raised for the whole sequence and lowered near the end, after the
        /// tooltip opens.
        /// </summary>
        IEnumerator ShowEffectFusion(CorgiRequest req)
        {
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);

            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup");

            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            GameObject effectGO = null;
            if (resStack != null)
            {
                while (!resStack.IsDone)
                {
                    // Yielding 0 waits one frame, the same as yielding null.
                    yield return 0;
                }

                effectGO = resStack.Alloc();

                // The effect is moved to the effect layer, placed over the source item slot and
                // scaled to 0.4.
                CorgiArtTools.SetLayer(effectGO, CorgiLayer.EffectLayer, true);
                effectGO.transform.position = srcItem.transform.position;
                effectGO.transform.localScale = Vector3.one * 0.4f;

                // The fixed 3 s wait sets the effect's play time, whatever the effect's own
                // length.
                yield return new WaitForSeconds(3.0f);
            }

            if (effectGO != null)
            {
                effectGO.SetActive(false);
            }
            // The effect is released back to the resource stack it came from, after being hidden.
            if (resStack != null)
            {
                resStack.Release(effectGO);
            }

            SoundHelper.PlayUISound("sound_ui_skill_gradeup_result");

            // These flags make the inventory, character info and resource views refresh after the
            // bind.
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

            // The cast result is used without a null check, so req must be the SoulStone_Equip
            // built in OnClickFusionButton.
            SoulStone_Equip soulStoneEquip = req as SoulStone_Equip;

            EquipItem resultItem = soulStoneEquip.resultEquip;

            if (resultItem != null)
            {
                ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();

                tooltip.Clear();
                tooltip.SetTooltip(resultItem);
                tooltip.Open();
            }

            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);
            // Achievement and feat checks run only after the cover is lowered.
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();

            // The dialog closes after the result tooltip opens.
            Close();
        }

        /// <summary>
        /// Unbinding removes the stone from the cached equip item. Unlike fusion, it needs no stone
        /// to be picked.
        /// </summary>
        public void OnClickUnEquipButton()
        {
            if (cachedItem == null)
            {
                return;
            }

            // With nothing bound a simple message is shown and no request is sent.
            if (cachedItem.LuxuryCode <= 0)
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (dialog != null)
                {
                    // This message is a literal, not looked up through GameDataString like the
                    // dialog's other text.
                    string text = "No Equiped";
                    dialog.ShowDialog(text, DialogType.OKOnly, null, true, 0.0f);
                }

                return;
            }

            Singleton<CorgiClient>.Instance.Request(new SoulStone_UnEquip(cachedItem.Id, SoulStoneUnEquipCallBack));
        }
        /// <summary>
        /// On failure the dialog keeps its current state and shows nothing.
        /// </summary>
        void SoulStoneUnEquipCallBack(CorgiRequest req)
        {
            if (req.IsOk == false)
            {
                return;
            }

            SoulStone_UnEquip unEquip = req as SoulStone_UnEquip;

            // The returned equip item replaces cachedItem through SetSoulStoneFusion. With its
            // LuxuryCode no longer positive, the bound stone shows as Empty and the unbind button
            // is disabled.
            EquipItem resultItem = unEquip.resultEquip;

            // Rebuilding from the returned item resets the selection, the list and the unbind
            // button.
            SetSoulStoneFusion(resultItem);
        }
    }
}
