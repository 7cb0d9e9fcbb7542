/*
 * Gives up a dungeon run. DungeonGiveup sends the dungeon id and stage number and applies any
 * returned rewards, keeping them for the callback. DungeonGiveupIgnoreError sends only the dungeon
 * id, derives from CorgiRequestIgnoreError, and defines no response handling here.
 */
using System.Collections.Generic;
using Corgi.GameLogic;

// ==============================================
// 던전 포기.
// ==============================================

namespace Corgi.Protocol
{
	public class DungeonGiveup : CorgiRequest
	{
		/// <summary>
		/// Stays null unless the response carries rewardResult, so callbacks must check before use.
		/// </summary>
		private ResourceResult _resourceResult = null;
		/// <summary>
		/// Stays null unless the response carries characterRewards.
		/// </summary>
		private List<CharacterExpResult> _charRewards = null;
		
		public DungeonGiveup (string dungeonId, int stage, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/giveup";
			Params.AddField ("dungeonId", dungeonId);
			Params.AddField ("stageNumber", stage);
			validateParams (Params);
		}
		
		public ResourceResult ResourceResult {
			get { return _resourceResult; }
		}
		
		public List<CharacterExpResult> CharRewards {
			get { return _charRewards; }
		}
				
		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;
			
			// Each part is applied only when it is present, so a give-up with no rewards changes
			// neither Player nor these fields.
			if (CorgiJson.IsValid (r["result"], "rewardResult") == true) 
			{
				JSONObject addObj = CorgiJson.ParseObject (r["result"], "rewardResult");
				_resourceResult = ApiPostProcessor.UpdateRewardResult (addObj);
			}
			
			if (CorgiJson.IsValid (r["result"], "characterRewards") == true) 
			{
				List<JSONObject> charList = CorgiJson.ParseArray (r["result"], "characterRewards");
				_charRewards = Singleton<Player>.Instance.UpdateCharacterReward (charList);
			}
		}
	}
	
	public class DungeonGiveupIgnoreError : CorgiRequestIgnoreError
	{
		public DungeonGiveupIgnoreError (string dungeonId, CorgiRequestCallback callback) : base (callback)
		{
			// Uses the same endpoint as DungeonGiveup but sends no stageNumber.
			Url = "/dungeon/giveup";
			Params.AddField ("dungeonId", dungeonId);
			validateParams (Params);
		}
	}
} // Corgi
