/*
 * Requests fusing the jewel given by jewelCode into an equip via "/equip/jewel". PostProcess
 * applies item changes and consumed resources to the player. It then searches the "update" list of
 * those item changes for the first entry whose itemType is "equip" and treats it as the resulting
 * equip. If the response names a character, that character is reloaded and given the result equip.
 * Views are then flagged for refresh, and achievement, feat and VIP state are updated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class EquipJewelFusion : CorgiRequest
    {
        private EquipItem _cachedItem = null;
        private EquipItem _resultEquip = null;

        private ResourceResult _resourceResult = null;
        private ItemChanges _itemChanges;

        /// <summary>
        /// item must be non-null, since its Id is read at once.
        /// </summary>
        public EquipJewelFusion(EquipItem item, long jewelCode, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/jewel";

            _cachedItem = item;
            Params.AddField("equipId", item.Id);
            Params.AddField("jewelCode", jewelCode);
            validateParams(Params);
        }

        public EquipItem resultEquip
        {
            get
            {
                return _resultEquip;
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
            var jsonData = req.Response;

            var addItemsJsonData = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            var consumeJsonData = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            // Unlike EquipEnhance, item changes and consumed resources are applied to the player
            // model here, and the results are kept for the caller.
            _itemChanges = ApiPostProcessor.UpdateItemChanges(addItemsJsonData);
            _resourceResult = Singleton<Player>.Instance.UpdateConsumeResult(consumeJsonData);

            List<JSONObject> updateJsonDataList = null;
            // Without an "update" array the list stays null and the loop below never runs.
            if (CorgiJson.IsValid(addItemsJsonData, "update") == true)
            {
                updateJsonDataList = CorgiJson.ParseArray(addItemsJsonData, "update");
            }

            var equipItem = new EquipItem();
            
            // Holds the type of the last entry examined, so after a full scan without a match it
            // is never "equip".
            var resultItemType = string.Empty;
            // Stops at the first "equip" entry; for [jewel, equip, equip] the second element is
            // used and the third is ignored.
            for (int i = 0; updateJsonDataList != null && i < updateJsonDataList.Count; ++i) {
                resultItemType = CorgiJson.ParseString(updateJsonDataList[i], "itemType");
                if (resultItemType == "equip") {
                    var ret = equipItem.InitObject(updateJsonDataList[i]);
                    // A failed InitObject only asserts; the loop still breaks and the item is
                    // still used as the result.
                    if (!ret) DebugUtils.Assert(false);
                    break;
                }
            }

            // If no equip entry is found, _resultEquip is null and the equip slot is not
            // overwritten below.
            _resultEquip = resultItemType == "equip" ? equipItem : null;

            CharacterItem ci = null;
            var itemCharacter = CorgiJson.ParseObject(jsonData["result"], "character");
            // A missing or JSON-null "character" field skips reloading and re-equipping.
            if (itemCharacter != null && itemCharacter.type != JSONObject.Type.NULL)
            {
                string characterId = CorgiJson.ParseString(itemCharacter, "characterId");
                ci = Singleton<Player>.Instance.GetCharacter(characterId);
                if (ci != null)
                {
                    // Load comes before SetEquip, so the slot ends up holding the equip found in
                    // "update".
                    ci.Load(itemCharacter);
                    if (_resultEquip != null)
                    {
                        ci.SetEquip(_resultEquip, _resultEquip.EquipType);
                    }
                    // Stats are recomputed after the slot change so they include the new jewel.
                    ci.OnUpdateStat(false);
                    ci.OnUpdateEquip();
                }
            }

            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

            // Achievement, feat and VIP state read the same "result" object.
            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
            //Jewel Fusion 으로 인해 VIP 5 관련 업데이트 강제로 적용해 준다.
            Singleton<Player>.Instance.VipStateInfo.Update(jsonData["result"]);
        }
    }
}
