using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J1: the scene flow that GamePhaseManager runs behind the loading door.</summary>
	[Collection("engine")]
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
				new GameObject("SoundManager", typeof(SoundManager));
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
	}
}
