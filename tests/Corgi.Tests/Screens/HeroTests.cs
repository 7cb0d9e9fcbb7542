using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Heroes: a hero's info, a hero bought in the skin shop, a hero made flagship, from the heroes view.</summary>
	public class HeroTests : Heroes.HeroesFixture
	{
		[Fact]
		public void HeroesView_ShowsAHerosInfo_BuysTheFourthHeroForGold_AndMakesAHeroFlagship()
		{
			GameServer.User me = NewAccount("collector");
			CharacterSceneManager heroes = Heroes(CharacterType.Wizard);
			Assert.StartsWith("Wizard (", heroes.characterInfoPanel.labelCharName.text);

			heroes.characterInfoPanel.OnClickCharacterDetailButton();
			EngineLoop.RunFrames(10);
			CharacterInfoDialog info = GamePhaseManager.Instance.GetCharacterInfoDialog();
			Assert.True(info.IsOpen);
			Assert.Equal("Wizard", info.nameLabel.text);
			info.OnClickOKButton();

			heroes.characterInfoPanel.OnClickFlagshipButton();
			Flush();
			CharacterItem wizard = CharacterSceneManager.SelectedCharacter;
			Assert.Equal(wizard.Id, (string)me.Doc["flagShipCharacter"]);
			Assert.Same(wizard, Player.Instance.FlagShipChar);

			// The skin shop lists every hero; the ranger (code 4, slot 4) is not owned: three heroes price it at 3000 gold.
			heroes.characterInfoPanel.OnClickSkilShopButton();
			EngineLoop.RunFrames(5);
			SkinShopPanel shop = GamePhaseManager.Instance.GetSkinShopDialog();
			Object.FindObjectsOfType<CharacterSelectSlot>().Single(s => s.owner == shop.characterSelectScroll.gameObject && s.slotIndex == 3).OnSelectSlot();
			EngineLoop.RunFrames(5);
			Assert.Equal("3,000", shop.Price.text);
			int gold = (int)me.Doc["gold"];
			shop.ProcessButtonState();
			Answer();
			Flush();

			Assert.Equal(new long[] { 1, 2, 3, 4 }, me.Characters.Select(c => (long)c["characterCode"]).OrderBy(c => c).ToArray());
			Assert.True(Player.Instance.HasCharacter(4));
			Assert.Equal(gold - 3000, (int)me.Doc["gold"]);
			Assert.Equal(gold - 3000, Player.Instance.Gold);
		}

		[Fact]
		public void AHeroDearerThanTheGoldHeld_IsNotOffered_AndTheServerRefusesItsPurchase()
		{
			// Three heroes and less gold than the fourth costs (3000).
			GameServer.User me = NewAccount("pauper", u =>
			{
				u.Seeded = true;
				for (int code = 1; code <= 3; code++)
					Server.AddCharacter(u, code);
				u.Doc["gold"] = 2000;
			});
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Cleric);
			heroes.characterInfoPanel.OnClickSkilShopButton();
			EngineLoop.RunFrames(5);
			SkinShopPanel shop = GamePhaseManager.Instance.GetSkinShopDialog();
			Object.FindObjectsOfType<CharacterSelectSlot>().Single(s => s.owner == shop.characterSelectScroll.gameObject && s.slotIndex == 3).OnSelectSlot();
			EngineLoop.RunFrames(5);

			// The price shows red and the buy button is off.
			Assert.False(shop.BuyButton.IsEnabled);
			Assert.Equal(CorgiColor.BBC_COLOR_LIGHT_RED + "3000", shop.Price.text);

			// Asked anyway, the server keeps its gold and heroes.
			shop.RequestBuyCharacter("4", PaymentType.Gold);
			Flush();
			Assert.Equal(3, me.Characters.Count);
			Assert.Equal(gold, (int)me.Doc["gold"]);
			Assert.False(Player.Instance.HasCharacter(4));
		}
	}
}
