using System.Linq;
using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Guilds: founding one from the guild home, asking to join it, and taking the asker in.</summary>
	public class GuildTests : SocialFixture
	{
		/// <summary>The guild tables of the data set, and the texts the test reads.</summary>
		private void GuildTables()
		{
			GuildSheets();
			Texts("labelString", "GuildFoundConfirmText", "{0} is founded!", "basicNotice", "Welcome to {0}");
			Texts("guildSystem", "SendGuildAssignConfirm", "Ask to join?", "SendGuildAssignText", "Asked.");
		}

		private void GuildScreens()
		{
			Scene(() =>
			{
				new GameObject("Gnb", typeof(GlobalNavigationManager));
				new GameObject("Dialog", typeof(Dialog));
				new GameObject("GuildHome", typeof(GuildMainPanel));
				GuildCreateDialog create = new GameObject("GuildCreate", typeof(GuildCreateDialog)).GetComponent<GuildCreateDialog>();
				for (int i = 0; i < 3; i++)
				{
					create.baseMarkLabel[i] = new GameObject("MarkLabel" + i, typeof(UILabel)).GetComponent<UILabel>();
					create.baseMarkSprite[i] = new GameObject("MarkSprite" + i, typeof(UISprite)).GetComponent<UISprite>();
				}
				GuildInfoDialog info = new GameObject("GuildInfo", typeof(GuildInfoDialog)).GetComponent<GuildInfoDialog>();
				for (int i = 0; i < 3; i++)
				{
					info.GuildInfoTabList[i] = new GameObject("InfoTab" + i);
					info.GuildInfoTabButton[i] = new GameObject("InfoTabButton" + i, typeof(UIButton), typeof(UIToggle)).GetComponent<UIButton>();
				}
				// The achievements tab: one list a category.
				info.guildAchievePopup = new GameObject("Achievements", typeof(GuildAchievePopup)).GetComponent<GuildAchievePopup>();
				for (int i = 0; i < 3; i++)
					info.guildAchievePopup.achieveList[i] = new GameObject("AchieveList" + i, typeof(GuildAchieveList)).GetComponent<GuildAchieveList>();
				// The member rows: a hidden row template, cloned into the wrapped list.
				GameObject memberRow = new GameObject("MemberRow", typeof(GuildMemberContents));
				memberRow.SetActive(false);
				info.GuildMemberPrefab = memberRow;
				GuildSettingDialog setting = new GameObject("GuildSetting", typeof(GuildSettingDialog)).GetComponent<GuildSettingDialog>();
				for (int i = 0; i < 3; i++)
				{
					setting.ManageLabel[i] = new GameObject("ManageLabel" + i);
					setting.ManageToggleButton[i] = new GameObject("ManageToggle" + i, typeof(UIButton)).GetComponent<UIButton>();
				}
				setting.NewMemberPrefab = new GameObject("RequestRow", typeof(SlotItemGuildMember));
			});
			// The guild info's study (benefits) page is not looked at here: left out, as the dialog allows.
			GamePhaseManager.Instance.GetGuildInfoDialog().guildStudyPopup = null;
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void AGuildIsFounded_AnotherPlayerAsksToJoin_AndTheCaptainTakesHimIn()
		{
			GuildTables();
			GameServer.User bob = null;
			GameServer.User alice = SignIn("alice", u => { u.Doc["gold"] = 1500; u.ClearedDungeons.Add(11); bob = Server.NewUser("bob"); });
			GuildScreens();
			GuildMainPanel home = GuildMainPanel.instance;
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			Assert.True(home.NoGuildUserPopup.activeSelf);
			// The founding dungeon (guildConfig guildFoundConditionDungeonCode) is cleared: founding is open.
			Assert.True(home.GuildCreateButton.isEnabled);

			// Founding, from the guild home of a player without a guild.
			home.OnClickCreateGuildButton();
			GuildCreateDialog create = GamePhaseManager.Instance.GetGuildCreateDialog();
			Assert.True(create.IsOpen);
			create.guildName.value = "Corgis";
			create.ShowConfirmPopup();
			create.OnClickGuildCreateButton();
			Flush();
			Assert.Equal(500, (int)alice.Doc["gold"]);
			Assert.Equal(500, Player.Instance.Gold);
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
			Assert.Equal("Asked.", dialog.MessageLabel.text);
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

		/// <summary>The member rows' names (the player's own is coloured).</summary>
		private static string[] Names(GuildInfoDialog info)
		{
			return info._wrapContent.GetComponentsInChildren<GuildMemberContents>(false).Select(r => System.Text.RegularExpressions.Regex.Replace(r.name.text, @"\[[0-9a-fA-F-]*\]", "")).OrderBy(n => n).ToArray();
		}
	}
}
