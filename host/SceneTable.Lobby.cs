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
		}

		private static void LauncherLobby()
		{
		}

		/// <summary>
		/// The achievement window (GNB achievement button, VIP panel): its titles, achievements and
		/// ranking tabs, each a page with a list and the row the list is made of; the ranking tab
		/// lists into two tables (the dungeons, the weekly rankings) and takes its abyss row from
		/// its own template. A ranking row opens the rank list dialog.
		/// </summary>
		private static void MainAchievements()
		{
			GameObject window = Root("AchievementPopup");
			List<AchievementPopupManager.AchievementTabInfo> tabs = new List<AchievementPopupManager.AchievementTabInfo>
			{
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Feat, typeof(FeatScrollItem)),
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Achievement, typeof(AchievementScrollItem)),
				AchievementTab(window, AchievementPopupManager.AchievementTabMenu.Ranking, typeof(RankingScrollItem)),
			};
			AchievementPopupManager.AchievementTabInfo ranking = tabs[2];
			ranking.tableList = Child(ranking.scrollView.gameObject, "RankTable", typeof(UITable)).GetComponent<UITable>();
			ranking.subtableList = Child(ranking.scrollView.gameObject, "WeeklyTable", typeof(UITable)).GetComponent<UITable>();
			AchievementPopupManager manager = window.AddComponent<AchievementPopupManager>();
			manager.TabInfoList = tabs;
			manager.abyssSlotItemBase = Child(ranking.tabPage, "AbyssRow", typeof(RankingScrollItem));

			GameObject rankList = Root("AchievementRankListDialog", typeof(AchievementRankListDialog));
			Wire(rankList.GetComponent<AchievementRankListDialog>(), "scrollItemTable", Child(rankList, "RankerTable", typeof(UITable)).GetComponent<UITable>());
			Wire(rankList.GetComponent<AchievementRankListDialog>(), "rankInfoScrollItemGo", Child(rankList, "RankerRow", typeof(RankInfoScrollItem)));
		}

		/// <summary>A tab of the achievement window: its page, list, row template and tab button (label and sprite as the prefab wires them).</summary>
		private static AchievementPopupManager.AchievementTabInfo AchievementTab(GameObject window, AchievementPopupManager.AchievementTabMenu type, Type row)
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
				slotItemBase = Child(page, type + "Row", row),
				tabButton = button,
			};
		}

		/// <summary>
		/// The option dialog (GNB option button): the graphic quality (three) and frame rate (two)
		/// toggles its values index, the help and sign-in/out buttons; the BGM and SFX sliders
		/// report their changes to it.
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
		}
	
		/// <summary>
		/// The tutorial's two popups (the chapters' sequential one and the guides' instant one, of
		/// the widget and popup types their prefabs set) and the tagged world-map button of the
		/// navigation bar that the opening chapter lifts above its cover.
		/// </summary>
		private static void MainTutorial()
		{
			TutorialPopup("TutorialPopup", UIWidgetType.TutorialPopup, TutorialPopupType.Sequencial);
			TutorialPopup("InstantTutorialPopup", UIWidgetType.InstantTutorialPopup, TutorialPopupType.Instant);
			GameObject worldmapButton = Child(GameObject.Find("GlobalNavigationManager"), "WorldmapButton", typeof(TutorialObjectTag));
			Wire(worldmapButton.GetComponent<TutorialObjectTag>(), "_tagName", "MAIN_WORLDMAP_BUTTON");
		}

		private static void TutorialPopup(string name, UIWidgetType widgetType, TutorialPopupType popupType)
		{
			TutorialPopupManager popup = Root(name, typeof(TutorialPopupManager)).GetComponent<TutorialPopupManager>();
			Wire(popup, "_uiWidgetType", widgetType);
			Wire(popup, "_tutorialPopupType", popupType);
		}
	}
}
