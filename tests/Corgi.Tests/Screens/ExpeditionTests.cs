using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Heroes sent on an expedition from the world map's party popup, finished early with gems, rewarded.</summary>
	public class ExpeditionTests : Corgi.Tests.Raids.RaidFixture
	{
		[Fact]
		public void Expedition_StartFinishNowAndClaim_GoThroughTheServer()
		{
			RepoSpecForBoth();
			GameServer.User user = SignIn("explorer");

			// The world map opens the expedition's party popup on group 101 (exploreInfo 301); the
			// three heroes join the party and are sent.
			Worldmap().OnClickExploreDungeonButton(101);
			ExplorePartySelectPopup party = GamePhaseManager.Instance.GetExplorePartySelectDialog();
			Assert.True(party.IsOpen);
			AddHeroes(3);
			party.OnClickExploreStartButton();
			Flush();

			string exploreId = Player.Instance.CharList[0].ExploreId;
			Assert.NotNull(exploreId);
			Assert.All(user.Characters, c => Assert.Equal(exploreId, (string)c["exploreId"]));
			Assert.All(user.Characters, c => Assert.Equal(90, (int)c["lastStamina"]));
			ExploreInfoPopup info = GamePhaseManager.Instance.GetExploreInfoDialog();
			Assert.True(info.IsOpen);
			Assert.False(party.IsOpen);

			// Finish now: 3 heroes x 4 gems for (almost) all of the time; the reward is 20 gold a hero.
			info.OnClickExploreFastDoneButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Equal(488, (int)user.Doc["gem"]);
			Assert.Equal(488, Player.Instance.Gem);
			// The done layout only: the time left and the finish-now price go.
			Assert.False(info.labelExploreDoneTime.gameObject.activeInHierarchy);
			Assert.False(info.buttonFastDone.gameObject.activeInHierarchy);

			int gold = (int)user.Doc["gold"];
			info.OnClickExploreRewardButton();
			Flush();
			Assert.Equal(gold + 60, (int)user.Doc["gold"]);
			Assert.Equal(gold + 60, Player.Instance.Gold);
			Assert.All(user.Characters, c => Assert.Null(c["exploreId"]));
			Assert.All(Player.Instance.CharList, c => Assert.Null(c.ExploreId));
		}
	}
}
