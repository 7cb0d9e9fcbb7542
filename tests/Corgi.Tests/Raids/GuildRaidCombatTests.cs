using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using Xunit;

namespace Corgi.Tests.Raids
{
	/// <summary>A guild raid entered from the guild raid window with a party of four, fought on the combat screen until the party falls.</summary>
	public class GuildRaidCombatTests : RaidFixture
	{
		// The captain founds a guild, declares the raid on dungeon 1001 (a troll) from the guild raid window and goes
		// in with four heroes (a fourth hero: the guild raid's party has four places), up to the first hero's turn.
		GameServer.User EnterTheRaid()
		{
			GameServer.User me = SignIn("alice", u => Server.AddCharacter(u, 1));
			FoundGuild("Corgis");
			Become(me);
			MainScene();
			GuildMainPanel.instance.OnClickGuildRaidButton();
			GuildRaidDialog dialog = GamePhaseManager.Instance.GetGuildRaidDialog();
			System.Func<SlotItemGuildRaidDungeon> row = () => dialog.gridRoot.GetComponentsInChildren<SlotItemGuildRaidDungeon>(false).FirstOrDefault();
			Assert.True(RunUntil(() => row() != null));
			row().OnClickDeclareButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Assert.True(RunUntil(() => GuildRaidManager.Instance.GetGuildRaidInfo(1001) != null));
			row().ShowRaidPartyPopup();
			GuildRaidPartySelectPanel popup = GamePhaseManager.Instance.GetGuildRaidPartyDialog();
			Assert.True(popup.IsOpen);
			AddHeroes(4);
			popup.OnClickRaidStartButton();
			DungeonManager dm = DungeonManager.Instance;
			Assert.True(Play(() => GamePhaseManager.Instance.GamePhase == EGamePhase.Combat && dm.GetCurDungeon() is GuildRaid && dm.State == DungeonState.PlayerAction));
			return me;
		}

		[Fact]
		public void AGuildRaidJoinedFromTheWindow_TakesThePartysDamage_AndThePartysFallIsKeptOnTheServer()
		{
			RepoSpecForBoth();
			GameServer.User me = EnterTheRaid();
			DungeonManager dm = DungeonManager.Instance;
			Assert.Equal(4, dm.CharList.Count);
			CombatSceneManager combat = Object.FindObjectOfType<CombatSceneManager>();
			Assert.True(Play(() => combat.raidInfoPanel.popupRaidDone.activeSelf));
			Flush();

			// The party fell: the troll keeps what it lost to the party's blows, the raid goes on for the guild.
			JsonObject raid = Server.State.GuildRaids[me.GuildId].Single();
			JsonObject alice = raid["status"]["memberStatus"].AsArray().OfType<JsonObject>().Single();
			Assert.True(dm.CharList.All(c => !c.IsAlive()));
			Assert.Equal("dead", (string)alice["live"]);
			Assert.True((int)alice["damage"] > 0);
			Assert.Equal(5000 - (int)alice["damage"], (int)raid["status"]["monsters"][0]["hp"]);
			Assert.Equal(dm.MonsterList.Single().CurHP, (int)raid["status"]["monsters"][0]["hp"]);
			Assert.Equal("trying", (string)raid["raid"]["state"]);
			Assert.Equal("giveUp", (string)Server.State.RaidHistories[(string)raid["raid"]["guildRaidId"]].Livers.Single()["state"]);
		}

		[Fact]
		public void AnotherMembersJoinRepeatedInALaterReply_GivesItsGuildBuffOnce()
		{
			RepoSpecForBoth();
			EnterTheRaid();
			// Bob's flagship, a wizard, brings the guild buff of the passive 1502 to the heroes of the raid.
			CorgiStaticData.Instance.GetOrig().SaveSpec("characterInfo", 0, new JSONObject(TestWorld.RepoTableWith("characterInfo", 2, "[{\"code\":2,\"characterGuildBuff\":[1502]}]")));
			CorgiStaticData.Instance.FinishProcessNew(new System.Collections.Generic.List<DataStatus>());
			DungeonManager dm = DungeonManager.Instance;
			int[] held = dm.CharList.Select(c => c.PassiveList.Count(p => p.Code == 1502L)).ToArray();

			// Bob joins now (the server's time of its last answer); an action's reply brings it, the next one repeats that queue.
			JSONObject reply = new JSONObject("{\"raidQueue\":[{\"eventType\":\"join\",\"eventTimestamp\":" + CorgiTime.lastRequestTimestamp + ",\"data\":{\"userId\":\"bob\",\"nickname\":\"bob\",\"flagShipCharacterCode\":2}}]}");
			dm.OnGuildRaidAction(reply);
			dm.OnGuildRaidAction(reply);
			Assert.Equal(held.Select(n => n + 1).ToArray(), dm.CharList.Select(c => c.PassiveList.Count(p => p.Code == 1502L)).ToArray());
		}
	}
}
