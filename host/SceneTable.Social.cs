using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' social area: the guild home and its dialogs, the social popup (friends, mail), the guild chat, a friend's home, the comment board, the start-up queue's attendance and the system-message banner.</summary>
	public static partial class SceneTable
	{
		private static void MainSocial(GameObject unified)
		{
			GuildHome(unified);
			GuildDialogs();
			GuildChat();
			SocialPopup();
			FriendHome();
			CommentBoard();
			// The start-up queue's daily attendance (GlobalNavigationManager.CrtCheckOrderBasedPopup):
			// four rows of seven days, today's reward and its message.
			AttendanceDialog attendance = Holder<AttendanceDialog>(null, "AttendanceDialog");
			List<SlotList> rows = new List<SlotList>();
			for (int row = 0; row < 4; row++)
			{
				SlotList days = Holder<SlotList>(attendance.gameObject, "Week" + (row + 1));
				days.Slots = new BaseSlot[7];
				for (int day = 0; day < 7; day++)
					days.Slots[day] = Holder<AttendanceRewardSlot>(days.gameObject, "Day" + (row * 7 + day + 1));
				rows.Add(days);
			}
			Wire(attendance, "slotListGroup", rows);
			// The banner that scrolls the server's announcements (BroadcastManager).
			Root("SystemMessage", typeof(SystemMessage));
		}

		/// <summary>The combat scene's comment board (the drop info's comment button opens it on the dungeon).</summary>
		private static void CombatSocial(GameObject combat)
		{
			CommentBoard();
		}

		/// <summary>
		/// The guild page, which the main view's slide panel holds beside the home page: the guild
		/// home (GuildMainPanel.instance) with its three views as SetMyGuild and SetOtherGuild show
		/// them: the own guild's labels, the founding text and button of a player without a guild,
		/// another guild's labels and join button.
		/// </summary>
		private static void GuildHome(GameObject unified)
		{
			MainSceneManager main = unified.transform.Find("Main").GetComponent<MainSceneManager>();
			GameObject slide = Child(main.gameObject, "MainMenuSlidePanel", typeof(MainMenuSlidePanel));
			main.mainMenuSlidePanel = slide.GetComponent<MainMenuSlidePanel>();
			GuildMainPanel home = Holder<GuildMainPanel>(slide, "GuildHome");
			main.mainMenuSlidePanel.guildMainPanel = home;

			home.GuildUserPopup = Child(home.gameObject, "MyGuild");
			home.MyGuildNameLabel = Holder<UILabel>(home.GuildUserPopup, "Name");
			home.MyGuildLevelLabel = Holder<UILabel>(home.GuildUserPopup, "Level");
			home.MyGuildRankLabel = Holder<UILabel>(home.GuildUserPopup, "Rank");
			home.MyGuildRaidLabel = Holder<UILabel>(home.GuildUserPopup, "Raid");
			home.GuildNotify = Holder<UILabel>(home.GuildUserPopup, "Notice");
			home.GuildMissionNewIcon = Child(home.GuildUserPopup, "MissionNew");
			home.GuildGuerillaNewIcon = Child(home.GuildUserPopup, "GuerillaNew");

			home.NoGuildUserPopup = Child(home.gameObject, "NoGuild");
			home.GuildCreateInfo = Holder<UILabel>(home.NoGuildUserPopup, "CreateInfo");
			home.GuildCreateButton = Holder<UIButton>(home.NoGuildUserPopup, "CreateButton");

			home.OtherGuild = Child(home.gameObject, "OtherGuild");
			home.OtherGuildNameLabel = Holder<UILabel>(home.OtherGuild, "Name");
			home.OtherGuildLevelLabel = Holder<UILabel>(home.OtherGuild, "Level");
			home.OtherGuildRankLabel = Holder<UILabel>(home.OtherGuild, "Rank");
			home.OtherGuildMark = Holder<UISprite>(home.OtherGuild, "Mark");
			home.OtherTopRankSprite = Holder<UISprite>(home.OtherGuild, "TopRank");
			home.OtherGuildJoinButton = Child(home.OtherGuild, "JoinButton");
		}

		/// <summary>
		/// The guild home's dialogs (registered widgets): founding, the guild's info with its tabs
		/// (home with the member rows, achievements, study), its settings with the join requests,
		/// the missions, and the guild ranking with the search by name.
		/// </summary>
		private static void GuildDialogs()
		{
			GuildCreateDialog create = Holder<GuildCreateDialog>(null, "GuildCreateDialog");
			for (int i = 0; i < 3; i++)
			{
				create.baseMarkLabel[i] = Holder<UILabel>(create.gameObject, "MarkLabel" + i);
				create.baseMarkSprite[i] = Holder<UISprite>(create.gameObject, "Mark" + i);
			}

			GuildInfoDialog info = Holder<GuildInfoDialog>(null, "GuildInfoDialog");
			for (int i = 0; i < 3; i++)
			{
				info.GuildInfoTabList[i] = Child(info.gameObject, "Tab" + i);
				info.GuildInfoTabButton[i] = Holder<UIButton>(info.gameObject, "TabButton" + i, typeof(UIToggle));
			}
			info._wrapContent = Holder<UIWrapContent>(info.GuildInfoTabList[0], "Members");
			info.GuildMemberPrefab = Child(info.GuildInfoTabList[0], "MemberRow", typeof(GuildMemberContents));
			info.GuildMemberPrefab.SetActive(false);
			info.guildAchievePopup = Holder<GuildAchievePopup>(info.GuildInfoTabList[1], "Achievements");
			for (int i = 0; i < 3; i++)
			{
				info.guildAchievePopup.achieveList[i] = Holder<GuildAchieveList>(info.guildAchievePopup.gameObject, "List" + i);
				info.guildAchievePopup.achieveCategoryTab[i] = Holder<UIToggle>(info.guildAchievePopup.gameObject, "Category" + i);
			}
			info.guildStudyPopup = Holder<GuildStudyPopup>(info.GuildInfoTabList[2], "Study");
			// A page of six benefits, cloned a page per six benefits.
			info.guildStudyPopup.studyPageRoot = Holder<UIGrid>(info.guildStudyPopup.gameObject, "Pages");
			GuildStudySubjectPage studyPage = Holder<GuildStudySubjectPage>(info.guildStudyPopup.gameObject, "Page");
			for (int i = 0; i < 6; i++)
			{
				GuildStudySubject benefit = studyPage.subjectList[i] = Holder<GuildStudySubject>(studyPage.gameObject, "Benefit" + i);
				benefit.level = Holder<UILabel>(benefit.gameObject, "Level");
				benefit.name = Holder<UILabel>(benefit.gameObject, "Name");
				benefit.effect = Holder<UILabel>(benefit.gameObject, "Effect");
			}
			studyPage.gameObject.SetActive(false);
			info.guildStudyPopup.studyPagePrefab = studyPage.gameObject;

			GuildSettingDialog setting = Holder<GuildSettingDialog>(null, "GuildSettingDialog");
			for (int i = 0; i < 3; i++)
			{
				setting.ManageLabel[i] = Child(setting.gameObject, "ManageLabel" + i);
				setting.ManageToggleButton[i] = Holder<UIButton>(setting.gameObject, "ManageToggle" + i);
			}
			setting.NewMemberPrefab = Child(setting.gameObject, "RequestRow", typeof(SlotItemGuildMember));

			GuildMissionDialog missions = Holder<GuildMissionDialog>(null, "GuildMissionDialog");
			missions.UserMissionRoot = Holder<UIGrid>(missions.gameObject, "PersonalMissions");
			missions.GuildMissionRoot = Holder<UIGrid>(missions.gameObject, "GuildMissions");
			// The mission rows, each with its steps' dots.
			UserMissionPrefab personalRow = Holder<UserMissionPrefab>(missions.gameObject, "PersonalMissionRow");
			personalRow.Owner = missions;
			personalRow.missionNavi = MissionNavi(personalRow.gameObject);
			missions.UserMissionPrefab = personalRow.gameObject;
			GuildMissionPrefab guildRow = Holder<GuildMissionPrefab>(missions.gameObject, "GuildMissionRow");
			guildRow.Owner = missions;
			guildRow.missionNavi = MissionNavi(guildRow.gameObject);
			missions.GuildMissionPrefab = guildRow.gameObject;
			missions.missionDetailPopup = Holder<MissionDetailPopup>(missions.gameObject, "MissionDetail");
			missions.missionDetailPopup.owner = missions;

			GuildRankDialog ranking = Holder<GuildRankDialog>(null, "GuildRankDialog");
			ranking.GuildSearchPopup = Child(ranking.gameObject, "SearchResults");
			ranking.GuildSearchListRoot = Child(ranking.GuildSearchPopup, "Rows", typeof(UIGrid));
			ranking.GuildSearchPrefab = Child(ranking.gameObject, "SearchRow", typeof(GuildSearchPrefab));
			ranking.GuildSearchPrefab.SetActive(false);
			ranking.RecommendListRoot = Child(ranking.gameObject, "Recommended", typeof(UIGrid));
			ranking.GuildRankListRoot = Child(ranking.gameObject, "Ranks", typeof(UIGrid));
			ranking.GuildRankPrefab = Child(ranking.gameObject, "RankRow", typeof(GuildRankPrefab));
			ranking.GuildRankPrefab.SetActive(false);
		}

		/// <summary>
		/// The guild chat: its button on the navigation bar (GuildChatObject, shown with a guild),
		/// which opens the chat popup; the popup's input, its line template, and its guild home
		/// button.
		/// </summary>
		private static void GuildChat()
		{
			GlobalNavigationManager gnb = UnityEngine.Object.FindObjectOfType<GlobalNavigationManager>();
			gnb.guildChatObj = Holder<GuildChatObject>(gnb.gameObject, "GuildChat", typeof(ClickChatingNotice));
			gnb.guildChatObj.GuildName = Holder<UILabel>(gnb.guildChatObj.gameObject, "GuildName");

			ChatingPopup chat = Holder<ChatingPopup>(null, "ChatingPopup");
			ChatingScrollItem line = Holder<ChatingScrollItem>(chat.gameObject, "Line");
			line.nickNameLabel = Holder<UILabel>(line.gameObject, "Nickname");
			line.talkMessageLabel = Holder<UILabel>(line.gameObject, "Message");
			Wire(chat, "baseScrollUnit", line);
			Wire(chat, "m_uiGuildHomeBtn", Holder<UIButton>(chat.gameObject, "GuildHomeButton", typeof(ClickGuildHome)));
		}

		/// <summary>
		/// Another player's home (GamePhaseManager.RequestUserInfo opens it): his heroes' strip,
		/// cloned from a slot template, and his friend list with its row template and wrapped rows.
		/// </summary>
		private static void FriendHome()
		{
			// A friend row's portrait asks for the player's page only where the friend info box is.
			Root("FriendInfoDialog", typeof(FriendInfoDialog));
			FriendHomeDialog home = Holder<FriendHomeDialog>(null, "FriendHomeDialog");
			home.characterSelectPanel = Holder<CharacterSelectSlotListPanel>(home.gameObject, "Heroes");
			home.characterSelectPanel.baseSlot = Holder<CharacterSelectSlot>(home.characterSelectPanel.gameObject, "HeroSlot");
			home.friendOfFriendDialog = Holder<FriendOfFriendDialog>(home.gameObject, "FriendsOfFriend");
			home.friendOfFriendDialog.baseSlot = Holder<SlotItemFriend>(home.friendOfFriendDialog.gameObject, "FriendSlot");
			GameObject list = Child(home.friendOfFriendDialog.gameObject, "List", typeof(UIPanel), typeof(UIScrollView));
			Child(list, "Rows", typeof(UIWrapContent));
		}

		/// <summary>A comment board (dungeon, raid, skill...): its comments scroll in a clipped panel.</summary>
		private static void CommentBoard()
		{
			CommentBoardDialog board = Holder<CommentBoardDialog>(null, "CommentBoardDialog");
			board.scrollview = Holder<UIScrollView>(board.gameObject, "Scroll View", typeof(UIPanel));
		}

		/// <summary>
		/// The social popup that the navigation bar's mail button opens (a registered widget): its
		/// tabs in eSocialTabMenu order (friends, requests and guild invites, mail), each a page with
		/// its count labels; the friend tab shows the friend count, the request tab also the request
		/// and guild invite counts. Each list clones its row template into its wrapped rows; the
		/// add-friend box opens from the friend tab, the reward popup from the mail tab.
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
			// The popup of the rewards received (receive-all, a mail of several tickets): it clones
			// its group of five slots into its grid, a group per five rewards.
			social.multiRewardPopup = Holder<MultiRewardPopup>(root, "MultiRewardPopup");
			Slots<InventorySlot>(Part<SlotGroup>(social.multiRewardPopup, "m_baseSlot").gameObject, "Slot", 5);
		}

		/// <summary>A mission row's step dots.</summary>
		private static GuildMissionNavi MissionNavi(GameObject row)
		{
			GuildMissionNavi navi = Holder<GuildMissionNavi>(row, "Steps");
			for (int i = 0; i < navi.DotList.Length; i++)
				navi.DotList[i] = Holder<UISprite>(navi.gameObject, "Dot" + i);
			return navi;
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
