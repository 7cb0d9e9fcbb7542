/*
 * Sends the raid/dead call for one raid shard and id as a background request, with no response
 * handling of its own.
 */
using UnityEngine;

namespace Corgi.Protocol
{
public class RaidDead : CorgiRequest
{
	public RaidDead(string raidShard, string raidId, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/dead";

		Params.AddField("raidShard", raidShard);
		Params.AddField("raidId", raidId);

		validateParams(Params);
	}

	public override bool IsBackground
	{
		get {return true;}
	}
}
}
