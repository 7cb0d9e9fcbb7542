using System.Collections.Generic;
using System.Linq;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Boss raids in the world map's raid list: buying another summon for gems; the host giving its raid up.</summary>
	public class BossRaidTests : Corgi.Tests.Raids.RaidFixture
	{
		[Fact]
		public void ASummonBoughtForGems_IsCountedOnTheServer_AndShownInTheRaidList()
		{
			RepoSpecForBoth();
			Texts("labelString", "labelString_BossRaidGemCharge_2", "{0} more today");
			GameServer.User me = SignIn("raider");

			// The raid list carries the boss raid counts.
			Worldmap().OnClickRaidPopupButton();
			Flush();
			Assert.Equal(1, RaidManager.Instance.bossRaidStat.openableCount);
			RaidListPopup list = GamePhaseManager.Instance.GetRaidListDialog();
			list.OnClickBossRaidPlayingTabButton();
			UILabel summonLabel = list.transform.Find("m_lbBossRaidSummonButtonLabel").GetComponent<UILabel>();
			Assert.Equal("Summon (1)", summonLabel.text);

			list.OnClickBossRaidGemChargeButton();
			BossRaidGemChargeDialog charge = GamePhaseManager.Instance.GetBossRaidGemChargeDialog() as BossRaidGemChargeDialog;
			Assert.True(charge.IsOpen);
			UILabel summonsLeft = charge.transform.Find("m_lbSummonInfo").GetComponent<UILabel>();
			Assert.Equal("1 more today", summonsLeft.text);
			charge.ClickChargeSummonButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			Assert.Equal(450, (int)me.Doc["gem"]);
			Assert.Equal(2, (int)me.BossRaidStat["openableCount"]);
			Assert.Equal(450, Player.Instance.Gem);
			Assert.Equal("0 more today", summonsLeft.text);
			Assert.Equal("Summon (2)", summonLabel.text);

			// No more today: the server refuses another one.
			charge.ClickChargeSummonButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Equal(450, (int)me.Doc["gem"]);
			Assert.Equal(2, RaidManager.Instance.bossRaidStat.openableCount);
		}

		[Fact]
		public void TheHostGivesUpItsBossRaid_FromItsRow_AndTheServerEndsIt()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("raider");
			// A boss summoned with the party (what the party popup sends).
			Singleton<CorgiClient>.Instance.Request(new BossRaidOpen(3101, "boss", new List<string> { (string)me.Characters[0]["characterId"] }, null));
			Flush();

			// Its row in the world map's raid list; the host gives it up.
			Worldmap().OnClickRaidPopupButton();
			Flush();
			RaidInfo raid = Assert.Single(RaidManager.Instance.BossRaidPlayingList);
			Assert.Equal(me.UserId, raid.hostUserId);
			GamePhaseManager.Instance.GetRaidListDialog().OnClickBossRaidPlayingTabButton();
			System.Func<SlotItemRaidBoss> row = () => Object.FindObjectsOfType<SlotItemRaidBoss>().SingleOrDefault(r => r.raidGiveupButton.gameObject.activeSelf);
			Assert.True(RunUntil(() => row() != null));
			row().OnClickRaidGiveupButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			Assert.Equal("giveUp", (string)Server.State.BossRaids.Single()["bossRaid"]["status"]);
			Assert.Empty(RaidManager.Instance.BossRaidPlayingList);
		}
	}
}
