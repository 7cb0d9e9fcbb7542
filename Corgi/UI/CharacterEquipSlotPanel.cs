/*
 * Drives the row of equipment slots for the selected character and runs a one-button suggest-equip
 * flow. SetCharacterInfo fills each slot from the character, treating a slot's position in
 * slotList as its EquipType; clicking a slot opens the equip dialog for that type, or the relic
 * dialog. The suggest-equip coroutine sorts the player's inventory per slot type and keeps items
 * that beat the current ones. It may pause to ask about an unbound binding item through the item
 * tooltip, whose OK and Cancel callbacks end the wait. A CharacterEquip request is sent only if
 * the result differs from the current loadout.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterEquipSlotPanel : PanelBase
    {
		/// <summary>
		/// The index of a slot in this list is cast to EquipType, so list order must follow the
		/// EquipType values.
		/// </summary>
		public List<InventorySlot> slotList = new List<InventorySlot>();
		public InventorySlot relicSlot = null;

		private CharacterItem cachedCharacterItem = null;
		/// <summary>
		/// Guards against starting the coroutine twice. _isProcessSuggestEquipByBindType is true
		/// while the coroutine waits for the tooltip's answer, and _selectedSuggestEquipItem is the
		/// item being asked about; Cancel sets it to null.
		/// </summary>
		private bool _isProcessSuggestEquip = false;
		private bool _isProcessSuggestEquipByBindType = false;
		private EquipItem _selectedSuggestEquipItem = null;
		/// <summary>
		/// Static because the static CompareItem needs the character to judge items against; it is
		/// set just before sorting.
		/// </summary>
		private static CharacterItem _compareCharacterItem = null;
		/// <summary>
		/// Slot types for which the player declined a binding item in this run; later binding
		/// candidates of those types are skipped without asking. Cleared at the start of each run.
		/// </summary>
		private List<EquipType> m_listIgnoreSuggestEquipType = new List<EquipType>();

		private CharacterEquipEditInfo _characterEditInfo = null;

		void OnDestroy()
        {
			cachedCharacterItem = null;
			_characterEditInfo = null;
		}

        public override void Init()
        {
            base.Init();

			int pos = 0;
			foreach (InventorySlot slot in slotList)
			{
				if (slot == null)
				{
					continue;
				}
				slot.Clear();
				slot.onClickSlot = OnClickSlot;
				pos += 1;
			}

			if (relicSlot != null)
            {
				relicSlot.onClickSlot = OnClickRelicSlot;
				relicSlot.IsRelic = true;
				relicSlot.Clear();
            }

        }

		/// <summary>
		/// Drops the edit copy, then refills every slot from characterItem. The equip effect plays
		/// only when a slot's item changed while the same character stays shown and the equip
		/// dialog is closed, so switching characters or equipping from the open dialog does not
		/// flash every slot.
		/// </summary>
		public void SetCharacterInfo(CharacterItem characterItem)
		{
			_characterEditInfo = null;
			CharacterItem prevCharacter = this.cachedCharacterItem;
			this.cachedCharacterItem = characterItem;
			bool isChangedItem = (prevCharacter != characterItem) ? true : false;

			int pos = 0;
			foreach (InventorySlot slot in slotList)
			{
				if (slot == null)
				{
					continue;
				}
				EquipType et = (EquipType)pos;
				EquipItem curInventoryItem = characterItem.GetEquipItem(et);
				// Read before slot.Clear() so the old item can be compared with the new one.
				EquipItem prevInventoryItem = slot.InventoryItem as EquipItem;
				slot.Clear();
				if (curInventoryItem != null)
				{
					slot.SetItem(curInventoryItem);
					slot.ShowSetBonusEffect(curInventoryItem, characterItem);
					if (prevInventoryItem != curInventoryItem && isChangedItem == false)
					{
						EquipDialog equipDialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();
						if (equipDialog != null && equipDialog.IsOpen == false)
						{
							slot.ShowEquipEffect(CorgiLayer.EffectLayer);
						}						
					}
				}
				pos += 1;
			}

			// The relic slot is cleared when the character has no relic; otherwise it shows the
			// relic without its name.
			if (cachedCharacterItem.RelicItem == null)
            {
				relicSlot.Clear();
            }
            else
            {
				relicSlot.ShowItemName = false;
				relicSlot.SetItem(cachedCharacterItem.RelicItem);
			}
		}
		public void SetFriendInfo(Friend friend)
        {
        }

		void OnClickRelicSlot(InventorySlot senderSlot)
        {
			// Clicks are ignored while a friend's character is viewed and before any character has
			// been set.
			if (CharacterSceneManager.SelectedFriendCharacter != null)
			{
				return;
			}

			if (cachedCharacterItem == null)
			{
				return;
			}

			if (senderSlot == null)
			{
				return;
			}

			RelicDialog relicDialog = Singleton<GamePhaseManager>.Instance.GetRelicDialog();
			if (relicDialog != null)
			{
				relicDialog.Active = true;
				relicDialog.StartWithCahracterCode(cachedCharacterItem.Code);
			}
		}

		void OnClickSlot(InventorySlot senderSlot)
		{
			if (CharacterSceneManager.SelectedFriendCharacter != null)
            {
				return;
            }

			if (cachedCharacterItem == null)
			{
				return;
			}

			if (senderSlot == null)
			{
				return;
			}

			EquipDialog equipDialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();
			if (equipDialog != null)
			{
				// Counts the entries before the clicked slot, null ones included, to turn the slot
				// into an EquipType; for example, clicking the third entry gives 2.
				int equipTypeValue = 0;
				foreach (InventorySlot slot in slotList)
				{
					if (slot == senderSlot)
					{
						break;
					}
					equipTypeValue += 1;
				}
				equipDialog.Active = true;
				equipDialog.selectedEquipType = (EquipType)equipTypeValue;
				equipDialog.SetCharacterInfo(cachedCharacterItem);

				equipDialog.Open();
			}
		}

		public void OnClickSuggestEquipButton()
        {
			if (cachedCharacterItem == null)
			{
				return;
			}

			// Returns at once while a run is already in progress.
			if (_isProcessSuggestEquip)
            {
				return;
            }

			StartCoroutine("ProcessSuggestEquip");
		}


		/// <summary>
		/// Returns -1 when a beats b for the cached character and 0 otherwise; it never returns 1.
		/// The selection loop still checks each candidate against the current pick with IsBetter.
		/// </summary>
		static int CompareItem(EquipItem a, EquipItem b)
        {
			if (a.IsBetter(_compareCharacterItem, b) == true)
            {
				return -1;
            }
			return 0;
		}

		/// <summary>
		/// Can run over several frames when it waits for the player. The current items go into
		/// equipItemList indexed later by (int)EquipType, so Weapon through HonorFlag must be 0 to
		/// 7 in the order added here.
		/// </summary>
		IEnumerator ProcessSuggestEquip() {
			m_listIgnoreSuggestEquipType.Clear();

			_isProcessSuggestEquip = true;

			CharacterItem charInst = cachedCharacterItem;

			List<EquipItem> equipItemList = new List<EquipItem>();
			equipItemList.Add(charInst.GetEquipItem(EquipType.Weapon));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Armor));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Cloak));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Trinket));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Helmet));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Glove));
			equipItemList.Add(charInst.GetEquipItem(EquipType.Boots));
			equipItemList.Add(charInst.GetEquipItem(EquipType.HonorFlag));

			List<IInventoryItem> inventoryItemList = Singleton<Player>.Instance.InventoryItemList;

			CharacterEquipEditInfo characterEditInfo = new CharacterEquipEditInfo(charInst);

			_compareCharacterItem = cachedCharacterItem;

			Dictionary<EquipType, List<EquipItem>> collectEquipList = new Dictionary<EquipType, List<EquipItem>>();
			List<EquipItem> sortedEquipList = new List<EquipItem>();

			collectEquipList.Add(EquipType.Weapon, new List<EquipItem>());
			collectEquipList.Add(EquipType.Armor, new List<EquipItem>());
			collectEquipList.Add(EquipType.Cloak, new List<EquipItem>());
			collectEquipList.Add(EquipType.Trinket, new List<EquipItem>());
			collectEquipList.Add(EquipType.Helmet, new List<EquipItem>());
			collectEquipList.Add(EquipType.Glove, new List<EquipItem>());
			collectEquipList.Add(EquipType.Boots, new List<EquipItem>());
			collectEquipList.Add(EquipType.HonorFlag, new List<EquipItem>());

			// Only EquipItems whose type is one of the eight keys are gathered; other inventory
			// items are skipped.
			foreach (IInventoryItem inventoryItem in inventoryItemList)
			{
				EquipItem equipItem = inventoryItem as EquipItem;
				if (equipItem == null)
				{
					continue;
				}

				if (collectEquipList.ContainsKey(equipItem.EquipType) == false)
					continue;

				collectEquipList[equipItem.EquipType].Add(equipItem);
			}

			// Each type's list is sorted, then appended to one flat list that the loop below
			// walks.
			foreach (var keyValue in collectEquipList)
			{
				keyValue.Value.Sort(CompareItem);
				sortedEquipList.AddRange(keyValue.Value);
			}

			for (int i = 0; i < sortedEquipList.Count; i += 1)
				{
					EquipItem equipItem = sortedEquipList[i];
					if (equipItem == null)
					{
						continue;
					}

					if (equipItem.CanEquip(charInst) == false)
					{
						continue;
					}

					// A candidate replaces the pick for its type only if the character can equip
					// it and it beats that pick. Because the pick is updated as the loop runs, a
					// later candidate must beat the earlier winner.
					EquipItem curItem = equipItemList[(int)equipItem.EquipType];
					if (curItem != null)
					{
						if (equipItem.IsBetter(charInst, curItem) == false)
						{
							continue;
						}
					}
					// SUGGEST EQUIP ITEM BIND CHECK START
					_isProcessSuggestEquipByBindType = false;
					// A binding item with no BindingId needs the player's consent, so the tooltip
					// opens and the loop yields each frame until OK or Cancel clears the wait
					// flag. Cancel nulls the selected item and adds its type to the ignore list,
					// so this item and any later one of that type are skipped.
					if (equipItem.IsBinding == true && equipItem.BindingId == null)
					{
						bool isIgnore = false;
						foreach (EquipType et in m_listIgnoreSuggestEquipType)
						{
						    if (et == equipItem.EquipType)
						    {
							    isIgnore = true;
							    break;
						    }
						}
					    if (isIgnore == true)
					    {						
						    continue;
					    }

						// no boundid
						// select and ok -> boudid
						// cancel -> try next item
						ItemTooltipDialog itemTooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
						if (itemTooltip != null)
						{
							_isProcessSuggestEquipByBindType = true;
							_selectedSuggestEquipItem = equipItem;

							EquipItem baseItem = charInst.GetEquipItem(equipItem.EquipType);

							itemTooltip.Active = true;						
							itemTooltip.SetTooltip(equipItem, cachedCharacterItem, baseItem);
							itemTooltip.onEquipBindClickOk = OnSuggestEquipBindOk;
							itemTooltip.onEquipBindClickCancel = OnSuggestEquipBindCancel;
							itemTooltip.OpenSuggestEquip();
						}

						while (_isProcessSuggestEquipByBindType == true)
						{
							yield return 0;
						}
						if (_selectedSuggestEquipItem == null)
						{
							continue;
						}
					}
					// SUGGEST EQUIP ITEM BIND CHECK END
					
				    equipItemList[(int)equipItem.EquipType] = equipItem;
				}

				// Builds a new Equip for each chosen item into the edit copy; if InitObject fails,
				// the error is logged and the remaining items are not added.
				foreach (EquipItem equipItem in equipItemList)
				{
					if (equipItem == null)
					{
						continue;
					}

					Equip equipInst = new Equip(charInst, equipItem);
					if (equipInst != null)
					{
						if (!equipInst.InitObject(equipItem.Code))
						{
							Debug.LogError("equipInst.InitObject(equipItem.Code) == false : " + equipItem.Code);
							break;
						}
						characterEditInfo.SetEquipItem(equipItem.EquipType, equipInst);
					}
				}

				bool isChangedEquip = false;

				// The eight ids are compared position by position with the character's EquipList,
				// and the first difference marks the loadout as changed. A null in EquipList
				// facing a non-null id counts as a change.
				List<string> equipIds = characterEditInfo.GetEquipIds();

				int equipIndex = 0;
				foreach (string equipId in equipIds)
				{

					if (cachedCharacterItem.EquipList[equipIndex] == null && equipId == null)
					{

					}
					else if (cachedCharacterItem.EquipList[equipIndex] == null && equipId != null)
					{
						isChangedEquip = true;
						break;
					}
					else if (cachedCharacterItem.EquipList[equipIndex].Id != equipId)
					{
						isChangedEquip = true;
						break;
					}
					equipIndex += 1;

				}

				// Only a changed loadout is sent, with all eight ids and null for empty slots.
				if (isChangedEquip == true)
				{
					CorgiClient client = Singleton<CorgiClient>.Instance;
					client.Request(new CharacterEquip(cachedCharacterItem.Id, equipIds.ToArray(), OnCharacterEquipCallback));
				}

			// Cleared whether or not a request went out, so the button works again before the
			// server answers.
			_isProcessSuggestEquip = false;

			yield return 0;
		}

		/// <summary>
		/// On success, resets the suggest-equip state and plays the equip sound; a failed request
		/// returns without touching these fields.
		/// </summary>
		void OnCharacterEquipCallback(CorgiRequest req)
		{
			if (req.IsOk == false)
			{
				return;
			}
			_isProcessSuggestEquip = false;
			_isProcessSuggestEquipByBindType = false;
			_selectedSuggestEquipItem = null;
			SoundHelper.PlayUISound("sound_ui_item_equip");
		}

		void OnSuggestEquipBindOk()
		{
			// Ends the coroutine's wait; _selectedSuggestEquipItem stays set, so the item is
			// taken.
			_isProcessSuggestEquipByBindType = false;
		}
		void OnSuggestEquipBindCancel()
		{
			_isProcessSuggestEquipByBindType = false;

			if (_selectedSuggestEquipItem != null)
            {
				m_listIgnoreSuggestEquipType.Add(_selectedSuggestEquipItem.EquipType);
			}
			_selectedSuggestEquipItem = null;
		}
	}

}
