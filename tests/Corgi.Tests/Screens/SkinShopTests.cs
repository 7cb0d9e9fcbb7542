/*
 * Opens the skin shop from a guardian's info panel on a new account, picks skin code 11 and buys
 * it. It then checks the server's character document, the client's character list, the skins owned
 * and the gold taken on both sides.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The skin shop: a hero's skin chosen, bought for gold and worn.</summary>
	public class SkinShopTests : Heroes.HeroesFixture
	{
		[Fact]
		public void ASkinChosenInTheSkinShop_IsBoughtForItsGold_AndWorn()
		{
			GameServer.User me = NewAccount("dresser");
			int gold = (int)me.Doc["gold"];
			Heroes(CharacterType.Guardian).characterInfoPanel.OnClickSkilShopButton();
			EngineLoop.RunFrames(5);
			SkinShopPanel shop = GamePhaseManager.Instance.GetSkinShopDialog();
			// The guardian's two looks: his own and the knight's (2000 gold).
			SkinShopIcon knight = shop.IconSlotListRoot.GetComponentsInChildren<SkinShopIcon>().Single(i => i.GetSkinCode() == 11);
			knight.OnClick();
			// The price label shows 2000, so both gold checks below expect exactly 2000 less.
			Assert.Equal("2000", shop.Price.text);
			shop.ProcessButtonState();
			Answer();
			Flush();

			JsonObject guardian = me.Characters.OfType<JsonObject>().Single(c => (long)c["characterCode"] == 1);
			// The server must record skin 11 on character code 1, the guardian.
			Assert.Equal(11, (long)guardian["skinCode"]);
			Assert.Equal(11, Player.Instance.CharList.Single(c => c.Code == 1).SkinCode);
			Assert.True(Player.Instance.HasSkin(11));
			Assert.Equal(gold - 2000, (int)me.Doc["gold"]);
			Assert.Equal(gold - 2000, Player.Instance.Gold);
		}
	}
}
