using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using Xunit;

namespace Corgi.Tests.Raids
{
	/// <summary>The abyss: a challenge from its start dialog, floors fought until the party falls, the run's result from abyss/done.</summary>
	public class AbyssCombatTests : RaidFixture
	{
		/// <summary>The challenge from the world map's abyss start dialog, with the three heroes, until the first player
		/// turn of the run's combat.</summary>
		private DungeonManager Challenge()
		{
			Worldmap().OnClickAbyssStartPopupButton();
			GamePhaseManager.Instance.GetAbyssStartDialog().ClickChallenge();
			AbyssPartySelectPopup popup = GamePhaseManager.Instance.GetAbyssPartySelectDialog();
			Assert.True(popup.IsOpen);
			AddHeroes(3);
			popup.OnClickStartButton();
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is Abyss && dm.State == DungeonState.PlayerAction));
			return dm;
		}

		[Fact]
		public void AnAbyssChallenge_ClearsAFloorAndFallsOnTheNext_AndTheResultShowsTheClearedFloorsReward()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("diver");
			DungeonManager dm = Challenge();

			// Floor 1 (two goblins, a checkpoint) is cleared; the troll of floor 2 beats the party.
			// A new account's gold is not only initInfo's (the main screen's day reward comes first).
			int gold = (int)me.Doc["gold"];
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => (int)me.Abyss["isTrying"] == 0 && combat.combatResultDialog.goldLabel.text == "25"));
			Assert.Equal(1, dm.CurStage);
			Assert.True(dm.CharList.All(c => !c.IsAlive()));

			// The server keeps the run: one floor cleared, the next run starts after the checkpoint.
			Assert.Equal(1, (int)me.Abyss["lastClearFloor"]);
			Assert.Equal(1, (int)me.Abyss["highestClearFloor"]);
			Assert.Equal(1, (int)me.Abyss["checkPointFloor"]);
			Assert.Equal(gold + 25, (int)me.Doc["gold"]);
			Assert.Equal(gold + 25, Player.Instance.Gold);
			Assert.Equal(1, Player.Instance.AbyssInfo.nCheckPointFloor);
		}

		[Fact]
		public void AnAbyssRunGivenUp_FromTheResultsGiveUpButton_EndsTheRunOnTheServer()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("quitter");
			Challenge();
			Assert.Equal(1, (int)me.Abyss["isTrying"]);

			// Give up from the drop info opens the result; its give-up, answered Yes, ends the run.
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			combat.OnClickDropInfoButton();
			combat.dropItemInfoDialog.OnClickGiveupButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			combat.combatResultDialog.OnClickGiveupButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Equal(0, (int)me.Abyss["isTrying"]);
		}
	}
}
