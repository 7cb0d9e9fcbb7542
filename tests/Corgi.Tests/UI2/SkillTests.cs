using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J8 skills: a hero's skill book fed with scrolls in the skill enhance dialog.</summary>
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
	}
}
