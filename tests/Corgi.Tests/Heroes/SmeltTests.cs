using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>An equipment smelted from the smelt dialog: the gold of its level's smelt row, one more level on an option.</summary>
	public class SmeltTests : HeroesFixture
	{
		/// <summary>A smelt bar as its prefab holds it: nine blocks with their effects.</summary>
		private static EquipSmeltBar Bar(int index)
		{
			EquipSmeltBar bar = Make<EquipSmeltBar>("SmeltBar" + index);
			bar.smeltSpriteList = Many<UISprite>("Block" + index + "_", 9);
			bar.smeltEffectList = Enumerable.Range(0, 9).Select(i => new GameObject("BlockEffect" + index + "_" + i)).ToArray();
			return bar;
		}

		[Fact]
		public void SmeltConfirmed_PaysTheSmeltGold_AndAddsALevelToAnOption()
		{
			RepoSpecForBoth();
			Sheet("smeltInfo", "[{\"code\":1,\"dustCountModifier\":10,\"dustRatio\":1.05},{\"code\":2,\"dustCountModifier\":10,\"dustRatio\":1.1}]");
			Sheet("smeltStatInfo", "[{\"code\":1,\"level\":10,\"critRating\":20,\"luckRating\":20,\"hpRegen\":10,\"smeltGoldCost\":200,\"smeltGoldCostIncrease\":100}]");
			JsonObject sword = null;
			GameServer.User me = SignIn("smith", u =>
			{
				u.Doc["gold"] = 1000;
				sword = Server.AddItem(u, "equip", 8001, 1);
				sword["option1Stat"] = "critRating";
				sword["option2Stat"] = "luckRating";
				sword["option3Stat"] = "hpRegen";
			});
			EquipSmeltDialogUI dialog = null;
			Scene(() =>
			{
				Make<GlobalUI>("GlobalUI");
				Make<GlobalNavigationManager>("Gnb");
				MessageBox();
				dialog = Make<EquipSmeltDialogUI>("EquipSmelt");
				dialog.SmeltBarOptionList = Enumerable.Range(0, 3).Select(Bar).ToArray();
			});
			EngineLoop.RunFrames(2);

			// What the short tooltip's smelt button does (ShortTooltip.OnClickEquipSmeltButton).
			EquipItem equip = Player.Instance.Inventory.FindItems(8001).OfType<EquipItem>().Single();
			Assert.Same(dialog, GamePhaseManager.Instance.GetEquipSmeltDialog());
			dialog.SetEquipItem(null, equip);
			dialog.Open();
			EngineLoop.RunFrames(10);
			Assert.Equal(200, dialog.buttonSmelt.RequiredResource);

			dialog.OnClickSmeltButton();
			Dialog confirm = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(confirm.IsOpen);
			confirm.OnClickButton(0);
			Flush();
			EngineLoop.RunFrames(240);   // the smelt effect

			Assert.Equal(800, (int)me.Doc["gold"]);
			Assert.Equal(800, Player.Instance.Gold);
			Assert.Equal(1, (int)sword["optionSmeltCnt"]);
			EquipItem smelted = Player.Instance.GetEquip(equip.Id);
			Assert.Equal(1, smelted.SmeltCount);
			Assert.Equal(1, smelted.SubStat.Sum(s => s.statValueList.Count));
			// The next smelt costs one increase more.
			Assert.Equal("[1/15]", dialog.LabelSmeltCount.text);
			Assert.Equal(300, dialog.buttonSmelt.RequiredResource);
		}
	}
}
