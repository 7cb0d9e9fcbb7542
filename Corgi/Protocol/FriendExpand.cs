/*
 * Asks the server to raise the friend cap, then applies the consumed cost to the player, stores
 * the new friendMaxCount from the returned user object and marks resources for refresh.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class FriendExpand : CorgiRequest
	{
		public FriendExpand(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/expand";
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;

			// Both consumeResult and user sit under the response's result node.
			JSONObject consumeResult = CorgiJson.ParseObject(responseResult["result"], "consumeResult");
			Player.Instance.UpdateConsumeResult(consumeResult);

			JSONObject user = CorgiJson.ParseObject(responseResult["result"], "user");
			int friendMaxCount = CorgiJson.ParseInt(user, "friendMaxCount");
			Player.Instance.FriendMaxCount = friendMaxCount;

			GamePhaseManager.Instance.InvalidateResource = true;
		}
	}
}
