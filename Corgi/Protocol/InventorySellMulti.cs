/*
 * Sells a batch of items in one call, packing each as an itemId and itemType pair. It then handles
 * the response as the single sell does, except that achievements and feats are updated before the
 * refresh flags are set.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	// 다중 판매.
	public class InventorySellMulti : CorgiRequest
	{


        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;
        /// <summary>
        /// Public and set once from the list size at construction, so as a copied int it keeps the
        /// requested count even if the list later changes.
        /// </summary>
        public int cachedItemCount = 0;

        public ResourceResult ResourceResult { get { return this._resourceResult; } }
        public ItemChanges ItemChanges { get { return this._itemChanges; } }

		public InventorySellMulti(List<IInventoryItem> itemList, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "/inventory/sellMulti";
            // A null itemList throws here; an empty list is allowed and sends an empty items array
            // with a count of 0.
            cachedItemCount = itemList.Count;

            JSONObject arrItems = JSONObject.arr;
            foreach ( IInventoryItem item in itemList) {
                JSONObject objItem = new JSONObject();
                objItem.AddField("itemId", item.Id);
                objItem.AddField("itemType", ConvertEnumString(item.ItemType.ToString()));		
                arrItems.Add(objItem);
            }

			Params.AddField("items", arrItems);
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

			ApiPostProcessor.UpdateAchievement(responseResult["result"]);
			ApiPostProcessor.UpdateFeat(responseResult["result"]);

			GamePhaseManager.Instance.InvalidateInventory = true;
			GamePhaseManager.Instance.InvalidateResource = true;
		}
	}
}
