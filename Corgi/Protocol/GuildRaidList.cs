/*
 * Parameterless /guildRaid/list call with base response handling only.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 던전 목록 조회
	public class GuildRaidList : CorgiRequest
	{
		public GuildRaidList(CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guildRaid/list";
			validateParams(Params);
		}
	}
}
