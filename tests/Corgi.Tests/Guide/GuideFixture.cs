using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Guide
{
	/// <summary>
	/// The main screen as its scene holds it (the main scene manager, the navigation bar, the two
	/// tutorial popups, a tagged world-map button) on the shipped tutorial and guide sheets, for a
	/// player signed in on the stand-in server.
	/// </summary>
	public abstract class GuideFixture : Corgi.Tests.UI1.Ui1Fixture
	{
		protected GameObject MainMenu, WorldmapButton;

		protected GuideFixture()
		{
			foreach (string sheet in new[] { "configInfo", "tutorialInfo", "instantTutorialInfo", "guideInfo", "lang_tutorialInfo_ko", "lang_tutorialInfo_en" })
				RepoSheet(sheet);
		}

		protected void MainScreen()
		{
			Scene(() =>
			{
				new GameObject("MainSceneManager", typeof(MainSceneManager));
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				Popup("TutorialPopup", UIWidgetType.TutorialPopup, TutorialPopupType.Sequencial);
				Popup("InstantTutorialPopup", UIWidgetType.InstantTutorialPopup, TutorialPopupType.Instant);
				MainMenu = new GameObject("MainMenu");
				WorldmapButton = new GameObject("WorldmapButton", typeof(TutorialObjectTag));
				WorldmapButton.transform.parent = MainMenu.transform;
				Wire(WorldmapButton.GetComponent<TutorialObjectTag>(), "_tagName", "MAIN_WORLDMAP_BUTTON");
			});
			EngineLoop.RunFrames(2);
		}

		/// <summary>A tutorial popup with the widget and popup type its prefab sets.</summary>
		private static void Popup(string name, UIWidgetType widgetType, TutorialPopupType popupType)
		{
			TutorialPopupManager popup = new GameObject(name, typeof(TutorialPopupManager)).GetComponent<TutorialPopupManager>();
			Wire(popup, "_uiWidgetType", widgetType);
			Wire(popup, "_tutorialPopupType", popupType);
		}

		/// <summary>What LoginPopup does with the sign-in reply's saved game data.</summary>
		protected void LoadUserData(GameServer.User user)
		{
			JSONObject reply = new JSONObject(GameServer.Server.Json(Server.SigninReply(user)));
			Assert.True(Singleton<UserDataManager>.Instance.Init(reply["gameData"]));
		}

		/// <summary>The text of the tutorial string table in the client's language.</summary>
		protected static string Text(long code)
		{
			return CorgiStaticStringData.Instance.GetString(LangStringType.tutorialInfo, "param0", code);
		}
	}
}
