using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Guild raids: the captain declares one from the guild raid window; it runs for the whole guild.</summary>
	public class GuildRaidTests : SocialFixture
	{
		[Fact]
		public void TheCaptainDeclaresARaid_ItsDungeonShowsItOn_AndTheNextWaitsForIt()
		{
			RepoSpecForBoth();
			GameServer.User alice = SignIn("alice");
			FoundGuild("Corgis");
			Become(alice);
			// The main scene, whose services join the guild's chat: the guild's events come through it.
			MainScene();
			Assert.True(RunUntil(() => Singleton<ChatingManager>.Instance.IsJoined));
			GuildMainPanel home = GuildMainPanel.instance;
			GuildRaidDialog dialog = GamePhaseManager.Instance.GetGuildRaidDialog();

			home.OnClickGuildRaidButton();
			Assert.True(RunUntil(() => Rows(dialog).Length == 2));
			Assert.Equal(new[] { true, false }, Rows(dialog).Select(r => r.DeclareButton.activeSelf).ToArray());
			Assert.Equal("Waiting", Rows(dialog)[0].RaidStatusLabel.text);

			Rows(dialog)[0].OnClickDeclareButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Assert.True(RunUntil(() => Rows(dialog)[0].RaidStatusLabel.text == "On"));

			GuildRaidInfo raid = GuildRaidManager.Instance.GetGuildRaidInfo(1001);
			Assert.Equal(GuildRaidInfo.eState.eProgress, raid.state);
			Assert.Equal("3 tries left", Rows(dialog)[0].JoinLabel.text);
			Assert.False(Rows(dialog)[0].DeclareButton.activeSelf);
			Assert.Equal("trying", (string)Server.State.GuildRaids[GuildManager.Instance.MyGuildID].Single()["raid"]["state"]);
			// The raid's start comes to the guild through its chat: the guild home counts the tries left.
			Assert.True(RunUntil(() => home.MyGuildRaidLabel.text.StartsWith("Guild raid 3/3")));
		}

		private static SlotItemGuildRaidDungeon[] Rows(GuildRaidDialog dialog)
		{
			return dialog.gridRoot.GetComponentsInChildren<SlotItemGuildRaidDungeon>(false);
		}
	}
}
