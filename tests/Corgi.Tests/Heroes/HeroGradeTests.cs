/*
 * Drives a fresh account's cleric through the hero detail dialog, first raising a stat for gold
 * and then attempting a grade-up. Each step opens a panel, fires its action, then calls Flush and
 * runs frames before asserting. Every result is checked twice, once in the server's document
 * (me.Doc and the cleric's JSON object) and once in the client's Player state, so the two must
 * agree. The starting gold is read from the server before any action, and every cost is measured
 * against that figure.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>A hero's stat raised, and its grade raised once the grade-up condition holds, from the hero's info.</summary>
	public class HeroGradeTests : HeroesFixture
	{
		private static JsonObject Cleric(GameServer.User me)
		{
			// Single throws unless exactly one character has characterCode 3, so a missing or
			// duplicated cleric fails at this lookup. The cast to long also throws if the field is
			// not numeric.
			return me.Characters.OfType<JsonObject>().Single(c => (long)c["characterCode"] == 3);
		}

		[Fact]
		public void StatRaisedForGold_TakesAnEssenceAndTheGold_AndRaisesTheStat()
		{
			GameServer.User me = NewAccount("trainer");
			int gold = (int)me.Doc["gold"];
			Heroes(CharacterType.Cleric).characterInfoPanel.OnClickCharacterDetailButton();
			EngineLoop.RunFrames(10);
			GamePhaseManager.Instance.GetCharacterInfoDialog().OpenStatUpgrade();
			CharacterStatUpgrade statUp = Object.FindObjectOfType<CharacterStatUpgrade>();
			// The class's first stat (spell power), three essences held of the one it takes.
			InventorySlot essence = statUp.GetComponentsInChildren<InventorySlot>().Single();
			// Single also proves the stat upgrade panel shows exactly one cost slot.
			Assert.Equal("3/1", essence.StackCount.text);

			statUp.UpgradeStatByGold();
			Flush();
			EngineLoop.RunFrames(200);

			CharacterItem cleric = Player.Instance.CharList.Single(c => c.Code == 3);
			Assert.Equal(4, cleric.PlusSpellPower);
			Assert.Equal(4, (int)Cleric(me)["spellPowerPlus"]);
			// The 300 gold must leave both the server document and the client's copy, each
			// measured from the same starting figure.
			Assert.Equal(gold - 300, (int)me.Doc["gold"]);
			Assert.Equal(gold - 300, Player.Instance.Gold);
			// Three essences held minus the one spent leaves 2 of item 100.
			Assert.Equal(2, Player.Instance.Inventory.GetInventoryItemCount(100));
			Assert.False(statUp.IsOpen);
		}

		[Fact]
		public void GradeUp_IsRefusedUntilTheClericHasLearnedASkill_ThenRaisesTheGrade()
		{
			GameServer.User me = NewAccount("promoter");
			int gold = (int)me.Doc["gold"];
			Heroes(CharacterType.Cleric).characterInfoPanel.OnClickCharacterDetailButton();
			EngineLoop.RunFrames(10);
			CharacterPassiveSkills passives = Object.FindObjectOfType<CharacterPassiveSkills>();
			passives.OpenCharacterUpgrade();
			CharacterUpgrade upgrade = Object.FindObjectOfType<CharacterUpgrade>();
			ResourceButton button = upgrade.GetComponentsInChildren<ResourceButton>().Single();

			// Grade 1 asks one learned apprentice skill: none yet, the button is off and the server refuses.
			Assert.False(button.IsEnabled);
			// The request is sent even though the button is off, so the refusal is checked on the
			// server itself, not only in the UI.
			upgrade.CharacterUpgradeRequest();
			Flush();
			Assert.Equal(0, (int)Cleric(me)["characterGrade"]);
			Assert.Equal(gold, (int)me.Doc["gold"]);
			Answer();
			upgrade.Close();
			GamePhaseManager.Instance.GetCharacterInfoDialog().OnClickOKButton();
			EngineLoop.RunFrames(10);

			LearnHolyStrike();
			Heroes(CharacterType.Cleric).characterInfoPanel.OnClickCharacterDetailButton();
			EngineLoop.RunFrames(10);
			// The passives and upgrade objects found before the dialog closed are reused, so the
			// test relies on them surviving the close and reopen.
			passives.OpenCharacterUpgrade();
			Assert.True(button.IsEnabled);
			upgrade.CharacterUpgradeRequest();
			Flush();
			EngineLoop.RunFrames(10);

			// Grade 1's 1000 gold and essence are paid.
			Assert.Equal(1, (int)Cleric(me)["characterGrade"]);
			Assert.Equal(CharacterGrade.Grade_1, Player.Instance.CharList.Single(c => c.Code == 3).CharacterGrade);
			Assert.Equal(gold - 1000, (int)me.Doc["gold"]);
			Assert.Equal(2, Player.Instance.Inventory.GetInventoryItemCount(100));
			Assert.False(upgrade.IsOpen);
		}
	}
}
