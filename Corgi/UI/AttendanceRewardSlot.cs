/*
 * Fills one reward slot from one of three sources: a day of the login-reward calendar (SetSlot), a
 * mail attachment (SetMailRewardItem) or a package shop entry (SetPackageShopItem). It also has an
 * inventory-bag variant (SetInventorySlot). Each path turns a type enum or type string into an
 * icon name, usually by looking the code up in CorgiStaticData. It then goes through the private
 * SetSlot or through SetIcon and the stack-count setters. The mail and package paths store the
 * type string and code in _cachedType and _cachedCode, which OnMouseOverSlot later reads to choose
 * a tooltip; the attendance path leaves that cache as it was. Clear resets the labels, the tag and
 * dimming sprites, and the background to the common slot sprite.
 */
using UnityEngine;
using System;
using System.Text;

namespace Corgi.UI
{
    public class AttendanceRewardSlot : BaseSlot
    {
        /// <summary>
        /// Visible (alpha 1) on calendar days up to and including the reached day; see SetSlot.
        /// </summary>
        public UISprite GetTagSprite;
        public UILabel dayCountLabel;
        public UILabel StackCountLabel;
		public GameObject todayMarkSprite;
        /// <summary>
        /// Dims only the calendar days before the reached day.
        /// </summary>
        public UISprite blackSlotSprite;
        public GameObject mailDeleteLabel;

        #region 
        /// <summary>
        /// Type string and code of the last mail or package reward set on this slot, read by
        /// OnMouseOverSlot. Until one of those setters runs, they stay null and 0, and hovering
        /// matches no tooltip case.
        /// </summary>
        private string _cachedType;
        private long _cachedCode = 0;
        #endregion

        #region override properties / methods
        /// <summary>
        /// Write-only. Zero or negative sets the label text to null, so a reward with amount 0
        /// shows no number; 250 shows "250".
        /// </summary>
        public long StackCount
        {
            set { StackCountText = (value > 0) ? value.ToString() : null; }
        }

        /// <summary>
        /// Raw text path, used by SetSlot for abbreviated counts such as "12K". It is silently
        /// skipped when no label is assigned.
        /// </summary>
        private string StackCountText
        {
            set { if (StackCountLabel != null) StackCountLabel.text = value; }   
        }

        public int DayCount
        {
            set
            {
                if (dayCountLabel != null)
                {
                    // Zero or negative empties the day label; SetSlot passes 0 for days already
                    // reached.
                    if (value <= 0)
                        dayCountLabel.text = null;
                    else
                    {
                        // Every seventh day is drawn yellow and the others light grey: day 14
                        // gives 14 % 7 == 0, so yellow; day 15 gives grey.
                        string colorStr = (value % 7 != 0) ? CorgiColor.BBC_COLOR_LIGHT_GREY : CorgiColor.BBC_COLOR_YELLOW;
                        // The localized "AttendanceDay" pattern receives the day number as its
                        // argument before colouring.
                        string day = CorgiString.Format(GameDataString.GetString("AttendanceDay"), value);
                        dayCountLabel.text = CorgiColor.GetColoredText(colorStr, day);
                    }
                }
            }
        }

        /// <summary>
        /// The base reset runs first: it removes the icon, deselects the slot and hides the
        /// indicator cover. The attendance parts are reset after it; StackCount = 0 and DayCount =
        /// 0 empty their labels through the setters' &lt;= 0 branches.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetVisibleTagSprite(false);
            SetVisibleBlackSprite(false);

            StackCount = 0;
            DayCount = 0;
            // Restores the common background that SetEquipGrade or SetSkillGrade may have
            // replaced.
            SlotBGSpriteName = "ui_inven_slot";
            if (todayMarkSprite != null)
            {
                todayMarkSprite.SetActive(false);
            }
        }
        #endregion

