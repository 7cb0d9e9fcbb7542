/*
 * Asks the server to refill one character's stamina paid with points, then applies the response.
 * Resources spent are applied to Player first. Next, each entry of the staminaResult array updates
 * its cached character and is also passed to the VIP state. Finally the character list, character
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
	public class CharacterChargeStaminaWithFp : CorgiRequest
	{
		public CharacterChargeStaminaWithFp (string characterId, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/instantStaminaWithFp";
			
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
				int lastStamina = CorgiJson.ParseInt (obj, "lastStamina");
				long lastConsumeTimestamp = CorgiJson.ParseLong (obj, "lastConsumeTimestamp");
				
				// Stamina is set from lastStamina together with lastConsumeTimestamp, not from
				// currentStamina. An id with no cached character skips this step but still reaches
				// the VIP update below.
				CharacterItem charItem = Singleton<Player>.Instance.GetCharacter (characterId);
				if (charItem != null)
					charItem.UpdateStamina (lastStamina, lastConsumeTimestamp);
				
				// 스태미너 리셋 카운트~~
				var vipState = Singleton<Player>.Instance.VipStateInfo;
				// The VIP state reads every stamina entry, whether or not its character was found.
				vipState.Update (obj);
			}
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterList = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
		}
	}
} // Corgi
