using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Host
{
	/// <summary>The scenes' lobby area: the achievement, ranking, option and time-table screens, the system-message banner, the tutorial popups and guide balloons, the deep-link receiver.</summary>
	public static partial class SceneTable
	{
		private static void MainLobby(GameObject unified)
		{
			MainAchievements();
			MainOptions();
			MainTutorial();
			MainVip(unified);
			MainTimeTable();
		}

		/// <summary>
		/// The launcher's kept deep-link receiver (MonoSingleton, kept on load): the OS's message
		/// with a coupon reaches it by its object's name.
		/// </summary>
		private static void LauncherLobby()
		{
			Root("DeepLink", typeof(DeepLink));
		}

		/// <summary>
		/// The achievement window (GNB achievement button, VIP panel): its titles, achievements and
		/// ranking tabs, each a page with a list and the row prefab the list is made of (wired, as a
		/// prefab is, before the window hides it); the ranking tab lists into two tables (the
		/// dungeons, the weekly rankings) and takes its abyss row from a prefab of its own. A ranking
		/// row opens the rank list dialog.
		/// </summary>
		private static void MainAchievements()
		{
			GameObject featRow = Root("FeatRow", typeof(FeatScrollItem));
			GameObject achievementRow = Root("AchievementRow", typeof(AchievementScrollItem));
			GameObject rankingRow = Root("RankingRow", typeof(RankingScrollItem));
			GameObject abyssRow = Root("AbyssRow", typeof(RankingScrollItem));
			GameObject window = Root("AchievementPopup");
			List<AchievementPopupManager.AchievementTabInfo> tabs = new List<AchievementPopupManager.AchievementTabInfo>
			{
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Feat, featRow),
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Achievement, achievementRow),
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Ranking, rankingRow),
			};
			AchievementPopupManager.AchievementTabInfo ranking = tabs[2];
			ranking.tableList = Child(ranking.scrollView.gameObject, "RankTable", typeof(UITable)).GetComponent<UITable>();
			ranking.subtableList = Child(ranking.scrollView.gameObject, "WeeklyTable", typeof(UITable)).GetComponent<UITable>();
			AchievementPopupManager manager = window.AddComponent<AchievementPopupManager>();
			manager.TabInfoList = tabs;
			manager.abyssSlotItemBase = abyssRow;

			// What the navigation bar's start-up queue shows of a title or a step won.
			Root("FeatsAccomplishDialog", typeof(FeatsAccomplishDialog));
			Root("AchievementAccomplishDialog", typeof(AchievementAccomplishDialog));

			GameObject rankerRow = Root("RankerRow", typeof(RankInfoScrollItem));
			GameObject rankList = Root("AchievementRankListDialog", typeof(AchievementRankListDialog));
			Wire(rankList.GetComponent<AchievementRankListDialog>(), "scrollItemTable", Child(rankList, "RankerTable", typeof(UITable)).GetComponent<UITable>());
			Wire(rankList.GetComponent<AchievementRankListDialog>(), "rankInfoScrollItemGo", rankerRow);
			// The reward tiers that the rank list opens (a registered widget), with its guide: a held
			// press on that button (its collider) shows the balloon.
			GameObject rankReward = Root("RankRewardDialog", typeof(RankRewardDialog));
			rankReward.GetComponent<RankRewardDialog>().ballonGuide = Child(rankReward, "BalloonGuide", typeof(BoxCollider), typeof(BalloonGuideOwner)).GetComponent<BalloonGuideOwner>();
		}

		/// <summary>A tab of the achievement window: its page, list, row prefab and tab button (label and sprite as the prefab wires them).</summary>
		private static AchievementPopupManager.AchievementTabInfo AchievementTab(GameObject window, AchievementPopupManager.AchievementTabMenu type, GameObject row)
		{
			GameObject page = Child(window, type + "Page");
			GameObject list = Child(page, type + "List", typeof(UIPanel), typeof(UIScrollView));
			SocialTabButton button = Child(window, type + "Tab", typeof(SocialTabButton)).GetComponent<SocialTabButton>();
			button.nameLabel = Child(button.gameObject, "Label", typeof(UILabel)).GetComponent<UILabel>();
			button.backgroundSprite = Child(button.gameObject, "Background", typeof(UISprite)).GetComponent<UISprite>();
			return new AchievementPopupManager.AchievementTabInfo
			{
				tabType = type,
				tabPage = page,
				scrollView = list.GetComponent<UIScrollView>(),
				wrapContents = Child(list, type + "Wrap", typeof(UIWrapContent)).GetComponent<UIWrapContent>(),
				slotItemBase = row,
				tabButton = button,
			};
		}

		/// <summary>
		/// The option dialog (GNB option button): the graphic quality (three) and frame rate (two)
		/// toggles its values index, the help and sign-in/out buttons; the BGM and SFX sliders
		/// report their changes to it, and so do the server, language and voice lists and the
		/// switches, each to the handler that reads it (UIPopupList.current, UIOnOff.current); the
		/// rows it lays out hold the combat display's two switches.
		/// </summary>
		private static void MainOptions()
		{
			GameObject go = Root("OptionDialog");
			OptionDialog options = go.AddComponent<OptionDialog>();
			for (int i = 0; i < 3; i++)
				options.graphicQulityButtons.Add(Child(go, "GraphicQuality" + i, typeof(UIToggle)).GetComponent<UIToggle>());
			for (int i = 0; i < 2; i++)
				options.frameRateButtons.Add(Child(go, "FrameRate" + i, typeof(UIToggle)).GetComponent<UIToggle>());
			options.bgmSlider = Child(go, "BgmSlider", typeof(UISlider)).GetComponent<UISlider>();
			options.bgmSlider.onChange.Add(new EventDelegate(options.OnChangeBGM));
			options.sfxSlider = Child(go, "SfxSlider", typeof(UISlider)).GetComponent<UISlider>();
			options.sfxSlider.onChange.Add(new EventDelegate(options.OnChangeSFX));
			Child(go, "HelpButton", typeof(ClickHelp));
			GameObject logInOut = Child(go, "LogInOutButton", typeof(ClickHiveLogInOut));
			Child(logInOut, "Label", typeof(UIIconLabel));
			Part<UIPopupList>(options, "m_uiConnectingServer").onChange.Add(new EventDelegate(options.OnChangeConnectServer));
			Part<UIPopupList>(options, "m_uiLaguage").onChange.Add(new EventDelegate(options.OnChangeLanguage));
			Part<UIPopupList>(options, "m_uiLaguageVoice").onChange.Add(new EventDelegate(options.OnChangeLanguageVoice));
			Switch(Part<UIOnOff>(options, "m_uiAlimVibration"), options.OnAlimVibration);
			Switch(Part<UIOnOff>(options, "m_uiAlwaysShowStory"), options.OnAlwaysShowStory);
			Switch(Part<UIOnOff>(options, "m_uiAlimGame"), options.OnAlimExploreEnd);
			Switch(Part<UIOnOff>(options, "m_uiAlimNotice"), options.OnAlimMail);
			Switch(Part<UIOnOff>(options, "m_uiAlimNightNotice"), options.OnAlimRaidBoss);
			Switch(Part<UIOnOff>(options, "m_uiAlimPushOn"), options.OnAlimPushOn);
			Switch(Part<UIOnOff>(options, "m_uiDisplayChatingPreview"), options.OnDisplayChatingPreview);
			List<OptionUnit> rows = (List<OptionUnit>)FieldOf(options, "optionUnitList").GetValue(options);
			rows.Add(OptionRow(go, "DisplayNameRow", options.OnDisplayName));
			rows.Add(OptionRow(go, "DisplayPercentRow", options.OnDisplayPercent));
		}

		/// <summary>A switch whose change the scene joins to the handler.</summary>
		private static UIOnOff Switch(UIOnOff onOff, EventDelegate.Callback handler)
		{
			((List<EventDelegate>)FieldOf(onOff, "onChange").GetValue(onOff)).Add(new EventDelegate(handler));
			return onOff;
		}

		/// <summary>A row of the option dialog's layout, shown in every language, holding a switch.</summary>
		private static OptionUnit OptionRow(GameObject dialog, string name, EventDelegate.Callback handler)
		{
			OptionUnit row = new OptionUnit();
			Wire(row, "optionUnit", Switch(Holder<UIOnOff>(dialog, name), handler).gameObject);
			Wire(row, "useOnlyInKorean", false);
			return row;
		}
	
		/// <summary>
		/// The tutorial's two popups (the chapters' sequential one and the guides' instant one, of
		/// the widget and popup types their prefabs set), the tagged world-map button of the
		/// navigation bar that the opening chapter lifts above its cover, and the guide balloons.
		/// </summary>
		private static void MainTutorial()
		{
			TutorialPopup("TutorialPopup", UIWidgetType.TutorialPopup, TutorialPopupType.Sequencial);
			TutorialPopup("InstantTutorialPopup", UIWidgetType.InstantTutorialPopup, TutorialPopupType.Instant);
			// The balloon a held guided widget shows, and the option dialog's own for its push switches.
			Root("BalloonGuidePopup", typeof(BalloonGuidePopup));
			Root("OptionBalloonGuidePopup", typeof(OptionBalloonGuidePopup));
			GameObject worldmapButton = Child(GameObject.Find("GlobalNavigationManager"), "WorldmapButton", typeof(TutorialObjectTag));
			Wire(worldmapButton.GetComponent<TutorialObjectTag>(), "_tagName", "MAIN_WORLDMAP_BUTTON");
		}

		private static void TutorialPopup(string name, UIWidgetType widgetType, TutorialPopupType popupType)
		{
			TutorialPopupManager popup = Root(name, typeof(TutorialPopupManager)).GetComponent<TutorialPopupManager>();
			Wire(popup, "_uiWidgetType", widgetType);
			Wire(popup, "_tutorialPopupType", popupType);
		}

		/// <summary>
		/// The main view's VIP panel, wired as its prefab is (the main view hides it before it
		/// wakes): the player's name, VIP rank and bar, title and its badges, and the status
		/// message input, whose label shows the message. The VIP detail dialog it opens.
		/// </summary>
		private static void MainVip(GameObject unified)
		{
			GameObject main = unified.transform.Find("Main").gameObject;
			VIPPanel panel = Child(main, "VIPPanel", typeof(VIPPanel)).GetComponent<VIPPanel>();
			panel.userNameLabel = Child(panel.gameObject, "UserName", typeof(UILabel)).GetComponent<UILabel>();
			panel.vipNameLabel = Child(panel.gameObject, "VipName", typeof(UILabel)).GetComponent<UILabel>();
			panel.vipBar = Child(panel.gameObject, "VipBar", typeof(UISprite)).GetComponent<UISprite>();
			panel.vipBackground = Child(panel.gameObject, "VipBackground", typeof(UISprite)).GetComponent<UISprite>();
			panel.featTitleLabel = Child(panel.gameObject, "FeatTitle", typeof(UILabel)).GetComponent<UILabel>();
			panel.featFlagSprite = Child(panel.gameObject, "FeatFlag", typeof(UISprite)).GetComponent<UISprite>();
			panel.featIconSprite = Child(panel.gameObject, "FeatIcon", typeof(UISprite)).GetComponent<UISprite>();
			panel.inputStatusMsg = Child(panel.gameObject, "StatusMsgInput", typeof(UIInput)).GetComponent<UIInput>();
			panel.inputStatusMsg.label = Child(panel.inputStatusMsg.gameObject, "Label", typeof(UILabel)).GetComponent<UILabel>();
			main.GetComponent<MainSceneManager>().vipPanel = panel;
			Root("VIPDetailInfoDialog", typeof(VIPDetailInfoDialog));
		}

		/// <summary>
		/// The periodic dungeons' timetable (the world map's dungeon list opens it): the guerilla and
		/// material panels, each six time labels and four days of six cells (a label and a pin).
		/// </summary>
		private static void MainTimeTable()
		{
			GameObject go = Root("TimeTableDialog", typeof(TimeTableDialog));
			TimeTableDialog dialog = go.GetComponent<TimeTableDialog>();
			dialog.guerillaPanel = TimeTablePanel(go, "GuerillaPanel");
			dialog.materialPanel = TimeTablePanel(go, "MaterialPanel");
		}

		private static TimeTableSubPanel TimeTablePanel(GameObject dialog, string name)
		{
			TimeTableSubPanel panel = Child(dialog, name, typeof(TimeTableSubPanel)).GetComponent<TimeTableSubPanel>();
			for (int i = 0; i < panel.TableTimeLabel.Length; i++)
				panel.TableTimeLabel[i] = Child(panel.gameObject, "Time" + i, typeof(UILabel)).GetComponent<UILabel>();
			for (int day = 0; day < panel.TimeTableDayList.Length; day++)
			{
				TimeTableDay column = Child(panel.gameObject, "Day" + day, typeof(TimeTableDay)).GetComponent<TimeTableDay>();
				for (int i = 0; i < column.SubjectList.Length; i++)
				{
					TimeTableContents cell = Child(column.gameObject, "Cell" + i, typeof(TimeTableContents)).GetComponent<TimeTableContents>();
					cell.SubjectLabel = Child(cell.gameObject, "Subject", typeof(UILabel)).GetComponent<UILabel>();
					cell.PinObject = Child(cell.gameObject, "Pin");
					column.SubjectList[i] = cell;
				}
				panel.TimeTableDayList[day] = column;
			}
			return panel;
		}
	}
}
