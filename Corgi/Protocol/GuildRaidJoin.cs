/*
 * Joins a guild raid with a chosen set of characters, posted as guildRaidId plus one characters
 * object.
 */
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	// 길드 레이드 참여
	public class GuildRaidJoin: CorgiRequest
	{
        public GuildRaidJoin(string guildRaidId, List<string> mainCharList, List<string> subCharList,  CorgiRequestCallback callback) : base(callback)
        {
            Url = "/guildRaid/join";
			
            // Each main id is added first, then each sub id, through the single-argument AddField;
            // nothing in the object marks which list an id came from.
            JSONObject charact 	= new JSONObject();

			foreach(string main in mainCharList)            
            charact.AddField(main);

			foreach(string sub in subCharList)
			charact.AddField(sub);
		
			Params.AddField("guildRaidId", guildRaidId);
			Params.AddField("characters", charact);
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
