using System;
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
	/// <summary>Boss raids: buying another summon for gems from the raid list.</summary>
	public class BossRaidTests : SocialFixture
	{
		[Fact]
		public void ASummonBoughtForGems_IsCountedOnTheServer_AndShownInTheRaidList()
		{
			Sheet("shopBossRaidInfo", "[{\"code\":1,\"productType\":\"bossRaidSummon\",\"price\":50},{\"code\":2,\"productType\":\"bossRaidParticipate\",\"price\":30}]");
			Sheet("vipBonusInfo", "[{\"code\":1,\"vipRank\":1,\"name\":\"family\",\"desc\":\"\",\"needVipPoint\":0,\"bossRaidSummon\":1,\"bossRaidParticipate\":2},{\"code\":2,\"vipRank\":2,\"name\":\"bronze\",\"desc\":\"\",\"needVipPoint\":100,\"bossRaidSummon\":2,\"bossRaidParticipate\":3}]");
			Texts("labelString", "labelString_BossRaid_4", "Summon ({0})", "labelString_BossRaidGemCharge_2", "{0} more today", "labelString_BossRaidGemCharge_4", "Buy?");
			GameServer.User me = SignIn("raider", u => u.Doc["gem"] = 100);
			Scene(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("GemCharge", typeof(BossRaidGemChargeDialog));
				// The tab bar wakes before the window, which sets its tabs up as it wakes.
				List<RaidListPopup.TabInfo> tabs = new List<RaidListPopup.TabInfo>();
				foreach (RaidListPopup.eTabMenu tab in new[] { RaidListPopup.eTabMenu.eTab_RaidPlaying, RaidListPopup.eTabMenu.eTab_BossRaidPlaying, RaidListPopup.eTabMenu.eTab_RaidCompleted })
				{
					tabs.Add(new RaidListPopup.TabInfo
					{
						tabType = tab,
						slotItemBase = new GameObject(tab + "Row"),
						tabPage = new GameObject(tab + "Page"),
						tabButton = new GameObject(tab + "Tab", typeof(SocialTabButton)).GetComponent<SocialTabButton>(),
						scrollView = new GameObject(tab + "List", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>(),
					});
				}
				new GameObject("RaidList").AddComponent<RaidListPopup>().TabInfoList = tabs;
			});
			// After the sign-in the login asks for the raid list, which carries the boss raid counts.
			Singleton<CorgiClient>.Instance.Request(new RaidGetList("friend", null));
			Flush();
			Assert.Equal(1, RaidManager.Instance.bossRaidStat.openableCount);

			RaidListPopup list = GamePhaseManager.Instance.GetRaidListDialog();
			list.Open();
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

			Assert.Equal(50, (int)me.Doc["gem"]);
			Assert.Equal(2, (int)me.BossRaidStat["openableCount"]);
			Assert.Equal(50, Player.Instance.Gem);
			Assert.Equal("0 more today", summonsLeft.text);
			Assert.Equal("Summon (2)", summonLabel.text);

			// No more today: the server refuses another one.
			charge.ClickChargeSummonButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Equal(50, (int)me.Doc["gem"]);
			Assert.Equal(2, RaidManager.Instance.bossRaidStat.openableCount);
		}

		[Fact]
		public void TheHostGivesUpItsBossRaid_FromItsRow_AndTheServerEndsIt()
		{
			LoadRepoSpec();
			foreach (string sheet in new[] { "bossRaidDungeonInfo", "bossRaidStageInfo", "unitInfo" })
				RepoSheet(sheet);
			Texts("labelString", "labelString_BossRaid_7", "Give up?");
			GameServer.User me = SignIn("raider", u => Server.AddCharacter(u, 1));
			Scene(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("BossRow", typeof(SlotItemRaidBoss));
			});
			// A boss summoned with the party (what the party popup sends), then the raid list.
			Singleton<CorgiClient>.Instance.Request(new BossRaidOpen(3101, "boss", new List<string> { (string)me.Characters[0]["characterId"] }, null));
			Singleton<CorgiClient>.Instance.Request(new RaidGetList("friend", null));
			Flush();
			RaidInfo raid = Assert.Single(RaidManager.Instance.BossRaidPlayingList);
			Assert.Equal(me.UserId, raid.hostUserId);

			// Its row in the raid list, as the list sets it; the host gives it up.
			SlotItemRaidBoss row = GameObject.Find("BossRow").GetComponent<SlotItemRaidBoss>();
			row.SetRaidInfo(raid);
			row.OnClickRaidGiveupButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();

			Assert.Equal("giveUp", (string)Server.State.BossRaids.Single()["bossRaid"]["status"]);
			Assert.Empty(RaidManager.Instance.BossRaidPlayingList);
		}
	}
}
