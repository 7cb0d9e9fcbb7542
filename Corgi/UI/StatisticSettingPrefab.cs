/*
 * Fills one settings row for a character: its portrait, its first three skills with their levels
 * in the first three slots, and name, score, turn and death-count labels where present.
 * StatisticDialog builds one such row per non-null original or support member.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class StatisticSettingPrefab : MonoBehaviour
    {
		public CharacterPortraitWidget portrait;
		public List<SkillBookSlot> skillSlotList;
		public UILabel labelCharacterName;
		public UILabel labelCharacterScore;
		public UILabel turnCount;
		public UILabel deathCount;
		/// <summary>
		/// Needs the portrait, at least three skill slots and all three skills. The labels are
		/// optional.
		/// </summary>
		public void SetCharacterSettingInfo(Corgi.GameLogic.Character character)
		{
			portrait.SetCharacterPortrait(character.PortraitName);

			// Slot i gets Skill i with that skill's own level; any slots past the third are left
			// unchanged.
			skillSlotList[0].SetItem(character.CharacterItem.Skill0, character.CharacterItem.Skill0.Level);
			skillSlotList[1].SetItem(character.CharacterItem.Skill1, character.CharacterItem.Skill1.Level);
			skillSlotList[2].SetItem(character.CharacterItem.Skill2, character.CharacterItem.Skill2.Level);

			if(labelCharacterName != null)
			{
				labelCharacterName.text = character.Name;
			}

			if(labelCharacterScore != null )
			{
				labelCharacterScore.text = character.CharacterItem.CharacterScore.ToString();
			}

			if(turnCount != null)
			{
				// LastOnTurn is shown as a plain number.
				turnCount.text = character.LastOnTurn.ToString();
			}

			if(deathCount != null)
			{
				deathCount.text = character.DeathCount.ToString();
			}
		}
    }
}
