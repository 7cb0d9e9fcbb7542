using System;
using System.Collections.Generic;
using System.Linq;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>
	/// J6: a dungeon fought on the combat screen, from the loading door to the result and back;
	/// J19: the combat test tool of the offline test dungeon moving a monster of the formation.
	/// </summary>
	public class CombatTests : Ui1Fixture
	{
		/// <summary>What CorgiInitObject does for GamePhaseManager each frame.</summary>
		public class PhaseDriver : MonoBehaviour
		{
			void Awake() { DontDestroyOnLoad(gameObject); GamePhaseManager.Instance.Awake(); }
			void Update() { GamePhaseManager.Instance.Update(); }
		}

		private static T Child<T>(Component parent, string name) where T : Component
		{
			GameObject go = new GameObject(name, typeof(T));
			go.transform.parent = parent.transform;
			return go.GetComponent<T>();
		}

		/// <summary>The combat scene as its prefab holds it: four hero places, five monster places, six skill slots.</summary>
		private static void CombatScene()
		{
			new GameObject("Dialog", typeof(Dialog));
			CombatSceneManager combat = new GameObject("CombatSceneManager", typeof(CombatSceneManager)).GetComponent<CombatSceneManager>();
			combat.CharacterCombatComponentList = new CharacterCombatComponent[4];
			for (int i = 0; i < 4; i++)
				combat.CharacterCombatComponentList[i] = new CharacterCombatComponent(Child<Corgi.UI.Character>(combat, "Hero" + i), Child<UIButtonIDEx>(combat, "HeroButton" + i), Child<UnitTouchIndicator>(combat, "HeroTouch" + i));
			combat.MonsterCombatComponentList = new MonsterCombatComponent[5];
			for (int i = 0; i < 5; i++)
				combat.MonsterCombatComponentList[i] = new MonsterCombatComponent(Child<Transform>(combat, "MonsterModel" + i).gameObject, Child<Corgi.UI.Monster>(combat, "Monster" + i), Child<UIButtonIDEx>(combat, "MonsterButton" + i), Child<UnitTouchIndicator>(combat, "MonsterTouch" + i));
			combat.skillSlots = Child<CombatSkillSlotList>(combat, "SkillSlots");
			combat.skillSlots.Slots = new BaseSlot[6];
			for (int i = 0; i < 6; i++)
				combat.skillSlots.Slots[i] = Child<CombatSkillSlot>(combat.skillSlots, "Slot" + i);
		}

		/// <summary>The combat scene as the developers' build holds it: the combat test tool with its formation editor.</summary>
		private static void CombatSceneWithTestTool()
		{
			CombatScene();
			CombatTestToolManager tool = new GameObject("CombatTestTool", typeof(CombatTestToolManager)).GetComponent<CombatTestToolManager>();
			tool.characterChangeButtonList = new List<UIButton>();
			for (int i = 0; i < 4; i++)
				tool.characterChangeButtonList.Add(Child<UIButton>(tool, "CharacterChange" + i));
			tool.formationEditorDialog = Child<FormationDialog>(tool, "FormationEditor");
			List<MonsterPositionEditor> editors = new List<MonsterPositionEditor>();
			for (int i = 0; i < 4; i++)
				editors.Add(new GameObject("MonsterPositionEditor" + i, typeof(MonsterPositionEditor)).GetComponent<MonsterPositionEditor>());
			Wire(tool.formationEditorDialog, "monPositionEditorList", editors);
		}

		private GamePhaseManager CombatWorld(Action combatScene)
		{
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("PreloadManager", typeof(PreloadManager));
				new GameObject("PhaseDriver", typeof(PhaseDriver));
			});
			EngineLoop.RegisterScene("scene_loading_plain", () => new GameObject("GameSceneLoader", typeof(GameSceneLoader)));
			EngineLoop.RegisterScene("scene_blank", () => { });
			EngineLoop.RegisterScene("scene3_combat", () => combatScene());
			EngineLoop.RegisterScene("scene0_main", () => { });
			GamePhaseManager phases = GamePhaseManager.Instance;
			phases.SetBeginPhaseHandler(() => { });
			phases.SetEndPhaseHandler(() => { });
			return phases;
		}

		[Fact]
		public void ADungeonIsWonTurnByTurn_TheResultShowsTheServersReward_AndOKGoesBackToTheMainMenu()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("fighter", u => { Server.AddCharacter(u, 1); Server.AddCharacter(u, 2); });
			GamePhaseManager phases = CombatWorld(CombatScene);

			// What the party popup's start button leads to (NewWorldmapSceneManager.OnDungeonEnter);
			// dungeon 13 holds one stage of two goblins.
			DungeonManager dm = DungeonManager.Instance;
			var party = Player.Instance.CharList.Select(c => c.Id).ToList();
			Assert.True(dm.EnterDungeon(13L, party));
			Singleton<CorgiClient>.Instance.Request(new DungeonEnter(13L, party, req =>
			{
				dm.OnEnterDungeon(req.Response["result"], null);
				phases.GamePhase = EGamePhase.Combat;
			}));
			Assert.True(Play(() => dm.State == DungeonState.PlayerAction));
			CombatSceneManager combat = UnityEngine.Object.FindObjectOfType<CombatSceneManager>();
			Assert.Equal(1, dm.CurTurn);
			Assert.True(combat.skillSlots.GetSlot(1).gameObject.activeSelf);

			// Won: the result opens, sends dungeon/done and shows the reward for a party of two.
			Assert.True(Play(() => !combat.IsRunning));
			Assert.True(dm.MonsterList.All(m => !m.IsAlive()));
			CombatResultDialog result = combat.combatResultDialog;
			Assert.True(result.IsOpen);
			Assert.Equal("40", result.goldLabel.text);
			Assert.Equal("Exp. 10", result.expLabel.text);
			Assert.Equal(40, (int)me.Doc["gold"]);
			Assert.Equal(40, Player.Instance.Gold);
			Assert.Contains(13L, me.ClearedDungeons);

			result.OnClickOKButton();
			Assert.True(Play(() => phases.GamePhase == EGamePhase.MainMenu && combat == null));
		}

		[Fact]
		public void TestDungeon_TheToolOpens_AndAnArrowKeyInItsFormationEditorMovesTheMonster()
		{
			RepoSpecForBoth();
			SignIn("developer", u => { Server.AddCharacter(u, 1); Server.AddCharacter(u, 2); });
			GamePhaseManager phases = CombatWorld(CombatSceneWithTestTool);
			// Dungeon 11 is entered offline (NewWorldmapSceneManager.OnTestDungeonEnter).
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, Player.Instance.CharList.Select(c => c.Id).ToList()));
			dm.OnEnterDungeon(null, null);
			phases.GamePhase = EGamePhase.Combat;
			Assert.True(Play(() => dm.State == DungeonState.PlayerAction));

			// The stage's formation (monsterFormationInfo 4001) is in the editor.
			CombatSceneManager combat = UnityEngine.Object.FindObjectOfType<CombatSceneManager>();
			CombatTestToolManager tool = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatTestTool) as CombatTestToolManager;
			Assert.True(tool.IsOpen);
			Transform goblin = combat.MonsterCombatComponentList[0].monsterModel.transform;
			MonsterPositionEditor editor = tool.formationEditorDialog.GetMonsterPositionEditor(0);
			Assert.Equal(goblin.position.x, editor.PosXInput);

			tool.OnClickFormationButton();
			editor.IsSelected = true;
			float x = goblin.position.x;
			EngineLoop.PressKey(KeyCode.RightArrow);
			EngineLoop.RunFrames(3);
			Assert.Equal(x + 0.01f, goblin.position.x, 3);
			Assert.Equal(x + 0.01f, editor.PosXInput, 3);
		}
	}
}
