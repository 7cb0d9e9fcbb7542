using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>The guild store of the guild home: an item bought by a member within its limit.</summary>
	public class GuildStoreTests : HeroesFixture
	{
		[Fact]
		public void StoreItemBought_TheGoldGoes_TheItemComes_AndTheDaysLimitHolds()
		{
			GameServer.User me = NewAccount("buyer");
			int gold = (int)me.Doc["gold"];
			FoundGuild("Corgis");
			// A founder's contribution level comes with the next sign-in, or with a reward of the guild: an
			// equipment enhanced (as equip/enhance counts it), the personal mission's reward taken.
			Server.GuildPersonalMissionProgress(me, "EquipEnhanceCount", 1);
			GuildMainPanel.instance.OnClickGuildMissionButton();
			Flush();
			GamePhaseManager.Instance.GetGuildMissionDialog().UserMissionRoot.GetComponentsInChildren<UserMissionPrefab>().Single().OnClickRewardButton();
			Flush();
			GamePhaseManager.Instance.GetGuildMissionDialog().Close();

			GuildMainPanel.instance.OnClickGuildShopButton();
			Flush();
			GuildShopDialog shop = GamePhaseManager.Instance.GetGuildShopDialog();
			Assert.True(shop.IsOpen);
			// The store's first level (benefit 401) is open to the member: three dust for 300 gold, once a day.
			GuildShopItemPrefab dust = shop.ShopList[1].gridRoot.GetComponentsInChildren<GuildShopItemPrefab>().Single(r => r._cachedShopInfo.code == 21);
			Assert.False(dust.CoverObj.gameObject.activeSelf);

			dust.OnClickItemDetail();
			shop.ItemDetailPopup.OnClickBuyButton();
			Flush();

			// The guild's founding (1000), the mission's reward (100) and the dust (300).
			Assert.Equal(gold - 1200, (int)me.Doc["gold"]);
			Assert.Equal(gold - 1200, Player.Instance.Gold);
			Assert.Equal(5, Player.Instance.Inventory.GetInventoryItemCount(5001));
			GuildPersonalItem bought = GuildManager.Instance.GuildStoreInfo.guildPersonalItem.Single();
			Assert.Equal(21, bought.guildStoreCode);
			Assert.Equal(1, bought.purchaseCount);
			Assert.False(shop.ItemDetailPopup.IsOpen);

			// Once a day: a second purchase is refused.
			shop.ItemDetailPopup.OnClickBuyButton();
			Flush();
			Assert.Equal(gold - 1200, (int)me.Doc["gold"]);
			Assert.Equal(5, Player.Instance.Inventory.GetInventoryItemCount(5001));
		}

		[Fact]
		public void StoreItemWithALongDescription_ShowsItCutToThirtyCharacters()
		{
			NewAccount("reader");
			CorgiStaticStringData.Instance.RemoveString("lang_itemInfo_" + OptionConst.GetDefaultLanguage(Application.systemLanguage));
			Texts("itemInfo", "itemInfo_desc_5001", "Dust of broken equipment, ground fine.");
			FoundGuild("Corgis");

			GuildMainPanel.instance.OnClickGuildShopButton();
			Flush();
			GuildShopDialog shop = GamePhaseManager.Instance.GetGuildShopDialog();
			GuildShopItemPrefab dust = shop.ShopList[1].gridRoot.GetComponentsInChildren<GuildShopItemPrefab>().Single(r => r._cachedShopInfo.code == 21);
			Assert.Equal("Dust of broken equipment, g...", dust.ItemDesc.text);
		}
	}
}
