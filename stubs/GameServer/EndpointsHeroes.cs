// Stand-in for the game's server: a hero's stat enhanced and its grade raised, an equipment smelted,
// the guild store (the guild's and the member's purchases) and the members' personal guild missions,
// and the rankings of the weeks, the abyss and the tier dungeon groups. The heroes, items, guilds and
// dungeon records are the ones EndpointsSquad.cs / EndpointsStash.cs / EndpointsSocial.cs keep; each
// answer is derived from them and from the design tables of the data set (characterInfo, skillInfo,
// configInfo, configCharacterEnhance, equipInfo, equipGradeInfo, smeltInfo, smeltStatInfo,
// vipBonusInfo, guildShop, guildBenefit, guildEXP, guildContribution, guildPersonalMissionInfo,
// guildPersonalMissionStepInfo, rankingInfo, tierDungeonGroupInfo).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class User
	{
		/// <summary>
		/// The member's personal guild missions, one entry a step of each guildPersonalMissionInfo row
		/// (guildPersonalMissionId, guildId, missionCode, missionStepCode, stackValue, accomplished,
		/// rewarded, resetTimestamp), made when first asked for and made again after their reset.
		/// </summary>
		public List<JsonObject> GuildPersonalMissions = new List<JsonObject>();
		/// <summary>The member's own guild store purchases (guildPersonalItems), by store code.</summary>
		public Dictionary<long, JsonObject> GuildStorePurchases = new Dictionary<long, JsonObject>();
	}

	public partial class State
	{
		/// <summary>The guild-wide store purchases (guildItems), by guildId, then by store code.</summary>
		public readonly Dictionary<string, Dictionary<long, JsonObject>> GuildStorePurchases = new Dictionary<string, Dictionary<long, JsonObject>>();
	}

	public partial class Server
	{
		/// <summary>The essence a stat enhance takes one of (the stat screen's condition item).</summary>
		private const long CHARACTER_ENHANCE_ESSENCE_CODE = 100;
		/// <summary>Smelts an equipment takes in all, and levels one of its options holds (the smelt bar's blocks).</summary>
		private const int MAX_SMELT_COUNT = 15;
		private const int MAX_OPTION_SMELT_COUNT = 9;

		private void RegisterHeroesEndpoints()
		{
			// The member's contribution, as the guild screens read it from the user object.
			SigninResult += (user, result) =>
			{
				if (user.GuildId != null)
					ContributionOf(user, (JsonObject)result["user"]);
			};

			AddHeroGradeRoutes();
			AddSmeltRoute();
			AddGuildStoreRoutes();
			AddGuildPersonalMissionRoutes();
			AddRankRoutes();
		}

		// ---- heroes: stat enhance and grade-up ---------------------------------------------------

		private void AddHeroGradeRoutes()
		{
			// One of the class's enhanceableStat raised for configInfo charStatEnhancePriceGold gold and
			// one essence: by one of the configCharacterEnhance charStatEnhanceValueGold values, drawn at
			// random, up to configInfo charStatEnhanceMaxValue. Only gold pays for it here.
			Game("character/enhance", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				string stat = call.Str("stat") ?? "";
				JsonNode info = Row("characterInfo", LongOf(character, "characterCode"));
				if (!(info?["enhanceableStat"] as JsonArray ?? new JsonArray()).Any(s => string.Equals((string)s, stat, StringComparison.OrdinalIgnoreCase)))
					throw new GameError("invalidParameter", "the class cannot enhance " + stat);
				if (call.Str("payment") != "gold")
					throw new GameError("invalidParameter", "no payment " + call.Str("payment"));
				string key = stat + "Plus";
				int plus = IntOf(character, key), max = Config("charStatEnhanceMaxValue", 0);
				List<long> values = ConfigList("charStatEnhanceValueGold");
				if (plus >= max || values.Count == 0)
					throw new GameError("invalidParameter", stat + " is enhanced to its limit");
				int gold = Config("charStatEnhancePriceGold", 0);
				JsonObject changes = Pay(call.User, "gold", gold, new[] { new KeyValuePair<long, int>(CHARACTER_ENHANCE_ESSENCE_CODE, 1) });
				int value = Math.Min(max - plus, (int)values[m_random.Next(values.Count)]);
				character[key] = plus + value;
				return new JsonObject { ["enhanceValue"] = value, ["character"] = character.DeepClone(), ["itemChanges"] = changes, ["consumeResult"] = ConsumeResult(call.User, "gold", gold) };
			});

			// The next grade, when the hero meets its characterInfo requirements (the entries of the
			// next grade in gradeReqLevel, gradeReqSkill [skill grade, books], upgradeGold and
			// upgradeItem [[item code, count]...]): the gold and the items are taken.
			Game("character/upgrade", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				JsonNode info = Row("characterInfo", LongOf(character, "characterCode"));
				int grade = IntOf(character, "characterGrade") + 1;
				if (info == null || grade > 3)
					throw new GameError("invalidParameter", "no grade above " + (grade - 1));
				JsonArray skill = GradeEntry(info, "gradeReqSkill", grade) as JsonArray;
				int skillGrade = skill != null && skill.Count > 0 ? (int)skill[0] : 0;
				int books = call.User.SkillBooks.OfType<JsonObject>().Count(b => StrOf(b, "characterId") == StrOf(character, "characterId") && IntOf(Row("skillInfo", LongOf(b, "itemCode")), "skillLevel") >= skillGrade);
				if (IntOf(character, "level") < (int)(GradeEntry(info, "gradeReqLevel", grade) ?? 0) || books < (skill != null && skill.Count > 1 ? (int)skill[1] : 0))
					throw new GameError("invalidParameter", "the hero does not meet grade " + grade + "'s requirements");
				int gold = (int)(GradeEntry(info, "upgradeGold", grade) ?? 0);
				JsonObject changes = Pay(call.User, "gold", gold, (GradeEntry(info, "upgradeItem", grade) as JsonArray ?? new JsonArray()).OfType<JsonArray>().Select(p => new KeyValuePair<long, int>((long)p[0], (int)p[1])));
				character["characterGrade"] = grade;
				return new JsonObject { ["character"] = character.DeepClone(), ["itemChanges"] = changes, ["consumeResult"] = ConsumeResult(call.User, "gold", gold) };
			});
		}

		/// <summary>
		/// Takes a price: the amount of a resource (gold, gem; none when null) and items of the bag (item code,
		/// count); refused, before anything is taken, when the account lacks any of it.
		/// </summary>
		private JsonObject Pay(User user, string resource, int amount, IEnumerable<KeyValuePair<long, int>> items)
		{
			List<KeyValuePair<long, int>> needs = items.Where(p => p.Value > 0).GroupBy(p => p.Key).Select(g => new KeyValuePair<long, int>(g.Key, g.Sum(p => p.Value))).ToList();
			if (resource != null && IntOf(user.Doc, resource) < amount)
				Spend(user, resource, amount);
			foreach (KeyValuePair<long, int> need in needs)
				if (user.Items.OfType<JsonObject>().Where(i => LongOf(i, "itemCode") == need.Key).Sum(i => Math.Max(1, IntOf(i, "stack"))) < need.Value)
					throw new GameError("invalidParameter", "not enough of item " + need.Key);
			JsonObject changes = ItemChanges();
			foreach (KeyValuePair<long, int> need in needs)
				MergeChanges(changes, TakeItems(user, need.Key, need.Value));
			if (resource != null)
				Spend(user, resource, amount);
			return changes;
		}

		/// <summary>The entry of a grade in one of characterInfo's per-grade lists (null past its end).</summary>
		private static JsonNode GradeEntry(JsonNode info, string key, int grade)
		{
			JsonArray list = info[key] as JsonArray;
			return list != null && grade < list.Count ? list[grade] : null;
		}

		/// <summary>The values of a configCharacterEnhance key (rows are one-key objects holding a list).</summary>
		private List<long> ConfigList(string key)
		{
			JsonObject row = Sheet("configCharacterEnhance").OfType<JsonObject>().FirstOrDefault(r => r.ContainsKey(key));
			return row == null ? new List<long>() : (row[key] as JsonArray ?? new JsonArray()).Select(v => (long)v).ToList();
		}

		// ---- equipment: smelting ------------------------------------------------------------------

		private void AddSmeltRoute()
		{
			// One more smelt level for one of the three options (drawn among those with room): the
			// gold is smeltStatInfo smeltGoldCost + smelts done x smeltGoldCostIncrease less the VIP
			// rank's equipSmeltCostDiscount (rounded up); the dust is the grade's enhanceDust x
			// ceil(level / 10) x the next smelt's smeltInfo dustCountModifier / 20 (rounded up). A
			// level's value is the percent of the option's stat it adds: the smelt bar tells values
			// above 97 good and below it bad; this server draws them evenly from 94 to 100.
			Game("equip/smelt", call =>
			{
				JsonObject equip = FindItem(call.User, call.Str("equipId"));
				JsonNode info = Row("equipInfo", LongOf(equip, "itemCode"));
				int count = IntOf(equip, "optionSmeltCnt");
				JsonNode next = Row("smeltInfo", count + 1);
				JsonNode stat = Sheet("smeltStatInfo").FirstOrDefault(r => IntOf(r, "level") == IntOf(info, "equipLevel"));
				JsonNode grade = Sheet("equipGradeInfo").FirstOrDefault(r => StrOf(r, "code") == StrOf(info, "equipGrade"));
				List<int> open = Enumerable.Range(1, 3).Where(i => IntOf(equip, "option" + i + "Cnt") < MAX_OPTION_SMELT_COUNT).ToList();
				if (count >= MAX_SMELT_COUNT || info == null || next == null || stat == null || grade == null || open.Count == 0)
					throw new GameError("invalidParameter", "the equipment cannot be smelted further");
				int gold = count * IntOf(stat, "smeltGoldCostIncrease") + IntOf(stat, "smeltGoldCost");
				int discount = IntOf(VipRow(call.User), "equipSmeltCostDiscount");
				gold = discount == 0 ? gold : (int)Math.Ceiling((100 - discount) / 100.0f * gold);

				float modifier = (float)Math.Ceiling(IntOf(info, "equipLevel") / 10f) * (float)(double)next["dustCountModifier"] / 20f;
				JsonObject changes = Pay(call.User, "gold", gold, (grade["enhanceDust"] as JsonArray ?? new JsonArray()).OfType<JsonArray>().Select(p => new KeyValuePair<long, int>((long)p[0], (int)Math.Ceiling((int)p[1] * modifier))));

				int option = open[m_random.Next(open.Count)];
				JsonArray levels = equip["option" + option + "Value"] as JsonArray;
				if (levels == null)
					equip["option" + option + "Value"] = levels = new JsonArray();
				levels.Add(94 + m_random.Next(7));
				equip["option" + option + "Cnt"] = levels.Count;
				equip["optionSmeltCnt"] = count + 1;

				((JsonArray)changes["updateItems"]).Add(equip.DeepClone());
				JsonObject wearer = Wearer(call.User, StrOf(equip, "itemId"));
				return new JsonObject
				{
					["equip"] = equip.DeepClone(),
					["character"] = wearer == null ? null : wearer.DeepClone(),
					["itemChanges"] = changes,
					["consumeResult"] = ConsumeResult(call.User, "gold", gold),
				};
			});
		}

		// ---- the guild store ------------------------------------------------------------------------

		private void AddGuildStoreRoutes()
		{
			// The purchases that limit the store: the guild's (guild category rows) and the member's own.
			Game("guild/getGuildStoreInfo", call =>
			{
				OwnGuild(call.User);
				return StoreInfo(call.User);
			});

			// A guildShop row bought: guild category rows for the whole guild (by its captain or an
			// officer), the others for the member; buyGuildPersonalItem always for the member.
			Game("guild/buyGuildItem", call => BuyGuildStoreItem(call, false));
			Game("guild/buyGuildPersonalItem", call => BuyGuildStoreItem(call, true));
		}

		/// <summary>
		/// Buys a guildShop row: the row's shop level (shopLevelCode, a guildBenefit) must be one the
		/// guild has opened (its guildEXP permissionBenefitCode at the lower of its level and the
		/// member's guildContribution benefitOpenGuildLevel: a 4xx code at or above it) and the member's
		/// contribution level its benefitLevel; at most limitedCount purchases each limitTimeMin
		/// minutes (0: no limit, no reset). The price is the row's sellType: gold, gem, guildGold (the
		/// guild's), item / ticketSetOrPotion (itemPrice [code, count]), bothItemGold, firstGoldGem
		/// (firstGoldPrice gold for the first, then gems) or free (free once each firstBuyTimeMin
		/// minutes, gems in between). Items and equipment go to the bag, a blessing to the member
		/// (userBless) or the guild (guildBless) until the purchase limit's reset.
		/// </summary>
		private JsonObject BuyGuildStoreItem(Call call, bool personal)
		{
			User me = call.User;
			JsonObject guild = OwnGuild(me);
			long storeCode = call.Long("storeCode");
			JsonNode row = Row("guildShop", storeCode);
			if (row == null)
				throw new GameError("invalidParameter", "no store item " + storeCode);
			bool guildWide = !personal && string.Equals(StrOf(row, "category"), "guild", StringComparison.OrdinalIgnoreCase);
			if (guildWide && AuthOf(guild, me) == "member")
				throw new GameError("noGuildAuth", "the guild's items are bought by its captain or officers");
			JsonNode level = Row("guildBenefit", LongOf(row, "shopLevelCode"));
			long opened = GuildBenefitCodes(guild, me).Where(c => c / 100 == 4).DefaultIfEmpty(0).Max();
			if (level == null || opened < LongOf(row, "shopLevelCode") || IntOf(ContributionOf(me, new JsonObject()), "contributeLevel") < IntOf(level, "benefitLevel"))
				throw new GameError("noGuildAuth", "the store level of " + storeCode + " is not open");

			Dictionary<string, Dictionary<long, JsonObject>> all = State.GuildStorePurchases;
			Dictionary<long, JsonObject> records = guildWide ? (all.ContainsKey(me.GuildId) ? all[me.GuildId] : all[me.GuildId] = new Dictionary<long, JsonObject>()) : me.GuildStorePurchases;
			long now = NowMillis();
			JsonObject record;
			if (!records.TryGetValue(storeCode, out record))
				records[storeCode] = record = new JsonObject { ["guildStoreId"] = State.NewId(), ["userId"] = me.UserId, ["guildId"] = me.GuildId, ["guildStoreCode"] = storeCode, ["purchaseCount"] = 0, ["purchaseResetTimestamp"] = 0L, ["purchaseFirstResetTimestamp"] = 0L, ["ct"] = DateTime.UtcNow.ToString("o") };
			long limitMillis = LongOf(row, "limitTimeMin") * 60000;
			if (limitMillis > 0 && now >= LongOf(record, "purchaseResetTimestamp"))
				record["purchaseCount"] = 0;
			if (IntOf(row, "limitedCount") > 0 && IntOf(record, "purchaseCount") >= IntOf(row, "limitedCount"))
				throw new GameError("guildMaxStoreCount", "no more of " + storeCode + " until the reset");

			string sellType = (StrOf(row, "sellType") ?? "").ToLowerInvariant();
			bool free = sellType == "free" && now >= LongOf(record, "purchaseFirstResetTimestamp");
			string resource = sellType == "gold" || sellType == "bothitemgold" || sellType == "firstgoldgem" && IntOf(record, "purchaseCount") == 0 && LongOf(record, "purchaseResetTimestamp") == 0 ? "gold"
				: sellType == "gem" || sellType == "firstgoldgem" || sellType == "free" && !free ? "gem" : null;
			int price = resource == null ? 0 : IntOf(row, resource == "gold" ? (sellType == "firstgoldgem" ? "firstGoldPrice" : "goldPrice") : "gemPrice");
			int guildGold = sellType == "guildgold" ? IntOf(row, "guildGoldPrice") : 0;
			if (LongOf(guild, "guildGold") < guildGold)
				throw new GameError("invalidParameter", "the guild has too little guild gold");
			bool itemPrice = sellType == "item" || sellType == "ticketsetorpotion" || sellType == "bothitemgold";
			JsonObject changes = Pay(me, resource, price, (itemPrice ? row["itemPrice"] as JsonArray ?? new JsonArray() : new JsonArray()).OfType<JsonArray>().Select(p => new KeyValuePair<long, int>((long)p[0], (int)p[1])));
			guild["guildGold"] = LongOf(guild, "guildGold") - guildGold;
			JsonObject consume = resource == null ? new JsonObject() : ConsumeResult(me, resource, price);
			if (free)
				record["purchaseFirstResetTimestamp"] = now + LongOf(row, "firstBuyTimeMin") * 60000;

			if (IntOf(record, "purchaseCount") == 0)
				record["purchaseResetTimestamp"] = limitMillis > 0 ? now + limitMillis : 0L;
			record["purchaseCount"] = IntOf(record, "purchaseCount") + 1;

			string itemType = (StrOf(row, "itemType") ?? "").ToLowerInvariant();
			long end = limitMillis > 0 ? LongOf(record, "purchaseResetTimestamp") : now + LongOf(Row(itemType == "blessing" ? "blessingInfo" : "guildBlessingInfo", LongOf(row, "itemCode")), "duringTime") * 1000;
			if (itemType == "blessing" || itemType == "guildblessing")
			{
				JsonObject owner = itemType == "blessing" ? me.Doc : guild;
				string key = itemType == "blessing" ? "userBless" : "guildBless";
				JsonArray blessings = owner[key] as JsonArray;
				if (blessings == null)
					owner[key] = blessings = new JsonArray();
				foreach (JsonNode old in blessings.Where(b => LongOf(b, "code") == LongOf(row, "itemCode") || LongOf(b, "timestamp") <= now).ToList())
					blessings.Remove(old);
				blessings.Add(new JsonObject { ["code"] = LongOf(row, "itemCode"), ["timestamp"] = end });
			}
			else
			{
				string bagType = itemType == "equip" ? "equip" : StrOf(Row("itemInfo", LongOf(row, "itemCode")), "itemType") ?? "item";
				((JsonArray)changes["addItems"]).Add(AddItem(me, bagType, LongOf(row, "itemCode"), Math.Max(1, IntOf(row, "itemAmount"))).DeepClone());
			}

			JsonObject result = StoreInfo(me);
			result[guildWide ? "guildItem" : "guildPersonalItem"] = record.DeepClone();
			result["user"] = ContributionOf(me, new JsonObject { ["userBless"] = me.Doc["userBless"]?.DeepClone() ?? new JsonArray() });
			result["guild"] = GuildEntry(guild);
			result["consumeResult"] = consume;
			result["itemChanges"] = changes;
			return result;
		}

		/// <summary>The store's purchase lists: the guild's and the member's.</summary>
		private JsonObject StoreInfo(User user)
		{
			Dictionary<long, JsonObject> guildRecords;
			State.GuildStorePurchases.TryGetValue(user.GuildId, out guildRecords);
			return new JsonObject
			{
				["guildItems"] = new JsonArray((guildRecords ?? new Dictionary<long, JsonObject>()).Values.Select(r => (JsonNode)r.DeepClone()).ToArray()),
				["guildPersonalItems"] = new JsonArray(user.GuildStorePurchases.Values.Where(r => StrOf(r, "guildId") == user.GuildId).Select(r => (JsonNode)r.DeepClone()).ToArray()),
			};
		}

		/// <summary>
		/// The guildBenefit codes open to the member: guildEXP permissionBenefitCode of the lower of the
		/// guild's level and the member's guildContribution row's benefitOpenGuildLevel.
		/// </summary>
		private IEnumerable<long> GuildBenefitCodes(JsonObject guild, User user)
		{
			int contributeLevel = IntOf(ContributionOf(user, new JsonObject()), "contributeLevel");
			JsonNode contribution = Sheet("guildContribution").FirstOrDefault(r => IntOf(r, "level") == contributeLevel);
			if (contribution == null)
				return new long[0];
			int level = Math.Min(IntOf(contribution, "benefitOpenGuildLevel"), IntOf(guild, "level"));
			JsonNode exp = Sheet("guildEXP").FirstOrDefault(r => IntOf(r, "level") == level);
			return (exp?["permissionBenefitCode"] as JsonArray ?? new JsonArray()).Select(c => (long)c).ToList();
		}

		/// <summary>
		/// Writes the member's contributePoint and contributeLevel into the object (and gives it back):
		/// the level rises from the first guildContribution row while the points reach the level's
		/// contributePoint and a next row exists.
		/// </summary>
		private JsonObject ContributionOf(User user, JsonObject into)
		{
			List<JsonNode> rows = Sheet("guildContribution").OrderBy(r => IntOf(r, "level")).ToList();
			long points = LongOf(user.Doc, "contributePoint");
			int i = 0;
			while (i + 1 < rows.Count && points >= LongOf(rows[i], "contributePoint"))
				i++;
			into["contributePoint"] = points;
			into["contributeLevel"] = rows.Count == 0 ? 0 : IntOf(rows[i], "level");
			return into;
		}

		// ---- personal guild missions ------------------------------------------------------------

		private void AddGuildPersonalMissionRoutes()
		{
			// A step accomplished and not yet rewarded: its guildPersonalMissionStepInfo rewards, the
			// gold to the member, the contribution points to the member, the guild exp (its guildEXP
			// level follows) and the guild gold to the guild.
			Game("guild/rewardGuildPersonalMission", call =>
			{
				User me = call.User;
				JsonObject guild = OwnGuild(me);
				JsonObject mission = PersonalMissions(me).FirstOrDefault(m => StrOf(m, "guildPersonalMissionId") == call.Str("guildPersonalMissionId"));
				if (mission == null || !BoolOf(mission, "accomplished"))
					throw new GameError("invalidParameter", "no accomplished mission " + call.Str("guildPersonalMissionId"));
				if (IntOf(mission, "rewarded") != 0)
					throw new GameError("alreadyGotGuildReward", call.Str("guildPersonalMissionId"));
				JsonNode step = Row("guildPersonalMissionStepInfo", LongOf(mission, "missionStepCode"));
				mission["rewarded"] = 1;
				mission["rewardTime"] = DateTime.UtcNow.ToString("o");

				int gold = IntOf(step, "rewardGold");
				me.Doc["gold"] = IntOf(me.Doc, "gold") + gold;
				me.Doc["contributePoint"] = LongOf(me.Doc, "contributePoint") + IntOf(step, "rewardContributePoint");
				guild["guildGold"] = LongOf(guild, "guildGold") + IntOf(step, "rewardGuildGold");
				guild["exp"] = IntOf(guild, "exp") + IntOf(step, "rewardGuildExp");
				List<JsonNode> levels = Sheet("guildEXP").OrderBy(r => IntOf(r, "level")).ToList();
				int level = Math.Max(1, IntOf(guild, "level"));
				while (levels.Any(r => IntOf(r, "level") == level + 1) && IntOf(guild, "exp") >= IntOf(levels.FirstOrDefault(r => IntOf(r, "level") == level), "exp"))
					level++;
				guild["level"] = level;

				return new JsonObject
				{
					["contributeResult"] = ContributionOf(me, new JsonObject()),
					["guildExpResult"] = new JsonObject { ["exp"] = IntOf(guild, "exp"), ["level"] = level },
					["rewardResult"] = RewardResult(me, "gold", gold),
					["guildPersonalMissions"] = PersonalMissionEntries(me),
					["guild"] = GuildEntry(guild),
				};
			});
		}

		/// <summary>The member's personal missions as guild/getGuildMission carries them.</summary>
		public JsonArray PersonalMissionEntries(User user)
		{
			return new JsonArray(PersonalMissions(user).Select(m => (JsonNode)m.DeepClone()).ToArray());
		}

		/// <summary>
		/// The member's personal missions of its guild until the next daily reset; after it (or in
		/// another guild) every step starts again from nothing.
		/// </summary>
		private List<JsonObject> PersonalMissions(User user)
		{
			if (user.GuildId == null)
				return new List<JsonObject>();
			long now = NowMillis();
			if (user.GuildPersonalMissions.Count == 0 || user.GuildPersonalMissions.Any(m => LongOf(m, "resetTimestamp") <= now || StrOf(m, "guildId") != user.GuildId))
			{
				long reset = (long)Timestamps(new JsonObject())["resetTimestamp"];
				user.GuildPersonalMissions.Clear();
				foreach (JsonNode info in Sheet("guildPersonalMissionInfo"))
					foreach (JsonNode step in info["steps"] as JsonArray ?? new JsonArray())
						user.GuildPersonalMissions.Add(new JsonObject
						{
							["guildPersonalMissionId"] = State.NewId(),
							["guildId"] = user.GuildId,
							["missionCode"] = LongOf(info, "code"),
							["missionStepCode"] = (long)step,
							["stackValue"] = 0,
							["accomplished"] = false,
							["rewarded"] = 0,
							["resetTimestamp"] = reset,
						});
			}
			return user.GuildPersonalMissions;
		}

		/// <summary>
		/// Something the member did counts for its personal missions of that missionType (the
		/// GuildPersonalMissionType names in lowerCamel: goldStack, exploreFinish, equipEnhanceCount...):
		/// the mission's stacked value grows, and each step whose conditionValue it reaches is accomplished.
		/// </summary>
		public void GuildPersonalMissionProgress(User user, string missionType, long amount)
		{
			foreach (JsonObject mission in PersonalMissions(user))
			{
				JsonNode info = Row("guildPersonalMissionInfo", LongOf(mission, "missionCode"));
				if (!string.Equals(StrOf(info, "missionType"), missionType, StringComparison.OrdinalIgnoreCase))
					continue;
				mission["stackValue"] = LongOf(mission, "stackValue") + amount;
				if (!BoolOf(mission, "accomplished") && LongOf(mission, "stackValue") >= IntOf(Row("guildPersonalMissionStepInfo", LongOf(mission, "missionStepCode")), "conditionValue"))
				{
					mission["accomplished"] = true;
					mission["ct"] = DateTime.UtcNow.ToString("o");
				}
			}
		}

		// ---- rankings: the weeks, the abyss, the tier dungeon groups ----------------------------

		/// <summary>The weekly rankings (rankingInfo codes): the friend raids (guerilla) and the boss raids.</summary>
		private const long WEEKLY_GUERILLA = 101, WEEKLY_RAID = 102;

		/// <summary>
		/// What the ranking tab lists besides the ranked dungeons (rank/getRankDungeonList): each tier
		/// dungeon group's leader and the player's place, the abyss's, and each weekly ranking's of this
		/// week (ranks) and the last (previousRanks).
		/// </summary>
		public JsonObject MoreRankRows(User user, JsonObject result)
		{
			JsonArray dungeonRanks = (JsonArray)result["dungeonRanks"];
			foreach (JsonNode group in Sheet("tierDungeonGroupInfo"))
				dungeonRanks.Add(LeaderRow(user, TierGroupRanking(LongOf(group, "code")), new JsonObject { ["dungeonGroupCode"] = LongOf(group, "code"), ["state"] = "current", ["dungeonType"] = "tierGroup", ["rankType"] = "score" }, "Score"));
			List<KeyValuePair<User, long>> abyss = AbyssRanking();
			if (abyss.Count > 0)
				result["abyssRanks"] = LeaderRow(user, abyss, new JsonObject(), "Floor");
			foreach (string list in new[] { "ranks", "previousRanks" })
			{
				JsonArray rows = new JsonArray();
				foreach (JsonNode info in Sheet("rankingInfo"))
					rows.Add(LeaderRow(user, WeeklyRanking(LongOf(info, "code"), list == "ranks" ? 0 : 1), new JsonObject { ["rankingCode"] = LongOf(info, "code") }, "Score"));
				result[list] = rows;
			}
			return result;
		}

		private void AddRankRoutes()
		{
			Game("rank/getWeeklyRankList", call => RankList(call, WeeklyRanking(call.Long("rankingCode"), 0), "ranks", "friendRanks", "myRank", "score"));
			Game("rank/getPreviousWeeklyRankList", call => RankList(call, WeeklyRanking(call.Long("rankingCode"), 1), "ranks", "friendRanks", "myRank", "score"));
			// Only the running abyss season is kept here: a finished one has no ranks.
			Game("rank/getAbyssRankList", call => RankList(call, AbyssRanking(), "abyssRanks", "abyssFriendRanks", "myAbyssRank", "floor"));
			Game("rank/getAbyssPreviousRankList", call => RankList(call, new List<KeyValuePair<User, long>>(), "abyssRanks", "abyssFriendRanks", "myAbyssRank", "floor"));

			Game("rank/getTotalRankList", call =>
			{
				JsonObject result = RankList(call, GroupRanking(call), "dungeonRanks", "friendRanks", "myRank", "score");
				result["state"] = call.Str("state");
				return result;
			});

			// A tier dungeon group's first player, none while nobody is ranked.
			Game("rank/getTopRanker", call =>
			{
				List<KeyValuePair<User, long>> ranked = GroupRanking(call);
				JsonObject result = new JsonObject();
				if (ranked.Count > 0)
					result["ranker"] = LeaderRow(call.User, ranked, new JsonObject { ["dungeonGroupCode"] = call.Long("dungeonGroupCode"), ["state"] = call.Str("state"), ["dungeonType"] = "tierGroup", ["rankType"] = "score" }, "Score");
				return result;
			});
		}

		/// <summary>A tier group's ranking of the running season (a finished one is not kept: no ranks).</summary>
		private List<KeyValuePair<User, long>> GroupRanking(Call call)
		{
			return call.Str("state") == "current" ? TierGroupRanking(call.Long("dungeonGroupCode")) : new List<KeyValuePair<User, long>>();
		}

		/// <summary>
		/// A tier dungeon group's ranking: the score is the number of the group's dungeons
		/// (tierDungeonGroupInfo dungeon) the player cleared; on a tie, fewer turns in all first.
		/// </summary>
		private List<KeyValuePair<User, long>> TierGroupRanking(long groupCode)
		{
			List<long> codes = (Row("tierDungeonGroupInfo", groupCode)?["dungeon"] as JsonArray ?? new JsonArray()).Select(c => (long)c).ToList();
			return State.Users.Values.Where(u => codes.Any(u.DungeonTurns.ContainsKey))
				.OrderByDescending(u => codes.Count(u.DungeonTurns.ContainsKey)).ThenBy(u => codes.Where(u.DungeonTurns.ContainsKey).Sum(c => u.DungeonTurns[c])).ThenBy(u => u.UserId, StringComparer.Ordinal)
				.Select(u => new KeyValuePair<User, long>(u, codes.Count(u.DungeonTurns.ContainsKey))).ToList();
		}

		/// <summary>The abyss's ranking: the highest floor each player cleared (EndpointsStash.cs's User.Abyss), highest first.</summary>
		private List<KeyValuePair<User, long>> AbyssRanking()
		{
			return State.Users.Values.Where(u => IntOf(u.Abyss, "highestClearFloor") > 0).OrderByDescending(u => IntOf(u.Abyss, "highestClearFloor")).ThenBy(u => u.UserId, StringComparer.Ordinal)
				.Select(u => new KeyValuePair<User, long>(u, IntOf(u.Abyss, "highestClearFloor"))).ToList();
		}

		/// <summary>
		/// A weekly ranking of this week (weeksBack 0) or the last (1), weeks from Monday 00:00 UTC: the
		/// damage each player dealt in the friend raids (guerilla, 101) or the boss raids (raid, 102)
		/// opened in that week. The other weekly rankings have no record on this server: no ranks.
		/// </summary>
		private List<KeyValuePair<User, long>> WeeklyRanking(long rankingCode, int weeksBack)
		{
			DateTime today = DateTime.UtcNow.Date;
			DateTime start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7) - 7 * weeksBack), end = start.AddDays(7);
			IEnumerable<JsonNode> members = rankingCode == WEEKLY_GUERILLA ? State.Raids.Where(r => InWeek(r, start, end)).SelectMany(r => r["raidInfo"]?["memberStatus"] as JsonArray ?? new JsonArray())
				: rankingCode == WEEKLY_RAID ? State.BossRaids.Where(r => InWeek(r, start, end)).SelectMany(r => r["bossRaidInfo"]?["memberStatus"] as JsonArray ?? new JsonArray()) : new JsonNode[0];
			return members.GroupBy(m => StrOf(m, "userId")).Select(g => new KeyValuePair<User, long>(State.FindUser(g.Key), g.Sum(m => LongOf(m, "damage"))))
				.Where(p => p.Key != null && p.Value > 0).OrderByDescending(p => p.Value).ThenBy(p => p.Key.UserId, StringComparer.Ordinal).ToList();
		}

		private static bool InWeek(JsonObject raid, DateTime start, DateTime end)
		{
			DateTime opened;
			return DateTime.TryParse(StrOf(raid, "ct"), null, System.Globalization.DateTimeStyles.AdjustToUniversal, out opened) && opened >= start && opened < end;
		}

		/// <summary>
		/// A ranking's first player and the player's own place, as the ranking tab's rows read them
		/// (rankerId, rankerNickname, ranker<Score|Floor>, rankerCharacter*, rankerGuild*, userRank, user<Score|Floor>).
		/// </summary>
		private JsonObject LeaderRow(User user, List<KeyValuePair<User, long>> ranked, JsonObject row, string scoreName)
		{
			int mine = ranked.FindIndex(p => p.Key == user);
			row["userRank"] = mine + 1;
			row["user" + scoreName] = mine < 0 ? 0 : ranked[mine].Value;
			if (ranked.Count == 0)
				return row;
			JsonObject leader = RankerEntry(ranked[0].Key, 1, "score", ranked[0].Value);
			row["rankerId"] = ranked[0].Key.UserId;
			row["rankerNickname"] = ranked[0].Key.Nickname;
			row["ranker" + scoreName] = ranked[0].Value;
			foreach (string key in new[] { "characterCode", "characterLevel", "characterGrade" })
				row["ranker" + char.ToUpperInvariant(key[0]) + key.Substring(1)] = LongOf(leader, key);
			foreach (string key in new[] { "guildName", "guildIconCode", "guildId" })
				if (leader.ContainsKey(key))
					row["ranker" + char.ToUpperInvariant(key[0]) + key.Substring(1)] = leader[key].DeepClone();
			return row;
		}

		/// <summary>Ranks min..max of a ranking, the caller's friends' and the caller's own, under the list's keys.</summary>
		private JsonObject RankList(Call call, List<KeyValuePair<User, long>> ranked, string listKey, string friendKey, string myKey, string scoreKey)
		{
			int max = call.Body.ContainsKey("max") ? call.Int("max") : ranked.Count;
			JsonArray ranks = new JsonArray(), friends = new JsonArray();
			for (int rank = Math.Max(1, call.Int("min")); rank <= max && rank <= ranked.Count; rank++)
				ranks.Add(RankerEntry(ranked[rank - 1].Key, rank, scoreKey, ranked[rank - 1].Value));
			for (int i = 0; i < ranked.Count; i++)
				if (call.User.FriendIds.Contains(ranked[i].Key.UserId))
					friends.Add(RankerEntry(ranked[i].Key, i + 1, scoreKey, ranked[i].Value));
			JsonObject result = new JsonObject { [listKey] = ranks, [friendKey] = friends };
			int mine = ranked.FindIndex(p => p.Key == call.User);
			if (mine >= 0)
				result[myKey] = RankerEntry(call.User, mine + 1, scoreKey, ranked[mine].Value);
			return result;
		}

		/// <summary>A ranker as the rank lists read it (RankInfo.Load): the player, its flagship hero and guild.</summary>
		private JsonObject RankerEntry(User user, int rank, string scoreKey, long score)
		{
			JsonObject friend = FriendEntry(user);
			JsonObject entry = new JsonObject
			{
				["rank"] = rank,
				["userId"] = user.UserId,
				["nickname"] = user.Nickname,
				[scoreKey] = score,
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
