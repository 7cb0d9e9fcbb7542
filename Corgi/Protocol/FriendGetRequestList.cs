/*
 * Calls friend/getRequest and feeds each entry of result.friends to FriendManager one at a time,
 * so an empty array leaves the friend states untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class FriendGetRequestList : CorgiRequest
	{
		public FriendGetRequestList(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/getRequest";
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult 		= req.Response;
			List<JSONObject> friends 	= CorgiJson.ParseArray(responseResult["result"], "friends");
			
			foreach(JSONObject friend in friends)
				Singleton<FriendManager>.Instance.UpdateFriendState(friend);
		}
	}
}
