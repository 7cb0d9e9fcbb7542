using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Heroes
{
	/// <summary>
	/// Rankings: the ranking tab's abyss, weekly and tier group rows with their leaders, a row's rank list, and a tier
	/// dungeon group's top ranker.
	/// </summary>
	public class RankingTests : HeroesFixture
	{
		/// <summary>A tier dungeon group of two dungeons; alice and bob's abyss floors, tier dungeon turns and boss raid damage this week.</summary>
		private GameServer.User Rankers()
		{
			// The achievement window opens on its achievements tab (the data set's achievements).
			RepoSpecForBoth();
			Sheet("rankingInfo", "[{\"code\":102,\"name\":\"raid\",\"ranking\":\"raid\",\"rankingReward\":\"\"}]");
			Sheet("tierDungeonGroupInfo", "[{\"code\":301,\"dungeon\":[2201,2202],\"ranking\":\"score\",\"mapId\":1}]");
			return SignIn("alice", u =>
			{
				GameServer.User bob = Server.NewUser("bob");
				u.Abyss["highestClearFloor"] = 12;
				bob.Abyss["highestClearFloor"] = 20;
				u.DungeonTurns[2201] = 9;
				bob.DungeonTurns[2201] = 7;
				bob.DungeonTurns[2202] = 8;
				JsonArray members = new JsonArray(new JsonObject { ["userId"] = u.UserId, ["damage"] = 500 }, new JsonObject { ["userId"] = bob.UserId, ["damage"] = 300 });
				Server.State.BossRaids.Add(new JsonObject { ["bossRaid"] = new JsonObject { ["status"] = "done" }, ["ct"] = DateTime.UtcNow.ToString("o"), ["bossRaidInfo"] = new JsonObject { ["memberStatus"] = members } });
			});
		}

		[Fact]
		public void TheRankingTab_ListsTheAbyssWeeklyAndTierGroupLeaders_AndTheAbyssRowOpensItsRanks()
		{
			Rankers();
			MainScene();
			AchievementPopupManager.AchievementTabInfo rankTab = GamePhaseManager.Instance.GetAchievementDialog().TabInfoList.Single(t => t.tabType == AchievementPopupManager.AchievementTabMenu.Ranking);
			AchievementRankListDialog rankList = GamePhaseManager.Instance.GetAchievementRankListDialog();

			GamePhaseManager.Instance.GetGNB().OnClickAchievementButton();
			GamePhaseManager.Instance.GetAchievementDialog().OnClickRankingTabButton();
			Flush();

			// The abyss leads the tab, then the tier group's total; the weekly rankings of this week and the last below.
			RankingScrollItem[] rows = rankTab.tableList.GetComponentsInChildren<RankingScrollItem>(true);
			Assert.Equal(2, rows.Length);
			Assert.EndsWith("1st[-] bob", rows[0].firstRankerNameLabel.text);
			Assert.Equal("2 place", rows[0].userRankLabel.text);
			Assert.EndsWith("1st[-] bob", rows[1].firstRankerNameLabel.text);
			RankingScrollItem[] weekly = rankTab.subtableList.GetComponentsInChildren<RankingScrollItem>(true);
			Assert.Equal(2, weekly.Length);
			Assert.Contains("alice", weekly[0].firstRankerNameLabel.text);
			Assert.DoesNotContain("alice", weekly[1].firstRankerNameLabel.text);

			rows[0].OnClickRankListButton();
			Flush();

			Assert.True(rankList.IsOpen);
			RankInfoScrollItem[] ranks = rankList.GetComponentsInChildren<RankInfoScrollItem>(false);
			Assert.Equal(new[] { "alice", "bob", "alice" }, ranks.Select(r => r.NickNameLabel.text.Contains("alice") ? "alice" : r.NickNameLabel.text));
			Assert.Equal(new[] { "Floor 12", "Floor 20", "Floor 12" }, ranks.Select(r => r.ScoreLabel.text));
		}

		[Fact]
		public void TheTierGroupPanel_ShowsTheGroupsTopRanker()
		{
			Rankers();
			TierDungeonGroupPanel panel = null;
			RankingScrollItem ranker = null;
			Scene(() =>
			{
				Make<GlobalNavigationManager>("Gnb");
				MessageBox();
				ranker = Make<RankingScrollItem>("TopRanker");
				panel = Make<TierDungeonGroupPanel>("TierGroup");
				Wire(panel, "m_RankingScrollItem", ranker);
				Wire(panel, "m_tabButtons", Many<UITabButton>("GradeTab", 3));
			});

			// A frame on: the panel asks for the top ranker once tierGroupRankingRefreshSec has passed since the start.
			EngineLoop.Step();
			panel.SetTierDungeonGroup(301);
			panel.Open();
			Flush();

			// Bob cleared both of the group's dungeons, alice one.
			Assert.True(ranker.gameObject.activeSelf);
			Assert.Contains("bob", ranker.firstRankerNameLabel.text);
			Assert.EndsWith("- 2", ranker.rankingTypeLabel.text);
		}
	}
}
