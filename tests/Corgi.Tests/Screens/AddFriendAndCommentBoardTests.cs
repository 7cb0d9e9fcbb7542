using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Asking another player to be a friend, and a dungeon's comment board, in the host's main scene.</summary>
	public class AddFriendAndCommentBoardTests : ScreenFixture
	{
		[Fact]
		public void AddFriend_RefusesAnEmptyNickname_SearchesTheNickname_ThenTheFoundPlayerIsAsked()
		{
			RepoSpecForBoth();
			SignIn("alice");
			GameServer.User bob = Server.NewUser("bob");
			MainScene();
			// The social popup's add-friend box, as its friend tab opens it.
			GamePhaseManager.Instance.GetGNB().OnClickMailButton();
			Flush();
			GamePhaseManager.Instance.GetSocialDialog().OnAddFriendButton();
			AddFriendPopup popup = GamePhaseManager.Instance.GetSocialDialog().addFriendPopup;
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			// Nothing typed: the player is asked for a nickname, and nothing is searched.
			popup.userNameInput.value = " ";
			popup.OnAddFriendButton();
			Assert.Equal("Enter a nickname.", dialog.MessageLabel.text);
			dialog.OnClickButton(0);
			EngineLoop.RunFrames(10);

			// Nobody by that name: the player is told so, and nobody is asked.
			popup.userNameInput.value = "nobody";
			popup.OnAddFriendButton();
			Flush();
			Assert.True(dialog.IsOpen);
			Assert.Equal("No such player.", dialog.MessageLabel.text);
			Assert.Empty(bob.FriendRequestedIds);
			dialog.OnClickButton(0);
			EngineLoop.RunFrames(10);

			popup.userNameInput.value = " bob ";
			popup.OnAddFriendButton();
			Flush();
			Assert.Equal(new[] { Player.Instance.Id }, bob.FriendRequestedIds.ToArray());
			Assert.Equal("Asked  bob  to be your friend.", dialog.MessageLabel.text);
			Assert.Equal(string.Empty, popup.userNameInput.value);
		}

		[Fact]
		public void CommentBoard_AWrittenCommentIsListedFromTheServer_AndCanBeDeleted()
		{
			RepoSpecForBoth();
			SignIn("alice");
			MainScene();
			CommentBoardDialog board = GamePhaseManager.Instance.GetCommentBoardDialog();

			board.SetBoard("dungeon", 11);
			board.Open();
			Flush();
			Assert.Equal(1f, board.EmptyLabel.alpha);

			board.commentInput.value = "Bring a cleric.";
			board.OnClickSummitCommentButton();
			Flush();

			Assert.Single(Server.State.BoardThreads);
			Assert.Equal("Bring a cleric.", (string)Server.State.BoardThreads[0]["message"]);
			CommentBoardItem[] shown = Items(board);
			Assert.Single(shown);
			Assert.Contains("Bring a cleric.", shown[0].CommentLabel.text);
			Assert.Contains("alice", shown[0].UserNicknameLabel.text);
			Assert.Equal(0f, board.EmptyLabel.alpha);
			Assert.Equal(string.Empty, board.commentInput.value);

			// The writer deletes it (after confirming); the board reloads empty.
			shown[0].OnclickDeleteButton();
			GamePhaseManager.Instance.GetDialogUI().OnClickButton(0);
			Flush();
			Assert.Empty(Server.State.BoardThreads);
			Assert.Empty(Items(board));
			Assert.Equal(1f, board.EmptyLabel.alpha);
		}

		[Fact]
		public void CommentBoard_TheSortChosenWhileAReloadRuns_IsTheOneShown()
		{
			RepoSpecForBoth();
			GameServer.User me = SignIn("alice");
			// Two threads with no likes: newest first they read Later, Earlier; by score, as stored.
			foreach (string message in new[] { "Earlier", "Later" })
				Server.State.BoardThreads.Add(new System.Text.Json.Nodes.JsonObject { ["threadId"] = message, ["subjectType"] = "dungeon", ["subjectCode"] = 11L, ["guildId"] = null, ["userId"] = me.UserId, ["message"] = message, ["likeCount"] = 0, ["likeUsers"] = new System.Text.Json.Nodes.JsonArray(), ["timestamp"] = Server.State.BoardThreads.Count + 1L, ["ct"] = System.DateTime.UtcNow.ToString("o") });
			MainScene();
			CommentBoardDialog board = GamePhaseManager.Instance.GetCommentBoardDialog();
			board.SetBoard("dungeon", 11);
			board.Open();
			Flush();
			Assert.Contains("Later", Items(board)[0].CommentLabel.text);

			// A reload is asked, and before its answer the score sort is chosen.
			board.UpdateCommentItemList();
			board.toggleLastest.value = false;
			board.toggleScore.value = true;
			board.OnToggleSortScore();
			Flush();
			Assert.Equal(new[] { "Earlier", "Later" }, Items(board).Select(i => i.CommentLabel.text.Contains("Earlier") ? "Earlier" : "Later").ToArray());
		}

		/// <summary>The comment rows the board has made (the hidden template is not one).</summary>
		private static CommentBoardItem[] Items(CommentBoardDialog board)
		{
			return board.table.GetComponentsInChildren<CommentBoardItem>(true).Where(i => i != board.baseCommentItem && i.gameObject.activeSelf).ToArray();
		}
	}
}
