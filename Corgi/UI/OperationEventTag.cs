/*
 * Fills an event tag's text and sprite for one operation event. Dungeon events use fixed formats:
 * reward events show a multiplier built from a percent modifier, and stamina events show a percent
 * reduction. Shop gacha boost events are cast to their specific event class and branch on the
 * filterType string. Their text is built from localized format strings and an increase amount
 * derived from the modifier. Relic events also show or hide a role icon and shift the label. Event
 * types or filter strings not listed here leave the label and sprite as they were.
 */
using System;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class OperationEventTag : MonoBehaviour
    {
        [SerializeField] private UISprite tagSprite;
        [SerializeField] private UILabel infoLabel;
        [SerializeField] private UISprite roleTypeSprite;

        /// <summary>
        /// Returns early when the event, the label or the tag sprite is missing. The role sprite is
        /// optional and is null-checked where it is used.
        /// </summary>
        public void SetEventTag(IOperationEvent opEvent)
        {
            if (opEvent == null
                || infoLabel == null
                || tagSprite == null)
            {
                return;
            }

            switch (opEvent.EventType)
            {
                case OperationEventType.DungeonRewardExp:
                    // Modifier is a percent bonus, so 50 gives (100 + 50) / 100 = 1.5 and shows as
                    // EXP 1.5x.
                    float boostExpRate = (100f + opEvent.Modifier) / 100f;
                    infoLabel.text = CorgiString.Format("EXP {0:F1}x", boostExpRate);
                    tagSprite.spriteName = "event_dn_list_tag_exp";
                    break;
                case OperationEventType.DungeonRewardGold:
                    float boostGoldRate = (100f + opEvent.Modifier) / 100f;
                    infoLabel.text = CorgiString.Format("Gold {0:F1}x", boostGoldRate);
                    tagSprite.spriteName = "event_dn_list_tag_gold";
                    break;
                case OperationEventType.DungeonStamina:
                    // The modifier is shown directly as a reduction, so 20 reads ST -20%.
                    infoLabel.text = CorgiString.Format("ST -{0}%", opEvent.Modifier);
                    tagSprite.spriteName = "event_dn_list_tag_st";
                    break;
            }

            // This if-chain runs after the switch, but the dungeon types match none of its
            // branches, so only one part writes the tag.
            if (opEvent.EventType == OperationEventType.ShopGemEquip)
            {
                // The modifier is scaled by 0.01 and rounded up, so 250 becomes 2.5 and then 3,
                // while 200 stays 2.
                int increaseAmount = (int)Math.Ceiling(opEvent.Modifier * 0.01f);
                // The cast result is used without a null check, so a ShopGemEquip event must be a
                // GachaEquipBoostOperationEvent.
                GachaEquipBoostOperationEvent boostEquip = opEvent as GachaEquipBoostOperationEvent;
                if (boostEquip.filterType == "grade")
                {
                    // The grade filter passes FilterValue to the format as it is, followed by the
                    // increase amount.
                    string equipGrade = string.Format(GameDataString.GetString("eventEquipGachaUpByGrade"), boostEquip.FilterValue, increaseAmount);
                    infoLabel.text = equipGrade;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
                else if (boostEquip.filterType == "type")
                {
                    // The type filter turns FilterValue into an EquipType and looks up the system
                    // string under that enum member's name.
                    EquipType equipType = (EquipType)(int)boostEquip.FilterValue;
                    string equipStrKey = GameDataString.GetSystemString(equipType.ToString());
                    string equipType2 = string.Format(GameDataString.GetString("eventEquipGachaUpByType"), equipStrKey, increaseAmount);
                    infoLabel.text = equipType2;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
                else if (boostEquip.filterType == "code")
                {
                    // The amount is wrapped in mustard colour tags. If the format string lookup
                    // returns null, only the coloured amount is shown.
                    string strAmount = CorgiColor.BBC_COLOR_MUSTARD + increaseAmount.ToString() + CorgiColor.BBC_COLOR_END;
                    string TextStringForamt = GameDataString.GetString("eventEquipGachaUpByCode");
                    string equipCode = string.Empty;
                    if (TextStringForamt != null)
                    {
                        equipCode = string.Format(TextStringForamt, strAmount);
                    }
                    else
                    {
                        equipCode = strAmount;
                    }

                    infoLabel.text = equipCode;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
            }
            else if (opEvent.EventType == OperationEventType.ShopGemSkill)
            {
                int increaseAmount = (int)Math.Ceiling(opEvent.Modifier * 0.01f);
                GachaSkillBoostOperationEvent boostSkill = opEvent as GachaSkillBoostOperationEvent;
                if (boostSkill.filterType == "grade")
                {
                    // Unlike the equip grade branch, the skill grade is shown through the system
                    // string for the SkillGradeType name.
                    SkillGradeType filterValue = (SkillGradeType)(int)boostSkill.FilterValue;
                    string equipStrKey = GameDataString.GetSystemString(filterValue.ToString());
                    string skillType2 = string.Format(GameDataString.GetString("eventSkillGachaUpByGrade"), equipStrKey, increaseAmount);
                    infoLabel.text = skillType2;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
                else if (boostSkill.filterType == "type")
                {
                    SkillType filterValue2 = (SkillType)(int)boostSkill.FilterValue;
                    string skillStrKey = GameDataString.GetSystemString(filterValue2.ToString());
                    string skillType3 = string.Format(GameDataString.GetString("eventSkillGachaUpByType"), skillStrKey, increaseAmount);
                    infoLabel.text = skillType3;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
                else if (boostSkill.filterType == "school")
                {
                    SkillSchoolType filterValue3 = (SkillSchoolType)(int)boostSkill.FilterValue;
                    string skillStrKey = GameDataString.GetSystemString(filterValue3.ToString());
                    string skillType4 = string.Format(GameDataString.GetString("eventSkillGachaUpBySchool"), skillStrKey, increaseAmount);
                    infoLabel.text = skillType4;
                    // The school filter takes its sprite from a per-school helper instead of the
                    // common tooltip sprite.
                    tagSprite.spriteName = SpriteNameStringHelper.GetEventTagSpriteBySchool(filterValue3);
                }
                else if (boostSkill.filterType == "code")
                {
                    string strAmount = CorgiColor.BBC_COLOR_MUSTARD + increaseAmount.ToString() + CorgiColor.BBC_COLOR_END;
                    string TextStringForamt = GameDataString.GetString("eventSkillGachaUpByCode");
                    string skillCode = string.Empty;
                    if (TextStringForamt != null)
                    {
                        skillCode = string.Format(TextStringForamt, strAmount);
                    }
                    else
                    {
                        skillCode = strAmount;
                    }

                    infoLabel.text = skillCode;
                    tagSprite.spriteName = "draw_tooltips_common";
                }
            }
            else if (opEvent.EventType == OperationEventType.ShopGemRelic)
            {
                if (roleTypeSprite != null)
                {
                    // The role icon is hidden first, so only the role filter branch below shows it
                    // again.
                    roleTypeSprite.gameObject.SetActive(false);
                }

                int increaseAmount = (int)Math.Ceiling(opEvent.Modifier * 0.01f);
                GachaRelicBoostOperationEvent boostRelic = opEvent as GachaRelicBoostOperationEvent;
                if (boostRelic.filterType == "grade")
                {
                    // Relic grade boosts reuse the equip grade text, and the label is moved to (0,
                    // 8).
                    string equipGrade = string.Format(GameDataString.GetString("eventEquipGachaUpByGrade"), boostRelic.FilterValue, increaseAmount);
                    infoLabel.text = equipGrade;
                    tagSprite.spriteName = "draw_tooltips_common";
                    infoLabel.transform.localPosition = new UnityEngine.Vector3(0, 8, 0);
                }
                else if (boostRelic.filterType == "role")
                {
                    CharRoleType filterValue = (CharRoleType)(int)boostRelic.FilterValue;
                    // The role format receives only the amount; the role itself is shown by the
                    // icon.
                    string relicType = string.Format(GameDataString.GetString("eventRelicGachaUpByRole"), increaseAmount);
                    infoLabel.text = relicType;
                    tagSprite.spriteName = "draw_tooltips_common";
                    if (roleTypeSprite != null)
                    {
                        roleTypeSprite.gameObject.SetActive(true);
                        // Tank, Dealer, Heal and Support map to type sprites 2, 1, 4 and 3. Any
                        // other role keeps the previous sprite name.
                        switch (filterValue)
                        {
                            case CharRoleType.Tank:
                                roleTypeSprite.spriteName = "ui_pc_type2";
                                break;
                            case CharRoleType.Dealer:
                                roleTypeSprite.spriteName = "ui_pc_type1";
                                break;
                            case CharRoleType.Heal:
                                roleTypeSprite.spriteName = "ui_pc_type4";
                                break;
                            case CharRoleType.Support:
                                roleTypeSprite.spriteName = "ui_pc_type3";
                                break;
                        }
                    }

                    // The label is shifted 16 units right of the grade position, so it sits beside
                    // the visible role icon.
                    infoLabel.transform.localPosition = new UnityEngine.Vector3(16, 8, 0);
                }
            }
        }
    }
}
