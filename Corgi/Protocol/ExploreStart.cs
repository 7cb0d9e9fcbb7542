/*
 * Starts an exploration with a list of characters, in two variants that hit different endpoints.
 * ExploreStart derives its explore code from the dungeon group and sends a normal or heroic group
 * type. ExploreStartS2 takes the explore code from the caller and sends it. Both PostProcess
 * methods apply the returned character states and stamina, then register a push notice for the
 * explore code when the game-alert option is on.
 */
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 탐험 시작.
// ==============================================

namespace Corgi.Protocol
{
	public class ExploreStart : CorgiRequest
	{
		private List<string> _charList;
		private long _dungeonGroupCode;
		private long _exploreCode;

		public ExploreStart (bool isHeroic, long dungeonGroupCode, List<string> charList, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/exploreStart";
			
			_dungeonGroupCode = dungeonGroupCode;
			_charList = charList;
			
			// If no explore spec matches the group code, _exploreCode stays 0, and that 0 is what
			// the push registration receives later.
			SpecExploreInfo Spec = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode( dungeonGroupCode );
			if(null != Spec)
				_exploreCode = Spec.code;
			
			// Only the strings "normal" and "heroic" are sent; isHeroic picks between them.
			string groupType = "normal";
			if (isHeroic) 
				groupType = "heroic";
			
			JSONObject charObj = new JSONObject ();
			foreach (string character in charList) 
			{
				charObj.AddField (character);
			}
			
			Params.AddField ("dungeonGroupType", groupType);
			Params.AddField ("dungeonGroupCode", dungeonGroupCode);
			Params.AddField ("characters", charObj);
			validateParams (Params);
		}
		
		public List<string> CharList {
			get { return _charList; }
		}
		
		public long DungeonGroupCode {
			get { return _dungeonGroupCode; }
		}
		
		public long ExploreCode {
			get { return _exploreCode; }
		}

		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;

			string exploreId = CorgiJson.ParseString (r["result"], "exploreId");
			List<JSONObject> charList = CorgiJson.ParseArray (r["result"], "characters");
			
			// Character explore states are applied before stamina; both are read from the same
			// result object.
			Singleton<Player>.Instance.UpdateExploreCharacterState (charList);
			Singleton<Player>.Instance.UpdateStminaResult (r["result"]);
			
			// 네이티브 알림.
			if (Singleton<OptionManager>.Instance.OptionValues.alimGame) 
			{
				// The explore code comes from the constructor's spec lookup, not from the
				// response.
				Singleton<CorgiHiveHelper>.Instance.RegisterPushDungeonExplore (ExploreCode);
			}
		}
	}
	
	public class ExploreStartS2 : CorgiRequest
	{
		private List<string> _charList;
		private long _dungeonGroupCode;
		private long _exploreCode;

		/// <summary>
		/// Unlike ExploreStart, no spec lookup happens and no group type is sent; the caller's
		/// exploreCode is sent and stored as is.
		/// </summary>
		public ExploreStartS2 ( long exploreCode, long dungeonGroupCode, List<string> charList, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/exploreStartS2";
			
			_dungeonGroupCode = dungeonGroupCode;
			_exploreCode = exploreCode;
			_charList = charList;
			
			JSONObject charObj = new JSONObject ();
			foreach (string character in charList) 
			{
				charObj.AddField (character);
			}
			
			Params.AddField ("exploreCode", exploreCode);
			Params.AddField ("dungeonGroupCode", dungeonGroupCode);
			Params.AddField ("characters", charObj);
			validateParams (Params);
		}

		
		public List<string> CharList {
			get { return _charList; }
		}
		
		public long DungeonGroupCode {
			get { return _dungeonGroupCode; }
		}
		
		public long ExploreCode {
			get { return _exploreCode; }
		}

		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;

			string exploreId = CorgiJson.ParseString (r["result"], "exploreId");
			List<JSONObject> charList = CorgiJson.ParseArray (r["result"], "characters");
			
			// Same handling as ExploreStart; the push uses the exploreCode the caller passed in.
			Singleton<Player>.Instance.UpdateExploreCharacterState (charList);
			Singleton<Player>.Instance.UpdateStminaResult (r["result"]);
			
			// 네이티브 알림.
			if (Singleton<OptionManager>.Instance.OptionValues.alimGame) 
			{
				Singleton<CorgiHiveHelper>.Instance.RegisterPushDungeonExplore (ExploreCode);
			}
		}
	}
}   // Corgi
