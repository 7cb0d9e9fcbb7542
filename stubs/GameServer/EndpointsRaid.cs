// Stand-in for the game's server: the raid combats. Friend raids (raid/*, opened with a summon
// item), boss raids (bossRaid/*) and guild raids (guildRaid/*): joining with a party, the damage
// that the combat log of each action reports applied to the raid's shared monsters, a member's
// death, the raid's talk, the combat log at the end (liver); a beaten boss ends the raid for all
// its members, and its reward table (rewardSet of the raid's dungeon) goes to each member whose
// damage passed the dungeon's rewardDamagePercent of the monsters' hp (boss and friend raids: by
// mail; guild raids: guild exp and ranking points). And the end of an abyss run (abyss/done): the
// floors cleared, their rewards (abyssRewardSetInfo) and the account's abyss record. The boss and
// guild raids are the ones EndpointsSocial.cs keeps (State.BossRaids, State.GuildRaids); the
// abyss record is EndpointsStash.cs's (User.Abyss).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>What happened in one raid: the events and talk its members are sent, the combat logs they reported.</summary>
	public class RaidHistory
	{
		/// <summary>eventType (join, action, dead), eventTimestamp, data.</summary>
		public readonly List<JsonObject> Events = new List<JsonObject>();
		/// <summary>eventType message, eventTimestamp, data (userId, nickname, message).</summary>
		public readonly List<JsonObject> Messages = new List<JsonObject>();
		/// <summary>userId, dungeonCode, turn, state, liver.</summary>
		public readonly List<JsonObject> Livers = new List<JsonObject>();
		/// <summary>The newest event's or message's timestamp: each new one comes after it.</summary>
		public long Last;
	}

	public partial class State
	{
		/// <summary>Friend raids opened with a summon item, as the raid list carries them: raid, ct, raidInfo.</summary>
		public readonly List<JsonObject> Raids = new List<JsonObject>();
		/// <summary>The history of each raid, boss raid and guild raid, by its id.</summary>
		public readonly Dictionary<string, RaidHistory> RaidHistories = new Dictionary<string, RaidHistory>();
	}

	public partial class Server
	{
		/// <summary>The names under which a friend raid or a boss raid is kept and sent.</summary>
		private class RaidKind
		{
			public string Key, Info, Status, Id, Shard, Queue, DungeonSheet, StageSheet, RewardSheet, DoneCode;
		}

		private static readonly RaidKind FriendRaidKind = new RaidKind { Key = "raid", Info = "raidInfo", Status = "raidStatus", Id = "raidId", Shard = "raidShard", Queue = "raidQueue", DungeonSheet = "raidDungeonInfo", StageSheet = "raidStageInfo", RewardSheet = "rewardSetInfo", DoneCode = "raidIsDone" };
		private static readonly RaidKind BossRaidKind = new RaidKind { Key = "bossRaid", Info = "bossRaidInfo", Status = "bossRaidStatus", Id = "bossRaidId", Shard = "bossRaidShard", Queue = "bossRaidQueue", DungeonSheet = "bossRaidDungeonInfo", StageSheet = "bossRaidStageInfo", RewardSheet = "bossRaidRewardSetInfo", DoneCode = "bossRaidIsDone" };

		private void RegisterRaidEndpoints()
		{
			foreach (RaidKind kind in new[] { FriendRaidKind, BossRaidKind })
				RegisterRaidCombat(kind);

			// A friend raid summoned with one summon item of the bag (raidDungeonInfo triggerItemCode).
			Game("raid/open", call =>
			{
				long itemCode = call.Long("itemCode");
				JsonNode dungeon = Sheet("raidDungeonInfo").FirstOrDefault(r => LongOf(r, "triggerItemCode") == itemCode);
				if (dungeon == null)
					throw new GameError("invalidParameter", "no raid for item " + itemCode);
				JsonArray staminaResult = RaidParty(call.User, call.Body["characters"], IntOf(dungeon, "stamina"));
				JsonObject changes = TakeItems(call.User, itemCode, 1);
				JsonArray stages = dungeon["stages"] as JsonArray;
				long stageCode = dungeon["stage"] != null ? LongOf(dungeon, "stage") : stages != null && stages.Count > 0 ? stages[0].GetValue<long>() : 0;
				JsonNode stage = Sheet("raidStageInfo").FirstOrDefault(r => LongOf(r, "code") == stageCode);
				JsonObject raid = new JsonObject
				{
					["raid"] = new JsonObject
					{
						["raidId"] = State.NewId(),
						["raidShard"] = "0",
						["status"] = "open",
						["hostUserId"] = call.User.UserId,
						["dungeonCode"] = LongOf(dungeon, "code"),
						["endTimestamp"] = NowMillis() + LongOf(dungeon, "durationTime") * 1000,
					},
					["ct"] = DateTime.UtcNow.ToString("o"),
					["raidInfo"] = new JsonObject
					{
						["stageCode"] = stageCode,
						["formationCode"] = LongOf(stage, "formationCode"),
						["patternCode"] = LongOf(stage, "patternCode"),
						["monsters"] = StageMonsters(stage),
						["memberStatus"] = new JsonArray(NewRaidMember(call.User)),
					},
				};
				State.Raids.Add(raid);
				JsonObject result = RaidEnterReply(FriendRaidKind, raid, call.User, staminaResult);
				result["itemChanges"] = changes;
				return result;
			});

			// The combat log at the end of a member's fight ("done" or "giveUp"), kept with the raid;
			// a guild raid's comes here too, by its guildRaidId.
			Game("raid/liver", call => KeepLiver(call, call.Str("raidId")));
			Game("bossRaid/liver", call => KeepLiver(call, call.Str("bossRaidId")));

			RegisterGuildRaidCombat();

			// The end of an abyss run: the floors cleared from the run's checkpoint up to
			// lastClearFloor give their abyssStageInfo rewardSet (abyssRewardSetInfo gold and gems);
			// the record keeps the floor, the best floor, and the next run's checkpoint (the floor
			// after the last checkPoint stage cleared).
			Game("abyss/done", call =>
			{
				JsonObject abyss = call.User.Abyss;
				// The abyss's one dungeon, the row the client's Abyss reads.
				JsonNode info = Row("abyssDungeonInfo", 800001);
				JsonArray floors = info == null ? new JsonArray() : info["stages"] as JsonArray ?? new JsonArray();
				int from = Math.Min(IntOf(abyss, "checkPointFloor"), floors.Count);
				int cleared = Math.Max(from, Math.Min(call.Int("lastClearFloor"), floors.Count));
				int gold = 0, gem = 0, checkPoint = IntOf(abyss, "checkPointFloor");
				for (int floor = from; floor < cleared; floor++)
				{
					JsonNode stage = Sheet("abyssStageInfo").FirstOrDefault(r => LongOf(r, "code") == floors[floor].GetValue<long>());
					JsonNode reward = Sheet("abyssRewardSetInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(stage, "rewardSet"));
					gold += IntOf(reward, "gold");
					gem += IntOf(reward, "gem");
					if (BoolOf(stage, "checkPoint"))
						checkPoint = floor + 1;
				}
				call.User.Doc["gold"] = IntOf(call.User.Doc, "gold") + gold;
				call.User.Doc["gem"] = IntOf(call.User.Doc, "gem") + gem;
				abyss["lastClearFloor"] = cleared;
				abyss["highestClearFloor"] = Math.Max(cleared, IntOf(abyss, "highestClearFloor"));
				abyss["checkPointFloor"] = checkPoint;
				abyss["isTrying"] = 0;
				JsonObject rewardResult = RewardResult(call.User, "gold", gold);
				rewardResult["rewardGem"] = gem;
				return new JsonObject { ["rewardResult"] = rewardResult, ["itemChanges"] = ItemChanges(), ["abyss"] = abyss.DeepClone() };
			});
		}

		/// <summary>raid/join, raid/action, raid/dead, raid/sendMessage (and the bossRaid/ ones).</summary>
		private void RegisterRaidCombat(RaidKind kind)
		{
			// Joining a running raid with a party; a boss raid once, for one of the day's
			// enterableCount (its host is in already).
			Game(kind.Key + "/join", call =>
			{
				JsonObject raid = FindRaid(kind, call.Str(kind.Id) ?? call.Str("raidId"));
				if (!RaidRunning(raid, kind))
					throw new GameError(kind.DoneCode, StrOf(raid[kind.Key], kind.Id));
				JsonNode dungeon = Sheet(kind.DungeonSheet).FirstOrDefault(r => LongOf(r, "code") == LongOf(raid[kind.Key], "dungeonCode"));
				JsonArray members = (JsonArray)raid[kind.Info]["memberStatus"];
				JsonObject member = RaidMemberOf(raid, kind, call.User);
				if (member == null && members.Count >= IntOf(dungeon, "maxUserCount"))
					throw new GameError("raidMaxMemberError", "the raid is full");
				JsonObject stat = BossRaidStat(call.User);
				if (kind == BossRaidKind && member != null && IntOf(member, "joinCount") > 0)
					throw new GameError("canJoinTwice", "joined already");
				if (kind == BossRaidKind && IntOf(stat, "enterableCount") <= 0)
					throw new GameError("bossRaidParticipateCount", "no entries left");
				JsonArray staminaResult = RaidParty(call.User, call.Body["characters"], IntOf(dungeon, "stamina"));
				if (kind == BossRaidKind)
					stat["enterableCount"] = IntOf(stat, "enterableCount") - 1;
				if (member == null)
					members.Add(member = NewRaidMember(call.User, 0));
				member["joinCount"] = IntOf(member, "joinCount") + 1;
				member["live"] = "live";
				JsonObject result = RaidEnterReply(kind, raid, call.User, staminaResult);
				if (kind == BossRaidKind)
					result["bossRaidStat"] = BossRaidStat(call.User).DeepClone();
				return result;
			});

			// A member's action: the damage its log dealt to the raid's monsters; the raid's state,
			// the events and talk since the member's last timestamps.
			Game(kind.Key + "/action", call =>
			{
				JsonObject raid = FindRaid(kind, call.Str(kind.Id) ?? call.Str("raidId"));
				JsonObject member = RaidMemberOf(raid, kind, call.User);
				if (member == null)
					throw new GameError("invalidParameter", "not in the raid");
				if (RaidRunning(raid, kind))
				{
					int damage = ApplyRaidLog((JsonArray)raid[kind.Info]["monsters"], call.Body[kind == BossRaidKind ? "bossRaidLog" : "raidLog"] ?? call.Body["raidLog"]);
					raid[kind.Key]["status"] = "process";
					if (damage > 0)
					{
						member["damage"] = IntOf(member, "damage") + damage;
						AddRaidEvent(RaidIdOf(raid, kind), "action", new JsonArray(new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["damage"] = damage }));
					}
					if (((JsonArray)raid[kind.Info]["monsters"]).All(m => IntOf(m, "hp") <= 0))
						FinishRaid(kind, raid);
				}
				return RaidStatusReply(kind, raid, call.Long("lastTimestamp"), call.Long("lastMessageTimestamp"));
			});

			// The member's party fell: it is dead in the raid until it joins again.
			Game(kind.Key + "/dead", call =>
			{
				JsonObject raid = FindRaid(kind, call.Str(kind.Id) ?? call.Str("raidId"));
				JsonObject member = RaidMemberOf(raid, kind, call.User);
				if (member == null)
					throw new GameError("invalidParameter", "not in the raid");
				member["live"] = "dead";
				AddRaidEvent(RaidIdOf(raid, kind), "dead", new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname });
				return RaidEntry(kind, raid);
			});

			// A line of the raid's talk from a member; the answer carries the talk since the sender's last.
			Game(kind.Key + "/sendMessage", call =>
			{
				JsonObject raid = FindRaid(kind, call.Str(kind.Id) ?? call.Str("raidId"));
				if (RaidMemberOf(raid, kind, call.User) == null)
					throw new GameError("invalidParameter", "not in the raid");
				RaidHistory history = HistoryOf(RaidIdOf(raid, kind));
				history.Messages.Add(new JsonObject
				{
					["eventType"] = "message",
					["eventTimestamp"] = NextRaidTimestamp(history),
					["data"] = new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["message"] = call.Str("message") ?? "" },
				});
				JsonObject reply = RaidStatusReply(kind, raid, 0, call.Long("lastMessageTimestamp"));
				// The events wait for the member's next action (its last event timestamp is not sent here).
				reply.Remove(kind.Queue);
				reply.Remove("lastTimestamp");
				return reply;
			});
		}

		/// <summary>guildRaid/action, guildRaid/dead.</summary>
		private void RegisterGuildRaidCombat()
		{
			Game("guildRaid/action", call =>
			{
				JsonObject raid = FindGuildRaid(OwnGuild(call.User), call.Str("guildRaidId"));
				JsonObject member = GuildRaidMemberOf(raid, call.User);
				if (member == null)
					throw new GameError("invalidParameter", "not in the raid");
				JsonArray monsters = (JsonArray)raid["status"]["monsters"];
				if (GuildRaidState(raid) == "trying")
				{
					int damage = ApplyRaidLog(monsters, call.Body["raidLog"]);
					if (damage > 0)
					{
						member["damage"] = IntOf(member, "damage") + damage;
						AddGuildRaidEvent(raid, "action", new JsonArray(new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["damage"] = damage }));
					}
					if (monsters.All(m => IntOf(m, "hp") <= 0))
						FinishGuildRaid(raid);
				}
				long last = call.Long("lastTimestamp");
				RaidHistory history = HistoryOf(StrOf(raid["raid"], "guildRaidId"));
				JsonArray queue = new JsonArray(history.Events.Where(e => LongOf(e, "eventTimestamp") > last).Select(e => (JsonNode)e.DeepClone()).ToArray());
				return new JsonObject
				{
					["isDone"] = GuildRaidState(raid) == "success",
					["isGiveUp"] = GuildRaidState(raid) == "giveUp",
					["isFail"] = GuildRaidState(raid) == "failed",
					["lastTimestamp"] = Math.Max(last, history.Last),
					["status"] = new JsonObject { ["memberStatus"] = raid["status"]["memberStatus"].DeepClone(), ["monsters"] = monsters.DeepClone() },
					["raidQueue"] = queue,
				};
			});

			Game("guildRaid/dead", call =>
			{
				JsonObject raid = FindGuildRaid(OwnGuild(call.User), call.Str("raidId"));
				JsonObject member = GuildRaidMemberOf(raid, call.User);
				if (member == null)
					throw new GameError("invalidParameter", "not in the raid");
				member["live"] = "dead";
				AddGuildRaidEvent(raid, "dead", new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname });
				return new JsonObject();
			});
		}

		// ---- what the endpoints of EndpointsSocial.cs take from here ------------------------------

		/// <summary>
		/// The party a member enters a raid with (character ids of the account, empty slots
		/// skipped): each hero pays the dungeon's stamina; the staminaResult the combat's entry reads.
		/// </summary>
		private JsonArray RaidParty(User user, JsonNode ids, int stamina)
		{
			List<JsonObject> party = new List<JsonObject>();
			foreach (JsonNode id in ids as JsonArray ?? new JsonArray())
			{
				if (id == null || id.GetValueKind() != System.Text.Json.JsonValueKind.String || id.GetValue<string>() == "")
					continue;
				JsonObject character = FindCharacter(user, id.GetValue<string>());
				if (IntOf(character, "lastStamina") < stamina)
					throw new GameError("notEnoughStamina", "stamina");
				party.Add(character);
			}
			if (party.Count == 0)
				throw new GameError("invalidParameter", "no party");
			JsonArray staminaResult = new JsonArray();
			foreach (JsonObject character in party)
			{
				character["lastStamina"] = IntOf(character, "lastStamina") - stamina;
				character["lastConsumeTimestamp"] = NowMillis();
				JsonObject result = StaminaResult(character);
				result["lastStamina"] = IntOf(character, "lastStamina");
				staminaResult.Add(result);
			}
			return staminaResult;
		}

		/// <summary>
		/// The answer to entering a raid (open or join): the raid and its state (monsters, members)
		/// as the combat loads it, the party's stamina, and the raid's events up to now (the
		/// member's join is the newest).
		/// </summary>
		private JsonObject RaidEnterReply(RaidKind kind, JsonObject raid, User user, JsonArray staminaResult)
		{
			string raidId = RaidIdOf(raid, kind);
			AddRaidEvent(raidId, "join", new JsonObject { ["userId"] = user.UserId, ["nickname"] = user.Nickname, ["flagShipCharacterCode"] = LongOf(FriendEntry(user), "characterCode") });
			JsonObject reply = RaidEntry(kind, raid);
			reply["dungeonId"] = raidId;
			reply["timestamp"] = NowMillis();
			reply["lastTimestamp"] = HistoryOf(raidId).Last;
			reply["staminaResult"] = staminaResult;
			return reply;
		}

		/// <summary>A boss raid as the raid list carries it: with its state under bossRaidStatus too, which the list's RaidInfo reads.</summary>
		private JsonObject BossRaidEntry(JsonObject raid)
		{
			ExpireRaid(BossRaidKind, raid);
			return RaidEntry(BossRaidKind, raid);
		}

		/// <summary>The boss raids a player's list shows: those it is in, and the running ones it may join (bossRaidType all, its host's guild or friends).</summary>
		private bool BossRaidListed(JsonObject raid, User user)
		{
			if (BossRaidMembers(raid).Any(m => StrOf(m, "userId") == user.UserId))
				return true;
			ExpireRaid(BossRaidKind, raid);
			User host = State.FindUser(StrOf(raid["bossRaid"], "hostUserId"));
			string type = StrOf(raid["bossRaid"], "bossRaidType");
			return BossRaidRunning(raid) && host != null && (type == "guild" ? host.GuildId != null && host.GuildId == user.GuildId : type == "friend" ? host.FriendIds.Contains(user.UserId) : true);
		}

		/// <summary>The friend raids of a player's list (raidType friend: its own and its friends'; guild: its guild's members').</summary>
		private JsonObject FriendRaidList(User user, string raidType)
		{
			JsonArray running = new JsonArray(), done = new JsonArray();
			foreach (JsonObject raid in State.Raids)
			{
				ExpireRaid(FriendRaidKind, raid);
				User host = State.FindUser(StrOf(raid["raid"], "hostUserId"));
				bool member = RaidMemberOf(raid, FriendRaidKind, user) != null;
				bool near = host != null && (raidType == "guild" ? host.GuildId != null && host.GuildId == user.GuildId : host == user || host.FriendIds.Contains(user.UserId));
				if (member || (near && RaidRunning(raid, FriendRaidKind)))
					(RaidRunning(raid, FriendRaidKind) ? running : done).Add(RaidEntry(FriendRaidKind, raid));
			}
			return new JsonObject { ["processing"] = running, ["completed"] = done };
		}

		/// <summary>A guild raid entered with a party (main and reserve heroes of the account): the raid as the combat loads it, with the party.</summary>
		private JsonObject GuildRaidEnterReply(Call call, JsonObject raid)
		{
			JsonArray characters = new JsonArray();
			foreach (JsonNode id in call.Body["characters"] as JsonArray ?? new JsonArray())
				if (id != null && id.GetValueKind() == System.Text.Json.JsonValueKind.String && id.GetValue<string>() != "")
					characters.Add(StrOf(FindCharacter(call.User, id.GetValue<string>()), "characterId"));
			if (characters.Count == 0)
				throw new GameError("invalidParameter", "no party");
			GuildRaidMemberOf(raid, call.User)["live"] = "live";
			AddGuildRaidEvent(raid, "join", new JsonObject { ["userId"] = call.User.UserId, ["nickname"] = call.User.Nickname, ["flagShipCharacterCode"] = LongOf(FriendEntry(call.User), "characterCode") });
			JsonObject reply = (JsonObject)raid.DeepClone();
			reply["characters"] = characters;
			reply["dungeonId"] = StrOf(raid["raid"], "guildRaidId");
			reply["timestamp"] = NowMillis();
			return reply;
		}

		// ---- raids -----------------------------------------------------------------------------

		private List<JsonObject> RaidsOf(RaidKind kind)
		{
			return kind == BossRaidKind ? State.BossRaids : State.Raids;
		}

		private JsonObject FindRaid(RaidKind kind, string raidId)
		{
			JsonObject raid = RaidsOf(kind).FirstOrDefault(r => RaidIdOf(r, kind) == raidId);
			if (raid == null)
				throw new GameError("notFound", "no raid " + raidId);
			ExpireRaid(kind, raid);
			return raid;
		}

		private static string RaidIdOf(JsonObject raid, RaidKind kind) { return StrOf(raid[kind.Key], kind.Id); }

		private static bool RaidRunning(JsonObject raid, RaidKind kind)
		{
			string status = StrOf(raid[kind.Key], "status");
			return status == "open" || status == "process";
		}

		/// <summary>A raid still on when its time is out has failed.</summary>
		private static void ExpireRaid(RaidKind kind, JsonObject raid)
		{
			if (RaidRunning(raid, kind) && LongOf(raid[kind.Key], "endTimestamp") < NowMillis())
				raid[kind.Key]["status"] = "fail";
		}

		private static JsonObject RaidMemberOf(JsonObject raid, RaidKind kind, User user)
		{
			return ((JsonArray)raid[kind.Info]["memberStatus"]).OfType<JsonObject>().FirstOrDefault(m => StrOf(m, "userId") == user.UserId);
		}

		private static JsonObject GuildRaidMemberOf(JsonObject raid, User user)
		{
			return ((JsonArray)raid["status"]["memberStatus"]).OfType<JsonObject>().FirstOrDefault(m => StrOf(m, "userId") == user.UserId);
		}

		private static JsonObject NewRaidMember(User user, int joinCount = 1)
		{
			return new JsonObject { ["userId"] = user.UserId, ["nickname"] = user.Nickname, ["live"] = "live", ["joinCount"] = joinCount, ["damage"] = 0 };
		}

		/// <summary>A stage's monsters at their unitInfo hp, with ids and places.</summary>
		private JsonArray StageMonsters(JsonNode stage)
		{
			JsonArray monsters = new JsonArray();
			JsonArray codes = stage == null ? new JsonArray() : stage["monsters"] as JsonArray ?? new JsonArray();
			for (int i = 0; i < codes.Count; i++)
			{
				JsonNode unit = Sheet("unitInfo").FirstOrDefault(r => LongOf(r, "code") == codes[i].GetValue<long>());
				monsters.Add(new JsonObject { ["monsterCode"] = codes[i].GetValue<long>(), ["monsterId"] = State.NewId(), ["monsterIndex"] = i, ["hp"] = IntOf(unit, "hp") });
			}
			return monsters;
		}

		/// <summary>The raid as sent: its state also under the name the combat reads (raidStatus / bossRaidStatus).</summary>
		private static JsonObject RaidEntry(RaidKind kind, JsonObject raid)
		{
			JsonObject entry = (JsonObject)raid.DeepClone();
			entry[kind.Status] = raid[kind.Info].DeepClone();
			return entry;
		}

		/// <summary>The raid's state and what a member has not seen yet: events after lastTimestamp, talk after lastMessageTimestamp.</summary>
		private JsonObject RaidStatusReply(RaidKind kind, JsonObject raid, long lastTimestamp, long lastMessageTimestamp)
		{
			RaidHistory history = HistoryOf(RaidIdOf(raid, kind));
			JsonObject reply = RaidEntry(kind, raid);
			reply[kind.Queue] = new JsonArray(history.Events.Where(e => LongOf(e, "eventTimestamp") > lastTimestamp).Select(e => (JsonNode)e.DeepClone()).ToArray());
			reply["lastTimestamp"] = history.Events.Count == 0 ? 0 : LongOf(history.Events[history.Events.Count - 1], "eventTimestamp");
			reply["messageQueue"] = new JsonArray(history.Messages.Where(e => LongOf(e, "eventTimestamp") > lastMessageTimestamp).Select(e => (JsonNode)e.DeepClone()).ToArray());
			reply["lastMessageTimestamp"] = history.Messages.Count == 0 ? lastMessageTimestamp : Math.Max(lastMessageTimestamp, LongOf(history.Messages[history.Messages.Count - 1], "eventTimestamp"));
			return reply;
		}

		/// <summary>
		/// The damage of a raid log (the combat log nodes of the member's last actions, children
		/// nested) to the raid's monsters: each damage node whose targetId is a monster takes that
		/// much hp, down to 0. Returns the hp taken.
		/// </summary>
		private static int ApplyRaidLog(JsonArray monsters, JsonNode log)
		{
			int total = 0;
			if (log is JsonArray nodes)
			{
				foreach (JsonNode node in nodes)
					total += ApplyRaidLog(monsters, node);
			}
			else if (log is JsonObject node)
			{
				JsonObject target = node["damage"] == null ? null : monsters.OfType<JsonObject>().FirstOrDefault(m => StrOf(m, "monsterId") == StrOf(node, "targetId"));
				if (target != null)
				{
					int damage = Math.Min(Math.Max(0, IntOf(node, "damage")), IntOf(target, "hp"));
					target["hp"] = IntOf(target, "hp") - damage;
					total += damage;
				}
				total += ApplyRaidLog(monsters, node["children"]);
			}
			return total;
		}

		/// <summary>
		/// The boss is beaten: the raid is done for all its members, and each whose damage passed
		/// rewardDamagePercent of the monsters' hp gets the dungeon's reward set by mail.
		/// </summary>
		private void FinishRaid(RaidKind kind, JsonObject raid)
		{
			raid[kind.Key]["status"] = "done";
			raid[kind.Key]["doneTime"] = DateTime.UtcNow.ToString("o");
			JsonNode dungeon = Sheet(kind.DungeonSheet).FirstOrDefault(r => LongOf(r, "code") == LongOf(raid[kind.Key], "dungeonCode"));
			JsonNode reward = Sheet(kind.RewardSheet).FirstOrDefault(r => LongOf(r, "code") == LongOf(dungeon, "rewardSet"));
			long totalHp = ((JsonArray)raid[kind.Info]["monsters"]).Sum(m => LongOf(Sheet("unitInfo").FirstOrDefault(u => LongOf(u, "code") == LongOf(m, "monsterCode")), "hp"));
			foreach (JsonObject member in ((JsonArray)raid[kind.Info]["memberStatus"]).OfType<JsonObject>())
			{
				User user = State.FindUser(StrOf(member, "userId"));
				if (user == null || reward == null || LongOf(member, "damage") * 100 <= totalHp * IntOf(dungeon, "rewardDamagePercent"))
					continue;
				foreach (string resource in new[] { "gold", "gem" })
					if (IntOf(reward, resource) > 0)
						SystemMail(user, kind == BossRaidKind ? "Boss raid reward" : "Raid reward", resource, IntOf(reward, resource));
			}
		}

		/// <summary>The guild raid's monsters are beaten: a success, and the guild gets its guildRaidRewardInfo exp and ranking points.</summary>
		private void FinishGuildRaid(JsonObject raid)
		{
			raid["raid"]["state"] = "success";
			raid["raid"]["doneTimestamp"] = NowMillis();
			JsonNode dungeon = Sheet("guildRaidDungeon").FirstOrDefault(r => LongOf(r, "code") == LongOf(raid["raid"], "raidDungeonCode"));
			JsonNode reward = Sheet("guildRaidRewardInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(dungeon, "rewardSet"));
			JsonObject guild = FindGuild(StrOf(raid["raid"], "guildId"));
			guild["exp"] = IntOf(guild, "exp") + IntOf(reward, "rewardExp");
			guild["rankingPoint"] = IntOf(guild, "rankingPoint") + IntOf(reward, "rewardRankingPoint");
		}

		private RaidHistory HistoryOf(string raidId)
		{
			RaidHistory history;
			if (!State.RaidHistories.TryGetValue(raidId, out history))
				State.RaidHistories[raidId] = history = new RaidHistory();
			return history;
		}

		/// <summary>Now, or just after the raid's newest event: members see each event once, in order.</summary>
		private static long NextRaidTimestamp(RaidHistory history)
		{
			history.Last = Math.Max(NowMillis(), history.Last + 1);
			return history.Last;
		}

		private void AddRaidEvent(string raidId, string type, JsonNode data)
		{
			RaidHistory history = HistoryOf(raidId);
			history.Events.Add(new JsonObject { ["eventType"] = type, ["eventTimestamp"] = NextRaidTimestamp(history), ["data"] = data });
		}

		/// <summary>A guild raid's event; the raid's lastTimestamp (where a joining member's queue starts) follows it.</summary>
		private void AddGuildRaidEvent(JsonObject raid, string type, JsonNode data)
		{
			string raidId = StrOf(raid["raid"], "guildRaidId");
			AddRaidEvent(raidId, type, data);
			raid["raid"]["lastTimestamp"] = HistoryOf(raidId).Last;
		}

		/// <summary>The combat log a member reports at the end of its fight in a raid of any kind.</summary>
		private JsonObject KeepLiver(Call call, string raidId)
		{
			bool known = State.Raids.Concat(State.BossRaids).Any(r => RaidIdOf(r, r.ContainsKey("bossRaid") ? BossRaidKind : FriendRaidKind) == raidId)
				|| State.GuildRaids.Values.Any(list => list.Any(r => StrOf(r["raid"], "guildRaidId") == raidId));
			if (!known)
				throw new GameError("notFound", "no raid " + raidId);
			HistoryOf(raidId).Livers.Add(new JsonObject
			{
				["userId"] = call.User.UserId,
				["dungeonCode"] = call.Long("dungeonCode"),
				["turn"] = call.Int("turn"),
				["state"] = call.Str("state"),
				["liver"] = call.Body["liver"] == null ? null : call.Body["liver"].DeepClone(),
			});
			return new JsonObject();
		}
	}
}
