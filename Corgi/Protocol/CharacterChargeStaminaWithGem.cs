/*
 * Asks the server to refill one character's stamina paid with gems. The consumed resources are
 * applied first, then each staminaResult entry updates its cached character, and then the list,
 * info and resource views are marked for reload.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 캐릭터의 스태미나를 보석,포인트로 충전.
// ==============================================

namespace Corgi.Protocol
{
	public class CharacterChargeStaminaWithGem : CorgiRequest
	{
		public CharacterChargeStaminaWithGem (string characterId, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/instantStaminaWithGem";
			
			Params.AddField ("characterId", characterId);
			validateParams (Params);
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;
			
			JSONObject consumeObj = CorgiJson.ParseObject (r["result"], "consumeResult");
			Singleton<Player>.Instance.UpdateConsumeResult (consumeObj);
			
			List<JSONObject> staminaList = CorgiJson.ParseArray (r["result"], "staminaResult");
			
			foreach (JSONObject obj in staminaList) 
			{
				string characterId = CorgiJson.ParseString (obj, "characterId");
				int currentStamina = CorgiJson.ParseInt (obj, "currentStamina");
				long lastConsumeTimestamp = CorgiJson.ParseLong (obj, "lastConsumeTimestamp");
				// Unlike the point variant, this uses currentStamina with lastConsumeTimestamp.
				// Ids with no cached character are skipped.
				CharacterItem charItem = Singleton<Player>.Instance.GetCharacter (characterId);
				if (charItem != null)
					charItem.UpdateStamina (currentStamina, lastConsumeTimestamp);
			}
			
			// The flags are set even when staminaResult was empty.
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterList = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
		}
	}
}  // Corgi
