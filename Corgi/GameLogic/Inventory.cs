/*
 * Holds the player's inventory items in one list and keeps that list in step with server replies.
 * Load rebuilds the list from a full reply. UpdateItemChanges applies adds, updates and deletes in
 * place and hands relic records to Player.Instance. Both build items through CreateItem, which
 * turns the record's type string into an enum and lets InventoryItemFactory make the object. The
 * lookup and count methods scan the same list from start to end, while IsEquippedItem reads
 * equipment from Player.Instance rather than from this list.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The player's items. Each record carries its "itemType", which picks the item class. A reply
    /// with an "items" array replaces the whole inventory; "itemChanges" replies add, update and
    /// delete single items ("addItems", "updateItems", "deleteItems") and relics ("addRelics",
    /// "updateRelics"), which are kept by the player.
    /// </summary>
    [Serializable]
    public class Inventory
    {
        /// <summary>
        /// Every method here reads or changes this one list. Nothing checks Ids on insert, so two
        /// records with the same Id can both be held.
        /// </summary>
        private List<IInventoryItem> _itemList = new List<IInventoryItem>();

        /// <summary>
        /// Returns the live list, not a copy, so callers that add or remove through it change the
        /// inventory itself.
        /// </summary>
        public List<IInventoryItem> InventoryItemList
        {
            get { return _itemList; }
        }

        public int Count
        {
            get { return _itemList.Count; }
        }

        /// <summary>
        /// A reply without "items" leaves the inventory as it was. Records that fail to load are
        /// skipped.
        /// </summary>
        public bool Load(JSONObject json)
        {
            // An absent or invalid "items" field returns before Clear, so such a reply keeps the
            // current items; the method always returns true.
            if (!CorgiJson.IsValid(json, "items"))
                return true;

            // Clearing first makes the reply a full replacement: any item missing from it is
            // dropped.
            _itemList.Clear();
            foreach (JSONObject node in CorgiJson.ParseArray(json, "items"))
            {
                IInventoryItem item = CreateItem(node);
                // A null from CreateItem is skipped, so one bad record does not stop the rest from
                // loading.
                if (item != null)
                    _itemList.Add(item);
            }

            return true;
        }

        private static IInventoryItem CreateItem(JSONObject node)
        {
            if (node == null)
                return null;

            // The itemType string is mapped onto InventoryItemType by name, and the factory
            // receives that value together with the whole record.
            InventoryItemType itemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(node, "itemType"));
            return InventoryItemFactory.Create(itemType, node);
        }

        public IInventoryItem GetInventoryItem(string id)
        {
            // Without this guard, Find would compare each Id against null and return the first
            // item whose Id is null.
            if (id == null)
                return null;

            // Returns the first match in list order, or null when none matches.
            return _itemList.Find(item => item.Id == id);
        }

        public IInventoryItem GetInventoryItem(InventoryItemType itemType, long code)
        {
            // Returns the first item that matches both type and code, or null.
            return _itemList.Find(item => item.ItemType == itemType && item.Code == code);
        }

        /// <summary>
        /// Total stack of the code, the type (and code).
        /// </summary>
        public int GetInventoryItemCount(long code)
        {
            int count = 0;
            // Sums CurStack over every record with this code, whatever its type. For example,
            // records of code 5 with stacks 3 and 4 give 7, and no match gives 0.
            foreach (var item in _itemList)
            {
                if (item.Code == code)
                    count += item.CurStack;
            }
            return count;
        }

        public int GetInventoryItemCount(InventoryItemType itemType)
        {
            int count = 0;
            foreach (var item in _itemList)
            {
                if (item.ItemType == itemType)
                    count += item.CurStack;
            }
            return count;
        }

        public int GetInventoryItemCount(InventoryItemType itemType, long code)
        {
            int count = 0;
            foreach (var item in _itemList)
            {
                if (item.ItemType == itemType && item.Code == code)
                    count += item.CurStack;
            }
            return count;
        }

        public IInventoryItem[] FindItems(long code)
        {
            // Returns a new array, empty when nothing matches, so changing the array does not
            // touch the inventory.
            return _itemList.FindAll(item => item.Code == code).ToArray();
        }

        /// <summary>
        /// True when one of the player's characters wears the item.
        /// </summary>
        public bool IsEquippedItem(string id)
        {
            // Only the characters' equipment is checked, not this list, so the result does not
            // depend on whether the id is in _itemList.
            foreach (CharacterItem character in Player.Instance.CharList)
            {
                if (character == null || character.EquipList == null)
                    continue;

                foreach (Equip equip in character.EquipList)
                {
                    if (equip != null && equip.EquipItem != null && equip.EquipItem.Id == id)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies one "itemChanges" object and reports what changed. An updated item is reloaded
        /// from its record; its stack difference is listed beside it.
        /// </summary>
        public ItemChanges UpdateItemChanges(JSONObject json)
        {
            // All seven lists are created before the null check, so callers can always iterate
            // them, even when json is null.
            ItemChanges changes = new ItemChanges();
            changes.AddItems = new List<IInventoryItem>();
            changes.DeleteItems = new List<IInventoryItem>();
            changes.UpdateItems = new List<IInventoryItem>();
            changes.UpdateItemsStackDiff = new List<int>();
            changes.AddRelics = new List<IInventoryItem>();
            changes.UpdateRelics = new List<IInventoryItem>();
            changes.UpdateRelicsStackDiff = new List<int>();

            if (json == null)
                return changes;

            // Adds run first, then updates, then deletes, so one reply can add an item and also
            // update or delete it by its itemId.
            foreach (JSONObject node in CorgiJson.ParseArray(json, "addItems"))
            {
                IInventoryItem item = CreateItem(node);
                if (item == null)
                    continue;

                // New items are flagged IsNew and appended to the end of the list.
                item.IsNew = true;
                _itemList.Add(item);
                changes.AddItems.Add(item);
            }

            foreach (JSONObject node in CorgiJson.ParseArray(json, "updateItems"))
            {
                IInventoryItem item = GetInventoryItem(CorgiJson.ParseString(node, "itemId"));
                if (item == null)
                    continue;

                // The stack is read before InitObject reloads the item, so the difference is new
                // minus old. For example, 3 before and 5 after records +2.
                int oldStack = item.CurStack;
                // When InitObject returns false, the item stays in the inventory but is not
                // reported.
                if (!item.InitObject(node))
                    continue;

                // UpdateItems and UpdateItemsStackDiff grow together, so index i of one matches
                // index i of the other; the relic pair follows the same rule.
                changes.UpdateItems.Add(item);
                changes.UpdateItemsStackDiff.Add(item.CurStack - oldStack);
            }

            foreach (JSONObject node in CorgiJson.ParseArray(json, "deleteItems"))
            {
                IInventoryItem item = GetInventoryItem(CorgiJson.ParseString(node, "itemId"));
                if (item == null)
                    continue;

                // The removed object is still handed back in DeleteItems.
                _itemList.Remove(item);
                changes.DeleteItems.Add(item);
            }

            foreach (JSONObject node in CorgiJson.ParseArray(json, "addRelics"))
            {
                // Relics never enter _itemList. Player.Instance loads and keeps them, and only a
                // non-null result is reported.
                RelicItem relic = Player.Instance.LoadRelic(node);
                if (relic != null)
                    changes.AddRelics.Add(relic);
            }

            foreach (JSONObject node in CorgiJson.ParseArray(json, "updateRelics"))
            {
                // The old stack is read before LoadRelic runs. A relic that is not held yet counts
                // as 0, so its diff equals its whole stack.
                RelicItem oldRelic = Player.Instance.GetRelic(CorgiJson.ParseString(node, "relicId"));
                int oldStack = (oldRelic == null) ? 0 : oldRelic.Stack;

                RelicItem relic = Player.Instance.LoadRelic(node);
                if (relic == null)
                    continue;

                changes.UpdateRelics.Add(relic);
                changes.UpdateRelicsStackDiff.Add(relic.Stack - oldStack);
            }

            return changes;
        }
    }
}
