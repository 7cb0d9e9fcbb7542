using System.Collections.Generic;
using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Rankings: the achievement window's ranking tab lists the ranked dungeons with their leader and the player's place.</summary>
	public class RankingTests : SocialFixture
	{
		[Fact]
		public void TheRankingTab_ShowsEachRankedDungeonsLeader_AndThePlayersOwnPlace()
		{
			Sheet("heroicDungeonInfo", "[{\"code\":2101,\"stages\":[1101],\"stamina\":0,\"ranking\":\"turn\"},{\"code\":2102,\"stages\":[1102],\"stamina\":0}]");
			Texts("heroicDungeonInfo", "heroicDungeonInfo_name_2101", "Goblin Keep");
			Texts("gameDataString", "FirstRank", "1st", "rankRanking", "th");
			GameServer.User me = SignIn("alice", u =>
			{
				// Who cleared the heroic dungeon in how few turns so far.
				u.DungeonTurns[2101] = 9;
				Server.NewUser("bob").DungeonTurns[2101] = 7;
				Server.NewUser("carol").DungeonTurns[2101] = 12;
			});
			AchievementPopupManager.AchievementTabInfo rankTab = null;
			Scene(() =>
			{
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				GameObject row = new GameObject("RankRow", typeof(RankingScrollItem));
				// The tab bar wakes before the window, which sets its tabs up as it wakes.
				SocialTabButton tabButton = new GameObject("RankTab", typeof(SocialTabButton)).GetComponent<SocialTabButton>();
				GameObject window = new GameObject("Achievements");
				GameObject list = new GameObject("RankList", typeof(UIPanel), typeof(UIScrollView));
				list.transform.parent = window.transform;
				rankTab = new AchievementPopupManager.AchievementTabInfo
				{
					tabType = AchievementPopupManager.AchievementTabMenu.Ranking,
					tabPage = new GameObject("RankPage"),
					scrollView = list.GetComponent<UIScrollView>(),
					tableList = new GameObject("RankTable", typeof(UITable)).GetComponent<UITable>(),
					subtableList = new GameObject("WeeklyTable", typeof(UITable)).GetComponent<UITable>(),
					slotItemBase = row,
					tabButton = tabButton,
				};
				window.AddComponent<AchievementPopupManager>().TabInfoList = new List<AchievementPopupManager.AchievementTabInfo> { rankTab };
			});
			AchievementPopupManager window = GamePhaseManager.Instance.GetAchievementDialog();

			GamePhaseManager.Instance.GetGNB().OnClickAchievementButton();
			window.OnClickRankingTabButton();
			Flush();

			RankingScrollItem[] rows = rankTab.tableList.GetComponentsInChildren<RankingScrollItem>(false);
			Assert.Single(rows);
			Assert.Contains("Goblin Keep", rows[0].dungeonNameLabel.text);
			Assert.EndsWith("1st[-] bob", rows[0].firstRankerNameLabel.text);
			Assert.Equal("2th", rows[0].userRankLabel.text);
		}
	}
}
