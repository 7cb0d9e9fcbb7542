/*
 * Builds a list of character selection slots cloned from a template under a grid, fills free slots
 * with character data, and tracks which slot is selected. Init creates maxCharacterSlot clones
 * once, guarded by _init, so OnAwake and outside calls do not duplicate slots. A slot's owner
 * doubles as its occupied marker: AddCharacterSlot claims the first slot whose owner is null,
 * Reset sets every owner back to null, and SetEnableFilter only touches occupied slots.
 * OnSelectCharacterSlot, when invoked with a slot's GameObject, records selectedSlot, unselects
 * the other slots and forwards the event to this panel's owner through SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CharacterSelectSlotListPanel : PanelBase
	{
        /// <summary>
        /// Horizontal scroll target used by SetScrollSlide when a slot near the end of the list is
        /// selected.
        /// </summary>
        const float gridCellWidth = 468f;
        /// <summary>
        /// Number of slots Init creates; AddCharacterSlot can append more later.
        /// </summary>
        public int maxCharacterSlot = 8;
        /// <summary>
        /// When false, AddCharacterSlot never marks a slot as flagship.
        /// </summary>
        [HideInInspector]
        public bool showFlagship = true;

        public UIGrid grid;
		public CharacterSelectSlot baseSlot;
		/// <summary>
		/// Last index passed to SetScrollSlide.
		/// </summary>
		private int CurSlotIndex = 0;
		private UICenterOnChildEx centerOnChild;
		/// <summary>
		/// Last slot reported to OnSelectCharacterSlot, used to ignore a repeated selection of the
		/// same slot; Reset sets it to null.
		/// </summary>
		protected CharacterSelectSlot selectedSlot;
		private bool _init;

		List<CharacterSelectSlot> characterSlotList = new List<CharacterSelectSlot>();

		protected override void OnAwake()
		{
			base.OnAwake();

			if (!_init)
			{
				Init();
			}
		}

		public override void Init()
		{
			if (_init)
				return;

			base.Init();

			centerOnChild = grid.GetComponent<UICenterOnChildEx>();

			if (baseSlot != null)
			{
				// Clones copy the template's inactive state, which is why each clone is activated
				// again below.
				baseSlot.gameObject.SetActive(false);
			}
			
			for (int i = 0; i < maxCharacterSlot; i++)
			{
				GameObject obj = GameObject.Instantiate(baseSlot.gameObject) as GameObject;

				obj.transform.parent = grid.transform;
				// Position is zeroed because grid.Reposition lays out every child after the loop.
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				obj.SetActive(true);

				CharacterSelectSlot slot = obj.GetComponent<CharacterSelectSlot>();

				// A null owner marks the slot as free for AddCharacterSlot.
				slot.owner = null;

				characterSlotList.Add(slot);
			}

			grid.Reposition();

			_init = true;
		}

		public void SetDefaultSelectSlot()
		{
			if (characterSlotList.Count == 0)
				return;

			characterSlotList[0].OnSelectSlot();
		}

		public void SelectFirstEnabledSlot()
		{
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				if (slot != null)
				{
					if (!slot.IsDisable)
					{
						slot.OnSelectSlot();

						return;
					}
				}
			}
		}

		public void SelectSlot(int slotIndex)
		{
			// Every slot is unselected before the range check, so an invalid index such as -1
			// leaves no slot selected.
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				slot.UnSelect();
			}

			if (slotIndex < 0 || slotIndex >= characterSlotList.Count)
				return;

			if (characterSlotList[slotIndex] != null)
			{
				characterSlotList[slotIndex].OnSelectSlot();
			}
		}

		public void SelectSlot(string charId)
		{
			// Nothing is unselected here, and every slot whose characterId matches gets
			// OnSelectSlot.
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				if (slot.characterId == charId)
				{
					slot.OnSelectSlot();
				}
			}
		}

		/// <summary>
		/// Slots are emptied but kept; characterId, characterType, slotIndex and IsDisable keep
		/// their old values until the slot is claimed again.
		/// </summary>
		public void Reset()
		{
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				slot.owner = null;
				slot.SetCharacterPortrait(null);
				slot.SetFlagship(false);
			}

			selectedSlot = null;

			UIScrollView scrollView = this.GetComponent<UIScrollView>();
			if (scrollView != null)
			{
				scrollView.ResetPosition();
			}
		}

		public void SetEnableFilter(List<CharacterType> enableCharacterList)
		{
			// An occupied slot ends up disabled unless the list holds its characterType or
			// CharacterType.All; for example an empty list disables every occupied slot, and a
			// list holding All enables them all.
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				if (slot == null || slot.owner == null)
					continue;

				slot.IsDisable = true;

				foreach (CharacterType type in enableCharacterList)
				{
					if (type == slot.characterType || type == CharacterType.All)
					{
						slot.IsDisable = false;
						break;
					}
				}
			}
		}

		public void AddCharacterSlot(int slotIndex, CharacterItem characterItem)
		{
			// At most one slot is appended per call: with 8 slots and slotIndex 10, one slot is
			// added, giving 9.
			if (characterSlotList.Count <= slotIndex)
			{
				GameObject obj = GameObject.Instantiate(baseSlot.gameObject) as GameObject;

				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				obj.SetActive(true);

				CharacterSelectSlot slot = obj.GetComponent<CharacterSelectSlot>();

				slot.owner = null;

				characterSlotList.Add(slot);

				grid.Reposition();
			}

			// The character goes into the first free slot, which need not sit at slotIndex;
			// slotIndex is only stored on that slot.
			foreach (CharacterSelectSlot slot in characterSlotList)
			{
				if (slot.owner != null)
					continue;

				slot.owner = gameObject;
				slot.slotIndex = slotIndex;
				slot.characterId = characterItem.Id;

				slot.characterType = characterItem.CharType;

				slot.SetCharacterPortrait(characterItem.PortraitName);
                
				// Flagship is only ever set to true here; clearing it is left to Reset.
				if (showFlagship)
                {
                    if (characterItem.IsFlagShip)
                    {
                        slot.SetFlagship(true);
                    }
                }
				// One slot is filled per call; if no slot is free, the character is not placed.
				break;
			}
		}

		private void OnSelectCharacterSlot(GameObject sender)
		{
			CharacterSelectSlot slot = sender.GetComponent<CharacterSelectSlot>();

			if (slot == null)
				return;

			// Selecting the already selected slot neither unselects others nor notifies the owner.
			if (selectedSlot == slot)
				return;

			selectedSlot = slot;

			foreach (CharacterSelectSlot childSlot in characterSlotList)
			{
				if (childSlot.gameObject == sender)
					continue;

				childSlot.UnSelect();
			}

			// DontRequireReceiver means an owner without an OnSelectCharacterSlot method raises no
			// error.
			if (owner != null)
				owner.SendMessage("OnSelectCharacterSlot", sender, SendMessageOptions.DontRequireReceiver);
		}

		private void SetScrollSlide(int slotIndex)
		{

			UIScrollView scrollview = this.GetComponent<UIScrollView>();

			// Example with 8 slots: endIndex is 1, so indexes 6 and 7 spring to x = -468, indexes
			// 0 and 1 spring back to x = 0, and indexes 2 to 5 leave the scroll position alone.
			int endIndex = characterSlotList.Count - 7;
			if (endIndex < 0)
			{
				endIndex = 0;
			}

			if (slotIndex >= 6)
			{
				Vector3 pos = new Vector3(-gridCellWidth, 355, 0);

				SpringPanel spring = SpringPanel.Begin(scrollview.panel.cachedGameObject, pos, 16f);
				// Once the spring settles, the grid is recentered on its nearest child.
				spring.onFinished = OnFinishedSlideModel;
			}
			else if (slotIndex <= endIndex)
			{
				Vector3 pos = new Vector3(0, 355, 0);

				SpringPanel spring = SpringPanel.Begin(scrollview.panel.cachedGameObject, pos, 16f);
				spring.onFinished = OnFinishedSlideModel;
			}

			CurSlotIndex = slotIndex;
		}

		private void OnFinishedSlideModel()
		{
			if (centerOnChild != null)
			{
				centerOnChild.Recenter();
			}
		}
	}
}
