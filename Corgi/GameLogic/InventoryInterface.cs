/*
 * Inventory item contract plus two value types used when items move: DropItem describes a single
 * dropped item, and ItemChanges gathers a batch of added, deleted and updated items and relics.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    public interface IInventoryItem
    {
        InventoryItemType ItemType { get; }
        string            Id { get; }
        long              Code { get; }
        int               CurStack { get; }
        bool              IsLocked { get; }
        bool              IsNew { get; set; }
        long              Ct { get; }

        bool InitObject(global::JSONObject json);
        bool IsBetter(CharacterItem charInst, IInventoryItem item);
        bool CanFuse();
        bool CanSell();
    }

    [Serializable]
    public struct DropItem
    {
        public IInventoryItem Item;
        public InventoryItemType ItemType;
        public long ItemCode;
        public int Stack;
    }

    /// <summary>
    /// Because ItemChanges is a struct with list fields, a copy shares the same list objects, and a
    /// default instance has every list null.
    /// </summary>
    public struct ItemChanges
    {
        public List<IInventoryItem> AddItems;
        public List<IInventoryItem> DeleteItems;
        public List<IInventoryItem> UpdateItems;
        /// <summary>
        /// Stack differences are kept as a separate int list beside UpdateItems; the struct itself
        /// does not link the two lists.
        /// </summary>
        public List<int> UpdateItemsStackDiff;
        public List<IInventoryItem> AddRelics;
        public List<IInventoryItem> UpdateRelics;
        public List<int> UpdateRelicsStackDiff;
    }
}
