using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J10: the gold draw for gems, gems for money (the store stand-in never pays), the equipment draw.</summary>
	public class ShopTests : Ui1Fixture
	{
		private GameServer.User SignInWithGems(int gem)
		{
			Sheet("configInfo", "[{\"maxStamina\":100}]");
			Sheet("vipBonusInfo", "[{\"code\":1,\"vipRank\":0,\"name\":\"none\",\"desc\":\"\",\"needVipPoint\":0,\"goldGachaCount\":2},{\"code\":2,\"vipRank\":1,\"name\":\"family\",\"desc\":\"\",\"needVipPoint\":100,\"goldGachaCount\":5}]");
			Sheet("shopGoldPriceInfo", "[{\"code\":1,\"count\":1,\"price\":10},{\"code\":2,\"count\":2,\"price\":20}]");
			Sheet("shopGoldGachaInfo", "[{\"code\":1,\"productType\":\"gold\",\"itemAmount\":500,\"amountModifier\":1},{\"code\":2,\"productType\":\"gold\",\"itemAmount\":1000,\"amountModifier\":2}]");
			Sheet("shopProductGemInfo", "[{\"code\":7,\"productCode\":7,\"gemAmount\":100,\"bonus\":0,\"firstBonus\":10,\"inAppID\":\"gem100\"}]");
			return SignIn("shopper", u => u.Doc["gem"] = gem);
		}

		[Fact]
		public void GoldDraw_PaysTheDaysPrice_ShowsTheServersGold_UntilTheDrawsRunOut()
		{
			GameServer.User user = SignInWithGems(25);
			Scene(() =>
			{
				new GameObject("GoldGacha", typeof(GoldGachaDialog));
				new GameObject("GoldGachaResult", typeof(GoldGachaResultDialog));
				new GameObject("Dialog", typeof(Dialog));
			});
			GoldGachaDialog draw = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaDialog) as GoldGachaDialog;
			GoldGachaResultDialog result = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaResultDialog) as GoldGachaResultDialog;

			draw.Open();
			draw.OnClickGachaButton();
			Flush();

			Assert.Equal(15, (int)user.Doc["gem"]);
			Assert.Equal(15, Player.Instance.Gem);
			Assert.Contains((int)user.Doc["gold"], new[] { 500, 1000 });
			Assert.Equal((int)user.Doc["gold"], Player.Instance.Gold);
			Assert.True(result.IsOpen);
			Assert.Equal(1, Player.Instance.CurrentGoldGachaCount);

			// The second draw costs 20 and only 15 gems are left: refused, nothing changes.
			draw.Open();
			draw.OnClickGachaButton();
			Flush();
			Assert.Equal(15, (int)user.Doc["gem"]);
			Assert.Equal(1, Player.Instance.CurrentGoldGachaCount);
		}

		[Fact]
		public void BuyingGems_TheStoreAnswersUnpaid_NoGemsAreCredited()
		{
			GameServer.User user = SignInWithGems(0);
			Scene(() =>
			{
				new GameObject("GemItem", typeof(GemShopItem));
				new GameObject("Dialog", typeof(Dialog));
			});
			GemShopItem item = GameObject.Find("GemItem").GetComponent<GemShopItem>();
			item.SetItem(CorgiStaticData.Instance.GetData("shopProductGemInfo", 7) as Corgi.Spec.SpecShopProductGemInfo, false);
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			// Signed in to the platform: the purchase goes to the store first, which cancels it.
			MethodInfo resultDelegate = typeof(CommonModuleDelegate).GetMethod("ResultDelegate", BindingFlags.Static | BindingFlags.NonPublic);
			VelraRia.Social.SetCommonResultDelegate((VelraRia.ResultDelegate)System.Delegate.CreateDelegate(typeof(VelraRia.ResultDelegate), resultDelegate));
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = true;
			item.OnClickBuyGemButton();
			dialog.OnClickButton(0);
			Flush();
			Assert.False(Singleton<CorgiHiveHelper>.Instance._isProcessingInAppPurchase);
			Assert.Equal(0, (int)user.Doc["gem"]);

			// Not signed in: the game asks the server directly, which has no paid purchase to credit.
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = false;
			dialog.Close();
			EngineLoop.RunFrames(10);
			item.OnClickBuyGemButton();
			dialog.OnClickButton(0);
			Flush();
			Assert.Equal(0, (int)user.Doc["gem"]);
			Assert.Equal(0, Player.Instance.Gem);
			Assert.True(dialog.IsOpen);
		}

		[Fact]
		public void EquipmentDrawForGems_PaysTheTablesPrice_AndShowsTheDrawnEquipment()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("lucky", u => u.Doc["gem"] = 1000);
			GachaShopPage page = null;
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("ItemTooltip", typeof(ItemTooltipDialog));
				page = new GameObject("Gacha", typeof(GachaShopPage)).GetComponent<GachaShopPage>();
				// One effect a grade (GachaFxType), each with the clip's events.
				page.prefabEffectGachaList = new List<GameObject>();
				for (int i = 0; i < 6; i++)
					page.prefabEffectGachaList.Add(new GameObject("GachaFx" + i, typeof(AnimationEventFx)));
			});
			EngineLoop.RunFrames(2);
			page.Open();
			EngineLoop.RunFrames(2);

			// The gem equipment draw (button 4): shopGachaPriceInfo shopGemEquipCost, after a confirm.
			page.OnClickGachaButton(4);
			Dialog confirm = GamePhaseManager.Instance.GetDialogUI();
			Assert.Contains("300", confirm.MessageLabel.text);
			confirm.OnClickButton(0);
			Flush();
			Assert.Equal(700, (int)me.Doc["gem"]);
			Assert.Equal(700, Player.Instance.Gem);

			// The effect's clip shows the drawn item in the slot, then hands over to the tooltip.
			AnimationEventFx fx = Object.FindObjectsOfType<AnimationEventFx>().Single(f => f.onParam != null);
			fx.OnEventParam("");
			Assert.Equal(8001, page.gachaResultSlot.InventoryItem.Code);
			fx.OnEventSelfDestoryParent(0.5f);
			EngineLoop.RunFrames(30);
			Assert.True(GamePhaseManager.Instance.GetItemTooltip().IsOpen);
			Assert.Single(Player.Instance.Inventory.FindItems(8001));
			Assert.Equal(8001L, (long)me.Items.Single()["itemCode"]);
		}
	}
}
