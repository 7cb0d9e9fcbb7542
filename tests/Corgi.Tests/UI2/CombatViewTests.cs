using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J5 the combat view: a monster of the dungeon on screen, and a hit's floating text.</summary>
	[Collection("engine")]
	public class CombatViewTests : Ui2Fixture
	{
		[Fact]
		public void MonsterView_ShowsItsUnitsHealth_AndAHitLowersItAfterTheTextsHitDelay()
		{
			AllRepoSheets();
			GameServer.User me = SignIn("fighter", u => Server.AddCharacter(u, 1));
			Scene(() =>
			{
				Corgi.UI.Monster view = new GameObject("MonsterView", typeof(Corgi.UI.Monster)).GetComponent<Corgi.UI.Monster>();
				view.healthBar = new GameObject("HealthBar", typeof(UISprite)).GetComponent<UISprite>();
				new GameObject("SCT", typeof(SCTObject));
				new GameObject("SCTContainer");
			});
			EngineLoop.RunFrames(2);

			// Dungeon 11, as the party popup enters it, at its first stage (as the combat scene steps it).
			Assert.True(DungeonManager.Instance.EnterDungeon(11, new List<string> { Player.Instance.CharList[0].Id }));
			DungeonManager.Instance.OnEnterDungeon(null, null);
			Assert.True(DungeonManager.Instance.EnterStage());
			Corgi.GameLogic.Monster monster = DungeonManager.Instance.MonsterList[0];
			Corgi.UI.Monster monsterView = Find<Corgi.UI.Monster>("MonsterView");
			Assert.True(monsterView.BindUnit(monster));
			// What the combat scene does for a unit it updates.
			monsterView.UpdateStatus(monster, true);
			EngineLoop.RunFrames(30);
			Assert.Equal(1f, monsterView.healthBar.fillAmount);

			// A hit of a quarter of its health: the bar follows once the text's hit delay passed.
			int damage = monster.MaxHP / 4;
			float delay = 0f;
			Find<SCTObject>("SCT").ShowSCT(null, monsterView, GameObject.Find("SCTContainer"), new TextUIMessage(TextUIType.Info, damage.ToString()), DungeonLogType.PhysicalPlayer, ref delay, damage);
			EngineLoop.RunFrames(90);
			Assert.InRange(monsterView.healthBar.fillAmount, 0.74f, 0.76f);
		}
	}
}
