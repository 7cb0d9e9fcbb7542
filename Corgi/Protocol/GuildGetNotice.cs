/*
 * Parameterless /guild/getNotice call; no guildId is sent.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildGetNotice : CorgiRequest
	{
		public GuildGetNotice(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/getNotice";
			validateParams(Params);
		}
	}
}
