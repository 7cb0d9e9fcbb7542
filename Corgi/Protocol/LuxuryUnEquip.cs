/*
 * Removes a luxury piece from an equip item. It posts the equip's Id, applies the returned item
 * changes and cost, and rebuilds the changed equip from the response. If the response names a
 * character the player owns, it reloads that character, sets the equip on it and refreshes its
 * stats and equipment, before the usual refresh flags and the achievement, feat and VIP updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	public class LuxuryUnEquip : CorgiRequest
	{
		private EquipItem _cachedItem;
		
		private EquipItem _resultEquip;
		private ResourceResult 		_resourceResult;
		private ItemChanges 		_itemChanges;
		
		/// <param name="item">
		/// 해제 아이템의 ID를 parameter로 들어 옵니다. 캐릭터 인벤토리의 EquipItem.
		/// </param>
		public LuxuryUnEquip(EquipItem item, CorgiRequestCallback callback) : base(callback)
		{
			this.Url = "/luxury/unEquip";
			
			_cachedItem = item;
			Params.AddField("equipId", item.Id);
			validateParams(Params);
		}

		public EquipItem resultEquip { get { return this._resultEquip; } }
		public ResourceResult ResourceResult	{ get { return this._resourceResult; } }
		public ItemChanges ItemChanges 			{ get { return this._itemChanges; } }
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult = req.Response;

			JSONObject changes = CorgiJson.ParseObject(responseResult["result"], "itemChanges");
			JSONObject dicRewardResult = CorgiJson.ParseObject(responseResult["result"],"consumeResult");
			_itemChanges = ApiPostProcessor.UpdateItemChanges(changes);
			_resourceResult = Player.Instance.UpdateConsumeResult(dicRewardResult);
			
			List<JSONObject> update = null;
			if(CorgiJson.IsValid(changes, "update")){
				update = CorgiJson.ParseArray(changes, "update");
			}
			
			// Only the first update entry whose itemType is equip is used; if none appears,
			// resultEquip stays a freshly constructed EquipItem.
			EquipItem resultEquip = new EquipItem();
			string itemType_ = System.String.Empty;
			for (int i = 0; update != null && i < update.Count; ++i)
			{
				itemType_ = CorgiJson.ParseString(update[i], "itemType");
				if(itemType_ == "equip")
				{
					// A failed InitObject only triggers the assertion; the loop still breaks and
					// that object is kept as the result.
					if(!resultEquip.InitObject(update[i]))
					{
						DebugUtils.Assert(false);
					}
					break;
				}
			}
			
			_resultEquip = resultEquip;
			
			CharacterItem characterItem = null;
			
			JSONObject character = CorgiJson.ParseObject(responseResult["result"], "character");
			// The character node may be missing or JSON null, and either way the character steps
			// are skipped, just as they are when the id is not found on the player.
			if(character != null && character.type != JSONObject.Type.NULL)
			{
				string characterId = CorgiJson.ParseString(character, "characterId");
				characterItem = Player.Instance.GetCharacter(characterId);
				if (characterItem != null) {
					characterItem.Load(character);
					if (_resultEquip != null) {
						characterItem.SetEquip(_resultEquip, _resultEquip.EquipType);
					}
					
					// Stats are recomputed after the new equip has been set and before
					// OnUpdateEquip runs.
					characterItem.OnUpdateStat(false);
					characterItem.OnUpdateEquip();
				}
			}
			
			GamePhaseManager.Instance.InvalidateInventory 		= true;
			GamePhaseManager.Instance.InvalidateCharacterInfo 	= true;
			GamePhaseManager.Instance.InvalidateResource 		= true;
			ApiPostProcessor.UpdateAchievement(responseResult["result"]);
			ApiPostProcessor.UpdateFeat(responseResult["result"]);
			Player.Instance.VipStateInfo.Update(responseResult["result"]);

		}
	}
}
