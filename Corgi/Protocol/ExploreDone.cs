/*
 * Completes an exploration and collects its rewards, in a plain and an S2 variant that differ only
 * in endpoint. PostProcess applies item changes and reward resources, turns "characterRewards"
 * into per-character exp results, and updates explorer states from "characters". Each listed local
 * character is then reloaded and has its stats and equip refreshed, and achievement and feat
 * progress are updated. Unlike the equip requests, no GamePhaseManager invalidation flags or VIP
 * updates are set here.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class ExploreDone : CorgiRequest
    {
        private ResourceResult _resourceResult = null;
        private ItemChanges _itemChanges;
        /// <summary>
        /// Null until PostProcess; holds what UpdateCharacterReward returned.
        /// </summary>
        private List<CharacterExpResult> _charRewards = null;

        public ExploreDone(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreDone";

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

        public ItemChanges ItemChanges
        {
            get
            {
                return _itemChanges;
            }
        }

        public List<CharacterExpResult> CharRewards
        {
            get
            {
                return _charRewards;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            // All three parts of "result" are read before anything is applied.
            var addItemsJsonData = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            var resourceJsonData = CorgiJson.ParseObject(jsonData["result"], "rewardResult");
            var charRewardsListData = CorgiJson.ParseArray(jsonData["result"], "characterRewards");

            // Rewards come from "rewardResult" through UpdateRewardResult, not from a
            // "consumeResult" object.
            _itemChanges = ApiPostProcessor.UpdateItemChanges(addItemsJsonData);
            _resourceResult = ApiPostProcessor.UpdateRewardResult(resourceJsonData);
            _charRewards = Singleton<Player>.Instance.UpdateCharacterReward(charRewardsListData);

            // The same charListData feeds the state update and the reload loop below.
            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);

            // character(주인공)이 explore하면 character의 state는 변경되지 않으나, 장비는 unequip된다. 
            // 이 경우를 대비해 character state 외에 stat도 갱신해 준다.
            foreach (var charData in charListData)
            {
                // Characters not found locally are skipped; found ones load from the same JSON
                // entry used for the state update.
                string uid = CorgiJson.ParseString(charData, "characterId");
                CharacterItem characterItem = Singleton<Player>.Instance.GetCharacter(uid);
                if (characterItem != null)
                {
                    // Load comes first so the stat and equip refresh work from the freshly loaded
                    // data.
                    characterItem.Load(charData);
                    characterItem.OnUpdateStat(false);
                    characterItem.OnUpdateEquip();
                }
            }

            // Achievement and feat read the same "result" object.
            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
        }
    }

    /// <summary>
    /// Same as ExploreDone except for the "/dungeon/exploreDoneS2" URL.
    /// </summary>
    public class ExploreDoneS2 : CorgiRequest
    {
        private ResourceResult _resourceResult = null;
        private ItemChanges _itemChanges;
        private List<CharacterExpResult> _charRewards = null;

        public ExploreDoneS2(string exploreId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/dungeon/exploreDoneS2";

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

        public ItemChanges ItemChanges
        {
            get
            {
                return _itemChanges;
            }
        }

        public List<CharacterExpResult> CharRewards
        {
            get
            {
                return _charRewards;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            var addItemsJsonData = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            var resourceJsonData = CorgiJson.ParseObject(jsonData["result"], "rewardResult");
            var charRewardsListData = CorgiJson.ParseArray(jsonData["result"], "characterRewards");

            // Item changes, reward resources and exp results are applied in the same order as in
            // ExploreDone.
            _itemChanges = ApiPostProcessor.UpdateItemChanges(addItemsJsonData);
            _resourceResult = ApiPostProcessor.UpdateRewardResult(resourceJsonData);
            _charRewards = Singleton<Player>.Instance.UpdateCharacterReward(charRewardsListData);

            var charListData = CorgiJson.ParseArray(jsonData["result"], "characters");
            Singleton<Player>.Instance.UpdateExploreCharacterState(charListData);

            // character(주인공)이 explore하면 character의 state는 변경되지 않으나, 장비는 unequip된다. 
            // 이 경우를 대비해 character state 외에 stat도 갱신해 준다.
            foreach (var charData in charListData)
            {
                // Unknown character ids are skipped; known ones are reloaded and refreshed.
                string uid = CorgiJson.ParseString(charData, "characterId");
                CharacterItem characterItem = Singleton<Player>.Instance.GetCharacter(uid);
                if (characterItem != null)
                {
                    characterItem.Load(charData);
                    characterItem.OnUpdateStat(false);
                    characterItem.OnUpdateEquip();
                }
            }

            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
        }
    }
}
