/*
 * Posts guildId and userId to /guild/requestDeny; unlike the accept request, it keeps the base
 * error handling.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 가입 요청 거절
	public class GuildRequestDeny : CorgiRequest
	{
		public GuildRequestDeny(string guildId, string userId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/requestDeny";
			Params.AddField("guildId", guildId);
			Params.AddField("userId", userId);
			validateParams(Params);
		}
	}
}
