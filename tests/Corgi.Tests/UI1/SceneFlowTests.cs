using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J1: the scene flow that GamePhaseManager runs behind the loading door.</summary>
	public class SceneFlowTests : Ui1Fixture
	{
		/// <summary>What CorgiInitObject does for GamePhaseManager each frame.</summary>
		public class PhaseDriver : MonoBehaviour
		{
			void Awake() { DontDestroyOnLoad(gameObject); GamePhaseManager.Instance.Awake(); }
			void Update() { GamePhaseManager.Instance.Update(); }
		}

		[Fact]
		public void EnteringCombat_ClosesTheDoor_LoadsTheCombatScene_ThenBeginsThePhase()
		{
			Scene(() =>
			{
				new GameObject("GlobalUI", typeof(GlobalUI));
				new GameObject("PhaseDriver", typeof(PhaseDriver));
			});
			EngineLoop.RegisterScene("scene_loading_plain", () => new GameObject("GameSceneLoader", typeof(GameSceneLoader)));
			EngineLoop.RegisterScene("scene_blank", () => { });
			EngineLoop.RegisterScene("scene3_combat", () => new GameObject("CombatRoot"));

			GamePhaseManager phases = GamePhaseManager.Instance;
			int begun = 0, ended = 0;
			phases.SetBeginPhaseHandler(() => begun++);
			phases.SetEndPhaseHandler(() => ended++);

			phases.GamePhase = EGamePhase.Combat;
			Assert.Equal(1, ended);
			Assert.Equal("scene3_combat", phases.NextSceneName);

			EngineLoop.RunFrames(3);
			LoadingDoor door = GlobalUI.instance.uiLoadingDoor;
			Assert.True(door.IsMoving);
			Assert.Equal(0, begun);

			// the door's animation reports it shut; only then does the load go on
			door.OnNtyCloseDoor();
			Assert.True(EngineLoop.RunUntil(() => begun == 1, 300));
			Assert.NotNull(GameObject.Find("CombatRoot"));
		}

		[Fact]
		public void NavigationBar_ShowsTheViewsOfTheMainScene_TheWorldmapBehindTheDoor()
		{
			RepoSpecForBoth();
			SignIn("navigator");
			MainScene();
			GamePhaseManager phases = GamePhaseManager.Instance;
			GlobalNavigationManager gnb = phases.GetGNB();
			UnifiedSceneManager unified = Object.FindObjectOfType<UnifiedSceneManager>();

			// From the main menu the shop and the heroes show at once, without a load.
			gnb.OnClickShopButton();
			EngineLoop.RunFrames(2);
			Assert.Equal(EGamePhase.Shop, phases.GamePhase);
			Assert.IsType<ShopSceneManager>(unified.GetCurrentSceneManager());
			gnb.OnClickCharacterButton();
			EngineLoop.RunFrames(2);
			Assert.IsType<CharacterSceneManager>(unified.GetCurrentSceneManager());

			// The world map comes behind the door: closed first, the view changed, opened again.
			gnb.OnClickWorldmapButton();
			EngineLoop.RunFrames(2);
			Assert.Equal(EGamePhase.Character, phases.GamePhase);
			GNBDoor door = (GNBDoor)phases.GetRegisteredWidget(UIWidgetType.GNBDoor);
			Assert.True(door.IsClosing);
			bool ok = EngineLoop.RunUntil(() => phases.GamePhase == EGamePhase.WorldMap && !door.gameObject.activeSelf, 600);
			Assert.True(ok, phases.GamePhase + " closing " + door.IsClosing + " opening " + door.IsOpenning);
			Assert.IsType<NewWorldmapSceneManager>(unified.GetCurrentSceneManager());

			// Home from the world map goes behind the door too.
			gnb.OnClickHomeButton();
			Assert.True(EngineLoop.RunUntil(() => phases.GamePhase == EGamePhase.MainMenu && !door.gameObject.activeSelf, 600));
			Assert.Equal("scene0_main", phases.NextSceneName);
		}
	}
}
