/*
 * Posts guildId and the receiving userId to /guild/delegate, with no response processing beyond
 * the base class.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 권한 위임
	public class GuildDelegate : CorgiRequest
	{
		public GuildDelegate(string guildId, string userId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/delegate";
			Params.AddField("guildId", guildId);
			Params.AddField("userId", userId);
			validateParams(Params);
		}
	}
}
