using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The combat view: a monster place of the host's combat scene showing its unit's health, lowered by a hit after the hit's text.</summary>
	[Collection("engine")]
	public class CombatViewTests : ServerScreenFixture
	{
		[Fact]
		public void MonsterPlace_ShowsItsUnitsHealth_AndAHitLowersItAfterTheHitsText()
		{
			RepoSpecForBoth();
			SignIn("fighter");
			MainScene();
			// Dungeon 11, as the party popup enters it, with one hero.
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11, new List<string> { Player.Instance.CharList[0].Id }));
			dm.OnEnterDungeon(null, null);
			GamePhaseManager.Instance.GamePhase = EGamePhase.Combat;
			Assert.True(Play(() => dm.State == DungeonState.PlayerAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Corgi.GameLogic.Monster goblin = dm.MonsterList[0];
			Corgi.UI.Monster place = combat.GetMonsterUI(combat.GetSlotIndex(UnitType.Monster, goblin.UnitIndex));
			Assert.Equal(1f, place.healthBar.fillAmount);

			// The hero hits the goblin: the bar waits for the hit's floating text, then follows.
			Assert.True(EngineLoop.RunUntil(() => { combat.OnClickUnit(goblin.UnitIndex); return goblin.CurHP < goblin.MaxHP; }, 300));
			Assert.Equal(1f, place.healthBar.fillAmount);
			float health = (float)goblin.CurHP / goblin.MaxHP;
			Assert.True(EngineLoop.RunUntil(() => System.Math.Abs(place.healthBar.fillAmount - health) < 0.01f, 300));
		}
	}
}
