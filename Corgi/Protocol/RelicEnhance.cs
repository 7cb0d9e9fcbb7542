/*
 * Enhances one relic, then reloads the affected relic and character from the response, updates
 * achievement and feat badges, and flags character info for redraw. The raw itemChanges and
 * consumeResult objects are only stored in public fields for the caller.
 */
using UnityEngine;
using System;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
public class RelicEnhance : CorgiRequest
{
	public RelicItem ResultRelicItem = null;
	public JSONObject itemChanges = null;
	public JSONObject consumeResult = null;

	public RelicEnhance(string relicId, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/relic/enhance";

		Params.AddField("relicId", relicId);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		JSONObject characterJson = null;
		JSONObject relicJson = null;
		CharacterItem character = null;
		RelicItem relic = null;
		string charId = null;
		string relicId = null;

		itemChanges = CorgiJson.ParseObject(response["result"], "itemChanges");
		consumeResult = CorgiJson.ParseObject(response["result"], "consumeResult");

		relicJson = CorgiJson.ParseObject(response["result"], "relic");
		characterJson = CorgiJson.ParseObject(response["result"], "character");
		if( relicJson != null )
		{
			relicId = CorgiJson.ParseString(relicJson, "relicId");
			// ResultRelicItem becomes null when the id is not among the player's relics, even
			// though the relic JSON was present.
			relic = Player.Instance.GetRelic(relicId);
			if( relic != null )
			{
				relic.Load(relicJson);
			}

			ResultRelicItem = relic;
		}

		// Both a missing key and an explicit JSON null skip the character reload.
		if( characterJson != null && characterJson.type != JSONObject.Type.NULL )
		{
			charId = CorgiJson.ParseString(characterJson, "characterId");
			character = Player.Instance.GetCharacter(charId);
			if( character != null )
			{
				character.Load(characterJson);
				// Stats are recalculated after the load so that derived values follow the newly
				// loaded data.
				character.OnUpdateStat(false);
			}
		}

		ApiPostProcessor.UpdateAchievement(response["result"]);
		ApiPostProcessor.UpdateFeat(response["result"]);

		GamePhaseManager.Instance.InvalidateCharacterInfo = true;
	}
}
}
