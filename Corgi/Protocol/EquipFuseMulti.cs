/*
 * Sends equipment and jewels for fusion to "/equip/fuseMulti" and, when the response arrives,
 * applies the server's item changes to the player inventory. Before applying them, it snapshots
 * the current stacks of stamina and upgrade items into OriginDustList. A caller can then compare
 * old and new counts.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class EquipFuseMulti : CorgiRequest
    {
        private ItemChanges _itemChanges;
        /// <summary>
        /// Maps item id to CurStack as it stood just before the item changes were applied.
        /// </summary>
        private Dictionary<string, int> _originDustList = new Dictionary<string, int>();

        public EquipFuseMulti(List<IInventoryItem> itemList, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/fuseMulti";

            var equipList = new JSONObject();
            var jewelList = new JSONObject();
            
            // A null list and null entries are skipped. Items that are neither Equip nor Jewel are
            // dropped, so 2 equips, 1 jewel and 1 stamina item send 2 ids under "items" and 1
            // under "jewels".
            if (itemList != null)
            {
                foreach (var tempItem in itemList)
                {
                    if (tempItem != null)
                    {
                        // 장비
                        if (tempItem.ItemType == InventoryItemType.Equip)
                        {
                            equipList.AddField(tempItem.Id);
                        }
                        // 보석
                        else if (tempItem.ItemType == InventoryItemType.Jewel)
                        {
                            jewelList.AddField(tempItem.Id);
                        }
                    }
                }
            }
            
            // Both keys are always sent, even when a list ended up empty.
            Params.AddField("items", equipList);
            Params.AddField("jewels", jewelList);
            validateParams(Params);
        }

        public ItemChanges ItemChanges
        {
            get
            {
                return _itemChanges;
            }
        }

        public Dictionary<string, int> OriginDustList
        {
            get
            {
                return _originDustList;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            var addItemsJsonData = CorgiJson.ParseObject(jsonData["result"], "itemChanges");

            List<IInventoryItem> inventoryItemList = Singleton<Player>.Instance.InventoryItemList;
            // Must run before UpdateItemChanges below; otherwise the snapshot would already hold
            // the post-fusion counts.
            foreach (var tempItem in inventoryItemList)
            {
                if (tempItem.ItemType == InventoryItemType.Stamina || tempItem.ItemType == InventoryItemType.Upgrade)
                {
                    // Dictionary.Add throws on a duplicate key. It throws if two inventory entries
                    // share an Id, or if PostProcess runs twice on one instance.
                    _originDustList.Add(tempItem.Id, tempItem.CurStack);
                }
            }

            // The returned ItemChanges is what the ItemChanges property exposes.
            _itemChanges = ApiPostProcessor.UpdateItemChanges(addItemsJsonData);

            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
        }
    }
}
