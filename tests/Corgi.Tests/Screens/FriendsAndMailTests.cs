using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Friends and mail: the social popup of the host's main scene, opened from the GNB mail button.</summary>
	[Collection("engine")]
	public class FriendsAndMailTests : ServerScreenFixture
	{
		/// <summary>The host's main scene, and the social popup opened as the mail button opens it.</summary>
		private SocialPopupManager OpenSocial()
		{
			MainScene();
			GamePhaseManager.Instance.GetGNB().OnClickMailButton();
			Flush();
			SocialPopupManager popup = GamePhaseManager.Instance.GetSocialDialog();
			Assert.True(popup.IsOpen);
			return popup;
		}

		/// <summary>The one mail row shown in the mail tab.</summary>
		private static SlotItemMail ShownMail(SocialPopupManager social)
		{
			return social.mailScrollList.GetComponentsInChildren<SlotItemMail>().Single(s => s.gameObject.activeSelf);
		}

		[Fact]
		public void FriendRequest_IsAcceptedFromTheRequestTab_OnBothAccounts()
		{
			RepoSpecForBoth();
			GameServer.User bob = null;
			GameServer.User me = SignIn("alice", u => { bob = Server.NewUser("bob"); Server.AddCharacter(bob, 1); u.FriendRequestedIds.Add(bob.UserId); });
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

			// The new friend's hero is offered as a partner, as the party popup asks for them.
			Corgi.Protocol.FriendGetPartnerList partners = new Corgi.Protocol.FriendGetPartnerList(null);
			CorgiClient.Instance.Request(partners);
			Flush();
			Partner partner = partners.SuggestList.Single(p => !p.isSuggest);
			Assert.Equal("bob", partner.Name);
			Assert.NotNull(partner.Character);
		}

		[Fact]
		public void RewardMail_PostedByTheOperator_IsListedInTheMailTab_AndItsGoldReceivedOnce()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("carol");
			// The operators' console entry (no account's token).
			using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
			{
				System.Net.Http.HttpResponseMessage posted = http.PostAsync(Server.BaseUrl + "admin/sendMail",
					new System.Net.Http.StringContent("{\"nickname\":\"carol\",\"message\":\"welcome\",\"attachType\":\"gold\",\"attachValue\":500}")).Result;
				Assert.Contains("\"code\":\"ok\"", posted.Content.ReadAsStringAsync().Result);
			}
			SocialPopupManager social = OpenSocial();
			int gold = (int)me.Doc["gold"];

			social.OnMailBoxTabButton();
			Flush();
			SlotItemMail row = ShownMail(social);
			Assert.Equal("welcome", row.MailTextLabel.text);
			row.OnRewardGetButton();
			Flush();

			Assert.Equal(gold + 500, (int)me.Doc["gold"]);
			Assert.Equal(gold + 500, Player.Instance.Gold);
			Assert.True(Player.Instance.Mailbox.MailList.Single().AttachGet);
			// A second claim is not sent: the row knows the gold was taken.
			row.OnRewardGetButton();
			Flush();
			Assert.Equal(gold + 500, (int)me.Doc["gold"]);
		}

		[Fact]
		public void MailTab_ShownAgainFromTheFriendTab_ListsTheMailsTheServerHoldsNow()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("erin", u => Server.SystemMail(u, "first", null, 0));
			SocialPopupManager social = OpenSocial();
			// The friend tab is back before the mail list comes, so it comes to a hidden page.
			social.OnMailBoxTabButton();
			social.OnFriendListTabButton();
			Flush();
			social.OnMailBoxTabButton();
			Flush();
			Assert.Equal("first", ShownMail(social).MailTextLabel.text);

			social.OnFriendListTabButton();
			Flush();
			// As many mails as before: the first one is gone and another has come.
			me.Mails[0]["deleteTime"] = System.DateTime.UtcNow.ToString("o");
			Server.SystemMail(me, "second", null, 0);
			social.OnMailBoxTabButton();
			Flush();
			Assert.Equal("second", ShownMail(social).MailTextLabel.text);
		}

		[Fact]
		public void RewardAll_PaysEachMail_ShowsTheSummedGoldAndGems_AndWithNothingLeftSaysSo()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("dave", u =>
			{
				Server.SystemMail(u, "gift", "gold", 500);
				Server.SystemMail(u, "gift", "gold", 300);
				Server.SystemMail(u, "gift", "gem", 50);
			});
			SocialPopupManager social = OpenSocial();
			int gold = (int)me.Doc["gold"], gem = (int)me.Doc["gem"];
			social.OnMailBoxTabButton();
			Flush();
			social.OnClickRewardAllMail();
			Flush();
			ConfirmRewardAllMailPopup confirm = Object.FindObjectOfType<ConfirmRewardAllMailPopup>();

			confirm.OnClickReward();
			Flush();
			EngineLoop.RunFrames(30);
			Assert.Equal(gold + 800, (int)me.Doc["gold"]);
			Assert.Equal(gold + 800, Player.Instance.Gold);
			Assert.Equal(gem + 50, Player.Instance.Gem);
			// The reward popup's slots: the gems, then the gold, each with its summed gain.
			Assert.True(social.multiRewardPopup.IsOpen);
			InventorySlot[] slots = social.multiRewardPopup.GetComponentsInChildren<SlotGroup>().Single().InventorySlots;
			Assert.Equal(new[] { "icon_gem 50", "icon_gold 800" }, slots.Take(2).Select(s => s.IconName + " " + s.StackCount.text).ToArray());
			confirm.OnClickReward();
			Flush();
			Assert.Equal("There is nothing to receive.", GamePhaseManager.Instance.GetDialogUI().Message);
		}
	}
}
