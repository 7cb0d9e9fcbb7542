using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J8 skills: a hero's skill book fed with scrolls in the skill enhance dialog; scrolls combined.</summary>
	[Collection("engine")]
	public class SkillTests : Ui2Fixture
	{
		[Fact]
		public void SkillBook_FedWithScrolls_GainsTheirExp_SameSchoolHalfAgain_AndLevelsUp()
		{
			AllRepoSheets();
			// Scroll codes are skill codes: 1001 and 1201 are physical, 1002 elemental.
			Sheet("skillScrollInfo", "[" +
				"{\"code\":1001,\"type\":\"active\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1001,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"guardian\"],\"sellingPrice\":1}," +
				"{\"code\":1201,\"type\":\"active\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1201,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":40,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"guardian\"],\"sellingPrice\":1}," +
				"{\"code\":1002,\"type\":\"active\",\"school\":\"elemental\",\"iconName\":\"s\",\"baseSkillCode\":1002,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":30,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"wizard\"],\"sellingPrice\":1}]");
			Sheet("skillExpTable", "[{\"expType\":\"normal\",\"level\":1,\"exp\":50,\"cost\":20},{\"expType\":\"normal\",\"level\":2,\"exp\":200,\"cost\":40},{\"expType\":\"normal\",\"level\":3,\"exp\":500,\"cost\":80}]");
			JsonObject book = null;
			GameServer.User me = SignIn("scholar", u =>
			{
				u.Doc["gold"] = 100;
				JsonObject hero = Server.AddCharacter(u, 1);
				book = new JsonObject { ["skillBookId"] = "book1", ["characterId"] = (string)hero["characterId"], ["itemCode"] = 1001, ["level"] = 1, ["exp"] = 0 };
				u.SkillBooks.Add(book);
				hero["skill0"] = "book1";
				Server.AddItem(u, "skill", 1201, 1);
				Server.AddItem(u, "skill", 1002, 1);
			});
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				SkillEnhanceDialog enhance = new GameObject("SkillEnhance", typeof(SkillEnhanceDialog)).GetComponent<SkillEnhanceDialog>();
				enhance.inventoryPanel = new GameObject("InventoryPanel", typeof(InventoryPanel)).GetComponent<InventoryPanel>();
				enhance.inventoryPanel.slotPrefab = new GameObject("InventorySlot", typeof(InventorySlot)).GetComponent<InventorySlot>();
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);

			// As the skill book's short tooltip opens it.
			SkillEnhanceDialog dialog = GamePhaseManager.Instance.GetSkillEnhanceDialog();
			dialog.SetEnahnceSkillbook(Player.Instance.CharList[0].SkillBooks.GetSkillBook("book1"));
			dialog.Open();
			EngineLoop.RunFrames(2);
			InventorySlot[] scrolls = dialog.inventoryPanel.GetComponentsInChildren<InventorySlot>().Where(s => s.gameObject.activeSelf && s.InventoryItem != null).ToArray();
			Assert.Equal(2, scrolls.Length);
			foreach (InventorySlot slot in scrolls)
				slot.OnClickSlot(0);
			dialog.OnSkillEnhanceButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			EngineLoop.RunFrames(200);

			// 40 x 1.5 for the physical scroll and 30 for the elemental one: 90, past level 1's 50.
			Assert.Equal(90, (int)book["exp"]);
			Assert.Equal(2, (int)book["level"]);
			Assert.Empty(me.Items);
			Assert.Equal(80, (int)me.Doc["gold"]);
			Assert.Equal(80, Player.Instance.Gold);
			Assert.EndsWith(".2", dialog.labelCurSkillLevel.text);
		}

		[Fact]
		public void SkillCombine_ThreeApprenticeScrollsAndTheMaterials_MakeOneAdeptScrollOfTheChosenType()
		{
			AllRepoSheets();
			Sheet("skillScrollInfo", "[" +
				"{\"code\":1001,\"type\":\"Damage\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1001,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"wizard\"],\"sellingPrice\":1}," +
				"{\"code\":1002,\"type\":\"Heal\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1002,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"wizard\"],\"sellingPrice\":1}," +
				"{\"code\":1003,\"type\":\"Guardian\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1003,\"skillGrade\":1,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"guardian\"],\"sellingPrice\":1}," +
				"{\"code\":1101,\"type\":\"Damage\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1001,\"skillGrade\":2,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"wizard\"],\"sellingPrice\":1}," +
				"{\"code\":1102,\"type\":\"Heal\",\"school\":\"physical\",\"iconName\":\"s\",\"baseSkillCode\":1002,\"skillGrade\":2,\"maxSkillLevel\":5,\"materialExp\":10,\"skillExpTable\":\"normal\",\"enhancer\":[],\"enableChar\":[\"wizard\"],\"sellingPrice\":1}]");
			// Grade 2 of either type: 3 grade-1 scrolls, 2 essences (item 100) and 50 gold.
			Sheet("scrollSynthesis", "[" +
				"{\"scrollGrade\":2,\"type\":\"Damage\",\"synthesis\":[[100,2]],\"scrollCount\":3,\"synthesisCost\":50}," +
				"{\"scrollGrade\":2,\"type\":\"Heal\",\"synthesis\":[[100,2]],\"scrollCount\":3,\"synthesisCost\":50}]");
			GameServer.User me = SignIn("alchemist", u =>
			{
				u.Doc["gold"] = 80;
				Server.AddItem(u, "skill", 1001, 1);
				Server.AddItem(u, "skill", 1001, 1);
				Server.AddItem(u, "skill", 1002, 1);
				Server.AddItem(u, "skill", 1003, 1);
				Server.AddItem(u, "essence", 100, 3);
			});
			SkillCombineDialog combine = null;
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("GNB", typeof(GlobalNavigationManager));
				new GameObject("ItemTooltip", typeof(ItemTooltipDialog));
				combine = new GameObject("SkillCombine", typeof(SkillCombineDialog)).GetComponent<SkillCombineDialog>();
				combine.SkillCombineStep1 = new GameObject("Step1", typeof(SkillCombineStep1)).GetComponent<SkillCombineStep1>();
				combine.SkillCombineStep1.SkillCombineMaterials = new[] { SkillType.Damage, SkillType.Heal, SkillType.Enhance, SkillType.Weaken }
					.Select(t => { SkillCombineMaterial m = new GameObject("Material" + t, typeof(SkillCombineMaterial)).GetComponent<SkillCombineMaterial>(); m.SkillType = t; return m; }).ToArray();
				combine.SkillCombineStep2 = new GameObject("Step2", typeof(SkillCombineStep2)).GetComponent<SkillCombineStep2>();
				GameObject row = new GameObject("SlotGroup", typeof(SlotGroup));
				for (int i = 0; i < 5; i++)
					new GameObject("Slot" + i, typeof(InventorySlot)).transform.parent = row.transform;
				combine.SkillCombineStep2.ScrollGroupPrafab = row;
				combine.SkillCombineStep2.maxSlotGroup = 2;
			});
			EngineLoop.RunFrames(2);

			// As the inventory's combine button opens it: grade 2, the damage materials, next.
			combine.Open();
			SkillCombineStep1 step1 = combine.SkillCombineStep1;
			step1.SelectGrade(2);
			Assert.False(step1.NextButton.isEnabled);
			step1.SkillCombineMaterials[0].SendMessage("OnClick");
			Assert.True(step1.NextButton.isEnabled);
			step1.OnClickNext();
			SkillCombineStep2 step2 = combine.SkillCombineStep2;
			Assert.True(step2.gameObject.activeSelf);
			// The guardian scroll is not offered; all three others are picked.
			InventorySlot[] offered = step2.GridRoot.GetComponentsInChildren<InventorySlot>().Where(s => s.InventoryItem != null).ToArray();
			Assert.Equal(3, offered.Length);
			foreach (InventorySlot slot in offered)
				step2.OnClickSlot(slot.gameObject);
			Assert.True(step2.CombineButton.IsEnabled);
			step2.SkillSynthesis();
			Flush();
			EngineLoop.RunFrames(2);
			// The effect played; the result's tooltip sends the dialog back to step 1.
			Assert.False(step2.EffectCover.activeSelf);
			GamePhaseManager.Instance.GetItemTooltip().onClickOk();
			Assert.True(step1.gameObject.activeSelf);
			Assert.False(step2.gameObject.activeSelf);

			// One grade-2 damage scroll is all that is left besides the guardian one and an essence.
			Assert.Equal(new long[] { 100, 1003, 1101 }, me.Items.Select(i => (long)i["itemCode"]).OrderBy(c => c).ToArray());
			Assert.Equal(1, (int)me.Items.Single(i => (long)i["itemCode"] == 100)["stack"]);
			Assert.Equal(30, (int)me.Doc["gold"]);
			Assert.Equal(30, Player.Instance.Gold);
			Assert.Equal(1, Player.Instance.GetSkillItemCountByGrade(2, true));
			Assert.Equal(1, Player.Instance.GetInventoryItemStack(100));
		}
	}
}
