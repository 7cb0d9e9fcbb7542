using System;
using System.Collections.Generic;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>
	/// A dungeon entered from the world map's party popup and fought on the host's combat
	/// scene, from the loading door to the result and back; the combat test tool of the
	/// offline test dungeon, on the host's combat scene.
	/// </summary>
	public class CombatTests : ScreenFixture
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

		/// <summary>Dungeon 11 entered from the world map with the first heroes, fought on the host's combat scene, whose test tool opens with it.</summary>
		private CombatTestToolManager TestDungeon(int heroes)
		{
			RepoSpecForBoth();
			SignIn("developer");
			MainScene();
			Worldmap().OnClickDungeonButton(11);
			Flush();
			foreach (SlotItemSubCharacter hero in Heroes().Take(heroes))
				hero.OnClickAddPartyButton();
			GamePhaseManager.Instance.GetPartySelectDialog().OnClickStartButton();
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && DungeonManager.Instance.State == DungeonState.PlayerAction));
			CombatTestToolManager tool = UnityEngine.Object.FindObjectOfType<CombatTestToolManager>();
			Assert.True(tool.IsOpen);
			return tool;
		}

		/// <summary>A code typed into the tool's input dialog and submitted.</summary>
		private static void Submit(CombatTestToolManager tool, string code)
		{
			Assert.True(tool.commonInputDialog.IsOpen);
			tool.commonInputDialog.InputValue = code;
			tool.commonInputDialog.DialogInput.Submit();
		}

		[Fact]
		public void TestTool_AMonstersCommandAddsAContinuous_AndAStageLoadedByCodeHasItsMonsterWaitForTheSkillPicked()
		{
			CombatTestToolManager tool = TestDungeon(1);
			DungeonManager dm = DungeonManager.Instance;

			// Mon0 chosen, its command AddContinous executed: the sunder debuff on unit 4, its icon shown.
			tool.unitPopupList.value = tool.unitPopupList.items.Single(i => i.Contains("Mon0"));
			tool.unitCommandPopupList.value = "AddContinous";
			Assert.True(tool.unitCommandExecuteButton.isEnabled);
			tool.OnClickExecuteButton();
			Submit(tool, "20001");
			Assert.Equal(20001L, dm.GetUnit(4).DebuffList.Single().Code);
			Assert.Equal("2 turn", UnityEngine.Object.FindObjectOfType<CombatSceneManager>().GetMonsterUI(0).GetComponentsInChildren<UILabel>().Single(l => l.name == "durationLabel").text);

			// Stage 1201 by its code: its troll acts first and waits for the tool; the phase set, the skill picked acts.
			tool.OnClickStageButton();
			Submit(tool, "1201");
			Assert.True(EngineLoop.RunUntil(() => dm.State == DungeonState.MonsterAction && tool.monsterSkillActionButton.gameObject.activeSelf, 1000));
			Assert.Equal("0_7001", tool.monsterPhasePopupList.value);
			tool.OnClickMonsterSetPhaseButton();
			int hp = dm.CharList[0].CurHP;
			EngineLoop.RunFrames(30);
			Assert.Equal(hp, dm.CharList[0].CurHP);
			Assert.StartsWith("0_1101_", tool.monsterSkillPopupList.value);
			tool.OnClickMonsterSkillActionButton();
			Assert.True(EngineLoop.RunUntil(() => dm.CharList[0].CurHP < hp, 1000));
		}

		[Fact]
		public void TestTool_AnUnknownCodeIsRefusedWithAMessage_AndADungeonCodeLoadsThatDungeon()
		{
			CombatTestToolManager tool = TestDungeon(1);
			tool.OnClickStageButton();
			Submit(tool, "9999");
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(dialog.IsOpen);
			Assert.Equal("Can't load a stage/dungeon Info. <code : 9999>", dialog.Message);
			Assert.Equal(11L, DungeonManager.Instance.GetCurDungeon().Code);
			dialog.OnClickButton(0);

			tool.OnClickStageButton();
			Submit(tool, "12");
			Assert.Equal(12L, DungeonManager.Instance.GetCurDungeon().Code);
			Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<CombatSceneManager>().GetMonsterUI(0).monsterNameLabel.text == "Troll", 1000));
		}

		[Fact]
		public void TestTool_TheFormationEditorShowsTheStagesFormation_AMovedPositionIsApplied_AndUndoPutsItBack()
		{
			CombatTestToolManager tool = TestDungeon(1);
			Transform goblin = UnityEngine.Object.FindObjectOfType<CombatSceneManager>().MonsterCombatComponentList[0].monsterModel.transform;
			MonsterPositionEditor editor = tool.formationEditorDialog.GetMonsterPositionEditor(0);
			tool.OnClickFormationButton();
			Assert.True(tool.formationEditorDialog.IsOpen);
			Assert.Equal("FormationCode : 4001", tool.formationEditorDialog.Title);
			Assert.Equal(-1.5f, editor.PosX);

			editor.posXInput.value = "-2";
			tool.OnClickFormationApplyButton();
			Assert.Equal(-2f, goblin.position.x);
			// The arrow key moves the selected monster a step at once.
			EngineLoop.PressKey(KeyCode.RightArrow);
			EngineLoop.RunFrames(3);
			Assert.Equal(-1.99f, goblin.position.x, 3);

			tool.OnClickFormationUndoButton();
			EngineLoop.RunFrames(2);
			Assert.Equal(-1.5f, goblin.position.x);
			Assert.Equal(-1.5f, editor.PosXInput);
		}

		[Fact]
		public void TestTool_ASkillLoadedInTheHerosSlot_IsShownWithItsEffectSettings_InTheSkillEffectToolThatF6SwitchesTo()
		{
			CombatTestToolManager tool = TestDungeon(1);
			tool.OnClickSkillLoadButton(0);
			Submit(tool, "1201");
			EngineLoop.PressKey(KeyCode.F6);
			EngineLoop.RunFrames(3);
			Assert.False(tool.combatToolGroup.activeSelf);
			SkillEffectToolManager effects = tool.skillEffectToolGroup;
			Assert.True(effects.gameObject.activeSelf);
			// The hero's empty skill slots are passed over.
			Assert.Equal(new List<string> { "1003_Holy Strike", "1201_Sunder Armor" }, effects.unitSkillPopupList.items);

			effects.unitSkillPopupList.value = effects.unitSkillPopupList.items[1];
			effects.OnClickLoadButton();
			SkillEffectEditorDialog editor = effects.skillEffectEditorDialog;
			Assert.True(editor.IsOpen);
			Assert.Contains("sunder_cast", editor.transform.Find("skillTitleLabel").GetComponent<UILabel>().text);
			Assert.Equal("0.5", editor.transform.Find("durationEditor/origLabel").GetComponent<UILabel>().text);
		}

		[Fact]
		public void TestTool_WithoutThePlayModeAHeroKeepsItsTurn_InItTheStagesAreFoughtToTheirEnd()
		{
			CombatTestToolManager tool = TestDungeon(3);
			DungeonManager dm = DungeonManager.Instance;
			// A test hero keeps its turn until the play mode: the goblins never act.
			Assert.True(Play(() => dm.MonsterList[0].CurHP < dm.MonsterList[0].MaxHP));
			Assert.True(dm.CharList.All(c => c.CurHP == c.MaxHP));

			EngineLoop.PressKey(KeyCode.F6);
			EngineLoop.RunFrames(2);
			Assert.True(tool.IsTestPlayMode);
			// The monsters act by themselves; both stages are fought to their end, and the heroes keep the field.
			Assert.True(Play(() => dm.CurStage == dm.MaxStage, 20000));
			Assert.True(dm.CharList.Any(c => c.CurHP < c.MaxHP));
			EngineLoop.RunFrames(300);
			Assert.Equal(DungeonState.PlayerAction, dm.State);
			Assert.Empty(dm.MonsterList);
			Assert.Equal(EGamePhase.Combat, GamePhaseManager.Instance.GamePhase);
		}
	}
}
