/*
 * Sends a text message to another user by id. The response gets no handling beyond what the base
 * request does.
 */
using UnityEngine;

namespace Corgi.Protocol
{
public class MailSend : CorgiRequest
{
	public MailSend(string userId, string msg, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/send";

		Params.AddField( "userId", userId);
		Params.AddField( "message", msg);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
	}
}

}
