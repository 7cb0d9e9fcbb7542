using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The world map: a dungeon button, the party popup, entering the dungeon, a hero's stamina refilled; season 1's exploration gauges.</summary>
	[Collection("engine")]
	public class WorldmapTests : ServerScreenFixture
	{
		[Fact]
		public void TestDungeon_IsEnteredFromThePartyPopup_WithoutAServerRequest_AndAWinGoesStraightBack()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("hero");
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;

			// The dungeon button asks for the partners, then opens the party popup with the heroes.
			CombatTests.Worldmap().OnClickDungeonButton(11);
			Flush();
			NewPartySelectPopup popup = phases.GetPartySelectDialog();
			Assert.True(popup.IsOpen);
			SlotItemSubCharacter hero = CombatTests.Heroes()[0];
			hero.OnClickAddPartyButton();
			Assert.Equal(hero.CachedCharacter.Id, popup.GetPartyMemeberList()[0]);

			// Dungeon 11 is entered with a reply made on the spot: the server hears of no dungeon.
			popup.OnClickStartButton();
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => phases.GamePhase == EGamePhase.Combat && dm.State == DungeonState.PlayerAction));
			Assert.True(dm.IsTestDungeon);
			Assert.Null(me.Dungeon);

			// Won: in this player the offline dungeon shows no result; the combat goes straight back.
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => phases.GamePhase == EGamePhase.MainMenu && combat == null && !GlobalUI.instance.uiLoadingDoor.IsClose));
			Assert.Empty(me.ClearedDungeons);
		}

		[Fact]
		public void AHerosStamina_IsRefilledWithGems_FromItsSlotInThePartyPopup()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("tired", u => Server.AddCharacter(u, 1)["lastStamina"] = 40);
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;
			CombatTests.Worldmap().OnClickDungeonButton(13);
			Flush();
			SlotItemSubCharacter slot = CombatTests.Heroes().Single(s => s.CachedCharacter.CurStamina == 40);
			string heroId = slot.CachedCharacter.Id;

			// The slot's charge button opens the stamina dialog; its second row refills this hero
			// for instantStaminaGem gems, once the question is answered Yes.
			slot.OnClickChargeStaminaButton();
			UIStaminaUseDialog stamina = phases.GetStaminaUseDialog();
			// The rows are made from the dialog's row prefabs once it has opened.
			System.Func<UIStaminaSlot[]> rows = () => Object.FindObjectsOfType<UIStaminaSlot>().Where(r => r.name.EndsWith("(Clone)")).ToArray();
			Assert.True(EngineLoop.RunUntil(() => stamina.IsOpen && rows().Length >= 3, 100));
			rows()[1].UseStamina();
			Dialog dialog = phases.GetDialogUI();
			Assert.Equal(string.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), 10), dialog.Message);
			dialog.OnClickButton(0);
			Flush();

			CharacterItem hero = Player.Instance.GetCharacter(heroId);
			Assert.Equal(hero.MaxStamina, hero.CurStamina);
			Assert.Equal(hero.MaxStamina, (int)me.Characters.OfType<JsonObject>().Single(c => (string)c["characterId"] == heroId)["lastStamina"]);
			Assert.Equal(490, (int)me.Doc["gem"]);
			Assert.Equal(490, Player.Instance.Gem);
			Assert.Equal(GameDataString.GetString("DialogTextChargeStaminaAllOk"), dialog.Message);
		}

		[Fact]
		public void TheStaminaDialogsChargeAll_RefillsTheOtherHeroes_OnceItsOwnHeroIsFull()
		{
			RepoSpecForBoth();
			string heroId = null, otherId = null;
			GameServer.User me = SignIn("tired2", u =>
			{
				JsonObject hero = Server.AddCharacter(u, 1);
				hero["lastStamina"] = 40;
				heroId = (string)hero["characterId"];
				JsonObject second = Server.AddCharacter(u, 2);
				second["lastStamina"] = 40;
				otherId = (string)second["characterId"];
			});
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;
			CombatTests.Worldmap().OnClickDungeonButton(13);
			Flush();
			SlotItemSubCharacter slot = CombatTests.Heroes().First(s => s.CachedCharacter.Id == heroId);
			CharacterItem other = Player.Instance.GetCharacter(otherId);

			// The dialog opened for the first hero refills it alone (second row), and stays open.
			slot.OnClickChargeStaminaButton();
			UIStaminaUseDialog stamina = phases.GetStaminaUseDialog();
			System.Func<UIStaminaSlot[]> rows = () => Object.FindObjectsOfType<UIStaminaSlot>().Where(r => r.name.EndsWith("(Clone)")).ToArray();
			Assert.True(EngineLoop.RunUntil(() => stamina.IsOpen && rows().Length >= 3, 100));
			rows()[1].UseStamina();
			Dialog dialog = phases.GetDialogUI();
			dialog.OnClickButton(0);
			Flush();
			dialog.OnClickButton(0);
			Flush();
			Assert.Equal(40, other.CurStamina);

			// Its first row then refills every hero for instantAllStaminaGem gems, though its own
			// hero is full now.
			rows()[0].UseStamina();
			Assert.Equal(string.Format(GameDataString.GetString("ConfirmTextChargeStaminaUseGem"), 30), dialog.Message);
			dialog.OnClickButton(0);
			Flush();
			Assert.Equal(other.MaxStamina, Player.Instance.GetCharacter(otherId).CurStamina);
			Assert.Equal(460, (int)me.Doc["gem"]);
		}

		[Fact]
		public void Season1NormalMap_LoadsThroughThePool_AndAnExploringHeroFillsItsDungeonsGaugeAndFlag()
		{
			AllRepoSheets();
			// As the loader ends: the maps of the dungeon tables are built.
			CorgiStaticData.Instance.FinishProcessNew(null);
			long now = CorgiTime.GetUtcNowMillisOffset();
			SignIn("explorer", u =>
			{
				JsonObject hero = Server.AddCharacter(u, 1);
				hero["exploreId"] = "explore1";
				hero["exploreDungeonGroupCode"] = 101;
				hero["exploreStartTimestamp"] = now - 300000;
				hero["exploreEndTimestamp"] = now + 900000;
			});
			MainScene();
			// The last normal dungeon of season 1 is cleared, so the normal map stays chosen.
			Player.Instance.LoadDungeonProcess(new JSONObject("{\"normal\": [{\"dungeonCode\": 11, \"clearState\": \"clear\"}]}"));
			GamePhaseManager.Instance.ActiveWorldmapType = WorldmapType.Normal;
			// The normal map's art, loaded with it from the pool: dungeon 1's marker (the gauge
			// ring, the completion effect, two flags) and its group's button on the world map view;
			// the builder's flag material of the exploring hero's class.
			WorldmapDungeonFlag marker = null;
			EngineLoop.RegisterScene("worldmap_art", () =>
			{
				WorldmapBuilder.instance.exploreFlagMatList.Add(new WorldmapBuilder.ExploreFlagInfo { chrType = Player.Instance.CharList[0].CharType, mat = new Material(Shader.Find("Unlit/Transparent Colored")) });
				GameObject flag = new GameObject("dungeon_1");
				flag.transform.parent = WorldmapBuilder.instance.worldmapNormal.worldmapGo.transform;
				GameObject gauge = new GameObject("effect_worldMap_stage_new", typeof(Animator));
				gauge.transform.parent = flag.transform;
				new GameObject("fx_line_circle_01").transform.parent = gauge.transform;
				new GameObject("circle_ring_01").transform.parent = gauge.transform;
				new GameObject("effect_worldMap_stage_complete").transform.parent = flag.transform;
				GameObject flags = new GameObject("flag");
				flags.transform.parent = flag.transform;
				new GameObject("bg_flag_1").transform.parent = flags.transform;
				new GameObject("bg_flag_2").transform.parent = flags.transform;
				new GameObject("flag_bar").transform.parent = flag.transform;
				marker = flag.AddComponent<WorldmapDungeonFlag>();
				marker.dungeonIndex = 1;
				NewWorldmapSceneManager view = Object.FindObjectOfType<UnifiedSceneManager>().transform.Find("Worldmap").GetComponent<NewWorldmapSceneManager>();
				view.dungeonGroupButtons.Add(new GameObject("DungeonGroup1", typeof(DungeonGroupButton)).GetComponent<DungeonGroupButton>());
			});
			UnityEngine.SceneManagement.SceneManager.LoadScene("worldmap_art", UnityEngine.SceneManagement.LoadSceneMode.Additive);

			CombatTests.Worldmap();
			Assert.True(EngineLoop.RunUntil(() => WorldmapBuilder.IsInit && marker.dungeonGroupCode == 101, 300));
			EngineLoop.RunFrames(2);

			// A quarter of the way: the ring's frame is held at 0.25; the hero's flag and the bar show.
			Assert.True(WorldmapBuilder.instance.isLoadedWorldmapNormal());
			Assert.Equal(0.25f, marker.animExploreTimeGauge.GetCurrentAnimatorStateInfo(0).normalizedTime, 2);
			Assert.True(marker.exploreTimeFx.activeSelf);
			Assert.Equal(1, marker.exploreFlagList.Count(f => f.activeSelf));
			Assert.True(marker.flagBar.activeSelf);
			Assert.False(marker.exploreCompleteFx.activeSelf);

			// Past the end the ring stops short of full and the completion effect plays.
			Player.Instance.CharList[0].UpdateExploreState(new JSONObject("{\"exploreId\": \"explore1\", \"exploreDungeonGroupCode\": 101, \"exploreStartTimestamp\": " + (now - 120000) + ", \"exploreEndTimestamp\": " + (now - 1000) + "}"));
			EngineLoop.RunFrames(60);
			Assert.Equal(0.99f, marker.animExploreTimeGauge.GetCurrentAnimatorStateInfo(0).normalizedTime, 2);
			Assert.True(marker.exploreCompleteFx.activeSelf);
			Assert.Equal(1, marker.exploreFlagList.Count(f => f.activeSelf));
		}
	}
}
