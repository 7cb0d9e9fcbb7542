/*
 * Posts a raid group code and a dungeon code, both longs, to /guildRaid/declare.
 */
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 레이드 공략
	public class GuildRaidDeclare: CorgiRequest
	{
        public GuildRaidDeclare(long raidGroupCode, long raidDungeonCode, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guildRaid/declare";
			Params.AddField("raidGroupCode", raidGroupCode);
			Params.AddField("raidDungeonCode", raidDungeonCode);
			validateParams(Params);
		}

#region Error

        /// <summary>
        /// After the base error handling, the request still runs Callback and then OnNtyEnd on
        /// itself.
        /// </summary>
        public override void ProcessError(string msg)
        {
            base.ProcessError(msg);
			Callback(this);
			OnNtyEnd(this);
        }

#endregion
	}
}
