using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.UI1
{
	/// <summary>J15: server-wide announcements polled from the server and scrolled in the system message banner.</summary>
	public class BroadcastTests : Ui1Fixture
	{
		/// <summary>Game frames as CorgiInitObject runs them: the broadcast manager's turn, then the network's.</summary>
		private static void Frames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				BroadcastManager.Instance.Update();
				Singleton<CorgiClient>.Instance.Tick();
				CorgiRequest done = Singleton<CorgiClient>.Instance.Response();
				if (done != null)
					done.ProcessResponse();
				EngineLoop.Step();
				System.Threading.Thread.Sleep(1);
			}
		}

		[Fact]
		public void AnAnnouncementOnTheServer_IsShownInTheBanner_AndAFirstClearIsWorded()
		{
			Sheet("broadcastListInfo", "[{\"code\":1,\"desc\":\"bcAdmin\",\"duration\":5,\"nextCount\":0},{\"code\":2,\"desc\":\"bcFirstCleared\",\"duration\":5,\"nextCount\":0}]");
			SignIn("listener");
			Scene(() => new GameObject("SystemMessage", typeof(SystemMessage)));
			SystemMessage banner = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage) as SystemMessage;
			// The texts in the account's language (the sign-in sets it).
			Sheet("lang_broadcast_" + CorgiStaticStringData.Instance.Lang, "[{\"k\":\"bcFirstCleared\",\"t\":\"{0} was the first to clear {1}!\"}]");
			Sheet("lang_dungeonInfo_" + CorgiStaticStringData.Instance.Lang, "[{\"k\":\"dungeonInfo_name_12\",\"t\":\"Goblin Cave\"}]");

			// What the operators' console and the dungeon server posted.
			Server.State.Broadcasts.Add(new JsonObject { ["bcId"] = "op1", ["bcCode"] = 1, ["repeat"] = false, ["bcMessage"] = "Maintenance at noon.", ["lang"] = CorgiStaticStringData.Instance.Lang.ToString() });
			Server.State.Broadcasts.Add(new JsonObject
			{
				["bcId"] = "fc1", ["bcCode"] = 2, ["repeat"] = false,
				["bcParams"] = new JsonArray(new JsonObject { ["type"] = "user", ["nickname"] = "bob" }, new JsonObject { ["type"] = "dungeon", ["dungeonCode"] = 12, ["dungeonType"] = "normal" }),
			});

			// After the login the manager loads its table and polls the server.
			BroadcastManager.Instance.Load();
			Frames(10);
			Assert.False(banner.IsOpen);

			// The queue is looked at every 10 s while nothing shows; then each message in turn.
			Frames(330);
			Assert.True(banner.IsOpen);
			Assert.Equal("Maintenance at noon.", banner.MessageLabel.text);

			Frames(15 * 30 + 30);
			Assert.Equal("bob was the first to clear Goblin Cave!", banner.MessageLabel.text);
		}
	}
}
