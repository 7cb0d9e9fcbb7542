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
		/// <summary>Friends' user ids, and requests sent to this user (user ids).</summary>
		public List<string> FriendIds = new List<string>();
		public List<string> FriendRequestedIds = new List<string>();
		/// <summary>The dungeon being played (dungeonId, dungeonCode, party, stage count...), null outside one.</summary>
		public JsonObject Dungeon;
		/// <summary>Codes of the dungeons cleared.</summary>
		public List<long> ClearedDungeons = new List<long>();
		/// <summary>Whether the starting objects of initInfo were given.</summary>
		public bool Seeded;
	}

	public partial class State
	{
		/// <summary>Server-wide announcements (bcId, bcCode, bcMessage, repeat...).</summary>
		public readonly JsonArray Broadcasts = new JsonArray();
		/// <summary>Comment board threads.</summary>
		public readonly List<JsonObject> BoardThreads = new List<JsonObject>();
	}

	public partial class Server
	{
		private readonly Dictionary<string, JsonArray> m_sheets = new Dictionary<string, JsonArray>();
		private readonly Random m_random = new Random();

		private void RegisterUi1Endpoints()
		{
			SigninResult += (user, result) =>
			{
				SeedAccount(user);
				result["characters"] = user.Characters.DeepClone();
				result["items"] = user.Items.DeepClone();
			};

			RegisterCharacterEndpoints();
			RegisterDungeonEndpoints();
			RegisterExploreEndpoints();
			RegisterShopEndpoints();
			RegisterUserPageEndpoints();
			RegisterBoardEndpoints();
		}

		// ---- the account -------------------------------------------------------------------

		/// <summary>
		/// The first sign-in gives the objects of the initInfo table (objectType character / item /
		/// gold / gem, objectId the code or the amount).
		/// </summary>
		private void SeedAccount(User user)
		{
			if (user.Seeded)
				return;
			user.Seeded = true;

			foreach (JsonNode row in Sheet("initInfo"))
			{
				string type = StrOf(row, "objectType");
				long id = LongOf(row, "objectId");
				if (type == "character")
					AddCharacter(user, id);
				else if (type == "gold" || type == "gem" || type == "fp")
					user.Doc[type] = IntOf(user.Doc, type) + (int)id;
				else if (type != null)
					AddItem(user, type, id, 1);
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
			user.Items.Add(item);
			return item;
		}

		private static JsonObject FindCharacter(User user, string characterId)
		{
			JsonObject character = user.Characters.OfType<JsonObject>().FirstOrDefault(c => StrOf(c, "characterId") == characterId);
			if (character == null)
				throw new GameError("invalidParameter", "no character " + characterId);
			return character;
		}

		/// <summary>Takes the cost from the account, or refuses with the code of the missing resource.</summary>
		private static void Spend(User user, string resource, int amount)
		{
			int have = IntOf(user.Doc, resource);
			if (have < amount)
				throw new GameError(resource == "gem" ? "notEnoughGem" : resource == "gold" ? "notEnoughGold" : "error", "not enough " + resource);
			user.Doc[resource] = have - amount;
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

		private void RegisterCharacterEndpoints()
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

		private void RegisterDungeonEndpoints()
		{
			// Entering: each hero pays the dungeon's stamina; the stages and their monsters come
			// from stageInfo / unitInfo.
			Game("dungeon/enter", call =>
			{
				long dungeonCode = call.Long("dungeonCode");
				JsonNode info = Sheet("dungeonInfo").FirstOrDefault(r => LongOf(r, "code") == dungeonCode);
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
					JsonNode stage = Sheet("stageInfo").FirstOrDefault(r => LongOf(r, "code") == stageCode.GetValue<long>());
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
				call.User.ClearedDungeons.Add(LongOf(dungeon, "dungeonCode"));
				reward["timeElasped"] = NowMillis() - LongOf(dungeon, "startTimestamp");
				reward["itemChanges"] = new JsonObject();
				call.User.Dungeon = null;
				return reward;
			});

			// Given up: the share of the reward of the stages passed.
			Game("dungeon/giveup", call =>
			{
				JsonObject dungeon = CurrentDungeon(call.User, call.Str("dungeonId"));
				int stageCount = Math.Max(1, IntOf(dungeon, "stageCount"));
				JsonObject reward = DungeonReward(call.User, dungeon, Math.Min(stageCount, Math.Max(0, call.Int("stageNumber"))) / (double)stageCount);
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

		private static JsonObject CurrentDungeon(User user, string dungeonId)
		{
			if (user.Dungeon == null || StrOf(user.Dungeon, "dungeonId") != dungeonId)
				throw new GameError("notFound", "no dungeon " + dungeonId);
			return user.Dungeon;
		}

		private JsonObject DungeonReward(User user, JsonObject dungeon, double share)
		{
			JsonNode info = Sheet("dungeonInfo").FirstOrDefault(r => LongOf(r, "code") == LongOf(dungeon, "dungeonCode"));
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

		private void RegisterExploreEndpoints()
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
					character["exploreDungeonGroupType"] = call.Str("dungeonGroupType") ?? "normal";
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
				int gold = group == null ? 0 : IntOf(group, "exploreGold");
				int exp = exploreInfo != null ? IntOf(exploreInfo, "exploreExp") : group == null ? 0 : IntOf(group, "exploreExp");
				call.User.Doc["gold"] = IntOf(call.User.Doc, "gold") + gold;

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

		// ---- gold draw, expansions, attendance -----------------------------------------------

		private void RegisterShopEndpoints()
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

			Game("inventory/expand", call => Expand(call.User, "inventoryMaxCount", "inventoryExpandGem", "inventoryExpandCount"));
			Game("friend/expand", call => Expand(call.User, "friendMaxCount", "friendExpandGem", "friendExpandCount"));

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

		private void RegisterUserPageEndpoints()
		{
			Game("user/getAchievement", call => new JsonObject { ["achievementList"] = call.User.Achievements.DeepClone() });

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
				return new JsonObject
				{
					["user"] = who.Doc.DeepClone(),
					["characters"] = who.Characters.DeepClone(),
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
		/// A player as friend lists read them (Friend.Load): id, nickname, status, title and the
		/// flagship hero's fields (characterId, characterCode, level, grade).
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

		private void RegisterBoardEndpoints()
		{
			// A board's threads newest first (or most liked first, sort "like"), and its three most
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
	}
}
