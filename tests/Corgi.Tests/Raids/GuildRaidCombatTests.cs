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
		[Fact]
		public void AGuildRaidJoinedFromTheWindow_TakesThePartysDamage_AndThePartysFallIsKeptOnTheServer()
		{
			RepoSpecForBoth();
			// A fourth hero: the guild raid's party has four places.
			GameServer.User me = SignIn("alice", u => Server.AddCharacter(u, 1));
			FoundGuild("Corgis");
			Become(me);
			MainScene();

			// The captain declares the raid on dungeon 1001 (a troll) and goes in with four heroes.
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
	}
}
