using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J11: the achievement window from the navigation bar: claim a step's reward, wear a title.</summary>
	public class AchievementTests : Ui1Fixture
	{
		/// <summary>One tab of the window as its prefab holds it: a clipped scroll list and a hidden row template.</summary>
		private static AchievementPopupManager.AchievementTabInfo Tab(GameObject window, GameObject tabBar, AchievementPopupManager.AchievementTabMenu type, Type row)
		{
			GameObject page = new GameObject(type + "Page");
			page.transform.parent = window.transform;
			GameObject list = new GameObject(type + "List", typeof(UIPanel), typeof(UIScrollView));
			list.transform.parent = page.transform;
			GameObject wrap = new GameObject(type + "Wrap", typeof(UIWrapContent));
			wrap.transform.parent = list.transform;
			GameObject template = new GameObject(type + "Row", row);
			template.transform.parent = page.transform;
			GameObject button = new GameObject(type + "Tab", typeof(SocialTabButton));
			button.transform.parent = tabBar.transform;
			return new AchievementPopupManager.AchievementTabInfo
			{
				tabType = type,
				tabPage = page,
				scrollView = list.GetComponent<UIScrollView>(),
				wrapContents = wrap.GetComponent<UIWrapContent>(),
				slotItemBase = template,
				tabButton = button.GetComponent<SocialTabButton>(),
			};
		}

		private static T[] Rows<T>(AchievementPopupManager.AchievementTabInfo tab) where T : Component
		{
			return tab.wrapContents.GetComponentsInChildren<T>(false).ToArray();
		}

		/// <summary>The achievement a row claims (what its reward button sends).</summary>
		private static string StepId(AchievementScrollItem row)
		{
			return (string)typeof(AchievementScrollItem).GetField("achievementId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(row);
		}

		[Fact]
		public void AchievementWindow_ClaimsTheAccomplishedStep_ThenWearsATitle()
		{
			Sheet("achievementInfo", "[{\"code\":100,\"achievementType\":\"dungeonClear\",\"steps\":[1001,1002]}]");
			Sheet("achievementStepInfo", "[{\"code\":1001,\"achievementType\":\"dungeonClear\",\"rewardType\":\"gold\",\"rewardValue\":300,\"conditionValue\":10}," +
				"{\"code\":1002,\"achievementType\":\"dungeonClear\",\"rewardType\":\"gem\",\"rewardValue\":20,\"conditionValue\":50}]");
			Sheet("featInfo", "[{\"code\":5,\"featType\":\"clear\",\"grade\":1,\"badge\":1},{\"code\":6,\"featType\":\"clear\",\"grade\":2,\"badge\":2}]");
			GameServer.User user = SignIn("achiever", u =>
			{
				// What the account has done so far: ten clears made step 1001 accomplished.
				u.Achievements.Add(new JsonObject { ["achievementId"] = "a1", ["achievementCode"] = 100, ["achievementStepCode"] = 1001, ["accomplished"] = true, ["accomplishTime"] = "2024-05-01T00:00:00Z", ["rewarded"] = false, ["value"] = 10 });
				u.Achievements.Add(new JsonObject { ["achievementId"] = "a2", ["achievementCode"] = 100, ["achievementStepCode"] = 1002, ["accomplished"] = false, ["rewarded"] = false, ["value"] = 10 });
				foreach (int code in new[] { 5, 6 })
					u.Feats.Add(new JsonObject { ["featId"] = "f" + code, ["userId"] = u.UserId, ["featCode"] = code, ["accomplishTime"] = "2024-05-0" + code + "T00:00:00Z" });
			});
			AchievementPopupManager.AchievementTabInfo featTab = null, achievementTab = null;
			Scene(() =>
			{
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				// The tab bar wakes before the window, which shows its first tab as it wakes.
				GameObject tabBar = new GameObject("TabBar");
				GameObject window = new GameObject("Achievements");
				featTab = Tab(window, tabBar, AchievementPopupManager.AchievementTabMenu.Feat, typeof(FeatScrollItem));
				achievementTab = Tab(window, tabBar, AchievementPopupManager.AchievementTabMenu.Achievement, typeof(AchievementScrollItem));
				AchievementPopupManager manager = window.AddComponent<AchievementPopupManager>();
				manager.TabInfoList = new List<AchievementPopupManager.AchievementTabInfo> { featTab, achievementTab };
			});
			AchievementPopupManager achievements = GamePhaseManager.Instance.GetAchievementDialog();

			GamePhaseManager.Instance.GetGNB().OnClickAchievementButton();
			Assert.NotNull(achievements);
			Flush();
			Assert.True(achievements.IsOpen);
			AchievementScrollItem[] steps = Rows<AchievementScrollItem>(achievementTab);
			Assert.Single(steps);
			Assert.Equal("a1", StepId(steps[0]));

			steps[0].OnClickAchievementRewardButton();
			Flush();
			Assert.True((bool)user.Achievements[0]["rewarded"]);
			Assert.Equal(300, (int)user.Doc["gold"]);
			Assert.Equal(300, Player.Instance.Gold);
			// The list is fetched again and now shows the next step, still in progress.
			steps = Rows<AchievementScrollItem>(achievementTab);
			Assert.Single(steps);
			Assert.Equal("a2", StepId(steps[0]));
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			// The titles tab: the player's feats, best grade first; choosing one wears it.
			achievements.OnClickFeatTabButton();
			Flush();
			FeatScrollItem[] titles = Rows<FeatScrollItem>(featTab);
			Assert.Equal(2, titles.Length);
			FeatScrollItem second = titles.Single(t => t.name == "2");
			second.OnUseFeatTitle();
			Flush();
			Assert.Equal(5L, (long)user.Doc["titleCode"]);
			Assert.Equal(5, Player.Instance.TitleCode);
			Assert.Equal(1f, second.SelectionSprite.alpha);
			Assert.Equal(0f, titles.Single(t => t.name == "1").SelectionSprite.alpha);
		}
	}
}
