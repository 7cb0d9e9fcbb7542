using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Skills: a hero's skill book fed with scrolls in the skill enhance dialog; scrolls combined from the bag.</summary>
	public class SkillTests : Heroes.HeroesFixture
	{
		[Fact]
		public void SkillBook_FedWithScrolls_GainsTheirExp_TheBooksSchoolHalfAgain_AndLevelsUp()
		{
			GameServer.User me = NewAccount("scholar");
			int gold = (int)me.Doc["gold"];
			LearnHolyStrike();
			CharacterSceneManager heroes = Heroes(CharacterType.Cleric);
			heroes.characterSkillPanel.OnClickSkillBookButton();
			EngineLoop.RunFrames(10);
			SkillBookDialog books = GamePhaseManager.Instance.GetSkillbookDialog();
			books.grid.GetComponentsInChildren<SkillBookSlot>().Single().OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.SkillEnhance);
			EngineLoop.RunFrames(10);

			// The other Holy Strike (holy: 20 x 1.5) and a Sunder (physical: 40) fed: 70 of level 1's 50.
			SkillEnhanceDialog enhance = GamePhaseManager.Instance.GetSkillEnhanceDialog();
			Slot(enhance.inventoryPanel, 1003).OnClickSlot(0);
			Slot(enhance.inventoryPanel, 1201).OnClickSlot(0);
			enhance.OnSkillEnhanceButton();
			Answer();
			Flush();
			EngineLoop.RunFrames(200);

			// Single also checks that feeding added no book: the account holds exactly the one
			// Holy Strike book.
			JsonObject book = me.SkillBooks.OfType<JsonObject>().Single();
			// 20 x 1.5 = 30 for the same school plus 40 for the Sunder gives 70.
			Assert.Equal(70, (int)book["exp"]);
			// 70 exceeds level 1's 50, so the book reaches level 2 in one feed.
			Assert.Equal(2, (int)book["level"]);
			Assert.Equal(3, me.Items.Count(i => (string)i["itemType"] == "skill"));
			Assert.Equal(gold - 20, (int)me.Doc["gold"]);
			Assert.Equal(gold - 20, Player.Instance.Gold);
			// The label ends in the level number, so ".2" shows that the dialog took the new level
			// from the reply.
			Assert.EndsWith(".2", enhance.labelCurSkillLevel.text);
		}

		[Fact]
		public void AHeroWithoutABook_ShownAfterOneWithABook_HasEmptySkillSlots()
		{
			// The cleric holds a Holy Strike book in his first slot; the wizard none.
			NewAccount("tutor", u =>
			{
				// Seeded set here lets the test place exactly the heroes and book it needs.
				u.Seeded = true;
				Server.AddCharacter(u, 2);
				JsonObject cleric = Server.AddCharacter(u, 3);
				cleric["skill0"] = "book1";
				u.SkillBooks.Add(new JsonObject { ["skillBookId"] = "book1", ["characterId"] = (string)cleric["characterId"], ["itemBaseCode"] = 1003, ["itemCode"] = 1003, ["level"] = 1, ["exp"] = 0 });
			});
			// The slots are taken from the cleric's panel before the switch and then checked again
			// after it, which shows the panel reuses these slot objects and must clear them.
			SkillBookSlot[] slots = Heroes(CharacterType.Cleric).characterSkillPanel.grid.GetComponentsInChildren<SkillBookSlot>();
			Assert.Equal(1003, slots[0].SkillBook.Code);

			Heroes(CharacterType.Wizard);
			Assert.All(slots, s => Assert.Null(s.SkillBook));
		}

		[Fact]
		public void ThreeApprenticeScrollsAndTheMaterials_CombineIntoAnAdeptScrollOfTheType()
		{
			GameServer.User me = NewAccount("alchemist");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Cleric);
			heroes.inventoryPopup.OnClickInventoryButton();
			heroes.inventoryPopup.OnClickSkillCombineButton();
			EngineLoop.RunFrames(10);
			SkillCombineDialog combine = GamePhaseManager.Instance.GetSkillCombineDialog();
			SkillCombineStep1 step1 = combine.SkillCombineStep1;
			step1.SelectGrade(2);
			// Next stays disabled until a material type is picked after the grade.
			Assert.False(step1.NextButton.isEnabled);
			// SendMessage calls the material's OnClick handler the way a UI click would.
			step1.SkillCombineMaterials.Single(m => m.SkillType == SkillType.Damage).SendMessage("OnClick");
			Assert.True(step1.NextButton.isEnabled);
			step1.OnClickNext();

			// The six apprentice damage scrolls are offered; three are picked.
			SkillCombineStep2 step2 = combine.SkillCombineStep2;
			InventorySlot[] offered = step2.GridRoot.GetComponentsInChildren<InventorySlot>().Where(s => s.InventoryItem != null).ToArray();
			Assert.Equal(6, offered.Length);
			// Combine stays disabled until enough scrolls are picked; three enable it.
			Assert.False(step2.CombineButton.IsEnabled);
			foreach (InventorySlot slot in offered.Take(3))
				slot.OnClickSlot(0);
			Assert.True(step2.CombineButton.IsEnabled);
			step2.SkillSynthesis();
			Flush();
			// The effect plays, then the result's tooltip sends the dialog back to step 1.
			EngineLoop.RunFrames(150);
			GamePhaseManager.Instance.GetItemTooltip().OnClickOkButton();
			// Back on step 1 proves the tooltip's OK reset the dialog.
			Assert.True(step1.gameObject.activeSelf);

			// One adept holy strike; two of the three essences and 50 gold.
			Assert.Single(me.Items, i => (long)i["itemCode"] == 1103);
			Assert.Equal(4, me.Items.Count(i => (string)i["itemType"] == "skill"));
			Assert.Equal(1, Player.Instance.GetInventoryItemStack(100));
			Assert.Equal(1, Player.Instance.GetSkillItemCountByGrade(2, true));
			Assert.Equal(gold - 50, (int)me.Doc["gold"]);
			Assert.Equal(gold - 50, Player.Instance.Gold);
		}
	}
}
