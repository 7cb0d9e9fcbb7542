/*
 * Reports a raid's combat state to the server as a background request: the dungeon code, turn
 * count, a state string and a JSON payload. It has no response handling of its own.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RaidCombatLog : CorgiRequest
{
	public RaidCombatLog(
		string raidId, 
		long dungeonCode, 
		int turnCount, 
		string state, 
		JSONObject liver, 
		CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/liver";

		Params.AddField("raidId", raidId);
		Params.AddField("dungeonCode", dungeonCode);
		Params.AddField("turn", turnCount);
		Params.AddField("state", state);
		Params.AddField("liver", liver);

		validateParams(Params);
	}

	public override bool IsBackground
	{
		get {return true;}
	}
}

}
