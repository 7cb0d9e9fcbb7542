/*
 * Equips a relic on a character and reloads that character from the returned JSON, recomputing its
 * stats. It then updates achievement and feat badges and flags character info for redraw.
 */
using UnityEngine;
using System;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
public class RelicEquip : CorgiRequest
{
	public RelicEquip(string relicId, string charId, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/relic/equip";

		Params.AddField("relicId", relicId);
		Params.AddField("characterId", charId);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		JSONObject result = null;
		string charId = null;
		CharacterItem character = null;

		result = CorgiJson.ParseObject(response["result"], "character");
		// A missing or JSON-null character, or an id the player does not hold, skips the reload,
		// and the badge and flag updates still run.
		if( result != null && result.type != JSONObject.Type.NULL )
		{
			charId = CorgiJson.ParseString(result, "characterId");
			character = Player.Instance.GetCharacter(charId);
			if( character != null )
			{
				character.Load(result);
				character.OnUpdateStat(false);
			}
		}

		ApiPostProcessor.UpdateAchievement(response["result"]);
		ApiPostProcessor.UpdateFeat(response["result"]);

		GamePhaseManager.Instance.InvalidateCharacterInfo = true;
	}
}

}
