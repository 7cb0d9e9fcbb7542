/*
 * Defines three soul-stone requests: enhancing a stone, and equipping or unequipping one on a
 * trinket. Each constructor sets a relative Url and form fields, then calls validateParams.
 * PostProcess runs base.PostProcess first and then reads the response's "result" object. It
 * applies item changes and the consume result to the shared Player singleton, builds a new item
 * from the returned object, and reloads the matching character if the server sent one. It then
 * raises the GamePhaseManager invalidate flags and refreshes achievements, feats and VIP state
 * from the same result.
 */
using System.Collections.Generic;


namespace Corgi.Protocol
{
	public class SoulStone_Enhance : CorgiRequest
	{
		/// <summary>
		/// Holds the enhanced stone parsed from the response; it stays null until PostProcess has
		/// run, so callers should read it only from the callback.
		/// </summary>
		public GameLogic.SoulStoneItem SoulStone;   

		public SoulStone_Enhance(string soulStoneId, CorgiRequestCallback callback)
			: base(callback)
		{
			this.Url = "soulStone/enhance";
			this.Params.AddField("soulStoneId", soulStoneId);
			this.validateParams(this.Params);
		}
		
		/// <summary>
		/// The order matters: item changes and consume results go into Player before the character
		/// is reloaded, and the UI flags are raised after all state is updated.
		/// </summary>
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;
			
			// All three lookups read from data["result"], using the keys "soulStone",
			// "itemChanges" and "consumeResult".
			JSONObject js_item = CorgiJson.ParseObject(data["result"], "soulStone");   
			JSONObject js_changeSet = CorgiJson.ParseObject(data["result"], "itemChanges");
			JSONObject js_consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");
			
			SoulStone = new GameLogic.SoulStoneItem();			
			// A failed InitObject only fires the debug assert, and SoulStone stays assigned to the
			// partly initialised object.
			if(false == SoulStone.InitObject(js_item))
				DebugUtils.Assert(false);
			
			ApiPostProcessor.UpdateItemChanges(js_changeSet);
			
			Singleton<GameLogic.Player>.Instance.UpdateConsumeResult(js_consumeResult);
			
			GameLogic.CharacterItem character = null;
			
			JSONObject js_character = CorgiJson.ParseObject(data["result"], "character");				
			// The character is refreshed only when a non-JSON-null "character" object is present
			// and its characterId matches a character Player already holds; otherwise this block
			// is skipped without error.
			if(null != js_character && JSONObject.Type.NULL != js_character.type)
			{
				string item_id = CorgiJson.ParseString(js_character, "characterId");	
				character = Singleton<GameLogic.Player>.Instance.GetCharacter(item_id);
				if(null != character)
				{
					// Load runs first so that OnUpdateStat and OnUpdateEquip recompute from the
					// server's new character data.
					character.Load(js_character);
					character.OnUpdateStat(false);
					character.OnUpdateEquip();
				}
			}
			
			// These flags are set whether or not a character was found, so the inventory,
			// character info and resource views redraw after every successful enhance.
			Singleton<UI.GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<UI.GamePhaseManager>.Instance.InvalidateCharacterInfo = true;	  
			Singleton<UI.GamePhaseManager>.Instance.InvalidateResource = true;
			
			ApiPostProcessor.UpdateAchievement(data["result"]);
			ApiPostProcessor.UpdateFeat(data["result"]);
			
