using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J9 the shop: a hero bought in the skin shop panel of the hero shop page.</summary>
	[Collection("engine")]
	public class ShopTests : Ui2Fixture
	{
		[Fact]
		public void Hero_IsBoughtWithGold_AtThePriceForTheHeroesOwned()
		{
			AllRepoSheets();
			Sheet("shopCharacterPriceInfo", "[{\"code\":1,\"count\":1,\"gemPrice\":0,\"goldPrice\":500},{\"code\":2,\"count\":2,\"gemPrice\":50,\"goldPrice\":0}]");
			// The basic skin (and model) of each hero.
			Sheet("characterModelInfo", "[{\"code\":10,\"characterCode\":1,\"model\":\"guardian\",\"portrait\":\"p1\",\"skinIcon\":\"s1\",\"onSkinShop\":true},{\"code\":20,\"characterCode\":2,\"model\":\"wizard\",\"portrait\":\"p2\",\"skinIcon\":\"s2\",\"onSkinShop\":true}]");
			Sheet("skinInfo", "[{\"code\":110,\"characterCode\":1,\"skincode\":10,\"goldAmount\":0,\"onSale\":true},{\"code\":120,\"characterCode\":2,\"skincode\":20,\"goldAmount\":0,\"onSale\":true}]");
			GameServer.User me = SignIn("buyer", u => { u.Doc["gold"] = 600; Server.AddCharacter(u, 1); });
			Scene(() =>
			{
				// The hero list (made first: it is ready when the panel wakes).
				SkinShopSelectScroll heroes = new GameObject("HeroScroll", typeof(SkinShopSelectScroll)).GetComponent<SkinShopSelectScroll>();
				heroes.baseSlot = new GameObject("HeroSlot", typeof(CharacterSelectSlot)).GetComponent<CharacterSelectSlot>();
				SkinShopPanel panel = new GameObject("SkinShop", typeof(SkinShopPanel)).GetComponent<SkinShopPanel>();
				panel.characterSelectScroll = heroes;
				// The skin icon prefab knows its panel.
				SkinShopIcon icon = new GameObject("SkinIcon", typeof(SkinShopIcon)).GetComponent<SkinShopIcon>();
				icon.owner = panel;
				panel.IconSlotPrefab = icon.gameObject;
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);

			// As the hero shop page opens it on the wizard (code 2).
			SkinShopPanel shop = GamePhaseManager.Instance.GetSkinShopDialog();
			shop.Active = true;
			shop.Open();
			shop.StartWithCharacterCode(2);
			EngineLoop.RunFrames(3);
			shop.BuyCharacterProcess();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			Assert.Equal(new long[] { 1, 2 }, me.Characters.Select(c => (long)c["characterCode"]).ToArray());
			Assert.Equal(100, (int)me.Doc["gold"]);
			Assert.True(Player.Instance.HasCharacter(2));
			Assert.Equal(100, Player.Instance.Gold);
		}
	}
}
