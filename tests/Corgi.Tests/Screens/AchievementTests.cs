using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>The achievement window from the navigation bar: claim a step's reward, wear a title.</summary>
	public class AchievementTests : ScreenFixture
	{
		private static T[] Rows<T>() where T : Component
		{
			return GamePhaseManager.Instance.GetAchievementDialog().GetComponentsInChildren<T>(false);
		}

		[Fact]
		public void AchievementWindow_ClaimsTheAccomplishedStep_ThenWearsATitle()
		{
			RepoSpecForBoth();
			GameServer.User user = SignIn("achiever", u =>
			{
				// The title the account won when it was the first to clear a dungeon.
				u.Feats.Add(new JsonObject { ["featId"] = "f1", ["userId"] = u.UserId, ["featCode"] = 1, ["accomplishTime"] = "2024-05-01T00:00:00Z" });
			});
			MainScene();
			// The main screen's start-up popups (the day's login reward) come first.
			Flush();
			int gold = (int)user.Doc["gold"];

			// The first day signed in accomplished the first step of the days-played achievement.
			GamePhaseManager.Instance.GetGNB().OnClickAchievementButton();
			Flush();
			AchievementScrollItem step = Rows<AchievementScrollItem>().Single();
			Assert.Equal("First day", step.labelTitle.text);
			Assert.Equal("1/1", step.labelProcessDesc.text);

			step.OnClickAchievementRewardButton();
			Flush();
			Assert.Equal(gold + 300, (int)user.Doc["gold"]);
			Assert.Equal(gold + 300, Player.Instance.Gold);
			Assert.Equal("The achievement's reward is yours.", GamePhaseManager.Instance.GetDialogUI().MessageLabel.text);
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			// The list is fetched again and shows the next step, still in progress: its reward is
			// not sent for.
			step = Rows<AchievementScrollItem>().Single();
			Assert.Equal("A week of play", step.labelTitle.text);
			Assert.Equal("1/7", step.labelProcessDesc.text);
			step.OnClickAchievementRewardButton();
			Flush();
			Assert.Equal(gold + 300, (int)user.Doc["gold"]);

			// The titles tab: choosing the title wears it, choosing it again takes it off.
			GamePhaseManager.Instance.GetAchievementDialog().OnClickFeatTabButton();
			Flush();
			FeatScrollItem title = Rows<FeatScrollItem>().Single();
			Assert.Equal("Trailblazer", title.labelFeatName.text);
			title.OnUseFeatTitle();
			Flush();
			Assert.Equal(1L, (long)user.Doc["titleCode"]);
			Assert.Equal(1, Player.Instance.TitleCode);
			Assert.Equal(1f, title.SelectionSprite.alpha);
			title.OnUseFeatTitle();
			Flush();
			Assert.Equal(0L, (long)user.Doc["titleCode"]);
			Assert.Equal(0f, title.SelectionSprite.alpha);
		}
	}
}
