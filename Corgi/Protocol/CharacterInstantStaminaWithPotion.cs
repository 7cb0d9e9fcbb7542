/*
 * Uses a stamina potion item through the server and applies the result. Consumed resources, then
 * per-character stamina, then item changes are written into Player state. Character list, info,
 * resources and inventory are all marked for reload.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 캐릭터 스태미나 포션 사용.
// ==============================================

namespace Corgi.Protocol
{
	public class CharacterInstantStaminaWithPotion : CorgiRequest
	{
		/// <summary>
		/// Holds what UpdateItemChanges returned for this response; it is only set once PostProcess
		/// runs.
		/// </summary>
		private ItemChanges _itemChanges;
		
		/// <summary>
		/// Sends only itemCode. Which characters change is taken from the response's staminaResult
		/// entries, not from this request.
		/// </summary>
		public CharacterInstantStaminaWithPotion (long itemCode, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/instantStaminaWithPotion";
			
			Params.AddField ("itemCode", itemCode);
			validateParams (Params);		
		}
		
		/// <summary>
		/// Same as above, with characterId added to name the target character.
		/// </summary>
		public CharacterInstantStaminaWithPotion (long itemCode, string characterId, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/instantStaminaWithPotion";
			
			Params.AddField ("itemCode", itemCode);
			Params.AddField ("characterId", characterId);
			validateParams (Params);		
		}

		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;
			
			JSONObject consumeObj = CorgiJson.ParseObject (r["result"], "consumeResult");
			Singleton<Player>.Instance.UpdateConsumeResult (consumeObj);
						
			// staminaResult is optional; without it, only resources and item changes are applied.
			if (CorgiJson.IsValid (r["result"], "staminaResult") == true) 
			{
				List<JSONObject> staminaList = CorgiJson.ParseArray (r["result"], "staminaResult");
				
				foreach (JSONObject obj in staminaList) 
				{
					string characterId = CorgiJson.ParseString (obj, "characterId");
					int currentStamina = CorgiJson.ParseInt (obj, "currentStamina");
					long lastConsumeTimestamp = CorgiJson.ParseLong (obj, "lastConsumeTimestamp");
					int lastStamina = CorgiJson.ParseInt (obj, "lastStamina");
					
					CharacterItem charItem = Singleton<Player>.Instance.GetCharacter (characterId);
					// Like the point refill, this stores lastStamina rather than currentStamina,
					// together with lastConsumeTimestamp.
					if (charItem != null)
						charItem.UpdateStamina (lastStamina, lastConsumeTimestamp);
				}		
			}
			
			JSONObject itemListObj = CorgiJson.ParseObject (r["result"], "itemChanges");
			_itemChanges = ApiPostProcessor.UpdateItemChanges (itemListObj);
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterList = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
			// The inventory is marked as well, because the response's item changes were applied
			// above.
			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
		}
	}
} // Corgi
