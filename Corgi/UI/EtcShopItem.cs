/*
 * One row of the etc shop. SetItem fills the labels, price and sprite from a spec entry and caches
 * that entry, and the buy button then routes by the entry's productType to a flow for that
 * product. The stamina, inventory and friend flows first check a cap, then show an OK/Cancel
 * dialog whose Yes answer reaches OnConfirmDialogHandler, which sends the server request. Their
 * callbacks confirm success. The gold gacha price follows the player's gacha count, so the row
 * registers as a resource observer and reprices itself when that count changes.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    [System.Serializable]
    public class EtcShopItem : MonoBehaviour, IResourceUpdateObserver
    {
        /// <summary>
        /// Its label shows the price text written by ItemPrice.
        /// </summary>
        public UIButtonIDEx itemBuyButton;
        public UILabel itemNameLabel;
        public UILabel itemDescLabel;
        public UISprite itemSprite;

        private string _itemName;
        private string _itemDesc;
        /// <summary>
        /// Also passed to the nickname popup as the charge, so it must hold the price shown on the
        /// button.
        /// </summary>
        private int _itemPrice;

        /// <summary>
        /// Null until SetItem runs. The buy flows and the confirm handler read it, and
        /// OnClickBuyButton blocks them while it is null.
        /// </summary>
        private SpecShopProductEtcInfo _cachedShopEtcInfo;

        // prop
        public string ItemName
        {
            get { return _itemName; }
            // The value is stored even when no label is assigned, so the getter still returns it.
            set
            {
                _itemName = value;
                if (itemNameLabel != null)
                {
                    itemNameLabel.text = _itemName;
                }
            }
        }

        /// <summary>
        /// Write-only. It stores the price and writes its decimal text into the buy button label.
        /// </summary>
        public int ItemPrice
        {
            set
            {
                _itemPrice = value;
                if (itemBuyButton != null)
                {
                    itemBuyButton.Label = _itemPrice.ToString();
                }
            }
        }

        public string ItemDesc
        {
            set
            {
                _itemDesc = value;
                if (itemDescLabel != null)
                {
                    itemDescLabel.text = _itemDesc;
                }
            }
        }

        /// <summary>
        /// Must run before any click is handled. Calling it again on the same row replaces the
        /// cached entry and refreshes every display field.
        /// </summary>
        public void SetItem(SpecShopProductEtcInfo shopItemInfo)
        {
            _cachedShopEtcInfo = shopItemInfo;

            ItemName = shopItemInfo.label;
            ItemDesc = shopItemInfo.desc;

            // 골드 가챠의 가격은 따로 계산함
            if (shopItemInfo.productType == "goldGacha")
            {
                // The gold gacha price is looked up from the player's current gacha count, so it
                // can differ each time the row is set.
                int gachaCount = Player.Instance.CurrentGoldGachaCount;
                ItemPrice = CorgiStaticData.Instance.GetGoldGachaPrice(gachaCount);

                // Subscribes this row to GOLD_GACHA_COUNT changes so that OnResourceUpdate can
                // reprice it.
                Player.Instance.AttachResourceUpdateObserver(ResourceType.GOLD_GACHA_COUNT, this);
            }
            else
            {
                // For other products configPrice is a config key, and GetConfig turns it into the
                // integer price.
                ItemPrice = CorgiStaticData.Instance.GetConfig(shopItemInfo.configPrice);
            }

            // Sprite 설정
            itemSprite.spriteName = SpriteNameStringHelper.GetShopEtcItemSprite(shopItemInfo.productType);
        }

        /// <summary>
        /// The resource type and values are ignored; Refresh re-reads the current count itself.
        /// </summary>
        public void OnResourceUpdate(ResourceType resType, int from, int to)
        {
            Refresh();
        }

        public void Refresh()
        {
            // Only gold gacha has a count-dependent price, so updates leave every other product's
            // row unchanged.
            if (_cachedShopEtcInfo != null && _cachedShopEtcInfo.productType == "goldGacha")
            {
                int gachaCount = Player.Instance.CurrentGoldGachaCount;
                ItemPrice = CorgiStaticData.Instance.GetGoldGachaPrice(gachaCount);
            }
        }

        public void OnClickBuyButton()
        {
            if (_cachedShopEtcInfo == null)
                return;

            // A productType matching none of these branches makes the click do nothing.
            if (_cachedShopEtcInfo.productType == "staminaAll")
            {
                ChargeStamina();
            }
            else if (_cachedShopEtcInfo.productType == "inventoryExtension")
            {
                InventoryMaxEx();
            }
            else if (_cachedShopEtcInfo.productType == "friendExtension")
            {
                FriendMaxEx();
            }
            else if (_cachedShopEtcInfo.productType == "goldGacha")
            {
                GoldGacha();
            }
            else if (_cachedShopEtcInfo.productType == "changeNickName")
            {
                ChangeNickName();
            }
        }

        #region ChangeNickName
        void ChangeNickName()
        {
            ShopChangeNicknamePopup popup = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.ShopChangeNicknamePopup) as ShopChangeNicknamePopup;
            if (popup != null)
            {
                popup.Open();
                // The popup is opened first and then given the price cached by ItemPrice.
                popup.SetPrice(_itemPrice);
            }
        }
        #endregion
        #region Gold Gacha
        void GoldGacha()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

            bool isFull = true;
            // The player is below the cap only when count < max. For example, count 4 with max 5
            // opens the gacha popup, while 5 with max 5 shows the "full" dialog.
            if (Player.Instance.CurrentGoldGachaCount < Player.Instance.MaxGoldGachaCount)
            {
                isFull = false;
            }

            if (isFull)
            {
                dialog.ShowDialog(GameDataString.GetString("DialogTextGachaCountFull"), DialogType.OKOnly);
                // The title is set after ShowDialog, on the dialog that is already showing.
                dialog.Title = GameDataString.GetString("ConfirmTitleGachaCountFull");
            }
            else
            {
                //Open gacha popup
                GoldGachaDialog gd = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaDialog) as GoldGachaDialog;
                if (gd != null)
                {
                    gd.Open();
                }
            }
        }
        #endregion
        #region CHARGE STAMINA
        void ChargeStamina()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

            bool isStaminaFull = true;
            // One character below its max stamina is enough to allow the charge. An empty CharList
            // leaves isStaminaFull true and shows the "full" message.
            foreach (CharacterItem chItem in Player.Instance.CharList)
            {
                if (chItem.CurStamina < chItem.MaxStamina)
                {
                    isStaminaFull = false;
                    break;
                }
            }

            if (isStaminaFull)
            {
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextStaminaFull"), DialogType.OKOnly);
                }
                return;
            }

            if (dialog != null)
            {
                // The price is re-read from config for the confirmation text rather than taken
                // from _itemPrice.
                int price = CorgiStaticData.Instance.GetConfig(_cachedShopEtcInfo.configPrice);
                string str = CorgiString.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), price);

                // A Yes answer goes to OnConfirmDialogHandler, which sends the actual request.
                dialog.ShowDialog(str,
                    DialogType.OKCancel,
                    new Dialog.DialogHandler(OnConfirmDialogHandler), true);
                dialog.Title = GameDataString.GetString("ConfirmTitleChargeStamina");
            }
        }

        #endregion
        #region IncreaseInventory
        void InventoryMaxEx()
        {
            Dialog dialog = (GamePhaseManager.Instance.GetDialogUI());
            if (dialog != null)
            {
                int maxInventory = CorgiStaticData.Instance.GetConfig("inventoryMaxAmount");
                // The current base inventory size is compared with the configured ceiling.
                // Reaching it or going past it shows system error text instead of the offer.
                if (Player.Instance.BaseInventoryMaxCount >= maxInventory)
                {
                    string str = CorgiStaticStringData.Instance.GetString(LangStringType.system, "errorCode028");
                    dialog.ShowDialog(str, DialogType.OKOnly);
                }
                else
                {
                    int price = CorgiStaticData.Instance.GetConfig(_cachedShopEtcInfo.configPrice);
                    int inventoryExAmount = CorgiStaticData.Instance.GetConfig("inventoryExtensionAmount");
                    // The text is formatted with two values, the gem price and the number of slots
                    // added per expansion.
                    string str = CorgiString.Format(GameDataString.GetString("DialogTextExpandInventory"), price, inventoryExAmount);

                    dialog.ShowDialog(str, DialogType.OKCancel, new Dialog.DialogHandler(OnConfirmDialogHandler), true);
                    dialog.Title = GameDataString.GetString("ConfirmTitleInventoryExpand");
                }
            }
        }
        #endregion

        #region IncreaseMaxFriend

        void FriendMaxEx()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog != null)
            {
                int maxFriendAmount = CorgiStaticData.Instance.GetConfig("friendMaxAmount");
                // Same cap rule as the inventory flow, applied to the friend manager's base friend
                // limit.
                if (FriendManager.Instance.BaseFriendMaxCount >= maxFriendAmount)
                {
                    string str = CorgiStaticStringData.Instance.GetString(LangStringType.system, "errorCode029");
                    dialog.ShowDialog(str, DialogType.OKOnly);
                }
                else
                {
                    // This confirmation text has no price or amount formatted into it.
                    dialog.ShowDialog(GameDataString.GetString("DialogTextExpandMaxFriend"), DialogType.OKCancel, new Dialog.DialogHandler(OnConfirmDialogHandler), true);
                }
            }
        }
        #endregion
        /// <summary>
        /// Only Yes sends anything. The branches match the three products whose flows open
        /// OK/Cancel dialogs, and the cached entry is already set once any of those dialogs exists.
        /// </summary>
        void OnConfirmDialogHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.Yes)
            {
                if (_cachedShopEtcInfo.productType == "staminaAll")
                {
                    CharacterChargeStaminaWithGemAll req = new CharacterChargeStaminaWithGemAll(OnChargeStaminaCallback);
                    CorgiClient.Instance.Request(req);
                }
                else if (_cachedShopEtcInfo.productType == "inventoryExtension")
                {
                    InventoryPopup widget = GamePhaseManager.Instance.GetInventoryPopup();
                    if (widget != null)
                    {
                        CorgiClient ins = CorgiClient.Instance;
                        // The inventory popup's own callback handles the result. If no inventory
                        // popup is found, no request is sent.
                        ins.Request(new InventoryExpand(widget.OnExpandCallback));
                    }
                }
                else if (_cachedShopEtcInfo.productType == "friendExtension")
                {
                    FriendExpand req = new FriendExpand(OnExpandMaxFriendCallback);
                    CorgiClient.Instance.Request(req);
                }
            }
        }

        void OnChargeStaminaCallback(CorgiRequest req)
        {
            // A failed request returns with no message to the player.
            if (!req.IsOk) return;

            GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextChargeStaminaAllOk"), DialogType.OKOnly);

            NewPartySelectPopup pSelectDialog = GamePhaseManager.Instance.GetPartySelectDialog();
            // An open party select popup is refreshed for every character so that it shows the
            // recharged stamina.
            if (pSelectDialog != null && pSelectDialog.IsOpen)
            {
                foreach (CharacterItem chItem in Player.Instance.CharList)
                {
                    pSelectDialog.UpdateCharacterInfo(chItem);
                }
            }
        }

        void OnExpandMaxFriendCallback(CorgiRequest req)
        {
            // Same pattern: nothing on failure, a single OK dialog on success.
            if (!req.IsOk) return;

            GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextExpandMaxFriendOk"), DialogType.OKOnly);
        }
    }
}
