/*
 * Posts guildId to /guild/inviteAccept; on error it runs Callback and then OnNtyEnd on itself,
 * after the base error handling.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 초대 수락
	public class GuildInviteAccept : CorgiRequest
	{
		public GuildInviteAccept(string guildId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/inviteAccept";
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
