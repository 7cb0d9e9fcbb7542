/*
 * A popup that shows an equipment item's tooltip in the shop and, when its buy button is active,
 * the item's token price. SetTooltip empties the popup with Clear and fills the title, info and
 * description through properties that also push text into their labels. It then fills the item
 * slot and the usable-character icons and prices the buy button. Closing the popup prompts
 * GamePhaseManager to check for newly accomplished achievements and feats.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class ShopTooltip:PopupBase
    {
        public UILabel TitleLabel;
        public UILabel TextInfoLabel;
        public UILabel TextDescLabel;
        public UILabel TextBuyDescLabel;
        public UIButton buyButton;
        public UIButton cancelButton;
        public InventorySlot TooltipSlot;
        public CharacterIconList CharIconList;

        /// <summary>
        /// Each text property keeps its value in a field and copies it to its label only when a
        /// label is assigned, so the value survives without a label.
        /// </summary>
        private string _title;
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


        private string _textInfo;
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

        private string _textDesc;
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
        /// The buy button's visibility stands for whether buying is offered. It reads false when no
        /// button is assigned, and setting it then does nothing.
        /// </summary>
        public bool EnableBuyButton
        {
            get { return (buyButton != null)&&(buyButton.gameObject.activeSelf); }
            set
            {
                if (buyButton != null)
                {
                    buyButton.gameObject.SetActive(value);
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (CharIconList != null)
            {
                CharIconList.Init();
            }
            SetCloseBasePopup(true);
        }

        protected override void Start()
        {
            base.Start();
            CorgiArtTools.SetLayer(gameObject, CorgiLayer.GlobalUILayer, true);
        }

        /// <summary>
        /// Setting the text properties to null also blanks their labels.
        /// </summary>
        public void Clear()
        {
            TextDesc = null;
            TextInfo = null;
            Title = null;
           
            if (TooltipSlot != null)
            {
                TooltipSlot.Clear();
            }
        }

        public void SetTooltip(EquipItem equipItem, SpecShopTokenEquipInfo specTokenEquipInfo)
        {
            Clear();
            // Because Clear ran first, a null item leaves an empty tooltip.
            if (equipItem == null) return;

            Title = equipItem.GetTooltipTitle();
			TextInfo = equipItem.GetTooltipInfo();
      
            TextDesc = equipItem.GetTooltipDesc();
            // Each += reads TextDesc back and reassigns it, so the label ends with the
            // description, a newline, and then the set-item info.
            TextDesc += "\n";
            TextDesc += equipItem.GetTooltipSetItemInfo(null);

            if (TooltipSlot != null)
            {
                TooltipSlot.SetItem(equipItem);
                TooltipSlot.IsEquipped = false;
            }
            if (CharIconList != null)
            {
                CharIconList.SetCharacterIcon(equipItem.EnableCharList, false);
            }

            if (buyButton != null && cancelButton != null)
            {
                // The buy button's visibility, set by the caller beforehand, decides the layout.
                // When it is shown, cancel is shown and the price is filled in; when it is hidden,
                // cancel is hidden too.
                if (EnableBuyButton)
                {
                    cancelButton.gameObject.SetActive(true);
                    UIButtonIDEx bDefaultText = buyButton.GetComponent<UIButtonIDEx>();
                    if (bDefaultText != null)
                    {
                        // specTokenEquipInfo is read only on this path, so it must be non-null
                        // whenever the buy button is active and carries a UIButtonIDEx. A token
                        // code with no itemInfo spec falls back to the null sprite.
                        SpecItemInfo spec = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", specTokenEquipInfo.tokenCode);
                        string iconName = (spec != null) ? spec.iconName : CorgiConst.NULL_SPRITE;
                        
                        bDefaultText.Label = specTokenEquipInfo.tokenAmount.ToString();
                        bDefaultText.IconName = iconName;
                    }
                }
                else
                {
                    cancelButton.gameObject.SetActive(false);
                }
            }
        }

        public override void Close()
        {
            base.Close();
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
        }
    }
}
