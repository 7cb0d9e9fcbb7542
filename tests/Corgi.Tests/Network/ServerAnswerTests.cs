/*
 * Drives screens of the main scene against the game server, inspecting both the server's account
 * documents and the client's state. The three refusal tests change the server's account after the
 * client has loaded it, by removing essences or cutting gold, and then press the action. The
 * server must then refuse, leaving every affected value as it was. The other tests read
 * server-built answers through the guild search, guild info, social and mail screens.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Network
{
	/// <summary>
	/// The stand-in server's answers as the screens of the host's main scene show them: a refused price leaves the
	/// account as it was, a guild found by part of its name, members' and friends' last connection, a coupon's reward mail.
	/// </summary>
	public class ServerAnswerTests : Heroes.HeroesFixture
	{
		// ---- a refused request changes nothing (the server's account differs from what the client saw) ----

		[Fact]
		public void ACombineRefusedForMissingMaterials_LeavesTheGoldAndScrollsAsTheyWere()
		{
			GameServer.User me = NewAccount("alchemist");
			int gold = (int)me.Doc["gold"];
			CharacterSceneManager heroes = Heroes(CharacterType.Cleric);
			heroes.inventoryPopup.OnClickInventoryButton();
			heroes.inventoryPopup.OnClickSkillCombineButton();
			EngineLoop.RunFrames(10);
			SkillCombineDialog combine = GamePhaseManager.Instance.GetSkillCombineDialog();
			// Grade 2 and the Damage material are chosen, then the first three filled slots of
			// step 2 are picked as the scrolls to combine.
			combine.SkillCombineStep1.SelectGrade(2);
			combine.SkillCombineStep1.SkillCombineMaterials.Single(m => m.SkillType == SkillType.Damage).SendMessage("OnClick");
			combine.SkillCombineStep1.OnClickNext();
			foreach (InventorySlot slot in combine.SkillCombineStep2.GridRoot.GetComponentsInChildren<InventorySlot>().Where(s => s.InventoryItem != null).Take(3))
				slot.OnClickSlot(0);
			// The essences (item 100) went on another device.
			foreach (JsonNode essence in me.Items.Where(i => (long)i["itemCode"] == 100).ToList())
				me.Items.Remove(essence);
			// The scrolls are counted after the essence removal and before the combine, so the
			// count afterwards shows that none was consumed or produced.
			int scrolls = me.Items.Count(i => (string)i["itemType"] == "skill");

			combine.SkillCombineStep2.SkillSynthesis();
			Flush();

			Assert.Equal(gold, (int)me.Doc["gold"]);
			Assert.Equal(scrolls, me.Items.Count(i => (string)i["itemType"] == "skill"));
		}

		[Fact]
		public void AnEnhanceRefusedForGold_LeavesTheSpareCopy()
		{
			GameServer.User me = NewAccount("smith");
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.inventoryPopup.OnClickInventoryButton();
			EngineLoop.RunFrames(5);
			Slot(heroes.inventoryPopup.inventoryPanel, 8001).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.EquipEnhance);
			EngineLoop.RunFrames(10);
			EquipEnhanceDialog enhance = GamePhaseManager.Instance.GetEquipEnhanceDialog();
			enhance.materialRoot.GetComponentsInChildren<InventorySlot>().Single().OnClickSlot(0);
			// The gold went on another device.
			me.Doc["gold"] = 0;

			enhance.OnClickEnhanceButton();
			Answer();
			Flush();

			// Both copies of 8001 must remain with no enhance count, meaning the material was
			// kept; a missing intensionCount counts as 0.
			Assert.Equal(2, me.Items.Count(i => (long)i["itemCode"] == 8001));
			Assert.All(me.Items.Where(i => (long)i["itemCode"] == 8001), i => Assert.Equal(0, (int?)i["intensionCount"] ?? 0));
		}

		[Fact]
		public void ARelicEnhanceRefusedForGold_LeavesTheCopiesAndCoins()
		{
			GameServer.User me = NewAccount("collector");
			CharacterSceneManager heroes = Heroes(CharacterType.Guardian);
			heroes.characterEquipPanel.relicSlot.OnClickSlot(0);
			EngineLoop.RunFrames(10);
			Slot(GamePhaseManager.Instance.GetRelicDialog().grid, 7001).OnClickSlot(0);
			TapTooltip(UIShortTopltipButtonType.RelicUpgrade);
			EngineLoop.RunFrames(10);
			// The item list is serialized before the refusal so it can be compared whole, as text,
			// afterwards.
			string coins = me.Items.ToJsonString();
			// Level 1 takes 100 gold; 50 are left after another device.
			me.Doc["gold"] = 50;

			GamePhaseManager.Instance.GetRelicEnhanceDialog().OnClickRelicEnhanceButton();
			Answer();
			Flush();

			// The only relic must still be at level 1 with a stack of 1.
			JsonObject relic = me.Relics.OfType<JsonObject>().Single();
			Assert.Equal(1, (int)relic["level"]);
			Assert.Equal(1, (int)relic["stack"]);
			Assert.Equal(coins, me.Items.ToJsonString());
			Assert.Equal(50, (int)me.Doc["gold"]);
		}

		// ---- the other answers ----

		[Fact]
		public void AGuildIsFound_ByPartOfItsName()
		{
			NewAccount("alice", u => Server.NewUser("bob"));
			FoundGuild("Corgis");
			Become(Server.State.FindByNickname("bob"));
			GuildMainPanel.instance.OnClickGuildSearchButton();
			GuildRankDialog search = GamePhaseManager.Instance.GetGuildRankDialog();

			// Only the prefix "Corg" is typed, yet the single result row shows the guild's level
			// and full name.
			search.nameSearch.value = "Corg";
			search.OnClickNameSearchButton();
			Flush();

			Assert.Equal("Lv1 Corgis", search.GuildSearchListRoot.GetComponentsInChildren<GuildSearchPrefab>().Single().GuildLvName.text);
		}

		[Fact]
		public void AMembersAndAFriendsLastConnection_AreTheServersTime()
		{
			RepoSpecForBoth();
			GameServer.User bob = null;
			GameServer.User alice = SignIn("alice", u => { bob = Server.NewUser("bob"); Server.AddCharacter(bob, 1); u.FriendIds.Add(bob.UserId); bob.FriendIds.Add(u.UserId); });
			// Bob founds a guild (his last request) and takes alice in.
			Become(bob);
			FoundGuild("Corgis");
			((JsonObject)Server.State.Guilds[bob.GuildId]["members"])[alice.UserId] = new JsonObject { ["auth"] = "member", ["ct"] = DateTime.UtcNow.ToString("o") };
			alice.GuildId = bob.GuildId;
			Become(alice);
			MainScene();
			Flush();

			GuildMainPanel.instance.OnClickGuildInfoButton();
			Flush();
			GuildMemberContents member = GamePhaseManager.Instance.GetGuildInfoDialog()._wrapContent.GetComponentsInChildren<GuildMemberContents>(false).Single(r => r.name.text == "bob");
			// Bob's last request came moments before, so both the guild row and the friend row
			// show zero minutes.
			Assert.Equal("/ 0 minutes ago", member.lastConnectTime.text);
			GamePhaseManager.Instance.GetGNB().OnClickMailButton();
			Flush();
			SlotItemFriend friend = GamePhaseManager.Instance.GetSocialDialog().friendScrollList.GetComponentsInChildren<SlotItemFriend>().Single(s => s.gameObject.activeSelf);
			Assert.Equal("/ 0 minutes ago", friend.FriendStateDescLabel.text);
		}

		[Fact]
		public void ACouponsRewardMail_ReachesTheMailboxOnce_AndIsTaken()
		{
			GameServer.User me = NewAccount("coupon", u => u.Vid = "vid_coupon");
			Server.State.AddCoupon("WELCOME001 gem 100");
			CommonModuleDelegate.isLogined = true;
			CommonModuleDelegate.vid = "vid_coupon";
			int gem = (int)me.Doc["gem"];
			// The previous CORGI_COUPON_URL is kept so that finally can restore it for later
			// tests.
			string couponUrl = Environment.GetEnvironmentVariable("CORGI_COUPON_URL");
			Environment.SetEnvironmentVariable("CORGI_COUPON_URL", Server.BaseUrl.TrimEnd('/'));
			try
			{
				// Redeemed at a change of view, then once more at the next.
				foreach (EGamePhase view in new[] { EGamePhase.WorldMap, EGamePhase.MainMenu })
				{
					// The same code is sent before each phase change, so it is redeemed twice.
					GameObject.Find("DeepLink").SendMessage("OnCallbackDeepLink", "WELCOME-001");
					GamePhaseManager.Instance.GamePhase = view;
					Flush();
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("CORGI_COUPON_URL", couponUrl);
			}
			// Button 0 of the open message box is pressed before the mailbox is opened.
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			GamePhaseManager.Instance.GetGNB().OnClickMailButton();
			Flush();
			SocialPopupManager social = GamePhaseManager.Instance.GetSocialDialog();
			social.OnMailBoxTabButton();
			Flush();

			// Exactly one active mail row must exist, so the second redemption sent no second
			// reward.
			SlotItemMail row = social.mailScrollList.GetComponentsInChildren<SlotItemMail>().Single(s => s.gameObject.activeSelf);
			Assert.Equal("Coupon WELCOME001", row.MailTextLabel.text);
			row.OnRewardGetButton();
			Flush();
			// Taking the reward must add the coupon's 100 gems on the server and in Player alike.
			Assert.Equal(gem + 100, (int)me.Doc["gem"]);
			Assert.Equal(gem + 100, Player.Instance.Gem);
		}
	}
}
