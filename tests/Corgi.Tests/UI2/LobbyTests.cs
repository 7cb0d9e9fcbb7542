using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J2 the lobby's VIP panel: the status message and the VIP rank's entry reward.</summary>
	[Collection("engine")]
	public class LobbyTests : Ui2Fixture
	{
		[Fact]
		public void StatusMessage_IsSavedOnTheServer_AndVipEntryReward_ComesByMailOnce()
		{
			Sheet("vipBonusInfo", "[{\"code\":1,\"vipRank\":1,\"name\":\"family\",\"desc\":\"\",\"needVipPoint\":0},{\"code\":2,\"vipRank\":2,\"name\":\"bronze\",\"desc\":\"\",\"needVipPoint\":100},{\"code\":3,\"vipRank\":3,\"name\":\"silver\",\"desc\":\"\",\"needVipPoint\":1000}]");
			Sheet("vipRewardInfo", "[{\"vipRank\":2,\"entryRewardSet\":[[\"gold\",300,7]]}]");
			GameServer.User me = SignIn("vip", u => u.Doc["vip"] = 150);
			Scene(() =>
			{
				new GameObject("VIPPanel", typeof(VIPPanel));
				new GameObject("VIPDetail", typeof(VIPDetailInfoDialog));
				new GameObject("Dialog", typeof(Dialog));
			});
			EngineLoop.RunFrames(2);
			VIPPanel panel = Find<VIPPanel>("VIPPanel");

			panel.inputStatusMsg.value = " hello guild ";
			panel.OnSumitStatusMessage();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Equal("hello guild", (string)me.Doc["statusMsg"]);
			Assert.Equal("hello guild", Player.Instance.StatusMessage);
			Assert.Equal("hello guild", panel.inputStatusMsg.defaultText);

			panel.OnClickDetailInfoButton();
			VIPDetailInfoDialog detail = GamePhaseManager.Instance.GetVipDetailInfoDialog();
			Assert.True(detail.IsOpen);
			detail.OnClickEntryRewardReceive();
			Flush();
			Assert.Equal("gold", (string)me.Mails.Single()["attachType"]);
			Assert.True(Player.Instance.VipStateInfo.IsEntryRewarded(2));
			// Claimed once: the server refuses a second claim of the rank.
			detail.OnClickEntryRewardReceive();
			Flush();
			Assert.Single(me.Mails);
		}
	}
}