        #region Slot methods
        /// <summary>
        /// Shows one calendar day. dayCount is this slot's day and dailyRewardSequence is the day
        /// reached, and comparing them picks the look. With sequence 5, day 3 is tagged and dimmed,
        /// day 5 is tagged but not dimmed, and day 6 shows its day number. A null spec leaves the
        /// slot untouched.
        /// </summary>
        public void SetSlot(int dayCount, int dailyRewardSequence, Corgi.Spec.SpecLoginReward specLoginReward)
        {
            if (specLoginReward == null)
                return;

            // An amount of 0 hides the count label.
            StackCount = specLoginReward.amount;

            if (dayCount < dailyRewardSequence)
            {
                DayCount = 0;
                SetVisibleTagSprite(true);
                SetVisibleBlackSprite(true);
            }
            else if (dayCount == dailyRewardSequence)
            {
                DayCount = 0;
                SetVisibleTagSprite(true);
                SetVisibleBlackSprite(false);
            }
            else
            {
                DayCount = dayCount;
                SetVisibleTagSprite(false);
                SetVisibleBlackSprite(false);
            }

            // Only the icon changes here; the background grade and the tooltip cache are not
            // touched. Types not listed keep the previous icon.
            switch (specLoginReward.type)
            {
                case LoginRewardType.Gold:
                    SetIcon("icon_gold");
                    break;
                case LoginRewardType.Gem:
                    SetIcon("icon_gem");
                    break;
                case LoginRewardType.Fp:
                    SetIcon("icon_fp");
                    break;
                case LoginRewardType.Item:
                    {
                    // Item-like rewards look up their icon by itemCode in the matching static
                    // table. A missing entry keeps the previous icon.
                    var specInfo = (Corgi.Spec.SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", specLoginReward.itemCode);
                        if (specInfo != null)
                            SetIcon(specInfo.iconName);
                    }
                    break;
                case LoginRewardType.Ticket:
                    {
                    var specInfo = (Corgi.Spec.SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", specLoginReward.itemCode);
                        if (specInfo != null)
                            SetIcon(specInfo.icon);
                    }
                    break;
                case LoginRewardType.Stamina:
                    {
                    var specInfo = (Corgi.Spec.SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", specLoginReward.itemCode);
                        if (specInfo != null)
                            SetIcon(specInfo.icon);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a mail attachment type string to an icon and a count. For gold, gem and fp,
        /// attachValue itself is shown as the count. For the other types attachValue is the spec
        /// code and attachStack the count.
        /// </summary>
        public void SetMailRewardItem(string attachType, long attachValue, int attachStack = 1)
        {
            _cachedType = attachType;
            _cachedCode = attachValue;

            // -1 is shown as a single unit: an attachment with stack -1 displays 1.
            if (attachStack == -1)
                attachStack = 1;

            // The background is reset to common before the switch, so a grade from an earlier mail
            // does not linger. The equip and relic cases set their own grade afterwards, and skill
            // replaces it through SetSkillGrade.
            SetEquipGrade(EquipGrade.Common);

            switch (attachType)
            {
                case "gold":
                // No clipping on the mail path: 15000 gold is shown as "15000", not "15K".
                SetSlot("icon_gold", attachValue, false);
                    break;
                case "gem":
                    SetSlot("icon_gem", attachValue, false);
                    break;
                case "fp":
                    SetSlot("icon_fp", attachValue, false);
                    break;
                case "item":
                    {
                    var specInfo = (Corgi.Spec.SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", attachValue);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, attachStack, false);
                        }
                    }
                    break;
                case "ticket":
                case "gacha":
                    {
                    var specInfo = (Corgi.Spec.SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", attachValue);
                        if (specInfo != null)
                            SetSlot(specInfo.icon, attachStack, false);
                    }
                    break;
                case "stamina":
                {
                    var specInfo = (Corgi.Spec.SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", attachValue);
                    if (specInfo != null)
                        SetSlot(specInfo.icon, attachStack, false);
                }
                    break;
                case "skill":
                    {
                        // Skill scrolls are resolved through CorgiLogicHelper instead of a direct
                        // GetData lookup.
                        var specInfo = Corgi.GameLogic.CorgiLogicHelper.GetSpecSkillScrollInfo(attachValue);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, attachStack, false);
                            SetSkillGrade(specInfo.skillGrade);
                        }
                    }
                    break;
                case "equip":
                    {
                    var specInfo = (Corgi.Spec.SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", attachValue);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, attachStack, false);
                            SetEquipGrade(specInfo.equipGrade);
                        }
                    }
                    break;
                case "essence":
                // Essence and luxury codes are looked up in the same itemInfo table as items.
                case "luxury":
                    {
                    var specInfo = (Corgi.Spec.SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", attachValue);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, attachStack, false);
                        }
                    }
                    break;

                case "relic":
                {
                    var specInfo = (Corgi.Spec.SpecRelicInfo)CorgiStaticData.Instance.GetData("relicInfo", attachValue);
                    if (specInfo != null)
                    {
                        SetSlot(specInfo.iconName, attachStack, false);
                        SetEquipGrade(specInfo.equipGrade);
                    }
                }
                break;
                case "soulStone":
                {
                    var specInfo = (Corgi.Spec.SpecSoulStoneInfo)CorgiStaticData.Instance.GetData("soulStoneInfo", attachValue);
                    if (specInfo != null)
                    {
                        // Soul stones show no count, whatever attachStack is; 0 empties the label.
                        SetSlot(specInfo.iconName, 0, false);
                    }
                }
                break;
                default:
                    // Unknown types only log. The icon and count stay as they were, but the cache
                    // above already holds the new type and code.
                    Debug.LogError("unsupported mail attachType : " + attachType + " / " + attachValue);
                    break;
            }
        }

        /// <summary>
        /// info must not be null, since its fields are read without a check. The indicator cover
        /// starts at 0 and is raised to 1 for every entry except the first (isFirst false), and
        /// only when the icon resolved. bonusmark, and types not listed, keep the cover at 0.
        /// </summary>
        public void SetPackageShopItem(PackageShopItemInfo info, bool isFirst)
        {
            SetIndicatorCoverAlpha(0);

            _cachedType = info.Type;
            _cachedCode = info.Code;
            switch (info.Type)
            {
                case "gold":
                    // Currency boxes are clipped: 2500 gives "2K" (integer division drops the
                    // remainder), and 999 gives "999".
                    SetSlot("icon_gold_box", info.StackCount, true);
                    if (isFirst == false)
                        SetIndicatorCoverAlpha(1);
                    break;
                case "gem":
                    SetSlot("icon_gem_box", info.StackCount, true);
                    if (isFirst == false)
                        SetIndicatorCoverAlpha(1);
                    break;
                case "gemBonus":
                    SetSlot("icon_gem_bonus", info.StackCount, true);
                    if (isFirst == false)
                        SetIndicatorCoverAlpha(1);
                    break;
                case "fp":
                    SetSlot("icon_fp", info.StackCount, true);
                    if (isFirst == false)
                        SetIndicatorCoverAlpha(1);
                    break;
                case "bonusmark":
                    // The bonus mark has no count and never gets the cover, whatever isFirst is.
                    SetSlot("icon_bonus_mark", 0, true);
                    SetIndicatorCoverAlpha(0);
                    break;
                case "item":
                    {
                    var specInfo = (Corgi.Spec.SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", info.Code);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, info.StackCount, false);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
                case "skill":
                    {
                    // Unlike the mail path, skill entries here are read straight from the
                    // skillScrollInfo table.
                    var specInfo = (Corgi.Spec.SpecSkillScrollInfo)CorgiStaticData.Instance.GetData("skillScrollInfo", info.Code);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, info.StackCount, false);
                            SetSkillGrade(specInfo.skillGrade);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
                case "equip":
                    {
                    var specInfo = (Corgi.Spec.SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", info.Code);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.iconName, info.StackCount, false);
                            SetEquipGrade(specInfo.equipGrade);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
                case "ticket":
                case "gacha":
                    {
                    var specInfo = (Corgi.Spec.SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", info.Code);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.icon, info.StackCount, false);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
                case "stamina":
                    {
                        var specInfo = (Corgi.Spec.SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", info.Code);
                        if (specInfo != null)
                        {
                            SetSlot(specInfo.icon, info.StackCount, false);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
                case "skin":
                    {
                        var specInfo = (Corgi.Spec.SpecCharacterModelInfo)CorgiStaticData.Instance.GetData("characterModelInfo", info.Code);
                        if (specInfo != null)
                        {
                            // Skins use the portrait atlas through SetSkinSlot and show no count.
                            SetSkinSlot(specInfo.skinIcon);
                            if (isFirst == false)
                                SetIndicatorCoverAlpha(1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Bag icon with the number of added slots; addNum &lt;= 0 hides the number. The indicator
        /// cover is always raised.
        /// </summary>
        public void SetInventorySlot(int addNum)
        {
            SetIcon("icon_battle_bag");
            StackCount = addNum;
            SetIndicatorCoverAlpha(1);
        }

        /// <summary>
        /// Routes the name through the base class's portrait-atlas setter instead of SetIcon and
        /// empties the count.
        /// </summary>
        private void SetSkinSlot(string iconName)
        {
            SetSkinFeatIcon(iconName);
            StackCount = 0;
        }

        /// <summary>
        /// With clipStackCount, values from 1000 up are written as whole thousands with a K suffix
        /// through StackCountText: 1000 gives "1K" and 12999 gives "12K". Below 1000, or without
        /// clipping, StackCount is used, so values &lt;= 0 empty the label.
        /// </summary>
        private void SetSlot(string iconName, long stackCount, bool clipStackCount)
        {
            SetIcon(iconName);

            if (clipStackCount)
            {
                if( stackCount >= 1000)
                {
                    StackCountText = string.Format("{0}K", stackCount / 1000);
                }
                else
                    StackCount = stackCount;
            }
            else
                StackCount = stackCount;
        }

        /// <summary>
        /// The range check relies on enum order; grades outside Common..Epic leave the background
        /// as it was. Inside it, each grade from Common to Epic picks ui_inven_slot, then slot1 to
        /// slot4.
        /// </summary>
        private void SetEquipGrade(EquipGrade _equipGrade)
        {
            if (EquipGrade.Common <= _equipGrade && _equipGrade <= EquipGrade.Epic)
            {
                if (_equipGrade == EquipGrade.Common)
                {
                    SlotBGSpriteName = "ui_inven_slot";
                }
                else if (_equipGrade == EquipGrade.BETTER)
                {
                    SlotBGSpriteName = "ui_inven_slot1";
                }
                else if (_equipGrade == EquipGrade.UNCOMMON)
                {
                    SlotBGSpriteName = "ui_inven_slot2";
                }
                else if (_equipGrade == EquipGrade.Rare)
                {
                    SlotBGSpriteName = "ui_inven_slot3";
                }
                else if (_equipGrade == EquipGrade.Epic)
                {
                    SlotBGSpriteName = "ui_inven_slot4";
                }
            }
        }

        /// <summary>
        /// The sprite name for the grade comes from SpriteNameStringHelper and replaces any
        /// equipment-grade background.
        /// </summary>
        private void SetSkillGrade(int skillGrade)
        {
            SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(skillGrade);
        }

        /// <summary>
        /// Hides by setting alpha to 0; the GameObject stays active.
        /// </summary>
        public void SetVisibleTagSprite(bool visible)
        {
            if (GetTagSprite != null)
                GetTagSprite.alpha = (visible == false) ? 0f : 1f;
        }

        public void SetVisibleBlackSprite(bool visible)
        {
            if (blackSlotSprite != null)
                blackSlotSprite.alpha = (visible == false) ? 0f : 1f;
        }
        #endregion

        /// <summary>
        /// Opens the shared item tooltip from the cached type and code. Only item, equip, skill,
        /// ticket/gacha and stamina have a case. For each, the tooltip is activated, cleared,
        /// filled and opened in that order. Currencies, relics, soul stones and skins show nothing.
        /// </summary>
        public override void OnMouseOverSlot(int buttonId)
        {
            ItemTooltipDialog itemTooltip = GamePhaseManager.Instance.GetItemTooltip();
            switch (_cachedType)
            {
                case "item":
                    {
                        var specInfo = (Corgi.Spec.SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", _cachedCode);
                        if (specInfo != null)
                        {
                            itemTooltip.Active = true;
                            itemTooltip.Clear();
                            itemTooltip.SetTooltip(specInfo);
                            itemTooltip.Open();
                        }
                    }
                    break;
                case "equip":
                    {
                    var specInfo2 = (Corgi.Spec.SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", _cachedCode);
                        if (specInfo2 != null)
                        {
                            itemTooltip.Active = true;
                            itemTooltip.Clear();
                            itemTooltip.SetTooltip(specInfo2);
                            itemTooltip.Open();
                        }
                    }
                    break;
                case "skill":
                    {
                    var specInfo3 = (Corgi.Spec.SpecSkillScrollInfo)CorgiStaticData.Instance.GetData("skillScrollInfo", _cachedCode);
                        if (specInfo3 != null)
                        {
                            itemTooltip.Active = true;
                            itemTooltip.Clear();
                            itemTooltip.SetTooltip(specInfo3);
                            itemTooltip.Open();
                        }
                    }
                    break;
                case "ticket":
                case "gacha":
                    {
                    var specInfo4 = (Corgi.Spec.SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", _cachedCode);
                        if (specInfo4 != null)
                        {
                            itemTooltip.Active = true;
                            itemTooltip.Clear();
                            itemTooltip.SetTooltip(specInfo4);
                            itemTooltip.Open();
                        }
                    }
                    break;
                case "stamina":
                    {
                        var specInfo5 = (Corgi.Spec.SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", _cachedCode);
                        if (specInfo5 != null)
                        {
                            itemTooltip.Active = true;
                            itemTooltip.Clear();
                            itemTooltip.SetTooltip(specInfo5);
                            itemTooltip.Open();
                        }
                    }
                    break;
            }

            var itemSliders = GetComponentsInParent<UIScrollView>();
            if( itemSliders != null)
            {
                foreach (var view in itemSliders)
                {
                    if (view.isDragging)
                        return;
                }
            }
        }
    }
}
