/*
 * Sells one item and applies the server's answer. Item changes and the reward from
 * result.rewardResult go through ApiPostProcessor, and its return values are kept for the caller.
 * Inventory and resource views are then flagged for refresh, and achievement and feat progress is
 * read from the same result.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class InventorySell : CorgiRequest
	{
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;

        public ResourceResult ResourceResult { get { return this._resourceResult; } }
        public ItemChanges ItemChanges { get { return this._itemChanges; } }

		public InventorySell(string itemId, InventoryItemType itemType, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "/inventory/sell";
			Params.AddField("itemId", itemId);
            // The enum name goes through ConvertEnumString instead of being sent as ToString
            // returns it.
            Params.AddField("itemType", ConvertEnumString(itemType.ToString()));
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;
			JSONObject changes	= CorgiJson.ParseObject(responseResult["result"], "itemChanges");
            JSONObject dicRewardResult = CorgiJson.ParseObject(responseResult["result"], "rewardResult");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(changes);
            _resourceResult = ApiPostProcessor.UpdateRewardResult(dicRewardResult);

            GamePhaseManager.Instance.InvalidateInventory = true;
            GamePhaseManager.Instance.InvalidateResource = true;

            ApiPostProcessor.UpdateAchievement(responseResult["result"]);
			ApiPostProcessor.UpdateFeat(responseResult["result"]);
		}
	}
}
