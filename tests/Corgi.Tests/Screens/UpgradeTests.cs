using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>A relic's level raised from the hero's relic slot: the class's relics, the relic's tooltip, its enhance dialog.</summary>
	public class UpgradeTests : Heroes.HeroesFixture
	{
		[Fact]
		public void RelicEnhance_TakesTheCopiesThenFortuneCoinsAndGold_AndRaisesTheLevel()
		{
			GameServer.User me = NewAccount("collector");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.characterEquipPanel.relicSlot.OnClickSlot(0);
			EngineLoop.RunFrames(10);
			RelicDialog relics = GamePhaseManager.Instance.GetRelicDialog();
			Slot(relics.grid, 7001).OnClickSlot(0);
			EngineLoop.RunFrames(10);
			// The tooltip tells the skill of the relic's level.
			Assert.Contains(GamePhaseManager.Instance.GetShortTooltip().GetComponentsInChildren<UILabel>(), l => l.text.EndsWith("The relic's light strikes one foe."));
			TapTooltip(UIShortTopltipButtonType.RelicUpgrade);
			EngineLoop.RunFrames(10);

			RelicEnhanceDialog enhance = GamePhaseManager.Instance.GetRelicEnhanceDialog();
			Assert.EndsWith("Lv.1", enhance.relicSrcName.text);
			enhance.OnClickRelicEnhanceButton();
			Answer();
			Flush();
			EngineLoop.RunFrames(300);

			// The one spare copy and two coins make level 1's three copies; 100 gold.
			JsonObject relic = me.Relics.OfType<JsonObject>().Single();
			Assert.Equal(2, (int)relic["level"]);
			Assert.Equal(0, (int)relic["stack"]);
			Assert.DoesNotContain(me.Items, i => (long)i["itemCode"] == 6001);
			Assert.Equal(gold - 100, (int)me.Doc["gold"]);
			Assert.Equal(2, Player.Instance.GetRelic((string)relic["relicId"]).Level);
			Assert.Equal(gold - 100, Player.Instance.Gold);
			// The dialog shows the new level, and what level 2 takes: none held of 4.
			Assert.EndsWith("Lv.2", enhance.relicSrcName.text);
			Assert.EndsWith("/ 4", enhance.needValueLabel.text);
		}
	}
}
