/*
 * Sends a lock call for one item and applies the returned result.itemChanges through
 * ApiPostProcessor, keeping what that call returns for the caller.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
    // 장비 아이템 잠금
    // InventoryItemType item type
    public class InventoryItemLock : CorgiRequest
	{
        private ItemChanges _itemChanges;

		/// <summary>
		/// itemType is sent as the caller's raw string, unlike the sell requests, which pass the
		/// enum name through ConvertEnumString.
		/// </summary>
		public InventoryItemLock(string itemId, string itemType, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "/inventory/lock";
            Params.AddField("itemId", itemId);
            Params.AddField("itemType", itemType);
			validateParams(Params);
		}

        public ItemChanges ItemChanges { get { return _itemChanges; } }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject responseResult = req.Response;
            JSONObject changes = CorgiJson.ParseObject(responseResult["result"], "itemChanges");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(changes);
        }
    }
}
