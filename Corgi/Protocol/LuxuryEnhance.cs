/*
 * Enhances one luxury item identified by its Code, optionally with an amount. It then applies
 * result.itemChanges and result.consumeResult to the player, flags inventory, character info and
 * resources for refresh, and updates achievements, feats and VIP state from the same result.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class LuxuryEnhance : CorgiRequest
	{
		private LuxuryItem _cachedItem;
		private ResourceResult 		_resourceResult;
		private ItemChanges 		_itemChanges;
		
		public LuxuryEnhance(LuxuryItem item, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "/luxury/enhance";
			
			_cachedItem = item;
			Params.AddField("luxuryCode", item.Code);
			validateParams(Params);
		}

		/// <summary>
		/// This form adds an amount field; the first form sends luxuryCode alone.
		/// </summary>
		public LuxuryEnhance(LuxuryItem item, int amount, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "/luxury/enhance";
			
			_cachedItem = item;
			Params.AddField("luxuryCode", item.Code);
			Params.AddField("amount", amount);
			validateParams(Params);
		}

		public ResourceResult ResourceResult	{ get { return this._resourceResult; } }
		public ItemChanges ItemChanges 			{ get { return this._itemChanges; } }
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;

			JSONObject changes = CorgiJson.ParseObject(responseResult["result"], "itemChanges");
			// The cost comes from consumeResult and goes through Player.UpdateConsumeResult, not
			// through the reward path used by the sell requests.
			JSONObject dicRewardResult = CorgiJson.ParseObject(responseResult["result"],"consumeResult");
			_itemChanges = ApiPostProcessor.UpdateItemChanges(changes);
			_resourceResult = Player.Instance.UpdateConsumeResult(dicRewardResult);
			
			List<JSONObject> update = null;
			if(CorgiJson.IsValid(changes, "update")){
				update = CorgiJson.ParseArray(changes, "update");
			}
			
			GamePhaseManager.Instance.InvalidateInventory 		= true;
			GamePhaseManager.Instance.InvalidateCharacterInfo 	= true;
			GamePhaseManager.Instance.InvalidateResource 		= true;
			ApiPostProcessor.UpdateAchievement(responseResult["result"]);
			ApiPostProcessor.UpdateFeat(responseResult["result"]);
			// VIP state is refreshed last, from the whole result node.
			Player.Instance.VipStateInfo.Update(responseResult["result"]);

		}
	}
}
