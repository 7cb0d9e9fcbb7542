/*
 * Posts guildId and the target userId to /guild/exile and relies on the base class for the
 * response.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 멤버 제명
	public class GuildExile : CorgiRequest
	{
		public GuildExile(string guildId, string userId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/exile";
			Params.AddField("guildId", guildId);
			Params.AddField("userId", userId);
			validateParams(Params);
		}
	}
}
