using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The main scene's views, shown by the navigation bar (entering a combat: CombatTests).</summary>
	public class SceneFlowTests : ScreenFixture
	{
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
