using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' social area: the guild home, the social popup (friends, mail), the chat popup, the comment board.</summary>
	public static partial class SceneTable
	{
		private static void MainSocial(GameObject unified)
		{
			SocialPopup();
		}

		/// <summary>
		/// The social popup that the navigation bar's mail button opens (a registered widget): its
		/// tabs in eSocialTabMenu order (friends, requests and guild invites, mail), each a page with
		/// its count labels; the friend tab shows the friend count, the request tab also the request
		/// and guild invite counts. Each list clones its row template into its wrapped rows; the
		/// add-friend box opens from the friend tab.
		/// </summary>
		private static void SocialPopup()
		{
			GameObject root = Root("SocialPopup", typeof(SocialPopupManager));
			SocialPopupManager social = root.GetComponent<SocialPopupManager>();

			GameObject friendPage = Child(root, "FriendListPage");
			social.friendScrollList = FriendList(friendPage, "Friends", social);
			social.TabInfoList.Add(Tab(eSocialTabMenu.eSocialTab_FriendList, friendPage, social.friendScrollList.baseSlot.gameObject, "FriendCount"));

			GameObject acceptPage = Child(root, "FriendAcceptPage");
			social.AcceptList[0] = Child(acceptPage, "FriendRequests");
			social.AcceptList[1] = Child(acceptPage, "GuildInvites");
			social.AcceptToggle[0] = Child(acceptPage, "FriendRequestsTab", typeof(UIToggle)).GetComponent<UIToggle>();
			social.AcceptToggle[1] = Child(acceptPage, "GuildInvitesTab", typeof(UIToggle)).GetComponent<UIToggle>();
			social.friendAcceptScrollList = FriendList(social.AcceptList[0], "Requests", social);
			GameObject invites = Child(social.AcceptList[1], "Invites", typeof(SocialGuildInviteList));
			Child(invites, "Rows", typeof(UIWrapContent));
			social.guildAcceptScrollList = invites.GetComponent<SocialGuildInviteList>();
			social.guildAcceptScrollList.owner = social;
			social.guildAcceptScrollList.baseSlot = Child(invites, "GuildInviteSlot", typeof(SlotItemGuild)).GetComponent<SlotItemGuild>();
			social.guildAcceptScrollList.baseSlot.socialPopupManager = social;
			social.TabInfoList.Add(Tab(eSocialTabMenu.eSocialTab_FriendAccept, acceptPage, social.friendAcceptScrollList.baseSlot.gameObject, "FriendCount", "RequestCount", "GuildInviteCount"));

			GameObject mailPage = Child(root, "MailBoxPage");
			GameObject mails = Child(mailPage, "Mails", typeof(SocialMailScrollList));
			Child(mails, "Rows", typeof(UIWrapContent));
			social.mailScrollList = mails.GetComponent<SocialMailScrollList>();
			social.mailScrollList.owner = social;
			social.mailScrollList.baseSlot = Child(mails, "MailSlot", typeof(SlotItemMail)).GetComponent<SlotItemMail>();
			social.TabInfoList.Add(Tab(eSocialTabMenu.eSocialTab_MailBox, mailPage, social.mailScrollList.baseSlot.gameObject));

			social.addFriendPopup = Child(root, "AddFriendPopup", typeof(AddFriendPopup)).GetComponent<AddFriendPopup>();
		}

		/// <summary>A friend list (friends or requests) with its row template and wrapped rows.</summary>
		private static SocialFriendScrollList FriendList(GameObject parent, string name, SocialPopupManager social)
		{
			GameObject go = Child(parent, name, typeof(SocialFriendScrollList));
			Child(go, "Rows", typeof(UIWrapContent));
			SocialFriendScrollList list = go.GetComponent<SocialFriendScrollList>();
			list.owner = social;
			list.baseSlot = Child(go, "FriendSlot", typeof(SlotItemFriend)).GetComponent<SlotItemFriend>();
			return list;
		}

		/// <summary>A tab of the social popup: its page, its row template and its labels.</summary>
		private static SocialTabInfo Tab(eSocialTabMenu type, GameObject page, GameObject slot, params string[] labels)
		{
			SocialTabInfo tab = new SocialTabInfo { tabType = type, tabPage = page, slotItemBase = slot };
			foreach (string label in labels)
				tab.labelList.Add(Child(page, label, typeof(UILabel)).GetComponent<UILabel>());
			return tab;
		}
	}
}
