/*
 * Shows a mail attachment as a compact icon. SetAttachIcon first hides every sprite and the label,
 * then turns on what suits the attachment type. Skill, equip and item types show their spec icon
 * when the static-data lookup finds one. Gold, gem and fp show their own sprite with the value as
 * text, and any other type shows "N/A". SetDisableIcon only turns the overlay on, so it must
 * follow SetAttachIcon, which hides it again.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI.SocialPopupElement
{
    public class MailAttachIcon : Icon
    {
        public UILabel IconDescLabel;
        public UISprite IconGoldSprite;
        public UISprite IconGemSprite;
        public UISprite IconDisableSprite;
        public UISprite IconFPSprite;

        public void SetDisableIcon()
        {
            IconDisableSprite.enabled = true;
        }

        public void SetAttachIcon(string attachType, int attachValue)
        {
            //모두 숨기기
            iconSprite.enabled = false;
            IconDescLabel.enabled = false;
            IconGoldSprite.enabled = false;
            IconGemSprite.enabled = false;
            IconDisableSprite.enabled = false;
            IconFPSprite.enabled = false;

            if (attachType == "skill")
            {
                // Skill specs come from a helper rather than a direct table lookup. If the spec is
                // not found, the icon stays blank, since everything was hidden above.
                SpecSkillScrollInfo skillInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(attachValue);
                if (null != skillInfo)
                {
                    SetIcon(skillInfo.iconName);
                    iconSprite.enabled = true;
                }
            }
            else if (attachType == "equip")
            {
                SpecEquipInfo equipInfo = (SpecEquipInfo)Singleton<CorgiStaticData>.Instance.GetData("equipInfo", attachValue);
                if (null != equipInfo)
                {
                    SetIcon(equipInfo.iconName);
                    iconSprite.enabled = true;
                }
            }
            else if (attachType == "item")
            {
                SpecItemInfo itemInfo = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", attachValue);

                if (null != itemInfo)
                {
                    SetIcon(itemInfo.iconName);
                    iconSprite.enabled = true;
                }
            }
            else if (attachType == "gold")
            {
                IconGoldSprite.enabled = true;

                // The raw value is shown as plain text without grouping, for example 1500 as
                // "1500".
                IconDescLabel.text = attachValue.ToString();
                IconDescLabel.enabled = true;
            }
            else if (attachType == "gem")
            {
                IconGemSprite.enabled = true;

                IconDescLabel.text = attachValue.ToString();
                IconDescLabel.enabled = true;
            }
            else if (attachType == "fp")
            {
                IconFPSprite.enabled = true;

                IconDescLabel.text = attachValue.ToString();
                IconDescLabel.enabled = true;
            }
            else
            {
                // Any unrecognised type shows this text with no sprite.
                IconDescLabel.text = "N/A";
                IconDescLabel.enabled = true;
            }
        }
    }
}
