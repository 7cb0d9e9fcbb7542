/*
 * Asks the server whether new mail exists and stores the boolean result in Player.Instance.NewMail
 * for other code to read.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class MailCheck : CorgiRequest
{
	public MailCheck(CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/check";
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		bool newMail = CorgiJson.ParseBool(response["result"], "newMail");

		Player.Instance.NewMail = newMail;
	}
}

}
