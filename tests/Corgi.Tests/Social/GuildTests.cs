using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Guilds in the host's main scene: founding one from the guild home, asking to join it, and taking the asker in.</summary>
	public class GuildTests : SocialFixture
	{
		[Fact]
		public void TheGuildHomeWakes_WithoutAGuild_FoundingClosedUntilTheConditionDungeonIsCleared()
		{
			RepoSpecForBoth();
			SignIn("newbie");
			MainScene();
			GuildMainPanel home = GuildMainPanel.instance;
			Assert.NotNull(home);
			Assert.True(home.NoGuildUserPopup.activeInHierarchy);
			Assert.False(home.GuildUserPopup.activeSelf);
			Assert.False(home.OtherGuild.activeSelf);
			Assert.False(home.GuildCreateButton.isEnabled);
			Assert.Contains("Clear Goblin Camp to found a guild.", home.GuildCreateInfo.text);
		}

		[Fact]
		public void AGuildIsFounded_AnotherPlayerAsksToJoin_AndTheCaptainTakesHimIn()
		{
			RepoSpecForBoth();
			GameServer.User bob = null;
			GameServer.User alice = SignIn("alice", u => bob = Server.NewUser("bob"));
			MainScene();
			Flush();
			int gold = (int)alice.Doc["gold"];
			GuildMainPanel home = GuildMainPanel.instance;
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(home.NoGuildUserPopup.activeSelf);
			// The founding dungeon (guildConfig guildFoundConditionDungeonCode) is cleared, as a won
			// combat's result marks it: the guild page, shown again, opens founding.
			Player.Instance.UpdateDungeonProcess(13);
			home.SetMyGuild();
			Assert.True(home.GuildCreateButton.isEnabled);

			// Founding, from the guild home of a player without a guild.
			home.OnClickCreateGuildButton();
			GuildCreateDialog create = GamePhaseManager.Instance.GetGuildCreateDialog();
			Assert.True(create.IsOpen);
			create.guildName.value = "Corgis";
			create.ShowConfirmPopup();
			create.OnClickGuildCreateButton();
			Flush();
			Assert.Equal(gold - 1000, (int)alice.Doc["gold"]);
			Assert.True(GuildManager.Instance.HasGuild);
			Assert.Equal("Corgis is founded!", dialog.MessageLabel.text);
			Assert.True(home.GuildUserPopup.activeSelf);
			Assert.Equal("Corgis", home.MyGuildNameLabel.text);
			string guildId = GuildManager.Instance.MyGuildID;
			dialog.OnClickButton(0);
			EngineLoop.RunFrames(10);
			Assert.False(create.IsOpen);

			// Another player sees the guild's home and asks to join.
			Become(bob);
			GuildManager.Instance.RequestGuildInfoOther(guildId, (code, info, members, achievement) => home.SetOtherGuild(info, members, achievement));
			Flush();
			Assert.True(home.OtherGuildJoinButton.activeSelf);
			home.OnClickGuildJoinButton();
			dialog.OnClickButton(0);
			Flush();
			Assert.Equal("Your request was sent.", dialog.MessageLabel.text);
			Assert.True(((JsonObject)Server.State.Guilds[guildId]["requests"]).ContainsKey(bob.UserId));

			// The captain's guild info lists the members; its settings the player asking, who is taken in.
			Become(alice);
			home.OnClickGuildInfoButton();
			Flush();
			GuildInfoDialog info = GamePhaseManager.Instance.GetGuildInfoDialog();
			Assert.Equal(new[] { "alice" }, Names(info));
			info.OnClickGuildSettingButton();
			Flush();
			SlotItemGuildMember request = GamePhaseManager.Instance.GetGuildSettingDialog().NewMemberPrefab.GetComponent<SlotItemGuildMember>();
			Assert.Equal("bob", request.FriendNameLabel.text);
			request.OnClickAcceptButton();
			Flush();
			Assert.Equal(guildId, bob.GuildId);
			Assert.Equal(2, GuildManager.Instance.MyGuildMemberInfo.count);
			info.SetInfo();
			Flush();
			Assert.Equal(new[] { "alice", "bob" }, Names(info));
		}

		[Fact]
		public void APersonalMissionAccomplished_ItsRewardIsTakenOnce_FromTheMissionDialog()
		{
			RepoSpecForBoth();
			GameServer.User alice = SignIn("alice");
			FoundGuild("Corgis");
			MainScene();
			Flush();
			// An equipment enhance counts for the personal mission (guildPersonalMissionInfo 1, one to accomplish).
			Server.GuildPersonalMissionProgress(alice, "equipEnhanceCount", 1);
			int gold = (int)alice.Doc["gold"];

			GuildMainPanel.instance.OnClickGuildMissionButton();
			Flush();
			GuildMissionDialog missions = GamePhaseManager.Instance.GetGuildMissionDialog();
			Assert.True(missions.IsOpen);
			UserMissionPrefab row = missions.UserMissionRoot.GetComponentsInChildren<UserMissionPrefab>().Single();
			Assert.Equal("Enhance equipment", row.MissionTitle.text);
			Assert.True(row.RewardGetButton.isEnabled);

			row.OnClickRewardButton();
			Flush();
			Assert.Equal(gold + 100, (int)alice.Doc["gold"]);
			// Its only step rewarded, the mission is complete: its row is covered.
			Assert.True(row.CoverObj.activeSelf);

			// Taken again (pressed twice before the cover came): the server refuses, nothing is paid.
			row.OnClickRewardButton();
			Flush();
			Assert.Equal(gold + 100, (int)alice.Doc["gold"]);
		}

		[Fact]
		public void APersonalMissionOfOneStep_ItsDetailsNextButton_StaysOnThatStep()
		{
			RepoSpecForBoth();
			GameServer.User alice = SignIn("alice");
			FoundGuild("Corgis");
			MainScene();
			Flush();
			Server.GuildPersonalMissionProgress(alice, "equipEnhanceCount", 1);

			GuildMainPanel.instance.OnClickGuildMissionButton();
			Flush();
			GuildMissionDialog missions = GamePhaseManager.Instance.GetGuildMissionDialog();
			missions.UserMissionRoot.GetComponentsInChildren<UserMissionPrefab>().Single().OnClick();
			MissionDetailPopup detail = missions.missionDetailPopup;
			Assert.Equal("Enhance equipment (1/1)", detail.MissionTitle.text);

			// The only step is also the last; Next (left on at step one) keeps it shown.
			detail.OnClickNextButton();
			Assert.Equal("Enhance equipment (1/1)", detail.MissionTitle.text);
		}

		[Fact]
		public void AGuildAchievementLookup_OfTheFirstOfTwoCodes_GivesThatAchievement()
		{
			GuildAchievement achievements = new GuildAchievement();
			achievements.Load(new JSONObject("{\"guildAchievements\":[{\"achievementCode\":7},{\"achievementCode\":8}]}"));
			Assert.Equal(7, achievements.GetGuildAchievementInfo(7).achievementCode);
		}

		[Fact]
		public void AGuildAchievementCode_ThatIsNotLoaded_IsNotComplete()
		{
			GuildAchievement achievements = new GuildAchievement();
			achievements.Load(new JSONObject("{\"guildAchievements\":[{\"achievementCode\":7,\"accomplished\":true}]}"));
			Assert.True(achievements.IsCompleteGuildMission(7));
			Assert.False(achievements.IsCompleteGuildMission(8));
		}

		/// <summary>The member rows' names (the player's own is coloured).</summary>
		private static string[] Names(GuildInfoDialog info)
		{
			return info._wrapContent.GetComponentsInChildren<GuildMemberContents>(false).Select(r => System.Text.RegularExpressions.Regex.Replace(r.name.text, @"\[[0-9a-fA-F-]*\]", "")).OrderBy(n => n).ToArray();
		}
	}
}
