using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI2
{
	/// <summary>J10 friends and mail: the social popup opened from the GNB mail button.</summary>
	[Collection("engine")]
	public class SocialTests : Ui2Fixture
	{
		private SocialPopupManager OpenSocial()
		{
			Scene(() =>
			{
				new GameObject("GNB", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				SocialPopupManager social = new GameObject("Social", typeof(SocialPopupManager)).GetComponent<SocialPopupManager>();
				// The tabs in eSocialTabMenu order; the friend tab shows the friend count, the request
				// tab also the request and guild invite counts.
				int[] labelCounts = { 1, 3, 0 };
				foreach (eSocialTabMenu tab in new[] { eSocialTabMenu.eSocialTab_FriendList, eSocialTabMenu.eSocialTab_FriendAccept, eSocialTabMenu.eSocialTab_MailBox })
				{
					SocialTabInfo info = new SocialTabInfo { tabType = tab, slotItemBase = new GameObject(tab + "Slot"), tabPage = new GameObject(tab + "Page") };
					for (int i = 0; i < labelCounts[(int)tab]; i++)
						info.labelList.Add(new GameObject(tab + "Label" + i, typeof(UILabel)).GetComponent<UILabel>());
					social.TabInfoList.Add(info);
				}
				social.friendScrollList = new GameObject("Friends", typeof(SocialFriendScrollList)).GetComponent<SocialFriendScrollList>();
				social.friendAcceptScrollList = new GameObject("Requests", typeof(SocialFriendScrollList)).GetComponent<SocialFriendScrollList>();
				social.mailScrollList = new GameObject("Mails", typeof(SocialMailScrollList)).GetComponent<SocialMailScrollList>();
				social.friendScrollList.owner = social;
				social.friendAcceptScrollList.owner = social;
				social.mailScrollList.owner = social;
				social.mailScrollList.baseSlot = new GameObject("MailSlot", typeof(SlotItemMail)).GetComponent<SlotItemMail>();
				social.guildAcceptScrollList = new GameObject("GuildInvites", typeof(SocialGuildInviteList)).GetComponent<SocialGuildInviteList>();
				social.guildAcceptScrollList.owner = social;
				social.guildAcceptScrollList.baseSlot = new GameObject("GuildInviteSlot", typeof(SlotItemGuild)).GetComponent<SlotItemGuild>();
				social.guildAcceptScrollList.baseSlot.socialPopupManager = social;
			});
			EngineLoop.RunFrames(2);
			Find<GlobalNavigationManager>("GNB").OnClickMailButton();
			Flush();

			SocialPopupManager popup = GamePhaseManager.Instance.GetSocialDialog();
			Assert.True(popup.IsOpen);
			return popup;
		}

		[Fact]
		public void FriendRequest_IsAcceptedFromTheRequestTab_OnBothAccounts()
		{
			GameServer.User bob = null;
			GameServer.User me = SignIn("alice", u => { bob = Server.NewUser("bob"); u.FriendRequestedIds.Add(bob.UserId); });
			SocialPopupManager social = OpenSocial();
			Assert.Empty(FriendManager.Instance.FriendList);

			social.OnFriendAcceptTabButton();
			Flush();
			SlotItemFriend request = social.friendAcceptScrollList.GetComponentsInChildren<SlotItemFriend>().Single(s => s.gameObject.activeSelf);
			Assert.Equal("bob", request.FriendNameLabel.text);
			request.OnAcceptFriendRequestButton();
			Flush();

			Assert.Contains(bob.UserId, me.FriendIds);
			Assert.Contains(me.UserId, bob.FriendIds);
			Assert.Empty(me.FriendRequestedIds);
			Assert.Equal("bob", FriendManager.Instance.FriendList.Single().Name);
		}

		[Fact]
		public void RewardMail_IsListedInTheMailTab_AndItsGoldReceivedOnce()
		{
			GameServer.User me = SignIn("carol");
			Server.SendMail(me, new JsonObject { ["senderType"] = "system", ["message"] = "welcome", ["attachType"] = "gold", ["attachValue"] = 500, ["attachStack"] = 1 });
			SocialPopupManager social = OpenSocial();

			social.OnMailBoxTabButton();
			Flush();
			SlotItemMail row = social.mailScrollList.GetComponentsInChildren<SlotItemMail>().Single(s => s.gameObject.activeSelf);
			Assert.Equal("welcome", Player.Instance.Mailbox.MailList.Single().Message);
			row.OnRewardGetButton();
			Flush();

			Assert.Equal(500, (int)me.Doc["gold"]);
			Assert.Equal(500, Player.Instance.Gold);
			Assert.True(Player.Instance.Mailbox.MailList.Single().AttachGet);
			// A second claim is refused by the server and changes nothing.
			row.OnRewardGetButton();
			Flush();
			Assert.Equal(500, (int)me.Doc["gold"]);
		}
	}
}
