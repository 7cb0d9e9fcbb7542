using System.Text.Json.Nodes;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Screens
{
	/// <summary>Server-wide announcements polled from the server and scrolled in the host's system-message banner.</summary>
	public class BroadcastTests : ScreenFixture
	{
		[Fact]
		public void AnAnnouncementOnTheServer_IsShownInTheBanner_OutsideTheMainMenu_AndAFirstClearIsWorded()
		{
			RepoSpecForBoth();
			SignIn("listener");
			MainScene();
			Flush();
			SystemMessage banner = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage) as SystemMessage;

			// What the operators posted through the console entry, and what the dungeon server posted.
			using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
				Assert.Contains("\"code\":\"ok\"", http.PostAsync(Server.BaseUrl + "admin/broadcast", new System.Net.Http.StringContent("{\"message\":\"Maintenance at noon.\",\"lang\":\"" + CorgiStaticStringData.Instance.Lang + "\"}")).Result.Content.ReadAsStringAsync().Result);
			Server.State.Broadcasts.Add(new JsonObject
			{
				["bcId"] = "fc1", ["bcCode"] = 2, ["repeat"] = false,
				["bcParams"] = new JsonArray(new JsonObject { ["type"] = "user", ["nickname"] = "bob" }, new JsonObject { ["type"] = "dungeon", ["dungeonCode"] = 12, ["dungeonType"] = "normal" }),
			});

			// After the login the manager loads its table and polls the server; on the main menu it waits.
			BroadcastManager.Instance.Load();
			Frames(60);
			Assert.False(banner.IsOpen);

			// Elsewhere (the shop) it asks the server at once, looks at its queue every 10 s while
			// nothing shows, and shows each message in turn.
			GamePhaseManager.Instance.GetGNB().OnClickShopButton();
			Frames(330);
			Assert.True(banner.IsOpen);
			Assert.Equal("Maintenance at noon.", banner.MessageLabel.text);

			Frames(15 * 30 + 30);
			Assert.Equal("bob was the first to clear Troll's Den!", banner.MessageLabel.text);
		}

		/// <summary>Game frames (CorgiInitObject runs the broadcast manager's and the network's turns).</summary>
		private static void Frames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Flush(1);
				System.Threading.Thread.Sleep(1);
			}
		}
	}
}
