using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J7 upgrades: a relic's level raised in the relic enhance dialog.</summary>
	[Collection("engine")]
	public class UpgradeTests : Ui2Fixture
	{
		[Fact]
		public void RelicEnhance_TakesTheCopiesThenFortuneCoinsAndGold_AndRaisesTheLevel()
		{
			Sheet("relicInfo", "[{\"code\":7001,\"iconName\":\"icon_relic\",\"relicType\":\"attack\",\"equipGrade\":\"common\",\"maxEnhance\":5,\"relicSkillByLevels\":[],\"useCountByLevels\":[]}]");
			Sheet("relicEnhanceInfo", "[{\"level\":1,\"common\":3,\"commonGold\":100},{\"level\":2,\"common\":4,\"commonGold\":200}]");
			Sheet("itemInfo", "[{\"code\":6001,\"iconName\":\"icon_coin\",\"stackCount\":99,\"itemType\":\"fortuneCoin\",\"sellingPrice\":0,\"grade\":\"common\"}]");
			JsonObject relic = null;
			GameServer.User me = SignIn("collector", u =>
			{
				u.Doc["gold"] = 150;
				relic = Server.AddRelic(u, 7001);
				Server.AddRelic(u, 7001);
				Server.AddItem(u, "fortuneCoin", 6001, 5);
			});
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("GNB", typeof(GlobalNavigationManager));
				new GameObject("RelicEnhance", typeof(RelicEnhanceDialog));
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);

			// As the relic's short tooltip opens it.
			RelicEnhanceDialog dialog = GamePhaseManager.Instance.GetRelicEnhanceDialog();
			RelicItem held = Player.Instance.GetRelic((string)relic["relicId"]);
			dialog.SetRelicEnhanceInfo(held);
			dialog.Open();
			Assert.EndsWith("Lv.1", dialog.relicSrcName.text);

			dialog.OnClickRelicEnhanceButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			EngineLoop.RunFrames(300);

			// One copy and two coins make the three copies of level 1; 100 gold.
			Assert.Equal(2, (int)relic["level"]);
			Assert.Equal(0, (int)relic["stack"]);
			Assert.Equal(3, (int)me.Items.Single()["stack"]);
			Assert.Equal(50, (int)me.Doc["gold"]);
			Assert.Equal(2, held.Level);
			Assert.Equal(50, Player.Instance.Gold);
			Assert.Equal(3, Player.Instance.GetInventoryItemStack(6001));
			// The dialog shows the new level, and what level 2 takes: 0 copies (+3 coins) of 4.
			Assert.EndsWith("Lv.2", dialog.relicSrcName.text);
			Assert.EndsWith("/ 4", dialog.needValueLabel.text);
		}
	}
}
