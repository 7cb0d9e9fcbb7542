/*
 * Sends a parameterless /guild/exit call with default response handling.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 탈퇴
	public class GuildExit : CorgiRequest
	{
		public GuildExit(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/exit";
			validateParams(Params);
		}
	}
}
