using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J3 the world map: a dungeon button, the party popup, entering the dungeon; season 1's exploration gauges.</summary>
	[Collection("engine")]
	public class WorldmapTests : Ui2Fixture
	{
		[Fact]
		public void TestDungeon_IsEnteredFromThePartyPopup_WithoutAServerRequest_AndCombatBegins()
		{
			AllRepoSheets();
			GameServer.User me = SignIn("hero", u => Server.AddCharacter(u, 1));
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("WorldmapBuilder", typeof(WorldmapBuilder));
				NewWorldmapSceneManager worldmap = new GameObject("Worldmap", typeof(NewWorldmapSceneManager)).GetComponent<NewWorldmapSceneManager>();
				NewPartySelectPopup party = new GameObject("Party", typeof(NewPartySelectPopup)).GetComponent<NewPartySelectPopup>();
				party.worldSceneManager = worldmap;
				// What the scene holds: the render target's texture with its material, the two maps.
				worldmap.UIworldmapRT = new GameObject("WorldmapRT", typeof(UITexture)).GetComponent<UITexture>();
				worldmap.UIworldmapRT.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				worldmap.worldmapNormal = new NewWorldmapSceneManager.WorldmapAssetGroup();
				worldmap.worldmapHeroic = new NewWorldmapSceneManager.WorldmapAssetGroup();
				for (int i = 0; i < 2; i++)
				{
					SlotItemPartyMember member = new GameObject("Member" + i, typeof(SlotItemPartyMember)).GetComponent<SlotItemPartyMember>();
					member.owner = party;
					party.slotPartyMemberList.Add(member);
				}
				party.slotPartyFriend = new GameObject("FriendSlot", typeof(SlotItemPartyFriend)).GetComponent<SlotItemPartyFriend>();
				party.slotPartyFriend.owner = party;
				party.friendScrollList = new GameObject("Partners", typeof(PartySelectFriendScrollList)).GetComponent<PartySelectFriendScrollList>();
				party.friendScrollList.owner = party;
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);
			NewWorldmapSceneManager map = Find<NewWorldmapSceneManager>("Worldmap");
			// What the main scene's UnifiedSceneManager listens with: a phase change ends the view.
			int ended = 0;
			GamePhaseManager.Instance.SetEndPhaseHandler(() => ended++);

			// The dungeon button asks for the partners, then opens the party popup with the heroes.
			map.OnClickDungeonButton(11);
			Flush();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetPartySelectDialog();
			Assert.True(popup.IsOpen);
			EngineLoop.RunFrames(5);
			SlotItemSubCharacter hero = Object.FindObjectsOfType<SlotItemSubCharacter>().Single(s => s.CachedCharacter != null);
			hero.OnClickAddPartyButton();
			Assert.Equal((string)me.Characters[0]["characterId"], popup.GetPartyMemeberList()[0]);

			// Dungeon 11 is entered with a reply made on the spot: no server is needed.
			Server.Stop();
			Server = null;
			popup.OnClickStartButton();
			Flush();

			Assert.Equal(11, DungeonManager.Instance.GetCurDungeon().Code);
			Assert.Equal(EGamePhase.Combat, GamePhaseManager.Instance.GamePhase);
			Assert.Equal(1, ended);
			Assert.Equal(CorgiSceneName.COMBAT, GamePhaseManager.Instance.NextSceneName);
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
			// The last normal dungeon of season 1 is cleared, so the normal map stays chosen.
			Player.Instance.LoadDungeonProcess(new JSONObject("{\"normal\": [{\"dungeonCode\": 11, \"clearState\": \"clear\"}]}"));
			GamePhaseManager.Instance.ActiveSeasonType = SeasonType.Season1;
			GamePhaseManager.Instance.ActiveWorldmapType = WorldmapType.Normal;
			WorldmapDungeonFlag marker = null;
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				WorldmapBuilder builder = new GameObject("WorldmapBuilder", typeof(WorldmapBuilder)).GetComponent<WorldmapBuilder>();
				builder.worldmapNormal = new WorldmapBuilder.WorldmapInfo { prefabWorldmap = "worldmap_normal", prefabCamera = "camera_normal", nameScrollview = "WorldmapDragPanel" };
				builder.exploreFlagMatList.Add(new WorldmapBuilder.ExploreFlagInfo { chrType = Player.Instance.CharList[0].CharType, mat = new Material(Shader.Find("Unlit/Transparent Colored")) });
				new GameObject("WorldmapDragPanel", typeof(UIPanel), typeof(UIScrollView));
				// The main scene: its UnifiedSceneManager shows the world map view in the world map phase.
				UnifiedSceneManager main = new GameObject("Main", typeof(UnifiedSceneManager)).GetComponent<UnifiedSceneManager>();
				SceneObject view = new GameObject("WorldmapView", typeof(SceneObject)).GetComponent<SceneObject>();
				NewWorldmapSceneManager worldmap = view.gameObject.AddComponent<NewWorldmapSceneManager>();
				Wire(view, "_sceneManager", worldmap);
				SceneObject[] views = new SceneObject[GamePhaseManager.GetSceneLevel(EGamePhase.WorldMap) + 1];
				views[views.Length - 1] = view;
				Wire(main, "_sceneObjects", views);
				worldmap.UIworldmapRT = new GameObject("WorldmapRT", typeof(UITexture)).GetComponent<UITexture>();
				worldmap.UIworldmapRT.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				worldmap.worldmapNormal = new NewWorldmapSceneManager.WorldmapAssetGroup();
				worldmap.worldmapHeroic = new NewWorldmapSceneManager.WorldmapAssetGroup();
				worldmap.dungeonGroupButtons.Add(new GameObject("DungeonGroup1", typeof(DungeonGroupButton)).GetComponent<DungeonGroupButton>());
				// Dungeon 1's marker as the map's art holds it: the gauge ring, the completion effect, two flags.
				GameObject flag = new GameObject("dungeon_1");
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
			});
			EngineLoop.RunFrames(2);

			GamePhaseManager.Instance.GamePhase = EGamePhase.WorldMap;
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
