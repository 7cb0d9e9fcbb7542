/*
 * Marks one unread mail as read on the server, then sets IsRead on the local Mail object once the
 * response is processed.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class MailRead : CorgiRequest
{
	private Mail _readMail;

	public MailRead(Mail mail, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/read";

		DebugUtils.Assert(!mail.IsRead);

		Params.AddField( "mailId", mail.Id);
		validateParams(Params);
		_readMail = mail;
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);

		_readMail.IsRead = true;
	}
}

}
