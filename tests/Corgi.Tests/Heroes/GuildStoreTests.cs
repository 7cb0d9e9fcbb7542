using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>The guild store: an item bought within its limit; a personal mission's reward taken.</summary>
	public class GuildStoreTests : HeroesFixture
	{
		/// <summary>
		/// The guild tables of the data set, a store level (benefit 401) open from guild level 1, a store row of three dust
		/// for 300 gold once a day, and a personal mission of two equipment enhance steps.
		/// </summary>
		private void GuildTables()
		{
			GuildSheets();
			Sheet("guildEXP", "[{\"code\":1,\"level\":1,\"exp\":1000,\"memberCount\":10,\"officerCount\":2,\"permissionBenefitCode\":[401]},{\"code\":2,\"level\":2,\"exp\":3000,\"memberCount\":15,\"officerCount\":3,\"permissionBenefitCode\":[401]}]");
			Sheet("guildBenefit", "[{\"code\":401,\"benefitType\":\"guildShopLevel\",\"benefitLevel\":1,\"requestGuildLevel\":1,\"conditionValue\":0}]");
			Sheet("guildShop", "[{\"code\":21,\"itemType\":\"item\",\"itemCode\":5001,\"category\":\"item\",\"itemAmount\":3,\"shopLevelCode\":401,\"sellType\":\"gold\",\"goldPrice\":300,\"limitedCount\":1,\"limitTimeMin\":1440,\"priority\":1,\"itemPrice\":[]}]");
			Sheet("guildPersonalMissionInfo", "[{\"code\":1,\"missionType\":\"equipEnhanceCount\",\"steps\":[101,102]}]");
			Sheet("guildPersonalMissionStepInfo", "[{\"code\":101,\"missionType\":\"equipEnhanceCount\",\"conditionValue\":1,\"rewardContributePoint\":100,\"rewardGold\":100,\"rewardGuildExp\":1000,\"rewardGuildGold\":50},{\"code\":102,\"missionType\":\"equipEnhanceCount\",\"conditionValue\":3,\"rewardContributePoint\":100,\"rewardGold\":100,\"rewardGuildExp\":1000,\"rewardGuildGold\":50}]");
			Sheet("itemInfo", "[{\"code\":5001,\"iconName\":\"icon_dust\",\"stackCount\":99,\"itemType\":\"dust\",\"sellingPrice\":30}]");
		}

		/// <summary>A mission tile's navigation dots (one a step) as its prefab holds them.</summary>
		private static void Navi(GuildMissionNavi navi, GameObject tile)
		{
			navi.transform.parent = tile.transform;
			navi.DotList = Many<UISprite>(navi.name + "Dot", 7);
			foreach (UISprite dot in navi.DotList)
				dot.transform.parent = navi.transform;
		}

		[Fact]
		public void StoreItemBought_TheGoldGoes_TheItemComes_AndTheDaysLimitHolds()
		{
			GuildTables();
			GameServer.User me = SignIn("buyer", u => u.Doc["gold"] = 2000);
			FoundGuild("Corgis");
			// The next start of the game: the member's contribution level comes with the sign-in.
			Become(me);
			GuildShopDialog shop = null;
			Scene(() =>
			{
				Make<GlobalNavigationManager>("Gnb");
				MessageBox();
				Make<GuildMainPanel>("GuildHome");
				GuildShopItemPrefab row = Make<GuildShopItemPrefab>("ShopRow");
				shop = Make<GuildShopDialog>("GuildShop");
				shop.ShopList = Many<GuildShopList>("ShopList", 3);
				foreach (GuildShopList list in shop.ShopList)
					list.shopItemPrefab = row.gameObject;
			});
			Flush();

			GuildMainPanel.instance.OnClickGuildShopButton();
			Flush();
			Assert.True(shop.IsOpen);
			GuildShopItemPrefab dust = shop.ShopList[1].gridRoot.GetComponentsInChildren<GuildShopItemPrefab>().Single();
			// The store level is open to the member: the row is not covered.
			Assert.False(dust.CoverObj.gameObject.activeSelf);

			dust.OnClickItemDetail();
			shop.ItemDetailPopup.OnClickBuyButton();
			Flush();

			Assert.Equal(700, (int)me.Doc["gold"]);
			Assert.Equal(700, Player.Instance.Gold);
			Assert.Equal(3, Player.Instance.Inventory.GetInventoryItemCount(5001));
			Assert.Equal(3, (int)me.Items.Single()["stack"]);
			GuildPersonalItem bought = GuildManager.Instance.GuildStoreInfo.guildPersonalItem.Single();
			Assert.Equal(21, bought.guildStoreCode);
			Assert.Equal(1, bought.purchaseCount);
			Assert.False(shop.ItemDetailPopup.IsOpen);

			// Once a day: a second purchase is refused.
			shop.ItemDetailPopup.OnClickBuyButton();
			Flush();
			Assert.Equal(700, (int)me.Doc["gold"]);
			Assert.Equal(3, Player.Instance.Inventory.GetInventoryItemCount(5001));
		}

		[Fact]
		public void PersonalMissionReward_TakenOnce_PaysTheMemberAndTheGuild()
		{
			GuildTables();
			GameServer.User me = SignIn("member", u => u.Doc["gold"] = 1000);
			FoundGuild("Corgis");
			// An equipment enhance counts for the mission's first step (as equip/enhance does).
			Server.GuildPersonalMissionProgress(me, "equipEnhanceCount", 1);
			GuildMissionDialog missions = null;
			Scene(() =>
			{
				Make<GlobalNavigationManager>("Gnb");
				MessageBox();
				Make<GuildMainPanel>("GuildHome");
				missions = Make<GuildMissionDialog>("GuildMission");
				UserMissionPrefab userTile = Make<UserMissionPrefab>("MissionTile");
				GuildMissionPrefab guildTile = Make<GuildMissionPrefab>("GuildMissionTile");
				userTile.Owner = guildTile.Owner = missions;
				missions.UserMissionPrefab = userTile.gameObject;
				missions.GuildMissionPrefab = guildTile.gameObject;
				Navi(missions.UserMissionPrefab.GetComponent<UserMissionPrefab>().missionNavi = Make<GuildMissionNavi>("MissionNavi"), missions.UserMissionPrefab);
				Navi(missions.GuildMissionPrefab.GetComponent<GuildMissionPrefab>().missionNavi = Make<GuildMissionNavi>("GuildMissionNavi"), missions.GuildMissionPrefab);
			});
			// The guild home's own requests as it opens.
			Flush();

			GuildMainPanel.instance.OnClickGuildMissionButton();
			Flush();
			Assert.True(missions.IsOpen);
			UserMissionPrefab step = missions.UserMissionRoot.GetComponentsInChildren<UserMissionPrefab>().Single();
			Assert.True(step.RewardGetButton.isEnabled);

			step.OnClickRewardButton();
			Flush();

			Assert.Equal(100, (int)me.Doc["gold"]);
			Assert.Equal(100, Player.Instance.Gold);
			Assert.Equal(100, GuildManager.Instance.MyGuildInfo.contributePoint);
			// 1000 guild exp: the guild reaches level 2 of guildEXP, with the step's guild gold.
			Assert.Equal(2, GuildManager.Instance.MyGuildInfo.level);
			Assert.Equal(50, GuildManager.Instance.MyGuildInfo.guildGold);
			Assert.False(step.RewardGetButton.isEnabled);

			// The same step's reward again: refused.
			step.OnClickRewardButton();
			Flush();
			Assert.Equal(100, (int)me.Doc["gold"]);
		}
	}
}
