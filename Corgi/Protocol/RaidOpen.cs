/*
 * Opens a new raid by spending the item with the given code, for the chosen characters. The
 * response's item changes go through ApiPostProcessor so inventory badges update. The raid's
 * dungeon code is kept for the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{

public class RaidOpen : CorgiRequest
{
	protected ItemChanges _itemChanges;
	protected long	_dungeonCode;

	public RaidOpen(string itemCode, List<string> charList, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/open";

		// Character ids go into a JSON array in list order.
		JSONObject charactersArray = new JSONObject();
		foreach( string charId in charList)
		{
			charactersArray.AddField(charId);
		}

		Params.AddField("itemCode", itemCode);
		Params.AddField("characters", charactersArray);

		validateParams(Params);
	}

	public ItemChanges ItemChanges
	{
		get {return _itemChanges;}
	}

	public long DungeonCode
	{
		get {return _dungeonCode;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;

		JSONObject itemChanges = CorgiJson.ParseObject(response["result"], "itemChanges");
		_itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);

		JSONObject	raid = CorgiJson.ParseObject(response["result"], "raid");

		_dungeonCode = CorgiJson.ParseLong(raid, "dungeonCode");
	}
}
}
