/*
 * Fills a tooltip panel from one of three sources: a skill item, a skill with an icon name, or a
 * skill book. Each SetTooltip overload calls Clear first, so nothing from a previous tooltip
 * carries over, then returns false with the panel left blank when its argument is null. The Title,
 * TextInfo and TextDesc properties keep their text and push it to their labels when those are
 * assigned. Only the skill book overload can show the turn and cost group.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SkillTooltip : MonoBehaviour
    {
        public UILabel TitleLabel = null;
        public UILabel TextInfoLabel = null;
        public UILabel TextDescLabel = null;

        public UISprite spriteTurn;
        public UILabel labelTurn;
        public UISprite spriteManaCost;
        public UILabel labelManaCost;
        public Transform groupTurnPowerCost;

        public InventorySlot TooltipSlot = null;

        string _title;
        string _textInfo;
        string _textDesc;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (TitleLabel != null)
                {
                    TitleLabel.text = value;
                }
            }
        }

        public string TextInfo
        {
            get { return _textInfo; }
            set
            {
                _textInfo = value;
                if (TextInfoLabel != null)
                {
                    TextInfoLabel.text = value;
                }
            }
        }

        public string TextDesc
        {
            get { return _textDesc; }
            set
            {
                _textDesc = value;
                if (TextDescLabel != null)
                {
                    TextDescLabel.text = value;
                }
            }
        }

        /// <summary>
        /// Sets the three texts to null through the properties, so assigned labels are set to null
        /// too; it also hides the turn and cost group and clears the slot.
        /// </summary>
        public void Clear()
        {
            TextDesc = null;
            TextInfo = null;
            Title = null;
            
            if(groupTurnPowerCost != null)
            {
                groupTurnPowerCost.gameObject.SetActive(false);
            }

            if (TooltipSlot != null)
            {
                TooltipSlot.Clear();
            }
        }

        public bool SetTooltip(SkillItem skillItem)
        {
            Clear();

            if (skillItem == null)
            {
                return false;
            }

            Title = skillItem.GetTooltipTitle();
            TextInfo = skillItem.GetTooltipInfo();
            TextDesc = skillItem.GetTooltipDesc();

            if (TooltipSlot != null)
            {
                TooltipSlot.SetItem(skillItem);
            }

            return true;
        }

        /// <summary>
        /// Unlike the other overloads, the slot here gets only an icon looked up by name rather
        /// than an item.
        /// </summary>
        public bool SetTooltip(Corgi.GameLogic.Skill skill, string iconName)
        {
            Clear();

            if (skill == null)
            {
                return false;
            }

            Title = skill.Name;
            TextInfo = skill.ShortDesc;
            TextDesc = skill.Desc;

            if (groupTurnPowerCost != null)
            {
                groupTurnPowerCost.gameObject.SetActive(false);
            }

            if (TooltipSlot != null)
            {
                TooltipSlot.SetIcon(iconName);
            }

            return true;
        }

        public bool SetTooltip(SkillBook skillbook)
        {
            Clear();

            if (skillbook == null)
            {
                return false;
            }

            Title = skillbook.GetTooltipTitle();
            TextInfo = skillbook.GetTooltipInfo();
            TextDesc = skillbook.GetTooltipDesc();

            // The group stays hidden, as Clear left it, unless the book's power cost is positive.
            // For example, a cool time of 3 and a cost of 5 show "3" followed by the localized
            // Turn string, and "5".
            if (groupTurnPowerCost != null)
            {
                if (skillbook.PowerCost > 0)
                {
                    if (labelTurn != null)
                    {
                        labelTurn.text = skillbook.CoolTime.ToString() + GameDataString.GetString("Turn");
                    }
                    if (labelManaCost != null)
                    {
                        labelManaCost.text = skillbook.PowerCost.ToString();
                    }
                    groupTurnPowerCost.gameObject.SetActive(true);
                }
            }

            if (TooltipSlot != null)
            {
                TooltipSlot.SetItem(skillbook);
            }

            return true;
        }
    }
}
