/*
 * Lists the skill scrolls in the inventory for one character and opens a short tooltip with learn
 * options when a scroll slot is clicked. SetCharacterInfo must run before Open, because the
 * coroutine that Open starts filters and fills the inventory panel using the cached character.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    using GameLogic;

    public class SkillScrollSelectDialog : DialogBase
    {
        public CharacterSelectSlot characterSlot;
        public InventoryPanel inventoryPanel;
        // Unity Life Cycle ##===================
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SkillScrollSelectDialog;
            base.Awake();

            // The inventory panel is initialized and given this object as owner once, in Awake.
            if (inventoryPanel != null)
            {
                inventoryPanel.Init();
                inventoryPanel.SetOwner(this.gameObject);
            }
        }
        
        void OnDestroy()
        {
            cachedCharItem = null;
        }
        
        private CharacterItem cachedCharItem;
        // Unity Life Cycle ##===================

        public override void Open()
        {
            if(!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            // Started by name, so the coroutine's method name and this string must match.
            StartCoroutine("StartingInventory");
        }

        /// <summary>
        /// Hides the panel, waits a frame, applies the skill-book sort and character filter, fills
        /// the list, waits another frame, then runs the base open, so the dialog appears only after
        /// the list is filled.
        /// </summary>
        private IEnumerator StartingInventory()
        {
            inventoryPanel.Hide(true);
            yield return 0;
            inventoryPanel.selectUserSortType = ItemSortType.E_SORT_ENABLE_SKILLBOOK;
            inventoryPanel.SetFilterEnableCharacterOnly(cachedCharItem.CharType);
            inventoryPanel.SetInventory(InventorySortType.Skill ,cachedCharItem);
            yield return 0;
            base.Open();
        }

        public void SetCharacterInfo(CharacterItem charItem)
        {
            if(charItem == null)
            {
                return;
            }
            // A null character is ignored, keeping the previous one.
            cachedCharItem = charItem;
            if(characterSlot != null)
            {
                characterSlot.SetCharacterPortrait(charItem.PortraitName);
            }
        }

        private void OnClickSlot(GameObject sender)
        {
            ShortTooltip shortTooltip = Singleton<GamePhaseManager>.Instance.GetShortTooltip();
            if(shortTooltip == null)
            {
                return;
            }
            InventorySlot targetSlot = sender.GetComponent<InventorySlot>();
            IInventoryItem targetItem = targetSlot.InventoryItem;

            if(targetItem != null)
            {
                SkillItem skillItem = targetItem as SkillItem;
                shortTooltip.notifyTarget = this.gameObject;

                // The None button is added only when the scroll's status is neither
                // E_SKILL_NOT_ENABLE_BOOK nor SameLevel; SkillLearn is always added.
                if(skillItem.SkillLearnStatusType != SkillLearnStatusType.E_SKILL_NOT_ENABLE_BOOK &&
                   skillItem.SkillLearnStatusType != SkillLearnStatusType.SameLevel)
                {
                    shortTooltip.enableButtons.Add(UIShortTopltipButtonType.None);
                }
                shortTooltip.enableButtons.Add(UIShortTopltipButtonType.SkillLearn);
                shortTooltip.Open(targetItem, cachedCharItem);
            }
        }

        /// <summary>
        /// Only the None button closes this dialog; other button types are not handled here.
        /// </summary>
        private void OnNotifyButtonClick(UIShortTopltipButtonType type)
        {
            if(type == UIShortTopltipButtonType.None)
            {
                Close();
            }
        }
        
    }
}
