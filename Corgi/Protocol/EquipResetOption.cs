/*
 * Asks the server to reset one option of an equip, chosen by index, via "/equip/resetOption".
 * PostProcess keeps the "equip", "itemChanges" and "consumeResult" objects as raw public JSON and
 * rebuilds the equip as an EquipItem. When the response names a known character, that character is
 * reloaded, the new equip is put in its slot and its stats are refreshed. It then flags views for
 * refresh and updates achievement, feat and VIP state.
 */
using UnityEngine;
using System;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class EquipResetOption : CorgiRequest
    {
        private EquipItem _cachedItem = null;
        private EquipItem _resultEquip = null;

        private ResourceResult _resourceResult = null;

        public JSONObject equipJson = null;
        public JSONObject itemChanges = null;
        public JSONObject consumeResult = null;

        /// <summary>
        /// item must be non-null; index is sent unchanged, with no range check here.
        /// </summary>
        public EquipResetOption(EquipItem item, int index, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/resetOption";

            _cachedItem = item;
            Params.AddField("equipId", item.Id);
            Params.AddField("index", index);
            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            // These public fields are not applied to the player in this method.
            equipJson = CorgiJson.ParseObject(jsonData["result"], "equip");
            itemChanges = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            consumeResult = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            // Without an "equip" object, resultEquip stays null and no slot is overwritten below.
            if (equipJson != null)
            {
                var equipItem = new EquipItem();
                var ret = equipItem.InitObject(equipJson);
                // A failed InitObject only asserts; the item is still stored.
                if (!ret) DebugUtils.Assert(false);
                _resultEquip = equipItem;
            }

            CharacterItem ci = null;
            var itemCharacter = CorgiJson.ParseObject(jsonData["result"], "character");
            // Skipped when "character" is absent or JSON null.
            if (itemCharacter != null && itemCharacter.type != JSONObject.Type.NULL)
            {
                string characterId = CorgiJson.ParseString(itemCharacter, "characterId");
                ci = Singleton<Player>.Instance.GetCharacter(characterId);
                // A character id not held by the local Player is ignored.
                if (ci != null)
                {
                    ci.Load(itemCharacter);
                    if (_resultEquip != null)
                    {
                        // Runs after Load so the reset equip is what the slot holds afterward.
                        ci.SetEquip(_resultEquip, _resultEquip.EquipType);
                    }
                    // Recomputed after the slot change so the reset option counts in the stats.
                    ci.OnUpdateStat(false);
                    ci.OnUpdateEquip();
                }
            }

            // Flags only; nothing is redrawn here.
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;

            ApiPostProcessor.UpdateAchievement(jsonData["result"]);
            ApiPostProcessor.UpdateFeat(jsonData["result"]);
            //ResetOption 으로 인해 VIP 5 관련 업데이트 강제로 적용해 준다.
            Singleton<Player>.Instance.VipStateInfo.Update(jsonData["result"]);
        }
    }
}
