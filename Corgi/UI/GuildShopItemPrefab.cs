/*
 * Fills one guild shop row from a SpecGuildShop record and decides whether the row can be bought.
 * SetShopItemInfo puts the widgets back to a default layout and then runs the flag, item, price,
 * resource, purchase-limit and guild-level steps in that order. Each later step may override
 * widgets set by an earlier one. CheckResource stores the affordability result in IsCanBuy, and
 * CheckShopItem reads it to restore the buy-button cover when no purchase limit is active, so
 * those two calls cannot be swapped. Prices, balances, purchase records and guild benefits come
 * from the CorgiStaticData, Player and GuildManager singletons.
 */
using UnityEngine;

using System.Collections.Generic;

using Corgi;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class GuildShopItemPrefab : MonoBehaviour
    {
        public UISprite ItemIcon;
        public GameObject EventTag;
        public UISprite ItemFlag;
        public UILabel Name;
        public UILabel Status;
        public UILabel ItemDesc;
        /// <summary>
        /// Full description text for the row, while ItemDesc shows only the shortened form from
        /// GetShortenDesc.
        /// </summary>
        public string StrDesc;

        public UISprite ButtonIcon;
        public UILabel ButtonPrice;
        public UILabel ButtonStatus;
        public UILabel ButtonRemainTime;
        public GameObject ButtonFreeText;
        public GameObject ButtonCoverObj;
        public UISprite CoverObj;

        /// <summary>
        /// Record from the last non-null SetShopItemInfo call; the check methods read their prices,
        /// codes and limits from it.
        /// </summary>
        public SpecGuildShop _cachedShopInfo;
        /// <summary>
        /// Reset time of the matching purchase record, written by CheckShopItem and used to work
        /// out the remaining time shown on the button.
        /// </summary>
        System.DateTime resetDateTime;

        /// <summary>
        /// Copy of the record's category, used to pick the flag sprite, the purchase-record array
        /// to search and the member-rank cover.
        /// </summary>
        private GuildShopCategory _tempCategory;

        long shopLevel;
            
        /// <summary>
        /// True when CheckResource left ButtonCoverObj hidden, meaning the player or guild holds
        /// enough of the price currency.
        /// </summary>
        bool IsCanBuy;

        #region Event handler
        /// <summary>
        /// A null record returns at once and leaves the row showing whatever it showed before.
        /// </summary>
        public void SetShopItemInfo(SpecGuildShop info)
        {
            if (info == null)
                return;

            _cachedShopInfo = info;
            _tempCategory = info.category;

            // Resets every widget that the later steps toggle, so that state left over from a
            // previous record does not remain on the row.
            ButtonIcon.gameObject.SetActive(true);
            Status.gameObject.SetActive(false);
            EventTag.gameObject.SetActive(false);
            ButtonPrice.gameObject.SetActive(true);
            ButtonRemainTime.gameObject.SetActive(false);
            ButtonStatus.gameObject.SetActive(false);
            ButtonFreeText.SetActive(false);
            ButtonCoverObj.SetActive(false);
            CoverObj.gameObject.SetActive(false);

            // Runs before SetSellType because the Free sell type replaces the flag sprite chosen
            // here.
            SetFlag();

            SetItemType(info);
            SetSellType(info);

            // Runs after SetSellType because it prefixes the price text already written there with
            // a colour code.
            CheckResource();
            // Must follow CheckResource, since it falls back to IsCanBuy when no purchase limit is
            // active.
            CheckShopItem();

            CheckGuildShopLevel();

            // Applied last, so for Guild-category items a plain Member always sees the
            // inaccessible cover sprite, replacing the one CheckGuildShopLevel may have set.
            if (_tempCategory == GuildShopCategory.Guild
                && GuildManager.Instance.MyAuth == GuildMember.eAuth.Member)
            {
                CoverObj.gameObject.SetActive(true);
                CoverObj.spriteName = "list_dis_accessible";
            }
        }

        void SetFlag()
        {
            if(_tempCategory == GuildShopCategory.Guild)
                ItemFlag.spriteName = "deco_flag_package_blue";
            else
                ItemFlag.spriteName = "deco_flag_package_green";
        }

        /// <summary>
        /// Sets the currency icon and the price text. A price of zero or less leaves the price text
        /// as it was.
        /// </summary>
        void SetSellType(SpecGuildShop info)
        {
            switch (info.sellType)
            {
                case GuildShopSellType.Gold:
                    UIAtlasManager.Instance.SetIconSprite(ButtonIcon, "icon_gold_btn");

                    if (info.goldPrice > 0)
                    {
                        // Prices above 99999 are shown in thousands with a "k" suffix, so 250000
                        // shows as "250k" while 99999 shows in full.
                        if (info.goldPrice > 99999)
                            ButtonPrice.text = (info.goldPrice / 1000).ToString() + "k";
                        else
                            ButtonPrice.text = info.goldPrice.ToString();
                    }

                    break;

                case GuildShopSellType.Gem:
                    UIAtlasManager.Instance.SetIconSprite(ButtonIcon, "icon_gem_btn");

                    if (info.gemPrice > 0)
                    {
                        if (info.gemPrice > 99999)
                            ButtonPrice.text = (info.gemPrice / 1000).ToString() + "k";
                        else
                            ButtonPrice.text = info.gemPrice.ToString();
                    }

                    break;

                case GuildShopSellType.GuildGold:

                    UIAtlasManager.Instance.SetIconSprite(ButtonIcon, "icon_guild_gold");

                    if (info.guildGoldPrice > 0)
                    {
                        if (info.guildGoldPrice > 99999)
                            ButtonPrice.text = (info.guildGoldPrice / 1000).ToString() + "k";
                        else
                            ButtonPrice.text = info.guildGoldPrice.ToString();
                    }

                    break;

                case GuildShopSellType.Item:
                case GuildShopSellType.TicketSetOrPotion:
                    // Each itemPrice entry is a list holding an item code at index 0 and a
                    // required count at index 1. The icon comes from the item spec and the text is
                    // the count.
                    for (int i = 0; i < info.itemPrice.Count; i++)
                    {
                        List<long> item = info.itemPrice[0];
                        SpecItemInfo specItem = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", item[0]);
                        if (specItem != null)
                        {
                            UIAtlasManager.Instance.SetIconSprite(ButtonIcon, specItem.iconName);
                            ButtonPrice.text = item[1].ToString();
                        }
                    }

                    break;

                case GuildShopSellType.Free:
                    Status.gameObject.SetActive(true);
                    string freeTimeString = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopFreeTime");

                    // Converts the minute value into whole days using integer arithmetic, so 4320
                    // minutes gives 3 and 2000 minutes gives 1.
                    int freeTime = info.firstBuyTimeMin /60/24;
                    Status.text = CorgiString.Format(freeTimeString, freeTime);

                    // A free item hides the currency icon and price, shows the free label and
                    // replaces the SetFlag sprite with the red renewal flag.
                    ButtonIcon.gameObject.SetActive(false);
                    ButtonPrice.gameObject.SetActive(false);
                    ButtonFreeText.SetActive(true);
                    ItemFlag.spriteName = "deco_flag_shop_red_renewal";
                    break;
            }
            
        }

        /// <summary>
        /// Looks up the item in the table for its itemType and fills the icon, name and
        /// descriptions. If the lookup returns null, or the type has no case, these widgets keep
        /// their earlier values.
        /// </summary>
        void SetItemType(SpecGuildShop info)
        {
            string itemName = string.Empty;

            switch (info.itemType)
            {
                case GuildShopItemType.Item:
                    SpecItemInfo specItem = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", info.itemCode);
                    if (specItem != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon, specItem.iconName);
                        itemName = specItem.name;
                        StrDesc = specItem.desc;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specItem.desc);

                        // Amounts above one are added to the name, so an amount of 5 shows as
                        // "Name(x5)".
                        if (info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})", itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;

                case GuildShopItemType.Equip:
                    SpecEquipInfo specEquip = (SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", info.itemCode);
                    if (specEquip != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon, specEquip.iconName);
                        itemName = specEquip.name;
                        // Equipment uses its name as the description text.
                        StrDesc = specEquip.name;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specEquip.name);

                        if(info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})",itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;

                case GuildShopItemType.Ticket:
                    SpecShopTicketSetInfo specShopTicketSetInfo = (SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", info.itemCode);
                    if (specShopTicketSetInfo != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon, specShopTicketSetInfo.icon);
                        itemName = specShopTicketSetInfo.label;

                        StrDesc = specShopTicketSetInfo.desc;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specShopTicketSetInfo.desc);

                        if (info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})", itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;
                case GuildShopItemType.InstantStamina:
                    SpecShopStaminaPotionInfo specPotion = (SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", info.itemCode);
                    if (specPotion != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon, specPotion.icon);
                        itemName = specPotion.label;
                        StrDesc = specPotion.desc;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specPotion.desc);

                        if (info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})", itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;
                case GuildShopItemType.Blessing:
                    SpecBlessingInfo specBlessingInfo = GuildManager.Instance.GetSpecBlessingInfo(info.itemCode);
                    if (specBlessingInfo != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon,specBlessingInfo.icon);
                        itemName = specBlessingInfo.name;
                        StrDesc = specBlessingInfo.desc;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specBlessingInfo.desc);

                        if (info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})", itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;

                case GuildShopItemType.GuildBlessing:
                    SpecGuildBlessingInfo specGuildBlessingInfo = GuildManager.Instance.GetSpecGuildBlessingInfo(info.itemCode);
                    if (specGuildBlessingInfo != null)
                    {
                        UIAtlasManager.Instance.SetIconSprite(ItemIcon, specGuildBlessingInfo.icon);
                        itemName = specGuildBlessingInfo.name;
                        StrDesc = specGuildBlessingInfo.desc;
                        ItemDesc.text = GetShortenDesc(ItemDesc, specGuildBlessingInfo.desc);

                        if (info.itemAmount > 1)
                            Name.text = CorgiString.Format("{0}(x{1})", itemName, info.itemAmount);
                        else
                            Name.text = itemName;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the full text when there is no label. A null or empty description returns null.
        /// Text longer than 30 characters goes through CorgiString.Truncate with a limit of 30, and
        /// shorter text is returned unchanged.
        /// </summary>
        string GetShortenDesc(UILabel descLabel, string itemDesc)
        {
            if (descLabel == null)
                return itemDesc;

            string idesc = null;
            if (!string.IsNullOrEmpty(itemDesc))
            {
                if (itemDesc.Length > 30)
                {
                    idesc = CorgiString.Truncate(itemDesc, 30);
                }
                else
                {
                    idesc = itemDesc;
                }
            }

            return idesc;
        }
        #endregion
        #region check condition

        /// <summary>
        /// Compares the price with the matching balance. When the balance falls short, it shows
        /// ButtonCoverObj and prefixes the price text with the light-red colour code. The Free sell
        /// type has no case here, so its cover keeps the hidden state set by SetShopItemInfo.
        /// </summary>
        void CheckResource()
        {
            switch (_cachedShopInfo.sellType)
            {
                case GuildShopSellType.Gem:
                    if (_cachedShopInfo.gemPrice > Player.Instance.Gem)
                    {
                        ButtonCoverObj.SetActive(true);
                        ButtonPrice.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, ButtonPrice.text);
                    }
                    else
                        ButtonCoverObj.SetActive(false);

                    break;

                case GuildShopSellType.Gold:
                    if (_cachedShopInfo.goldPrice > Player.Instance.Gold)
                    {
                        ButtonCoverObj.SetActive(true);
                        ButtonPrice.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, ButtonPrice.text);
                    }
                    else
                        ButtonCoverObj.SetActive(false);

                    break;

                case GuildShopSellType.Item:
                case GuildShopSellType.TicketSetOrPotion:
                // Checks every [code, count] pair against the inventory. The first shortfall
                // covers the button and leaves the loop. Pairs whose item spec is missing are
                // skipped, and an empty list leaves the button uncovered.
                for (int i = 0; i < _cachedShopInfo.itemPrice.Count; i++)
                    {
                        List<long> item = _cachedShopInfo.itemPrice[i];
                        SpecItemInfo specItem = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", item[0]);
                        if (specItem != null)
                        {
                            int itemCount = Player.Instance.Inventory.GetInventoryItemCount(specItem.itemType, specItem.Code);
                            if (item[1] > itemCount)
                            {
                                ButtonCoverObj.SetActive(true);
                                ButtonPrice.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, ButtonPrice.text);
                                break;
                            }
                            else
                                ButtonCoverObj.SetActive(false);
                        }
                    }
                    break;

                case GuildShopSellType.GuildGold:
                    if (_cachedShopInfo.guildGoldPrice > GuildManager.Instance.MyGuildInfo.guildGold)
                    {
                        ButtonCoverObj.SetActive(true);
                        ButtonPrice.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, ButtonPrice.text);
                    }
                    else
                        ButtonCoverObj.SetActive(false);
                    break;

            }

            // The final cover state becomes the affordability flag. For example, 500 gems priced
            // against 300 held gives a covered button and IsCanBuy set to false.
            IsCanBuy = !(ButtonCoverObj.activeSelf);
        }

        /// <summary>
        /// Finds this row's purchase record by shop code, looking in the personal records for
        /// UserOnce and UserDayLimit items and in the guild records for Guild items. While the
        /// reset timestamp is still in the future and the purchase count is nonzero, the button
        /// stays covered and shows the time left. If no record matches, nothing changes.
        /// </summary>
        void CheckShopItem()
        {
            if ( GuildManager.Instance.GuildStoreInfo.guildPersonalItem != null)
            {
                if (_tempCategory == GuildShopCategory.UserOnce || _tempCategory == GuildShopCategory.UserDayLimit)
                {
                    for (int i = 0; i < GuildManager.Instance.GuildStoreInfo.guildPersonalItem.Length; i++)
                    {
                        if (_cachedShopInfo.code == GuildManager.Instance.GuildStoreInfo.guildPersonalItem[i].guildStoreCode)
                        {
                            resetDateTime = CorgiTime.ConvertToDatetime(GuildManager.Instance.GuildStoreInfo.guildPersonalItem[i].purchaseResetTimestamp);
                            System.DateTime now = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());

                            // Both values are millisecond timestamps, so the comparison is done on
                            // raw numbers rather than on the converted DateTime values.
                            if (CorgiTime.GetUtcNowMillisOffset() < GuildManager.Instance.GuildStoreInfo.guildPersonalItem[i].purchaseResetTimestamp &&
                                GuildManager.Instance.GuildStoreInfo.guildPersonalItem[i].purchaseCount != 0)
                            {
                                ButtonCoverObj.SetActive(true);
                                ButtonFreeText.SetActive(false);
                                ButtonStatus.gameObject.SetActive(true);

                                if (_cachedShopInfo.itemType == GuildShopItemType.Blessing)
                                {
                                    string remainTimeString = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopBlessTime");
                                    System.TimeSpan remainTime = resetDateTime - now;
                                    // Only the hour and minute parts of the span are passed to the
                                    // format string, so 3h20m left gives 3 and 20.
                                    ButtonStatus.text = CorgiString.Format(remainTimeString, remainTime.Hours, remainTime.Minutes);
                                }
                                else
                                {
                                    string remainTimeString = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopLimitTime");
                                    System.TimeSpan remainTime = resetDateTime - now;
                                    ButtonStatus.text = CorgiString.Format(remainTimeString, remainTime.Hours, remainTime.Minutes);
                                    // Limited items other than blessings hide the price, leaving
                                    // only the time-left status on the button.
                                    ButtonIcon.gameObject.SetActive(false);
                                    ButtonPrice.gameObject.SetActive(false);
                                    ButtonFreeText.SetActive(false);
                                }
                            }
                            else
                            {
                                // No active limit, so the cover goes back to the result of the
                                // affordability check.
                                ButtonCoverObj.SetActive(!IsCanBuy);
                                ButtonFreeText.SetActive(false);
                                ButtonStatus.gameObject.SetActive(false);
                                if (_cachedShopInfo.sellType == GuildShopSellType.Free)
                                {
                                    // For a free item whose first-purchase reset time has not
                                    // passed yet, the button shows the gem price with a green flag
                                    // instead of the free label.
                                    if (CorgiTime.GetUtcNowMillisOffset() < GuildManager.Instance.GuildStoreInfo.guildPersonalItem[i].purchaseFirstResetTimestamp)
                                    {
                                        ButtonFreeText.SetActive(false);
                                        ButtonIcon.gameObject.SetActive(true);
                                        ButtonPrice.gameObject.SetActive(true);
                                        UIAtlasManager.Instance.SetIconSprite(ButtonIcon, "icon_gem_btn");

                                        if (_cachedShopInfo.gemPrice > 0)
                                        {
                                            if (_cachedShopInfo.gemPrice > 99999)
                                                ButtonPrice.text = (_cachedShopInfo.gemPrice / 1000).ToString() + "k";
                                            else
                                                ButtonPrice.text = _cachedShopInfo.gemPrice.ToString();
                                        }
                                        ItemFlag.spriteName = "deco_flag_package_green";
                                    }
                                    else
                                    {
                                        // The free label was hidden a few steps earlier, so it is
                                        // switched back on here together with the red renewal
                                        // flag.
                                        ButtonFreeText.SetActive(true);
                                        ItemFlag.spriteName = "deco_flag_shop_red_renewal";
                                    }

                                }
                            }
                        }
                    }
                }
            }
            
            if (GuildManager.Instance.GuildStoreInfo.guildItems != null)
            {
                if (_tempCategory == GuildShopCategory.Guild)
                {
                    for (int i = 0; i < GuildManager.Instance.GuildStoreInfo.guildItems.Length; i++)
                    {
                        if (_cachedShopInfo.code == GuildManager.Instance.GuildStoreInfo.guildItems[i].guildStoreCode)
                        {
                            resetDateTime = CorgiTime.ConvertToDatetime(GuildManager.Instance.GuildStoreInfo.guildItems[i].purchaseResetTimestamp);
                            System.DateTime now = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());


                            if (CorgiTime.GetUtcNowMillisOffset() < GuildManager.Instance.GuildStoreInfo.guildItems[i].purchaseResetTimestamp &&
                                GuildManager.Instance.GuildStoreInfo.guildItems[i].purchaseCount != 0)
                            {
                                ButtonCoverObj.SetActive(true);
                                ButtonFreeText.SetActive(false);
                                ButtonStatus.gameObject.SetActive(true);
                                // Guild-wide limits hide the price for every item type, unlike the
                                // personal branch above.
                                ButtonIcon.gameObject.SetActive(false);
                                ButtonPrice.gameObject.SetActive(false);

                                if (_cachedShopInfo.itemType == GuildShopItemType.GuildBlessing)
                                {
                                    string remainTimeString = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopBlessTime");
                                    System.TimeSpan remainTime = resetDateTime - now;
                                    ButtonStatus.text = CorgiString.Format(remainTimeString, remainTime.Hours, remainTime.Minutes);
                                }
                                else
                                {
                                    string remainTimeString = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopLimitTime");
                                    System.TimeSpan remainTime = resetDateTime - now;
                                    ButtonStatus.text = CorgiString.Format(remainTimeString, remainTime.Hours, remainTime.Minutes);
                                }
                            }
                            else
                            {
                                ButtonCoverObj.SetActive(!IsCanBuy);
                                ButtonStatus.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gates the row on guild research and contribution level. The first owned benefit code
        /// whose value divided by 100 equals 4 counts as the learned shop level, which means a code
        /// from 400 to 499. The item counts as learned when its shopLevelCode is at or below that
        /// code. For example, owning 403 unlocks items that need 402.
        /// </summary>
        void CheckGuildShopLevel()
        {
            int guildLevel = GuildManager.Instance.MyGuildInfo.contributeLevel;

            long[] guildBenefitCodeList = GuildManager.Instance.GetMySpecGuildBenefitCodes();
            bool isLearn = false;

            long mySkillLevel = 0;

            for(int i = 0; i < guildBenefitCodeList.Length; i++)
            {
                if (guildBenefitCodeList[i] / 100 == 4)
                {
                    mySkillLevel = guildBenefitCodeList[i];
                    break;
                }
            }

            // A value of zero means no such benefit was found, so the item counts as not learned.
            if (mySkillLevel > 0 && _cachedShopInfo.shopLevelCode <= mySkillLevel)
            {
                isLearn = true;
            }

            SpecGuildBenefit requestGuildBenefit = null;
            requestGuildBenefit = GuildManager.Instance.GetSpecGuildBenefit(_cachedShopInfo.shopLevelCode);

            // Learned with enough contribution level leaves the row uncovered. Learned with too
            // low a level shows the contribute-limit message. Not learned shows the level-limit
            // message. Both messages format the required benefitLevel.
            if (isLearn)
            {
                if (guildLevel >= requestGuildBenefit.benefitLevel)
                {
                    CoverObj.gameObject.SetActive(false);
                    return;
                }
                else
                {
                    CoverObj.gameObject.SetActive(true);
                    CoverObj.spriteName = "bg_box_inner2_list_over";

                    Status.gameObject.SetActive(true);
                    string text = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopLimitContribute");
                    Status.text = CorgiString.Format(text, requestGuildBenefit.benefitLevel);
                }
            }
            else
            {
                CoverObj.gameObject.SetActive(true);
                CoverObj.spriteName = "bg_box_inner2_list_over";

                Status.gameObject.SetActive(true);
                string text = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "guildShopLimitLevel");
                Status.text = CorgiString.Format(text, requestGuildBenefit.benefitLevel);
            }
        }

        

        #endregion

        #region onclick event

        /// <summary>
        /// Passes this row to the guild shop dialog. If no dialog is open, the click does nothing.
        /// </summary>
        public void OnClickItemDetail()
        {
            GuildShopDialog dialog = GamePhaseManager.Instance.GetGuildShopDialog();
            if (dialog == null)
                return;

            dialog.ShowItemDetail(this);
        }
        #endregion
    }
}
