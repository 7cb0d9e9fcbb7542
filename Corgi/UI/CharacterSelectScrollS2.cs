/*
 * A variant of the character selection scroll in which a slot counts as filled when its
 * selectScroll points back to this scroll. The character list is either passed in by the caller or
 * read from the player. Init builds the slot pool once from the hidden template, with at least
 * maxCharacterSlot slots. Selecting a slot unselects the other slots, resets their scale, centres
 * the chosen slot and reports its slotIndex to the CharacterInventory given through
 * SetCharacterInven, instead of messaging an owner.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;
using UnityEngine;

namespace Corgi.UI
{
	public class CharacterSelectScrollS2 : PanelBase 
	{
		public int maxCharacterSlot = 8;
		
		public UIGrid grid;
		public UIWrapContent wrapContent;
		public CharacterSelectSlotS2 baseSlot;
	
		protected bool _init = false;
		protected CharacterSelectSlotS2 selectedSlot = null;
		
		protected List<CharacterSelectSlotS2> characterSlotList = new List<CharacterSelectSlotS2>();
		
		/// <summary>
		/// Receives selection callbacks. It is set through SetCharacterInven, and selection still
		/// works when it is not set.
		/// </summary>
		private CharacterInventory characterInven;
		
		/// <summary>
		/// Counts slots whose selectScroll is set, meaning filled slots, not the pool size.
		/// </summary>
		public int SlotListCount
		{
			get 
			{
				int result = 0;
				foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
				{
					if (slot.selectScroll == null)
					{
						continue;
					}
					result++;
				}
				return result;
			}
		}
		
		public void SetCharacterInven(CharacterInventory inven)
		{
			characterInven = inven;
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
				baseSlot.gameObject.SetActive(false);
			}
			
			// Makes sure Init builds at least one slot per character.
			if (maxCharacterSlot < Player.Instance.CharList.Count)
			{
				maxCharacterSlot = Player.Instance.CharList.Count;
			}
			
			// make slot
			for (int i = 0; i < maxCharacterSlot; i++)
			{
				GameObject slotObj = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
				slotObj.transform.parent = grid.transform;
				slotObj.transform.localPosition = Vector3.zero;
				slotObj.transform.localScale = Vector3.one;
				slotObj.SetActive(true);
				
				CharacterSelectSlotS2 selectSlot = slotObj.GetComponent<CharacterSelectSlotS2>();
				selectSlot.selectScroll = null;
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
			
			// Unlike CharacterSelectScroll, this does not call OnSelectSlot and clears
			// selectedSlot. It only unselects the other slots and centres on the first.
			this.selectedSlot = null;
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				if (slot == this.characterSlotList[0])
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
			
			// Expects the template clone to carry a UICenterOnChild component, because none is
			// added here.
			this.characterSlotList[0].GetComponent<UICenterOnChild>().enabled = true;
			this.characterSlotList[0].GetComponent<UICenterOnChild>().Recenter();
		}
		
		public void SelectSlot(int slotIndex)
		{
			if (this.characterSlotList.Count <= slotIndex)
			{
				return;
			}

			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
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
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				// Every matching slot is selected.
				if (slot.characterId == charId)
				{
					slot.OnSelectSlot();
				}
			}
		}

		/// <summary>
		/// Marks every slot empty by clearing selectScroll, and clears its portrait and flagship
		/// mark.
		/// </summary>
		public void Reset()
		{
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				slot.selectScroll = null;
				slot.SetCharacterPortrait(null);
				slot.SetFlagship(false);
			}
		}
		
		public void UpdateCharacterPortrait()
		{
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				if (slot.selectScroll == null)
				{
					continue;
				}
				
				CharacterItem charItem = Player.Instance.GetCharacter(slot.characterId);
				if (charItem != null)
				{
					slot.SetCharacterPortrait(charItem.PortraitName);
				}
			}
		}
		
		/// <summary>
		/// Fills slots in the order of the caller's list rather than the player's sorted list.
		/// Clearing selectedSlot means the next selection is processed even when it is the same
		/// slot as before.
		/// </summary>
		public void UpdateCharacterByCS(List<CharacterItem> charList)
		{
			Reset();
			selectedSlot = null;

			for (int i = 0; i < charList.Count; i++)
			{
				AddCharacterSlot(i, charList[i]);
			}

			if (wrapContent != null)
			{
				wrapContent.SortBasedOnScrollMovement();
			}
		}
		
		public void UpdateCharacterList()
		{
			// Skipped when the filled slot count already equals the player's character count.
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
			
			// Re-centres on the previous selection, then forgets it so that a later click on that
			// slot is not ignored.
			if (selectedSlot != null)
			{
				selectedSlot.GetComponent<UICenterOnChild>().enabled = true;
				selectedSlot.GetComponent<UICenterOnChild>().Recenter();
			}
			selectedSlot = null;
		}

		public void AddCharacterSlot(int slotIndex, CharacterItem characterItem)
		{
			// Grows the pool by one slot when the index runs past its end.
			if (this.characterSlotList.Count <= slotIndex)
			{
				GameObject slotObj = GameObject.Instantiate(this.baseSlot.gameObject) as GameObject;
				slotObj.transform.parent = grid.transform;
				slotObj.transform.localPosition = Vector3.zero;
				slotObj.transform.localScale = Vector3.one;
				slotObj.SetActive(true);
				
				CharacterSelectSlotS2 selectSlot = slotObj.GetComponent<CharacterSelectSlotS2>();
				selectSlot.selectScroll = null;
				characterSlotList.Add(selectSlot);
				
				grid.Reposition();
			}
			
			// Fills the first slot whose selectScroll is unset and stops.
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				if (slot.selectScroll != null)
				{
					continue;
				}
				
				slot.selectScroll = this;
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
		
		public void OnSelectCharacterSlot(CharacterSelectSlotS2 selectSlot)
		{
			if (selectSlot == null)
			{
				return;
			}
			
			// Selecting the current slot again does nothing, so the inventory is not called twice.
			if (this.selectedSlot == selectSlot)
			{
				return;
			}

			this.selectedSlot = selectSlot;
			foreach (CharacterSelectSlotS2 slot in this.characterSlotList)
			{
				if (slot == selectSlot)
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
			selectSlot.GetComponent<UICenterOnChild>().enabled = true;
			selectSlot.GetComponent<UICenterOnChild>().Recenter();
			LeanTween.scale(selectSlot.gameObject, new Vector2(1, 1), 0.2f);

			// Reports the slot's index, which is its position in the list used for the last fill.
			if (characterInven != null)
			{
				characterInven.OnClickSelectCallBack(selectSlot.slotIndex);
			}
		}

		void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			// wrapIndex : wrap object - index
			// realIndex : actual index
		}
	}
}
