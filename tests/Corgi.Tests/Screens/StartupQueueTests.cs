using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The navigation bar's start-up popup queue of the host's main scene, which opens the daily attendance.</summary>
	public class StartupQueueTests : ScreenFixture
	{
		[Fact]
		public void MainMenuQueue_OpensTheAttendanceTheServerPaid_AndStopsWhenAsked()
		{
			RepoSpecForBoth();
			GameServer.User user = SignIn("attender");
			int gold = (int)user.Doc["gold"];
			Partner suggest = new Partner();
			FriendManager.Instance.SetSuggestFriend(suggest);

			// The main menu begins: the queue asks for today's attendance, which the server pays
			// (loginReward's first row: 100 gold), and waits on its box.
			MainScene();
			Flush();
			AttendanceDialog attendance = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.AttendanceRewardDialog) as AttendanceDialog;
			Assert.True(attendance.IsOpen);
			Assert.Equal(1, Player.Instance.VipStateInfo.dailyRewardSequence);
			Assert.Equal(1, (int)user.Doc["dailyRewardSequence"]);
			Assert.Equal(gold + 100, (int)user.Doc["gold"]);
			Assert.Equal("Day 1: 100 gold received.", ((UILabel)typeof(AttendanceDialog).GetField("totdayRewardMessageLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(attendance)).text);

			// Stopped while it waits on the attendance box, the queue goes no further once the box
			// closes (its last step would drop the suggested friend).
			GlobalNavigationManager gnb = GamePhaseManager.Instance.GetGNB();
			gnb.StopCheckingOrderBasedPopup(EGamePhase.MainMenu);
			attendance.Close();
			EngineLoop.RunFrames(30);
			Assert.Same(suggest, FriendManager.Instance.WithPlayedSuggestFriend);

			// Run to its end, it does drop it; today's attendance is not asked for again.
			gnb.StartCheckingOrderBasedPopup(EGamePhase.MainMenu);
			Flush();
			Assert.Null(FriendManager.Instance.WithPlayedSuggestFriend);
			Assert.False(attendance.IsOpen);
			Assert.Equal(1, (int)user.Doc["dailyRewardSequence"]);
		}
	}
}
