// Stand-in for the game's server: sign-up and sign-in (Hive identities), the seed for the
// integrity checksum, the clock sync and the account's saved game data.
using System;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class User
	{
		/// <summary>The seed handed out by getSeed; the next sign-in's ccm is made from it.</summary>
		public string Seed;
		/// <summary>The account's last sign-in or signed request (UTC ms; 0 before the first).</summary>
		public long LastConnect;
	}

	public partial class Server
	{
		/// <summary>
		/// The account's part of every sign-in reply. Endpoint parts add their keys (inventory,
		/// guild, dungeons...) through this event.
		/// </summary>
		public event Action<User, JsonObject> SigninResult;

		/// <summary>
		/// A new account was made (sign-up): endpoint parts give it what a fresh player starts with.
		/// </summary>
		public event Action<User> UserCreated;

		private string m_lastSeed;

		private void RegisterUserEndpoints()
		{
			Game("user/getSeed", call =>
			{
				m_lastSeed = RandomToken(16);
				return new JsonObject { ["seed"] = m_lastSeed };
			}, auth: false);

			Game("user/checkExistsInHive", call =>
				new JsonObject { ["isExists"] = State.FindByVid(call.Str("vid")) != null }, auth: false);

			Game("user/checkNickname", call =>
				new JsonObject { ["exists"] = State.FindByNickname(call.Str("nickname")) != null }, auth: false);

			Game("user/signup", call =>
			{
				string nickname = call.Str("nickname");
				if (string.IsNullOrEmpty(nickname))
					throw new GameError("invalidParameter", "nickname");
				// The code the sign-up callback gets to see (the client's PostProcessErrorTypeList):
				// the nickname popup opens again.
				if (State.FindByNickname(nickname) != null)
					throw new GameError("CODE_TYPE_RC_ERROR_USER_ALREADY_EXISTS_USER_ID", nickname);
				string vid = call.Str("vid");
				if (State.FindByVid(vid) != null)
					throw new GameError("duplicatedHiveUser", vid);
				User user = NewUser(nickname);
				user.Vid = vid;
				user.Uid = call.Str("uid");
				user.HiveNickname = call.Str("hiveNickname");
				user.HiveType = call.Str("hiveType");
				return new JsonObject();
			}, auth: false);

			Game("user/signin", call =>
			{
				User user = call.Body.ContainsKey("vid") ? State.FindByVid(call.Str("vid")) : State.FindByNickname(call.Str("nickname"));
				if (user == null)
					throw new GameError("userNotExists", "no account");
				user.AuthToken = RandomToken(20);
				user.LastConnect = NowMillis();
				return SigninReply(user);
			}, auth: false);

			Game("user/syncServerTimestamp", call => Timestamps(new JsonObject()), auth: false);

			Game("user/saveGameData", call =>
			{
				call.User.GameData = call.Body["gameData"] == null ? null : call.Body["gameData"].DeepClone();
				return new JsonObject();
			});

			Game("user/heartBeat", call => new JsonObject());
		}

		/// <summary>A new account with the starting values of a fresh player.</summary>
		public User NewUser(string nickname)
		{
			User user = new User { UserId = State.NewId(), Nickname = nickname };
			user.Doc = new JsonObject
			{
				["userId"] = user.UserId,
				["nickname"] = nickname,
				["gold"] = 0,
				["gem"] = 0,
				["vip"] = 0,
				["titleCode"] = 0,
				["inventoryMaxCount"] = 100,
				["friendMaxCount"] = 30,
			};
			State.Users[user.UserId] = user;
			if (UserCreated != null)
				UserCreated(user);
			return user;
		}

		public JsonObject SigninReply(User user)
		{
			JsonObject result = Timestamps(new JsonObject
			{
				["authToken"] = user.AuthToken,
				["user"] = user.Doc.DeepClone(),
				["gameData"] = user.GameData == null ? null : user.GameData.DeepClone(),
				["characters"] = new JsonArray(),
				["skillBooks"] = new JsonArray(),
				["relics"] = new JsonArray(),
				["friends"] = new JsonArray(),
				["friendsRequested"] = new JsonArray(),
				["purchaseHistory"] = new JsonArray(),
			});
			if (SigninResult != null)
				SigninResult(user, result);
			return result;
		}

		/// <summary>The server clock keys (UTC ms; the daily reset at the next UTC midnight).</summary>
		public static JsonObject Timestamps(JsonObject result)
		{
			DateTime now = DateTime.UtcNow;
			long reset = new DateTimeOffset(now.Date.AddDays(1)).ToUnixTimeMilliseconds();
			result["serverTimestamp"] = NowMillis();
			result["resetTimestamp"] = reset;
			result["pastResetTimestamp"] = reset - 24L * 3600 * 1000;
			result["serverTimeZone"] = 0;
			return result;
		}

		public static string RandomToken(int bytes)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
		}
	}
}
