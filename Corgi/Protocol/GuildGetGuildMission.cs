/*
 * Posts one guildId to /guild/getGuildMission and adds no response processing of its own.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드미션 조회
	public class GuildGetGuildMission : CorgiRequest
	{
		public GuildGetGuildMission(string guildId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/getGuildMission";
            Params.AddField("guildId", guildId);
            validateParams(Params);
		}
	}
}
