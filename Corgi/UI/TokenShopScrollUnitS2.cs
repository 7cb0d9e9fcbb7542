/*
 * Row of up to six token-priced equipment slots for one tier, character and equipment group,
 * filled from static shop data and the player's token stack counts. TokenShopPage activates and
 * fills pooled rows through Set. A slot click finds that page through ShopSceneManager and calls
 * its group-aware OnSelectTokenShopItem, passing whether the slot is affordable. The current tier,
 * character and group are stored by Set so that clicks refer to the same entries.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class TokenShopScrollUnitS2 : MonoBehaviour
	{		
		public InventorySlot[] m_tokenSlot = new InventorySlot[6];
		
		public UISprite[] m_spriteTokenIcon = new UISprite[6];
		public UILabel[] m_labelTokenCost = new UILabel[6];
		
		/// <summary>
		/// Shared by all slots in the row, so the last slot with token data decides the icon and
		/// the held/required text.
		/// </summary>
		public UISprite m_requireTokenIcon;
		public UILabel m_labelHasToken;
		
		//spriteLine
		public UISprite m_spriteLine;
		
		//goLine2
		public GameObject m_goLine2;
		
		private int _curTier = 0;
		private CharacterType _curcharType;
		private int _curGroup = 0;
		private long _curTokenCode = 0;
		
		public bool ActiveLineSprite
		{
			set
			{
				if(null != m_spriteLine)
				{
					m_spriteLine.gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Returns true if at least one slot was filled with equipment data. It returns false at
		/// once if any of the three arrays is null.
		/// </summary>
		public bool	Set(int tier, CharacterType charType, int group)
		{
			bool isActive = false;
			
			if(m_tokenSlot == null || m_labelTokenCost == null || m_spriteTokenIcon == null)
			{
				return isActive;
			}
			
			
			int slotIndex = 0;
			
			_curTier = tier;
			_curcharType = charType;
			_curGroup = group;
			
			bool activeSecondLine = false;
			
			// Visits equipment type values 0 to 6 and skips the one equal to EquipType.SKILL.
			// slotIndex advances only for the values that are kept.
			for (int i = 0; i <= 6; ++i)
			{
				if((EquipType)i == EquipType.SKILL)
					continue;
				
				InventorySlot slot = m_tokenSlot[slotIndex];
				UISprite sprite = m_spriteTokenIcon[slotIndex];
				UILabel label = m_labelTokenCost[slotIndex];
				
				if(null != slot && null != label && null != sprite)
				{
					// The lookup includes the group, so different rows of the same tier and
					// character show different entries.
					SpecShopTokenEquipInfo shopInfo = Singleton<CorgiStaticData>.Instance.GetSpecShopTokenEquipInfo(tier, (EquipType)i, charType, group);
					if(shopInfo != null)
					{
						SpecEquipInfo equipInfo = Singleton<CorgiStaticData>.Instance.GetData("equipInfo", shopInfo.equipCode) as SpecEquipInfo;
						if(equipInfo != null)
						{
							int tokenRequireAMount = shopInfo.tokenAmount;
							int tokenHaveAMount = Singleton<Player>.Instance.GetInventoryItemStack(shopInfo.tokenCode);
							
							slot.gameObject.SetActive(true);
							slot.SetItem(equipInfo);
							// A slot is enabled only when held tokens reach the requirement.
							// Example: holding 3 with 5 required disables it, and a click then
							// passes canBuy false.
							slot.IsEnabled = (tokenHaveAMount < tokenRequireAMount) ? false : true;
							
							// Indices 4 and 5 form the second line, which is shown only when one
							// of them holds an item.
							if(slotIndex > 3)
								activeSecondLine = true;
							
							SpecItemInfo tokenInfo = Singleton<CorgiStaticData>.Instance.GetData("itemInfo", shopInfo.tokenCode) as SpecItemInfo;
							if(tokenInfo != null)
							{
								sprite.gameObject.SetActive(true);
								
								label.gameObject.SetActive(true);
								
								Singleton<UIAtlasManager>.Instance.SetIconSprite(sprite, tokenInfo.iconName);
								label.text = shopInfo.tokenAmount.ToString();
								
								
								Singleton<UIAtlasManager>.Instance.SetIconSprite(m_requireTokenIcon, tokenInfo.iconName);
								
								if(null != m_labelHasToken)
								{
									if(tokenRequireAMount > tokenHaveAMount)
										m_labelHasToken.text = CorgiString.Format("[D94F35]{0}[-]/{1}", tokenHaveAMount, tokenRequireAMount);
									else
										m_labelHasToken.text = CorgiString.Format("{0}/{1}", tokenHaveAMount, tokenRequireAMount);
								}
								
							}
							
							isActive = true;
						}
					}
					else
					{
						// Slots without a shop entry are hidden and cleared along with their cost
						// icon and label.
						slot.gameObject.SetActive(false);
						slot.Clear();
						
						sprite.gameObject.SetActive(false);
						label.gameObject.SetActive(false);
					}
				}
				
				slotIndex++;
			}
			
			if(null != m_goLine2)
			{
				m_goLine2.SetActive(activeSecondLine);
			}
			
			return isActive;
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
					
					// buttonId is read as an EquipType and mapped to a slot index by GetSlot.
					// Types without a slot give canBuy false.
					InventorySlot slot = GetSlot((EquipType)buttonId);
					if(slot != null && slot.IsEnabled)
						canBuy = true;
					
					page.OnSelectTokenShopItem(_curTier, (EquipType)buttonId, _curcharType, _curGroup, canBuy);
				}
			}
		}
		
		private InventorySlot GetSlot(EquipType equipType)
		{
			switch (equipType) 
			{
			case EquipType.Weapon:
				return m_tokenSlot[0];
			case EquipType.Armor:
				return m_tokenSlot[1];
			case EquipType.Cloak:
				return m_tokenSlot[2];
			case EquipType.Helmet:
				return m_tokenSlot[3];
			case EquipType.Boots:
				return m_tokenSlot[4];
			case EquipType.BRASS:
				return m_tokenSlot[5];
			}
			
			// Only the six listed equipment types map to slots 0 to 5.
			return null;
		}
	}
}
