/*
 * One tier row in TokenShopPopup, holding weapon, armor and cloak slots for a character. A slot
 * click looks up the token shop page through ShopSceneManager and passes the tier, equipment type,
 * character and affordability to the page's four-argument OnSelectTokenShopItem. The page then
 * opens the tooltip and buy flow.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;


namespace Corgi.UI
{
    public partial class TokenShopScrollUnit : ScrollUnit
    {
        public InventorySlot tokenWeaponSlot;
        public InventorySlot tokenArmorSlot;
        public InventorySlot tokenCloakSlot;
		
        public UILabel tierLabel;
        public UISprite RequireTokenIcon;
        public UILabel labelHasToken;
		
		public List<UILabel> labelTokenCost = new List<UILabel>();
        public List<UISprite> spriteTokenIcon = new List<UISprite>();
	
        private int _tier = 0;
        private long _tokenCode = 0;

        private int _tokenHaveCount = 0;
        private int _requireTokenCount = 0;

        private CharacterType _charType;
	
        public string TierName
        {
            set
            {
                if (tierLabel != null)
                {
                    this.tierLabel.text = value;
                }
            }
        }

        public override void Set(ScrollUnitInfo info)
        {
            // Forwards to the typed overload. Info of any other type arrives there as null.
            this.Set(info as TokenShopScrollUnitInfo);
        }
		
		private InventorySlot GetSlot(EquipType equipType)
		{
			switch (equipType) 
			{
			case EquipType.Weapon:
				return tokenWeaponSlot;
			case EquipType.Armor:
				return tokenArmorSlot;
			case EquipType.Cloak:
				return tokenCloakSlot;
			}
			
			// Equipment types other than weapon, armor and cloak have no slot here.
			return null;
		}

        public void OnClickSlot(int buttonId)
        {
            ShopSceneManager sceneMgr = Singleton<GamePhaseManager>.Instance.GetSceneManager<ShopSceneManager>();
            if (sceneMgr != null)
            {
                TokenShopPage page = sceneMgr.GetShopPage(ShopPageType.Token) as TokenShopPage;
                if (page != null)
                {	
                    bool canBuy = false;
					
					// The button id is cast straight to EquipType, so each slot's button id must
					// equal its equipment type's value. A slot that is missing or disabled makes
					// the item show as not buyable.
					InventorySlot slot = GetSlot((EquipType)buttonId);
					if(slot != null && slot.IsEnabled)
						canBuy = true;
						
					page.OnSelectTokenShopItem(_tier, (EquipType)buttonId, _charType, canBuy);
                }
            }
        }
    }
}
