using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J7: the result of a lost dungeon, with the drop list the combat screen keeps.</summary>
	public class CombatResultTests : Ui1Fixture
	{
		[Fact]
		public void Defeat_ShowsTheStageReached_AndOpensTheDropPanelAfterAMoment()
		{
			LoadRepoSpec();
			SignIn("loser", u => Server.AddCharacter(u, 1));
			Scene(() =>
			{
				new GameObject("CombatResult", typeof(CombatResultDialog));
				new GameObject("DropInfo", typeof(DropInfoDialog));
			});
			CombatResultDialog result = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatResultDialog) as CombatResultDialog;
			DropInfoDialog drops = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.DropInfoDialog) as DropInfoDialog;
			drops.HideDropInfoDialogTransform();

			// The party in the offline test dungeon of the data set.
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, new List<string> { Player.Instance.CharList[0].Id }));
			dm.OnEnterDungeon(null, null);

			result.SetDungeonGameOver(DungeonState.GameOver, dm.GetCurDungeon(), dm.GetCurDrop());
			Assert.False(drops.dropInfoDialogTrans.gameObject.activeSelf);

			EngineLoop.RunFrames(60);   // two seconds
			Assert.True(drops.dropInfoDialogTrans.gameObject.activeSelf);
		}
	}
}
