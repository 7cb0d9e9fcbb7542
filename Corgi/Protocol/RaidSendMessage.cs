/*
 * Posts a chat message to a raid, with the timestamp of the last message seen, as a background
 * request with no response handling of its own.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RaidSendMessage : CorgiRequest
{
	public RaidSendMessage(
		string raidShard, 
		string raidId, 
		string message,
		long lastMessageTimeStamp, 
		CorgiRequestCallback callback
		)
		: base(callback)
	{
		Url = "raid/sendMessage";

		Params.AddField("raidShard", 	raidShard);
		Params.AddField("raidId", 		raidId);
		Params.AddField("message", 		message);
		Params.AddField("lastMessageTimestamp", 		lastMessageTimeStamp);

		validateParams(Params);
	}

	public override bool IsBackground
	{
		get {return true;}
	}
}

}