			Singleton<GameLogic.Player>.Instance.VipStateInfo.Update(data["result"]);
		}		
	}
	
	/// <summary>
	/// Equips a soul stone on a trinket. Unlike the enhance request, it keeps the rebuilt trinket,
	/// the resource result and the item changes in properties for the callback.
	/// </summary>
	public class SoulStone_Equip : CorgiRequest
	{
		private GameLogic.EquipItem	_cachedItem;
		private GameLogic.EquipItem	_resultEquip;
		private GameLogic.ResourceResult _resourceResult;
		private GameLogic.ItemChanges	_itemChanges;
		
		public SoulStone_Equip(string trinketId, string soulStoneId, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "soulStone/equip";
			// The constructor takes trinketId first but adds soulStoneId first; the two fields are
			// sent together in the form.
			this.Params.AddField("soulStoneId", soulStoneId);			
			this.Params.AddField("trinketId", trinketId);
			
			this.validateParams(this.Params);			
		}
				
		public GameLogic.EquipItem resultEquip
		{
			get{ return _resultEquip;}
		}
		
		public GameLogic.ResourceResult ResourceResult {
			get { return _resourceResult; }	
		}
		
		public GameLogic.ItemChanges ItemChanges {
			get { return _itemChanges; }
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;

			JSONObject js_result = CorgiJson.ParseObject(data["result"], "trinket");   
			JSONObject js_changeSet = CorgiJson.ParseObject(data["result"], "itemChanges");
			JSONObject js_consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");								

			// The values returned by these updates are kept so ResourceResult and ItemChanges can
			// expose them after the request completes.
			_itemChanges = ApiPostProcessor.UpdateItemChanges(js_changeSet);
			
			_resourceResult = Singleton<GameLogic.Player>.Instance.UpdateConsumeResult(js_consumeResult);

			List<JSONObject> update = null;
			if(CorgiJson.IsValid(js_changeSet, "update")) 
				update = CorgiJson.ParseArray(js_changeSet, "update");
			// The result item is built from the "trinket" object, so resultEquip is the trinket as
			// it stands with the stone attached, not the stone itself.
			_resultEquip = new GameLogic.EquipItem();			
			if(false == _resultEquip.InitObject(js_result))
				DebugUtils.Assert(false);
			
			GameLogic.CharacterItem character = null;
			
			JSONObject js_character = CorgiJson.ParseObject(data["result"], "character");				
			if(null != js_character && JSONObject.Type.NULL != js_character.type)
			{
				string item_id = CorgiJson.ParseString(js_character, "characterId");	
				character = Singleton<GameLogic.Player>.Instance.GetCharacter(item_id);
				if(null != character)
				{
					character.Load(js_character);
					// After Load, SetEquip places the rebuilt trinket into the slot named by its
					// EquipType, so the character holds this new instance before stats are
					// recomputed.
					if(null != _resultEquip)
						character.SetEquip(_resultEquip, _resultEquip.EquipType);
					character.OnUpdateStat(false);
					character.OnUpdateEquip();
				}
			}
			
			Singleton<UI.GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<UI.GamePhaseManager>.Instance.InvalidateCharacterInfo = true;			
			Singleton<UI.GamePhaseManager>.Instance.InvalidateResource = true;
			
			ApiPostProcessor.UpdateAchievement(data["result"]);		
			ApiPostProcessor.UpdateFeat(data["result"]);
			
			Singleton<GameLogic.Player>.Instance.VipStateInfo.Update(data["result"]);			
		}
	}
	
	/// <summary>
	/// Removes the stone from a trinket using only trinketId; the response is handled exactly as in
	/// SoulStone_Equip, with the returned trinket replacing the character's equipped copy.
	/// </summary>
	public class SoulStone_UnEquip : CorgiRequest
	{
		private GameLogic.EquipItem	_cachedItem;
		private GameLogic.EquipItem	_resultEquip;
		private GameLogic.ResourceResult _resourceResult;
		private GameLogic.ItemChanges	_itemChanges;
		
		public SoulStone_UnEquip(string trinketId, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "soulStone/unEquip";			
			this.Params.AddField("trinketId", trinketId);
			
			this.validateParams(this.Params);			
		}
			
		public GameLogic.EquipItem resultEquip
		{
			get{ return _resultEquip;}
		}
		
		public GameLogic.ResourceResult ResourceResult {
			get { return _resourceResult; }	
		}
		
		public GameLogic.ItemChanges ItemChanges {
			get { return _itemChanges; }
		}
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			
			JSONObject data = req.Response;
			
			JSONObject js_result = CorgiJson.ParseObject(data["result"], "trinket");   
			
			JSONObject js_changeSet = CorgiJson.ParseObject(data["result"], "itemChanges");
			JSONObject js_consumeResult = CorgiJson.ParseObject(data["result"], "consumeResult");											
			
			_itemChanges = ApiPostProcessor.UpdateItemChanges(js_changeSet);
			
			_resourceResult = Singleton<GameLogic.Player>.Instance.UpdateConsumeResult(js_consumeResult);
			
			List<JSONObject> update = null;
			if(CorgiJson.IsValid(js_changeSet, "update")) 
				update = CorgiJson.ParseArray(js_changeSet, "update");
			// resultEquip is the trinket after removal, rebuilt from the response's "trinket"
			// object.
			_resultEquip = new GameLogic.EquipItem();			
			if(false == _resultEquip.InitObject(js_result))
				DebugUtils.Assert(false);			
			
			GameLogic.CharacterItem character = null;
			
			JSONObject js_character = CorgiJson.ParseObject(data["result"], "character");				
			if(null != js_character && JSONObject.Type.NULL != js_character.type)
			{
				string item_id = CorgiJson.ParseString(js_character, "characterId");	
				character = Singleton<GameLogic.Player>.Instance.GetCharacter(item_id);
				if(null != character)
				{
					character.Load(js_character);
					if(null != _resultEquip)
						character.SetEquip(_resultEquip, _resultEquip.EquipType);
					character.OnUpdateStat(false);
					character.OnUpdateEquip();
				}
			}
			
			Singleton<UI.GamePhaseManager>.Instance.InvalidateInventory = true;
			Singleton<UI.GamePhaseManager>.Instance.InvalidateCharacterInfo = true;			
			Singleton<UI.GamePhaseManager>.Instance.InvalidateResource = true;
			
			ApiPostProcessor.UpdateAchievement(data["result"]);		
			ApiPostProcessor.UpdateFeat(data["result"]);
			
			Singleton<GameLogic.Player>.Instance.VipStateInfo.Update(data["result"]);						
		}
	}	
}
