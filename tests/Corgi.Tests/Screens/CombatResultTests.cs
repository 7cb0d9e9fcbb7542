using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The result of a lost dungeon on the host's combat scene, with the drop list the combat screen keeps, and leaving it.</summary>
	public class CombatResultTests : ScreenFixture
	{
		[Fact]
		public void ADungeonLostAgainstAStrongMonster_ShowsTheDefeatAndTheStageReached_AndOpensTheDropPanelAfterAMoment()
		{
			RepoSpecForBoth();
			// A player past the opening chapter of the tutorial (a defeat in it is the tutorial's to handle).
			GameServer.User me = SignIn("loser", u => u.GameData = System.Text.Json.Nodes.JsonNode.Parse("{\"tutorial\": {\"enable\": true, \"chapter\": 10001}, \"guide\": {}, \"option\": {}}"));
			Assert.True(Singleton<UserDataManager>.Instance.Init(new JSONObject(GameServer.Server.Json(Server.SigninReply(me)))["gameData"]));
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;

			// Dungeon 12: one stage of a monster far above a level-1 hero.
			CombatTests.Worldmap().OnClickDungeonButton(12);
			Flush();
			CombatTests.Heroes()[0].OnClickAddPartyButton();
			int gold = (int)me.Doc["gold"];
			phases.GetPartySelectDialog().OnClickStartButton();
			DungeonManager dm = DungeonManager.Instance;
			// The first turn is the faster monster's; with some of the combat's seeds it fells the hero before the hero's turn.
			Assert.True(Play(() => phases.GamePhase == EGamePhase.Combat && dm.State == DungeonState.MonsterAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			CombatResultDialog result = combat.combatResultDialog;
			DropInfoDialog drops = combat.dropItemInfoDialog;
			Assert.True(Play(() => result.gameObject.activeSelf));

			Assert.True(dm.IsGameOver);
			Assert.True(dm.MonsterList[0].IsAlive());
			Assert.Contains(string.Format(GameDataString.GetString("defeatStageProgress"), 1, 1), result.stageProgressLabel.text);
			Assert.True(result.LeaveButton.gameObject.activeSelf);
			Assert.False(result.OKButton.gameObject.activeSelf);
			Assert.False(drops.dropInfoDialogTrans.gameObject.activeSelf);
			EngineLoop.RunFrames(60);   // two seconds
			Assert.True(result.IsOpen);
			Assert.True(drops.dropInfoDialogTrans.gameObject.activeSelf);

			// Leaving, asked and answered Yes: dungeon/giveup pays the share of the stages passed
			// (none, as the result shows), and the main menu comes back.
			Assert.Equal("0", result.goldLabel.text);
			result.OnClickLeaveButton();
			phases.GetDialogUI().OnClickButton(0);
			Assert.True(Play(() => phases.GamePhase == EGamePhase.MainMenu && combat == null && !GlobalUI.instance.uiLoadingDoor.IsClose));
			Assert.Null(me.Dungeon);
			Assert.Equal(gold, (int)me.Doc["gold"]);
		}
	}
}
