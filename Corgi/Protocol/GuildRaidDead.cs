/*
 * Posts raidShard and the raid id to guildRaid/dead; errors run Callback and OnNtyEnd after the
 * base handler.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildRaidDead: CorgiRequest
	{
        public GuildRaidDead(string raidShard, string guildRaidId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "guildRaid/dead";
			Params.AddField("raidShard", raidShard);
			// The guildRaidId argument goes out under the key raidId, not guildRaidId.
			Params.AddField("raidId", guildRaidId);
			validateParams(Params);
		}

#region Error

        public override void ProcessError(string msg)
        {
            base.ProcessError(msg);
			Callback(this);
			OnNtyEnd(this);
        }

#endregion
	}
}
