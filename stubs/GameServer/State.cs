// Stand-in for the game's server: what it remembers between requests (in memory, one run).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// One game account. Endpoint parts add their own fields in their own partial User file.
	/// Doc is the account's "user" object as the sign-in reply carries it.
	/// </summary>
	public partial class User
	{
		public string UserId;
		public string AuthToken;
		public string Vid;
		public string Uid;
		public string Nickname;
		public string HiveNickname;
		public string HiveType;
		public JsonObject Doc = new JsonObject();
		public JsonNode GameData;
	}

	/// <summary>
	/// All accounts. Endpoint parts add their own server-wide fields in a partial State file.
	/// Calls into the state come one at a time (the server holds one lock around each endpoint).
	/// </summary>
	public partial class State
	{
		public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
		private long m_nextId = 1000;

		/// <summary>A new id as the server hands them out (text of a growing number).</summary>
		public string NewId() { return (++m_nextId).ToString(); }

		public User FindUser(string userId)
		{
			User user;
			return userId != null && Users.TryGetValue(userId, out user) ? user : null;
		}

		public User FindByVid(string vid)
		{
			return string.IsNullOrEmpty(vid) ? null : Users.Values.FirstOrDefault(u => u.Vid == vid);
		}

		public User FindByNickname(string nickname)
		{
			return Users.Values.FirstOrDefault(u => u.Nickname == nickname);
		}
	}
}
