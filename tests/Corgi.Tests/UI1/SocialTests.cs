using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J16: asking another player to be a friend, and a dungeon's comment board.</summary>
	public class SocialTests : Ui1Fixture
	{
		/// <summary>The texts in the account's language (the sign-in sets it).</summary>
		private void Strings()
		{
			Sheet("lang_gameDataString_" + CorgiStaticStringData.Instance.Lang,
				"[{\"k\":\"DialogTextAddFriendRequestOk\",\"t\":\"Asked {0} to be your friend.\"},{\"k\":\"DialogTextNotFoundUser\",\"t\":\"No such player.\"}," +
				"{\"k\":\"CommentBoardEmpty\",\"t\":\"No comments yet.\"},{\"k\":\"CommentBoardConfirmDelete\",\"t\":\"Delete?\"}]");
		}

		[Fact]
		public void AddFriend_SearchesTheNickname_ThenTheFoundPlayerIsAsked()
		{
			SignIn("alice");
			Strings();
			GameServer.User bob = Server.NewUser("bob");
			Scene(() =>
			{
				new GameObject("AddFriend", typeof(AddFriendPopup));
				new GameObject("Dialog", typeof(Dialog));
			});
			AddFriendPopup popup = GameObject.Find("AddFriend").GetComponent<AddFriendPopup>();
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();

			// Nobody by that name: the player is told so, and nobody is asked.
			popup.Open();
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
			SignIn("alice");
			Strings();
			Scene(() =>
			{
				GameObject boardObject = new GameObject("Board", typeof(CommentBoardDialog));
				// The list scrolls in a clipped panel, as in the prefab.
				GameObject list = new GameObject("Scroll View", typeof(UIPanel), typeof(UIScrollView));
				list.transform.parent = boardObject.transform;
				Wire(boardObject.GetComponent<CommentBoardDialog>(), "scrollview", list.GetComponent<UIScrollView>());
				new GameObject("Dialog", typeof(Dialog));
			});
			CommentBoardDialog board = GamePhaseManager.Instance.GetCommentBoardDialog();
			EngineLoop.RunFrames(2);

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

		/// <summary>The comment rows the board has made (the hidden template is not one).</summary>
		private static CommentBoardItem[] Items(CommentBoardDialog board)
		{
			return board.table.GetComponentsInChildren<CommentBoardItem>(true).Where(i => i != board.baseCommentItem && i.gameObject.activeSelf).ToArray();
		}
	}
}
