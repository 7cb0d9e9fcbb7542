/*
 * Tests a character's grade-up condition against the guardian row, whose arrays are indexed by the
 * next grade. With grade 0 the next grade is 1, so the level needed is 10, the gold needed is 1000
 * and the item needed is [9001, 2]. The account signs in with 1500 gold and three characters: c1
 * at level 12, c2 at level 5, and c3 at the top grade.
 */
using Corgi.GameLogic;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>Whether a character can grade up: level, gold and items of the next grade's row.</summary>
	[Collection("engine")]
	public class UpgradeConditionTests : MiscFixture
	{
		const string Guardian = "{\"code\": 1, \"name\": \"guardian\", \"modelName\": \"guardian\", \"charType\": \"Guardian\", \"type\": \"Tank\", \"characterPassive\": [], \"passiveEnhanceStat\": [], \"passiveEnhanceStatPercent\": [], \"passiveOpenGrade\": [], \"gradeReqLevel\": [1, 10, 20], \"gradeReqSkill\": [], \"upgradeGold\": [100, 1000, 5000], \"upgradeItem\": [[], [[9001, 2]]], \"normalAttack\": 1001, \"skillSlots\": [], \"equipmentSlots\": [], \"level\": 30, \"enhanceableStat\": [], \"characterGuildBuff\": []}";

		static string Level(int level)
		{
			return "{\"level\": " + level + ", \"exp\": 100, \"attackPower\": 44, \"armor\": 65, \"spellPower\": 14, \"spellResist\": 33, \"hp\": 550, \"hpRegen\": 6, \"stamina\": 0, \"critRating\": 10, \"luckRating\": 10, \"initiative\": 100, \"dodge\": 5, \"powerRegen\": 10, \"parryModifier\": 0}";
		}

		static string Character(string id, int level, int grade)
		{
			return "{\"characterId\": \"" + id + "\", \"characterCode\": 1, \"level\": " + level + ", \"characterGrade\": " + grade + "}";
		}

		[Fact]
		public void NextGradeNeedsLevelGoldAndItems_AndTheTopGradeNeverUpgrades()
		{
			Sheet("characterInfo", "[" + Guardian + "]");
			Sheet("guardian", "[" + Level(4) + "," + Level(5) + "," + Level(11) + "," + Level(12) + "," + Level(29) + "," + Level(30) + "]");
			// c1 (level 12) meets level 10 and has enough gold, since 1500 ≥ 1000. c2 (level 5)
			// fails the level. c3 is at Grade_End.
			SignIn(1500, Character("c1", 12, 0), Character("c2", 5, 0), Character("c3", 30, (int)CharacterGrade.Grade_End));
			CharacterItem ready = Player.Instance.GetCharacter("c1");

			CharacterUpgradeCondition condition = ready.GetCharacterUpgradeCondition();
			Assert.True(condition.ConditionLevel.bIsCondition);
			Assert.True(condition.ConditionGold.bIsCondition);
			Assert.Equal(1000, condition.ConditionGold.pRequireGold);
			Assert.Equal(9001, condition.ConditionItems[0].pItemCode);
			// No 9001 items are held, so the item condition, and with it the whole condition,
			// fails.
			Assert.False(condition.ConditionItems[0].bIsCondition);
			Assert.False(condition.bIsCondition);

			Assert.False(Player.Instance.GetCharacter("c2").GetCharacterUpgradeCondition().ConditionLevel.bIsCondition);
			// The top grade never upgrades, whatever its level.
			Assert.False(Player.Instance.GetCharacter("c3").GetCharacterUpgradeCondition().bIsCondition);
		}
	}
}
