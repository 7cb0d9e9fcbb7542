/*
 * Shows one reward in a slot. SetRewardIcon hides every visual, then turns on the icon, currency
 * sprite, completed mark or count label that fits the reward type. For skill, equip, item, ticket
 * and relic the value is an id looked up in static data for the icon name. For gold, gem and fp
 * the value is the amount shown.
 */
using UnityEngine;

using Corgi.Spec;

namespace Corgi.UI
{
    public class AchievementRewardSlot : Icon
    {
        public UILabel IconDescLabel;
        public UISprite IconGoldSprite;
        public UISprite IconGemSprite;
        public UISprite IconFpSprite;
        public UISprite IconDisableSprite;
        public UISprite IconCompleted;

        /// <summary>
        /// Holds the last type passed to SetRewardIcon.
        /// </summary>
        public string _rewardType;

        //------------------------------------------------------------

        public void SetDisableIcon()
        {
            // SetRewardIcon hides this overlay again, so call this after it.
            IconDisableSprite.enabled = true;
        }
        
        public void SetRewardIcon(string rewardType, int rewardValue, int rewardStack)
        {
            _rewardType = rewardType;

            // Everything is hidden first so a reused slot keeps nothing from its previous reward.
            iconSprite.enabled = false;
            IconDescLabel.enabled = false;
            IconGoldSprite.enabled = false;
            IconGemSprite.enabled = false;
            IconFpSprite.enabled = false;
            IconDisableSprite.enabled = false;

            if (IconCompleted != null)
                IconCompleted.enabled = false;

            if (rewardType == "skill")
            {
                // If the lookup returns null, the slot stays blank.
                SpecSkillInfo info = (SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", (long)rewardValue);
                if (info != null)
                {
                    SetIcon(info.iconName);
                    iconSprite.enabled = true;
                }
            }
            else if (rewardType == "equip")
            {
                SpecEquipInfo info = (SpecEquipInfo)Singleton<CorgiStaticData>.Instance.GetData("equipInfo", (long)rewardValue);
                if (info != null)
                {
                    SetIcon(info.iconName);
                    iconSprite.enabled = true;
                }
            }
            else if (rewardType == "item")
            {
                SpecItemInfo info = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", (long)rewardValue);
                if (info != null)
                {
                    SetIcon(info.iconName);
                    iconSprite.enabled = true;
                    // Example: ("item", id, 3) shows the item icon with "3" right-aligned. Skill
                    // and equip show no count.
                    SetDescLabel(rewardStack, NGUIText.Alignment.Right);
                }
            }
            else if (rewardType == "gold")
            {
                IconGoldSprite.enabled = true;
                // Example: ("gold", 500, any stack) shows the gold sprite with "500" centered.
                // Stack is ignored for currencies.
                SetDescLabel(rewardValue, NGUIText.Alignment.Center);
            }
            else if (rewardType == "gem")
            {
                IconGemSprite.enabled = true;
                SetDescLabel(rewardValue, NGUIText.Alignment.Center);
            }
            else if (rewardType == "fp")
            {
                IconFpSprite.enabled = true;
                SetDescLabel(rewardValue, NGUIText.Alignment.Center);
            }
            else if (rewardType == "complete")
            {
                IconCompleted.enabled = true;
            }
            else if (rewardType == "ticket")
            {
                SpecShopTicketSetInfo info = (SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", (long)rewardValue);

                if (info != null)
                {
                    SetIcon(info.icon);
                    iconSprite.enabled = true;
                    SetDescLabel(rewardStack, NGUIText.Alignment.Right);
                }
            }
            else if (rewardType == "relic")
            {
                SpecRelicInfo info = (SpecRelicInfo)Singleton<CorgiStaticData>.Instance.GetData("relicInfo", (long)rewardValue);

                if (info != null)
                {
                    SetIcon(info.iconName);
                    iconSprite.enabled = true;

                    // A relic's count label appears only when the stack is above 0.
                    if (rewardStack > 0)
                    {
                        SetDescLabel(rewardStack, NGUIText.Alignment.Right);
                    }
                }
            }
            else
            {
                // Unknown types show a centered "N/A" with no sprite.
                SetDescLabel("N/A", NGUIText.Alignment.Center);
            }
        }

        //------------------------------------------------------------

        void SetDescLabel(int stack, NGUIText.Alignment align)
        {
            // The int overload formats the number and passes it on.
            SetDescLabel(stack.ToString(), align);
        }

        void SetDescLabel(string labelText, NGUIText.Alignment align)
        {
            // Text, visibility and alignment are set only when the label exists.
            if (IconDescLabel != null)
            {
                IconDescLabel.text = labelText;
                IconDescLabel.enabled = true;
                IconDescLabel.alignment = align;
            }
        }
    }
}
