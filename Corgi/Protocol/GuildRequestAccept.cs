/*
 * Posts guildId and userId to /guild/requestAccept; on error it calls Callback and OnNtyEnd after
 * the base handler.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 가입 요청 수락
	public class GuildRequestAccept : CorgiRequest
	{
		public GuildRequestAccept(string guildId, string userId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/requestAccept";
			Params.AddField("guildId", guildId);
			Params.AddField("userId", userId);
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
