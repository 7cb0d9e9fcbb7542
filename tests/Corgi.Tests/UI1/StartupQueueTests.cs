using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J2 + J12: the navigation bar's start-up popup queue, which opens the daily attendance.</summary>
	public class StartupQueueTests : Ui1Fixture
	{
		[Fact]
		public void MainMenuQueue_OpensTheAttendanceTheServerPaid_AndStopsWhenAsked()
		{
			Sheet("loginReward", "[{\"code\":1,\"type\":\"Gold\",\"amount\":100},{\"code\":2,\"type\":\"Gem\",\"amount\":5}]");
			GameServer.User user = SignIn("attender");
			Scene(() =>
			{
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Attendance", typeof(AttendanceDialog));
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("Days", typeof(SlotList));
				new GameObject("Day1", typeof(AttendanceRewardSlot));
				new GameObject("Day2", typeof(AttendanceRewardSlot));
			});
			AttendanceDialog attendance = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.AttendanceRewardDialog) as AttendanceDialog;
			SlotList days = GameObject.Find("Days").GetComponent<SlotList>();
			days.Slots = new BaseSlot[] { GameObject.Find("Day1").GetComponent<AttendanceRewardSlot>(), GameObject.Find("Day2").GetComponent<AttendanceRewardSlot>() };
			Wire(attendance, "slotListGroup", new System.Collections.Generic.List<SlotList> { days });
			GlobalNavigationManager gnb = GamePhaseManager.Instance.GetGNB();
			Assert.NotNull(gnb);

			gnb.Open();
			Flush();
			Assert.True(CorgiTime.pastResetServerTimestamp > 0);

			Partner suggest = new Partner();
			FriendManager.Instance.SetSuggestFriend(suggest);
			gnb.StartCheckingOrderBasedPopup(EGamePhase.MainMenu);
			Flush();

			Assert.True(attendance.IsOpen);
			Assert.Equal(1, Player.Instance.VipStateInfo.dailyRewardSequence);
			Assert.Equal(1, (int)user.Doc["dailyRewardSequence"]);
			Assert.Equal(100, (int)user.Doc["gold"]);

			// Stopped while it waits on the attendance box, the queue goes no further once the box
			// closes (its last step would drop the suggested friend).
			gnb.StopCheckingOrderBasedPopup(EGamePhase.MainMenu);
			attendance.Close();
			EngineLoop.RunFrames(30);
			Assert.Same(suggest, FriendManager.Instance.WithPlayedSuggestFriend);

			// Run to its end, it does drop it.
			attendance.Active = true;
			gnb.StartCheckingOrderBasedPopup(EGamePhase.MainMenu);
			EngineLoop.RunFrames(30);
			Assert.Null(FriendManager.Instance.WithPlayedSuggestFriend);
		}
	}
}
