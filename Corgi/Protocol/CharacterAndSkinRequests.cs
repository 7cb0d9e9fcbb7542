/*
 * Builds the character equipment, skill, upgrade and skin requests, and after a response arrives
 * folds the returned data back into the cached Player state. Each constructor sets Url, fills
 * Params and then calls validateParams. Equip, skill and upgrade keep the character id in a field,
 * because PostProcess (run after base.PostProcess with the response) needs it to find the cached
 * CharacterItem and reload it from the returned character object. Those three then raise
 * GamePhaseManager invalidate flags so the affected screens reload; the skin requests only update
 * skins and resources.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 플레이어 캐릭터.
// ==============================================
namespace Corgi.Protocol
{
	public class CharacterEquip : CorgiRequest
	{
		/// <summary>
		/// Kept so PostProcess can find the same cached character after the response; the response
		/// is not used to find it.
		/// </summary>
		private string _characterId = string.Empty;
		
		public CharacterEquip (string characterId, string[] itemIds, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/equip";
			_characterId = characterId;
			
			Params.AddField ("characterId", characterId);
			// Maps each equip slot to an item id. The key for index i is the i-th name returned by
			// Enum.GetNames for EquipType, lowercased. So itemIds must follow that order and must
			// not have more entries than EquipType has names, or enumNames[i] throws.
			JSONObject equipClot = new JSONObject ();
			// One JSON null is shared by every empty slot, so a null entry in itemIds still sends
			// its key, with a null value, instead of leaving it out.
			JSONObject noEquip = new JSONObject (JSONObject.Type.NULL);			
			string[] enumNames = Enum.GetNames (typeof (EquipType));
			for (int safeCounter = 0; safeCounter < itemIds.Length; ++safeCounter)
			{
				if (itemIds[safeCounter] != null)
				{
					equipClot.AddField (enumNames[safeCounter].ToLower (), itemIds[safeCounter]);
				}
				else
				{
					equipClot.AddField (enumNames[safeCounter].ToLower (), noEquip);
				}
			}
		
			Params.AddField ("equipEdit", equipClot);
			validateParams (Params);
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject enrolResult = req.Response;
			
			JSONObject characterData = CorgiJson.ParseObject (enrolResult["result"], "character");
			// Skipped when the result has no character or it is JSON null; the invalidate flags
			// below are still set in that case.
			if ((characterData != null) && (characterData.type != JSONObject.Type.NULL))
			{
				// If the character is not in the local Player cache, the returned data is dropped.
				CharacterItem character = Singleton<Player>.Instance.GetCharacter (_characterId);
				if (character != null)
				{
					// Load must run first so the stat and equipment refreshes that follow read the
					// new server data.
					character.Load (characterData);
					character.OnUpdateStat (false);
					character.OnUpdateEquip ();
				}
			}
			
			// Set unconditionally, so character info and inventory reload even when no character
			// object came back.
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
		}
	}
	
	public class CharacterSkillbook : CorgiRequest
	{
		private string _characterId = string.Empty;
		
		public CharacterSkillbook (string characterId, string[] skillbookIds, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/skill";
			_characterId = characterId;
			
			Params.AddField ("characterId", characterId);
			JSONObject skillClot = new JSONObject ();
			JSONObject noEquip = new JSONObject (JSONObject.Type.NULL);
			// Fixed keys for three skill slots, so more than three skillbookIds throws at
			// skillKeyNames[i]. Example: {"a", null} sends skill0 = "a", skill1 = null and no
			// skill2 key.
			string[] skillKeyNames = new string[] {"skill0", "skill1", "skill2"};
			for (int safeCounter = 0; safeCounter < skillbookIds.Length; ++safeCounter)
			{
				if (skillbookIds[safeCounter] != null)
				{
					skillClot.AddField (skillKeyNames[safeCounter], skillbookIds[safeCounter]);
				}
				else
				{
					skillClot.AddField (skillKeyNames[safeCounter], noEquip);
				}
			}
		
			Params.AddField ("skillEdit", skillClot);
			validateParams (Params);
		}
		
		/// <summary>
		/// Works the same way as the equip PostProcess, but only character info is invalidated, not
		/// the inventory.
		/// </summary>
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject enrolResult = req.Response;
			
			JSONObject characterData = CorgiJson.ParseObject (enrolResult["result"], "character");
			if ((characterData != null) && (characterData.type != JSONObject.Type.NULL))
			{
				CharacterItem character = Singleton<Player>.Instance.GetCharacter (_characterId);
				if (character != null)
				{
					character.Load (characterData);
					character.OnUpdateStat (false);
					character.OnUpdateEquip ();
				}
			}
			
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
		}
	}
	
	public class CharacterUpgrade : CorgiRequest
	{
		private string _characterId = string.Empty;
		
		public CharacterUpgrade (string characterId, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/upgrade";
			
			Params.AddField ("characterId", characterId);
			validateParams (Params);
			
			// Stored after validateParams; PostProcess reads it only when the response arrives, so
			// the order here does not matter.
			_characterId = characterId;
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject result = req.Response;
			
			JSONObject characterData = CorgiJson.ParseObject (result["result"], "character");
			if ((characterData != null) && (characterData.type != JSONObject.Type.NULL))
			{
				CharacterItem character = Singleton<Player>.Instance.GetCharacter (_characterId);
				if (character != null)
				{
					character.Load (characterData);
					character.OnUpdateStat (false);
					character.OnUpdateEquip ();
				}
			}
			
			// Applies the resources spent on the upgrade to Player, whether or not a character
			// object came back.
			JSONObject consumeObj = CorgiJson.ParseObject (result["result"], "consumeResult");
			Singleton<Player>.Instance.UpdateConsumeResult (consumeObj);
			
			// Applies the item additions and removals reported in the response through
			// ApiPostProcessor.
			JSONObject itemListObj = CorgiJson.ParseObject (result["result"], "itemChanges");
			ApiPostProcessor.UpdateItemChanges (itemListObj);
			
			// Resources, character info and inventory are all marked, because an upgrade response
			// can change each of them.
			Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
			Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
			Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;			
		}
	}
	
	public class SkinBuyGold : CorgiRequest
	{
		private string _characterId = string.Empty;
		private long _skinCode = 0;
		
		public SkinBuyGold (string characterId, long skinCode, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/skinBuyByGold";
			
			Params.AddField ("characterId", characterId);
			Params.AddField ("skinCode", skinCode);
			validateParams (Params);
			
			_characterId = characterId;
			_skinCode = skinCode;
		}
		
		/// <summary>
		/// Lets the callback tell which skin was requested, since the codes from the response are
		/// only pushed into Player.
		/// </summary>
		public long SkinCode {
			get { return _skinCode; }
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject enrolResult = req.Response;
			
			JSONObject skinChanges = CorgiJson.ParseObject (enrolResult["result"], "skinChanges");
			// Only codes listed under skinChanges.add are added. A missing or null skinChanges
			// skips the loop, but consumeResult below is still applied.
			if (skinChanges != null && skinChanges.type != JSONObject.Type.NULL && CorgiJson.IsValid (skinChanges, "add"))
			{
				List<long> addSkinCodes = CorgiJson.ParseArrayLong (skinChanges, "add");
				for (int safeCounter = 0; safeCounter < addSkinCodes.Count; ++safeCounter)
				{
					Singleton<Player>.Instance.AddSkin (addSkinCodes [safeCounter]);
				}
			}
			
			JSONObject consumeObj = CorgiJson.ParseObject (enrolResult["result"], "consumeResult");
			Singleton<Player>.Instance.UpdateConsumeResult (consumeObj);
		}
	}
	
	public class SkinChange : CorgiRequest
	{
		private string _characterId = string.Empty;
		private long _skinCode = 0;
		
		public SkinChange (string characterId, long skinCode, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/character/skinChange";

			Params.AddField ("characterId", characterId);
			Params.AddField ("skinCode", skinCode);
			validateParams (Params);
			
			_characterId = characterId;
			_skinCode = skinCode;
		}
		
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject enrolResult = req.Response;
			
			// The skin code comes from the server's result, not from _skinCode, so the cached
			// character ends up with whatever skin the server reports.
			long skinCode = CorgiJson.ParseLong (enrolResult["result"], "skin");
			// If the character is not cached, nothing is changed.
			CharacterItem character = Singleton<Player>.Instance.GetCharacter (_characterId);
			if (character != null)
				character.SkinCode = skinCode;
		}
	}
}  // Corgi
