/*
 * Posts a target guildId and a join message to /guild/request, leaving the reply to the base
 * class.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 가입 신청
	public class GuildRequest : CorgiRequest
	{
		public GuildRequest(string guildId, string message, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/request";
			Params.AddField("guildId", guildId);
			Params.AddField("message", message);
			validateParams(Params);
		}
	}
}
