/*
 * Shows a character's equipment slots beside an inventory panel filtered to that character and the
 * selected equipment type. Start subscribes to CharacterSceneManager events, so character changes,
 * inventory updates and character scroll selections refresh the dialog. SetCharacterInfo caches
 * the character, fills equipSlotList in EquipType order and selects the slot for
 * selectedEquipType. Open flags the character model set and fills the panel over two frames, and
 * Close clears the flag. Clicking an equipped slot either switches selectedEquipType and refilters
 * the inventory or, if that type was already selected, opens a short tooltip.
 */
using Corgi.GameLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class EquipDialog : DialogBase
    {
        public InventoryPanel inventoryPanel;
        public UIGrid grid;
        public UICenterOnChildS2 centerOnChild;

        /// <summary>
        /// Set only by SetCharacterInfo(CharacterItem); the inventory filters and the tooltips read
        /// it.
        /// </summary>
        CharacterItem cachedCharacterItem;

        /// <summary>
        /// Used as an index into equipSlotList, so the list order must match the numeric values of
        /// EquipType.
        /// </summary>
        public EquipType selectedEquipType = EquipType.Weapon;

        /// <summary>
        /// Slot i shows the character's item for (EquipType)i.
        /// </summary>
        public List<InventorySlot> equipSlotList = new List<InventorySlot>();

        void OnDestroy()
        {
            cachedCharacterItem = null;
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.EquipDialog;
            // Set before base.Awake so that it is already in place when the base setup runs.
            _useOpenCloseAnimation = false;

            base.Awake();

            if (inventoryPanel != null)
            {
                inventoryPanel.Init();
                inventoryPanel.SetOwner(this.gameObject);
            }
        }

        protected override void Start()
        {
            base.Start();

            // The handlers stay attached to the manager's events after this point.
            CharacterSceneManager manager = GamePhaseManager.Instance.GetSceneManager<CharacterSceneManager>();

            if (manager != null)
            {
                manager.onUpdateCharacterInfo += SetCharacterInfo;
                manager.onUpdateInventory += UpdateInventory;
                manager.onSelectCharacterScroll += OnSelectCharacterSlot;
            }
        }

        public override void Open()
        {
            base.Open();

            CharacterModelSet modelSet = GamePhaseManager.Instance.GetCharacterModelSet();

            if (modelSet != null)
            {
                modelSet.IsCharacterEquipDialogOpen = true;
            }

            // Started by name, so StopCoroutine("StartingInventory") can halt it;
            // cachedCharacterItem must already be set or the second step fails.
            StartCoroutine("StartingInventory");
        }

        IEnumerator StartingInventory()
        {
            // The panel is hidden and one frame passes before it is sorted, filtered and filled;
            // on open the sort is by grade, while UpdateInventory sorts by equip type.
            inventoryPanel.Hide(true);

            yield return 0;

            inventoryPanel.selectUserSortType = ItemSortType.EquipGradeHigh;
            inventoryPanel.SetFilterEnableCharacterOnly(cachedCharacterItem.CharType, selectedEquipType);
            inventoryPanel.SetInventory(InventorySortType.Self, cachedCharacterItem);
            yield return 0;
        }

        public override void Close()
        {
            base.Close();

            CharacterModelSet modelSet = GamePhaseManager.Instance.GetCharacterModelSet();

            if (modelSet != null)
            {
                modelSet.IsCharacterEquipDialogOpen = false;
            }
        }

        public void SelectSlot()
        {
            // equipSlotList needs at least (int)selectedEquipType + 1 entries.
            InventorySlot slot = equipSlotList[(int)selectedEquipType];

            if (slot == null)
            {
                return;
            }

            // Every other slot is deselected, so only the slot for the current type stays
            // highlighted and centered.
            foreach(InventorySlot s in equipSlotList)
            {
                if(s == slot)
                {
                    continue;
                }

                s.IsSelected = false;
            }

            slot.IsSelected = true;
            centerOnChild.CenterOn(slot.transform);
        }       

        /// <summary>
        /// Before any character is cached, only the sort type changes and the panel keeps its
        /// contents.
        /// </summary>
        public void UpdateInventory()
        {
            inventoryPanel.selectUserSortType = ItemSortType.EquipType;

            if (cachedCharacterItem != null)
            {
                inventoryPanel.SetFilterEnableCharacterOnly(cachedCharacterItem.CharType, selectedEquipType);
                // The panel's cached item is cleared before it is refilled for the current
                // character and type.
                inventoryPanel.CacheInventoryItem(null);
                inventoryPanel.SetInventory(InventorySortType.Self, cachedCharacterItem);
            }
        }

        public void OnUpdateCompleteInventoryPanel()
        {
            Debug.LogWarning("OnUpdateCompleteInventoryPanel");
            // The guide event carries this widget's type name as its single argument.
            GuideManager.Instance.DispatchGuideEvent(GuideEventType.EventTutoStartFinish, new string[]{ _uiWidgetType.ToString()});
        }

        public void ShowEquipFx(IInventoryItem equipItem)
        {
            if (equipItem == null)
            {
                return;
            }

            foreach (InventorySlot slot in equipSlotList)
            {
                if (slot == null || slot.InventoryItem == null)
                {
                    continue;
                }

                // Matched by item code; only the first matching slot plays the effect, scaling
                // from 1.3 to 1 after 0.1 s over 0.5 s, and the tween component is removed after
                // 0.6 s so repeated calls do not pile up.
                if (slot.InventoryItem.Code == equipItem.Code)
                {
                    slot.ShowEquipEffect(CorgiLayer.EffectLayer);
                    TweenScale scaleTween = slot.gameObject.AddComponent<TweenScale>();

                    scaleTween.from = new Vector3(1.3f, 1.3f, 1.3f);
                    scaleTween.to = new Vector3(1, 1, 1);

                    scaleTween.delay = 0.1f;
                    scaleTween.duration = 0.5f;

                    scaleTween.enabled = true;

                    Destroy(scaleTween, scaleTween.delay + scaleTween.duration);
                    break;
                }
            }
        }

        public void SetCharacterInfo(int characterCode)
        {
            // Nothing happens while Player.Instance.Id is null; an unknown code leaves the dialog
            // unchanged.
            if (Player.Instance.Id == null)
            {
                return;
            }

            foreach (CharacterItem charItem in Player.Instance.CharList)
            {
                if (charItem != null && charItem.Code == characterCode)
                {
                    SetCharacterInfo(charItem);
                    break;
                }
            }
        }

        public void SetCharacterInfo(CharacterItem characterItem)
        {
            if (characterItem == null)
            {
                return;
            }

            cachedCharacterItem = characterItem;

            int count = 0;

            // count maps slot position to equip type, so the third slot gets (EquipType)2; the
            // click handler is assigned again on every call.
            foreach (InventorySlot slot in equipSlotList)
            {
                slot.Clear();
                slot.SetOwner(this.gameObject);
                slot.onClickSlot = OnSelectEquipedEquipSlot;
                slot.SetItem(characterItem.GetEquipItem((EquipType)count));
				slot.ShowSetBonusEffect(characterItem.GetEquipItem((EquipType)count), characterItem);
                count++;
            }

            SelectSlot();
        }

        /// <summary>
        /// Returns the item of the first selected slot, or null if no slot is selected or its item
        /// is not an EquipItem.
        /// </summary>
        public EquipItem GetSelectedEquipedItem()
        {
            foreach (InventorySlot slot in equipSlotList)
            {
                if (slot.IsSelected == true)
                {
                    return slot.InventoryItem as EquipItem;
                }
            }

            return null;
        }

        public CharacterItem GetSelectCharacterItem()
        {
            return cachedCharacterItem;
        }

        /// <summary>
        /// Empty slots are ignored, and the selection changes without centering or refiltering.
        /// </summary>
        void SelectEquipedEquipSlot(InventorySlot slot)
        {
            if (slot == null)
            {
                return;
            }

            if (slot.InventoryItem == null)
            {
                return;
            }

            foreach (InventorySlot s in equipSlotList)
            {
                s.IsSelected = false;
            }
            slot.IsSelected = true;
        }

        /// <summary>
        /// Returns false for Trinket, for any type whose value lies outside the Weapon to Armor
        /// range, or when there is no panel.
        /// </summary>
        public bool HaveSeason2Equip(bool shouldEquipable)
        {
            if (this.selectedEquipType == EquipType.Trinket)
            {
                return false;
            }

            if ((int)this.selectedEquipType < (int)EquipType.Weapon || (int)this.selectedEquipType > (int)EquipType.Armor)
            {
                return false;
            }

            if (inventoryPanel == null)
            {
                return false;
            }

            return inventoryPanel.FindSeason2Equip(this.selectedEquipType, shouldEquipable);
        }

        void OnSelectEquipedEquipSlot(InventorySlot slot)
        {
            if (slot == null)
            {
                return;
            }

            // index becomes the clicked slot's position; if selectedEquipType is 2, clicking slot
            // 2 opens its tooltip, while clicking slot 3 sets selectedEquipType to 3 and refilters
            // the inventory.
            int index = -1;

            for (int i=0; i < equipSlotList.Count; ++i)
            {
                InventorySlot s = equipSlotList[i];

                if (s == slot)
                {
                    index = i;
                    continue;
                }

                s.IsSelected = false;
            }

            slot.IsSelected = true;
            centerOnChild.CenterOn(slot.transform);

            if ((int)selectedEquipType == index)
            {
                // A second click on an empty slot of the current type does nothing more.
                if (slot.InventoryItem == null)
                {
                    return;
                }

                ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();

                if (tooltip != null)
                {
                    EquipItem equipItem = slot.InventoryItem as EquipItem;
                    tooltip.Open(equipItem, cachedCharacterItem);
                }

                return;
            }

            selectedEquipType = (EquipType)index;
            UpdateInventory();
        }

        /// <summary>
        /// Opens a tooltip for the slot's item only when a character is cached and the sender has
        /// an InventorySlot that holds an item.
        /// </summary>
        void OnClickSlot(GameObject sender)
        {
            if (sender == null)
            {
                return;
            }

            if (cachedCharacterItem == null)
            {
                return;
            }

            InventorySlot slot = sender.GetComponent<InventorySlot>();

            if (slot == null || slot.InventoryItem == null)
            {
                return;
            }

            ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();

            if (tooltip != null)
            {
                tooltip.Open(slot.InventoryItem as EquipItem, cachedCharacterItem);
            }
        }

        /// <summary>
        /// Ignored while the dialog is closed; otherwise it reloads from the scene manager's static
        /// SelectedCharacter and refills the inventory.
        /// </summary>
        void OnSelectCharacterSlot(GameObject sender)
        {
            if (IsOpen == false)
            {
                return;
            }

            SetCharacterInfo(CharacterSceneManager.SelectedCharacter);
            UpdateInventory();
        }
    }
}
