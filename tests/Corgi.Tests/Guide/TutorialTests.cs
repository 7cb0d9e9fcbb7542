using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Guide
{
	/// <summary>The tutorial: the opening chapter a new player gets on reaching the main screen.</summary>
	public class TutorialTests : GuideFixture
	{
		[Fact]
		public void OpeningChapter_RunsItsStepsOnTheMainScreen_ToItsEnd_AndIsSavedDone()
		{
			GameServer.User me = SignIn("newcomer");
			LoadUserData(me);
			MainScreen();
			// The main screen's phase begins with the navigation bar's start-up queue, which starts the chapter.
			Flush();
			Assert.True(TutorialManager.Instance.IsForceProgressing);
			TutorialPopupManager popup = GamePhaseManager.Instance.GetTutorialPopup();
			Assert.True(popup.IsOpen);
			Assert.Equal(Text(50001), popup.messageText.text);
			Assert.False(string.IsNullOrEmpty(popup.messageText.text));

			// Step 1: a message and the world-map button lifted above the cover; only the button goes on.
			Assert.True(UICamera.SimulateClick(popup.coverBox));
			EngineLoop.RunFrames(3);
			Assert.Equal(Text(50002), popup.messageText.text);
			Assert.Same(popup.tutorialTopUIPanel.transform, WorldmapButton.transform.parent);
			Assert.True(UICamera.SimulateClick(popup.coverBox));
			EngineLoop.RunFrames(3);
			Assert.Equal(Text(50002), popup.messageText.text);
			Assert.True(UICamera.SimulateClick(WorldmapButton));
			EngineLoop.RunFrames(3);
			Assert.Same(MainMenu.transform, WorldmapButton.transform.parent);
			Assert.Equal(Text(50004), popup.messageText.text);

			// The last step ends the chapter: the popup closes and the next chapter is saved.
			Assert.True(UICamera.SimulateClick(popup.coverBox));
			Flush();
			Assert.False(popup.IsOpen);
			Assert.Equal(TutorialState.Stop, popup.State);
			Assert.False(TutorialManager.Instance.IsForceProgressing);
			Assert.Equal(10001, (int)me.GameData["tutorial"]["chapter"]);
		}
	}
}
