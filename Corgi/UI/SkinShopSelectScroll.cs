/*
 * Builds the skin shop's character strip on top of CharacterSelectScroll. Init fills a pool of
 * unassigned slot clones from a hidden template. AddSkinCharacterSlot claims a free slot for each
 * character and grows the pool when needed, and the remaining methods recenter on or select slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class SkinShopSelectScroll : CharacterSelectScroll
	{
		public override void Init()
		{
			// Runs once; later calls return immediately.
			if(_init == true)
				return;

			if(baseSlot != null)
				baseSlot.gameObject.SetActive(false);

            List<StaticSpecData> charInfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo");
            // The slot count is raised to one less than the number of character entries and never
            // lowered: 13 entries and a count of 10 give 12 slots.
            if(maxCharacterSlot < charInfo.Count - 1)
            {
                maxCharacterSlot = charInfo.Count - 1;
            }

            for(int i = 0; i < maxCharacterSlot; i++)
            {
                GameObject slotGO = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
                slotGO.transform.parent = grid.transform;
                slotGO.transform.localPosition = Vector3.zero;
                slotGO.transform.localScale = Vector3.one;
                slotGO.SetActive(true);

                CharacterSelectSlot selectSlot = slotGO.GetComponent<CharacterSelectSlot>();
                selectSlot.owner = null;
                characterSlotList.Add(selectSlot);
            }
            grid.Reposition();

            _init = true;
		}

		public void AddSkinCharacterSlot(int slotIndex, SpecCharacterInfo specChar, bool hasCharacter)
		{
            // Adds one more clone when slotIndex is not below the current slot count.
            if(characterSlotList.Count <= slotIndex)
            {
                GameObject slotGO = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
                slotGO.transform.parent = grid.transform;
                slotGO.transform.localPosition = Vector3.zero;
                slotGO.transform.localScale = Vector3.one;
                slotGO.SetActive(true);

                CharacterSelectSlot selectSlot = slotGO.GetComponent<CharacterSelectSlot>();
                selectSlot.owner = null;
                selectSlot.spriteDisable.enabled = !hasCharacter;
                characterSlotList.Add(selectSlot);
                grid.Reposition();
            }

			// Fills the first slot with no owner, since owner marks a slot as taken; the stored
			// slotIndex is the caller's value, not the slot's position.
			foreach(CharacterSelectSlot slot in characterSlotList)
			{
				if(slot.owner != null)
					continue;

				slot.owner = gameObject;
				slot.slotIndex = slotIndex;
                slot.characterType = specChar.charType;
                slot.spriteDisable.enabled = !hasCharacter;
				slot.SetCharacterPortrait(specChar.PortraitName);
				break;
			}
		}

		#region Override
		public void UpdateCharacterList()
		{
			if(wrapContent != null)
			{
				wrapContent.SortBasedOnScrollMovement();
			}

			if(selectedSlot != null)
			{
				// The selected slot must carry a UICenterOnChild; enabling it before Recenter
				// makes the scroll move to that slot.
				UICenterOnChild center = selectedSlot.GetComponent<UICenterOnChild>();
				center.enabled = true;

				center.Recenter();
			}
		}

		public void SelectSlot(int slotIndex)
		{
			// Every slot with a matching index is selected, not just the first.
			foreach(CharacterSelectSlot slot in characterSlotList)
			{
				if(slot.slotIndex == slotIndex)
				{
					slot.OnSelectSlot();
				}
			}
		}
		#endregion
	}
}
