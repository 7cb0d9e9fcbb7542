/*
 * Buys more inventory slots. The cost in result.consumeResult is applied to the player and kept as
 * ResourceResult, and the new cap from result.user.inventoryMaxCount is stored before the
 * inventory-full check and the resource refresh flag.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class InventoryExpand : CorgiRequest
	{
        private ResourceResult _resourceResult;

        public ResourceResult ResourceResult { get { return this._resourceResult; } }
        		
		public InventoryExpand(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "/inventory/expand";
			validateParams(Params);
		}

		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;
				
			JSONObject consumeResult = CorgiJson.ParseObject(responseResult["result"], "consumeResult");
			JSONObject userResult = CorgiJson.ParseObject(responseResult["result"],"user");
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);
			int inventoryMaxCount = (int)CorgiJson.ParseInt(userResult,"inventoryMaxCount");
			Player.Instance.InventoryMaxCount = inventoryMaxCount;

			// Runs only after InventoryMaxCount holds the new cap.
			ApiPostProcessor.CheckUpdateInventoryFull();
			
			GamePhaseManager.Instance.InvalidateResource = true;
		}
	}
}
