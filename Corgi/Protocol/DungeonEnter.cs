/*
 * Builds the request that enters a dungeon with a list of character ids, optionally with a
 * partner. The partner may be a friend or a suggested player; its id goes under a field chosen by
 * the relation, and its hash is always sent.
 */
using System.Collections.Generic;
using Corgi.GameLogic;

// ==============================================
// 던전 시작.
// ==============================================

namespace Corgi.Protocol
{
	public class DungeonEnter : CorgiRequest
	{
		private Partner _partner = null;
		private DungeonJoinRelation _relation = DungeonJoinRelation.None;		

		public DungeonEnter (long dungeonCode, List<string> charList, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/enter";

			Params.AddField ("dungeonCode", dungeonCode);
			JSONObject charObj = new JSONObject ();
			// Each character id is added to the characters object in list order.
			foreach (string character in charList) 
			{
				charObj.AddField (character);
			}
			
			Params.AddField ("characters", charObj);
			validateParams (Params);
		}	
		
		/// <summary>
		/// Needs a partner that has both a Hash and a Character, as the assert below checks; a null
		/// partner throws at that line.
		/// </summary>
		public DungeonEnter (long dungeonCode, List<string> charList, DungeonJoinRelation relation, Partner partner, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/enter";
			
			DebugUtils.Assert (partner.Hash != null && partner.Character != null);
			
			Params.AddField ("dungeonCode", dungeonCode);
			
			_relation = relation;
			_partner = partner;
			
			JSONObject charObj = new JSONObject ();
			foreach (string character in charList) 
			{
				charObj.AddField (character);
			}
			
			Params.AddField ("characters", charObj);
			// Friend sends friendId, Suggest sends suggestId, and any other relation, such as
			// None, sends neither.
			if (relation == DungeonJoinRelation.Friend)
				Params.AddField ("friendId", _partner.Id);
			else if (relation == DungeonJoinRelation.Suggest)
				Params.AddField ("suggestId", _partner.Id);
			
			// The hash is sent for every relation, including None.
			Params.AddField ("hash", _partner.Hash);
			validateParams (Params);
		}
		
		/// <summary>
		/// Sends only the dungeon code and a fixed characters object instead of a list supplied by
		/// the caller.
		/// </summary>
		public DungeonEnter (long dungeonCode, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/enter";
			
			Params.AddField ("dungeonCode", dungeonCode);
			JSONObject charObj = new JSONObject ();
			charObj.AddField ("");
			
			Params.AddField ("characters", charObj);
			validateParams (Params);
		}		
		
		public Partner Partner {
			get { return _partner; }
			set { _partner = value; }
		}
	}
}  // Corgi
