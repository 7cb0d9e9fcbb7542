/*
 * Cancels an exploration by id, in two variants that differ only in endpoint. Each PostProcess
 * passes the returned "characters" array to the player so the explorers' states are updated. No
 * items, resources or invalidation flags are touched.
 */
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class ExploreCancel : CorgiRequest
    {
        public ExploreCancel(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreCancel";

            Params.AddField("exploreId", exploreId);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            // Only the "characters" array of the result is read.
            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);
        }
    }

    /// <summary>
    /// Same as ExploreCancel except for the "/dungeon/exploreCancelS2" URL.
    /// </summary>
    public class ExploreCancelS2 : CorgiRequest
    {
        public ExploreCancelS2(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreCancelS2";

            Params.AddField("exploreId", exploreId);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);
        }
    }
}
