/*
 * Fetches one page of mail, with skip and limit sent as given, and loads the whole result object
 * into the player's mailbox.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class MailGet : CorgiRequest
{
	private int _skip;
	private int _limit;

	public MailGet(int skip, int limit, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/get";
		Params.AddField( "skip", skip);
		Params.AddField( "limit", limit);

		_skip = skip;
		_limit = limit;

		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		Player.Instance.Mailbox.Load(response["result"]);
	}
}

}
