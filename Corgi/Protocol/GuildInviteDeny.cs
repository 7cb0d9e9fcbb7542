/*
 * Posts guildId to /guild/inviteDeny and, on failure, also calls Callback and OnNtyEnd after the
 * base error step, as the accept request does.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 초대 거절
	public class GuildInviteDeny : CorgiRequest
	{
		public GuildInviteDeny(string guildId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/inviteDeny";
			Params.AddField("guildId", guildId);
			validateParams(Params);
		}
		
		public override void ProcessError(string msg)
		{
			base.ProcessError(msg);
			Callback(this);
			OnNtyEnd(this);
		}
	}
}
