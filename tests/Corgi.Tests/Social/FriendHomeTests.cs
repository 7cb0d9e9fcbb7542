using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>Friends: another player's home (opened from a guild member, a ranker, a mail...), its friend list, and asking it to be a friend.</summary>
	public class FriendHomeTests : SocialFixture
	{
		[Fact]
		public void AnotherPlayersHome_ShowsHisFriends_AndAsksHimToBeAFriend()
		{
			RepoSpecForBoth();
			GameServer.User bob = null, carol = null;
			GameServer.User me = SignIn("alice", u =>
			{
				bob = Server.NewUser("bob");
				carol = Server.NewUser("carol");
				bob.Doc["statusMsg"] = "Out raiding";
				bob.LastConnect = GameServer.Server.NowMillis() - 3 * 3600 * 1000L;
				// His hero, with its three skill slots (empty: null) as another player's page carries them.
				System.Text.Json.Nodes.JsonObject hero = Server.AddCharacter(bob, 1);
				for (int i = 0; i < 3; i++)
				{
					hero["skill" + i + "Code"] = null;
					hero["skill" + i + "Level"] = null;
				}
				bob.FriendIds.Add(carol.UserId);
				carol.FriendIds.Add(bob.UserId);
			});
			MainScene();
			FriendHomeDialog dialog = GamePhaseManager.Instance.GetFriendHomeDialog();

			// What a guild member's row, a ranker or a mail's sender does: the player's page is asked for.
			GamePhaseManager.Instance.RequestUserInfo(bob.UserId, null);
			Flush();
			Assert.True(dialog.IsOpen);
			Assert.Equal("Out raiding", dialog.todayMessage.text);
			Assert.Equal("3 hours ago", dialog.lastDungeonClearLabel.text);
			Assert.True(dialog.addFriendButton.gameObject.activeSelf);

			dialog.OnClickFriendListButton();
			Flush();
			Assert.True(dialog.friendOfFriendDialog.IsOpen);
			SlotItemFriend[] rows = dialog.friendOfFriendDialog.GetComponentsInChildren<SlotItemFriend>(false);
			Assert.Equal(new[] { "carol" }, rows.Select(r => r.FriendNameLabel.text).ToArray());
			// His maximum: the server's 30, with his VIP rank's friend slots (none).
			Assert.StartsWith("1/30 ", dialog.friendOfFriendDialog.labelFriendCount.text);

			dialog.OnClickAddFriendButton();
			Flush();
			Assert.Equal(new[] { me.UserId }, bob.FriendRequestedIds.ToArray());
			Assert.Equal("Asked bob to be your friend.", GamePhaseManager.Instance.GetDialogUI().MessageLabel.text);
		}

		[Fact]
		public void AFriendWithoutSkills_ShownAfterOneWithASkill_HasEmptySkillSlots()
		{
			RepoSpecForBoth();
			SignIn("alice");
			MainScene();
			FriendInfoDialog dialog = GamePhaseManager.Instance.GetFriendInfoDialog();
			Friend scholar = new Friend(), novice = new Friend();
			scholar.Load(new JSONObject("{\"userId\": \"b\", \"characterCode\": 3, \"level\": 1, \"skill0Code\": 1003}"));
			novice.Load(new JSONObject("{\"userId\": \"c\", \"characterCode\": 2, \"level\": 1}"));
			SkillBookSlot[] slots = dialog.characterSkillPanel.grid.GetComponentsInChildren<SkillBookSlot>(true);

			dialog.SetFriendInfo("b", "bob", scholar);
			Assert.Equal(1003, slots[0].SkillBook.Code);
			dialog.SetFriendInfo("c", "carol", novice);
			Assert.All(slots, s => Assert.Null(s.SkillBook));
		}
	}
}
