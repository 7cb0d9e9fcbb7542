/*
 * Reports a finished dungeon run (dungeon id and code, turn count and the liver JSON) and applies
 * the rewards. The rewards, item changes and character experience results are kept in fields for
 * the callback to read. On an error other than a timeout it shows a retry/cancel dialog. Retry
 * resends this same object; cancel runs the callback directly.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

// ==============================================
// 던전 완료.
// ==============================================

namespace Corgi.Protocol
{
	public class DungeonDone : CorgiRequest
	{
		private long _dungeonCode = 0;
		private ResourceResult _resourceResult = null;
		private ItemChanges _itemChanges;
		private List<CharacterExpResult> _charRewards = null;
		private JSONObject _liver = null;
		/// <summary>
		/// Stays 0 unless the response carries a valid long under timeElasped.
		/// </summary>
		private long _timeElasped = 0;
		
		public DungeonDone (string dungeonId, long dungeonCode, int turnCount, JSONObject liver, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/done";
						
			_dungeonCode = dungeonCode;
			_liver = liver;
			
			Params.AddField ("dungeonId", dungeonId);
			Params.AddField ("dungeonCode", dungeonCode);
			Params.AddField ("turnCount", turnCount);
			Params.AddField ("liver", liver);
			validateParams (Params);
		}
		
		public long DungeonCode {
			get { return _dungeonCode; }
		}	
				
		public ResourceResult ResourceResult {
			get { return _resourceResult; }
		}
		
		public ItemChanges ItemChanges {
			get { return _itemChanges; }
		}
		
		public List<CharacterExpResult> CharRewards {
			get { return _charRewards; }
		}
				
		public long TimeElasped {
			get { return _timeElasped; }
		}

		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;

			// All three parts are read before any of them is applied. The order below applies
			// items, then resource rewards, then character rewards, then dungeon progress,
			// achievements and feats.
			JSONObject itemObjs = CorgiJson.ParseObject (r["result"], "itemChanges");
			JSONObject addObj = CorgiJson.ParseObject (r["result"], "rewardResult");
			List<JSONObject> charList = CorgiJson.ParseArray (r["result"], "characterRewards");
			
			if (CorgiJson.IsValidLong (r["result"], "timeElasped"))
				_timeElasped = CorgiJson.ParseLong (r["result"], "timeElasped");
			
			_itemChanges = ApiPostProcessor.UpdateItemChanges (itemObjs);
			_resourceResult = ApiPostProcessor.UpdateRewardResult (addObj);
			_charRewards = Singleton<Player>.Instance.UpdateCharacterReward (charList);
			
			// Progress is recorded under the dungeon code given to the constructor, not one read
			// from the response.
			Singleton<Player>.Instance.UpdateDungeonProcess (_dungeonCode);
			ApiPostProcessor.UpdateAchievement (r["result"]);
			ApiPostProcessor.UpdateFeat (r["result"]);
		}
		
		public override void ProcessError (string msg)
		{			
			base.ProcessError (msg);

			// Runs after the base error handling. A timeout returns here, so no retry dialog is
			// shown for it.
			if (_resultCode == CodeType.ERROR_TIMEOUT) return;
			
			var dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI ();
			string message = Singleton<CorgiStaticStringData>.Instance.GetString (LangStringType.system, "dungeonDoneError");
			// With no dialog UI, nothing is shown and this method does not invoke the callback.
			if (dialogUI != null) 
				dialogUI.ShowDialog (message, DialogType.RetryCancel, new Dialog.DialogHandler (RetryDungeonDone));
		}
		
		public void RetryDungeonDone (DialogAnswerType dialogAnswer)
		{
			if (dialogAnswer == DialogAnswerType.Retry) 
			{
				// Resends this same object, so its Params (including liver and turnCount) go again
				// unchanged, and PostProcess or ProcessError run again on the new result.
				Singleton<CorgiClient>.Instance.Request (this);
			} 
			else if (dialogAnswer == DialogAnswerType.Disconnected) 
			{
				// A disconnect answer is handed on as a reconnect request.
				ReconnectHandler (DialogAnswerType.Reconnect);
			} 
			else 
			{
                // Any other answer gives up. The Battle guide condition is removed and the
                // callback receives this request, whose result properties may still be null after
                // the failure.
                Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.Battle);

				if (Callback != null)
					Callback (this);
				else
					DebugUtils.Assert (false);
			}
		}
	}
} // Corgi
