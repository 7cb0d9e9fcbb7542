/*
 * Keeps a pool of InventorySlot objects under one grid and refills it on demand. Init adopts
 * existing slots and tops the pool up to the inventory size. CacheInventoryItem takes a snapshot
 * of the player's item list. SetInventory filters that snapshot by category and class, sorts it
 * through InventorySortingManager, and hands it to FillSlots, which grows the pool when needed.
 * SetEquipEnhanceS2Inven and FindSeason2Equip read the live inventory instead and ignore the
 * snapshot and the filters. Category, filter, character and selection state persist on the panel
 * between fills, so they must be set before the fill that should use them.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// The item grid of the inventory and of the dialogs that pick items from it. It lists the
    /// player's items of one category, optionally only those a class can use, in the chosen sort
    /// order. Slots report clicks here (InventorySlot sends "OnClickSlot" and "OnPressingSlot" to
    /// the object owning an InventoryPanel): outside select mode a click goes on to the owner as
    /// "OnClickSlot"; in select mode it toggles the item in SelectedItemList (up to the limit) and
    /// the owner gets "OnSelectionSlot". After every fill the owner gets
    /// "OnUpdateCompleteInventoryPanel".
    /// </summary>
    public class InventoryPanel : MonoBehaviour
    {
        /// <summary>
        /// Invoked for each slot created by AddInventorySlot, including those Init adds, but not
        /// for slots Init adopts from the grid.
        /// </summary>
        public delegate void OnInitilizeSlotCallback(GameObject go);
        public OnInitilizeSlotCallback onInitilizeSlot;

        public InventorySlot slotPrefab;
        public UIGrid grid;
        public UIScrollView scrollView;

        /// <summary>
        /// Passed to the sorter together with the category, so it must be set before SetInventory
        /// to take effect.
        /// </summary>
        [HideInInspector]
        public ItemSortType selectUserSortType;

        /// <summary>
        /// Excluded from the enhancement material list, and its Code is the base for that list's
        /// experience sort.
        /// </summary>
        [HideInInspector]
        public EquipItem selectedEquipEnhanceItem;

        private GameObject _owner;
        private List<InventorySlot> _slotList = new List<InventorySlot>();

        private InventorySortType _inventorySortType = InventorySortType.All;
        /// <summary>
        /// The character from the last SetInventory call that passed one; FindSeason2Equip checks
        /// equipability against it.
        /// </summary>
        private CharacterItem _character;
        /// <summary>
        /// Null until the first cache; after that it is reused by every fill until
        /// CacheInventoryItem runs again.
        /// </summary>
        private List<IInventoryItem> _cachedItemList;

        /// <summary>
        /// Once set, the class filter stays on for every later fill of this panel.
        /// </summary>
        private bool _filterEnableCharacter;
        private CharacterType _filterCharType;
        private bool _filterEquipType;
        private EquipType _filterEquip;

        private InventorySelectModeType _selectMode = InventorySelectModeType.None;
        /// <summary>
        /// A limit of 0 blocks every new selection, though deselecting still works.
        /// </summary>
        private int _maxSelectCount;
        private List<IInventoryItem> _selectedItemList = new List<IInventoryItem>();

        public List<IInventoryItem> SelectedItemList { get { return _selectedItemList; } }

        /// <summary>
        /// Adopts the slots already under the grid, and makes enough for the inventory size.
        /// </summary>
        public void Init()
        {
            _slotList.Clear();

            if (grid != null)
            {
                _slotList.AddRange(grid.GetComponentsInChildren<InventorySlot>(true));
            }

            foreach (InventorySlot slot in _slotList)
            {
                slot.SetOwner(gameObject);
            }

            // A zero or negative count adds nothing, and no slots are ever removed. For example,
            // 40 adopted slots with a limit of 50 adds 10.
            AddInventorySlot(Player.Instance.InventoryMaxCount - _slotList.Count);
        }

        public void SetOwner(GameObject owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds empty slots at the end (after an inventory expansion).
        /// </summary>
        public void AddInventorySlot(int count)
        {
            if (slotPrefab == null || grid == null)
                return;

            for (int i = 0; i < count; ++i)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, slotPrefab.gameObject);
                InventorySlot slot = go.GetComponent<InventorySlot>();
                if (slot == null)
                    continue;

                slot.SetOwner(gameObject);
                slot.Clear();
                _slotList.Add(slot);

                if (onInitilizeSlot != null)
                    onInitilizeSlot(go);
            }

            // Layout is deferred to the grid's next update rather than done per added slot.
            grid.repositionNow = true;
        }

        public void Hide(bool isHide)
        {
            if (grid != null)
                grid.gameObject.SetActive(!isHide);
        }

        /// <summary>
        /// Only items the class can use (and, when given, only that kind of equipment).
        /// </summary>
        public void SetFilterEnableCharacterOnly(CharacterType charType)
        {
            _filterEnableCharacter = true;
            _filterCharType = charType;
            // Clears any earlier equip-type restriction, so the one-argument overload widens the
            // filter back to all equipment kinds.
            _filterEquipType = false;
        }

        public void SetFilterEnableCharacterOnly(CharacterType charType, EquipType equipType)
        {
            // Must run first because it resets _filterEquipType, which is then set again below.
            SetFilterEnableCharacterOnly(charType);
            _filterEquipType = true;
            _filterEquip = equipType;
        }

        /// <summary>
        /// Reads the player's items again at the next fill; with a character, the skill scrolls
        /// are marked against what that character has learned.
        /// </summary>
        public void CacheInventoryItem(CharacterItem character)
        {
            // Copies the list, so items later added to or removed from the inventory do not change
            // this snapshot until the next cache.
            _cachedItemList = new List<IInventoryItem>(Player.Instance.InventoryItemList);

            // Without a character, skill scrolls keep whatever learn status they had before.
            if (character == null)
                return;

            foreach (IInventoryItem item in _cachedItemList)
            {
                SkillItem skillItem = item as SkillItem;
                if (skillItem != null)
                    skillItem.CheckSkillLearnStatus(character);
            }
        }

        public void SetInventory(InventorySortType inventorySortType, CharacterItem character)
        {
            _inventorySortType = inventorySortType;
            SetInventory(character);
        }

        /// <summary>
        /// Fills the grid with the current category, filter and sort order.
        /// </summary>
        public void SetInventory(CharacterItem character)
        {
            // Passing null keeps the earlier character. For example, SetInventory(heroA) and then
            // SetInventory(null) still lists for heroA; null is stored only when no character was
            // set yet.
            if (character != null || _character == null)
                _character = character;

            // Only the first fill caches on its own, so new items need an explicit
            // CacheInventoryItem before the next fill.
            if (_cachedItemList == null)
                CacheInventoryItem(_character);

            List<IInventoryItem> itemList = new List<IInventoryItem>();
            foreach (IInventoryItem item in _cachedItemList)
            {
                if (item != null && IsInCategory(item) && PassFilter(item))
                    itemList.Add(item);
            }

            // Sorts itemList in place, which fixes the slot order.
            Singleton<InventorySortingManager>.Instance.Sort(_inventorySortType, selectUserSortType, itemList);

            FillSlots(itemList);
        }

        /// <summary>
        /// The materials for enhancing selectedEquipEnhanceItem: the other season-2 equipment not
        /// worn, those giving the most experience first.
        /// </summary>
        public void SetEquipEnhanceS2Inven()
        {
            List<IInventoryItem> itemList = new List<IInventoryItem>();
            Inventory inventory = Player.Instance.Inventory;

            foreach (IInventoryItem item in Player.Instance.InventoryItemList)
            {
                EquipItem equipItem = item as EquipItem;
                // Locked and non-season-2 items are never offered as material.
                if (equipItem == null || !equipItem.IsSeason2 || equipItem.IsLocked)
                    continue;

                if (selectedEquipEnhanceItem != null && equipItem.Id == selectedEquipEnhanceItem.Id)
                    continue;

                // With no Inventory object, the worn-item check is skipped and worn items can be
                // listed.
                if (inventory != null && inventory.IsEquippedItem(equipItem.Id))
                    continue;

                itemList.Add(equipItem);
            }

            // -1 when no base item is chosen.
            long baseCode = (selectedEquipEnhanceItem != null) ? selectedEquipEnhanceItem.Code : -1;
            Singleton<InventorySortingManager>.Instance.SortEquipEnhanceS2Exp(baseCode, itemList);

            FillSlots(itemList);
        }

        /// <summary>
        /// Whether the bag holds season-2 equipment of this kind (that the last listed hero can
        /// wear, when asked).
        /// </summary>
        public bool FindSeason2Equip(EquipType equipType, bool shouldEquipable)
        {
            foreach (IInventoryItem item in Player.Instance.InventoryItemList)
            {
                EquipItem equipItem = item as EquipItem;
                if (equipItem == null || !equipItem.IsSeason2 || equipItem.EquipType != equipType)
                    continue;

                // With no character remembered, asking for equipability makes every item fail, so
                // the result is false.
                if (shouldEquipable && (_character == null || !equipItem.CanEquip(_character)))
                    continue;

                return true;
            }
            return false;
        }

        public void StartSelectMode(InventorySelectModeType selectMode, int maxCount)
        {
            _selectMode = selectMode;
            _maxSelectCount = maxCount;
            // Switching mode also drops the previous selection and clears every slot's highlight.
            ResetSelectMode();
        }

        public void EndSelectMode()
        {
            _selectMode = InventorySelectModeType.None;
            ResetSelectMode();
        }

        /// <summary>
        /// Drops the selection; the mode stays.
        /// </summary>
        public void ResetSelectMode()
        {
            _selectedItemList.Clear();

            foreach (InventorySlot slot in _slotList)
            {
                if (slot != null)
                    slot.IsSelected = false;
            }
        }

        void OnClickSlot(GameObject sender)
        {
            // Senders without an InventorySlot are ignored.
            InventorySlot slot = (sender != null) ? sender.GetComponent<InventorySlot>() : null;
            if (slot == null)
                return;

            if (_selectMode == InventorySelectModeType.None)
            {
                if (_owner != null)
                    _owner.SendMessage("OnClickSlot", sender, SendMessageOptions.DontRequireReceiver);
                return;
            }

            IInventoryItem item = slot.InventoryItem;
            if (item == null)
                return;

            // Deselecting skips the limit and CanSelect checks, so a selected item can always be
            // removed.
            if (_selectedItemList.Contains(item))
            {
                _selectedItemList.Remove(item);
                slot.IsSelected = false;
            }
            else
            {
                // When the list is full or the item is not allowed, the click is dropped and the
                // owner is not notified. For example, with a limit of 3, a fourth pick is ignored.
                if (_selectedItemList.Count >= _maxSelectCount || !CanSelect(item))
                    return;

                _selectedItemList.Add(item);
                slot.IsSelected = true;
            }

            if (_owner != null)
                _owner.SendMessage("OnSelectionSlot", sender, SendMessageOptions.DontRequireReceiver);
        }

        void OnPressingSlot(GameObject sender)
        {
            if (_owner != null)
                _owner.SendMessage("OnPressingSlot", sender, SendMessageOptions.DontRequireReceiver);
        }

        private bool CanSelect(IInventoryItem item)
        {
            // Locked items cannot be selected in any mode.
            if (item.IsLocked)
                return false;

            switch (_selectMode)
            {
                case InventorySelectModeType.Sell:
                    return item.CanSell();
                case InventorySelectModeType.Fuse:
                    return item.CanFuse();
            }
            // Modes other than Sell and Fuse accept any unlocked item.
            return true;
        }

        private bool IsInCategory(IInventoryItem item)
        {
            switch (_inventorySortType)
            {
                case InventorySortType.All:
                    return true;
                case InventorySortType.Skill:
                    return item.ItemType == InventoryItemType.Skill;
                case InventorySortType.ETC:
                    return item.ItemType != InventoryItemType.Equip && item.ItemType != InventoryItemType.Skill;
            }
            // Equipment (also the hero's own equipment list).
            return item.ItemType == InventoryItemType.Equip;
        }

        private bool PassFilter(IInventoryItem item)
        {
            if (!_filterEnableCharacter)
                return true;

            // Items that are neither equipment nor skill scrolls pass the class filter.
            List<CharacterType> enableCharList = null;

            EquipItem equipItem = item as EquipItem;
            if (equipItem != null)
            {
                // The equip-type restriction applies only to equipment, not to skill scrolls.
                if (_filterEquipType && equipItem.EquipType != _filterEquip)
                    return false;
                enableCharList = equipItem.EnableCharList;
            }

            SkillItem skillItem = item as SkillItem;
            if (skillItem != null)
                enableCharList = skillItem.EnableCharList;

            // A null list means no class restriction.
            if (enableCharList == null)
                return true;

            // An All entry admits every class.
            return enableCharList.Contains(CharacterType.All) || enableCharList.Contains(_filterCharType);
        }

        private void FillSlots(List<IInventoryItem> itemList)
        {
            // Grows the pool so every item gets a slot. Slots beyond the item count are cleared
            // and left empty.
            if (_slotList.Count < itemList.Count)
                AddInventorySlot(itemList.Count - _slotList.Count);

            for (int i = 0; i < _slotList.Count; ++i)
            {
                InventorySlot slot = _slotList[i];
                if (slot == null)
                    continue;

                slot.Clear();

                if (i < itemList.Count)
                {
                    slot.SetItem(itemList[i]);
                    // The highlight is restored from _selectedItemList, so a selection survives
                    // refills and re-sorts.
                    slot.IsSelected = _selectedItemList.Contains(itemList[i]);
                }
            }

            // Reactivates the grid in case Hide(true) was called earlier.
            Hide(false);

            if (grid != null)
                grid.Reposition();

            // Scrolls back to the start after each fill.
            if (scrollView != null)
                scrollView.ResetPosition();

            // Sent after the slots are set, so the owner sees the final contents.
            if (_owner != null)
                _owner.SendMessage("OnUpdateCompleteInventoryPanel", SendMessageOptions.DontRequireReceiver);
        }
    }
}
