/*
 * Builds and runs a one-off purchase popup for the first player package whose combat-stat range
 * contains the player's MaxCS. Init selects and caches that package. SetPackageInfo fills the
 * slots, texts and price and opens the dialog. ShowPackageBuyDialog asks for confirmation.
 * ConfirmBuyHandler then buys, either through the in-app store coroutine with a receipt or by a
 * direct server request. OnBuyPackageCallback closes the dialog and reports the result. The
 * required order is Init, then SetPackageInfo, then the buy methods, because each later step reads
 * the fields the earlier one cached.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class NewbiePackageDialog : DialogBase
    {
        /// <summary>
        /// Receives the first entry of the package's item list; later entries go to SubItemSlots,
        /// so a package with n items needs at least n-1 sub slots.
        /// </summary>
        public AttendanceRewardSlot MainItemSlot;
        public AttendanceRewardSlot[] SubItemSlots;

        public UILabel Title;
        public UILabel Text1;
        public UILabel Text2;

        public ResourceButton BuyButton;

        public GameObject Subscription;
        public GameObject LimitObj;

        /// <summary>
        /// Spec of the package chosen by Init; when it is null, SetPackageInfo does nothing.
        /// </summary>
        private SpecShopPackageInfo _cachedShopPackageSpec;
        private PackageProductTime _cachedPackageProduct;
        private int userMaxCs;
       
        /// <summary>
        /// Display info built in SetPackageInfo and reused by the confirmation page, the buy
        /// handler and the result message.
        /// </summary>
        protected PackageShopScrollUnitInfo _info;


        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.NewbiePackagePopup;

            // The limit marker starts hidden and is shown only by SetPackageInfo when the package
            // has a purchase limit.
            if (LimitObj != null)
            {
                LimitObj.SetActive(false);
            }

            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Returns true only when a matching package was found and cached; callers should call
        /// SetPackageInfo only after a true result.
        /// </summary>
        public bool Init()
        {
            var check = Player.Instance.VipStateInfo.dailyRewardTimestamp;

            // If the VIP daily reward timestamp is later than the last server reset timestamp,
            // nothing is selected and false is returned.
            if (check > CorgiTime.pastResetServerTimestamp)
            {
                return false;
            }

            // Clearing the spec is enough to stop SetPackageInfo from showing a package left over
            // from an earlier call, because SetPackageInfo checks the spec first.
            _cachedShopPackageSpec = null;
               
            userMaxCs = Player.Instance.MaxCS;

            // Packages are checked in list order, and the first one that passes every test wins.
            foreach (PackageProductTime package in Player.Instance.PackageProductTimeList)
            {
                if (package == null)
                {
                    continue;
                }

                SpecShopPackageInfo spec = CorgiStaticData.Instance.GetData("shopPackageInfo", package.Code) as SpecShopPackageInfo;

                if (spec == null)
                {
                    continue;
                }

                PackageShopScrollUnitInfo info = new PackageShopScrollUnitInfo (package, spec);

                if (info == null)
                {
                    continue;
                }

                if (!info.IsAvailable)
                {
                    continue;
                }
                
                // A bound of -1 on either end excludes the package from this popup entirely.
                if (spec.minCS == -1 || spec.maxCS == -1)
                {
                    continue;
                }


                // Both bounds are inclusive: with minCS 1000 and maxCS 2000, a MaxCS of 1000, 1500
                // or 2000 matches, but 2001 does not.
                if (userMaxCs >= spec.minCS && userMaxCs <= spec.maxCS)
                {
                    _cachedPackageProduct = package;
                    _cachedShopPackageSpec = spec;
                    return true;
                }
            }

            return false;
        }

        private void SetTextInfo()
        {
            Title.text = CorgiStaticStringData.Instance.GetString(LangStringType.shopPackageInfo, "showtext1", _cachedShopPackageSpec.code);
            Text1.text = CorgiStaticStringData.Instance.GetString(LangStringType.shopPackageInfo, "showtext2", _cachedShopPackageSpec.code);
            Text2.text = CorgiStaticStringData.Instance.GetString(LangStringType.shopPackageInfo, "showtext3", _cachedShopPackageSpec.code);

            // The subscription notice is visible only when the current language is Korean.
            if ((LangType)DefaultLanguage.Lang == LangType.ko)
            {
                Subscription.SetActive(true);
            }
            else
            {
                Subscription.SetActive(false);
            }
        }

        public void SetPackageInfo()
        {
            if (_cachedShopPackageSpec == null)
            {
                return;
            }

            if (_cachedPackageProduct == null)
            {
                return;
            }

            SetTextInfo();

            PackageShopScrollUnitInfo info = new PackageShopScrollUnitInfo(_cachedPackageProduct, _cachedShopPackageSpec);
            _info = info;

            // A LimitedCount of 0 or less means unlimited, so the remaining-count check is
            // skipped.
            int limitedCount = info.LimitedCount;

            if (limitedCount > 0)
            {
                // Example: LimitedCount 3 and PurchaseCount 3 give 0 remaining, so the method
                // returns before Open and the dialog stays closed, although texts and _info were
                // already set.
                int remainCount = Math.Max(0, limitedCount - info.PurchaseCount);

                if (remainCount <= 0)
                {
                    return;
                }
            }

            for (int i = 0; i < info.PackageItemList.Count; i++)
            {
                if (i == 0)
                {
                    PackageShopItemInfo itemInfo = info.PackageItemList[i];
                    MainItemSlot.SetPackageShopItem(itemInfo, true);
                }
                else
                {
                    PackageShopItemInfo itemInfo = info.PackageItemList[i];
                    SubItemSlots[i - 1].SetPackageShopItem(itemInfo, false);
                }
            }

            if (info.LimitedCount > 0) 
            {
                LimitObj.SetActive(true);
            }

            // A null formatted price from the store helper shows "N/A" on the button instead of a
            // price.
            string price = CorgiHiveHelper.Instance.GetInAppFormatedString(info.ProductCode);

            if (price != null)
            {
                // Wraps the price in the mustard colour tag and its closing tag for the label's
                // markup.
                BuyButton.buttonLabel.text = string.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_MUSTARD, price, CorgiColor.BBC_COLOR_END);
            }
            else
            {
                BuyButton.buttonLabel.text = "N/A";
            }

            // Open is reached only when the package has items to show and is not sold out.
            Open();
        }
        
        //패키지 구매
        public void ShowPackageBuyDialog()
        {
            // Sets the sub-page type before ShowDialog so that CurDialogSubPage can then be cast
            // to the package-buy page and filled.
            Dialog dlg = GamePhaseManager.Instance.GetDialogUI();

            if (dlg != null)
            {
                dlg.SetSubPage(DialogSubType.ConfirmPackageItemBuy);
                DialogType dialogType = DialogType.YesNo;
                // ConfirmBuyHandler receives the user's answer to this Yes/No prompt.
                dlg.ShowDialog(GameDataString.GetString("ConfirmTextBuyPackageItem"), dialogType, ConfirmBuyHandler);

                dlg.Title = GameDataString.GetString("Purchase");

               
                DialogSubPagePackageItemBuy subpage = dlg.CurDialogSubPage as DialogSubPagePackageItemBuy;

                if (subpage != null)
                {
                    PackageShopScrollUnit unit = subpage.GetPackageShopUnit();
                    if (unit != null)
                    {
                        unit.Set(_info);
                    }

                    // Assumes _info was set by SetPackageInfo; the item summary comes from
                    // GetPackageShopItemList.
                    subpage.SetItemListText(GetPackageShopItemList(_info.PackageItemList));
                }
            }
        }

        /// <summary>
        /// Any answer other than Yes does nothing. On Yes, the branch depends on whether the Hive
        /// auth login to the game server succeeded.
        /// </summary>
        public void ConfirmBuyHandler(DialogAnswerType answer)
        {
            if (_info == null)
            {
                return;
            }

            int productCode = _info.ProductCode;

            if (answer == DialogAnswerType.Yes)
            {
                if (CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
                {
                    if (_info != null)
                    {
                        // Started by name so that the coroutine can stop itself with StopCoroutine
                        // by the same string.
                        StartCoroutine("ProcessInAppPurchase", productCode);
                    }
                }
                else
                {
                    // Without the Hive login there is no store receipt, so a null receipt selects
                    // the receipt-less ShopBuyPackage request.
                    RequestBuyPackage(productCode, null);
                }
            }
        }

        /// <summary>
        /// Covers the screen, starts the store purchase and polls its flags once per frame. An
        /// empty receipt counts as a cancel. Otherwise it sends the receipt to the server and waits
        /// for OnBuyPackageCallback to set _isInAppPurchaseOk before it finishes the store
        /// transaction and removes the cover.
        /// </summary>
        private System.Collections.IEnumerator ProcessInAppPurchase(int productCode)
        {
            GamePhaseManager.Instance.ShowHiveNetworkCover(true);

            // Yields one frame so the network cover can appear before the store call starts.
            yield return 0;

            string pid = CorgiHiveHelper.Instance.GetInAppItemId(productCode);
            Debug.Log("start ProcessInAppPurchase : " + pid);
            CorgiHiveHelper.Instance.InAppPuarchase(pid);

            while (CorgiHiveHelper.Instance._isProcessingInAppPurchase)
            {
                yield return 0;
            }

            // An empty receipt after the store step finishes is treated as a cancel: the cover is
            // removed and nothing is sent to the server.
            if (CorgiHiveHelper.Instance._processingInAppReceipt == string.Empty)
            {
                Debug.Log("cancel ProcessInAppPurchase");
                StopCoroutine("ProcessInAppPurchase");

                GamePhaseManager.Instance.ShowHiveNetworkCover(false);

                yield break;
            }
            
            RequestBuyPackage(productCode, CorgiHiveHelper.Instance._processingInAppReceipt);

            // Waits for the server response; OnBuyPackageCallback sets this flag on both success
            // and failure, so the loop also ends on a failed request.
            while (!CorgiHiveHelper.Instance._isInAppPurchaseOk)
            {
                yield return 0;
            }

            Debug.Log("finish ProcessInAppPurchase");
            // The store transaction is finished only after the server has answered for the
            // receipt.
            CorgiHiveHelper.Instance.InAppFinish();
            yield return 0;

            GamePhaseManager.Instance.ShowHiveNetworkCover(false);
        }

        /// <summary>
        /// With the Hive login, a request is sent only when a receipt is present, so a null receipt
        /// sends nothing. Without that login, ShopBuyPackage is sent without a receipt. Both
        /// requests report to OnBuyPackageCallback.
        /// </summary>
        private void RequestBuyPackage(int productCode, string receipt)
        {
            if (CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
            {
                if (receipt != null)
                {
                    CorgiClient.Instance.Request(
                        new ShopBuyPackageProduct(productCode, receipt, OnBuyPackageCallback));
                }
            }
            else
            {
                CorgiClient.Instance.Request(
                    new ShopBuyPackage(productCode, OnBuyPackageCallback));
            }
        }

        private void OnBuyPackageCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                // Casts to the same request type that RequestBuyPackage chose under the same login
                // flag.
                if (CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk)
                {
                    var reqSuccess = req as ShopBuyPackageProduct;

                    if (reqSuccess.HaveNewMailItem)
                    {
                        // New mail items from the purchase light the new-item markers on the mail
                        // tab and the hero-select dialog.
                        NewTagIconManager.Instance.ShowNew(NewTagIconType.MailTab);
                        NewTagIconManager.Instance.ShowNew(NewTagIconType.DlgHeroSelect);
                    }
                }
                else
                {
                    var reqSuccess = req as ShopBuyPackage;

                    if (reqSuccess.HaveNewMailItem)
                    {
                        NewTagIconManager.Instance.ShowNew(NewTagIconType.MailTab);
                        NewTagIconManager.Instance.ShowNew(NewTagIconType.DlgHeroSelect);
                    }
                }
            }

            // Set whether the request succeeded or failed, which releases the waiting loop in
            // ProcessInAppPurchase.
            CorgiHiveHelper.Instance._isInAppPurchaseOk = true;

            // The popup closes before the result message is shown in the shared dialog.
            Close();


            // 구매 결과를 창을 보여주는 코드
            Dialog dlg = GamePhaseManager.Instance.GetDialogUI();
            
            if (dlg != null)
            {
                string msg = null;
                if (req.IsOk)
                {
                    // Falls back to the generic package-item string when _info was never set.
                    string packageName = (_info == null) ? GameDataString.GetString("PackageItem") : _info.Desc;

                    msg = CorgiString.Format(GameDataString.GetString("DialogTextSucceedToBuyPackageItem"), packageName);
                }
                else
                {
                    msg = CorgiString.Format(GameDataString.GetString("DialogTextErrorBuyPackageItem"));
                }

                dlg.ShowDialog(msg, DialogType.OKOnly);
            }
        }

        /// <summary>
        /// Joins one line per recognised item into a newline-separated summary. Types not in the
        /// switch, and items whose spec lookup returns null, add nothing. Returns null for an empty
        /// list or when no item produced text. Example: a "gem" item of 100 followed by an unknown
        /// type gives only the gem line.
        /// </summary>
        public string GetPackageShopItemList(List<PackageShopItemInfo> packageShopItemInfoList)
        {
            string text = null;

            for (int i = 0; i < packageShopItemInfoList.Count; i++)
            {
                string itemString = null;

                PackageShopItemInfo packageShopItemInfo = packageShopItemInfoList[i];

                switch (packageShopItemInfo.Type)
                {
                    case "gold":
                        {
                            string value = CorgiString.Format(GameDataString.GetString("PackageItemGoldInfo"), packageShopItemInfo.StackCount);
                            string gold = CorgiString.Format(GameDataString.GetString("packageGoldText"));
                            // A gold entry takes two lines: the formatted amount, then the gold
                            // label.
                            itemString = CorgiString.Format("{0}\n{1}", value, gold);
                        }
                        break;

                    case "gem":
                        {
                            itemString = CorgiString.Format(GameDataString.GetString("PackageItemGemInfo"), packageShopItemInfo.StackCount);
                        }
                        break;

                    case "gemBonus":
                        {
                            itemString = CorgiString.Format(GameDataString.GetString("PackageItemBonusInfo"), packageShopItemInfo.StackCount);
                        }
                        break;

                    case "fp":
                        {
                            itemString = CorgiString.Format(GameDataString.GetString("PackageItemFPInfo"), packageShopItemInfo.StackCount);
                        }
                        break;

                    // Tickets and gacha items both look up shopTicketSetInfo.
                    case "ticket":
                    case "gacha":
                        {
                            SpecShopTicketSetInfo ticketInfo = (SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", packageShopItemInfo.Code);

                            if (ticketInfo != null)
                            {
                                itemString = CorgiString.Format(GameDataString.GetString("PackageItemTicketInfo"), ticketInfo.label, packageShopItemInfo.StackCount);
                            }
                        }
                        break;

                    case "stamina":
                        {
                            SpecShopStaminaPotionInfo staminaInfo = (SpecShopStaminaPotionInfo)CorgiStaticData.Instance.GetData("shopStaminaPotionInfo", packageShopItemInfo.Code);

                            if (staminaInfo != null)
                            {
                                itemString = CorgiString.Format(GameDataString.GetString("PackageItemStaminaInfo"), staminaInfo.label, packageShopItemInfo.StackCount);
                            }
                        }
                        break;

                    case "skill":
                        {
                            SpecSkillScrollInfo skillScrollInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(packageShopItemInfo.Code);

                            if (skillScrollInfo != null)
                            {
                                itemString = CorgiString.Format(GameDataString.GetString("PackageItemSkillInfo"), skillScrollInfo.name, packageShopItemInfo.StackCount);
                            }
                        }
                        break;

                    case "equip":
                        {
                            SpecEquipInfo equipInfo = (SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", packageShopItemInfo.Code);

                            if (equipInfo != null)
                            {
                                itemString = CorgiString.Format(GameDataString.GetString("PackageItemEquipInfo"), equipInfo.name, packageShopItemInfo.StackCount);
                            }
                        }
                        break;

                    // Essence and generic items share the itemInfo table and the boost format.
                    case "essence":
                    case "item":
                        {
                            SpecItemInfo boostInfo = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", packageShopItemInfo.Code);

                            if (boostInfo != null)
                            {
                                itemString = CorgiString.Format(GameDataString.GetString("PackageItemBoostInfo"), boostInfo.name, packageShopItemInfo.StackCount);
                            }
                        }
                        break;

                    case "skin":
                        // A skin shows only its name, with no stack count.
                        SpecSkinInfo skinInfo = (SpecSkinInfo)CorgiStaticData.Instance.GetData("skinInfo", packageShopItemInfo.Code);
                        
                        if (skinInfo != null)
                        {
                            itemString = skinInfo.name;
                        }

                        break;
                }

                if (itemString != null)
                {
                    // The first text is taken as is; each later one is added after a newline, so
                    // there is no leading or trailing newline.
                    if (text != null)
                    {
                        text = CorgiString.Format("{0}\n{1}", text, itemString);
                    }
                    else
                    {
                        text = itemString;
                    }
                }
            }

            return text;
        }
    }
}
