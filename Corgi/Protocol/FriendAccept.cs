/*
 * Sends the accept call for one userId and, once the server answers, merges the friend record
 * under result.friend into FriendManager, clears its NeedFriendGetListRequest flag and shows the
 * new-tag icon on both the accept tab and the friend tab.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class FriendAccept : CorgiRequest
	{
		public FriendAccept(string userId, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/accept";
			Params.AddField("userId", userId);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;
			
			JSONObject result = CorgiJson.ParseObject(responseResult["result"], "friend");
			
			Singleton<FriendManager>.Instance.NeedFriendGetListRequest = false;
			Singleton<FriendManager>.Instance.UpdateFriendState(result);
			Singleton<NewTagIconManager>.Instance.ShowNew((NewTagIconType)NewTagIconType.FriendAcceptTab);
			Singleton<NewTagIconManager>.Instance.ShowNew((NewTagIconType)NewTagIconType.FriendTab);
		}
	}
}
