/*
 * Posts the invited userId and a free-text message to /guild/invite, with base response handling
 * only.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 초대 보내기
	public class GuildInvite : CorgiRequest
	{
		public GuildInvite(string userId, string message, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/invite";
			Params.AddField("userId", userId);
			Params.AddField("message", message);
			validateParams(Params);
		}
	}
}
