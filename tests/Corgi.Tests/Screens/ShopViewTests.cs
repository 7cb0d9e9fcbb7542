using System.Linq;
using System.Reflection;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The shop view: the gold draw for gems until the day's draws run out, gems for money (the store never pays), the equipment draw.</summary>
	public class ShopViewTests : Heroes.HeroesFixture
	{
		/// <summary>The shop view from the navigation bar, on the tab of the page.</summary>
		private static T Shop<T>(System.Action<ShopTabPanel> tab) where T : ShopPage
		{
			GamePhaseManager.Instance.GetGNB().OnClickShopButton();
			EngineLoop.RunFrames(5);
			tab(Object.FindObjectOfType<ShopTabPanel>());
			EngineLoop.RunFrames(5);
			return Object.FindObjectOfType<T>();
		}

		[Fact]
		public void GoldDraw_PaysTheDaysPrice_ShowsTheServersGold_UntilTheDrawsRunOut()
		{
			GameServer.User me = NewAccount("gambler");
			int gold = (int)me.Doc["gold"], gem = (int)me.Doc["gem"];
			EtcShopItem goldDraw = Shop<EtcShopPage>(tabs => tabs.OnClickTabEtcShop()).GetComponentsInChildren<EtcShopItem>().Single();
			GoldGachaDialog draw = (GoldGachaDialog)GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaDialog);
			GoldGachaResultDialog result = (GoldGachaResultDialog)GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaResultDialog);

			// The family rank's two draws a day: 10 gems, then 20.
			foreach (int gems in new[] { gem - 10, gem - 30 })
			{
				goldDraw.OnClickBuyButton();
				Assert.True(draw.IsOpen);
				draw.OnClickGachaButton();
				Flush();
				Assert.True(result.IsOpen);
				Assert.Equal(gems, (int)me.Doc["gem"]);
				Assert.Equal(gems, Player.Instance.Gem);
				result.Close();
				EngineLoop.RunFrames(10);
			}
			Assert.Equal((int)me.Doc["gold"], Player.Instance.Gold);
			// Two draws of 500 or 1000 gold each (shopGoldGachaInfo).
			Assert.InRange((int)me.Doc["gold"], gold + 1000, gold + 2000);

			// A third is refused on the client: the draws are used up.
			goldDraw.OnClickBuyButton();
			Assert.False(draw.IsOpen);
			Assert.Equal(GameDataString.GetString("DialogTextGachaCountFull"), GamePhaseManager.Instance.GetDialogUI().Message);
			Assert.Equal(gem - 30, (int)me.Doc["gem"]);
		}

		[Fact]
		public void BuyingGems_TheStoreAnswersUnpaid_NoGemsAreCredited()
		{
			GameServer.User me = NewAccount("spender");
			int gem = (int)me.Doc["gem"];
			GemShopItem gems = Shop<GemShopPage>(tabs => tabs.OnClickTabGemShop()).GetComponentsInChildren<GemShopItem>().First();

			// Signed in to the platform: the purchase goes to the store first, which does not pay.
			MethodInfo resultDelegate = typeof(CommonModuleDelegate).GetMethod("ResultDelegate", BindingFlags.Static | BindingFlags.NonPublic);
			VelraRia.Social.SetCommonResultDelegate((VelraRia.ResultDelegate)System.Delegate.CreateDelegate(typeof(VelraRia.ResultDelegate), resultDelegate));
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = true;
			gems.OnClickBuyGemButton();
			Answer();
			Flush();
			Assert.False(Singleton<CorgiHiveHelper>.Instance._isProcessingInAppPurchase);

			// Not signed in: the game asks the server directly, which has no paid purchase to credit.
			CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = false;
			EngineLoop.RunFrames(10);
			gems.OnClickBuyGemButton();
			Answer();
			Flush();
			Assert.Equal(gem, (int)me.Doc["gem"]);
			Assert.Equal(gem, Player.Instance.Gem);
		}

		[Fact]
		public void EquipmentDrawForGems_PaysTheTablesPrice_AndShowsTheDrawnEquipment()
		{
			GameServer.User me = NewAccount("lucky");
			int gem = (int)me.Doc["gem"];
			GachaShopPage page = Shop<GachaShopPage>(tabs => tabs.OnClickTabGachaShop());

			// The gem equipment draw (button 4): shopGachaPriceInfo shopGemEquipCost, after a question.
			page.OnClickGachaButton(4);
			Assert.Contains("300", GamePhaseManager.Instance.GetDialogUI().Message);
			Answer();
			Flush();
			Assert.Equal(gem - 300, (int)me.Doc["gem"]);
			Assert.Equal(gem - 300, Player.Instance.Gem);

			// The effect's clip shows the drawn item in the slot, then hands it over to the tooltip.
			EngineLoop.RunFrames(90);
			ItemTooltipDialog tooltip = GamePhaseManager.Instance.GetItemTooltip();
			Assert.True(tooltip.IsOpen);
			Assert.Equal(8001, page.gachaResultSlot.InventoryItem.Code);
			Assert.Equal(3, Player.Instance.Inventory.FindItems(8001).Length);
			Assert.Equal(3, me.Items.Count(i => (long)i["itemCode"] == 8001));
		}

		[Fact]
		public void GemShopPopup_OpensForTheGemButtonShortOfGems_AndForTheServersWantOfGems_ItsPurchaseStaysUnpaid()
		{
			GameServer.User me = NewAccount("short");
			GachaShopPage page = Shop<GachaShopPage>(tabs => tabs.OnClickTabGachaShop());
			GameObject button = page.GetComponentsInChildren<ResourceButton>().Single(b => b.name == "GemEquipButton").gameObject;
			GemShopDialog popup = GamePhaseManager.Instance.GetGemShopDialog();

			// The equipment draw's button: the first draw is paid (300 of 500 gems); with 200 left it opens the popup.
			UICamera.SimulateClick(button);
			Answer();
			Flush();
			Assert.Equal(200, Player.Instance.Gem);
			EngineLoop.RunFrames(90);
			UICamera.SimulateClick(button);
			EngineLoop.RunFrames(10);
			Assert.True(popup.IsOpen);
			popup.Close();
			EngineLoop.RunFrames(10);

			// The draw asked of the server all the same: its answer (notEnoughGem) opens the popup.
			page.OnClickGachaButton(4);
			Answer();
			Flush();
			Assert.True(popup.IsOpen);
			Assert.Equal("Not enough gems", popup.Title);

			popup.GetComponentsInChildren<GemShopDialogItem>().First().OnClickBuyGemButton();
			Answer();
			Flush();
			Assert.Equal(200, (int)me.Doc["gem"]);
		}
	}
}
