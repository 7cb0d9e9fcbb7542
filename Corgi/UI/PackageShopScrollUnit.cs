/*
 * Turns shop package spec data into display data and drives the buy flow for one package row.
 * PackageShopScrollUnitInfo is built from a package time window and a SpecShopPackageInfo record.
 * It flattens the record's rewards into an ordered item list and prepares an end-date caption.
 * PackageShopScrollUnit puts that info on its sprites, labels and slots, and sets the buy button
 * from the limit type and live purchase count. A click opens a confirm dialog; a Yes answer either
 * runs a store purchase coroutine that polls CorgiHiveHelper flags or sends a direct server
 * request, and both paths end in OnBuyPackageCallback. ShopPage only registers itself with the
 * shop scene manager on Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// Read-only view model for one package row; every value is filled once in the constructor, and
    /// a null spec record leaves all defaults in place.
    /// </summary>
    public class PackageShopScrollUnitInfo : ScrollUnitInfo
    {
        /// <summary>
        /// Stays -1 when the constructor returns early on a null spec record, and is later used as
        /// the key for the monthly explanation string.
        /// </summary>
        protected long _code = -1;
        public long Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Store product code; it keys the price string, purchase history, monthly product lookups
        /// and the buy requests.
        /// </summary>
        protected int _productCode = -1;
        public int ProductCode
        {
            get { return _productCode; }
        }

        protected string _iconName;
        public string IconName
        {
            get { return _iconName; }
        }

        protected string _desc;
        public string Desc
        {
            get { return _desc; }
        }

        protected string _priceText;
        public string PriceText
        {
            get { return _priceText; }
        }

        protected string _infoText;
        public string InfoText
        {
            get { return _infoText; }
        }

        protected string _discountInfoText;
        public string DiscountInfoText
        {
            get { return _discountInfoText; }
        }

        protected int _limitedCount;
        public int LimitedCount
        {
            get { return _limitedCount; }
        }

        protected PackageLimitType _limitType;
        public PackageLimitType LimitType
        {
            get { return _limitType; }
        }

        /// <summary>
        /// Not cached: each read asks PurchaseHistoryManager for purchases of ProductCode that fall
        /// between StartDateTime and EndDateTime, so it reflects purchases recorded after
        /// construction.
        /// </summary>
        public int PurchaseCount
        {
            get
            {
                return Singleton<PurchaseHistoryManager>.Instance.GetPurchaseCount(ProductCode, StartDateTime, EndDateTime);
            }
        }

        /// <summary>
        /// True when the current UTC-offset time lies inside the package window, with both ends
        /// inclusive; with the MinValue/MaxValue defaults left by a null spec record it is always
        /// true.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                DateTime utcDatetime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
                // Compare <= 0 means start is not after now, and >= 0 means end is not before now,
                // so a package whose end equals the current instant still counts as available.
                if (DateTime.Compare(_startDateTime, utcDatetime) <= 0 && DateTime.Compare(_endDateTime, utcDatetime) >= 0)
                    return true;
                else
                    return false;
            }
        }

        protected DateTime _startDateTime = DateTime.MinValue;
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
        }

        protected DateTime _endDateTime = DateTime.MaxValue;
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
        }

        /// <summary>
        /// Order matters to the UI: SetPackageShopItem draws entry 0 as the large slot, so the
        /// first reward appended in the constructor becomes the featured one.
        /// </summary>
        protected List<PackageShopItemInfo> _packageItemList = new List<PackageShopItemInfo>();
        public List<PackageShopItemInfo> PackageItemList
        {
            get { return _packageItemList; }
        }

        /// <summary>
        /// Daily reward entries are collected here, apart from _packageItemList, so they never
        /// reach the item slots or the GetPackageShopItemList text built from PackageItemList.
        /// </summary>
        protected List<PackageShopItemInfo> _dailyStaminaList = new List<PackageShopItemInfo>();
        protected List<PackageShopItemInfo> _dailyItemList = new List<PackageShopItemInfo>();
        protected List<PackageShopItemInfo> _dailyItemTicketList = new List<PackageShopItemInfo>();

        /// <summary>
        /// Appends rewards in a fixed order: skin, gem, fp, gemBonus, gold, stamina potions,
        /// tickets, then fixed items; then it converts the package timestamps and builds the
        /// end-date caption.
        /// </summary>
        public PackageShopScrollUnitInfo(PackageProductTime package, SpecShopPackageInfo specShopPackageInfo)
        {
            if (specShopPackageInfo == null)
            {
                return;
            }

            _code = specShopPackageInfo.code;

            _productCode = specShopPackageInfo.productCode;

            _iconName = specShopPackageInfo.icon;
            _desc = specShopPackageInfo.desc;
            _priceText = specShopPackageInfo.priceText;
            _limitedCount = specShopPackageInfo.limitedCount;
            _discountInfoText = specShopPackageInfo.discountInfoText;

            _limitType = specShopPackageInfo.limitType;

            // Each single-value reward is added only when its amount or code is above zero, so
            // zero or negative spec values simply leave the reward out.
            if (specShopPackageInfo.skinCode > 0)
            {
                PackageShopItemInfo info = new PackageShopItemInfo("skin", specShopPackageInfo.skinCode, 0);
                _packageItemList.Add(info);
            }

            if (specShopPackageInfo.gemAmount > 0)
            {
                PackageShopItemInfo info = new PackageShopItemInfo("gem", 0, specShopPackageInfo.gemAmount);
                _packageItemList.Add(info);
            }

            if (specShopPackageInfo.fpAmount > 0)
            {
                PackageShopItemInfo info = new PackageShopItemInfo("fp", 0, specShopPackageInfo.fpAmount);
                _packageItemList.Add(info);
            }

            if (specShopPackageInfo.bonus > 0)
            {
                PackageShopItemInfo info = new PackageShopItemInfo("gemBonus", 0, specShopPackageInfo.bonus);
                _packageItemList.Add(info);
            }

            if (specShopPackageInfo.gold > 0)
            {
                PackageShopItemInfo info = new PackageShopItemInfo("gold", 0, specShopPackageInfo.gold);
                _packageItemList.Add(info);
            }

            // Each stamina entry must be exactly [code, count]; null entries or any other length
            // are skipped, and the count is narrowed from long to int.
            for (int index = 0; index < specShopPackageInfo.staminaPotionList.Count; ++index)
            {
                List<long> staminaPotionInfo = specShopPackageInfo.staminaPotionList[index];
                if (staminaPotionInfo == null || staminaPotionInfo.Count != 2)
                {
                    continue;
                }
                PackageShopItemInfo info = new PackageShopItemInfo("stamina", staminaPotionInfo[0], (int)staminaPotionInfo[1]);
                _packageItemList.Add(info);
            }

            // Daily lists are optional, unlike staminaPotionList and itemTicketList, and accept
            // entries with two or more values, using only the first two, e.g. [code, count, extra]
            // still yields one item.
            if (specShopPackageInfo.dailyStaminaList != null)
            {
                _dailyStaminaList.Clear();
                for (int index = 0; index < specShopPackageInfo.dailyStaminaList.Count; ++index)
                {
                    List<long> dailtStaminaInfo = specShopPackageInfo.dailyStaminaList[index];
                    if (dailtStaminaInfo != null && dailtStaminaInfo.Count >= 2)
                    {
                        PackageShopItemInfo info = new PackageShopItemInfo("stamina", dailtStaminaInfo[0], (int)dailtStaminaInfo[1]);
                        _dailyStaminaList.Add(info);
                    }
                }
            }
            if (specShopPackageInfo.dailyitemList != null)
            {
                _dailyItemList.Clear();
                for (int index = 0; index < specShopPackageInfo.dailyitemList.Count; ++index)
                {
                    List<long> dailyItemInfo = specShopPackageInfo.dailyitemList[index];
                    if (dailyItemInfo != null && dailyItemInfo.Count >= 2)
                    {
                        PackageShopItemInfo info = new PackageShopItemInfo("item", dailyItemInfo[0], (int)dailyItemInfo[1]);
                        _dailyItemList.Add(info);
                    }
                }
            }

            if (specShopPackageInfo.dailyitemTicketList != null)
            {
                _dailyItemTicketList.Clear();
                for (int index = 0; index < specShopPackageInfo.dailyitemTicketList.Count; ++index)
                {
                    List<long> dailyItemTicketInfo = specShopPackageInfo.dailyitemTicketList[index];
                    if (dailyItemTicketInfo != null && dailyItemTicketInfo.Count >= 2)
                    {
                        PackageShopItemInfo info = new PackageShopItemInfo("ticket", dailyItemTicketInfo[0], (int)dailyItemTicketInfo[1]);
                        _dailyItemTicketList.Add(info);
                    }
                }
            }

            // Same exact-two rule as the stamina potions: [ticketCode, count], with count narrowed
            // to int.
            for (int index = 0; index < specShopPackageInfo.itemTicketList.Count; ++index)
            {
                List<long> itemTicketInfo = specShopPackageInfo.itemTicketList[index];
                if (itemTicketInfo == null || itemTicketInfo.Count != 2)
                {
                    continue;
                }
                PackageShopItemInfo info = new PackageShopItemInfo("ticket", itemTicketInfo[0], (int)itemTicketInfo[1]);
                _packageItemList.Add(info);
            }

            // The three fixed-item lists are parallel by index; if any length differs, no fixed
            // items are added at all, e.g. 3 types, 3 codes and 2 counts add nothing.
            if (specShopPackageInfo.fixedItemTypeList.Count == specShopPackageInfo.fixedItemCodeList.Count &&
                specShopPackageInfo.fixedItemTypeList.Count == specShopPackageInfo.fixedItemCountList.Count)
            {
                for (int index = 0; index < specShopPackageInfo.fixedItemTypeList.Count; ++index)
                {
                    PackageShopItemInfo info = new PackageShopItemInfo(specShopPackageInfo.fixedItemTypeList[index], specShopPackageInfo.fixedItemCodeList[index], specShopPackageInfo.fixedItemCountList[index]);
                    _packageItemList.Add(info);
                }
            }

            // The current time comes from the same UTC-offset source IsAvailable uses, so the
            // caption and availability agree on what "now" is.
            DateTime utcDatetime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
            _startDateTime = CorgiTime.ConvertToDatetime(package.StartTimestamp);
            _endDateTime = CorgiTime.ConvertToDatetime(package.EndTimestamp);
            // Compares calendar date only, not time of day, so a package ending late today is
            // flagged even if many hours remain.
            bool isEndDatetime = (utcDatetime.Year == _endDateTime.Year && utcDatetime.Month == _endDateTime.Month && utcDatetime.Day == _endDateTime.Day);

            string infoStartDatetime = _startDateTime.ToString("yy-MM-dd");
            // Two-digit year, month and day, which becomes the only date in the caption.
            string infoEndDatetime = _endDateTime.ToString("yy-MM-dd");

            // On the last day the end date is wrapped in red color markup before being placed in
            // the caption.
            if (isEndDatetime)
                infoEndDatetime = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_RED, infoEndDatetime);
            // The caption shows only the end date after a tilde, e.g. "~ yy-MM-dd" with the red
            // markup when it ends today.
            _infoText = CorgiString.Format("~ {0}", infoEndDatetime);
        }

        /// <summary>
        /// Parses a date string and falls back to defaultDateTime when the string is null, empty or
        /// rejected by Convert.ToDateTime, so callers never see a parse exception.
        /// </summary>
        private DateTime ConvertStringsToDatetime(string dateString, DateTime defaultDateTime)
        {
            if (string.IsNullOrEmpty(dateString))
            {
                return defaultDateTime;
            }

            try
            {
                return Convert.ToDateTime(dateString);
            }
            catch
            {
                return defaultDateTime;
            }
        }
    }

    /// <summary>
    /// One row widget in the package shop list; it also serves as the preview inside the purchase
    /// confirm dialog, where ShowPackageBuyDialog calls Set on another instance.
    /// </summary>
    public class PackageShopScrollUnit : ScrollUnit
    {
        [SerializeField]
        protected UISprite iconSprite;

        [SerializeField]
        protected UISprite itemBGSprite;
        
        [SerializeField]
        protected UISprite tagSprite;

        [SerializeField]
        protected UISprite bannerSprite;

        [SerializeField]
        protected UILabel descLabel;

        [SerializeField]
        protected UILabel priceLabel;

        [SerializeField]
        protected UILabel infoLabel;

        [SerializeField]
        protected UILabel discountInfoLabel;

        [SerializeField]
        protected UIButtonIDEx buyButton;

        [SerializeField]
        protected SlotList packageItemSlotList;

        [SerializeField]
        protected GameObject monthlyProduct;
        [SerializeField]
        protected UILabel monthlyProductLabel;

        [SerializeField]
        protected UISprite discountArrowSprite;

        /// <summary>
        /// Assigned only when Set accepts an available package; UpdateUnit, the dialog and the
        /// purchase callbacks all read it.
        /// </summary>
        protected PackageShopScrollUnitInfo _info = null;

        /// <summary>
        /// Entry point from the scroll list; a non-package info arrives here as null after the cast
        /// and is ignored by the private overload.
        /// </summary>
        public override void Set(ScrollUnitInfo info)
        {
            if (null != discountArrowSprite)
            {
                // The arrow is shown for every language except Korean.
                discountArrowSprite.gameObject.SetActive(DefaultLanguage.Lang != LangType.ko);
            }

            Set(info as PackageShopScrollUnitInfo);
        }

        /// <summary>
        /// Skips the base update for unavailable packages, and re-reads the purchase count each
        /// update because PurchaseCount is queried live.
        /// </summary>
        public override void UpdateUnit()
        {
            if (_info == null || _info.IsAvailable == false)
                return;
        
            base.UpdateUnit(); 
            SetPurchaseCount(_info); 
        }

        /// <summary>
        /// Uses the unit portrait atlas instead of setting spriteName directly as Set does for
        /// IconName.
        /// </summary>
        public void SetPortraitIcon(string iconName)
        {
            if (iconSprite == null)
                return;

            Singleton<UIAtlasManager>.Instance.SetUISprite(iconSprite, CorgiConst.UNIT_PORTRAIT, iconName);
        }

        /// <summary>
        /// An unavailable package is rejected before _info is assigned, so the widget keeps
        /// whatever it showed before.
        /// </summary>
        private void Set(PackageShopScrollUnitInfo info)
        {
            if (info == null || info.IsAvailable == false)
                return;

            _info = info;

            if (iconSprite != null)
            {
                iconSprite.spriteName = info.IconName;
            }
            if (descLabel != null)
            {
                descLabel.text = info.Desc;
            }
            if (priceLabel != null)
            {
                // The shown price comes from the store's formatted string for ProductCode, not
                // from the spec's PriceText; a null result shows "N/A".
                string inAppFormatedStr = Singleton<CorgiHiveHelper>.Instance.GetInAppFormatedString(_info.ProductCode);
                if (inAppFormatedStr != null)
                    priceLabel.text = string.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_MUSTARD, inAppFormatedStr, CorgiColor.BBC_COLOR_END);
                else
                    priceLabel.text = "N/A";
            }
            if (infoLabel != null)
            {
                infoLabel.text = info.InfoText;
            }
            if (discountInfoLabel != null)
            {
                // Prefixes the discount text with "[i]" and colors the whole string light green.
                discountInfoLabel.text = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_LIGHT_GREEN, CorgiString.Format("[i]{0}", info.DiscountInfoText));
            }

            SetPurchaseCount(info);
            SetPackageShopItem(info.PackageItemList);
        }

        /// <summary>
        /// Chooses one of two layouts: a positive LimitedCount shows remaining purchases, otherwise
        /// the limit type decides between monthly and unlimited layouts.
        /// </summary>
        private void SetPurchaseCount(PackageShopScrollUnitInfo info)
        {
            if (info == null)
                return;

            int limitedCount = info.LimitedCount;
            PackageLimitType limitType = info.LimitType;

            if(limitedCount > 0)
            {
                // Remaining purchases are clamped at zero, e.g. limit 3 with 1 bought gives 2
                // (green, enabled), and limit 3 with 4 bought gives 0 (red, disabled).
                int restPurchaseCount = Math.Max(0, limitedCount - info.PurchaseCount);

                // Limit types differ only in banner color and tag here; once is green, daily red,
                // Weekly and none blue, and none uses the event tag.
                if (limitType == PackageLimitType.once)
                {
                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_green";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_limited";
                }
                else if (limitType == PackageLimitType.daily)
                {
                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_red";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_limited";
                }
                else if (limitType == PackageLimitType.Weekly)
                {
                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_blue";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_limited";
                }
                else if (limitType == PackageLimitType.none)
                {
                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_blue";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_event";
                }

                if (buyButton != null)
                {
                    string purchsePossbileColor = (restPurchaseCount > 0) ? CorgiColor.BBC_COLOR_GREEN : CorgiColor.BBC_COLOR_RED;
                    // The argument order differs from the placeholder order: {0} Purchase text,
                    // {3} color start, {1} remaining count, {2} count suffix, {4} color end, so
                    // the count part is colored as a unit on the second line.
                    buyButton.Label = CorgiString.Format("{0}\n{3}({1}{2}){4}", GameDataString.GetString("Purchase"), restPurchaseCount, GameDataString.GetString("PackageItemPurchaseTime"),
                                                                                purchsePossbileColor,CorgiColor.BBC_COLOR_END);
                    buyButton.IsEnabled = (restPurchaseCount > 0);
                }
            }
            else
            {
                // Without a positive limit, monthly relies on player-wide monthly stamina state,
                // MonthlyInstance on per-product state, and any other type is an unlimited
                // purchase.
                if(limitType == PackageLimitType.monthly)
                {
                    if (monthlyProduct != null)
                        monthlyProduct.SetActive(true);

                    if (monthlyProductLabel != null)
                    {
                        monthlyProductLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.shopPackageInfo, "dailyExplain", info.Code);
                    }

                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_green";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_event";

                    if (buyButton != null)
                    {
                        // This check is global to the player, not tied to ProductCode, so every
                        // monthly-type package shows the same remaining days and disabled state.
                        if (Singleton<Player>.Instance.HasMonthlyStaminaReward)
                        {
                            int remainDay = GetMonthlyRewardRemainDay();
                            buyButton.Label = CorgiString.Format(GameDataString.GetString("StaminaRemainDay"), remainDay);
                        }
                        else
                        {
                            buyButton.Label = GameDataString.GetString("Purchase");
                        }
                        // The button is disabled while the monthly reward is active, so it can't
                        // be bought twice in one period.
                        buyButton.IsEnabled = !Singleton<Player>.Instance.HasMonthlyStaminaReward;
                    }
                }
                else if (limitType == PackageLimitType.MonthlyInstance)
                {
                    if (monthlyProduct != null)
                        monthlyProduct.SetActive(true);

                    if (monthlyProductLabel != null)
                    {
                        monthlyProductLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.shopPackageInfo, "dailyExplain", info.Code);
                    }

                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_green";
                    if (tagSprite != null)
                        tagSprite.spriteName = "tag_event";

                    if (buyButton != null)
                    {
                        // Looks up the monthly product by this package's ProductCode, so different
                        // MonthlyInstance packages are tracked apart.
                        bool hasMonthlyReward = Singleton<Player>.Instance.monthlyProductList.hasMonthlyProduct(info.ProductCode);
                        if (hasMonthlyReward)
                        {
                            int remainDay = Singleton<Player>.Instance.monthlyProductList.GetMonthlyRewardRemainDay(info.ProductCode);
                            buyButton.Label = CorgiString.Format(GameDataString.GetString("StaminaRemainDay"), remainDay);
                        }
                        else
                        {
                            buyButton.Label = GameDataString.GetString("Purchase");
                        }
                        buyButton.IsEnabled = !hasMonthlyReward;
                    }
                }
                else
                {
                    // Plain packages hide the monthly panel, clear the tag and always leave the
                    // button enabled.
                    if (monthlyProduct != null)
                        monthlyProduct.SetActive(false);
                    if (tagSprite != null)
                        tagSprite.spriteName = CorgiConst.NULL_SPRITE;
                    if (bannerSprite != null)
                        bannerSprite.spriteName = "deco_flag_shop_blue_long";

                    if (buyButton != null)
                    {
                        buyButton.Label = GameDataString.GetString("Purchase");
                        buyButton.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Whole days between now and the monthly stamina end timestamp; TimeSpan.Days drops the
        /// remainder, so 2 days 23 hours shows 2, and a past end gives zero or a negative value.
        /// </summary>
        private int GetMonthlyRewardRemainDay()
        {
            long utcOffset = CorgiTime.GetUtcNowMillisOffset();
            long limitTime = Singleton<Player>.Instance.MonthlyStaminaReward.monthlyStaminaProductEndTimestamp;

            DateTime startTime = CorgiTime.ConvertToDatetime(utcOffset);
            DateTime endTime = CorgiTime.ConvertToDatetime(limitTime);

            TimeSpan span = endTime - startTime;
            return span.Days;
        }


        public void SetBGHeight(int newHeight)
        {
            if (itemBGSprite != null)
                itemBGSprite.height = newHeight;
        }

        /// <summary>
        /// Rebuilds the slot list from the package items, putting a "bonusmark" entry right after
        /// the first item and drawing only the first one large.
        /// </summary>
        private void SetPackageShopItem(List<PackageShopItemInfo> packageShopItemInfoList)
        {
            if (packageItemSlotList == null)
                return;

            // Clears the old slots first, so an empty or null list leaves the slot list blank.
            packageItemSlotList.Clear();

            if (packageShopItemInfoList == null || packageShopItemInfoList.Count == 0)
                return;

            PackageShopItemInfo firstItemInfo = packageShopItemInfoList[0];
            PackageShopItemInfo newItemInfo = new PackageShopItemInfo("bonusmark", -1, 0);
            // Copies the list before inserting, so PackageItemList is never changed and repeated
            // Set calls don't pile up bonusmark entries.
            packageShopItemInfoList = new List<PackageShopItemInfo>(packageShopItemInfoList);
            // Insert at index 1 is valid even for a one-item list, where the marker is appended at
            // the end, e.g. [gem, gold] becomes [gem, bonusmark, gold] and [gem] becomes [gem,
            // bonusmark].
            packageShopItemInfoList.Insert(1, newItemInfo);
            int index = 0;
            bool isBigSize = false;
            for (int i = 0; i < packageShopItemInfoList.Count; ++i)
            {
                PackageShopItemInfo itemInfo = packageShopItemInfoList[i];

                // The slot index moves on only after a slot is filled, so when GetSlot returns no
                // AttendanceRewardSlot the next item tries the same slot index.
                AttendanceRewardSlot slot = packageItemSlotList.GetSlot(index) as AttendanceRewardSlot;
                if (slot != null)
                {
                    if (i == 0)
                    {
                        isBigSize = true;
                    }
                    else
                    {
                        isBigSize = false;
                    }
                    slot.SetPackageShopItem(itemInfo, isBigSize);
                    ++index;
                }
            }
        }

        /// <summary>
        /// Builds a newline-separated description of the rewards for the confirm dialog; unknown
        /// types or rewards whose spec lookup fails are skipped, and an empty result is null.
        /// </summary>
        public string GetPackageShopItemList(List<PackageShopItemInfo> packageShopItemInfoList)
        {
            bool hasGoldReward = false;
            string resultItemList = null;
            for (int i = 0; i < packageShopItemInfoList.Count; ++i)
            {
                string itemDesc = null;
                PackageShopItemInfo itemInfo = packageShopItemInfoList[i];
                switch (itemInfo.Type)
                {
                    case "gold":
                        itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemGoldInfo"), itemInfo.StackCount);
                        hasGoldReward = true;
                        break;
                    case "gem":
                        itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemGemInfo"), itemInfo.StackCount);
                        break;
                    case "gemBonus":
                        itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemBonusInfo"), itemInfo.StackCount);
                        break;
                    case "fp":
                        itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemFPInfo"), itemInfo.StackCount);
                        break;
                    case "ticket":
                    // Tickets and gacha rewards both resolve their label from the
                    // shopTicketSetInfo table.
                    case "gacha":
                        SpecShopTicketSetInfo ticketSpecInfo = CorgiStaticData.Instance.GetData("shopTicketSetInfo", itemInfo.Code) as SpecShopTicketSetInfo;
                        if (ticketSpecInfo != null)
                            itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemTicketInfo"), ticketSpecInfo.label, itemInfo.StackCount);
                        break;
                    case "stamina":
                        SpecShopStaminaPotionInfo staminaPotionSpec = CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", (long)itemInfo.Code) as SpecShopStaminaPotionInfo;
                        if (staminaPotionSpec != null)
                            itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemStaminaInfo"), staminaPotionSpec.label, itemInfo.StackCount);
                        break;
                    case "skill":
                        SpecSkillScrollInfo skillSpecInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(itemInfo.Code);
                        if (skillSpecInfo != null)
                            itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemSkillInfo"), skillSpecInfo.name, itemInfo.StackCount);
                        break;
                    case "equip":
                        SpecEquipInfo equipInfo = CorgiStaticData.Instance.GetData("equipInfo", itemInfo.Code) as SpecEquipInfo;
                        if (equipInfo != null)
                            itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemEquipInfo"), equipInfo.name, itemInfo.StackCount);
                        break;
                    case "essence":
                    case "item":
                        SpecItemInfo itemSlotItemInfo = CorgiStaticData.Instance.GetData("itemInfo", itemInfo.Code) as SpecItemInfo;
                        if (itemSlotItemInfo != null)
                            itemDesc = CorgiString.Format(GameDataString.GetString("PackageItemItemInfo"), itemSlotItemInfo.name, itemInfo.StackCount);
                        break;
                    case "skin":
                        SpecSkinInfo skinItemInfo = CorgiStaticData.Instance.GetData("skinInfo", itemInfo.Code) as SpecSkinInfo;
                        if (skinItemInfo != null)
                            itemDesc = skinItemInfo.name;
                        break;
                }

                // The first description starts the text; later ones are joined with a newline.
                if (itemDesc != null)
                    resultItemList = (resultItemList != null) ? CorgiString.Format("{0}\n{1}", resultItemList, itemDesc) : itemDesc;
            }

            // The gold note is added once, after all item lines, however many gold entries there
            // are.
            if(hasGoldReward)
                resultItemList = CorgiString.Format("{0}\n{1}", resultItemList, CorgiString.Format(GameDataString.GetString("packageGoldText")));

            return resultItemList;
        }


        /// <summary>
        /// Opens the shared dialog in package-buy mode, fills its embedded preview unit and item
        /// text from _info, and gives it ConfirmBuyHandler as the answer handler.
        /// </summary>
        private void ShowPackageBuyDialog()
        {
            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (dialog != null)
            {
                dialog.SetSubPage(DialogSubType.ConfirmPackageItemBuy);

                // A disabled buy button gives an OK-only dialog, so a sold-out or active monthly
                // package can be previewed but not confirmed.
                DialogType type = (buyButton != null && buyButton.IsEnabled) ? DialogType.YesNo : DialogType.OKOnly;
                dialog.ShowDialog(GameDataString.GetString("ConfirmTextBuyPackageItem"), type, new Dialog.DialogHandler(ConfirmBuyHandler));
                dialog.Title = GameDataString.GetString("Purchase");

                DialogSubPagePackageItemBuy uiSubpage = dialog.CurDialogSubPage as DialogSubPagePackageItemBuy;
                if (uiSubpage != null)
                {
                    PackageShopScrollUnit shopUnit = uiSubpage.GetPackageShopUnit();
                    if (shopUnit != null)
                    {
                        shopUnit.Set(_info);
                    }

                    uiSubpage.SetItemListText(GetPackageShopItemList(_info.PackageItemList));
                }
            }
        }
        
        /// <summary>
        /// Only a Yes answer acts; with game server login it goes through the store coroutine,
        /// otherwise it sends a server request with no receipt.
        /// </summary>
        public void ConfirmBuyHandler(DialogAnswerType answer)
        {
            if(_info == null) return;

            int productCode = _info.ProductCode;
            if (answer == DialogAnswerType.Yes)
            {
                if (Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
                {
                    // The coroutine is started by name, which is what lets ProcessInAppPurchase
                    // stop itself with StopCoroutine on the same string.
                    if (_info != null)
                        StartCoroutine("ProcessInAppPurchase", _info.ProductCode);
                }
                else
                    RequestBuyPackage(productCode, null);
            }
        }

        /// <summary>
        /// Runs across frames: shows the network cover, starts the store purchase, polls
        /// CorgiHiveHelper flags each frame, sends the receipt to the server, then finishes the
        /// store transaction and removes the cover.
        /// </summary>
        private IEnumerator ProcessInAppPurchase(int productCode)
        {
            Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(true);

            // Lets a frame pass after the cover is shown and before the store call starts.
            yield return 0;
            
            string pid = Singleton<CorgiHiveHelper>.Instance.GetInAppItemId(productCode);
            Debug.Log("start ProcessInAppPurchase : " + pid);
            Singleton<CorgiHiveHelper>.Instance.InAppPuarchase(pid);
            // Waits each frame until the store stops processing; nothing here limits how long that
            // takes.
            while (Singleton<CorgiHiveHelper>.Instance._isProcessingInAppPurchase == true)
                yield return 0;

            // An empty receipt once processing ends is treated as a cancelled purchase, so no
            // server request is sent and the cover is removed.
            if (Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt == string.Empty)
            {
                Debug.Log("cancel ProcessInAppPurchase");
                StopCoroutine("ProcessInAppPurchase");
                Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(false);
                yield break;
            }

            RequestBuyPackage(productCode, Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt);
            // Waits for OnBuyPackageCallback, which sets this flag on success and on failure, so a
            // failed server reply still releases the wait.
            while (Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk == false)
                yield return 0;

            Debug.Log("finish ProcessInAppPurchase");
            // The store transaction is finished only after the server has answered the receipt
            // request.
            Singleton<CorgiHiveHelper>.Instance.InAppFinish();

            yield return 0;
			
            Singleton<GamePhaseManager>.Instance.ShowHiveNetworkCover(false);
        }

        /// <summary>
        /// Picks the request type from login state: with game server login a receipt is needed and
        /// a null receipt sends nothing; without it a plain ShopBuyPackage is sent. Both replies go
        /// to OnBuyPackageCallback.
        /// </summary>
        private void RequestBuyPackage(int productCode, string receipt)
        {
            if(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
            {
                if(receipt != null)
                    Singleton<CorgiClient>.Instance.Request(new ShopBuyPackageProduct(productCode, receipt, OnBuyPackageCallback));
            }
            else
                Singleton<CorgiClient>.Instance.Request(new ShopBuyPackage(productCode, OnBuyPackageCallback));
        }

        /// <summary>
        /// Handles both request types: on success records the purchase, refreshes this row if it
        /// still shows the bought product, and flags new mail; on any result it releases the
        /// coroutine and shows a result dialog.
        /// </summary>
        private void OnBuyPackageCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                // The cast is chosen from the current login state, matching the branch
                // RequestBuyPackage took when the request was made.
                if(Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
                {
                    ShopBuyPackageProduct shopBuyPackageItemReq = req as ShopBuyPackageProduct;

                    Singleton<PurchaseHistoryManager>.Instance.AddNewPurchaseHistory(shopBuyPackageItemReq.ProductCode);
                    // The row may have been rebound to a different package since the request was
                    // sent, so the count is refreshed only when the product codes match.
                    if (_info != null && _info.ProductCode == shopBuyPackageItemReq.ProductCode)
                    {
                        SetPurchaseCount(_info);
                    }

                    if (shopBuyPackageItemReq.HaveNewMailItem)
                    {
                        Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.LOBBY_POST);
                        Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.SHOP_POST);
                    }
                }
                else
                {
                    ShopBuyPackage shopBuyPackageItemReq = req as ShopBuyPackage;

                    Singleton<PurchaseHistoryManager>.Instance.AddNewPurchaseHistory(shopBuyPackageItemReq.ProductCode);
                    if (_info != null && _info.ProductCode == shopBuyPackageItemReq.ProductCode)
                    {
                        SetPurchaseCount(_info);
                    }

                    if (shopBuyPackageItemReq.HaveNewMailItem)
                    {
                        Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.LOBBY_POST);
                        Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.SHOP_POST);
                    }
                }
            }
			
            // Set for every response, including failures, because ProcessInAppPurchase waits on
            // this flag before finishing.
            Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk = true;

            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            if (dialog != null)
            {
                string message = null;
                if (req.IsOk)
                {
                    // Falls back to the generic package name when no info is bound.
                    string packageItemDesc = (_info == null) ? GameDataString.GetString("PackageItem") : _info.Desc;
                    message = CorgiString.Format(GameDataString.GetString("DialogTextSucceedToBuyPackageItem"), packageItemDesc);
                }
                else
                {
                    message = CorgiString.Format(GameDataString.GetString("DialogTextErrorBuyPackageItem"));
                }
                dialog.ShowDialog(message, DialogType.OKOnly);
            }
        }

        //event handler
        public void OnClickBuyButton()
        {
            ShowPackageBuyDialog();
        }
    }

    /// <summary>
    /// Shop page dialog that exposes its page type and joins the shop scene manager's page list
    /// when created.
    /// </summary>
    public class ShopPage : DialogBase
    {
        protected ShopPageType _shopType;

        public ShopPageType ShopType
        {
            get { return _shopType; }
        }

        /// <summary>
        /// Overridden only to forward to the base value in both directions.
        /// </summary>
        public override bool IsOpen
        {
            get
            {
                return base.IsOpen;
            }

            set
            {
                base.IsOpen = value;
            }
        }

        /// <summary>
        /// Base Awake runs first; then close-base-popup and open/close animation are turned off,
        /// and the page is added to shopPages only when a ShopSceneManager is present.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            SetCloseBasePopup(false);

			ShopSceneManager shopSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<ShopSceneManager>();
			if (shopSceneManager != null)
            {
                shopSceneManager.shopPages.Add(this);
            }

            _useOpenCloseAnimation = false;
        }
    }

}
