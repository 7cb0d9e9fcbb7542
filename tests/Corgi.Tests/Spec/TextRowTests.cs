/*
 * Tests that the English texts the screens read are present and format cleanly, that every skill
 * and continuous effect in the data set has its texts, and that description formulas group
 * parenthesized terms first. Each test starts from the constructor, which resets the world, loads
 * the repository's data set and switches the string data to English, in that order.
 */
using Corgi;
using Corgi.Spec;
using Xunit;

namespace Corgi.Tests.Spec
{
	/// <summary>The data set's English texts that the screens' boxes and labels read, each in the table its screen reads it from.</summary>
	public class TextRowTests
	{
		public TextRowTests()
		{
			TestWorld.Fresh("textrows");
			// Fresh has already restored statics and made a new run folder; this comes before
			// LoadRepoSpec, whose lang_ files are saved into CorgiStaticStringData.Instance.
			CorgiStaticStringData.Destory();
			TestWorld.LoadRepoSpec();
			// Set after the load so every GetString below reads the English texts.
			CorgiStaticStringData.Instance.Lang = LangType.en;
		}

		/// <summary>Table, key and the number of values the screen formats it with.</summary>
		static readonly object[][] Rows =
		{
			new object[] { LangStringType.gameDataString, "ConfirmTextNotSelectSkillScroll", 0 },
			new object[] { LangStringType.gameDataString, "DialogTextSucceedToSkillEnhance", 0 },
			new object[] { LangStringType.gameDataString, "rankFloor", 1 },
			new object[] { LangStringType.gameDataString, "ChargeStaminaFpDesc", 1 },
			new object[] { LangStringType.gameDataString, "ChargeStaminaFpDesc2", 1 },
			new object[] { LangStringType.gameDataString, "CombatDialogRaidTextGiveUp", 0 },
			new object[] { LangStringType.gameDataString, "RaidRemainTime", 1 },
			new object[] { LangStringType.gameDataString, "RaidStateMember", 2 },
			new object[] { LangStringType.gameDataString, "RaidRequireCharAndCS", 2 },
			new object[] { LangStringType.gameDataString, "RaidDurationTime", 1 },
			new object[] { LangStringType.gameDataString, "BossRaidMaxMember", 1 },
			new object[] { LangStringType.labelString, "guildShopLimitContribute", 1 },
			new object[] { LangStringType.labelString, "labelString_AbyssRecord", 1 },
			new object[] { LangStringType.labelString, "labelString_AbyssChallengeBtn", 1 },
			new object[] { LangStringType.labelString, "labelString_AbyssPracticeBtn", 1 },
			new object[] { LangStringType.labelString, "labelString_BossRaidSummon_5", 0 },
			new object[] { LangStringType.labelString, "Captain", 0 },
			new object[] { LangStringType.labelString, "Officer", 0 },
			new object[] { LangStringType.system, "CannotSummonBossRaid", 0 },
			new object[] { LangStringType.guildSystem, "guildRaidMaxMemberError", 0 },
			new object[] { LangStringType.guildSystem, "guildConfirmationMessage3", 1 },
			new object[] { LangStringType.guildSystem, "guildChatAppointOfficer", 2 },
			new object[] { LangStringType.guildSystem, "Appoint", 0 },
			new object[] { LangStringType.guildSystem, "Demotion", 0 },
			new object[] { LangStringType.gameDataString, "DialogTextNotEnoughFp", 0 },
			new object[] { LangStringType.gameDataString, "DialogTextNotEnoughFreeCharge", 0 },
			new object[] { LangStringType.NETWORK, "errorCode001", 0 },
			new object[] { LangStringType.NETWORK, "alreadyGotGuildReward", 0 },
		};

		[Fact]
		public void EachRowStandsInTheTableItsScreenReads_AndTakesTheValuesTheScreenGives()
		{
			foreach (object[] row in Rows)
			{
				// Each row holds the table, the key and the number of values the screen gives.
				string text = CorgiStaticStringData.Instance.GetString((LangStringType)row[0], (string)row[1]);
				// The message names the table and key, so a failure shows which row is missing.
				Assert.False(string.IsNullOrEmpty(text), row[0] + " " + row[1]);
				// Only the count matters: the array holds that many nulls, e.g. two for
				// RaidStateMember.
				string shown = CorgiString.Format(text, new object[(int)row[2]]);
				// A "FormatError" in the result counts as the text not taking that many values.
				Assert.DoesNotContain("FormatError", shown);
			}
		}

		/// <summary>The combat's skill line and effect tooltips read each skill's and each continuous effect's texts by code.</summary>
		[Fact]
		public void EachSkillAndContinuousEffectOfTheDataSet_HasItsNameAndDescriptions()
		{
			// One check covers name, desc and shortDesc, since any of them holding "Invalid" fails
			// the concatenation.
			foreach (SpecSkillInfo skill in CorgiStaticData.Instance.GetData("skillInfo"))
				Assert.DoesNotContain("Invalid", skill.name + skill.desc + skill.shortDesc);
			foreach (SpecSkillContinuousInfo effect in CorgiStaticData.Instance.GetData("skillContinuousInfo"))
				Assert.DoesNotContain("Invalid", effect.name + effect.desc);
		}

		/// <summary>A skill's description template: a formula in braces may group its terms in parentheses.</summary>
		[Fact]
		public void ADescriptionFormulaWithParentheses_IsWorkedOutGroupFirst()
		{
			// With Level 3: (3 + 2) * 10 = 50 and 100 - 50 = 50; without grouping first it would
			// be 100 - 3 + 20 = 117.
			Assert.Equal("Deals 50 damage", Corgi.GameLogic.Skill.ConvertToDesc("Deals {100 - (Level + 2) * 10} damage", 3));
		}
	}
}
