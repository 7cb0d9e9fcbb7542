/*
 * Wraps the equip-enhance server calls. A constructor picks the endpoint and fills Params, and
 * PostProcess reads the "result" object of the response. The raw "equip", "itemChanges" and
 * "consumeResult" objects are kept in public fields, and the returned equip is rebuilt as an
 * EquipItem. If the response names a character, that character is reloaded and re-equipped.
 * Afterwards the inventory, character and resource views are flagged for refresh, and achievement,
 * feat and VIP state are updated from the same result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class EquipEnhance : CorgiRequest
    {
        /// <summary>
        /// Set only in PostProcess from the "success" field, so it reads false until a response has
        /// been processed.
        /// </summary>
        private bool _isSuccess = false;
        /// <summary>
        /// Stays null when the response carries no "equip" object.
        /// </summary>
        private EquipItem _resultEquip = null;

        /// <summary>
        /// Raw JSON exposed as-is; PostProcess here does not pass itemChanges or consumeResult to
        /// the player model.
        /// </summary>
        public JSONObject itemChanges = null;
        public JSONObject consumeResult = null;
        public JSONObject equipJson = null;

        /// <summary>
        /// Single-material form posting to "/equip/enhance"; the boost flags go out under the keys
        /// "useBoost" and "useBoostItem".
        /// </summary>
        public EquipEnhance(string itemId, string sourceItemId, bool isBoost, bool useBoostItem,CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/enhance";

            Params.AddField("itemId", itemId);
            Params.AddField("sourceItemId", sourceItemId);
            Params.AddField("useBoost", isBoost);
            Params.AddField("useBoostItem", useBoostItem);
            validateParams(Params);
        }

        /// <summary>
        /// Multi-material form posting to "/equip/enhanceS2". It uses different key names
        /// ("equipId", "boost", "boostItem") from the "/equip/enhance" constructors.
        /// </summary>
        public EquipEnhance(string itemId, List<string> sourceItemList, 
            List<long> fortuneEquipList, bool isBoost, bool useBoostItem, 
            CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/enhanceS2";

            Params.AddField("equipId", itemId);
            Params.AddField("boost", isBoost);
            Params.AddField("boostItem", useBoostItem);
            JSONObject sourceIdsData = new JSONObject();
            // Each id is appended without a key, in list order. Both lists must be non-null,
            // because foreach over a null list throws.
            foreach (string sourceID in sourceItemList)
            {
                sourceIdsData.AddField(sourceID);
            }

            Params.AddField("materials", sourceIdsData);

            JSONObject fortuneIdsData = new JSONObject();
            foreach (long fortuneID in fortuneEquipList)
            {
                fortuneIdsData.AddField(fortuneID);
            }
            Params.AddField("fortuneEquips", fortuneIdsData);

            validateParams(Params);
        }

        //훈련소에서 사용할 강화 안보내도 되는 함수이다
        public EquipEnhance(string itemId, bool isBoost, bool useBoostItem, CorgiRequestCallback callback)
            : base(callback)
        {
            // Same endpoint as the first constructor, but no "sourceItemId" key is sent at all.
            Url = "/equip/enhance";

            Params.AddField("itemId", itemId);
            Params.AddField("useBoost", isBoost);
            Params.AddField("useBoostItem", useBoostItem);
            validateParams(Params);
        }

        public EquipItem resultEquip
        {
            get
            {
                return _resultEquip;
            }
        }

        public bool IsSuccess
        {
            get
            {
                return _isSuccess;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            equipJson = CorgiJson.ParseObject(jsonData["result"], "equip");
            itemChanges = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            consumeResult = CorgiJson.ParseObject(jsonData["result"], "consumeResult");
            _isSuccess = CorgiJson.ParseBool(jsonData["result"], "success");

            // Only a non-null equip object produces a result equip; otherwise resultEquip keeps
            // its earlier value, which is null on a fresh request.
            if (equipJson != null)
            {
                var equipItem = new EquipItem();
                var ret = equipItem.InitObject(equipJson);
                // A failed InitObject only raises an assertion, and the partly initialised item is
                // still stored as the result.
                if (!ret) DebugUtils.Assert(false);
                _resultEquip = equipItem;
            }

            CharacterItem ci = null;
            var itemCharacter = CorgiJson.ParseObject(jsonData["result"], "character");
            // Both a missing "character" field and an explicit JSON null skip the character
            // update.
            if (itemCharacter != null && itemCharacter.type != JSONObject.Type.NULL)
            {
                string characterId = CorgiJson.ParseString(itemCharacter, "characterId");
                ci = Singleton<Player>.Instance.GetCharacter(characterId);
                // A character id unknown to the local Player is ignored without error.
                if (ci != null)
                {
                    ci.Load(itemCharacter);
                    if (_resultEquip != null)
                    {
                        // Runs after Load, so the slot for this EquipType ends up holding the item
                        // parsed from this response.
                        ci.SetEquip(_resultEquip, _resultEquip.EquipType);
                    }
                    // Stats and equip are recomputed only after the slot change, so they reflect
                    // the new equip.
                    ci.OnUpdateStat(false);
                    ci.OnUpdateEquip();
                }
            }

            // These only set flags; nothing is redrawn here.
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

            // Achievement, feat and VIP state all read the same "result" object.
            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
            //Enhance 로 인해 VIP 5 관련 업데이트 강제로 적용해 준다.
            Singleton<Player>.Instance.VipStateInfo.Update(jsonData["result"]);
        }
    }
}
