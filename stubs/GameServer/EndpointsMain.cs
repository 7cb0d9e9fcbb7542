// Stand-in for the game's server: what the client asks right after sign-in, on its way to the
// main screen.
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		private void RegisterMainEndpoints()
		{
			// raid/list {raidType: "friend"|"guild"}: the raids this user takes part in, running and
			// completed. Nobody has opened a raid on this server, so both lists are empty.
			Game("raid/list", call => new JsonObject
			{
				["raidList"] = new JsonObject { ["processing"] = new JsonArray(), ["completed"] = new JsonArray() },
				["bossRaidList"] = new JsonObject { ["processing"] = new JsonArray(), ["completed"] = new JsonArray() },
			});
		}
	}
}
