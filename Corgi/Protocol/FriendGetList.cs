/*
 * Fetches the full friend list, hands every entry under result.friends to FriendManager in one
 * call, clears its NeedFriendGetListRequest flag and then reruns the login check for new-friend
 * tags. The background subclass sends the same call with IsBackground and IgnoreTimeout both
 * returning true.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class FriendGetList : CorgiRequest
	{
		public FriendGetList(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/getFriend";
			validateParams(Params);
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult 		= req.Response;
			List<JSONObject> friends 	= CorgiJson.ParseArray(responseResult["result"], "friends");
			
			Singleton<FriendManager>.Instance.NeedFriendGetListRequest = false;
			
			Singleton<FriendManager>.Instance.UpdateFriendState(friends);
			
			// Runs only after the friend states above have been updated.
			Singleton<NewTagIconManager>.Instance.UserLoginCheckNewFriendState();
		}
	}
	
	public class FriendGetListBackground : FriendGetList
	{
		public FriendGetListBackground(CorgiRequestCallback callback) : base(callback)
		{
		}
		
		public override bool IsBackground
		{
			get
			{
				return true;
			}
		}

        // 친구 목록 500,504 에러를 예방하기 위하여, 타임아웃 제한을 풀어둔다.
        public override bool IgnoreTimeout() {
			return true;
		}
	}
}
