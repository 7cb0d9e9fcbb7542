/*
 * Deletes one mail on the server, then removes the same Mail object from the player's mailbox once
 * the response is processed. The mail must not already be marked deleted.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class MailDelete : CorgiRequest
{
	private Mail _deleteMail;

	public MailDelete(Mail mail, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/delete";

		DebugUtils.Assert(!mail.Deleted);
		Params.AddField( "mailId", mail.Id);
		validateParams(Params);
		_deleteMail = mail;
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);

		Player.Instance.Mailbox.deleteMail(_deleteMail);
	}
}

}
