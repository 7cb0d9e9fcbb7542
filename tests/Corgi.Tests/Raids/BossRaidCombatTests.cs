using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.UI;
using UnityEngine;
using Xunit;

namespace Corgi.Tests.Raids
{
	/// <summary>
	/// Boss raids on the combat screen: one another player summoned, joined from the raid list
	/// through the party popup and fought to the boss's death; one the player summons, where its
	/// party falls.
	/// </summary>
	public class BossRaidCombatTests : RaidFixture
	{
		[Fact]
		public void ABossRaidJoinedFromTheList_IsFoughtToTheBossesDeath_AndEndsWithTheRewardForTheMembersWhoHitIt()
		{
			RepoSpecForBoth();
			GameServer.User bob = null;
			JsonObject bobsHero = null;
			GameServer.User me = SignIn("alice", u =>
			{
				Server.AddCharacter(u, 1);
				Server.AddCharacter(u, 2);
				bob = Server.NewUser("bob");
				bobsHero = Server.AddCharacter(bob, 1);
			});
			// Bob summons boss raid 3102 (a goblin, bossRaidStageInfo 3102) for all players.
			As(bob, () => Singleton<CorgiClient>.Instance.Request(new BossRaidOpen(3102, "all", new List<string> { (string)bobsHero["characterId"] }, null)));
			JsonObject raid = Server.State.BossRaids.Single();
			As(bob, () => Singleton<CorgiClient>.Instance.Request(new BossRaidSendMessage("0", (string)raid["bossRaid"]["bossRaidId"], "Come and help!", 0, null)));
			GamePhaseManager phases = RaidWorld(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				List<RaidListPopup.TabInfo> tabs = new List<RaidListPopup.TabInfo>();
				foreach (RaidListPopup.eTabMenu tab in new[] { RaidListPopup.eTabMenu.eTab_RaidPlaying, RaidListPopup.eTabMenu.eTab_BossRaidPlaying, RaidListPopup.eTabMenu.eTab_RaidCompleted })
					tabs.Add(new RaidListPopup.TabInfo { tabType = tab, slotItemBase = new GameObject(tab + "Row"), tabPage = new GameObject(tab + "Page"), tabButton = new GameObject(tab + "Tab", typeof(SocialTabButton)).GetComponent<SocialTabButton>(), scrollView = new GameObject(tab + "List", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>() });
				RaidListPopup list = new GameObject("RaidList").AddComponent<RaidListPopup>();
				list.TabInfoList = tabs;
				list.raidDetailInfoPopup = new GameObject("RaidDetail", typeof(SimpleCover)).GetComponent<SimpleCover>();
				list.raidPlayingList = new GameObject("RaidRows", typeof(RaidScrollList)).GetComponent<RaidScrollList>();
				list.raidCompletedList = new GameObject("DoneRaidRows", typeof(RaidScrollList)).GetComponent<RaidScrollList>();
				list.bossRaidPlayingList = new GameObject("BossRaidRows", typeof(RaidScrollList)).GetComponent<RaidScrollList>();
				foreach (RaidScrollList rows in new[] { list.raidPlayingList, list.raidCompletedList, list.bossRaidPlayingList })
				{
					rows.owner = list;
					rows.baseSlot = new GameObject(rows.name + "Row", typeof(SlotItemRaidBoss)).GetComponent<SlotItemRaidBoss>();
				}
				PartyPopup<NewPartySelectPopup>(UIWidgetType.RaidPartySelectDialog);
			});

			// The raid list (as the world map asks for it) shows Bob's raid; Alice joins it with her heroes.
			Singleton<CorgiClient>.Instance.Request(new RaidGetList("friend"));
			Flush();
			RaidListPopup raids = GamePhaseManager.Instance.GetRaidListDialog();
			raids.Open();
			raids.OnClickBossRaidPlayingTabButton();
			System.Func<SlotItemRaidBoss> row = () => Object.FindObjectsOfType<SlotItemRaidBoss>().SingleOrDefault(r => r.raidBossHpText != null && r.raidBossHpText.text == "300/300");
			Assert.True(Play(() => row() != null));
			row().OnClickRaidJoinButton();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
			Assert.True(popup.IsOpen);
			AddHeroes(2);
			popup.OnClickStartButton();

			// On the combat screen, each action's damage goes to the server's boss; its death ends the raid.
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => phases.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is Raid && dm.State == DungeonState.PlayerAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => !dm.MonsterList.Any(m => m.IsAlive()) && combat.raidInfoPanel.popupRaidDone.activeSelf));
			Flush();
			Assert.Equal("0/300", combat.raidInfoPanel.labelBossHp.text);
			// Bob's line of the raid's talk came with the first answer.
			Assert.Equal("bob: Come and help!", GameObject.Find("RaidTalkLine").transform.Find("raidTalkLabel0").GetComponent<UILabel>().text);
			Assert.Equal(0, (int)raid["bossRaidInfo"]["monsters"][0]["hp"]);
			Assert.Equal("done", (string)raid["bossRaid"]["status"]);
			JsonObject alice = raid["bossRaidInfo"]["memberStatus"].AsArray().OfType<JsonObject>().Single(m => (string)m["userId"] == me.UserId);
			Assert.Equal(300, (int)alice["damage"]);
			Assert.Equal(0, (int)me.BossRaidStat["enterableCount"]);
			// Alice hit the boss: the reward set's gold and gems come by mail; Bob, who did not, gets none.
			Assert.Equal(new[] { "gold:100", "gem:5" }, me.Mails.Select(m => (string)m["attachType"] + ":" + (int)m["attachValue"]).ToArray());
			Assert.Empty(bob.Mails);
			// The combat log of the end went with the raid.
			Assert.Equal("done", (string)Server.State.RaidHistories[(string)raid["bossRaid"]["bossRaidId"]].Livers.Single()["state"]);
		}

		[Fact]
		public void APartyFallingInTheBossRaidItSummoned_IsReportedDeadToTheServer()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("alice", u => { Server.AddCharacter(u, 1); Server.AddCharacter(u, 2); });
			GamePhaseManager phases = RaidWorld(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("BossSummon", typeof(BossRaidSummonDialog));
				PartyPopup<NewPartySelectPopup>(UIWidgetType.RaidPartySelectDialog);
			});

			// The troll of boss raid 3101, as its summon slot selects it, summoned for all players.
			BossRaidSummonInfo troll = new BossRaidSummonInfo();
			Assert.True(troll.Load(3101, 1));
			RaidManager.Instance.selectedBossRaidSummonInfo = troll;
			(GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.BossRaidSummonDialog) as BossRaidSummonDialog).ClickSummonButton();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
			AddHeroes(2);
			popup.OnClickStartButton();

			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => phases.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is Raid && dm.State == DungeonState.PlayerAction));
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => combat.raidInfoPanel.popupRaidDone.activeSelf));
			Flush();

			// The server knows the party fell; the troll keeps its wounds for the raid's other members.
			JsonObject raid = Server.State.BossRaids.Single();
			JsonObject alice = raid["bossRaidInfo"]["memberStatus"].AsArray().OfType<JsonObject>().Single();
			Assert.True(dm.CharList.All(c => !c.IsAlive()));
			Assert.Equal("dead", (string)alice["live"]);
			Assert.Equal("process", (string)raid["bossRaid"]["status"]);
			Assert.Equal(5000 - (int)alice["damage"], (int)raid["bossRaidInfo"]["monsters"][0]["hp"]);
			Assert.Equal(0, (int)me.BossRaidStat["openableCount"]);
		}
	}
}