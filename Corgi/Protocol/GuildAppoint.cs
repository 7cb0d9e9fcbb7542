/*
 * Posts guildId, userId and the to value to /guild/appoint and keeps the base class's response
 * handling unchanged.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 멤버 임명(일반->부직)
	public class GuildAppoint : CorgiRequest
	{
		public GuildAppoint(string guildId, string userId, string to, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/appoint";
			Params.AddField("guildId", guildId);
			Params.AddField("userId", userId);
			Params.AddField("to", to);
			validateParams(Params);
		}
	}
}
