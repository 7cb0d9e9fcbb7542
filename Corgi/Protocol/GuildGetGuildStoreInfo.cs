/*
 * Sends a parameterless /guild/getGuildStoreInfo call with no response override.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildGetGuildStoreInfo : CorgiRequest
	{
		public GuildGetGuildStoreInfo(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/getGuildStoreInfo";
			validateParams(Params);
		}
	}
}
