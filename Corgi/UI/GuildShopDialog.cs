/*
 * Drives a guild shop with three category lists (gear, items, materials), of which one is visible
 * at a time through tab switching. SetShopList fills all three lists, sets the title from the
 * guild's shop-level benefit and shows the guild gold. Item details and the material popup are
 * opened on demand.
 */
using UnityEngine;
using Corgi.Spec;
using System.Text;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class GuildShopDialog : DialogBase
	{
		public GuildShopList[]				ShopList	= new GuildShopList[3];
		public UIToggle[]					ShopCategoryTab = new UIToggle[3];
		public GuildShopItemDetailPopup		ItemDetailPopup;
		public UILabel						GuildGoldLabel;
		
		public int curTabIndex;

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GuildShopPopup;

			curTabIndex = 0;

			base.Awake();
		}

		public void SetShopList()
		{
			CheckGuildShopLevel();
			ShopList[0].SetShopList(GuildManager.Instance.GetSpecGuildShopCodes( GuildShopCategory.Gear));
			ShopList[1].SetShopList(GuildManager.Instance.GetSpecGuildShopCodes( GuildShopCategory.Item));
			ShopList[2].SetShopList(GuildManager.Instance.GetSpecGuildShopCodes( GuildShopCategory.Material));
			GuildGoldLabel.text = GuildManager.Instance.MyGuildInfo.guildGold.ToString();
		}

		/// <summary>
		/// Ignores the current tab; otherwise it hides the old list and then shows the new one.
		/// </summary>
		public void SwitchTab(int tabIndex)
		{
			if(curTabIndex == tabIndex)
				return;
			ShopList[curTabIndex].gameObject.SetActive(false);
			curTabIndex = tabIndex;
			ShopList[curTabIndex].gameObject.SetActive(true);

		}

		public void ShowItemDetail(GuildShopItemPrefab item)
		{
			if(ItemDetailPopup == null)
				return;

			ItemDetailPopup.Active = true;
			ItemDetailPopup.Open();
			ItemDetailPopup.SetDetailShopItem(item);
		}

		/// <summary>
		/// Uses the level of the first GuildShopLevel benefit, capped at contributeLevel: benefit
		/// level 5 with contributeLevel 3 shows 3. If no such benefit exists, the level is 0.
		/// </summary>
		private void CheckGuildShopLevel()
		{
			int maxLevel = GuildManager.Instance.MyGuildInfo.contributeLevel;
			long[] guildBenefitCodes = GuildManager.Instance.GetMySpecGuildBenefitCodes();
			long curLevel = 0;
			SpecGuildBenefit curGuildBenefit = null;
			for(int i=0; i<guildBenefitCodes.Length; i++)
			{
				curGuildBenefit = GuildManager.Instance.GetSpecGuildBenefit(guildBenefitCodes[i]);
				if(curGuildBenefit.benefitType == GuildBenefitType.GuildShopLevel)
				{
					curLevel = curGuildBenefit.benefitLevel;
					break;
				}
			}
			
			string stringType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildShopTitle");
			
			if(curLevel >= maxLevel)
				Title = CorgiString.Format(stringType, maxLevel);
			else
				Title = CorgiString.Format(stringType, curLevel);
		}

		public void OnClickMaterialPopupButton()
		{
			CurrentMaterialPopup materialPopup = GamePhaseManager.Instance.GetMaterialDialog();
			if(materialPopup == null)
				return;

			materialPopup.Open();
			materialPopup.SetMaterial();
		}
	}
}
