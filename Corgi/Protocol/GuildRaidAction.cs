/*
 * Reports raid progress for one guildRaidId: lastTimestamp and the raidLog JSON are posted as
 * given, and the request is flagged as background.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
    public class GuildRaidAction : CorgiRequest
    {
        public GuildRaidAction(string guildRaidId, long lastTimestamp, JSONObject raidLog, CorgiRequestCallback callback) : base(callback)
        {
            base.Url = "guildRaid/action";
            base.Params.AddField("guildRaidId", guildRaidId);
            base.Params.AddField("lastTimestamp", lastTimestamp);
            base.Params.AddField("raidLog", raidLog);
            base.validateParams(base.Params);
        }

        /// <summary>
        /// Only IsBackground is overridden; IgnoreTimeout keeps the base behaviour.
        /// </summary>
        public override bool IsBackground
        {
            get
            {
                return true;
            }
        }
    }
}
