using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>The guild chat of the host's main scene: a line typed in the chat popup goes to the chat server and comes back into it.</summary>
	public class ChatTests : SocialFixture
	{
		[Fact]
		public void ALineTypedInTheGuildChat_ComesBackThroughTheChatServer_IntoThePopup_AnEmptyLineIsNotSent()
		{
			RepoSpecForBoth();
			GameServer.User alice = SignIn("alice");
			FoundGuild("Corgis");
			// A player of a guild reaches the main menu: the navigation bar's chat button joins the guild's chat.
			MainScene();
			Assert.True(RunUntil(() => ChatingManager.Instance.IsJoined));

			ClickChatingNotice button = Object.FindObjectOfType<ClickChatingNotice>();
			button.SendMessage("OnClick");
			ChatingPopup popup = GamePhaseManager.Instance.GetChatingPopup();
			Assert.True(RunUntil(() => popup.IsOpen));
			UIInput input = popup.transform.Find("m_uiChatInput").GetComponent<UIInput>();

			// An empty line is dropped: the input is cleared and nothing goes to the chat server.
			input.value = "";
			popup.OnSubmit();
			RunUntil(() => false, 30);
			Assert.DoesNotContain(ChatingManager.Instance.Histroy, c => c.userID == alice.UserId);

			input.value = "hello guild";
			popup.OnSubmit();
			Assert.Equal(string.Empty, input.value ?? string.Empty);

			Assert.True(RunUntil(() => Lines(popup).Any(l => l.Contains("hello guild"))));
			Assert.Single(ChatingManager.Instance.Histroy, c => c.userID == alice.UserId);
		}

		private static string[] Lines(ChatingPopup popup)
		{
			return popup.GetComponentsInChildren<ChatingScrollItem>(false).Select(i => i.talkMessageLabel.text ?? string.Empty).ToArray();
		}
	}
}
