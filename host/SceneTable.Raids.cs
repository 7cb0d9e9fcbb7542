using System;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' raids area: the raid, guild raid and abyss screens and the expedition popup; their parts of the combat scene.</summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// The world map view's popups that the raids, the abyss and the expeditions open (each a
		/// registered widget, awake once the view is first shown): the raid list, the boss summon
		/// dialog and the one that buys more summons, the party popups of the raids, the abyss and
		/// the expeditions, the abyss start dialog and the expedition's info popup. The guild raid
		/// window and its party popup stand over the guild home (roots).
		/// </summary>
		private static void MainRaids(GameObject unified)
		{
			GameObject worldmap = unified.transform.Find("Worldmap").gameObject;
			RaidListScreen(worldmap);
			Child(worldmap, "BossRaidSummonDialog", typeof(BossRaidSummonDialog));
			Child(worldmap, "BossRaidGemChargeDialog", typeof(BossRaidGemChargeDialog));
			RaidsPartyPopup(worldmap, "RaidPartySelectPopup", typeof(NewPartySelectPopup)).CorgiWidgetType = UIWidgetType.RaidPartySelectDialog;
			Child(worldmap, "AbyssStartDialog", typeof(UIAbyssStartDialog));
			RaidsPartyPopup(worldmap, "AbyssPartySelectPopup", typeof(AbyssPartySelectPopup));
			RaidsPartyPopup(worldmap, "ExplorePartySelectPopup", typeof(ExplorePartySelectPopup));
			ExploreInfoParts(Child(worldmap, "ExploreInfoPopup", typeof(ExploreInfoPopup)).GetComponent<ExploreInfoPopup>());
			GuildRaidScreens();
		}

		/// <summary>
		/// The parts of an expedition's info popup (the season 2 popup, a subclass, has the same):
		/// its heroes' slots and its layouts, each a group that the popup switches: the running one
		/// (visibleExploreList: the time left, the finish-now button with its price), the reward
		/// preview (in the running and the done layouts: visibleExploreList and
		/// visibleExploreDoneList) and the reward taken (visibleExploreRewardList: the gold and the
		/// reward slots over their background).
		/// </summary>
		private static void ExploreInfoParts(ExploreInfoPopup info)
		{
			for (int i = 0; i < 3; i++)
				info.charSlotList.Add(ExplorerSlot(info.gameObject, "Explorer" + i));
			GameObject running = Child(info.gameObject, "Running");
			info.labelExploreDoneTime = Holder<UILabel>(running, "TimeLeft");
			info.buttonFastDone = Holder<UIButtonIDEx>(running, "FastDoneButton");
			info.buttonFastDone.buttonLabel = Holder<UILabel>(info.buttonFastDone.gameObject, "Price");
			GameObject preview = Child(info.gameObject, "RewardPreview");
			info.labelPreviewRewardGold = Holder<UILabel>(preview, "Gold");
			info.labelPreviewRewardExp = Holder<UILabel>(preview, "Exp");
			GameObject reward = Child(info.gameObject, "Reward");
			info.labelRewardGold = Holder<UILabel>(reward, "Gold");
			info.exploreSlotBG = Child(reward, "SlotBackground");
			info.exploreRewardRoot = Child(reward, "RewardSlots", typeof(UIGrid));
			info.visibleExploreList.AddRange(new[] { running, preview });
			info.visibleExploreDoneList.Add(preview);
			info.visibleExploreRewardList.Add(reward);
		}

		/// <summary>
		/// The raid list: its tabs in eTabMenu order (running raids, boss raids, finished raids),
		/// each a page whose scroll list clones its row template (the tab's slotItemBase); the
		/// detail cover.
		/// </summary>
		private static void RaidListScreen(GameObject parent)
		{
			GameObject root = Child(parent, "RaidListPopup", typeof(RaidListPopup));
			RaidListPopup list = root.GetComponent<RaidListPopup>();
			RaidScrollList[] rows = new RaidScrollList[3];
			foreach (RaidListPopup.eTabMenu tab in new[] { RaidListPopup.eTabMenu.eTab_RaidPlaying, RaidListPopup.eTabMenu.eTab_BossRaidPlaying, RaidListPopup.eTabMenu.eTab_RaidCompleted })
			{
				GameObject page = Child(root, tab + "Page");
				GameObject scroll = Child(page, "ScrollView", typeof(UIPanel), typeof(UIScrollView));
				RaidScrollList rowList = Child(scroll, "RaidRows", typeof(RaidScrollList)).GetComponent<RaidScrollList>();
				Child(rowList.gameObject, "Rows", typeof(UIWrapContent));
				rowList.owner = list;
				rowList.scrollview = scroll.GetComponent<UIScrollView>();
				rowList.baseSlot = Child(rowList.gameObject, "RaidRow", typeof(SlotItemRaidBoss)).GetComponent<SlotItemRaidBoss>();
				rows[(int)tab] = rowList;
				list.TabInfoList.Add(new RaidListPopup.TabInfo
				{
					tabType = tab,
					tabPage = page,
					scrollView = rowList.scrollview,
					slotItemBase = rowList.baseSlot.gameObject,
					tabButton = RaidListTab(root, tab + "Tab"),
				});
			}
			list.raidPlayingList = rows[(int)RaidListPopup.eTabMenu.eTab_RaidPlaying];
			list.bossRaidPlayingList = rows[(int)RaidListPopup.eTabMenu.eTab_BossRaidPlaying];
			list.raidCompletedList = rows[(int)RaidListPopup.eTabMenu.eTab_RaidCompleted];
			list.raidDetailInfoPopup = Child(root, "RaidDetailCover", typeof(SimpleCover)).GetComponent<SimpleCover>();
		}

		/// <summary>
		/// A hero's slot of the expedition's info popup: portrait, exp bars and level (the popup
		/// hides its slots as it wakes, before they do, and fills them before it shows them).
		/// </summary>
		private static SlotItemExploreMember ExplorerSlot(GameObject parent, string name)
		{
			SlotItemExploreMember slot = Child(parent, name, typeof(SlotItemExploreMember)).GetComponent<SlotItemExploreMember>();
			slot.characterPortrait = Child(slot.gameObject, "Portrait", typeof(CharacterPortraitWidget)).GetComponent<CharacterPortraitWidget>();
			slot.spriteExpBar = Child(slot.gameObject, "ExpBar", typeof(UISprite)).GetComponent<UISprite>();
			slot.spriteExpAddBar = Child(slot.gameObject, "ExpAddBar", typeof(UISprite)).GetComponent<UISprite>();
			slot.labelLevel = Child(slot.gameObject, "Level", typeof(UILabel)).GetComponent<UILabel>();
			slot.expBarThumb = Child(slot.gameObject, "ExpBarThumb").transform;
			return slot;
		}

		/// <summary>A tab button of the raid list with its sprite and name (the window sets them up as it wakes).</summary>
		private static SocialTabButton RaidListTab(GameObject parent, string name)
		{
			SocialTabButton button = Child(parent, name, typeof(SocialTabButton)).GetComponent<SocialTabButton>();
			button.backgroundSprite = Child(button.gameObject, "Background", typeof(UISprite)).GetComponent<UISprite>();
			button.nameLabel = Child(button.gameObject, "Name", typeof(UILabel)).GetComponent<UILabel>();
			return button;
		}

		/// <summary>A party popup as the world map's: three party places, the friend's place and the partners' list (a scroll view whose wrap content holds their slots).</summary>
		private static NewPartySelectPopup RaidsPartyPopup(GameObject parent, string name, Type popupType)
		{
			NewPartySelectPopup popup = (NewPartySelectPopup)Child(parent, name, popupType).GetComponent(popupType);
			for (int i = 0; i < 3; i++)
				popup.slotPartyMemberList.Add(Child(popup.gameObject, "Member" + i, typeof(SlotItemPartyMember)).GetComponent<SlotItemPartyMember>());
			popup.slotPartyFriend = Child(popup.gameObject, "FriendSlot", typeof(SlotItemPartyFriend)).GetComponent<SlotItemPartyFriend>();
			popup.friendScrollList = Child(popup.gameObject, "Partners", typeof(PartySelectFriendScrollList)).GetComponent<PartySelectFriendScrollList>();
			popup.friendScrollList.scrollview = Child(popup.friendScrollList.gameObject, "ScrollView", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
			Child(popup.friendScrollList.scrollview.gameObject, "WrapContent", typeof(UIWrapContent));
			return popup;
		}

		/// <summary>
		/// The guild raid window (its dungeon rows cloned from the templates, hidden as the prefab
		/// keeps them) and its party popup of four main and four reserve places.
		/// </summary>
		private static void GuildRaidScreens()
		{
			GameObject root = Root("GuildRaidDialog", typeof(GuildRaidDialog));
			GuildRaidDialog raids = root.GetComponent<GuildRaidDialog>();
			raids.raidPrefab = Child(root, "RaidRow", typeof(SlotItemGuildRaidDungeon));
			raids.raidFinPrefab = Child(root, "RaidDoneRow", typeof(SlotItemGuildRaidDungeon));
			foreach (GameObject row in new[] { raids.raidPrefab, raids.raidFinPrefab })
			{
				row.GetComponent<SlotItemGuildRaidDungeon>().Owner = raids;
				row.SetActive(false);
			}

			GuildRaidPartySelectPanel party = Root("GuildRaidPartySelectPanel", typeof(GuildRaidPartySelectPanel)).GetComponent<GuildRaidPartySelectPanel>();
			party.raidPartySlotList = new RaidPartySlot[8];
			for (int i = 0; i < 8; i++)
			{
				party.raidPartySlotList[i] = Child(party.gameObject, "PartySlot" + i, typeof(RaidPartySlot)).GetComponent<RaidPartySlot>();
				party.raidPartySlotList[i].owner = party;
			}
		}

		/// <summary>
		/// The raid's parts of the combat scene: the info panel (boss hp, members, and the popup
		/// that ends the raid with its title and text) and the raid's talk line (a registered widget).
		/// </summary>
		private static void CombatRaids(GameObject combat)
		{
			GameObject panel = Child(combat, "RaidInfoPanel", typeof(RaidCombatInfoPanel));
			RaidCombatInfoPanel info = panel.GetComponent<RaidCombatInfoPanel>();
			info.popupRaidDone = Child(panel, "PopupRaidDone");
			info.labelPopupTitle = Child(info.popupRaidDone, "Title", typeof(UILabel)).GetComponent<UILabel>();
			info.labelPopupDesc = Child(info.popupRaidDone, "Desc", typeof(UILabel)).GetComponent<UILabel>();
			combat.GetComponent<CombatSceneManager>().raidInfoPanel = info;
			Root("RaidTalkLine", typeof(RaidTalkLine));
		}
	}
}
