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
	/// Boss raids from the world map's raid list: one another player summoned, joined through the
	/// party popup and fought to the boss's death; one the player summons from the list and leaves
	/// at once.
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
				bob = Server.NewUser("bob");
				bobsHero = Server.AddCharacter(bob, 1);
			});
			// Bob summons boss raid 3102 (a goblin, bossRaidStageInfo 3102) for all players.
			As(bob, () => Singleton<CorgiClient>.Instance.Request(new BossRaidOpen(3102, "all", new List<string> { (string)bobsHero["characterId"] }, null)));
			JsonObject raid = Server.State.BossRaids.Single();
			As(bob, () => Singleton<CorgiClient>.Instance.Request(new BossRaidSendMessage("0", (string)raid["bossRaid"]["bossRaidId"], "Come and help!", 0, null)));

			// The world map's raid list shows Bob's raid; Alice joins it with her heroes.
			Worldmap().OnClickRaidPopupButton();
			Flush();
			RaidListPopup raids = GamePhaseManager.Instance.GetRaidListDialog();
			Assert.True(raids.IsOpen);
			raids.OnClickBossRaidPlayingTabButton();
			System.Func<SlotItemRaidBoss> row = () => Object.FindObjectsOfType<SlotItemRaidBoss>().SingleOrDefault(r => r.raidBossHpText.text == "300/300");
			Assert.True(Play(() => row() != null));
			row().OnClickRaidJoinButton();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
			Assert.True(popup.IsOpen);
			AddHeroes(3);
			popup.OnClickStartButton();

			// On the combat screen, each action's damage goes to the server's boss; its death ends the raid.
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is Raid && dm.State == DungeonState.PlayerAction));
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
			Assert.Equal(new[] { "gold:100 Boss raid reward", "gem:5 Boss raid reward" }, me.Mails.Select(m => (string)m["attachType"] + ":" + (long)m["attachValue"] + " " + (string)m["message"]).ToArray());
			Assert.Empty(bob.Mails);
			// The combat log of the end went with the raid.
			Assert.Equal("done", (string)Server.State.RaidHistories[(string)raid["bossRaid"]["bossRaidId"]].Livers.Single()["state"]);
		}

		[Fact]
		public void TheSummonerGivingUpItsFight_IsDeadInTheRaid_WhichGoesOnForTheOthers()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("bob");

			// The raid list's summon button opens the summon dialog (its last boss, the goblin of
			// boss raid 3102, chosen), summoned for all players with the party.
			Worldmap().OnClickRaidPopupButton();
			Flush();
			RaidListPopup raids = GamePhaseManager.Instance.GetRaidListDialog();
			raids.OnClickBossRaidPlayingTabButton();
			raids.OnClickBossRaidBossSummonButton();
			BossRaidSummonDialog summon = GamePhaseManager.Instance.GetBossRaidSummonDialog();
			Assert.True(Play(() => summon.IsOpen && RaidManager.Instance.selectedBossRaidSummonInfo != null, 60));
			summon.TabAll();
			summon.ClickSummonButton();
			NewPartySelectPopup popup = GamePhaseManager.Instance.GetRaidPartySelectDialog();
			AddHeroes(3);
			popup.OnClickStartButton();
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is Raid && dm.State == DungeonState.PlayerAction));

			// Give up from the drop info, as soon as the first hero is to act: the answer Yes leaves.
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			combat.OnClickDropInfoButton();
			Object.FindObjectOfType<DropInfoDialog>().OnClickGiveupButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.MainMenu, 600));
			Flush();

			// The server knows its summoner left unhurt and without a blow: the goblin waits for the others.
			JsonObject raid = Server.State.BossRaids.Single();
			JsonObject bob = raid["bossRaidInfo"]["memberStatus"].AsArray().OfType<JsonObject>().Single();
			Assert.Equal(3102, (long)raid["bossRaid"]["dungeonCode"]);
			Assert.Equal("all", (string)raid["bossRaid"]["bossRaidType"]);
			Assert.Equal("dead", (string)bob["live"]);
			Assert.Equal(0, (int)bob["damage"]);
			Assert.Equal(300, (int)raid["bossRaidInfo"]["monsters"][0]["hp"]);
			Assert.Contains((string)raid["bossRaid"]["status"], new[] { "open", "process" });
			Assert.Equal("giveUp", (string)Server.State.RaidHistories[(string)raid["bossRaid"]["bossRaidId"]].Livers.Single()["state"]);
			Assert.Equal(0, (int)me.BossRaidStat["openableCount"]);
		}
	}
}
