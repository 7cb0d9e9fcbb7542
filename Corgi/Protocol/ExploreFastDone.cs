/*
 * Finishes an exploration instantly via "/dungeon/exploreInstant" or its S2 endpoint; the two
 * classes are otherwise identical. PostProcess applies the "consumeResult" cost to the player and
 * keeps the result for ResourceResult. It then updates explorer states from "characters" and flags
 * only resource views for refresh. The response is read only for consumed resources and character
 * states.
 */
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class ExploreFastDone : CorgiRequest
    {
        private ResourceResult _resourceResult = null;

        public ExploreFastDone(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreInstant";

            Params.AddField("exploreId", exploreId);

            validateParams(Params);
        }

        public ResourceResult ResourceResult
        {
            get
            {
                return _resourceResult;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            // The cost is read from "consumeResult"; no item changes or rewards are read here.
            var consumeJsonData = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            _resourceResult = Singleton<Player>.Instance.UpdateConsumeResult(consumeJsonData);

            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);

            // Only the resource view is flagged, since the other views are not touched by this
            // response.
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
        }
    }

    /// <summary>
    /// Same as ExploreFastDone except for the "/dungeon/exploreInstantS2" URL.
    /// </summary>
    public class ExploreFastDoneS2 : CorgiRequest
    {
        private ResourceResult _resourceResult = null;

        public ExploreFastDoneS2(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreInstantS2";

            Params.AddField("exploreId", exploreId);

            validateParams(Params);
        }

        public ResourceResult ResourceResult
        {
            get
            {
                return _resourceResult;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            var consumeJsonData = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            _resourceResult = Singleton<Player>.Instance.UpdateConsumeResult(consumeJsonData);

            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);

            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
        }
    }
}
