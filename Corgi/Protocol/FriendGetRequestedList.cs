/*
 * Calls friend/getRequested, passes each entry of result.friends to FriendManager singly, and then
 * reruns the login check for the requested-friend new tag. The background subclass marks the same
 * call as a background request that ignores the timeout.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class FriendGetRequestedList : CorgiRequest
	{
		public FriendGetRequestedList(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/getRequested";
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult 		= req.Response;
			List<JSONObject> friends 	= CorgiJson.ParseArray(responseResult["result"], "friends");
			
			foreach(JSONObject friend in friends)
				Singleton<FriendManager>.Instance.UpdateFriendState(friend);
			
			Singleton<NewTagIconManager>.Instance.UserLoginCheckNewRequestedFriendState();
		}
	}
	
	public class FriendGetRequestedListBackground : FriendGetRequestedList
	{
		public FriendGetRequestedListBackground(CorgiRequestCallback callback) : base(callback)
		{
		}
		
		public override bool IsBackground
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Matches FriendGetListBackground, which also lifts the timeout limit.
		/// </summary>
		public override bool IgnoreTimeout()
		{
			return true;
		}
	}
}
