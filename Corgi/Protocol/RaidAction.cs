/*
 * Posts a raid action log together with the last seen state and message timestamps. It runs as a
 * background request and exposes the result code that the base request records.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RaidAction : CorgiRequest
{
	public RaidAction(
		string raidShard, 
		string raidId, 
		long lastTimestamp, 
		long lastMessageTimestamp, 
		JSONObject raidLog,
		CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/action";

		Params.AddField("raidShard", raidShard);
		Params.AddField("raidId", raidId);
		Params.AddField("lastTimestamp", lastTimestamp);
		Params.AddField("lastMessageTimestamp", lastMessageTimestamp);
		Params.AddField("raidLog", raidLog);

		validateParams(Params);
	}

	/// <summary>
	/// Lets the callback read the code stored by the base class after the response.
	/// </summary>
	public CodeType ResultCode
	{
		get { return _resultCode; }
	}

	public override bool IsBackground
	{
		get {return true;}
	}
}
}
