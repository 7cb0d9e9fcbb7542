/*
 * Buys a gem product by code and applies the reward result through ApiPostProcessor. When the
 * response includes the user object, monthly reward state and purchased gem product data are
 * reloaded from it.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
public class ShopBuyGem : CorgiRequest
{
	private ResourceResult _resourceResult;

	public ShopBuyGem(string productCode, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/store/buyGem";

		Params.AddField("productCode", productCode);
		validateParams(Params);
	}

	public ResourceResult ResourceResult
	{
		get {return _resourceResult;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;

		JSONObject rewardResult = CorgiJson.ParseObject(response["result"], "rewardResult");
		_resourceResult = ApiPostProcessor.UpdateRewardResult(rewardResult);
		// The user section is optional, and without it only the reward is applied.
		if(CorgiJson.IsValid(response["result"], "user"))
		{
			JSONObject jsonUser = CorgiJson.ParseObject(response["result"], "user");
			Player.Instance.MonthlyReward.Load(jsonUser);
			Player.Instance.UpdatePurchasedGemProduct(jsonUser);
		}

		GamePhaseManager.Instance.InvalidateResource = true;
	}
}

}
