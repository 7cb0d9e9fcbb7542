/*
 * Sends a deny call for one userId and, on success, removes that user's entry from FriendManager.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class FriendDeny : CorgiRequest
	{
		public FriendDeny(string userId, CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "friend/deny";
			Params.AddField("userId", userId);
			validateParams(Params);
			// Kept because PostProcess reads nothing from the response and still needs the id to
			// delete.
			_denyedUserId = userId;
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			Singleton<FriendManager>.Instance.DeleteFriendState(_denyedUserId);
		}
		
		private string _denyedUserId;
	}
}
