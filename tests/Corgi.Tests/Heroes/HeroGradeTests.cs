using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>A hero's stat enhanced, and its grade raised when the grade-up condition holds, from the hero screen.</summary>
	public class HeroGradeTests : HeroesFixture
	{
		/// <summary>A class of the data set with a requirement each grade: grade 1 at level 5, 1000 gold and two of item 9001.</summary>
		private static string Hero(int code, string name, string charType)
		{
			return "{\"code\": " + code + ", \"name\": \"" + name + "\", \"modelName\": \"" + name + "\", \"charType\": \"" + charType + "\", \"type\": \"Tank\", \"characterPassive\": [1501, 1502, 1503, 1504], \"passiveEnhanceStat\": [], \"passiveEnhanceStatPercent\": [], \"passiveOpenGrade\": [0, 1, 2, 3], \"gradeReqLevel\": [1, 5, 8, 10], \"gradeReqSkill\": [], \"upgradeGold\": [0, 1000, 2000, 3000], \"upgradeItem\": [[], [[9001, 2]], [], []], \"normalAttack\": 1001, \"skillSlots\": [], \"equipmentSlots\": [], \"level\": 1, \"enhanceableStat\": [\"attackPower\", \"armor\", \"hp\"], \"characterGuildBuff\": []}";
		}

		private void HeroTables()
		{
			RepoSpecForBoth();
			Sheet("characterInfo", "[" + Hero(11, "guardian", "Guardian") + "," + Hero(12, "wizard", "Wizard") + "]");
			Sheet("itemInfo", "[{\"code\":100,\"iconName\":\"icon_essence\",\"stackCount\":99,\"itemType\":\"essence\",\"sellingPrice\":0},{\"code\":9001,\"iconName\":\"icon_dust\",\"stackCount\":99,\"itemType\":\"dust\",\"sellingPrice\":0}]");
			Sheet("configInfo", "[{\"maxStamina\":100},{\"charStatEnhanceMaxValue\":10},{\"charStatEnhancePriceGold\":300}]");
			Sheet("configCharacterEnhance", "[{\"charStatEnhanceValueGold\":[4]}]");
		}

		private CharacterInfoDialog m_screen;
		private CharacterPassiveSkills m_passives;
		private CharacterUpgrade m_upgrade;
		private CharacterStatUpgrade m_statUpgrade;

		/// <summary>The hero screen as its prefab holds it: the passive skills panel with its four slots and the two upgrade dialogs.</summary>
		private CharacterInfoDialog HeroScreen()
		{
			Scene(() =>
			{
				Make<GlobalUI>("GlobalUI");
				Make<GlobalNavigationManager>("Gnb");
				MessageBox();
				m_upgrade = Make<CharacterUpgrade>("Upgrade");
				Wire(m_upgrade, "m_aConditionItems", Many<InventorySlot>("UpgradeItem", 3));
				m_passives = Make<CharacterPassiveSkills>("Passives");
				Wire(m_passives, "m_aUiSkillBookSlots", Enumerable.Range(0, 4).Select(i => new GameObject("PassiveSlot" + i, typeof(SkillBookSlot), typeof(UITabPassiveSkill)).GetComponent<SkillBookSlot>()).ToArray());
				Wire(m_passives, "m_uiCharUpgrade", m_upgrade);
				m_statUpgrade = Make<CharacterStatUpgrade>("StatUpgrade");
				m_screen = Make<CharacterInfoDialog>("CharacterInfo");
				Wire(m_screen, "m_uiCharacterPassiveSkills", m_passives);
				Wire(m_screen, "m_uiCharStatUpgrade", m_statUpgrade);
			});
			// What the prefab loader does with a screen of the UI layer.
			m_screen.gameObject.layer = (int)CorgiLayer.UILayer;
			m_screen.OnPreLoadComplete();
			return m_screen;
		}

		[Fact]
		public void StatEnhanceForGold_TakesTheEssenceAndTheGold_AndRaisesTheStat()
		{
			HeroTables();
			JsonObject hero = null;
			GameServer.User me = SignIn("trainer", u =>
			{
				u.Doc["gold"] = 500;
				hero = Server.AddCharacter(u, 11);
				Server.AddItem(u, "essence", 100, 1);
			});
			CharacterInfoDialog screen = HeroScreen();
			CharacterItem guardian = Player.Instance.CharList[0];
			screen.SetCharacterInfo(guardian);

			screen.OpenStatUpgrade();
			CharacterStatUpgrade statUpgrade = m_statUpgrade;
			InventorySlot essence = Field<InventorySlot>(statUpgrade, "m_ConditionItem");
			// The essence the enhance asks for is held (one of one).
			Assert.True(essence.IsSelected);
			Assert.Equal("1/1", essence.StackCount.text);

			statUpgrade.UpgradeStatByGold();
			Flush();
			EngineLoop.RunFrames(200);   // the enhance effect

			Assert.Equal(4, guardian.PlusAttackPower);
			Assert.Equal(4, (int)hero["attackPowerPlus"]);
			Assert.Equal(200, Player.Instance.Gold);
			Assert.Equal(200, (int)me.Doc["gold"]);
			Assert.Empty(me.Items);
			Assert.Equal(0, Player.Instance.Inventory.GetInventoryItemCount(100));
			Assert.False(statUpgrade.IsOpen);
			Assert.True(GamePhaseManager.Instance.GetDialogUI().IsOpen);
		}

		[Fact]
		public void GradeUp_IsRefusedWhileTheConditionFails_AndRaisesTheGradeWhenItHolds()
		{
			HeroTables();
			JsonObject guardianOnServer = null, wizardOnServer = null;
			GameServer.User me = SignIn("promoter", u =>
			{
				u.Doc["gold"] = 1500;
				guardianOnServer = Server.AddCharacter(u, 11);
				guardianOnServer["level"] = 5;
				wizardOnServer = Server.AddCharacter(u, 12);
				wizardOnServer["level"] = 4;
				Server.AddItem(u, "dust", 9001, 2);
			});
			CharacterInfoDialog screen = HeroScreen();
			CharacterPassiveSkills passives = m_passives;
			CharacterUpgrade upgrade = m_upgrade;
			ResourceButton upgradeButton = Field<ResourceButton>(upgrade, "m_btnUpgrade");

			// The wizard is a level short: the button stays off, and the server refuses the request too.
			CharacterItem wizard = Player.Instance.CharList.Single(c => c.Code == 12);
			Assert.False(wizard.GetCharacterUpgradeCondition().bIsCondition);
			screen.SetCharacterInfo(wizard);
			passives.OpenCharacterUpgrade();
			Assert.False(upgradeButton.IsEnabled);
			upgrade.CharacterUpgradeRequest();
			Flush();
			Assert.Equal(0, (int)wizardOnServer["characterGrade"]);
			Assert.Equal(CharacterGrade.Grade_0, wizard.CharacterGrade);
			Assert.Equal(1500, (int)me.Doc["gold"]);
			GamePhaseManager.Instance.GetDialogUI().Close();
			upgrade.Close();
			EngineLoop.RunFrames(10);

			// The guardian meets level, gold and items: it reaches grade 1 for grade 1's gold and items.
			CharacterItem guardian = Player.Instance.CharList.Single(c => c.Code == 11);
			Assert.True(guardian.GetCharacterUpgradeCondition().bIsCondition);
			screen.SetCharacterInfo(guardian);
			passives.OpenCharacterUpgrade();
			Assert.True(upgradeButton.IsEnabled);
			upgrade.CharacterUpgradeRequest();
			Flush();
			EngineLoop.RunFrames(10);

			Assert.Equal(1, (int)guardianOnServer["characterGrade"]);
			Assert.Equal(CharacterGrade.Grade_1, guardian.CharacterGrade);
			Assert.Equal(500, (int)me.Doc["gold"]);
			Assert.Equal(500, Player.Instance.Gold);
			Assert.Empty(me.Items);
			Assert.Equal(0, Player.Instance.Inventory.GetInventoryItemCount(9001));
			Assert.False(upgrade.IsOpen);
		}
	}
}
