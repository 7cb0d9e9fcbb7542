using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The lobby's VIP panel: the status message and the VIP rank's entry reward.</summary>
	[Collection("engine")]
	public class LobbyTests : ServerScreenFixture
	{
		[Fact]
		public void StatusMessage_IsSavedOnTheServer_AndVipEntryReward_ComesByMailOnce()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("vip");
			MainScene();
			VIPPanel panel = (GamePhaseManager.Instance.GetSceneManager() as MainSceneManager).vipPanel;
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			panel.inputStatusMsg.value = " hello guild ";
			panel.OnSumitStatusMessage();
			Assert.Equal("Change your status message?", dialog.MessageLabel.text);
			dialog.OnClickButton(0);
			Flush();
			Assert.Equal("hello guild", (string)me.Doc["statusMsg"]);
			Assert.Equal("hello guild", Player.Instance.StatusMessage);
			Assert.Equal("hello guild", panel.inputStatusMsg.label.text);
			dialog.OnClickButton(0);

			// A new account is of the first VIP rank, whose entry reward it claims once.
			panel.OnClickDetailInfoButton();
			VIPDetailInfoDialog detail = GamePhaseManager.Instance.GetVipDetailInfoDialog();
			Assert.True(detail.IsOpen);
			detail.OnClickEntryRewardReceive();
			Flush();
			Assert.Equal("gold", (string)me.Mails.Single()["attachType"]);
			Assert.True(Player.Instance.VipStateInfo.IsEntryRewarded(1));
			Assert.Equal("The entry reward was sent to your mailbox.", dialog.MessageLabel.text);
			dialog.OnClickButton(0);
			// Claimed once: the server refuses a second claim of the rank.
			detail.OnClickEntryRewardReceive();
			Flush();
			Assert.Single(me.Mails);
		}
	}
}
