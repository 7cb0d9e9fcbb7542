using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>A season-2 equipment smelted from the bag: the gold of its level's smelt row, one more level on an option.</summary>
	public class SmeltTests : HeroesFixture
	{
		[Fact]
		public void SmeltConfirmed_PaysTheSmeltGold_AndAddsALevelToAnOption()
		{
			GameServer.User me = NewAccount("smelter");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.inventoryPopup.OnClickInventoryButton();
			EngineLoop.RunFrames(5);
			EquipItem sword = (EquipItem)Slot(heroes.inventoryPopup.inventoryPanel, 8101).InventoryItem;
			// The new equipment has its three random options (equipInfo randomStatCount).
			Assert.All(sword.SubStat, s => Assert.NotEqual(StatType.None, s.statType));
			Slot(heroes.inventoryPopup.inventoryPanel, 8101).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.EquipSmelt);
			EngineLoop.RunFrames(10);

			EquipSmeltDialogUI smelt = GamePhaseManager.Instance.GetEquipSmeltDialog();
			Assert.Equal(200, smelt.buttonSmelt.RequiredResource);
			smelt.OnClickSmeltButton();
			Assert.True(Answer());
			Flush();
			EngineLoop.RunFrames(240);

			JsonNode onServer = me.Items.Single(i => (long)i["itemCode"] == 8101);
			Assert.Equal(1, (int)onServer["optionSmeltCnt"]);
			Assert.Equal(gold - 200, (int)me.Doc["gold"]);
			Assert.Equal(gold - 200, Player.Instance.Gold);
			EquipItem smelted = Player.Instance.GetEquip(sword.Id);
			Assert.Equal(1, smelted.SmeltCount);
			Assert.Equal(1, smelted.SubStat.Sum(s => s.statValueList.Count));
			// The next smelt costs one increase more.
			Assert.Equal("[1/15]", smelt.LabelSmeltCount.text);
			Assert.Equal(300, smelt.buttonSmelt.RequiredResource);
		}
	}
}
