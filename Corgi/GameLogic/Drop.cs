/*
 * Records a stage reward as a gold amount plus a list of dropped items. Load fills these from
 * JSON, and the two Add overloads can add more gold or items afterwards.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.GameLogic
{
	[Serializable]
	public class Drop
	{
        private long _stageCode;
        public long StageCode { get { return this._stageCode; } }

        private int _goldDrop;
        public int GoldDrop { get { return this._goldDrop; } }

        public int Count { get { return this.ItemDrops.Count; } }

        private List<DropItem> _itemDrops;
        public List<DropItem> ItemDrops { get { return this._itemDrops; } }

        public Drop()
        {
            this._itemDrops = new List<DropItem>();
        }

        /// <summary>
        /// Fails only when stageCode is negative; zero is accepted. "gold" and "items" are both
        /// optional. A present "gold" overwrites the current amount. Items are appended to the
        /// existing list, so a second Load adds to the items already loaded.
        /// </summary>
        public bool Load(JSONObject json)
        {
            this._stageCode = CorgiJson.ParseLong(json, "stageCode");
            if (this._stageCode < 0L) 
                return false;

            if (CorgiJson.IsValid(json, "gold"))
                _goldDrop = CorgiJson.ParseInt(json, "gold");

            if (CorgiJson.IsValid(json, "items"))
            {
                // 드랍된 아이템
                List<JSONObject> itemList = CorgiJson.ParseArray(json, "items");
                foreach (JSONObject node in itemList)
                {
                    // Each entry starts from default(DropItem), and its code, stack and type are
                    // then set from the node.
                    var itemInfo = default(DropItem);
                    itemInfo.ItemCode = CorgiJson.ParseLong(node, "itemCode");
                    itemInfo.Stack = CorgiJson.ParseInt(node, "stack");
                    string type = CorgiJson.ParseString(node, "itemType");
                    // The "itemType" text is turned into an InventoryItemType value by
                    // CorgiSpecHelper.ParseEnum.
                    itemInfo.ItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), type);
                    _itemDrops.Add(itemInfo);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds to the current total rather than replacing it; for example, 100 plus Add(50) gives
        /// 150.
        /// </summary>
        public void Add(int gold)
        {
            _goldDrop += gold;
        }

        /// <summary>
        /// Appends the items in order without merging them, so the same item code can appear twice
        /// with separate stacks.
        /// </summary>
        public void Add(List<DropItem> items)
        {
            _itemDrops.AddRange(items);
        }
    }
}
