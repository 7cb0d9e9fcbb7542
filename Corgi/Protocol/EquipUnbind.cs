/*
 * Sends an item id to "/equip/unbind". It then applies the returned consumed resources and item
 * changes to the player and flags the resource and inventory views for refresh.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    public class EquipUnbind : CorgiRequest
    {
        private ResourceResult _resourceResult = null;
        private ItemChanges _itemChanges;

        public EquipUnbind(string itemId, CorgiRequestCallback callback)
            : base(callback)
        {
            Url = "/equip/unbind";

            // Uses the "itemId" key, unlike the requests that send "equipId".
            Params.AddField("itemId", itemId);
            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
            var jsonData = req.Response;

            var consumeJsonData = CorgiJson.ParseObject(jsonData["result"], "consumeResult");

            // Consumed resources are applied before item changes, and both results are kept in
            // private fields.
            _resourceResult = Singleton<Player>.Instance.UpdateConsumeResult(consumeJsonData);

            var addItemsJsonData = CorgiJson.ParseObject(jsonData["result"], "itemChanges");
            _itemChanges = ApiPostProcessor.UpdateItemChanges(addItemsJsonData);
            
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
            Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
        }
    }
}
