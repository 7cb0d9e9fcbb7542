using System;
using UnityEngine;
using UnityEngine.StandIn;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>
	/// The scenes the game loads by name, each as the root objects (with their scripts) that the
	/// scene file would hold. Scene files are not in the repository: what a scene holds is read off
	/// the code (who loads it, who looks for what once it is loaded).
	/// </summary>
	public static class SceneTable
	{
		public static void Register()
		{
			// The first scene: the launcher and the persistent services (CorgiInitObject).
			EngineLoop.RegisterScene(CorgiSceneName.LAUNCHER, () =>
			{
				Root("CorgiInitObject", typeof(CorgiInitObject));
				Root("GameLauncher", typeof(GameLauncher));
				// Kept across scenes (MonoSingleton): the sound player.
				Root("SoundManager", typeof(SoundManager));
			});
			// The title: TitleLoader (found again by name "_TitleLoader" on restart).
			EngineLoop.RegisterScene(CorgiSceneName.INTRO, () =>
			{
				TitleLoader title = Root("_TitleLoader", typeof(TitleLoader)).GetComponent<TitleLoader>();
				// The title door: its closing clip ends with OnFinishedCloseDoor, its opening clip
				// (Animator bool "open") with OnFinishedOpenDoor.
				GameObject door = new GameObject("titleDoor", typeof(Animator), typeof(TitleDoor), typeof(ClipEvents));
				door.transform.parent = title.transform;
				door.GetComponent<ClipEvents>().OnDefault(1.0f, "OnFinishedCloseDoor").OnBool("open", 1.0f, "OnFinishedOpenDoor");
				title.titleDoor = door.GetComponent<Animator>();
			});
			EngineLoop.RegisterScene(CorgiSceneName.LOGIN, () =>
			{
				Root("LoginPopup", typeof(LoginPopup));
				// The loading bar under the login, from data download to the main screen.
				Root("UIGameStartLoading", typeof(UIGameStartLoading));
			});
			EngineLoop.RegisterScene(CorgiSceneName.MAIN, () =>
			{
				Root("MainSceneManager", typeof(MainSceneManager));
				// Kept across scenes from here on (MonoSingleton): the loading door, covers and
				// epilogue popups; the worldmap.
				Root("GlobalUI", typeof(GlobalUI));
				Root("WorldmapBuilder", typeof(WorldmapBuilder));
			});
			EngineLoop.RegisterScene(CorgiSceneName.COMBAT, () =>
			{
				Root("CombatSceneManager", typeof(CombatSceneManager));
			});
			EngineLoop.RegisterScene(CorgiSceneName.LOADING, () =>
			{
				Root("GameSceneLoader", typeof(GameSceneLoader));
			});
			EngineLoop.RegisterScene(CorgiSceneName.BLANK, () => { });
		}

		private static GameObject Root(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}
	}
}
