/*
 * Sends a friend request to one userId and merges the friend record returned under result.friend
 * into FriendManager's state.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class FriendRequest : CorgiRequest
	{
		public FriendRequest(string userId, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/request";
			Params.AddField("userId", userId);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;
			JSONObject result = CorgiJson.ParseObject(responseResult["result"], "friend");
			Singleton<FriendManager>.Instance.UpdateFriendState(result);
		}
	}
}
