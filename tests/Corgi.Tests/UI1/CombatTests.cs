using System;
using System.Collections.Generic;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>
	/// J6: a dungeon entered from the world map's party popup and fought on the host's combat
	/// scene, from the loading door to the result and back; J19: the combat test tool of the
	/// offline test dungeon moving a monster of the formation.
	/// </summary>
	public class CombatTests : Ui1Fixture
	{
		/// <summary>What CorgiInitObject does for GamePhaseManager each frame (the raid tests' scenes use it).</summary>
		public class PhaseDriver : MonoBehaviour
		{
			void Awake() { DontDestroyOnLoad(gameObject); GamePhaseManager.Instance.Awake(); }
			void Update() { GamePhaseManager.Instance.Update(); }
		}

		/// <summary>The world map, opened from the navigation bar behind its door.</summary>
		internal static NewWorldmapSceneManager Worldmap()
		{
			GamePhaseManager phases = GamePhaseManager.Instance;
			phases.GetGNB().OnClickWorldmapButton();
			Assert.True(EngineLoop.RunUntil(() => phases.GamePhase == EGamePhase.WorldMap && !((GNBDoor)phases.GetRegisteredWidget(UIWidgetType.GNBDoor)).gameObject.activeSelf, 600));
			return phases.GetSceneManager<NewWorldmapSceneManager>();
		}

		/// <summary>The player's heroes listed in the party popup that the dungeon button opened.</summary>
		internal static List<SlotItemSubCharacter> Heroes()
		{
			Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectsOfType<SlotItemSubCharacter>().Any(s => s.CachedCharacter != null), 30));
			return UnityEngine.Object.FindObjectsOfType<SlotItemSubCharacter>().Where(s => s.CachedCharacter != null).ToList();
		}

		[Fact]
		public void ADungeonIsEnteredFromTheWorldmap_WonTurnByTurn_TheResultShowsTheServersReward_AndOKGoesBack()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("fighter");
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;

			// The dungeon button asks for the partners and opens the party popup; a start with
			// nobody in the party is refused with a message and sends nothing.
			Worldmap().OnClickDungeonButton(13);
			Flush();
			NewPartySelectPopup party = phases.GetPartySelectDialog();
			Assert.True(party.IsOpen);
			List<SlotItemSubCharacter> heroes = Heroes();
			Assert.Equal(3, heroes.Count);
			party.OnClickStartButton();
			Flush();
			Dialog dialog = phases.GetDialogUI();
			Assert.True(dialog.IsOpen);
			Assert.Equal(GameDataString.GetString("ExploreNotSelectParty"), dialog.Message);
			Assert.Null(me.Dungeon);
			dialog.OnClickButton(0);

			// Two heroes, then start: dungeon/enter, the door closes, the combat scene loads and the
			// first turn begins (dungeon 13: one stage of two goblins).
			heroes[0].OnClickAddPartyButton();
			heroes[1].OnClickAddPartyButton();
			int gold = (int)me.Doc["gold"];
			party.OnClickStartButton();
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => phases.GamePhase == EGamePhase.Combat && dm.State == DungeonState.PlayerAction));
			Assert.NotNull(me.Dungeon);
			CombatSceneManager combat = UnityEngine.Object.FindObjectOfType<CombatSceneManager>();
			Assert.Equal(1, dm.CurTurn);
			Assert.False(GlobalUI.instance.uiLoadingDoor.IsClose);
			Assert.True(combat.skillSlots.GetSlot(1).gameObject.activeSelf);

			// Won: the result opens, sends dungeon/done and shows the reward for a party of two.
			Assert.True(Play(() => !combat.IsRunning));
			Assert.True(dm.MonsterList.All(m => !m.IsAlive()));
			CombatResultDialog result = combat.combatResultDialog;
			Assert.True(result.IsOpen);
			Assert.Equal("40", result.goldLabel.text);
			Assert.Equal("Exp. 10", result.expLabel.text);
			Assert.Equal(gold + 40, (int)me.Doc["gold"]);
			Assert.Equal(gold + 40, Player.Instance.Gold);
			Assert.Contains(13L, me.ClearedDungeons);

			// OK: the door closes again and the main scene comes back, its bar showing the gold.
			result.OnClickOKButton();
			Assert.True(Play(() => phases.GamePhase == EGamePhase.MainMenu && combat == null && !GlobalUI.instance.uiLoadingDoor.IsClose));
			Flush();
			Assert.Equal((gold + 40).ToString(), phases.GetGNB().GoldLabel.text);
		}

		[Fact]
		public void TestDungeon_TheToolOpens_AndAnArrowKeyInItsFormationEditorMovesTheMonster()
		{
			RepoSpecForBoth();
			SignIn("developer");
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;
			// Dungeon 11 is entered offline (NewWorldmapSceneManager.OnTestDungeonEnter).
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(dm.EnterDungeon(11L, Player.Instance.CharList.Select(c => c.Id).ToList()));
			dm.OnEnterDungeon(null, null);
			phases.GamePhase = EGamePhase.Combat;
			// The developers' build adds its combat test tool, with the formation editor, to the combat scene.
			Assert.True(Play(() => UnityEngine.Object.FindObjectOfType<CombatSceneManager>() != null, 600));
			CombatTestToolManager tool = null;
			EngineLoop.RegisterScene("combat_test_tool", () =>
			{
				tool = new GameObject("CombatTestTool", typeof(CombatTestToolManager)).GetComponent<CombatTestToolManager>();
				tool.characterChangeButtonList = new List<UIButton>();
				for (int i = 0; i < 4; i++)
					tool.characterChangeButtonList.Add(new GameObject("CharacterChange" + i, typeof(UIButton)).GetComponent<UIButton>());
				tool.formationEditorDialog = new GameObject("FormationEditor", typeof(FormationDialog)).GetComponent<FormationDialog>();
				List<MonsterPositionEditor> editors = new List<MonsterPositionEditor>();
				for (int i = 0; i < 4; i++)
					editors.Add(new GameObject("MonsterPositionEditor" + i, typeof(MonsterPositionEditor)).GetComponent<MonsterPositionEditor>());
				Wire(tool.formationEditorDialog, "monPositionEditorList", editors);
			});
			UnityEngine.SceneManagement.SceneManager.LoadScene("combat_test_tool", UnityEngine.SceneManagement.LoadSceneMode.Additive);
			Assert.True(Play(() => dm.State == DungeonState.PlayerAction));

			// The stage's formation (monsterFormationInfo 4001) is in the editor.
			CombatSceneManager combat = UnityEngine.Object.FindObjectOfType<CombatSceneManager>();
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
