/*
 * One character slot in a GuildRaidSwitchCharacterPanel list. SetCharacter fills the slot and
 * shows it, and UseCharacter greys it out as taken. A click on a filled, unused slot sends the
 * slot's index back to the owning panel through SelectSubCharacter.
 */
using System;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class SwitchCharacterContents : MonoBehaviour
	{
		public UISprite characterIcon;
		public GameObject SelectSprite;

		private GuildRaidSwitchCharacterPanel Owner;
		public bool IsSet;
		private bool IsUse;
		private int Index;

		public bool Use { get { return IsUse; } }

		public void SetCharacter(Corgi.GameLogic.Character character, GuildRaidSwitchCharacterPanel owner, int index)
		{
			IsSet = true;
			Owner = owner;
			gameObject.SetActive(true);
			this.Index = index;

			// Clears any highlight left from the slot's previous character before the new one is
			// shown.
			this.ReleaseSelect();
			if (characterIcon != null)
			{
				// Resets the icon to the empty sprite before the portrait for CharType is applied.
				characterIcon.spriteName = CorgiConst.NULL_SPRITE;
				string iconName = SpriteNameStringHelper.CharacterTypeEquipIcon(character.CharType);
				Singleton<UIAtlasManager>.Instance.SetUISprite(characterIcon, CorgiConst.UNIT_PORTRAIT, iconName, false);
			}
		}

		public void UseCharacter()
		{
			IsUse = true;
			characterIcon.color = Color.black;
		}

		public void OnClickSelect()
		{
			// Clicks do nothing on slots that are unfilled or marked as used.
			if (!IsSet)
				return;

			if (IsUse)
				return;

			Owner.SelectSubCharacter(Index);
		}

		public void Select(bool select)
		{
			SelectSprite.SetActive(select);
		}

		public void ReleaseSelect()
		{
			SelectSprite.SetActive(false);
		}
	}
}
