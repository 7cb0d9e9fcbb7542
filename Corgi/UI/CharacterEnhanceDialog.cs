/*
 * Shows one enhanceable stat of a character. Init fills the popup with the CharEnhanceStat names
 * from Hp through LuckRating and selects the first. OnSelectEnhanceStat then maps the chosen name
 * to the matching stat on _charInstance and writes the name and value into the labels. SetOption
 * switches between the enhance and training groups by enhance type, and EnableDialogButtons
 * toggles all three purchase buttons together. The character reference is cleared on both Close
 * and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class CharacterEnhanceDialog : DialogBase
    {
        public UIPopupList popupList;
        public UnitPortraitSprite charPortrait;
        public InventorySlot slot;
        public UILabel enhanceStatName;
        public UILabel enhanceStatValue;
        public UILabel trainingStat;
        public UILabel beforeTraining;
        public UILabel afterTraining;
        public UILabel enhacePossibleGuide;
        public GameObject enhanceGroup;
        public GameObject trainingGroup;
        public UIButton GemEnhanceButton;
        public UIButton GoldEnhanceButton;
        public UIButton GoldTrainingButton;

        /// <summary>
        /// Makes Init do its setup once, whether it is first called from Start or earlier by
        /// another caller.
        /// </summary>
        bool _initialized = false;
        /// <summary>
        /// Character whose stats are displayed; OnSelectEnhanceStat does nothing while this is
        /// null.
        /// </summary>
        GameLogic.CharacterItem _charInstance = null;

        void OnDestroy()
        {
            _charInstance = null;
        }

        public void Init()
        {
            if (!_initialized)
            {
                List<string> items = new List<string>();
                // Set before the setup work, so any later call returns at once.
                _initialized = true;
                // Steps through each integer value from Hp to LuckRating, so the popup order
                // follows the enum order; a value with no named member would be added as its
                // number.
                for (CharEnhanceStat stat = CharEnhanceStat.Hp; stat <= CharEnhanceStat.LuckRating; stat++)
                {
                    items.Add(stat.ToString());
                }
                if (slot != null)
                {
                    slot.Clear();
                }
                if (popupList != null)
                {
                    popupList.items = items;
                    // Selects the first name (Hp) and then refreshes the labels for it; with no
                    // names the value falls back to an empty string.
                    popupList.value = items.Count > 0 ? items[0].ToString() : string.Empty;
                    OnSelectEnhanceStat();
                }
            }
        }

        protected override void Start()
        {
            base.Start();
            Init();
        }

        public override void Close()
        {
            base.Close();
            _charInstance = null;
        }

        void SetOption(CharEnhanceType charEnhanceType)
        {
            // The gem type shows the training group and hides the enhance group; every other type
            // does the reverse. Unassigned objects are skipped.
            switch (charEnhanceType)
            {
                case CharEnhanceType.CHARENAHNECETYPE_GEM:
                    {
                        if (null != enhanceGroup)
                        {
                            enhanceGroup.SetActive(false);
                        }

                        if (null != trainingGroup)
                        {
                            trainingGroup.SetActive(true);
                        }
                    }
                    break;
                default:
                    {
                        if (null != enhanceGroup)
                        {
                            enhanceGroup.SetActive(true);
                        }

                        if (null != trainingGroup)
                        {
                            trainingGroup.SetActive(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies one enabled state to the gem, gold enhance and gold training buttons, skipping
        /// any that are unassigned.
        /// </summary>
        void EnableDialogButtons(bool enable)
        {
            if (null != GemEnhanceButton)
            {
                GemEnhanceButton.isEnabled = enable;
            }
            if (null != GoldEnhanceButton)
            {
                GoldEnhanceButton.isEnabled = enable;
            }
            if (null != GoldTrainingButton)
            {
                GoldTrainingButton.isEnabled = enable;
            }
        }

        //* UI에 enhancestat이 변화될 시 관련 필드 해당스트링에 맞게 변경
        public void OnSelectEnhanceStat()
        {
            // Needs both the popup and a character; otherwise the labels keep their previous text.
            if (popupList != null && _charInstance != null)
            {
                // Stays 0 when the popup text matches none of the stat names, and 0 is then shown.
                int statValue = 0;
                // Matching is by enum name string: for example, "Armor" selects Armor_S. Popup
                // items must therefore be exactly the names Init adds.
                if (popupList.value == CharEnhanceStat.Hp.ToString())
                {
                    statValue = _charInstance.MaxHP_S;
                }
                else if (popupList.value == CharEnhanceStat.AttackPower.ToString())
                {
                    statValue = _charInstance.AttackPower_S;
                }
                else if (popupList.value == CharEnhanceStat.Armor.ToString())
                {
                    statValue = _charInstance.Armor_S;
                }
                else if (popupList.value == CharEnhanceStat.SpellPower.ToString())
                {
                    statValue = _charInstance.SpellPower_S;
                }
                else if (popupList.value == CharEnhanceStat.SpellResist.ToString())
                {
                    statValue = _charInstance.SpellResist_S;
                }
                else if (popupList.value == CharEnhanceStat.CritRating.ToString())
                {
                    statValue = _charInstance.CritRating_S;
                }
                else if (popupList.value == CharEnhanceStat.LuckRating.ToString())
                {
                    statValue = _charInstance.LuckRating_S;
                }

                if (enhanceStatName != null)
                {
                    // Shows the raw enum name from the popup, not a localized string.
                    enhanceStatName.text = popupList.value;
                }
                if (enhanceStatValue != null)
                {
                    enhanceStatValue.text = statValue.ToString();
                }
            }
        }
    }
}
