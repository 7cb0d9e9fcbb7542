/*
 * Claims the attachments of all mails in one request, passing the delete flag to the server as
 * given. It applies the same optional reward, item and stamina sections as a single-mail claim.
 * Unlike MailReward, it changes no local Mail objects.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{

public class MailRewardAll : CorgiRequest
{
	private ResourceResult _resourceResult;
	private ItemChanges _itemChanges;

	public MailRewardAll(bool delete, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "mail/rewardAll";
		Params.AddField( "delete", delete);
		validateParams(Params);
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

		// A missing section leaves ResourceResult or ItemChanges null for the callback to check.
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
			List<JSONObject> staminaList = CorgiJson.ParseArray(response["result"], "staminaResult");
			// Entries with unknown character ids are ignored. Every other character gets
			// lastStamina and lastConsumeTimestamp.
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

			GamePhaseManager.Instance.InvalidateCharacterInfo = true;
			GamePhaseManager.Instance.InvalidateCharacterList = true;
		}
	}
}

}
