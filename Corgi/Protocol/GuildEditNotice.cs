/*
 * Sends new notice text to /guild/editNotice; unlike the info edit, it carries no guildId.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildEditNotice : CorgiRequest
	{
		public GuildEditNotice(string notice, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/editNotice";
			Params.AddField("notice", notice);
			validateParams(Params);
		}
	}
}
