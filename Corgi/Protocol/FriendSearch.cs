/*
 * Searches for a user by a query string and exposes the match as a Friend built from
 * result.friend.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class FriendSearch : CorgiRequest
	{
		/// <summary>
		/// Null until PostProcess runs, and stays null when the response has no friend object.
		/// </summary>
		public Friend _resultFriend;

		public FriendSearch(string query, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/search";
			Params.AddField("query", query);
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult 		= req.Response;
			JSONObject result 			= CorgiJson.ParseObject(responseResult["result"], "friend");
			
			if(result == null) return;
			
			_resultFriend = new Friend();
			_resultFriend.Load(result);
		}
	}
}
