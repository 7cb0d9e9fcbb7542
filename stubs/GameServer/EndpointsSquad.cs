// Stand-in for the game's server: the screens of heroes, stamina, expeditions, the gold draw and
// expansions, attendance, achievements and titles, broadcasts, friends and other players' pages,
// and comment boards. Each answer is derived from the account's state kept here and from the
// design tables of the data set (configInfo, loginReward...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class User
	{
		/// <summary>The heroes, as the client reads them (characterId, characterCode, level, stamina...).</summary>
		public JsonArray Characters = new JsonArray();
		/// <summary>The bag's items, as the client reads them (itemId, itemType, itemCode, stack...).</summary>
		public JsonArray Items = new JsonArray();
		/// <summary>Running expeditions by exploreId.</summary>
		public Dictionary<string, JsonObject> Explores = new Dictionary<string, JsonObject>();
		/// <summary>Achievement records (achievementId, achievementCode, value...).</summary>
		public JsonArray Achievements = new JsonArray();
		/// <summary>Titles (feats) won (featCode, ct).</summary>
		public JsonArray Feats = new JsonArray();
		/// <summary>The days (UTC dates) the account signed in on.</summary>
		public HashSet<string> SigninDays = new HashSet<string>();
		/// <summary>Friends' user ids, and requests sent to this user (user ids).</summary>
		public List<string> FriendIds = new List<string>();
		public List<string> FriendRequestedIds = new List<string>();
		/// <summary>The dungeon being played (dungeonId, dungeonCode, party, stage count...), null outside one.</summary>
		public JsonObject Dungeon;
		/// <summary>Codes of the dungeons cleared.</summary>
		public List<long> ClearedDungeons = new List<long>();
		/// <summary>When each cleared dungeon was last done (the lastDoneTimestamp of the sign-in's dungeonProcess).</summary>
		public Dictionary<long, long> DungeonDoneTimestamps = new Dictionary<long, long>();
		/// <summary>Whether the starting objects of initInfo were given.</summary>
		public bool Seeded;
		/// <summary>The guild this account belongs to (null: none), and when it joined or last left.</summary>
		public string GuildId;
		public long GuildJoinTimestamp, GuildExitTimestamp;
	}

	public partial class State
	{
		/// <summary>Server-wide announcements (bcId, bcCode, bcMessage, repeat...).</summary>
		public readonly JsonArray Broadcasts = new JsonArray();
		/// <summary>Comment board threads.</summary>
		public readonly List<JsonObject> BoardThreads = new List<JsonObject>();
		/// <summary>
		/// Guilds by guildId: the guild object as the client reads it, plus "members" (userId to
		/// auth "captain"/"officer"/"member" and join time) and "requests" (userId to request time).
		/// </summary>
		public readonly Dictionary<string, JsonObject> Guilds = new Dictionary<string, JsonObject>();
		/// <summary>The shop's banners (bannerId, bannerType, targetData...) the operator runs.</summary>
		public readonly JsonArray Banners = new JsonArray();
	}

	public partial class Server
	{
		private readonly Dictionary<string, JsonArray> m_sheets = new Dictionary<string, JsonArray>();
		private readonly Random m_random = new Random();

		private void RegisterSquadEndpoints()
		{
			SigninResult += (user, result) =>
			{
				SeedAccount(user);
				// The reply's user was copied before a first sign-in seeded the account.
				foreach (string resource in new[] { "gold", "gem", "fp" })
					result["user"][resource] = user.Doc[resource] == null ? null : user.Doc[resource].DeepClone();
				result["characters"] = user.Characters.DeepClone();
				result["items"] = user.Items.DeepClone();
				// The dungeons this account has cleared, a list for each kind Player.LoadDungeonProcess
				// reads (it reads none for term and periodic ones); all but normal ones carry lastDoneTimestamp.
				JsonObject process = new JsonObject { ["normal"] = new JsonArray(), ["heroic"] = new JsonArray(), ["tier"] = new JsonArray(), ["subStory"] = new JsonArray() };
				foreach (long code in user.ClearedDungeons.Distinct())
				{
					string kind;
					DungeonRow(code, out kind);
					if (!(process[kind ?? ""] is JsonArray cleared))
						continue;
					JsonObject entry = new JsonObject { ["dungeonCode"] = code, ["clearState"] = "clear" };
					if (kind != "normal")
						entry["lastDoneTimestamp"] = user.DungeonDoneTimestamps[code];
					cleared.Add(entry);
				}
				result["dungeonProcess"] = process;
				result["user"]["guildId"] = user.GuildId;
				result["user"]["guildJoinTimestamp"] = user.GuildJoinTimestamp;
				result["user"]["guildExitTimestamp"] = user.GuildExitTimestamp;
				if (user.GuildId != null)
				{
					result["guild"] = GuildEntry(State.Guilds[user.GuildId]);
					result["chatServer"] = ChatServerEntry();
				}
			};

			AddCharacterRoutes();
			AddDungeonRoutes();
			AddExploreRoutes();
			AddShopRoutes();
			AddEquipRoutes();
			AddUserPageRoutes();
			AddBoardRoutes();
			AddGuildRoutes();
		}

		// ---- the account -------------------------------------------------------------------

		/// <summary>
		/// The first sign-in gives the objects of the initInfo table (objectType character / relic /
		/// an item type / gold / gem, objectId the code or the amount).
		/// </summary>
		private void SeedAccount(User user)
		{
			if (user.Seeded)
				return;
			user.Seeded = true;
			// The account's goods come at one moment.
			string seeded = DateTime.UtcNow.ToString("o");

			foreach (JsonNode row in Sheet("initInfo"))
			{
				string type = StrOf(row, "objectType");
				long id = LongOf(row, "objectId");
				if (type == "character")
					AddCharacter(user, id);
				else if (type == "gold" || type == "gem" || type == "fp")
					user.Doc[type] = IntOf(user.Doc, type) + (int)id;
				else if (type == "relic")
					AddRelic(user, id);
				else if (type != null)
					AddItem(user, type, id, 1)["ct"] = seeded;
			}
		}

		public JsonObject AddCharacter(User user, long characterCode)
		{
			int maxStamina = Config("maxStamina", 100);
			JsonObject character = new JsonObject
			{
				["characterId"] = State.NewId(),
				["characterCode"] = characterCode,
				["characterGrade"] = 0,
				["level"] = 1,
				["exp"] = 0,
				["lastStamina"] = maxStamina,
				["maxStamina"] = maxStamina,
				["lastConsumeTimestamp"] = NowMillis(),
			};
			user.Characters.Add(character);
			return character;
		}

		public JsonObject AddItem(User user, string itemType, long itemCode, int stack)
		{
			JsonObject item = new JsonObject
			{
				["itemId"] = State.NewId(),
				["itemType"] = itemType,
				["itemCode"] = itemCode,
				["stack"] = stack,
				["ct"] = DateTime.UtcNow.ToString("o"),
			};
			// An equipment's random options (equipInfo randomStatCount, three at most): stats that the
			// smeltStatInfo row of its level raises, drawn once each.
			if (itemType == "equip")
			{
				JsonNode info = Row("equipInfo", itemCode);
				JsonObject smelt = Sheet("smeltStatInfo").OfType<JsonObject>().FirstOrDefault(r => IntOf(r, "level") == IntOf(info, "equipLevel"));
				List<string> stats = smelt == null ? new List<string>() : smelt.Where(p => !s_smeltColumns.Contains(p.Key) && p.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.Number && (double)v != 0).Select(p => p.Key).OrderBy(k => m_random.Next()).ToList();
				for (int i = 0; i < Math.Min(3, Math.Min(IntOf(info, "randomStatCount"), stats.Count)); i++)
					item["option" + (i + 1) + "Stat"] = stats[i];
			}
			user.Items.Add(item);
			return item;
		}

		/// <summary>The columns of smeltStatInfo that are no stat.</summary>
		private static readonly HashSet<string> s_smeltColumns = new HashSet<string> { "code", "level", "smeltGoldCost", "smeltGoldCostIncrease", "enhanceEarningExp", "enhanceEarningGold", "powerConsumption" };

		private static JsonObject FindCharacter(User user, string characterId)
		{
			JsonObject character = user.Characters.OfType<JsonObject>().FirstOrDefault(c => StrOf(c, "characterId") == characterId);
			if (character == null)
				throw new GameError("invalidParameter", "no character " + characterId);
			return character;
		}

		/// <summary>Refuses with the code of the missing resource unless the account holds the cost.</summary>
		private static void Afford(User user, string resource, int amount)
		{
			if (IntOf(user.Doc, resource) < amount)
				throw new GameError(resource == "gem" ? "notEnoughGem" : resource == "gold" ? "notEnoughGold" : "error", "not enough " + resource);
		}

		/// <summary>Takes the cost from the account, or refuses with the code of the missing resource.</summary>
		private static void Spend(User user, string resource, int amount)
		{
			Afford(user, resource, amount);
			user.Doc[resource] = IntOf(user.Doc, resource) - amount;
		}

		/// <summary>The consumeResult the client applies: the new total and what was spent.</summary>
		private static JsonObject ConsumeResult(User user, string resource, int amount)
		{
			string consumeKey = "consume" + char.ToUpperInvariant(resource[0]) + resource.Substring(1);
			return new JsonObject { [resource] = IntOf(user.Doc, resource), [consumeKey] = amount };
		}

		/// <summary>The rewardResult the client applies: totals and what was gained.</summary>
		private static JsonObject RewardResult(User user, string resource, int amount)
		{
			string rewardKey = "reward" + char.ToUpperInvariant(resource[0]) + resource.Substring(1);
			return new JsonObject { ["gold"] = IntOf(user.Doc, "gold"), ["gem"] = IntOf(user.Doc, "gem"), ["fp"] = IntOf(user.Doc, "fp"), [rewardKey] = amount };
		}

		private static JsonObject StaminaResult(JsonObject character)
		{
			return new JsonObject
			{
				["characterId"] = StrOf(character, "characterId"),
				["currentStamina"] = IntOf(character, "lastStamina"),
				["lastConsumeTimestamp"] = LongOf(character, "lastConsumeTimestamp"),
			};
		}

		// ---- heroes and stamina ------------------------------------------------------------

		private void AddCharacterRoutes()
		{
			Game("character/setFlagShip", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				call.User.Doc["flagShipCharacter"] = StrOf(character, "characterId");
				return new JsonObject();
			});

			Game("character/instantStaminaWithGem", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				int cost = Config("instantStaminaGem", 0);
				Spend(call.User, "gem", cost);
				FillStamina(character);
				return new JsonObject
				{
					["consumeResult"] = ConsumeResult(call.User, "gem", cost),
					["staminaResult"] = new JsonArray(StaminaResult(character)),
				};
			});

			Game("character/instantStamina", call =>
			{
				int cost = Config("instantAllStaminaGem", 0);
				Spend(call.User, "gem", cost);
				JsonArray staminaResult = new JsonArray();
				foreach (JsonObject character in call.User.Characters.OfType<JsonObject>())
				{
					FillStamina(character);
					staminaResult.Add(StaminaResult(character));
				}
				return new JsonObject { ["consumeResult"] = ConsumeResult(call.User, "gem", cost), ["staminaResult"] = staminaResult };
			});
		}

		private static void FillStamina(JsonObject character)
		{
			character["lastStamina"] = IntOf(character, "maxStamina");
			character["lastConsumeTimestamp"] = NowMillis();
		}

		// ---- dungeons ----------------------------------------------------------------------

		/// <summary>
		/// The dungeon tables the client reads (GameLogic/Dungeon.cs DUNGEON_TABLES, in its order), each
		/// with the kind that names it in the sign-in's dungeonProcess and the broadcasts.
		/// </summary>
		private static readonly string[,] s_dungeonTables = { { "dungeonInfo", "normal" }, { "heroicDungeonInfo", "heroic" }, { "termDungeonInfo", "term" }, { "periodicDungeonInfo", "periodic" }, { "subStoryDungeonInfo", "subStory" }, { "tierDungeonInfo", "tier" } };

		/// <summary>The stage tables, in the order DungeonStage.Load looks a stage code up.</summary>
		private static readonly string[] s_stageTables = { "stageInfo", "termStageInfo", "periodicStageInfo", "heroicStageInfo", "abyssStageInfo", "subStoryStageInfo", "tierStageInfo" };

		/// <summary>A dungeon's row in the first table that holds its code, and that table's kind (null: none).</summary>
		private JsonNode DungeonRow(long dungeonCode, out string kind)
		{
			for (int i = 0; i < s_dungeonTables.GetLength(0); i++)
			{
				JsonNode row = Sheet(s_dungeonTables[i, 0]).FirstOrDefault(r => LongOf(r, "code") == dungeonCode);
				kind = s_dungeonTables[i, 1];
				if (row != null)
					return row;
			}
			kind = null;
			return null;
		}

		private void AddDungeonRoutes()
		{
			// Entering: each hero pays the dungeon's stamina; the stages and their monsters come
			// from stageInfo / unitInfo.
			Game("dungeon/enter", call =>
			{
				long dungeonCode = call.Long("dungeonCode");
				JsonNode info = DungeonRow(dungeonCode, out _);
				if (info == null)
					throw new GameError("invalidParameter", "no dungeon " + dungeonCode);
				int stamina = IntOf(info, "stamina");

				List<JsonObject> party = new List<JsonObject>();
				foreach (JsonNode id in call.Body["characters"] as JsonArray ?? new JsonArray())
				{
					if (id == null || id.GetValueKind() != System.Text.Json.JsonValueKind.String || id.GetValue<string>() == "")
						continue;
					JsonObject character = FindCharacter(call.User, id.GetValue<string>());
					if (IntOf(character, "lastStamina") < stamina)
						throw new GameError("notEnoughStamina", "stamina");
					party.Add(character);
				}

				long now = NowMillis();
				JsonArray stages = new JsonArray();
				foreach (JsonNode stageCode in info["stages"] as JsonArray ?? new JsonArray())
				{
					JsonNode stage = s_stageTables.Select(t => Sheet(t).FirstOrDefault(r => LongOf(r, "code") == stageCode.GetValue<long>())).FirstOrDefault(r => r != null);
					JsonArray monsters = new JsonArray();
					JsonArray codes = stage == null ? new JsonArray() : stage["monsters"] as JsonArray ?? new JsonArray();
					for (int i = 0; i < codes.Count; i++)
					{
						JsonNode unit = Sheet("unitInfo").FirstOrDefault(r => LongOf(r, "code") == codes[i].GetValue<long>());
						monsters.Add(new JsonObject { ["monsterCode"] = codes[i].GetValue<long>(), ["monsterId"] = State.NewId(), ["monsterIndex"] = i, ["hp"] = unit == null ? 0 : IntOf(unit, "hp") });
					}
					stages.Add(new JsonObject
					{
						["stageCode"] = stageCode.GetValue<long>(),
						["formationCode"] = LongOf(stage, "formationCode"),
						["patternCode"] = LongOf(stage, "patternCode"),
						["monsters"] = monsters,
					});
				}

				JsonArray staminaResult = new JsonArray();
				JsonArray partyIds = new JsonArray();
				foreach (JsonObject character in party)
				{
					character["lastStamina"] = IntOf(character, "lastStamina") - stamina;
					character["lastConsumeTimestamp"] = now;
					JsonObject result = StaminaResult(character);
					result["lastStamina"] = IntOf(character, "lastStamina");
					staminaResult.Add(result);
					partyIds.Add(StrOf(character, "characterId"));
				}

				call.User.Dungeon = new JsonObject { ["dungeonId"] = State.NewId(), ["dungeonCode"] = dungeonCode, ["party"] = partyIds, ["stageCount"] = stages.Count, ["startTimestamp"] = now, ["continueCount"] = 0 };
				return new JsonObject
				{
					["dungeonCode"] = dungeonCode,
					["dungeonId"] = StrOf(call.User.Dungeon, "dungeonId"),
					["timestamp"] = now,
					["stages"] = stages,
					["staminaResult"] = staminaResult,
				};
			});

			// Cleared: the dungeon's gold (by the party's size) and experience for every hero.
			Game("dungeon/done", call =>
			{
				JsonObject dungeon = CurrentDungeon(call.User, call.Str("dungeonId"));
				JsonObject reward = DungeonReward(call.User, dungeon, 1.0);
				long code = LongOf(dungeon, "dungeonCode");
				if (!State.Users.Values.Any(u => u.ClearedDungeons.Contains(code)))
				{
					BroadcastFirstClear(call.User, code);
					JsonArray feats = WinFirstClearFeats(call.User);
					if (feats.Count > 0)
						reward["feats"] = feats;
				}
				call.User.ClearedDungeons.Add(code);
				call.User.DungeonDoneTimestamps[code] = NowMillis();
				RecordDungeonTurns(call.User, code, call.Int("turnCount"));
				reward["timeElasped"] = NowMillis() - LongOf(dungeon, "startTimestamp");
				reward["itemChanges"] = ItemChanges();
				call.User.Dungeon = null;
				return reward;
			});

			// Given up: the share of the reward of the stages passed (stageNumber is the 1-based
			// stage the party is on, as the result dialog counts it).
			Game("dungeon/giveup", call =>
			{
				JsonObject dungeon = CurrentDungeon(call.User, call.Str("dungeonId"));
				int stageCount = Math.Max(1, IntOf(dungeon, "stageCount"));
				JsonObject reward = DungeonReward(call.User, dungeon, Math.Min(stageCount, Math.Max(0, call.Int("stageNumber") - 1)) / (double)stageCount);
				call.User.Dungeon = null;
				return reward;
			});

			// Another try after a defeat: the gems of the n-th continue (configInfo).
			Game("dungeon/continue", call =>
			{
				JsonObject dungeon = CurrentDungeon(call.User, call.Str("dungeonId"));
				int count = IntOf(dungeon, "continueCount");
				string[] keys = { "stageContinueFirstConsumingGem", "stageContinueSecondConsumingGem", "stageContinueThirdConsumingGem", "stageContinueFourthConsumingGem", "stageContinueFifthConsumingGem" };
				int cost = Config(keys[Math.Min(count, keys.Length - 1)], 0);
				Spend(call.User, "gem", cost);
				dungeon["continueCount"] = count + 1;
				return new JsonObject { ["consumeResult"] = ConsumeResult(call.User, "gem", cost) };
			});
		}

		/// <summary>The titles (featInfo rows of featType "firstClear") that the server's first clear of a dungeon wins, each once an account.</summary>
		private JsonArray WinFirstClearFeats(User user)
		{
			JsonArray won = new JsonArray();
			foreach (JsonNode row in Sheet("featInfo").Where(r => StrOf(r, "featType") == "firstClear" && !user.Feats.OfType<JsonObject>().Any(f => LongOf(f, "featCode") == LongOf(r, "code"))).ToList())
			{
				JsonObject feat = new JsonObject { ["featId"] = State.NewId(), ["userId"] = user.UserId, ["featCode"] = LongOf(row, "code"), ["accomplishTime"] = DateTime.UtcNow.ToString("o") };
				user.Feats.Add(feat);
				won.Add(feat.DeepClone());
			}
			return won;
		}

		/// <summary>
		/// The first account on the server to clear a dungeon is announced to everybody
		/// (BroadcastType.FirstCleared = 2, read by BroadcastManager through user/checkBroadcasting). Only
		/// normal and heroic dungeons, the kinds whose names it reads: a heroic one's under "CHALLENGE".
		/// </summary>
		private void BroadcastFirstClear(User user, long dungeonCode)
		{
			string kind;
			DungeonRow(dungeonCode, out kind);
			if (kind != "normal" && kind != "heroic")
				return;
			State.Broadcasts.Add(new JsonObject
			{
				["bcId"] = State.NewId(),
				["bcCode"] = 2,
				["repeat"] = false,
				["bcParams"] = new JsonArray(
					new JsonObject { ["type"] = "user", ["nickname"] = user.Nickname },
					new JsonObject { ["type"] = "dungeon", ["dungeonCode"] = dungeonCode, ["dungeonType"] = kind == "heroic" ? "CHALLENGE" : kind }),
			});
			while (State.Broadcasts.Count > 20)
				State.Broadcasts.RemoveAt(0);
		}

		private static JsonObject CurrentDungeon(User user, string dungeonId)
		{
			if (user.Dungeon == null || StrOf(user.Dungeon, "dungeonId") != dungeonId)
				throw new GameError("notFound", "no dungeon " + dungeonId);
			return user.Dungeon;
		}

		private JsonObject DungeonReward(User user, JsonObject dungeon, double share)
		{
			JsonNode info = DungeonRow(LongOf(dungeon, "dungeonCode"), out _);
			JsonArray party = dungeon["party"] as JsonArray;
			string goldKey = party.Count == 1 ? "rewardGold" : party.Count == 2 ? "rewardGold2" : "rewardGold3";
			int gold = (int)(IntOf(info, goldKey) * share);
			int exp = (int)(IntOf(info, "rewardExp") * share);
			user.Doc["gold"] = IntOf(user.Doc, "gold") + gold;

			JsonArray characterRewards = new JsonArray();
			foreach (JsonNode id in party)
				characterRewards.Add(AwardExp(FindCharacter(user, id.GetValue<string>()), exp));
			return new JsonObject { ["rewardResult"] = RewardResult(user, "gold", gold), ["characterRewards"] = characterRewards };
		}

		/// <summary>
		/// Experience for a hero; it rises a level each time it reaches the level's exp in the
		/// class's level table (the sheet named after the class).
		/// </summary>
		private JsonObject AwardExp(JsonObject character, int exp)
		{
			JsonNode classInfo = Sheet("characterInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(character, "characterCode"));
			JsonArray levels = classInfo == null ? new JsonArray() : Sheet(StrOf(classInfo, "name"));
			int level = Math.Max(1, IntOf(character, "level"));
			int total = IntOf(character, "exp") + exp;
			int levelUp = 0;
			for (JsonNode row = levels.FirstOrDefault(r => IntOf(r, "level") == level);
				row != null && total >= IntOf(row, "exp") && levels.Any(r => IntOf(r, "level") == level + 1);
				row = levels.FirstOrDefault(r => IntOf(r, "level") == level))
			{
				level++;
				levelUp++;
			}
			character["exp"] = total;
			character["level"] = level;
			return new JsonObject
			{
				["characterId"] = StrOf(character, "characterId"),
				["rewardExp"] = new JsonObject
				{
					["rewardExp"] = exp,
					["levelUp"] = levelUp,
					["exp"] = total,
					["level"] = level,
					["additionalLevel"] = IntOf(character, "additionalLevel"),
					["additionalExp"] = IntOf(character, "additionalExp"),
					["levelAddUp"] = 0,
				},
			};
		}

		// ---- expeditions -------------------------------------------------------------------

		private void AddExploreRoutes()
		{
			Handler start = call =>
			{
				long exploreCode = call.Body.ContainsKey("exploreCode") ? call.Long("exploreCode") : ExploreCodeOfGroup(call.Long("dungeonGroupCode"));
				JsonNode explore = Sheet("exploreInfo").FirstOrDefault(r => LongOf(r, "code") == exploreCode);
				int stamina = explore == null ? 0 : IntOf(explore, "exploreStamina");
				// The VIP rank's exploreTimeDiscount (percent) shortens the expedition.
				long seconds = explore == null ? 0 : (long)(LongOf(explore, "exploreTime") * ExploreTimeRatio(call.User));

				List<JsonObject> party = new List<JsonObject>();
				foreach (JsonNode id in call.Body["characters"] as JsonArray ?? new JsonArray())
				{
					if (id == null || id.GetValueKind() != System.Text.Json.JsonValueKind.String)
						continue;
					JsonObject character = FindCharacter(call.User, id.GetValue<string>());
					if (StrOf(character, "exploreId") != null)
						throw new GameError("dupChar", "already exploring");
					if (IntOf(character, "lastStamina") < stamina)
						throw new GameError("notEnoughStamina", "stamina");
					party.Add(character);
				}
				if (party.Count == 0)
					throw new GameError("invalidParameter", "no party");

				string exploreId = State.NewId();
				long now = NowMillis();
				call.User.Explores[exploreId] = new JsonObject { ["exploreCode"] = exploreCode, ["dungeonGroupCode"] = call.Long("dungeonGroupCode"), ["startTimestamp"] = now, ["endTimestamp"] = now + seconds * 1000, ["characterCount"] = party.Count };

				JsonArray characters = new JsonArray();
				JsonArray staminaResult = new JsonArray();
				foreach (JsonObject character in party)
				{
					character["lastStamina"] = IntOf(character, "lastStamina") - stamina;
					character["lastConsumeTimestamp"] = now;
					character["exploreId"] = exploreId;
					character["exploreDungeonGroupCode"] = call.Long("dungeonGroupCode");
					// A season 2 expedition (exploreStartS2, no dungeonGroupType) is told by its exploreCode.
					character["exploreDungeonGroupType"] = call.Str("dungeonGroupType") ?? exploreCode.ToString();
					character["exploreStartTimestamp"] = now;
					character["exploreEndTimestamp"] = now + seconds * 1000;
					characters.Add(ExploreState(character));
					staminaResult.Add(StaminaResult(character));
				}
				return new JsonObject { ["exploreId"] = exploreId, ["characters"] = characters, ["staminaResult"] = staminaResult };
			};
			Game("dungeon/exploreStart", start);
			Game("dungeon/exploreStartS2", start);

			Handler cancel = call => new JsonObject { ["characters"] = EndExplore(call.User, call.Str("exploreId")) };
			Game("dungeon/exploreCancel", cancel);
			Game("dungeon/exploreCancelS2", cancel);

			Handler instant = call =>
			{
				// The price of the time left: heroes x exploreInstantGem x the share of the time
				// still to go (at least one gem).
				JsonObject explore = FindExplore(call.User, call.Str("exploreId"));
				JsonNode exploreInfo = Sheet("exploreInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(explore, "exploreCode"));
				long full = Math.Max(1, LongOf(explore, "endTimestamp") - LongOf(explore, "startTimestamp"));
				long left = Math.Max(0, LongOf(explore, "endTimestamp") - NowMillis());
				double share = ExploreTimeRatio(call.User) * left / full;
				int cost = Math.Max(1, (int)Math.Ceiling(IntOf(explore, "characterCount") * (exploreInfo == null ? 0 : IntOf(exploreInfo, "exploreInstantGem")) * share));
				Spend(call.User, "gem", cost);
				explore["endTimestamp"] = NowMillis();
				JsonArray characters = new JsonArray();
				foreach (JsonObject character in ExploringCharacters(call.User, call.Str("exploreId")))
				{
					character["exploreEndTimestamp"] = NowMillis();
					characters.Add(ExploreState(character));
				}
				return new JsonObject { ["consumeResult"] = ConsumeResult(call.User, "gem", cost), ["characters"] = characters };
			};
			Game("dungeon/exploreInstant", instant);
			Game("dungeon/exploreInstantS2", instant);

			Handler done = call =>
			{
				JsonObject explore = FindExplore(call.User, call.Str("exploreId"));
				if (LongOf(explore, "endTimestamp") > NowMillis())
					throw new GameError("tooShortTime", "still exploring");
				JsonNode group = Sheet("dungeonGroupInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(explore, "dungeonGroupCode"));
				JsonNode exploreInfo = Sheet("exploreInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(explore, "exploreCode"));
				// Each hero's exploreGold, as the info popup's preview counts it (the group's for a group without exploreInfo).
				int gold = exploreInfo != null ? IntOf(exploreInfo, "exploreGold") * IntOf(explore, "characterCount") : group == null ? 0 : IntOf(group, "exploreGold");
				int exp = exploreInfo != null ? IntOf(exploreInfo, "exploreExp") : group == null ? 0 : IntOf(group, "exploreExp");
				call.User.Doc["gold"] = IntOf(call.User.Doc, "gold") + gold;
				GuildPersonalMissionProgress(call.User, "exploreFinish", 1);

				JsonArray characterRewards = new JsonArray();
				foreach (JsonObject character in ExploringCharacters(call.User, call.Str("exploreId")))
					characterRewards.Add(AwardExp(character, exp));
				JsonObject result = new JsonObject
				{
					["characters"] = EndExplore(call.User, call.Str("exploreId")),
					["characterRewards"] = characterRewards,
					["rewardResult"] = RewardResult(call.User, "gold", gold),
				};
				return result;
			};
			Game("dungeon/exploreDone", done);
			Game("dungeon/exploreDoneS2", done);
		}

		private double ExploreTimeRatio(User user)
		{
			JsonNode vip = VipRow(user);
			return 1.0 - (vip == null ? 0 : IntOf(vip, "exploreTimeDiscount")) * 0.01;
		}

		private long ExploreCodeOfGroup(long dungeonGroupCode)
		{
			JsonNode group = Sheet("dungeonGroupInfo").FirstOrDefault(r => LongOf(r, "code") == dungeonGroupCode);
			JsonArray codes = group == null ? null : group["exploreCode"] as JsonArray;
			return codes != null && codes.Count > 0 ? codes[0].GetValue<long>() : 0;
		}

		private static JsonObject FindExplore(User user, string exploreId)
		{
			JsonObject explore;
			if (exploreId == null || !user.Explores.TryGetValue(exploreId, out explore))
				throw new GameError("notFound", "no expedition " + exploreId);
			return explore;
		}

		private static IEnumerable<JsonObject> ExploringCharacters(User user, string exploreId)
		{
			return user.Characters.OfType<JsonObject>().Where(c => StrOf(c, "exploreId") == exploreId).ToList();
		}

		/// <summary>Frees the heroes of the expedition; their cleared explore state goes back.</summary>
		private static JsonArray EndExplore(User user, string exploreId)
		{
			FindExplore(user, exploreId);
			user.Explores.Remove(exploreId);
			JsonArray characters = new JsonArray();
			foreach (JsonObject character in ExploringCharacters(user, exploreId))
			{
				foreach (string key in new[] { "exploreId", "exploreDungeonGroupCode", "exploreDungeonGroupType", "exploreStartTimestamp", "exploreEndTimestamp" })
					character.Remove(key);
				characters.Add(new JsonObject { ["characterId"] = StrOf(character, "characterId") });
			}
			return characters;
		}

		private static JsonObject ExploreState(JsonObject character)
		{
			JsonObject state = new JsonObject { ["characterId"] = StrOf(character, "characterId") };
			foreach (string key in new[] { "exploreId", "exploreDungeonGroupCode", "exploreDungeonGroupType", "exploreStartTimestamp", "exploreEndTimestamp" })
				state[key] = character[key] == null ? null : character[key].DeepClone();
			return state;
		}

		// ---- equipment: enhancing, re-rolling an option or the smelt levels --------------------

		private void AddEquipRoutes()
		{
			// Season 1: one level for a spare copy of the same equipment, or for the grade's dust
			// (equipGradeInfo enhanceDust [code, count] x ceil(level / 10) x dustCountModifier);
			// the gold is ceil(level / 10) x goldCost of the next level's equipEnhanceInfo. The
			// odds of an enhance are the real server's own: this one has none, every try succeeds.
			Game("equip/enhance", call =>
			{
				JsonObject equip = FindItem(call.User, call.Str("itemId"));
				JsonNode info = Row("equipInfo", LongOf(equip, "itemCode"));
				int count = IntOf(equip, "intensionCount");
				JsonNode grade = Sheet("equipGradeInfo").FirstOrDefault(r => StrOf(r, "code") == StrOf(info, "equipGrade"));
				JsonNode enhance = Row("equipEnhanceInfo", count + 1);
				if (info == null || grade == null || enhance == null || count >= IntOf(grade, "maxEnhance"))
					throw new GameError("invalidParameter", "the equipment cannot be enhanced further");
				int tens = (int)Math.Ceiling(IntOf(info, "equipLevel") / 10.0);
				int gold = EnhanceGold(call.User, tens * IntOf(enhance, "goldCost"));

				JsonObject changes = ItemChanges();
				string sourceId = call.Str("sourceItemId");
				JsonObject source = sourceId == null ? null : FindItem(call.User, sourceId);
				if (source != null && (sourceId == StrOf(equip, "itemId") || LongOf(source, "itemCode") != LongOf(equip, "itemCode") || IntOf(source, "locked") != 0 || IsWorn(call.User, sourceId)))
					throw new GameError("invalidParameter", "not a spare copy: " + sourceId);
				// Without a spare copy the grade's dust; the boost item when asked; then the gold.
				List<(long, int)> items = (source != null ? new JsonArray() : grade["enhanceDust"] as JsonArray ?? new JsonArray())
					.Select(pair => (pair[0].GetValue<long>(), (int)(pair[1].GetValue<int>() * (float)(tens * IntOf(enhance, "dustCountModifier"))))).ToList();
				if (call.Bool("useBoostItem"))
					items.Add((Config("equipEnhanceBoostItemCode", 0), 1));
				Pay(call.User, gold, items, changes);
				if (source != null)
					MergeChanges(changes, TakeItem(call.User, source));
				GuildPersonalMissionProgress(call.User, "equipEnhanceCount", 1);
				equip["intensionCount"] = count + 1;
				return EnhanceReply(call.User, equip, changes, gold);
			});

			// Season 2: experience from the materials (equipInfo materialExp, more for enhanced ones
			// and for copies of the same equipment, configInfo enhanceRatio / sameEquipRatio; a
			// fortune equipment gives fortuneEquipExp; a boost multiplies by equipBosterRatio); the
			// level is the last equipEnhanceInfoS2 row whose enhanceExp the stacked experience
			// reaches. The gold is the level's enchanceStatInfo goldCost + level x goldCostIncrease.
			Game("equip/enhanceS2", call =>
			{
				JsonObject equip = FindItem(call.User, call.Str("equipId"));
				JsonNode info = Row("equipInfo", LongOf(equip, "itemCode"));
				int count = IntOf(equip, "intensionCount");
				JsonNode stat = Sheet("enchanceStatInfo").FirstOrDefault(r => IntOf(r, "level") == IntOf(info, "equipLevel"));
				if (info == null || stat == null || count >= IntOf(stat, "maxEnchance"))
					throw new GameError("invalidParameter", "the equipment cannot be enhanced further");
				int gold = EnhanceGold(call.User, IntOf(stat, "goldCost") + count * IntOf(stat, "goldCostIncrease"));

				JsonObject changes = ItemChanges();
				double exp = 0;
				foreach (JsonNode id in call.Body["materials"] as JsonArray ?? new JsonArray())
				{
					JsonObject material = FindItem(call.User, id.GetValue<string>());
					if (StrOf(material, "itemId") == StrOf(equip, "itemId") || IntOf(material, "locked") != 0 || IsWorn(call.User, StrOf(material, "itemId")))
						throw new GameError("invalidParameter", "not a material: " + StrOf(material, "itemId"));
					int materialExp = IntOf(Row("equipInfo", LongOf(material, "itemCode")), "materialExp");
					exp += Math.Ceiling((materialExp + materialExp * IntOf(material, "intensionCount") * Config("enhanceRatio", 0) / 100.0)
						* (LongOf(material, "itemCode") == LongOf(equip, "itemCode") ? Config("sameEquipRatio", 100) / 100.0 : 1));
					MergeChanges(changes, TakeItem(call.User, material));
				}
				foreach (JsonNode code in call.Body["fortuneEquips"] as JsonArray ?? new JsonArray())
				{
					MergeChanges(changes, TakeItems(call.User, code.GetValue<long>(), 1));
					exp += Config("fortuneEquipExp", 0);
				}
				if (call.Bool("boost") || call.Bool("boostItem"))
					exp = Math.Ceiling(exp * Config("equipBosterRatio", 100) / 100.0);
				if (call.Bool("boostItem"))
					MergeChanges(changes, TakeItems(call.User, Config("equipEnhanceBoostItemCode", 0), 1));
				Spend(call.User, "gold", gold);
				GuildPersonalMissionProgress(call.User, "equipEnhanceCount", 1);
				int stacked = IntOf(equip, "intensionExp") + (int)exp;
				equip["intensionExp"] = stacked;
				foreach (JsonNode row in Sheet("equipEnhanceInfoS2").OrderBy(r => LongOf(r, "code")))
					if (stacked >= IntOf(row, "enhanceExp") && LongOf(row, "code") <= IntOf(stat, "maxEnchance"))
						equip["intensionCount"] = Math.Max(IntOf(equip, "intensionCount"), (int)LongOf(row, "code"));
				return EnhanceReply(call.User, equip, changes, gold);
			});

			// One option of the equipment gets another stat: one of the smeltStatInfo row of the
			// equipment's level that the other two options lack; its smelt levels stay. The gems are
			// the optionResetGem of the smeltResetInfo row of the next reset (the last row after).
			Game("equip/resetOption", call =>
			{
				JsonObject equip = FindItem(call.User, call.Str("equipId"));
				int index = call.Int("index");
				if (index < 0 || index > 2)
					throw new GameError("invalidParameter", "no option " + index);
				JsonObject stats = Sheet("smeltStatInfo").OfType<JsonObject>().LastOrDefault(r => IntOf(r, "level") == IntOf(Row("equipInfo", LongOf(equip, "itemCode")), "equipLevel"));
				List<string> held = new List<string>();
				for (int i = 1; i <= 3; i++)
					held.Add((StrOf(equip, "option" + i + "Stat") ?? "").ToLowerInvariant());
				List<string> choices = stats == null ? new List<string>() : stats.Where(p => p.Key != "code" && p.Key != "level" && IntOf(stats, p.Key) > 0 && !held.Contains(p.Key.ToLowerInvariant())).Select(p => p.Key).ToList();
				if (choices.Count == 0)
					throw new GameError("invalidParameter", "no other option for this equipment");
				int gems = SmeltResetRow(IntOf(equip, "optionResetCnt") + 1, "optionResetGem");
				Spend(call.User, "gem", gems);
				equip["option" + (index + 1) + "Stat"] = choices[m_random.Next(choices.Count)];
				equip["optionResetCnt"] = IntOf(equip, "optionResetCnt") + 1;
				return SmeltReply(call.User, equip, gems);
			});

			// The smelt levels of the three options are dealt out again at random: each level keeps
			// its value, the options it falls to change. The gems are the next reset's smeltResetGem.
			Game("equip/resetSmelt", call =>
			{
				JsonObject equip = FindItem(call.User, call.Str("equipId"));
				List<int> levels = new List<int>();
				for (int i = 1; i <= 3; i++)
					levels.AddRange((equip["option" + i + "Value"] as JsonArray ?? new JsonArray()).Select(v => v.GetValue<int>()));
				int gems = SmeltResetRow(IntOf(equip, "smeltResetCnt") + 1, "smeltResetGem");
				Spend(call.User, "gem", gems);
				JsonArray[] dealt = { new JsonArray(), new JsonArray(), new JsonArray() };
				foreach (int value in levels.OrderBy(v => m_random.Next()))
					dealt[m_random.Next(3)].Add(value);
				for (int i = 1; i <= 3; i++)
				{
					equip["option" + i + "Value"] = dealt[i - 1];
					equip["option" + i + "Cnt"] = dealt[i - 1].Count;
				}
				equip["smeltResetCnt"] = IntOf(equip, "smeltResetCnt") + 1;
				return SmeltReply(call.User, equip, gems);
			});
		}

		/// <summary>An enhance's gold less the VIP rank's equipEnhanceCostDiscount percent (rounded up).</summary>
		private int EnhanceGold(User user, int gold)
		{
			int discount = IntOf(VipRow(user), "equipEnhanceCostDiscount");
			return discount == 0 ? gold : (int)Math.Ceiling((100 - discount) / 100.0 * gold);
		}

		/// <summary>The smeltResetInfo price of the n-th reset (rows by code; past the last row, the last).</summary>
		private int SmeltResetRow(int count, string key)
		{
			List<JsonNode> rows = Sheet("smeltResetInfo").OrderBy(r => LongOf(r, "code")).ToList();
			if (rows.Count == 0)
				return 0;
			return IntOf(count > rows.Count ? rows[rows.Count - 1] : rows.FirstOrDefault(r => LongOf(r, "code") == count), key);
		}

		private static void MergeChanges(JsonObject into, JsonObject from)
		{
			foreach (KeyValuePair<string, JsonNode> list in from)
				foreach (JsonNode entry in ((JsonArray)list.Value).ToList())
				{
					((JsonArray)list.Value).Remove(entry);
					((JsonArray)into[list.Key]).Add(entry);
				}
		}

		/// <summary>The hero wearing an item (a slot holding its id or the item), or null.</summary>
		private static JsonObject Wearer(User user, string itemId)
		{
			return user.Characters.OfType<JsonObject>().FirstOrDefault(c => c.Any(slot => slot.Key != "characterId" &&
				(slot.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.String && (string)v == itemId
				|| slot.Value is JsonObject o && StrOf(o, "itemId") == itemId)));
		}

		private static JsonObject EnhanceReply(User user, JsonObject equip, JsonObject changes, int gold)
		{
			((JsonArray)changes["updateItems"]).Add(equip.DeepClone());
			JsonObject wearer = Wearer(user, StrOf(equip, "itemId"));
			return new JsonObject
			{
				["success"] = true,
				["equip"] = equip.DeepClone(),
				["character"] = wearer == null ? null : wearer.DeepClone(),
				["itemChanges"] = changes,
				["consumeResult"] = ConsumeResult(user, "gold", gold),
			};
		}

		private static JsonObject SmeltReply(User user, JsonObject equip, int gems)
		{
			JsonObject wearer = Wearer(user, StrOf(equip, "itemId"));
			return new JsonObject
			{
				["equip"] = equip.DeepClone(),
				["character"] = wearer == null ? null : wearer.DeepClone(),
				["itemChanges"] = ItemChanges(update: new JsonArray(equip.DeepClone())),
				["consumeResult"] = ConsumeResult(user, "gem", gems),
			};
		}

		// ---- gold draw, expansions, attendance -----------------------------------------------

		private void AddShopRoutes()
		{
			// The gold draw: the price of the day's next draw (shopGoldPriceInfo by count), a row of
			// shopGoldGachaInfo drawn at random gives the gold and its multiplier; the draws a day
			// are the VIP rank's goldGachaCount.
			Game("store/buyGold", call =>
			{
				// The day's count starts again after the daily reset.
				long nextReset = Timestamps(new JsonObject())["resetTimestamp"].GetValue<long>();
				if (NowMillis() > LongOf(call.User.Doc, "goldGachaResetTimestamp"))
					call.User.Doc["goldGachaCount"] = 0;
				call.User.Doc["goldGachaResetTimestamp"] = nextReset;
				int count = IntOf(call.User.Doc, "goldGachaCount");
				JsonNode vip = VipRow(call.User);
				if (vip != null && count >= IntOf(vip, "goldGachaCount"))
					throw new GameError("maxTryCount", "no draws left today");
				JsonNode price = Sheet("shopGoldPriceInfo").FirstOrDefault(r => IntOf(r, "count") == count + 1);
				int cost = price == null ? 0 : IntOf(price, "price");
				JsonArray rows = Sheet("shopGoldGachaInfo");
				JsonNode drawn = rows.Count == 0 ? null : rows[m_random.Next(rows.Count)];
				int gold = drawn == null ? 0 : IntOf(drawn, "itemAmount");
				Spend(call.User, "gem", cost);
				call.User.Doc["gold"] = IntOf(call.User.Doc, "gold") + gold;
				call.User.Doc["goldGachaCount"] = count + 1;
				return new JsonObject
				{
					["consumeResult"] = ConsumeResult(call.User, "gem", cost),
					["rewardResult"] = RewardResult(call.User, "gold", gold),
					["amountModifier"] = drawn == null ? 1 : IntOf(drawn, "amountModifier"),
					["user"] = new JsonObject { ["goldGachaCount"] = count + 1, ["goldGachaResetTimestamp"] = nextReset },
				};
			});

			// Gems for money: this server has no store to verify a purchase with, so no purchase
			// is ever paid and none is credited.
			Game("store/buyGem", call => { throw new GameError("notMyReceipt", "no paid purchase for " + call.Str("productCode")); });
			Game("store/buyGemProduct", call => { throw new GameError("notMyReceipt", "no paid purchase for " + call.Str("productCode")); });

			// A draw: a row of the draw's table (shopFPointSkill/Item/Relic, shopGemSkill/Equip/Relic)
			// at random, for the draw's price (shopGachaPriceInfo shop<FPoint|Gem><Skill|Equip|Relic>Cost).
			// The tables carry no odds: every row is as likely.
			Game("store/gacha", call =>
			{
				string payment = call.Str("payment");
				string type = call.Str("gachaType") ?? "";
				string kind = type == "item" || type == "equip" ? "Equip" : type == "skill" ? "Skill" : type == "relic" ? "Relic" : null;
				if ((payment != "gem" && payment != "fp") || kind == null || (payment == "gem") == (type == "item"))
					throw new GameError("invalidParameter", "no draw " + payment + " " + type);
				string prefix = payment == "gem" ? "shopGem" : "shopFPoint";
				JsonArray rows = Sheet(prefix + (payment == "fp" && type == "item" ? "Item" : kind));
				JsonObject price = Sheet("shopGachaPriceInfo").OfType<JsonObject>().FirstOrDefault(r => r.ContainsKey(prefix + kind + "Cost"));
				if (rows.Count == 0 || price == null)
					throw new GameError("invalidParameter", "no draw " + payment + " " + type);
				int cost = IntOf(price, prefix + kind + "Cost");
				Spend(call.User, payment, cost);
				JsonNode drawn = rows[m_random.Next(rows.Count)];
				string itemType = StrOf(drawn, "itemType") ?? type;
				JsonObject changes = itemType == "relic"
					? ItemChanges(addRelics: new JsonArray(AddRelic(call.User, LongOf(drawn, "itemCode")).DeepClone()))
					: ItemChanges(add: new JsonArray(AddItem(call.User, itemType, LongOf(drawn, "itemCode"), 1).DeepClone()));
				return new JsonObject { ["consumeResult"] = ConsumeResult(call.User, payment, cost), ["itemChanges"] = changes };
			});

			// The shop's banners: the operator's banners of the moment (this server runs none).
			Game("store/updateBanner", call => new JsonObject { ["banners"] = State.Banners.DeepClone() });

			// The day's gems of a monthly product (shopProductGemInfo monthlyProduct row, dailyGemAmount)
			// while the account holds one and has not taken today's. No purchase is ever paid here, so
			// an account holds one only when its record says so.
			Game("store/getMonthlyProduct", call =>
			{
				User me = call.User;
				long now = NowMillis();
				long reset = Timestamps(new JsonObject())["pastResetTimestamp"].GetValue<long>();
				JsonNode product = Sheet("shopProductGemInfo").FirstOrDefault(r => BoolOf(r, "monthlyProduct"));
				if (!BoolOf(me.Doc, "hasMonthlyProduct") || product == null || now > LongOf(me.Doc, "monthlyProductEndTimestamp"))
					throw new GameError("notFound", "no monthly product");
				if (LongOf(me.Doc, "monthlyProductLastGetTimestamp") >= reset)
					throw new GameError("alreadyBuy", "today's gems were taken");
				int gems = IntOf(product, "dailyGemAmount");
				me.Doc["gem"] = IntOf(me.Doc, "gem") + gems;
				me.Doc["monthlyProductLastGetTimestamp"] = now;
				return new JsonObject
				{
					["rewardResult"] = RewardResult(me, "gem", gems),
					["user"] = new JsonObject
					{
						["hasMonthlyProduct"] = true,
						["monthlyProductStartTimestamp"] = LongOf(me.Doc, "monthlyProductStartTimestamp"),
						["monthlyProductEndTimestamp"] = LongOf(me.Doc, "monthlyProductEndTimestamp"),
						["monthlyProductLastGetTimestamp"] = now,
					},
				};
			});

			Game("inventory/expand", call => Expand(call.User, "inventoryMaxCount", "inventoryExtensionCost", "inventoryExtensionAmount"));
			Game("friend/expand", call => Expand(call.User, "friendMaxCount", "friendExtensionCost", "friendExtensionAmount"));

			// Attendance: one step a day (after the daily reset), the step's loginReward row paid.
			Game("user/getDailyReward", call =>
			{
				long reset = Timestamps(new JsonObject())["pastResetTimestamp"].GetValue<long>();
				long last = LongOf(call.User.Doc, "dailyRewardTimestamp");
				int sequence = IntOf(call.User.Doc, "dailyRewardSequence");
				if (last < reset)
				{
					sequence++;
					call.User.Doc["dailyRewardSequence"] = sequence;
					call.User.Doc["dailyRewardTimestamp"] = NowMillis();
					JsonArray rewards = Sheet("loginReward");
					if (rewards.Count > 0)
					{
						JsonNode reward = rewards[(sequence - 1) % rewards.Count];
						string type = (StrOf(reward, "type") ?? "").ToLowerInvariant();
						if (type == "gold" || type == "gem" || type == "fp")
							call.User.Doc[type] = IntOf(call.User.Doc, type) + IntOf(reward, "amount");
					}
				}
				return new JsonObject
				{
					["dailyRewardSequence"] = sequence,
					["dailyRewardTimestamp"] = LongOf(call.User.Doc, "dailyRewardTimestamp"),
				};
			});
		}

		/// <summary>The account's VIP row: the last vipBonusInfo row whose needVipPoint it has reached.</summary>
		private JsonNode VipRow(User user)
		{
			int points = IntOf(user.Doc, "vip");
			return Sheet("vipBonusInfo").Where(r => IntOf(r, "needVipPoint") <= points).OrderBy(r => IntOf(r, "needVipPoint")).LastOrDefault();
		}

		private JsonObject Expand(User user, string maxKey, string costKey, string stepKey)
		{
			int cost = Config(costKey, 0);
			Spend(user, "gem", cost);
			user.Doc[maxKey] = IntOf(user.Doc, maxKey) + Config(stepKey, 5);
			return new JsonObject { ["consumeResult"] = ConsumeResult(user, "gem", cost), ["user"] = new JsonObject { [maxKey] = IntOf(user.Doc, maxKey) } };
		}

		// ---- achievements, titles, broadcasts, friends, other players -------------------------

		/// <summary>
		/// The steps of the achievements this server counts (connectionStack: the days signed in
		/// on), a record each (stackValue the count), accomplished once the count reaches the
		/// step's conditionValue (achievementStepInfo).
		/// </summary>
		private void CountAchievements(User user)
		{
			foreach (JsonNode info in Sheet("achievementInfo").Where(r => StrOf(r, "achievementType") == "connectionStack"))
			{
				foreach (JsonNode stepCode in info["steps"] as JsonArray ?? new JsonArray())
				{
					long code = (long)stepCode;
					JsonNode step = Sheet("achievementStepInfo").FirstOrDefault(r => LongOf(r, "code") == code);
					JsonObject record = user.Achievements.OfType<JsonObject>().FirstOrDefault(a => LongOf(a, "achievementStepCode") == code);
					if (record == null)
						user.Achievements.Add(record = new JsonObject { ["achievementId"] = State.NewId(), ["achievementCode"] = LongOf(info, "code"), ["achievementStepCode"] = code, ["accomplished"] = false, ["rewarded"] = false });
					if (step == null || BoolOf(record, "accomplished"))
						continue;
					record["stackValue"] = user.SigninDays.Count;
					if (user.SigninDays.Count >= LongOf(step, "conditionValue"))
					{
						record["accomplished"] = true;
						record["accomplishTime"] = DateTime.UtcNow.ToString("o");
					}
				}
			}
		}

		private void AddUserPageRoutes()
		{
			SigninResult += (user, result) => user.SigninDays.Add(DateTime.UtcNow.ToString("yyyy-MM-dd"));
			Game("user/getAchievement", call =>
			{
				CountAchievements(call.User);
				return new JsonObject { ["achievementList"] = call.User.Achievements.DeepClone() };
			});

			// An accomplished step's reward (achievementStepInfo rewardType/rewardValue/rewardStack), once.
			Game("user/getAchievementReward", call =>
			{
				JsonObject record = call.User.Achievements.OfType<JsonObject>().FirstOrDefault(a => StrOf(a, "achievementId") == call.Str("achievementId"));
				if (record == null)
					throw new GameError("notFound", "achievement " + call.Str("achievementId"));
				if (!BoolOf(record, "accomplished"))
					throw new GameError("invalidParameter", "not accomplished");
				if (BoolOf(record, "rewarded"))
					throw new GameError("invalidParameter", "already rewarded");
				JsonNode step = Sheet("achievementStepInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(record, "achievementStepCode"));
				if (step == null)
					throw new GameError("notFound", "achievementStepInfo " + LongOf(record, "achievementStepCode"));
				record["rewarded"] = true;
				record["rewardTime"] = DateTime.UtcNow.ToString("o");

				string type = (StrOf(step, "rewardType") ?? "").ToLowerInvariant();
				int value = IntOf(step, "rewardValue");
				JsonObject result = new JsonObject();
				if (type == "gold" || type == "gem" || type == "fp")
				{
					call.User.Doc[type] = IntOf(call.User.Doc, type) + value;
					result["rewardResult"] = RewardResult(call.User, type, value);
				}
				else if (type.Length > 0)
				{
					// An item reward: rewardValue is the item code, rewardStack how many.
					int stack = Math.Max(1, IntOf(step, "rewardStack"));
					JsonObject item = AddItem(call.User, StrOf(step, "rewardType"), value, stack);
					result["itemChanges"] = ItemChanges(add: new JsonArray(item.DeepClone()));
				}
				return result;
			});

			Game("user/feats", call =>
			{
				User who = State.FindUser(call.Str("userId")) ?? call.User;
				return new JsonObject { ["feats"] = who.Feats.DeepClone() };
			});

			Game("user/setTitle", call =>
			{
				long featCode = call.Long("featCode");
				if (featCode != 0 && !call.User.Feats.OfType<JsonObject>().Any(f => LongOf(f, "featCode") == featCode))
					throw new GameError("invalidParameter", "no such title");
				call.User.Doc["titleCode"] = featCode;
				return new JsonObject { ["user"] = new JsonObject { ["titleCode"] = featCode } };
			});

			Game("user/checkBroadcasting", call => new JsonObject { ["broadcasting"] = State.Broadcasts.DeepClone() });

			// The operators' console: an announcement (BroadcastType.AdminText = 1) in one language
			// (the client's text language, "en" when none is given) to everybody.
			Game("admin/broadcast", call =>
			{
				if (string.IsNullOrEmpty(call.Str("message")))
					throw new GameError("invalidParameter", "message");
				JsonObject announcement = new JsonObject { ["bcId"] = State.NewId(), ["bcCode"] = 1, ["repeat"] = false, ["bcMessage"] = call.Str("message"), ["lang"] = call.Str("lang") ?? "en" };
				State.Broadcasts.Add(announcement);
				return new JsonObject { ["broadcast"] = announcement.DeepClone() };
			}, auth: false);

			Game("user/changeNickname", call =>
			{
				string nickname = call.Str("nickname");
				if (string.IsNullOrEmpty(nickname))
					throw new GameError("invalidParameter", "nickname");
				if (State.FindByNickname(nickname) != null)
					throw new GameError("duplicatedName", nickname);
				call.User.Nickname = nickname;
				call.User.Doc["nickname"] = nickname;
				return new JsonObject { ["user"] = new JsonObject { ["nickname"] = nickname } };
			});

			Game("friend/search", call =>
			{
				// Nobody by that name: an ok reply without "friend" (FriendSearch leaves its result null,
				// and AddFriendPopup says so).
				User found = State.FindByNickname(call.Str("query"));
				if (found == null || found == call.User)
					return new JsonObject();
				return new JsonObject { ["friend"] = FriendEntry(found) };
			});

			Game("friend/request", call =>
			{
				User to = State.FindUser(call.Str("userId"));
				if (to == null || to == call.User)
					throw new GameError("userNotExists", call.Str("userId"));
				if (call.User.FriendIds.Contains(to.UserId))
					throw new GameError("alreadyFriend", to.UserId);
				if (to.FriendRequestedIds.Contains(call.User.UserId))
					throw new GameError("alreadyRequest", to.UserId);
				to.FriendRequestedIds.Add(call.User.UserId);
				return new JsonObject { ["friend"] = FriendEntry(to) };
			});

			// The account's friends, and the players asking to be its friends.
			Game("friend/getFriend", call => new JsonObject { ["friends"] = FriendEntries(call.User.FriendIds, "friend") });
			Game("friend/getRequested", call => new JsonObject { ["friends"] = FriendEntries(call.User.FriendRequestedIds, "requested") });

			Game("user/friends", call =>
			{
				User who = State.FindUser(call.Str("userId"));
				if (who == null)
					throw new GameError("userNotExists", call.Str("userId"));
				JsonArray friends = new JsonArray();
				foreach (string id in who.FriendIds)
				{
					User friend = State.FindUser(id);
					if (friend != null)
						friends.Add(FriendEntry(friend));
				}
				return new JsonObject { ["friends"] = friends };
			});

			Game("user/info", call =>
			{
				User who = State.FindUser(call.Str("userId"));
				if (who == null)
					throw new GameError("userNotExists", call.Str("userId"));
				SeedAccount(who);
				JsonObject user = (JsonObject)who.Doc.DeepClone();
				user["lastActiveTimestamp"] = who.LastConnect;
				return new JsonObject
				{
					["user"] = user,
					["characters"] = new JsonArray(who.Characters.OfType<JsonObject>().Select(c => (JsonNode)FriendHero(who, c)).ToArray()),
					["items"] = who.Items.DeepClone(),
					["feats"] = who.Feats.DeepClone(),
				};
			});
		}

		private JsonArray FriendEntries(List<string> userIds, string requestState)
		{
			JsonArray list = new JsonArray();
			foreach (string id in userIds)
			{
				User friend = State.FindUser(id);
				if (friend == null)
					continue;
				JsonObject entry = FriendEntry(friend);
				entry["requestState"] = requestState;
				list.Add(entry);
			}
			return list;
		}

		/// <summary>
		/// A player as friend lists read them (Friend.Load): id, nickname, status, title, the last
		/// sign-in or request (friend rows: lastSignInTime as date text, lastActiveTimestamp; guild
		/// members: lastConnectCheckTimestamp; UTC ms) and the flagship hero's fields (characterId,
		/// characterCode, level, grade).
		/// </summary>
		private static JsonObject FriendEntry(User user)
		{
			JsonObject flagShip = user.Characters.OfType<JsonObject>().FirstOrDefault(c => StrOf(c, "characterId") == StrOf(user.Doc, "flagShipCharacter"))
				?? user.Characters.OfType<JsonObject>().FirstOrDefault();
			JsonObject entry = new JsonObject
			{
				["userId"] = user.UserId,
				["nickname"] = user.Nickname,
				["titleCode"] = IntOf(user.Doc, "titleCode"),
			};
			if (StrOf(user.Doc, "statusMsg") != null)
				entry["statusMsg"] = StrOf(user.Doc, "statusMsg");
			if (user.LastConnect != 0)
			{
				entry["lastSignInTime"] = DateTimeOffset.FromUnixTimeMilliseconds(user.LastConnect).UtcDateTime.ToString("o");
				entry["lastActiveTimestamp"] = user.LastConnect;
				entry["lastConnectCheckTimestamp"] = user.LastConnect;
			}
			if (flagShip != null)
			{
				entry["characterId"] = StrOf(flagShip, "characterId");
				entry["characterCode"] = LongOf(flagShip, "characterCode");
				entry["level"] = IntOf(flagShip, "level");
				entry["characterGrade"] = IntOf(flagShip, "characterGrade");
			}
			return entry;
		}

		// ---- comment boards ------------------------------------------------------------------

		private void AddBoardRoutes()
		{
			// A board's threads newest first (or most liked first, sort "score"), and its three most
			// liked threads as the best ones.
			Game("bulletinBoard/get", call =>
			{
				List<JsonObject> threads = State.BoardThreads.Where(t => StrOf(t, "subjectType") == call.Str("subjectType") && LongOf(t, "subjectCode") == call.Long("subjectCode") && StrOf(t, "guildId") == call.Str("guildId")).ToList();
				IEnumerable<JsonObject> sorted = call.Str("sort") == "score" ? threads.OrderByDescending(t => IntOf(t, "likeCount")) : threads.OrderByDescending(t => LongOf(t, "timestamp"));
				JsonArray list = new JsonArray();
				foreach (JsonObject thread in sorted.Skip(call.Int("skip")).Take(call.Body.ContainsKey("limit") ? call.Int("limit") : int.MaxValue))
					list.Add(ThreadEntry(thread, call.User));
				JsonArray best = new JsonArray();
				foreach (JsonObject thread in threads.Where(t => IntOf(t, "likeCount") > 0).OrderByDescending(t => IntOf(t, "likeCount")).Take(3))
					best.Add(ThreadEntry(thread, call.User));
				return new JsonObject { ["threads"] = list, ["bestThreads"] = best };
			});

			Game("bulletinBoard/newThread", call =>
			{
				// The client sends the text Base64 (UTF-8) encoded; the board shows it as stored.
				string message;
				try { message = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(call.Str("message") ?? "")); }
				catch (FormatException) { throw new GameError("invalidParameter", "message"); }
				if (string.IsNullOrEmpty(message))
					throw new GameError("invalidParameter", "message");
				JsonObject thread = new JsonObject
				{
					["threadId"] = State.NewId(),
					["subjectType"] = call.Str("subjectType"),
					["subjectCode"] = call.Long("subjectCode"),
					["guildId"] = call.Str("guildId"),
					["userId"] = call.User.UserId,
					["message"] = message,
					["likeCount"] = 0,
					["likeUsers"] = new JsonArray(),
					["timestamp"] = NowMillis(),
					["ct"] = DateTime.UtcNow.ToString("o"),
				};
				State.BoardThreads.Add(thread);
				return new JsonObject { ["thread"] = ThreadEntry(thread, call.User) };
			});

			Game("bulletinBoard/newLike", call =>
			{
				JsonObject thread = FindThread(call.Str("threadId"));
				JsonArray likes = (JsonArray)thread["likeUsers"];
				if (likes.Any(u => u.GetValue<string>() == call.User.UserId))
					throw new GameError("alreadyRequest", "liked");
				likes.Add(call.User.UserId);
				thread["likeCount"] = likes.Count;
				return new JsonObject { ["likeCount"] = likes.Count };
			});

			Game("bulletinBoard/delete", call =>
			{
				JsonObject thread = FindThread(call.Str("threadId"));
				if (StrOf(thread, "userId") != call.User.UserId)
					throw new GameError("notYours", "thread");
				State.BoardThreads.Remove(thread);
				return new JsonObject();
			});
		}

		/// <summary>A thread as the board reads it, with the writer's current nickname and title.</summary>
		private JsonObject ThreadEntry(JsonObject thread, User reader)
		{
			User writer = State.FindUser(StrOf(thread, "userId"));
			JsonArray likes = (JsonArray)thread["likeUsers"];
			return new JsonObject
			{
				["threadId"] = StrOf(thread, "threadId"),
				["subjectType"] = StrOf(thread, "subjectType"),
				["subjectCode"] = LongOf(thread, "subjectCode"),
				["userId"] = StrOf(thread, "userId"),
				["userNickname"] = writer == null ? null : writer.Nickname,
				["userTitleCode"] = writer == null ? 0 : IntOf(writer.Doc, "titleCode"),
				["likeCount"] = IntOf(thread, "likeCount"),
				["message"] = StrOf(thread, "message"),
				["ct"] = StrOf(thread, "ct"),
				["liked"] = likes.Any(u => u.GetValue<string>() == reader.UserId) ? "true" : "false",
			};
		}

		private JsonObject FindThread(string threadId)
		{
			JsonObject thread = State.BoardThreads.FirstOrDefault(t => StrOf(t, "threadId") == threadId);
			if (thread == null)
				throw new GameError("notFound", "thread " + threadId);
			return thread;
		}

		// ---- guilds: founding and joining (the rest of guild management: EndpointsSocial.cs) --

		private void AddGuildRoutes()
		{
			// Founding: no guild yet, a free name, and the gold of guildConfig guildPromotionGold.
			Game("guild/checkFoundable", call => new JsonObject { ["foundable"] = call.User.GuildId == null && IntOf(call.User.Doc, "gold") >= GuildConfig("guildPromotionGold") });
			Game("guild/checkName", call => new JsonObject { ["success"] = FindGuildByName(DecodeText(call.Str("name"))) == null });

			Game("guild/found", call =>
			{
				string name = DecodeText(call.Str("name"));
				if (string.IsNullOrWhiteSpace(name))
					throw new GameError("invalidParameter", "name");
				if (call.User.GuildId != null)
					throw new GameError("alreadyHasGuild", call.User.GuildId);
				if (FindGuildByName(name) != null)
					throw new GameError("duplicatedName", name);
				int cost = GuildConfig("guildPromotionGold");
				Spend(call.User, "gold", cost);

				string guildId = State.NewId();
				JsonObject guild = new JsonObject
				{
					["guildId"] = guildId,
					["name"] = name,
					["policyCode"] = call.Long("policyCode"),
					["iconCode"] = call.Long("iconCode"),
					["desc"] = call.Str("desc") ?? "",
					["notice"] = "",
					["lang"] = call.Str("lang") ?? "",
					["level"] = 1,
					["exp"] = 0,
					["rankingPoint"] = 0,
					["founder"] = call.User.UserId,
					["ct"] = DateTime.UtcNow.ToString("o"),
					["members"] = new JsonObject(),
					["requests"] = new JsonObject(),
				};
				State.Guilds[guildId] = guild;
				JoinGuild(guild, call.User, "captain");

				JsonObject result = GuildReply(guild, call.User);
				result["consumeResult"] = ConsumeResult(call.User, "gold", cost);
				return result;
			});

			Game("guild/info", call => GuildReply(FindGuild(call.Str("guildId")), call.User));
			Game("guild/checkMyGuild", call => new JsonObject { ["guildId"] = call.User.GuildId });

			// Asking to join, and the captain's (or an officer's) answer.
			Game("guild/request", call =>
			{
				JsonObject guild = FindGuild(call.Str("guildId"));
				if (call.User.GuildId != null)
					throw new GameError("alreadyHasGuild", call.User.GuildId);
				JsonObject requests = (JsonObject)guild["requests"];
				if (requests.ContainsKey(call.User.UserId))
					throw new GameError("guildAlreadyRequest", StrOf(guild, "guildId"));
				requests[call.User.UserId] = NowMillis();
				return new JsonObject();
			});

			Game("guild/requestList", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.Str("guildId"));
				JsonArray list = new JsonArray();
				foreach (KeyValuePair<string, JsonNode> request in (JsonObject)guild["requests"])
				{
					User asker = State.FindUser(request.Key);
					if (asker == null)
						continue;
					JsonObject entry = FriendEntry(asker);
					entry["requestTimestamp"] = request.Value.GetValue<long>();
					list.Add(entry);
				}
				return new JsonObject { ["guildRequests"] = list };
			});

			Game("guild/requestAccept", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.Str("guildId"));
				JsonObject requests = (JsonObject)guild["requests"];
				User asker = State.FindUser(call.Str("userId"));
				if (asker == null || !requests.ContainsKey(asker.UserId))
					throw new GameError("notFound", "no request of " + call.Str("userId"));
				requests.Remove(asker.UserId);
				if (asker.GuildId != null)
					throw new GameError("alreadyJoinedGuild", asker.GuildId);
				if (((JsonObject)guild["members"]).Count >= GuildMemberLimit(guild))
					throw new GameError("guildMaxMember", "the guild is full");
				JoinGuild(guild, asker, "member");
				ChatSystem(StrOf(guild, "guildId"), new JsonObject { ["ctype"] = "guildChatNewMember", ["nickname"] = asker.Nickname, ["userId"] = asker.UserId });
				return new JsonObject { ["guildMember"] = MemberEntry(guild, asker), ["chatServer"] = ChatServerEntry() };
			});

			Game("guild/requestDeny", call =>
			{
				JsonObject guild = ManagedGuild(call.User, call.Str("guildId"));
				((JsonObject)guild["requests"]).Remove(call.Str("userId") ?? "");
				return new JsonObject();
			});

			// Leaving: a captain leaves last (the guild goes with it).
			Game("guild/exit", call =>
			{
				if (call.User.GuildId == null)
					throw new GameError("invalidParameter", "no guild");
				JsonObject guild = FindGuild(call.User.GuildId);
				JsonObject members = (JsonObject)guild["members"];
				if (StrOf(members[call.User.UserId], "auth") == "captain" && members.Count > 1)
					throw new GameError("invalidParameter", "the captain hands the guild over first");
				members.Remove(call.User.UserId);
				if (members.Count == 0)
					State.Guilds.Remove(StrOf(guild, "guildId"));
				call.User.GuildId = null;
				call.User.GuildExitTimestamp = NowMillis();
				return new JsonObject { ["user"] = new JsonObject { ["guildId"] = null, ["guildExitTimestamp"] = call.User.GuildExitTimestamp } };
			});

			Game("guild/searchByName", call =>
			{
				// The client sends the query as typed (GuildSearchByName), not encoded.
				string query = call.Str("query") ?? "";
				return GuildList(State.Guilds.Values.Where(g => StrOf(g, "name").IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0));
			});

			// Guilds with room, most members first.
			Game("guild/suggestGuildList", call => GuildList(State.Guilds.Values
				.Where(g => ((JsonObject)g["members"]).Count < GuildMemberLimit(g))
				.OrderByDescending(g => ((JsonObject)g["members"]).Count)
				.Take(call.Body.ContainsKey("count") ? call.Int("count") : 10)));

			// No guild-wide mission has been started on this server; the member's personal missions are EndpointsHeroes.cs's.
			Game("guild/getGuildMission", call =>
			{
				FindGuild(call.Str("guildId"));
				return new JsonObject { ["contributeMissions"] = new JsonArray(), ["guildMissions"] = new JsonArray(), ["guildPersonalMissions"] = call.User.GuildId == call.Str("guildId") ? PersonalMissionEntries(call.User) : new JsonArray() };
			});
		}

		/// <summary>
		/// Another player's hero as the client reads a friend's (his page, a partner): each skill
		/// slot as the book's skill code and level (null for an empty slot).
		/// </summary>
		private static JsonObject FriendHero(User who, JsonObject hero)
		{
			JsonObject character = (JsonObject)hero.DeepClone();
			for (int i = 0; i < 3; i++)
				if (!character.ContainsKey("skill" + i + "Code"))
				{
					JsonObject book = who.SkillBooks.OfType<JsonObject>().FirstOrDefault(b => StrOf(b, "skillBookId") == StrOf(character, "skill" + i));
					character["skill" + i + "Code"] = book == null ? null : LongOf(book, "itemCode");
					character["skill" + i + "Level"] = book == null ? null : IntOf(book, "level");
				}
			return character;
		}

		/// <summary>A guild name the client sends Base64 (UTF-8) encoded (GuildCreateDialog's); plain text passes as it is.</summary>
		private static string DecodeText(string text)
		{
			if (text == null)
				return null;
			try { return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text)); }
			catch (FormatException) { return text; }
		}

		/// <summary>A value of the guildConfig sheet (each row: {"name": value, ...}).</summary>
		private int GuildConfig(string key)
		{
			foreach (JsonNode row in Sheet("guildConfig"))
				if (row is JsonObject o && o.ContainsKey(key))
					return IntOf(o, key);
			return 0;
		}

		/// <summary>Members a guild of this level takes (guildEXP memberCount; 30 without the sheet).</summary>
		private int GuildMemberLimit(JsonObject guild)
		{
			JsonNode row = Sheet("guildEXP").FirstOrDefault(r => IntOf(r, "level") == IntOf(guild, "level"));
			return row == null ? 30 : IntOf(row, "memberCount");
		}

		private JsonObject FindGuild(string guildId)
		{
			JsonObject guild;
			if (guildId == null || !State.Guilds.TryGetValue(guildId, out guild))
				throw new GameError("notFound", "no guild " + guildId);
			return guild;
		}

		private JsonObject FindGuildByName(string name)
		{
			return State.Guilds.Values.FirstOrDefault(g => string.Equals(StrOf(g, "name"), name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The caller's own guild, when the caller is its captain or an officer.</summary>
		private JsonObject ManagedGuild(User user, string guildId)
		{
			JsonObject guild = FindGuild(guildId);
			string auth = StrOf(((JsonObject)guild["members"])[user.UserId], "auth");
			if (auth != "captain" && auth != "officer")
				throw new GameError("notYours", "not a manager of " + guildId);
			return guild;
		}

		private static void JoinGuild(JsonObject guild, User user, string auth)
		{
			user.GuildId = StrOf(guild, "guildId");
			user.GuildJoinTimestamp = NowMillis();
			((JsonObject)guild["members"])[user.UserId] = new JsonObject { ["auth"] = auth, ["ct"] = DateTime.UtcNow.ToString("o") };
		}

		/// <summary>The guild as the client reads it (GuildManager.OnLoadGuildInfo).</summary>
		private JsonObject GuildEntry(JsonObject guild)
		{
			JsonObject members = (JsonObject)guild["members"];
			string captainId = members.Where(m => StrOf(m.Value, "auth") == "captain").Select(m => m.Key).FirstOrDefault();
			User captain = State.FindUser(captainId);
			JsonObject entry = new JsonObject();
			foreach (string key in new[] { "guildId", "name", "policyCode", "iconCode", "desc", "notice", "lang", "level", "exp", "rankingPoint", "founder", "ct", "guildGold", "guildBless" })
				entry[key] = guild[key] == null ? null : guild[key].DeepClone();
			entry["memberCount"] = members.Count;
			entry["captainNickname"] = captain == null ? null : captain.Nickname;
			return entry;
		}

		private JsonObject MemberEntry(JsonObject guild, User user)
		{
			JsonObject membership = (JsonObject)((JsonObject)guild["members"])[user.UserId];
			JsonObject entry = FriendEntry(user);
			entry["auth"] = StrOf(membership, "auth");
			entry["ct"] = StrOf(membership, "ct");
			return entry;
		}

		/// <summary>Rank by ranking points among all guilds (1 = first).</summary>
		private int GuildRank(JsonObject guild)
		{
			return 1 + State.Guilds.Values.Count(g => IntOf(g, "rankingPoint") > IntOf(guild, "rankingPoint"));
		}

		private JsonObject ChatServerEntry()
		{
			return new JsonObject { ["host"] = "127.0.0.1", ["port"] = ChatPort };
		}

		/// <summary>A guild's page: the guild, its members, its rank; for its own members the chat server too.</summary>
		private JsonObject GuildReply(JsonObject guild, User reader)
		{
			JsonArray members = new JsonArray();
			foreach (KeyValuePair<string, JsonNode> member in (JsonObject)guild["members"])
			{
				User user = State.FindUser(member.Key);
				if (user != null)
					members.Add(MemberEntry(guild, user));
			}
			JsonObject reply = new JsonObject { ["guild"] = GuildEntry(guild), ["members"] = members, ["guildRank"] = GuildRank(guild) };
			if (reader.GuildId == StrOf(guild, "guildId"))
			{
				reply["chatServer"] = ChatServerEntry();
				reply["user"] = new JsonObject { ["guildId"] = reader.GuildId, ["guildJoinTimestamp"] = reader.GuildJoinTimestamp };
			}
			return reply;
		}

		private JsonObject GuildList(IEnumerable<JsonObject> guilds)
		{
			JsonArray list = new JsonArray();
			foreach (JsonObject guild in guilds)
			{
				JsonObject entry = GuildEntry(guild);
				entry["guildRank"] = GuildRank(guild);
				list.Add(entry);
			}
			return new JsonObject { ["guildList"] = list };
		}

		// ---- design tables and JSON helpers ----------------------------------------------------

		/// <summary>A sheet of the data set (empty when the server runs without one).</summary>
		public JsonArray Sheet(string name)
		{
			JsonArray sheet;
			if (!m_sheets.TryGetValue(name, out sheet))
			{
				string file = DataDir == null ? null : Path.Combine(DataDir, name + ".json");
				sheet = file != null && System.IO.File.Exists(file) ? JsonNode.Parse(System.IO.File.ReadAllText(file)) as JsonArray : null;
				m_sheets[name] = sheet = sheet ?? new JsonArray();
			}
			return sheet;
		}

		/// <summary>A configInfo value (rows are one-key objects), or the fallback when absent.</summary>
		public int Config(string key, int fallback)
		{
			foreach (JsonNode row in Sheet("configInfo"))
			{
				if (row is JsonObject o && o.ContainsKey(key))
					return IntOf(o, key);
			}
			return fallback;
		}

		public static string StrOf(JsonNode node, string key)
		{
			JsonNode n = node == null ? null : node[key];
			return n == null ? null : (n.GetValueKind() == System.Text.Json.JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString());
		}

		public static long LongOf(JsonNode node, string key)
		{
			JsonNode n = node == null ? null : node[key];
			if (n == null)
				return 0;
			if (n.GetValueKind() == System.Text.Json.JsonValueKind.String)
			{
				long v;
				return long.TryParse(n.GetValue<string>(), out v) ? v : 0;
			}
			if (n.GetValueKind() != System.Text.Json.JsonValueKind.Number)
				return 0;
			return (long)decimal.Parse(n.ToJsonString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static int IntOf(JsonNode node, string key) { return (int)LongOf(node, key); }

		public static bool BoolOf(JsonNode node, string key)
		{
			JsonNode n = node == null ? null : node[key];
			if (n == null)
				return false;
			System.Text.Json.JsonValueKind kind = n.GetValueKind();
			return kind == System.Text.Json.JsonValueKind.True || (kind == System.Text.Json.JsonValueKind.String && n.GetValue<string>() == "true");
		}
	}
}
