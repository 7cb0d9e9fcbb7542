using System.Linq;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Social
{
	/// <summary>The guild chat: a line typed in the chat popup goes to the chat server and comes back into it.</summary>
	public class ChatTests : SocialFixture
	{
		[Fact]
		public void ALineTypedInTheGuildChat_ComesBackThroughTheChatServer_IntoThePopup()
		{
			GuildSheets();
			GameServer.User alice = SignIn("alice", u => { u.Doc["gold"] = 1500; u.ClearedDungeons.Add(11); });
			FoundGuild("Corgis");
			ChatingPopup popup = null;
			Scene(() =>
			{
				new GameObject("Dialog", typeof(Dialog));
				popup = new GameObject("Chat", typeof(ChatingPopup)).GetComponent<ChatingPopup>();
				// A line of the chat as the prefab holds it: a hidden template with its labels.
				GameObject line = new GameObject("Line", typeof(ChatingScrollItem));
				ChatingScrollItem item = line.GetComponent<ChatingScrollItem>();
				item.nickNameLabel = new GameObject("Nick", typeof(UILabel)).GetComponent<UILabel>();
				item.talkMessageLabel = new GameObject("Text", typeof(UILabel)).GetComponent<UILabel>();
				item.nickNameLabel.transform.parent = line.transform;
				item.talkMessageLabel.transform.parent = line.transform;
				Wire(popup, "baseScrollUnit", item);
				new GameObject("ChatButton", typeof(ClickChatingNotice), typeof(BoxCollider));
			});
			// A player of a guild signs in and joins its chat.
			Become(alice);
			StartChat();

			UICamera.SimulateClick(GameObject.Find("ChatButton"));
			Assert.True(RunUntil(() => popup.IsOpen));
			UIInput input = popup.transform.Find("m_uiChatInput").GetComponent<UIInput>();
			input.value = "hello guild";
			popup.OnSubmit();
			Assert.Equal(string.Empty, input.value ?? string.Empty);

			Assert.True(RunUntil(() => Lines(popup).Any(l => l.Contains("hello guild"))));
			Assert.Single(ChatingManager.Instance.Histroy);
			Assert.Equal(alice.UserId, ChatingManager.Instance.Histroy[0].userID);
		}

		private static string[] Lines(ChatingPopup popup)
		{
			return popup.GetComponentsInChildren<ChatingScrollItem>(false).Select(i => i.talkMessageLabel.text ?? string.Empty).ToArray();
		}
	}
}
