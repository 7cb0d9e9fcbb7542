/*
 * Builds the abyss entry and completion requests. AbyssEnter sends the trying flag and the
 * character codes, then refreshes abyss info when the result carries an "abyss" object. AbyssDone
 * sends the last cleared floor and the combat log, then applies item changes, rewards,
 * achievements, feats and abyss info. It keeps the item changes and reward result for callers to
 * read through its properties.
 */
using System.Collections.Generic;

using Corgi.GameLogic;

namespace Corgi.Protocol
{
   public class AbyssEnter : CorgiRequest
    {
        public AbyssEnter(bool isTrying ,List<string> charList, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "abyss/enter";

            // Each character code is added to one JSONObject, which is sent as the "characters"
            // field.
            JSONObject chars = new JSONObject();
            foreach (string charCode in charList)
            {
                chars.AddField(charCode);
            }

            Params.AddField("isTrying", isTrying);
            Params.AddField("characters", chars);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject res = req.Response;
            JSONObject result = res["result"];

            // Abyss info is only updated when the server includes it.
            if(result.HasField("abyss"))
            {
                JSONObject abyssObj = CorgiJson.ParseObject(result, "abyss");
                ApiPostProcessor.UpdateAbyssInfo(abyssObj);
            }
        }
    }

    public class AbyssDone : CorgiRequest
    {
        private int _lastClearFloor;
        private ResourceResult _resourceResult;
        private ItemChanges _itemChanges;

        public AbyssDone(int lastClearFloor, JSONObject combatLog, CorgiRequestCallback callback) : base(callback)
        {
            Url = "abyss/done";

            Params.AddField("lastClearFloor", lastClearFloor);
            // The combat log is sent under the field name "liver".
            Params.AddField("liver", combatLog);

            // Kept so callers can read the floor back through LastClearFloor.
            _lastClearFloor = lastClearFloor;

            validateParams(Params);
        }

        public int LastClearFloor
        {
            get
            {
                return _lastClearFloor;
            }
        }

        public ResourceResult ResourceResult
        {
            get
            {
                return _resourceResult;
            }
        }

        public ItemChanges ItemChanges
        {
            get
            {
                return _itemChanges;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject res = req.Response;

            // The parsed results are kept in fields so the callback can read them through
            // ItemChanges and ResourceResult.
            JSONObject itemChanges = CorgiJson.ParseObject(res["result"], "itemChanges");
            JSONObject rewardResult = CorgiJson.ParseObject(res["result"], "rewardResult");

            _itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
            _resourceResult = ApiPostProcessor.UpdateRewardResult(rewardResult);
            ApiPostProcessor.UpdateAchievement(res["result"]);
            ApiPostProcessor.UpdateFeat(res["result"]);

            JSONObject result = res["result"];

            // As in AbyssEnter, abyss info is refreshed only when present.
            if (result.HasField("abyss"))
            {
                JSONObject abyssObj = CorgiJson.ParseObject(result, "abyss");
                ApiPostProcessor.UpdateAbyssInfo(abyssObj);
            }
        }

        public override void ProcessError(string msg)
        {
            base.ProcessError(msg);
        }
    }
}
