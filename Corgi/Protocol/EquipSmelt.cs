/*
 * Smelts an equip via "/equip/smelt", sending only its id. PostProcess keeps the raw "equip",
 * "itemChanges" and "consumeResult" objects in public fields and rebuilds the returned equip. It
 * updates the owning character if the response names one the player has. Afterwards inventory,
 * character and resource views are flagged for refresh, and achievement, feat and VIP state are
 * updated from the same result.
 */
using UnityEngine;
using System;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    //제련
    public class EquipSmelt : CorgiRequest
    {
        private EquipItem _cachedItem = null;
        private EquipItem _resultEquip = null;

        private ResourceResult _resourceResult = null;

        public JSONObject equipJson = null;
        public JSONObject itemChanges = null;
        public JSONObject consumeResult = null;

        /// <summary>
        /// item must be non-null because its Id is read at once.
        /// </summary>
        public EquipSmelt(EquipItem item, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/smelt";

            _cachedItem = item;
            Params.AddField("equipId", item.Id);
            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            // Public raw JSON; the player's inventory and resources are not changed from these
            // here.
            equipJson = CorgiJson.ParseObject(jsonData["result"], "equip");
            itemChanges = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            consumeResult = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            // Only a present "equip" object sets resultEquip; otherwise no slot is overwritten
            // below.
            if (equipJson != null)
            {
                var equipItem = new EquipItem();
                var ret = equipItem.InitObject(equipJson);
                // A failed InitObject triggers an assertion but the item is still used.
                if (!ret) DebugUtils.Assert(false);
                _resultEquip = equipItem;
            }

            CharacterItem ci = null;
            var itemCharacter = CorgiJson.ParseObject(jsonData["result"], "character");
            // Skipped when the response has no usable "character" object.
            if (itemCharacter != null && itemCharacter.type != JSONObject.Type.NULL)
            {
                string characterId = CorgiJson.ParseString(itemCharacter, "characterId");
                ci = Singleton<Player>.Instance.GetCharacter(characterId);
                // A character id unknown locally is ignored.
                if (ci != null)
                {
                    ci.Load(itemCharacter);
                    if (_resultEquip != null)
                    {
                        // Placed after Load so the smelted equip is what the slot holds afterward.
                        ci.SetEquip(_resultEquip, _resultEquip.EquipType);
                    }
                    // Recomputed after SetEquip so the smelt result counts in the stats.
                    ci.OnUpdateStat(false);
                    ci.OnUpdateEquip();
                }
            }

            // Flags only; the views are not redrawn here.
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
            //Smelt 로 인해 VIP 5 관련 업데이트 강제로 적용해 준다.
            Singleton<Player>.Instance.VipStateInfo.Update(jsonData["result"]);
        }
    }
}
