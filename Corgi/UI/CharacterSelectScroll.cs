/*
 * Manages a scrolling grid of character selection slots cloned from a hidden template. Init builds
 * the slot pool once, with at least maxCharacterSlot slots, or more if the player has more
 * characters. The update methods empty all slots and refill them from the player's sorted
 * character list, adding slots when the list outgrows the pool. A slot counts as filled when its
 * owner is set, so owner doubles as the occupied flag. Selecting a slot unselects the rest,
 * centres the chosen one and forwards the selection to this panel's owner.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterSelectScroll : PanelBase 
	{
		/// <summary>
		/// Minimum number of slots that Init builds. Init raises it to the character count when
		/// that is larger.
		/// </summary>
		public int maxCharacterSlot = 8;
		
		public UIGrid grid;
		public UIWrapContent wrapContent;
		public CharacterSelectSlot baseSlot;
	
		/// <summary>
		/// Guards Init so the slots are built only once.
		/// </summary>
		protected bool _init = false;
		protected CharacterSelectSlot selectedSlot = null;
		
		protected List<CharacterSelectSlot> characterSlotList = new List<CharacterSelectSlot>();
		
		/// <summary>
		/// Counts slots that have an owner, meaning filled slots, not the pool size. Example: 10
		/// slots holding 6 characters gives 6.
		/// </summary>
		public int SlotListCount
		{
			get 
			{
				int result = 0;
				foreach (CharacterSelectSlot slot in this.characterSlotList)
				{
					if (slot.owner == null)
					{
						continue;
					}
					result++;
				}
				return result;
			}
		}
		
		public override void Init() 
		{
			if (_init)
			{
				return;
			}

			base.Init();

			// init scroll
			if(wrapContent != null)
			{
				wrapContent.onInitializeItem = OnInitializeItem;
			}
			
			// init scroll slot
			if (baseSlot != null)
			{
				// The template stays hidden, and each clone is activated on its own.
				baseSlot.gameObject.SetActive(false);
			}
			
			if (maxCharacterSlot < Player.Instance.CharList.Count)
			{
				maxCharacterSlot = Player.Instance.CharList.Count;
			}
			
			// make slot
			for (int i = 0; i < maxCharacterSlot; i++)
			{
				// Each clone starts unowned, meaning empty, until AddCharacterSlot fills it.
				GameObject slotObj = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
				slotObj.transform.parent = grid.transform;
				slotObj.transform.localPosition = Vector3.zero;
				slotObj.transform.localScale = Vector3.one;
				slotObj.SetActive(true);
				
				CharacterSelectSlot selectSlot = slotObj.GetComponent<CharacterSelectSlot>();
				selectSlot.owner = null;
				characterSlotList.Add(selectSlot);
			}
			
			grid.Reposition();
			
			_init = true;
		}
	
		public void SetDefaultSelectSlot()
		{
			if (this.characterSlotList.Count == 0)
			{
				return;
			}
			
			// Hands selection to the first slot's own OnSelectSlot.
			this.characterSlotList[0].OnSelectSlot();
		}
		
		public void SelectSlot(int slotIndex)
		{
			// Indices at or beyond the slot count are ignored.
			if (this.characterSlotList.Count <= slotIndex)
			{
				return;
			}

			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				slot.UnSelect();
			}

			if (this.characterSlotList[slotIndex] != null)
			{
				this.characterSlotList[slotIndex].OnSelectSlot();
			}
		}

		public void SelectSlot(string charId)
		{
			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				// Selects every slot with that id, not only the first one.
				if (slot.characterId == charId)
				{
					slot.OnSelectSlot();
				}
			}
		}

		/// <summary>
		/// Empties every slot but keeps its GameObject for reuse. selectedSlot is left unchanged.
		/// </summary>
		public void Reset()
		{
			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				slot.owner = null;
				slot.SetCharacterPortrait(null);
				slot.SetFlagship(false);
			}
		}
		
		public void UpdateCharacterPortrait()
		{
			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				if (slot.owner == null)
				{
					continue;
				}
				
				// Looks the character up by its stored id so that portraits follow changes to the
				// player's characters.
				CharacterItem charItem = Player.Instance.GetCharacter(slot.characterId);
				if (charItem != null)
				{
					slot.SetCharacterPortrait(charItem.PortraitName);
				}
			}
		}
		
		/// <summary>
		/// Unlike UpdateCharacterList, this always rebuilds the slots and then selects the first
		/// slot.
		/// </summary>
		public void UpdateCharacterByCS()
		{
			Reset();

			List<CharacterItem> charList = Player.Instance.SortedCharList;
			for (int i = 0; i < charList.Count; i++)
			{
				AddCharacterSlot(i, charList[i]);
			}

			if (wrapContent != null)
			{
				wrapContent.SortBasedOnScrollMovement();
			}

			if (selectedSlot != null)
			{
				selectedSlot.GetComponent<UICenterOnChild>().enabled = true;
				selectedSlot.GetComponent<UICenterOnChild>().Recenter();
			}

			this.SetDefaultSelectSlot();
		}
		
		public void UpdateCharacterList()
		{
			// Skipped when the number of filled slots already matches the character count, so a
			// change that keeps the count leaves the slots as they were.
			if (Player.Instance.CharList.Count == this.SlotListCount)
			{
				return;
			}
			
			Reset();

			List<CharacterItem> charList = Player.Instance.SortedCharList;
			for (int i = 0; i < charList.Count; i++)
			{
				AddCharacterSlot(i, charList[i]);
			}
			
			if (wrapContent != null)
			{
				wrapContent.SortBasedOnScrollMovement();
			}
			
			if (selectedSlot != null)
			{
				selectedSlot.GetComponent<UICenterOnChild>().enabled = true;
				selectedSlot.GetComponent<UICenterOnChild>().Recenter();
			}
		}

		public void AddCharacterSlot(int slotIndex, CharacterItem characterItem)
		{
			// Grows the pool by one slot when the index is past the end. Example: with 8 slots,
			// index 8 creates a ninth.
			if (this.characterSlotList.Count <= slotIndex)
			{
				GameObject slotObj = GameObject.Instantiate(this.baseSlot.gameObject) as GameObject;
				slotObj.transform.parent = grid.transform;
				slotObj.transform.localPosition = Vector3.zero;
				slotObj.transform.localScale = Vector3.one;
				slotObj.SetActive(true);
				
				CharacterSelectSlot selectSlot = slotObj.GetComponent<CharacterSelectSlot>();
				selectSlot.owner = null;
				characterSlotList.Add(selectSlot);
				
				grid.Reposition();
			}
			
			// Fills the first unowned slot and stops. After Reset, calls made in index order fill
			// the slots in order.
			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				if (slot.owner != null)
				{
					continue;
				}
				
				slot.owner = gameObject;
				slot.slotIndex = slotIndex;
				slot.characterId = characterItem.Id;
				slot.characterType = characterItem.CharType;
				slot.SetCharacterPortrait(characterItem.PortraitName);
				
				if (characterItem.IsFlagShip)
				{
					slot.SetFlagship(true);
				}
				break;
			}
		}
		
		public void OnSelectCharacterSlot(GameObject sender)
		{
			CharacterSelectSlot selectSlot = sender.GetComponent<CharacterSelectSlot>();
			if (selectSlot == null)
			{
				return;
			}
			
			// Selecting the current slot again does nothing, so the owner is not notified twice.
			if (this.selectedSlot == selectSlot)
			{
				return;
			}

			this.selectedSlot = selectSlot;
			foreach (CharacterSelectSlot slot in this.characterSlotList)
			{
				if (slot.gameObject == sender)
				{
					continue;
				}
				
				// 센터 제거
				if (slot.GetComponent<UICenterOnChild>() != null)
				{
					slot.GetComponent<UICenterOnChild>().enabled = false;
				}
				
				slot.UnSelect();
				LeanTween.scale(slot.gameObject, new Vector2(1, 1), 0.1f);
			}

			// 센터 설정
			if (selectSlot.GetComponent<UICenterOnChild>() == null)
			{
				selectSlot.gameObject.AddComponent<UICenterOnChild>();
			}
			
			selectSlot.GetComponent<UICenterOnChild>().enabled = true;
			selectSlot.GetComponent<UICenterOnChild>().Recenter();
			LeanTween.scale(selectSlot.gameObject, new Vector2(1, 1), 0.2f);
			
			if (owner != null)
			{
				// Forwards the sender to the owner. DontRequireReceiver avoids an error when no
				// handler exists.
				owner.SendMessage("OnSelectCharacterSlot", sender, SendMessageOptions.DontRequireReceiver);
			}
		}

		void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			// wrapIndex : wrap object - index
			// realIndex : actual index
		}
	}
}
