/*
 * Asks the server to refill stamina through /character/instantStamina, sending no parameters of
 * its own. The consumed resources are applied to Player, then any returned stamina entries are
 * applied to their cached characters.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 캐릭터의 스태미나를 보석,포인트로 충전.
// ==============================================

namespace Corgi.Protocol
{
	public class CharacterChargeStaminaWithGemAll : CorgiRequest
	{
		public CharacterChargeStaminaWithGemAll (CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/instantStamina";
			
			validateParams (Params);
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;
			
			JSONObject consumeObj = CorgiJson.ParseObject (r["result"], "consumeResult");
			Singleton<Player>.Instance.UpdateConsumeResult (consumeObj);
			
			// The response may lack staminaResult; then only the consumed resources are applied,
			// and the flags below are still set.
			if (CorgiJson.IsValid (r["result"], "staminaResult") == true) 
			{
				List<JSONObject> staminaList = CorgiJson.ParseArray (r["result"], "staminaResult");			
				foreach (JSONObject obj in staminaList) 
				{
					string characterId = CorgiJson.ParseString (obj, "characterId");
					// Stamina is set from currentStamina with lastConsumeTimestamp. Entries whose
					// character is not cached are skipped.
					int currentStamina = CorgiJson.ParseInt (obj, "currentStamina");
					long lastConsumeTimestamp = CorgiJson.ParseLong (obj, "lastConsumeTimestamp");
					CharacterItem charItem = Singleton<Player>.Instance.GetCharacter (characterId);
					if (charItem != null)
						charItem.UpdateStamina (currentStamina, lastConsumeTimestamp);
				}
			}				
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterList = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
		}
	}
}  // Corgi
