/*
 * Joins an existing raid with the chosen characters, sent as a JSON array of ids, and reads the
 * raid's dungeon code from the response.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{

public class RaidJoin : CorgiRequest
{
	protected long	_dungeonCode;

	public RaidJoin(string raidShard, string raidId, List<string> charList, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/join";

		// One entry per character id, in list order.
		JSONObject charactersArray = new JSONObject();
		foreach( string charId in charList)
		{
			charactersArray.AddField(charId);
		}

		Params.AddField("raidShard", raidShard);
		Params.AddField("raidId", raidId);
		Params.AddField("characters", charactersArray);

		validateParams(Params);
	}

	public long DungeonCode
	{
		get {return _dungeonCode;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		// A failed request leaves DungeonCode at its default of 0.
		if(req.IsOk == false)
			return;

		JSONObject response = req.Response;
		JSONObject	raid = CorgiJson.ParseObject(response["result"], "raid");
		_dungeonCode = CorgiJson.ParseLong(raid, "dungeonCode");
	}
}
}
