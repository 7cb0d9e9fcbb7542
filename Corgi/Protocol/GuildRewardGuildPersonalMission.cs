/*
 * Posts one guildPersonalMissionId to /guild/rewardGuildPersonalMission; no reward or resource
 * data is applied to the player here.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildRewardGuildPersonalMission : CorgiRequest
	{
		public GuildRewardGuildPersonalMission(string guildPersonalMissionId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guild/rewardGuildPersonalMission";
			Params.AddField("guildPersonalMissionId", guildPersonalMissionId);
			validateParams(Params);
		}
	}
}
