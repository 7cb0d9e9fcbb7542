using System.Linq;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Guide
{
	/// <summary>
	/// The host's main scene (the navigation bar, the two tutorial popups, the tagged world-map
	/// button) on the repository's data set, for a player signed in on the stand-in
	/// server.
	/// </summary>
	public abstract class GuideFixture : Corgi.Tests.Screens.ScreenFixture
	{
		protected GameObject MainMenu, WorldmapButton;

		protected GuideFixture()
		{
			RepoSpecForBoth();
		}

		/// <summary>The host's main scene; its navigation bar's tagged world-map button.</summary>
		protected void MainScreen()
		{
			MainScene();
			WorldmapButton = Object.FindObjectsOfType<TutorialObjectTag>().Single(t => t.TagName == "MAIN_WORLDMAP_BUTTON").gameObject;
			MainMenu = WorldmapButton.transform.parent.gameObject;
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
