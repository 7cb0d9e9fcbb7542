/*
 * Asks the server to continue a dungeon run, then applies the spent resources and updates the VIP
 * state and achievements from the response.
 */
using Corgi.GameLogic;

// ==============================================
// 던전 이어하기.
// ==============================================

namespace Corgi.Protocol
{
	public class DungeonContinue : CorgiRequest
	{
		public DungeonContinue (string dungeonId, CorgiRequestCallback callback) : base (callback)
		{
			Url = "/dungeon/continue";
			
			Params.AddField ("dungeonId", dungeonId);
			validateParams (Params);
		}

		protected override void PostProcess (CorgiRequest req)
		{
			base.PostProcess (req);
			JSONObject r = req.Response;
			
			JSONObject rewardObj = CorgiJson.ParseObject (r["result"], "consumeResult");
			ResourceResult resultState = Singleton<Player>.Instance.UpdateConsumeResult (rewardObj);
			
			// Both the VIP state and achievements read the whole result object, not a named
			// sub-field.
			Singleton<Player>.Instance.VipStateInfo.Update (r["result"]);
			Singleton<Player>.Instance.Achievement.UpdateAchievement (r["result"]);
		}		
	}
}  // Corgi
