/*
 * Represents one slot in the raid party selection: blocked, open and empty, or linked to a
 * character whose type icon and character score it shows. The owner panel receives the character
 * back when the link is cut.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    using SC = CorgiStaticStringData;

    public class RaidPartySlot : MonoBehaviour
    {
        public GuildRaidPartySelectPanel owner;

        public GameObject SetCharacter;
        public GameObject BlockSlot;
        public GameObject BGSprite;

        public UISprite CharacterSprite;
        public UILabel CharacterCSLabel;

        public bool isLinked;
        public bool isOpen;

        CharacterItem _cachedCharacter;

        void Awake()
        {
            
        }

        /// <summary>
        /// Assumes a character has been set; unlike GetCharacterCode there is no null check.
        /// </summary>
        public string GetCharacterID()
        {
            return _cachedCharacter.Id;
        }

        /// <summary>
        /// Returns -1 when no character has ever been set.
        /// </summary>
        public long GetCharacterCode()
        {
            if (_cachedCharacter == null)
                return -1;
            return _cachedCharacter.Code;
        }

        /// <summary>
        /// A blocked slot is neither open nor linked and shows only the block graphic.
        /// </summary>
        public void SetSlotBlock()
        {
            isOpen = false;
            isLinked = false;

            SetCharacter.SetActive(false);
            BGSprite.SetActive(false);

            BlockSlot.SetActive(true);
        }

        /// <summary>
        /// Opens the slot without touching isLinked, and hides the character view while showing the
        /// background.
        /// </summary>
        public void SetSlotOpen()
        {
            isOpen = true;

            SetCharacter.SetActive(false);
            BGSprite.SetActive(true);
            BlockSlot.SetActive(false);
        }

        /// <summary>
        /// Marks the slot linked, shows the portrait from the unit portrait atlas and the label
        /// "CS" plus the character score, then caches the character.
        /// </summary>
        public void SetCharacterInfo(CharacterItem character)
        {
            isLinked = true; 

            SetCharacter.SetActive(isLinked);

            string iconName = SpriteNameStringHelper.CharacterTypeIcon(character.CharType);

            UIAtlasManager.Instance.SetUISprite(CharacterSprite, CorgiConst.UNIT_PORTRAIT, iconName);
            CharacterCSLabel.text = "CS " + character.CharacterScore.ToString();

            _cachedCharacter = character;
            
        }

        /// <summary>
        /// Hides the character view and hands the cached character to the owner; _cachedCharacter
        /// stays set afterwards.
        /// </summary>
        public void CutLink()
        {
            isLinked = false;
            SetCharacter.SetActive(isLinked);

            owner.DropCharacter(_cachedCharacter);
        }
    }
}
