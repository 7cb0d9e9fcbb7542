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
			// The window opens on its achievements tab (the data set's achievements); no tier group is ranked.
			RepoSpecForBoth();
			Sheet("heroicDungeonInfo", "[{\"code\":2101,\"stages\":[1101],\"stamina\":0,\"ranking\":\"turn\"},{\"code\":2102,\"stages\":[1102],\"stamina\":0}]");
			Sheet("tierDungeonGroupInfo", "[]");
			Texts("heroicDungeonInfo", "heroicDungeonInfo_name_2101", "Goblin Keep");
			GameServer.User me = SignIn("alice", u =>
			{
				// Who cleared the heroic dungeon in how few turns so far.
				u.DungeonTurns[2101] = 9;
				Server.NewUser("bob").DungeonTurns[2101] = 7;
				Server.NewUser("carol").DungeonTurns[2101] = 12;
			});
			MainScene();
			AchievementPopupManager window = GamePhaseManager.Instance.GetAchievementDialog();
			AchievementPopupManager.AchievementTabInfo rankTab = window.TabInfoList.Single(t => t.tabType == AchievementPopupManager.AchievementTabMenu.Ranking);

			GamePhaseManager.Instance.GetGNB().OnClickAchievementButton();
			window.OnClickRankingTabButton();
			Flush();

			RankingScrollItem[] rows = rankTab.tableList.GetComponentsInChildren<RankingScrollItem>(false);
			Assert.Single(rows);
			Assert.Contains("Goblin Keep", rows[0].dungeonNameLabel.text);
			Assert.EndsWith("1st[-] bob", rows[0].firstRankerNameLabel.text);
			Assert.Equal("2 place", rows[0].userRankLabel.text);
		}
	}
}
