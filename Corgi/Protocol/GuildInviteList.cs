/*
 * Parameterless /guild/inviteList call with no response override.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildInviteList : CorgiRequest
	{
		public GuildInviteList(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/inviteList";
			validateParams(Params);
		}
	}
}
