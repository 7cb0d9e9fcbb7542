/*
 * Posts one guildId to /guild/requestList and adds no response processing.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildRequestList : CorgiRequest
	{
		public GuildRequestList(string guildId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/requestList";
			Params.AddField("guildId", guildId);
			validateParams(Params);
		}
	}
}
