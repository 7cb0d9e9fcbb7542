// Stand-in for the game's server: guild management beyond founding and joining (exile, ranks,
// notices, invitations, search, ranking), guild raids, boss raids and the raid list, and the
// dungeon rankings. The guilds are the ones EndpointsSquad.cs keeps (State.Guilds, User.GuildId);
// each answer is derived from them, the raids and records kept here, and the design tables of the
// data set (guildEXP, guildRaidDungeon, guildRaidStageInfo, bossRaidDungeonInfo, bossRaidStageInfo,
// shopBossRaidInfo, vipBonusInfo, dungeonInfo, unitInfo). Guild events go into the guild's chat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class User
	{
		/// <summary>Guild invitations received: guildId, message, inviteTimestamp, captainId.</summary>
		public List<JsonObject> GuildInvites = new List<JsonObject>();
		/// <summary>Fewest turns each dungeon was cleared in, by dungeon code.</summary>
		public Dictionary<long, int> DungeonTurns = new Dictionary<long, int>();
		/// <summary>Boss raid counts: openableCount, enterableCount, vipOpenCount, vipEnterCount.</summary>
		public JsonObject BossRaidStat;
	}

	public partial class State
	{
		/// <summary>Guild raids by guildId, each as the client reads it: raid, ct, shard, status.</summary>
		public readonly Dictionary<string, List<JsonObject>> GuildRaids = new Dictionary<string, List<JsonObject>>();
		/// <summary>Boss raids opened, as the raid list carries them: bossRaid, bossRaidInfo.</summary>
		public readonly List<JsonObject> BossRaids = new List<JsonObject>();
	}

	public partial class Server
	{
		/// <summary>
		/// Handles guild management, guild raids, boss raids and dungeon rankings on top of shared
		/// state. Each handler checks the caller's rank through the "auth" field of the guild's
		/// members map, changes that map, State.GuildRaids, State.BossRaids or the caller's own
		/// invites, counts and best turns, and answers with deep clones so the kept objects are not
		/// handed out. A guild raid's expiry is applied only when GuildRaidsOf reads the guild's
		/// list: a "trying" raid past its endTimestamp is marked "failed" then. Rankings sort
		/// players who have a recorded turn count for the dungeon by fewest turns, with ties broken
		/// by ordinal user id.
		/// </summary>
		private void RegisterSocialEndpoints()
		{
			SigninResult += (user, result) => result["bossRaidStat"] = BossRaidStat(user).DeepClone();

			RegisterGuildManagementEndpoints();
			RegisterGuildRaidEndpoints();
			RegisterBossRaidEndpoints();
			RegisterRankEndpoints();
		}

		// ---- guild management ---------------------------------------------------------------------

		private void RegisterGuildManagementEndpoints()
		{
			// Exile: the captain sends anyone away, an officer only members.
			Game("guild/exile", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.Str("guildId"));
				User who = GuildMember(guild, call.Str("userId"));
				if (AuthOf(guild, who) != "member" && AuthOf(guild, call.User) != "captain")
					throw new GameError("noGuildAuth", "only the captain exiles an officer");
				LeaveGuild(guild, who);
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = "guildChatExile", ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["targetUserId"] = who.UserId, ["targetUserNickname"] = who.Nickname });
				return new JsonObject { ["guild"] = GuildEntry(guild) };
			});

			// The captain makes a member an officer (as many as guildEXP officerCount) or back.
			Game("guild/appoint", call =>
			{
				JsonObject guild = CaptainsGuild(call.User, call.Str("guildId"));
				User who = GuildMember(guild, call.Str("userId"));
				string to = call.Str("to") == "officer" ? "officer" : "member";
				JsonObject members = (JsonObject)guild["members"];
				if (to == "officer" && members.Count(m => StrOf(m.Value, "auth") == "officer") >= GuildLevelValue(guild, "officerCount"))
					throw new GameError("noGuildAuth", "no officer place left");
				members[who.UserId]["auth"] = to;
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = to == "officer" ? "guildChatAppointOfficer" : "guildChatAppointMember", ["userId"] = who.UserId, ["nickname"] = who.Nickname });
				return new JsonObject();
			});

			Game("guild/delegate", call =>
			{
				JsonObject guild = CaptainsGuild(call.User, call.Str("guildId"));
				User who = GuildMember(guild, call.Str("userId"));
				JsonObject members = (JsonObject)guild["members"];
				members[call.User.UserId]["auth"] = "member";
				members[who.UserId]["auth"] = "captain";
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = "guildChatDelegateCaptain", ["userId"] = who.UserId, ["nickname"] = who.Nickname });
				return new JsonObject();
			});

			Game("guild/editInfo", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.Str("guildId"));
				guild["policyCode"] = call.Long("policyCode");
				guild["iconCode"] = call.Long("iconCode");
				guild["desc"] = call.Str("desc") ?? "";
				guild["lang"] = call.Str("lang") ?? "";
				return new JsonObject { ["guild"] = GuildEntry(guild) };
			});

			// The chat notice, Base64 text as the client sends and reads it.
			Game("guild/getNotice", call => new JsonObject { ["guildNotice"] = StrOf(OwnGuild(call.User), "notice") ?? "" });
			Game("guild/editNotice", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.User.GuildId);
				guild["notice"] = call.Str("notice") ?? "";
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = "guildChangeNotice", ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname });
				return new JsonObject();
			});

			Game("guild/invite", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.User.GuildId);
				User who = State.FindUser(call.Str("userId"));
				if (who == null)
					throw new GameError("userNotExists", call.Str("userId"));
				if (who.GuildId != null)
					throw new GameError("alreadyJoinedGuild", who.UserId);
				if (who.GuildInvites.Any(i => StrOf(i, "guildId") == call.User.GuildId))
					throw new GameError("guildAlreadyInvite", who.UserId);
				if (((JsonObject)guild["members"]).Count >= GuildMemberLimit(guild))
					throw new GameError("guildMaxMemberInvite", call.User.GuildId);
				who.GuildInvites.Add(new JsonObject { ["guildId"] = call.User.GuildId, ["message"] = call.Str("message"), ["inviteTimestamp"] = NowMillis().ToString(), ["captainId"] = call.User.UserId, ["ct"] = DateTime.UtcNow.ToString("o") });
				return new JsonObject();
			});

			Game("guild/inviteList", call =>
			{
				JsonArray list = new JsonArray();
				foreach (JsonObject invite in call.User.GuildInvites)
				{
					JsonObject guild;
					if (!State.Guilds.TryGetValue(StrOf(invite, "guildId"), out guild))
						continue;
					User inviter = State.FindUser(StrOf(invite, "captainId"));
					JsonObject entry = (JsonObject)invite.DeepClone();
					entry["guildName"] = StrOf(guild, "name");
					entry["iconCode"] = LongOf(guild, "iconCode");
					entry["captainNickname"] = inviter == null ? null : inviter.Nickname;
					list.Add(entry);
				}
				return new JsonObject { ["guildInvites"] = list };
			});

			Game("guild/inviteAccept", call =>
			{
				JsonObject invite = TakeInvite(call.User, call.Str("guildId"));
				JsonObject guild = FindGuild(StrOf(invite, "guildId"));
				if (call.User.GuildId != null)
					throw new GameError("alreadyHasGuild", call.User.GuildId);
				if (((JsonObject)guild["members"]).Count >= GuildMemberLimit(guild))
					throw new GameError("guildMaxMember", StrOf(guild, "guildId"));
				JoinGuild(guild, call.User, "member");
				call.User.GuildInvites.Clear();
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = "guildChatNewMember", ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname });
				return GuildReply(guild, call.User);
			});

			Game("guild/inviteDeny", call =>
			{
				TakeInvite(call.User, call.Str("guildId"));
				return new JsonObject();
			});

			Game("guild/searchByLang", call => GuildList(State.Guilds.Values.Where(g => StrOf(g, "lang") == call.Str("lang"))));
			Game("guild/searchByPolicy", call => GuildList(State.Guilds.Values.Where(g => LongOf(g, "policyCode") == call.Long("policyCode"))));

			// The guilds by ranking point, ranks min..max (1 = first).
			Game("guild/rankingList", call =>
			{
				List<JsonObject> ranked = State.Guilds.Values.OrderBy(GuildRank).ThenBy(g => StrOf(g, "ct"), StringComparer.Ordinal).ToList();
				int max = call.Body.ContainsKey("max") ? call.Int("max") : ranked.Count;
				JsonArray list = new JsonArray();
				for (int rank = Math.Max(1, call.Int("min")); rank <= max && rank <= ranked.Count; rank++)
					list.Add(new JsonObject { ["rank"] = rank, ["guild"] = GuildEntry(ranked[rank - 1]) });
				return new JsonObject { ["guildRanking"] = list };
			});
		}

		private JsonObject OwnGuild(User user)
		{
			if (user.GuildId == null)
				throw new GameError("noGuildMember", "no guild");
			return FindGuild(user.GuildId);
		}

		private JsonObject CaptainsGuild(User user, string guildId)
		{
			JsonObject guild = ManagedGuild(user, guildId);
			if (AuthOf(guild, user) != "captain")
				throw new GameError("noGuildAuth", "only the captain");
			return guild;
		}

		private static string AuthOf(JsonObject guild, User user)
		{
			return StrOf(((JsonObject)guild["members"])[user.UserId], "auth");
		}

		private User GuildMember(JsonObject guild, string userId)
		{
			User who = State.FindUser(userId);
			if (who == null || !((JsonObject)guild["members"]).ContainsKey(who.UserId))
				throw new GameError("noGuildMember", userId ?? "");
			return who;
		}

		private static void LeaveGuild(JsonObject guild, User user)
		{
			((JsonObject)guild["members"]).Remove(user.UserId);
			user.GuildId = null;
			user.GuildExitTimestamp = NowMillis();
		}

		private static JsonObject TakeInvite(User user, string guildId)
		{
			JsonObject invite = user.GuildInvites.FirstOrDefault(i => StrOf(i, "guildId") == guildId);
			if (invite == null)
				throw new GameError("ERROR_GUILD_NO_INVITE", "no invitation of " + guildId);
			user.GuildInvites.Remove(invite);
			return invite;
		}

		/// <summary>A value of the guildEXP row of the guild's level.</summary>
		private int GuildLevelValue(JsonObject guild, string key)
		{
			return IntOf(Sheet("guildEXP").FirstOrDefault(r => IntOf(r, "level") == IntOf(guild, "level")), key);
		}

		// ---- guild raids --------------------------------------------------------------------------

		private void RegisterGuildRaidEndpoints()
		{
			Game("guildRaid/list", call =>
			{
				JsonArray list = new JsonArray();
				foreach (JsonObject raid in GuildRaidsOf(OwnGuild(call.User)))
					list.Add(raid.DeepClone());
				return new JsonObject { ["raidList"] = list };
			});

			// A captain or officer declares a raid on a guildRaidDungeon of a group: its stage's
			// monsters (guildRaidStageInfo, unitInfo) wait for the members for durationTime seconds.
			// One raid at a time; a dungeon after its "sequence" dungeon was beaten.
			Game("guildRaid/declare", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.User.GuildId);
				List<JsonObject> raids = GuildRaidsOf(guild);
				long dungeonCode = call.Long("raidDungeonCode");
				JsonNode dungeon = Sheet("guildRaidDungeon").FirstOrDefault(r => LongOf(r, "code") == dungeonCode);
				JsonNode group = Sheet("guildRaidGroup").FirstOrDefault(r => LongOf(r, "code") == call.Long("raidGroupCode"));
				if (dungeon == null || group == null || !((group["dungeon"] as JsonArray) ?? new JsonArray()).Any(d => d.GetValue<long>() == dungeonCode))
					throw new GameError("invalidParameter", "no raid dungeon " + dungeonCode);
				if (raids.Any(r => GuildRaidState(r) == "trying"))
					throw new GameError("guildRaidAlreadyDeclare", "a raid is on");
				long sequence = LongOf(dungeon, "sequence");
				if (sequence != 0 && !raids.Any(r => LongOf(r["raid"], "raidDungeonCode") == sequence && GuildRaidState(r) == "success"))
					throw new GameError("invalidParameter", "dungeon " + sequence + " first");
				if (raids.Any(r => LongOf(r["raid"], "raidDungeonCode") == dungeonCode && GuildRaidState(r) == "success"))
					throw new GameError("guildRaidIsSuccess", "beaten");

				long now = NowMillis();
				long end = now + LongOf(dungeon, "durationTime") * 1000;
				JsonArray monsters = new JsonArray();
				JsonNode stage = Sheet("guildRaidStageInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(dungeon, "stage"));
				JsonArray codes = stage == null ? new JsonArray() : stage["monsters"] as JsonArray ?? new JsonArray();
				for (int i = 0; i < codes.Count; i++)
				{
					JsonNode unit = Sheet("unitInfo").FirstOrDefault(r => LongOf(r, "code") == codes[i].GetValue<long>());
					monsters.Add(new JsonObject { ["monsterCode"] = codes[i].GetValue<long>(), ["monsterId"] = State.NewId(), ["monsterIndex"] = i, ["hp"] = IntOf(unit, "hp") });
				}
				string guildRaidId = State.NewId();
				raids.RemoveAll(r => LongOf(r["raid"], "raidDungeonCode") == dungeonCode);
				JsonObject entry = new JsonObject
				{
					["raid"] = new JsonObject
					{
						["guildRaidId"] = guildRaidId,
						["guildId"] = call.User.GuildId,
						["raidGroupCode"] = call.Long("raidGroupCode"),
						["raidDungeonCode"] = dungeonCode,
						["state"] = "trying",
						["declareTimestamp"] = now,
						["endTimestamp"] = end,
						// The dungeon's slot opens again a day after the raid's end.
						["resetTimestamp"] = end + 24L * 3600 * 1000,
						["lastTimestamp"] = now,
					},
					["ct"] = DateTime.UtcNow.ToString("o"),
					["shard"] = "0",
					["status"] = new JsonObject { ["memberStatus"] = new JsonArray(), ["monsters"] = monsters, ["formationCode"] = LongOf(stage, "formationCode"), ["patternCode"] = LongOf(stage, "patternCode"), ["stageCode"] = LongOf(dungeon, "stage") },
				};
				raids.Add(entry);
				ChatSystem(call.User.GuildId, new JsonObject { ["ctype"] = "guildChatStartRaid", ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["guildRaidId"] = guildRaidId, ["raidDungeonCode"] = dungeonCode });
				return (JsonObject)entry.DeepClone();
			});

			Game("guildRaid/giveUp", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.User.GuildId);
				JsonObject raid = FindGuildRaid(guild, call.Str("guildRaidId"));
				raid["raid"]["state"] = "giveUp";
				ChatSystem(call.User.GuildId, new JsonObject { ["ctype"] = "guildChatGiveupRaid", ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["guildRaidId"] = call.Str("guildRaidId"), ["raidDungeonCode"] = LongOf(raid["raid"], "raidDungeonCode") });
				return (JsonObject)raid.DeepClone();
			});

			// A member goes in with a party: one of the dungeon's battleCount tries.
			Game("guildRaid/join", call =>
			{
				JsonObject raid = FindGuildRaid(OwnGuild(call.User), call.Str("guildRaidId"));
				if (GuildRaidState(raid) == "success")
					throw new GameError("guildRaidIsSuccess", "beaten");
				if (GuildRaidState(raid) != "trying")
					throw new GameError("guildRaidIsFailed", "over");
				JsonNode dungeon = Sheet("guildRaidDungeon").FirstOrDefault(r => LongOf(r, "code") == LongOf(raid["raid"], "raidDungeonCode"));
				JsonArray members = (JsonArray)raid["status"]["memberStatus"];
				JsonObject member = members.OfType<JsonObject>().FirstOrDefault(m => StrOf(m, "userId") == call.User.UserId);
				if (member == null)
					members.Add(member = new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["live"] = "live", ["joinCount"] = 0, ["damage"] = 0 });
				if (IntOf(member, "joinCount") >= IntOf(dungeon, "battleCount"))
					throw new GameError("invalidParameter", "no tries left");
				member["joinCount"] = IntOf(member, "joinCount") + 1;
				return GuildRaidEnterReply(call, raid);
			});
		}

		private List<JsonObject> GuildRaidsOf(JsonObject guild)
		{
			List<JsonObject> raids;
			string guildId = StrOf(guild, "guildId");
			if (!State.GuildRaids.TryGetValue(guildId, out raids))
				State.GuildRaids[guildId] = raids = new List<JsonObject>();
			// A raid still on when its time is out has failed.
			foreach (JsonObject raid in raids.Where(r => GuildRaidState(r) == "trying" && LongOf(r["raid"], "endTimestamp") < NowMillis()))
				raid["raid"]["state"] = "failed";
			return raids;
		}

		private static string GuildRaidState(JsonObject raid) { return StrOf(raid["raid"], "state"); }

		private JsonObject FindGuildRaid(JsonObject guild, string guildRaidId)
		{
			JsonObject raid = GuildRaidsOf(guild).FirstOrDefault(r => StrOf(r["raid"], "guildRaidId") == guildRaidId);
			if (raid == null)
				throw new GameError("notFound", "no guild raid " + guildRaidId);
			return raid;
		}

		// ---- boss raids -------------------------------------------------------------------------

		private void RegisterBossRaidEndpoints()
		{
			// The raids of the player's list: the friend raids of raidType's circle (EndpointsRaid.cs),
			// the boss raids (running and done) it is in or may join; with its boss raid counts.
			Game("raid/list", call =>
			{
				JsonObject raidList = FriendRaidList(call.User, call.Str("raidType"));
				JsonArray running = new JsonArray(), done = new JsonArray();
				foreach (JsonObject raid in State.BossRaids.Where(r => BossRaidListed(r, call.User)))
					(BossRaidRunning(raid) ? running : done).Add(BossRaidEntry(raid));
				return new JsonObject
				{
					["raidList"] = raidList,
					["bossRaidList"] = new JsonObject { ["processing"] = running, ["completed"] = done },
					["bossRaidStat"] = BossRaidStat(call.User).DeepClone(),
				};
			});

			// Summoning a boss of bossRaidDungeonInfo: one of the openableCount; the party's heroes
			// are the host's first members.
			Game("bossRaid/open", call =>
			{
				JsonObject stat = BossRaidStat(call.User);
				if (State.BossRaids.Any(r => StrOf(r["bossRaid"], "hostUserId") == call.User.UserId && BossRaidRunning(r)))
					throw new GameError("canOpenBossRaid", "a boss raid of yours is on");
				if (IntOf(stat, "openableCount") <= 0)
					throw new GameError("bossRaidSummonCount", "no summons left");
				long code = call.Long("bossRaidCode");
				JsonNode dungeon = Sheet("bossRaidDungeonInfo").FirstOrDefault(r => LongOf(r, "code") == code);
				if (dungeon == null)
					throw new GameError("invalidParameter", "no boss raid " + code);
				JsonArray staminaResult = RaidParty(call.User, call.Body["characters"], IntOf(dungeon, "stamina"));
				stat["openableCount"] = IntOf(stat, "openableCount") - 1;
				stat["lastOpenTimestamp"] = NowMillis();

				// The dungeon's "stage", or the first of its "stages".
				JsonArray stages = dungeon["stages"] as JsonArray;
				long stageCode = dungeon["stage"] != null ? LongOf(dungeon, "stage") : stages != null && stages.Count > 0 ? stages[0].GetValue<long>() : 0;
				JsonNode stage = Sheet("bossRaidStageInfo").FirstOrDefault(r => LongOf(r, "code") == stageCode);
				JsonArray monsters = new JsonArray();
				JsonArray codes = stage == null ? new JsonArray() : stage["monsters"] as JsonArray ?? new JsonArray();
				for (int i = 0; i < codes.Count; i++)
				{
					JsonNode unit = Sheet("unitInfo").FirstOrDefault(r => LongOf(r, "code") == codes[i].GetValue<long>());
					monsters.Add(new JsonObject { ["monsterCode"] = codes[i].GetValue<long>(), ["monsterId"] = State.NewId(), ["monsterIndex"] = i, ["hp"] = IntOf(unit, "hp") });
				}
				long now = NowMillis();
				JsonObject raid = new JsonObject
				{
					["bossRaid"] = new JsonObject
					{
						["bossRaidId"] = State.NewId(),
						["bossRaidShard"] = "0",
						["status"] = "open",
						["hostUserId"] = call.User.UserId,
						["dungeonCode"] = code,
						["bossRaidType"] = call.Str("bossRaidType"),
						["endTimestamp"] = now + LongOf(dungeon, "durationTime") * 1000,
					},
					["ct"] = DateTime.UtcNow.ToString("o"),
					["bossRaidInfo"] = new JsonObject
					{
						["stageCode"] = stage == null ? 0 : LongOf(stage, "code"),
						["formationCode"] = LongOf(stage, "formationCode"),
						["patternCode"] = LongOf(stage, "patternCode"),
						["monsters"] = monsters,
						["memberStatus"] = new JsonArray(new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["live"] = "live", ["joinCount"] = 1, ["damage"] = 0 }),
					},
				};
				State.BossRaids.Add(raid);
				JsonObject result = RaidEnterReply(BossRaidKind, raid, call.User, staminaResult);
				result["bossRaidStat"] = stat.DeepClone();
				return result;
			});

			// The host ends its boss raid.
			Game("bossRaid/giveUp", call =>
			{
				JsonObject raid = State.BossRaids.FirstOrDefault(r => StrOf(r["bossRaid"], "bossRaidId") == call.Str("bossRaidId"));
				if (raid == null)
					throw new GameError("notFound", "no boss raid " + call.Str("bossRaidId"));
				if (!BossRaidRunning(raid))
					throw new GameError("bossRaidIsDone", call.Str("bossRaidId"));
				if (StrOf(raid["bossRaid"], "hostUserId") != call.User.UserId)
					throw new GameError("invalidParameter", "not the host");
				raid["bossRaid"]["status"] = "giveUp";
				raid["bossRaid"]["doneTime"] = DateTime.UtcNow.ToString("o");
				return new JsonObject { ["bossRaid"] = raid["bossRaid"].DeepClone() };
			});

			// More summons or entries for gems: shopBossRaidInfo's price, as many a day as the VIP
			// rank's bossRaidSummon / bossRaidParticipate.
			Game("store/buyBossRaidItem", call =>
			{
				JsonNode product = Sheet("shopBossRaidInfo").FirstOrDefault(r => LongOf(r, "code") == call.Long("productCode"));
				if (product == null)
					throw new GameError("invalidParameter", "no product " + call.Long("productCode"));
				bool summon = StrOf(product, "productType") == "bossRaidSummon";
				JsonObject stat = BossRaidStat(call.User);
				JsonNode vip = VipRow(call.User);
				string bought = summon ? "vipOpenCount" : "vipEnterCount";
				if (IntOf(stat, bought) >= IntOf(vip, summon ? "bossRaidSummon" : "bossRaidParticipate"))
					throw new GameError("bossRaidChargeCount", "no more today");
				int price = IntOf(product, "price");
				Spend(call.User, "gem", price);
				stat[bought] = IntOf(stat, bought) + 1;
				string count = summon ? "openableCount" : "enterableCount";
				stat[count] = IntOf(stat, count) + 1;
				return new JsonObject { ["bossRaidStat"] = stat.DeepClone(), ["consumeResult"] = ConsumeResult(call.User, "gem", price) };
			});
		}

		/// <summary>The player's boss raid counts; a new player may open and enter configInfo's number a day.</summary>
		private JsonObject BossRaidStat(User user)
		{
			if (user.BossRaidStat == null)
				user.BossRaidStat = new JsonObject
				{
					["userId"] = user.UserId,
					["openableCount"] = Config("bossRaidOpenableCount", 1),
					["enterableCount"] = Config("bossRaidEnterableCount", 1),
					["vipOpenCount"] = 0,
					["vipEnterCount"] = 0,
					["ct"] = DateTime.UtcNow.ToString("o"),
				};
			return user.BossRaidStat;
		}

		/// <summary>A boss raid still on: just opened ("open") or fought ("process").</summary>
		private static bool BossRaidRunning(JsonObject raid)
		{
			string status = StrOf(raid["bossRaid"], "status");
			return status == "open" || status == "process";
		}

		private static IEnumerable<JsonObject> BossRaidMembers(JsonObject raid)
		{
			return ((JsonArray)raid["bossRaidInfo"]["memberStatus"]).OfType<JsonObject>();
		}

		// ---- rankings ---------------------------------------------------------------------------

		/// <summary>Keeps a cleared dungeon's turns when they beat the player's best (called by dungeon/done).</summary>
		public void RecordDungeonTurns(User user, long dungeonCode, int turnCount)
		{
			int best;
			if (turnCount > 0 && (!user.DungeonTurns.TryGetValue(dungeonCode, out best) || turnCount < best))
				user.DungeonTurns[dungeonCode] = turnCount;
		}

		private void RegisterRankEndpoints()
		{
			// The ranked dungeons (heroic, term and tier dungeons with a "ranking" type): each one's
			// leader and the player's own place, fewest turns first.
			Game("rank/getRankDungeonList", call =>
			{
				JsonArray dungeonRanks = new JsonArray();
				foreach (string type in new[] { "heroic", "term", "tier" })
				foreach (JsonNode dungeon in Sheet(type + "DungeonInfo").Where(r => !string.IsNullOrEmpty(StrOf(r, "ranking"))))
				{
					long code = LongOf(dungeon, "code");
					List<User> ranked = DungeonRanking(code);
					JsonObject entry = new JsonObject
					{
						["dungeonCode"] = code,
						["state"] = "current",
						["dungeonType"] = type,
						["rankType"] = StrOf(dungeon, "ranking"),
						["userRank"] = ranked.IndexOf(call.User) + 1,
						["userScore"] = call.User.DungeonTurns.ContainsKey(code) ? call.User.DungeonTurns[code] : 0,
					};
					if (ranked.Count > 0)
					{
						JsonObject leader = RankEntry(ranked[0], code, 1);
						entry["rankerId"] = ranked[0].UserId;
						entry["rankerNickname"] = ranked[0].Nickname;
						entry["rankerScore"] = LongOf(leader, "score");
						entry["rankerCharacterCode"] = LongOf(leader, "characterCode");
						entry["rankerCharacterLevel"] = LongOf(leader, "characterLevel");
						entry["rankerCharacterGrade"] = LongOf(leader, "characterGrade");
					}
				dungeonRanks.Add(entry);
				}
				return MoreRankRows(call.User, new JsonObject { ["dungeonRanks"] = dungeonRanks, ["ranks"] = new JsonArray(), ["previousRanks"] = new JsonArray() });
			});

			// One dungeon's ranks min..max, the player's own and its friends'. Only the running
			// season is kept here: a finished one has no ranks.
			Game("rank/getRankList", call =>
			{
				long code = call.Long("dungeonCode");
				List<User> ranked = call.Str("state") == "current" ? DungeonRanking(code) : new List<User>();
				int max = call.Body.ContainsKey("max") ? call.Int("max") : ranked.Count;
				JsonArray ranks = new JsonArray(), friendRanks = new JsonArray();
				for (int rank = Math.Max(1, call.Int("min")); rank <= max && rank <= ranked.Count; rank++)
					ranks.Add(RankEntry(ranked[rank - 1], code, rank));
				for (int i = 0; i < ranked.Count; i++)
					if (call.User.FriendIds.Contains(ranked[i].UserId))
						friendRanks.Add(RankEntry(ranked[i], code, i + 1));
				JsonObject result = new JsonObject { ["state"] = call.Str("state"), ["dungeonRanks"] = ranks, ["friendRanks"] = friendRanks };
				if (ranked.Contains(call.User))
					result["myRank"] = RankEntry(call.User, code, ranked.IndexOf(call.User) + 1);
				return result;
			});
		}

		private List<User> DungeonRanking(long dungeonCode)
		{
			return State.Users.Values.Where(u => u.DungeonTurns.ContainsKey(dungeonCode)).OrderBy(u => u.DungeonTurns[dungeonCode]).ThenBy(u => u.UserId, StringComparer.Ordinal).ToList();
		}

		/// <summary>A ranker as the rank list reads it (RankInfo.Load): the player, its flagship hero and guild.</summary>
		private JsonObject RankEntry(User user, long dungeonCode, int rank)
		{
			JsonObject friend = FriendEntry(user);
			JsonObject entry = new JsonObject
			{
				["rank"] = rank,
				["userId"] = user.UserId,
				["nickname"] = user.Nickname,
				["score"] = user.DungeonTurns[dungeonCode],
				["statusMsg"] = StrOf(user.Doc, "statusMsg"),
				["characterCode"] = LongOf(friend, "characterCode"),
				["characterLevel"] = LongOf(friend, "level"),
				["characterGrade"] = LongOf(friend, "characterGrade"),
			};
			JsonObject guild;
			if (user.GuildId != null && State.Guilds.TryGetValue(user.GuildId, out guild))
			{
				entry["guildName"] = StrOf(guild, "name");
				entry["guildIconCode"] = LongOf(guild, "iconCode");
				entry["guildId"] = user.GuildId;
			}
			return entry;
		}
	}
}
