/*
 * Shows a character's or friend's three skill book slots and opens the skill book dialog. Init
 * clones baseSlot three times, tags each clone for the tutorial with its index, and routes slot
 * clicks to OnClickSlot. SetCharacterInfo caches the character that later button and slot clicks
 * pass to the dialog, while SetFriendInfo fills the slots without touching that cache. Init must
 * run first, or slotList is empty and both setters return early.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class CharacterSkillSlotPanel : PanelBase
    {
		/// <summary>
		/// Fixes the slot count and the loop bound in both setters, so slotList is read at indexes
		/// 0 to 2.
		/// </summary>
		private const int maxSlot = 3;

		public UIGrid grid;
		public SkillBookSlot baseSlot;

		private CharacterItem cahcedCharacterItem;
        private List<SkillBookSlot> slotList = new List<SkillBookSlot>();

		public override void Init()
		{
			base.Init();

			if (baseSlot != null)
			{
				baseSlot.gameObject.SetActive(false);
			}

			for (int i = 0; i < maxSlot; i++)
			{
				GameObject obj = GameObject.Instantiate(baseSlot.gameObject) as GameObject;

				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				obj.SetActive(true);

				SkillBookSlot slot = obj.GetComponent<SkillBookSlot>();
				slot.Clear();
				slot.onClickSlot = OnClickSlot;
				slotList.Add(slot);

				// Each slot gets the tutorial tag prefix plus its index, for example index 2 for
				// the third slot.
				obj.SetTutorialTag(CorgiTutorialTag.CHARACTER_SKILL_SLOT_PREFIX, i);
			}

			grid.Reposition();
		}

		public void SetCharacterInfo(CharacterItem characterItem)
		{
			// The cache is written before the null check, so passing null disables later clicks
			// while the slots keep their previous contents.
			cahcedCharacterItem = characterItem;

			if (characterItem == null || slotList.Count == 0)
				return;
	
			for (int i = 0; i < maxSlot; i++)
			{
				SkillBook skillbookInfo = characterItem.GetSkillBook(i);

				// Every slot is cleared, so a missing book leaves it empty; only slots with a book
				// are refilled.
				slotList[i].Clear();

				if (skillbookInfo == null)
					continue;

				slotList[i].SetItem(skillbookInfo, characterItem.Level);
			}
		}

		public void SetFriendInfo(Friend friend)
		{
			if (friend == null || slotList.Count == 0)
				return;

			for (int i = 0; i < maxSlot; i++)
			{
				SpecSkillInfo skillbookInfo = friend.GetSkillSpec(i);

				slotList[i].Clear();

				if (skillbookInfo == null)
					continue;

				// Without a friend character, the slot is filled without a level.
				if (friend.Character == null)
				{
					slotList[i].SetItem(skillbookInfo);
				}
				else
				{
					slotList[i].SetItem(skillbookInfo, friend.Character.Level);
				}
			}
		}

		/// <summary>
		/// Opens the dialog for the cached character, whichever slot is shown.
		/// </summary>
		public void OnClickSkillBookButton()
		{
			if (cahcedCharacterItem == null)
				return;

			SkillBookDialog dialog = GamePhaseManager.Instance.GetSkillbookDialog();
			if (dialog != null)
			{
				dialog.Active = true;
				dialog.SetCharacterSkillBook(cahcedCharacterItem);
				dialog.Open();
			}
		}

		private void OnClickSlot(SkillBookSlot senderSlot)
		{
			// Clicks are ignored while a friend character is selected; the clicked slot itself is
			// only null-checked, and every slot opens the same dialog.
			if (CharacterSceneManager.SelectedFriendCharacter != null)
				return;

			if (cahcedCharacterItem == null)
				return;

			if (senderSlot == null)
				return;

			SkillBookDialog dialog = GamePhaseManager.Instance.GetSkillbookDialog();
			if (dialog != null)
			{
				dialog.Active = true;
				dialog.SetCharacterSkillBook(cahcedCharacterItem);
				dialog.Open();
			}
		}
    }
}
