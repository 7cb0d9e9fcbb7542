using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J5: heroes sent on an expedition from the party popup, finished early with gems, rewarded.</summary>
	public class ExpeditionTests : Ui1Fixture
	{
		[Fact]
		public void Expedition_StartFinishNowAndClaim_GoThroughTheServer()
		{
			RepoSheet("characterInfo");
			RepoSheet("guardian");
			Sheet("configInfo", "[{\"maxStamina\":100},{\"staminaRechargeTerm\":300},{\"staminaRechargeValue\":1}]");
			Sheet("vipBonusInfo", "[{\"code\":1,\"vipRank\":0,\"name\":\"none\",\"desc\":\"\",\"needVipPoint\":0},{\"code\":2,\"vipRank\":1,\"name\":\"family\",\"desc\":\"\",\"needVipPoint\":100}]");
			Sheet("dungeonGroupInfo", "[{\"code\":201,\"dungeon\":[],\"loadingModelCode\":[],\"exploreCode\":[301],\"exploreExp\":0,\"exploreGold\":40,\"mapId\":1,\"dungeonGroupId\":201}]");
			Sheet("guildBenefit", "[{\"code\":1,\"baseBenefitCode\":1,\"benefitLevel\":1,\"requestGuildLevel\":1,\"benefitType\":\"ExploreTimeDiscount\",\"conditionValue\":10}]");
			Sheet("exploreInfo", "[{\"code\":301,\"exploreLevel\":1,\"exploreStamina\":10,\"exploreTime\":600,\"exploreInstantGem\":4,\"exploreExp\":5}]");
			JsonObject guardian = null;
			GameServer.User user = SignIn("explorer", u => { u.Doc["gem"] = 10; guardian = Server.AddCharacter(u, 1); });
			Scene(() =>
			{
				new GameObject("ExploreParty", typeof(ExplorePartySelectPopup));
				new GameObject("Member1", typeof(SlotItemPartyMember));
				new GameObject("Member2", typeof(SlotItemPartyMember));
				new GameObject("ExploreInfo", typeof(ExploreInfoPopup));
				new GameObject("Explorer1", typeof(SlotItemExploreMember));
				new GameObject("Worldmap", typeof(NewWorldmapSceneManager));
				new GameObject("Dialog", typeof(Dialog));
			});
			ExplorePartySelectPopup party = GamePhaseManager.Instance.GetExplorePartySelectDialog();
			party.slotPartyMemberList.Add(GameObject.Find("Member1").GetComponent<SlotItemPartyMember>());
			party.slotPartyMemberList.Add(GameObject.Find("Member2").GetComponent<SlotItemPartyMember>());
			foreach (SlotItemPartyMember member in party.slotPartyMemberList)
				member.owner = party;
			party.worldSceneManager = GameObject.Find("Worldmap").GetComponent<NewWorldmapSceneManager>();
			GamePhaseManager.Instance.GetExploreInfoDialog().charSlotList.Add(GameObject.Find("Explorer1").GetComponent<SlotItemExploreMember>());

			// The world map opens the picker on the group; the hero joins the party (here as the
			// tutorial puts one in).
			party.SetExploreDungeonInfo(201);
			party.Open();
			party.ReservePartyMember(new System.Collections.Generic.List<long> { 1 });
			Assert.Equal(new[] { (string)guardian["characterId"], null }, party.GetPartyMemeberList());
			party.OnClickExploreStartButton();
			Flush();

			CharacterItem hero = Player.Instance.CharList[0];
			Assert.NotNull((string)guardian["exploreId"]);
			Assert.Equal((string)guardian["exploreId"], hero.ExploreId);
			Assert.Equal(90, (int)guardian["lastStamina"]);
			ExploreInfoPopup info = GamePhaseManager.Instance.GetExploreInfoDialog();
			Assert.True(info.IsOpen);
			Assert.False(party.IsOpen);

			// Finish now: 1 hero x 4 gems for (almost) all of the time.
			info.OnClickExploreFastDoneButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			EngineLoop.RunFrames(5);
			Flush();
			Assert.Equal(6, (int)user.Doc["gem"]);
			Assert.Equal(6, Player.Instance.Gem);

			info.OnClickExploreRewardButton();
			Flush();
			Assert.Equal(40, (int)user.Doc["gold"]);
			Assert.Equal(40, Player.Instance.Gold);
			Assert.Null(guardian["exploreId"]);
			Assert.Null(hero.ExploreId);
		}
	}
}
