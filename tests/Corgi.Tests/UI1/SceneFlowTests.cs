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
		public void ShopButton_ShowsTheShopViewOfTheMainScene_WithoutALoad()
		{
			UnifiedSceneManager unified = null;
			SceneObject shopView = null;
			Scene(() =>
			{
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("GnbDoor", typeof(GNBDoor));
				// The main scene's views, one per scene level (GamePhase / 10); 5 is the shop.
				unified = new GameObject("UnifiedSceneManager", typeof(UnifiedSceneManager)).GetComponent<UnifiedSceneManager>();
				GameObject shop = new GameObject("Shop", typeof(SceneObject), typeof(ShopSceneManager));
				shop.transform.parent = unified.transform;
				shopView = shop.GetComponent<SceneObject>();
				Wire(shopView, "_sceneManager", shop.GetComponent<ShopSceneManager>());
				Wire(unified, "_sceneObjects", new SceneObject[] { null, null, null, null, null, shopView });
			});
			// The scene's managers start (the unified one hooks the phase changes).
			EngineLoop.RunFrames(1);
			GamePhaseManager phases = GamePhaseManager.Instance;
			phases.GamePhase = EGamePhase.MainMenu;
			EngineLoop.RunFrames(2);

			phases.GetGNB().OnClickShopButton();
			EngineLoop.RunFrames(2);

			Assert.Equal(EGamePhase.Shop, phases.GamePhase);
			Assert.Equal("scene0_main", phases.NextSceneName);
			Assert.True(shopView.gameObject.activeSelf);
			Assert.IsType<ShopSceneManager>(unified.GetCurrentSceneManager());
		}
	}
}
