/*
 * Posts one guildRaidId to guildRaid/giveUp and, when an error occurs, invokes Callback and
 * OnNtyEnd on itself after the base error handler.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class GuildRaidGiveup: CorgiRequest
	{
        public GuildRaidGiveup(string guildRaidId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "guildRaid/giveUp";
			Params.AddField("guildRaidId", guildRaidId);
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
