/*
 * Claims the attachment of one mail and applies each optional part of the response: resource
 * rewards, item changes and per-character stamina. After the parts that are present have been
 * applied, the local Mail is marked both read and attachment-received.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{

public class MailReward : CorgiRequest
{
	private Mail _mailToReward;
	private ResourceResult _resourceResult;
	private ItemChanges _itemChanges;

	public MailReward(Mail mail, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/mail/reward";

		// The mail's attachment must not have been taken already.
		DebugUtils.Assert(!mail.AttachGet);
		Params.AddField( "mailId", mail.Id);
		validateParams(Params);
		_mailToReward = mail;
	}

	public ResourceResult ResourceResult
	{
		get {return _resourceResult;}
	}

	public ItemChanges ItemChanges
	{
		get {return _itemChanges;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;

		// Each section is optional. An absent key skips its update and leaves the matching
		// property null for the callback.
		if(CorgiJson.IsValid(response["result"], "rewardResult"))
		{
			JSONObject rewardResult = CorgiJson.ParseObject(response["result"], "rewardResult");
			_resourceResult = ApiPostProcessor.UpdateRewardResult(rewardResult);
			GamePhaseManager.Instance.InvalidateResource = true;
		}

		if(CorgiJson.IsValid(response["result"], "itemChanges"))
		{
			JSONObject itemChanges = CorgiJson.ParseObject(response["result"], "itemChanges");
			_itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
			GamePhaseManager.Instance.InvalidateInventory = true;
		}

		if(CorgiJson.IsValid(response["result"], "staminaResult"))
		{
			// Each entry names a character by id, and entries for characters the player does not
			// hold are skipped. Stamina is set from lastStamina and the last consume timestamp.
			List<JSONObject> staminaList = CorgiJson.ParseArray(response["result"], "staminaResult");
			foreach(JSONObject elem in staminaList)
			{
				string charId = CorgiJson.ParseString(elem, "characterId");
				int currentStamina = CorgiJson.ParseInt(elem, "currentStamina");
				int lastStamina = CorgiJson.ParseInt(elem, "lastStamina");
				long lastConsumeTimestamp = CorgiJson.ParseLong(elem, "lastConsumeTimestamp");
				CharacterItem character = Player.Instance.GetCharacter(charId);
				if(character != null)
					character.UpdateStamina(lastStamina, lastConsumeTimestamp);
			}

			// Both character info and the character list are flagged whenever a stamina section is
			// present, even an empty one.
			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateCharacterList = true;
		}

		_mailToReward.IsRead = true;
		_mailToReward.AttachGet = true;
	}
}

}
