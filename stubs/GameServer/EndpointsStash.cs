// Stand-in for the game's server: the screens of mail and friends (accept, deny, partners), the
// lobby's status message and VIP reward, the inventory's selling, locking and fusing, equipping,
// unbinding, jewels, soul stones, relics, skill books, stamina by FP or potion, the hero, skin,
// token and package shops, the abyss entry and the periodic dungeons' schedule. Each answer is
// derived from the account's state (User.Doc, the heroes and items of EndpointsSquad.cs, the mails,
// relics, skill books here) and from the design tables of the data set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class User
	{
		/// <summary>The mailbox, as the client reads it (mailId, mailType, senderId, message, attachType...).</summary>
		public JsonArray Mails = new JsonArray();
		/// <summary>When each friendship began (friend's user id -> time), set by friend/accept.</summary>
		public Dictionary<string, string> FriendSince = new Dictionary<string, string>();
		/// <summary>The relics (relicId, relicCode, level, stack: the copies held).</summary>
		public JsonArray Relics = new JsonArray();
		/// <summary>The skill books (skillBookId, characterId, itemCode: the scroll, level, exp).</summary>
		public JsonArray SkillBooks = new JsonArray();
		/// <summary>The abyss record (checkPointFloor, lastClearFloor, highestClearFloor, isTrying).</summary>
		public JsonObject Abyss = new JsonObject { ["checkPointFloor"] = 0, ["lastClearFloor"] = 0, ["highestClearFloor"] = 0, ["isTrying"] = 0 };
	}

	public partial class State
	{
		/// <summary>
		/// The periodic dungeons' opening times the operators set (id, dungeonGroupCode: a
		/// periodicDungeonGroup row, sequence: the day 0-3, startTimestamp, endTimestamp: UTC ms);
		/// every sign-in reply carries them (dungeonInfo.periodicDungeons).
		/// </summary>
		public readonly JsonArray PeriodicDungeons = new JsonArray();
	}

	public partial class Server
	{
		private void RegisterStashEndpoints()
		{
			AddMailRoutes();
			AddFriendRoutes();
			AddLobbyRoutes();
			AddInventoryRoutes();
			AddRelicAndSoulStoneRoutes();
			AddHeroEquipAndSkillRoutes();
			AddHeroSkinTokenShopRoutes();
			AddStaminaRoutes();
			AddUnbindRoutes();
			AddAbyssRoutes();
			AddJewelRoutes();
			SigninResult += (user, result) =>
			{
				result["relics"] = user.Relics.DeepClone();
				result["abyss"] = user.Abyss.DeepClone();
				// One entry a hero: {characterId, skillBook: [its books]}.
				JsonArray books = new JsonArray();
				foreach (IGrouping<string, JsonObject> hero in user.SkillBooks.OfType<JsonObject>().GroupBy(b => StrOf(b, "characterId")))
					books.Add(new JsonObject { ["characterId"] = hero.Key, ["skillBook"] = new JsonArray(hero.Select(b => (JsonNode)b.DeepClone()).ToArray()) });
				result["skillBooks"] = books;
				if (State.PeriodicDungeons.Count == 0)
					ScheduleEachPeriodicDungeonGroup();
				// No term set by the operators: each term group (termDungeonGroupInfo) is open from
				// the start of this day (UTC) for a week.
				long today = NowMillis() / (24 * 3600L * 1000) * (24 * 3600L * 1000);
				JsonArray terms = new JsonArray();
				foreach (JsonNode group in Sheet("termDungeonGroupInfo"))
					terms.Add(new JsonObject { ["dungeonGroupCode"] = LongOf(group, "code"), ["active"] = 1, ["startTimestamp"] = today, ["endTimestamp"] = today + 7 * 24 * 3600L * 1000 });
				result["dungeonInfo"] = new JsonObject
				{
					["heroicDungeonResetTimestamp"] = (long)result["resetTimestamp"],
					["periodicDungeons"] = State.PeriodicDungeons.DeepClone(),
					["termDungeons"] = terms,
				};
			};
		}

		/// <summary>
		/// No schedule set by the operators: each tab of the time table (TimeTableManager: the material
		/// types damage / heal / enhance / weaken, and the others) gets six openings of four hours a day,
		/// its periodicDungeonGroup rows in turn, from this whole hour on (the first one is open now), on
		/// the four days the time table shows (sequence 0-3).
		/// </summary>
		private void ScheduleEachPeriodicDungeonGroup()
		{
			long hour = 3600L * 1000, day = 24 * hour, opening = day / 6;
			long first = NowMillis() / hour * hour;
			string[] material = { "damage", "heal", "enhance", "weaken" };
			foreach (List<JsonNode> tab in Sheet("periodicDungeonGroup").GroupBy(g => material.Contains(StrOf(g, "guerillaType"))).Select(g => g.ToList()).ToList())
			{
				for (int slot = 0; slot < 4 * 6; slot++)
				{
					long start = first + slot * opening;
					State.PeriodicDungeons.Add(new JsonObject { ["id"] = State.PeriodicDungeons.Count + 1, ["dungeonGroupCode"] = LongOf(tab[slot % tab.Count], "code"), ["sequence"] = slot / 6, ["startTimestamp"] = start, ["endTimestamp"] = start + opening });
				}
			}
		}

		// ---- mail ----------------------------------------------------------------------------

		/// <summary>
		/// Puts a mail into a mailbox: mailType "reward" with an attachment (attachType gold / gem
		/// / fp or an item type, attachValue the amount or the item code, attachStack), else a
		/// message. Sender fields as the mail carries them.
		/// </summary>
		public JsonObject SendMail(User to, JsonObject mail)
		{
			mail["mailId"] = State.NewId();
			if (mail["mailType"] == null)
				mail["mailType"] = mail["attachType"] == null ? "message" : "reward";
			mail["ct"] = DateTime.UtcNow.ToString("o");
			mail["isRead"] = 0;
			mail["attachGet"] = 0;
			to.Mails.Add(mail);
			return mail;
		}

		/// <summary>A mail from the system (the operators, a coupon), with its attachment when attachType is given.</summary>
		public JsonObject SystemMail(User to, string message, string attachType, long attachValue)
		{
			JsonObject mail = new JsonObject { ["senderType"] = "system", ["message"] = message };
			if (attachType != null)
			{
				mail["attachType"] = attachType;
				mail["attachValue"] = attachValue;
				mail["attachStack"] = 1;
			}
			return SendMail(to, mail);
		}

		private void AddMailRoutes()
		{
			// The operators' console: a mail from the system to the account of that nickname, with
			// its attachment (attachType gold / gem / fp or an item type, attachValue).
			Game("admin/sendMail", call =>
			{
				User to = State.FindByNickname(call.Str("nickname"));
				if (to == null)
					throw new GameError("userNotExists", call.Str("nickname") ?? "");
				return new JsonObject { ["mail"] = SystemMail(to, call.Str("message") ?? "", call.Str("attachType"), call.Long("attachValue")).DeepClone() };
			}, auth: false);

			Game("mail/get", call =>
			{
				int limit = call.Body["limit"] == null ? 100 : call.Int("limit");
				JsonArray mails = new JsonArray();
				foreach (JsonObject mail in LiveMails(call.User).Reverse().Skip(call.Int("skip")).Take(limit))
					mails.Add(mail.DeepClone());
				return new JsonObject { ["mails"] = mails };
			});

			Game("mail/check", call => new JsonObject { ["newMail"] = LiveMails(call.User).Any(m => IntOf(m, "isRead") == 0) });

			Game("mail/read", call =>
			{
				FindMail(call.User, call.Str("mailId"))["isRead"] = 1;
				return new JsonObject();
			});

			Game("mail/delete", call =>
			{
				FindMail(call.User, call.Str("mailId"))["deleteTime"] = DateTime.UtcNow.ToString("o");
				return new JsonObject();
			});

			Game("mail/reward", call =>
			{
				JsonObject mail = FindMail(call.User, call.Str("mailId"));
				if (StrOf(mail, "attachType") == null || IntOf(mail, "attachGet") != 0)
					throw new GameError("invalidParameter", "nothing to receive");
				JsonObject result = new JsonObject();
				PayAttachments(call.User, new[] { mail }, result);
				return result;
			});

			Game("mail/rewardAll", call =>
			{
				List<JsonObject> mails = LiveMails(call.User).Where(m => StrOf(m, "attachType") != null && IntOf(m, "attachGet") == 0).ToList();
				JsonObject result = new JsonObject();
				PayAttachments(call.User, mails, result);
				if (call.Bool("delete"))
					foreach (JsonObject mail in mails)
						mail["deleteTime"] = DateTime.UtcNow.ToString("o");
				return result;
			});

			Game("mail/send", call =>
			{
				User to = State.FindUser(call.Str("userId"));
				if (to == null)
					throw new GameError("userNotExists", call.Str("userId"));
				JsonObject flagShip = call.User.Characters.OfType<JsonObject>().FirstOrDefault();
				SendMail(to, new JsonObject
				{
					["senderType"] = "user",
					["senderId"] = call.User.UserId,
					["senderNickname"] = call.User.Nickname,
					["senderCharacter"] = flagShip == null ? -1 : LongOf(flagShip, "characterCode"),
					["titleCode"] = IntOf(call.User.Doc, "titleCode"),
					["message"] = call.Str("message"),
				});
				return new JsonObject();
			});
		}

		private static IEnumerable<JsonObject> LiveMails(User user)
		{
			return user.Mails.OfType<JsonObject>().Where(m => m["deleteTime"] == null);
		}

		private static JsonObject FindMail(User user, string mailId)
		{
			JsonObject mail = LiveMails(user).FirstOrDefault(m => StrOf(m, "mailId") == mailId);
			if (mail == null)
				throw new GameError("invalidParameter", "no mail " + mailId);
			return mail;
		}

		/// <summary>
		/// Gives the mails' attachments: currencies into the account (rewardResult: the totals and
		/// each currency's gain summed over the mails), items into the bag (itemChanges.addItems,
		/// sent even when empty: the reward-all answer is read for it); each mail is marked
		/// received and read.
		/// </summary>
		private void PayAttachments(User user, IEnumerable<JsonObject> mails, JsonObject result)
		{
			JsonObject reward = null;
			JsonArray addItems = new JsonArray();
			foreach (JsonObject mail in mails)
			{
				string type = StrOf(mail, "attachType");
				long value = LongOf(mail, "attachValue");
				int stack = Math.Max(1, IntOf(mail, "attachStack"));
				if (type == "gold" || type == "gem" || type == "fp")
				{
					user.Doc[type] = IntOf(user.Doc, type) + (int)value;
					JsonObject gained = RewardResult(user, type, (int)value);
					// The earlier mails' gains (rewardGold, rewardGem, rewardFp) add to this one's.
					foreach (KeyValuePair<string, JsonNode> earlier in reward ?? new JsonObject())
						if (earlier.Key.StartsWith("reward"))
							gained[earlier.Key] = IntOf(gained, earlier.Key) + (int)earlier.Value;
					reward = gained;
				}
				else
					addItems.Add(AddItem(user, type, value, stack).DeepClone());
				mail["attachGet"] = 1;
				mail["isRead"] = 1;
				mail["attachGetTime"] = DateTime.UtcNow.ToString("o");
			}
			if (reward != null)
				result["rewardResult"] = reward;
			result["itemChanges"] = ItemChanges(add: addItems);
		}

		// ---- friends (the lists are EndpointsSquad.cs's FriendIds / FriendRequestedIds) --------

		private void AddFriendRoutes()
		{
			Game("friend/accept", call =>
			{
				User from = State.FindUser(call.Str("userId"));
				if (from == null || !call.User.FriendRequestedIds.Remove(from.UserId))
					throw new GameError("invalidParameter", "no request from " + call.Str("userId"));
				if (call.User.FriendIds.Count >= IntOf(call.User.Doc, "friendMaxCount"))
					throw new GameError("friendMax", "friend list full");
				if (!call.User.FriendIds.Contains(from.UserId))
					call.User.FriendIds.Add(from.UserId);
				if (!from.FriendIds.Contains(call.User.UserId))
					from.FriendIds.Add(call.User.UserId);
				call.User.FriendSince[from.UserId] = from.FriendSince[call.User.UserId] = DateTime.UtcNow.ToString("o");
				JsonObject friend = FriendEntry(from);
				friend["requestState"] = "friend";
				return new JsonObject { ["friend"] = friend };
			});

			// The heroes that may join a dungeon party: each friend's first hero (friendList, with
			// friendTime), and the first heroes of a few other players (suggestList).
			Game("friend/getPartnerList", call =>
			{
				JsonArray friends = new JsonArray();
				JsonArray suggests = new JsonArray();
				foreach (User other in State.Users.Values)
				{
					if (other == call.User || other.Characters.Count == 0)
						continue;
					bool isFriend = call.User.FriendIds.Contains(other.UserId);
					if (!isFriend && suggests.Count >= Config("suggestPartnerCount", 5))
						continue;
					JsonObject partner = new JsonObject
					{
						["userId"] = other.UserId,
						["nickname"] = other.Nickname,
						["titleCode"] = IntOf(other.Doc, "titleCode"),
						["characterInfo"] = FriendHero(other, (JsonObject)other.Characters[0]),
					};
					if (isFriend)
					{
						string since;
						partner["friendTime"] = call.User.FriendSince.TryGetValue(other.UserId, out since) ? since : DateTime.UtcNow.ToString("o");
						friends.Add(partner);
					}
					else
						suggests.Add(partner);
				}
				return new JsonObject { ["friendList"] = friends, ["suggestList"] = suggests };
			});

			// Refuses a request, or ends a friendship (both sides).
			Game("friend/deny", call =>
			{
				string userId = call.Str("userId");
				bool known = call.User.FriendRequestedIds.Remove(userId) | call.User.FriendIds.Remove(userId);
				User other = State.FindUser(userId);
				if (other != null)
					other.FriendIds.Remove(call.User.UserId);
				if (!known)
					throw new GameError("invalidParameter", "no friend " + userId);
				return new JsonObject();
			});
		}

		// ---- lobby: status message, VIP entry reward -------------------------------------------

		private void AddLobbyRoutes()
		{
			// The client sends the text in base64 (its transport form) and reads it back plain.
			Game("user/changeStatusMsg", call =>
			{
				call.User.Doc["statusMsg"] = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(call.Str("message") ?? ""));
				return new JsonObject();
			});

			// The entry rewards of a VIP rank the account has reached (vipBonusInfo needVipPoint),
			// once each: every entry of vipRewardInfo.entryRewardSet ([type, count, period]) goes to
			// the mailbox; the reply lists the ranks claimed (User.Doc "vipEntryReward").
			Game("user/getVipEntryReward", call =>
			{
				int vipRank = call.Int("vipRank");
				if (VipRank(call.User) < vipRank)
					throw new GameError("invalidParameter", "vip rank not reached");
				JsonArray claimed = call.User.Doc["vipEntryReward"] as JsonArray;
				if (claimed == null)
					call.User.Doc["vipEntryReward"] = claimed = new JsonArray();
				if (claimed.Any(r => (int)r == vipRank))
					throw new GameError("invalidParameter", "vip " + vipRank);
				JsonNode row = Sheet("vipRewardInfo").FirstOrDefault(r => IntOf(r, "vipRank") == vipRank);
				if (row != null && row["entryRewardSet"] is JsonArray rewards)
					foreach (JsonArray reward in rewards.OfType<JsonArray>())
						SendMail(call.User, new JsonObject { ["senderType"] = "system", ["attachType"] = (string)reward[0], ["attachValue"] = (long)reward[1], ["attachStack"] = 1 });
				claimed.Add(vipRank);
				return new JsonObject { ["vipEntryReward"] = claimed.DeepClone() };
			});
		}

		/// <summary>The highest vipBonusInfo rank whose needVipPoint the account's points reach.</summary>
		private int VipRank(User user)
		{
			int points = IntOf(user.Doc, "vip");
			return Sheet("vipBonusInfo").Where(r => IntOf(r, "needVipPoint") <= points).Select(r => IntOf(r, "vipRank")).DefaultIfEmpty(0).Max();
		}

		// ---- inventory: sell, lock ---------------------------------------------------------------

		private void AddInventoryRoutes()
		{
			// Sells the items (each {itemId, itemType}) for their table sellingPrice (times the
			// stack for stacked items); a worn or locked item refuses the whole sale.
			Game("inventory/sellMulti", call =>
			{
				List<JsonObject> items = new List<JsonObject>();
				foreach (JsonNode entry in call.Body["items"] as JsonArray ?? new JsonArray())
				{
					JsonObject item = FindItem(call.User, StrOf(entry, "itemId"));
					if (IntOf(item, "locked") != 0 || IsWorn(call.User, StrOf(item, "itemId")))
						throw new GameError("invalidParameter", "item not for sale " + StrOf(item, "itemId"));
					items.Add(item);
				}
				int gold = 0;
				JsonArray deleted = new JsonArray();
				foreach (JsonObject item in items)
				{
					string type = StrOf(item, "itemType");
					int price = IntOf(Row(ItemSheet(type), LongOf(item, "itemCode")), "sellingPrice");
					gold += type == "equip" || type == "skill" ? price : price * Math.Max(1, IntOf(item, "stack"));
					call.User.Items.Remove(item);
					deleted.Add(new JsonObject { ["itemId"] = StrOf(item, "itemId") });
				}
				call.User.Doc["gold"] = IntOf(call.User.Doc, "gold") + gold;
				return new JsonObject
				{
					["itemChanges"] = ItemChanges(delete: deleted),
					["rewardResult"] = RewardResult(call.User, "gold", gold),
				};
			});

			// Fuses equipment (and jewels) into dust: each item ceil(ceil(level / 10) x the grade's
			// fuseItemValue) x its dustRatio (equipGradeInfo, equipInfo), summed per grade (common and
			// rare together) into the dust item of that grade (itemInfo itemType dust). Worn or
			// locked items refuse the whole fusion.
			Game("equip/fuseMulti", call =>
			{
				User me = call.User;
				List<JsonObject> items = new List<JsonObject>();
				foreach (string list in new[] { "items", "jewels" })
					foreach (JsonNode id in call.Body[list] as JsonArray ?? new JsonArray())
						items.Add(FindItem(me, (string)id));
				if (items.Any(i => IntOf(i, "locked") != 0 || IsWorn(me, StrOf(i, "itemId"))))
					throw new GameError("invalidParameter", "item not for fusing");
				Dictionary<string, int> dust = new Dictionary<string, int>();
				JsonArray deleted = new JsonArray();
				foreach (JsonObject item in items)
				{
					JsonNode spec = StrOf(item, "itemType") == "equip" ? Row("equipInfo", LongOf(item, "itemCode")) : null;
					if (spec != null)
					{
						string grade = (StrOf(spec, "equipGrade") ?? "").ToLowerInvariant();
						JsonNode gradeInfo = Sheet("equipGradeInfo").FirstOrDefault(r => (StrOf(r, "code") ?? "").ToLowerInvariant() == grade);
						double levels = Math.Ceiling(IntOf(spec, "equipLevel") * 0.1);
						double value = Math.Ceiling(levels * (gradeInfo != null && gradeInfo["fuseItemValue"] is JsonValue fuse ? fuse.GetValue<double>() : 0));
						string bucket = grade == "rare" ? "common" : grade;
						dust[bucket] = (dust.TryGetValue(bucket, out int had) ? had : 0) + (int)Math.Round(value * IntOf(spec, "dustRatio"));
					}
					me.Items.Remove(item);
					deleted.Add(new JsonObject { ["itemId"] = StrOf(item, "itemId") });
				}
				JsonObject changes = ItemChanges(delete: deleted);
				foreach (KeyValuePair<string, int> made in dust.Where(d => d.Value > 0))
				{
					long code = Sheet("itemInfo").Where(r => StrOf(r, "itemType") == "dust" && (StrOf(r, "grade") ?? "").ToLowerInvariant() == made.Key).Select(r => LongOf(r, "code")).FirstOrDefault();
					if (code == 0)
						continue;
					JsonObject stack = me.Items.OfType<JsonObject>().FirstOrDefault(i => LongOf(i, "itemCode") == code);
					if (stack == null)
						((JsonArray)changes["addItems"]).Add(AddItem(me, "dust", code, made.Value).DeepClone());
					else
					{
						stack["stack"] = IntOf(stack, "stack") + made.Value;
						((JsonArray)changes["updateItems"]).Add(stack.DeepClone());
					}
				}
				return new JsonObject { ["itemChanges"] = changes };
			});

			Game("inventory/lock", call => SetLocked(call.User, call.Str("itemId"), 1));
			Game("inventory/unlock", call => SetLocked(call.User, call.Str("itemId"), 0));
		}

		private JsonObject SetLocked(User user, string itemId, int locked)
		{
			JsonObject item = FindItem(user, itemId);
			item["locked"] = locked;
			return new JsonObject { ["itemChanges"] = ItemChanges(update: new JsonArray(item.DeepClone())) };
		}

		private static JsonObject FindItem(User user, string itemId)
		{
			JsonObject item = user.Items.OfType<JsonObject>().FirstOrDefault(i => StrOf(i, "itemId") == itemId);
			if (item == null)
				throw new GameError("invalidParameter", "no item " + itemId);
			return item;
		}

		/// <summary>
		/// Whether one of the account's heroes wears the item: a slot of the hero (weapon, armor,
		/// cloak...) holding the item's id or the item.
		/// </summary>
		private static bool IsWorn(User user, string itemId)
		{
			return Wearer(user, itemId) != null;
		}

		/// <summary>An itemChanges object as the client reads it, every list present.</summary>
		private static JsonObject ItemChanges(JsonArray add = null, JsonArray update = null, JsonArray delete = null, JsonArray addRelics = null, JsonArray updateRelics = null)
		{
			return new JsonObject
			{
				["addItems"] = add ?? new JsonArray(),
				["updateItems"] = update ?? new JsonArray(),
				["deleteItems"] = delete ?? new JsonArray(),
				["addRelics"] = addRelics ?? new JsonArray(),
				["updateRelics"] = updateRelics ?? new JsonArray(),
			};
		}

		/// <summary>The design table that holds an item type's rows.</summary>
		private static string ItemSheet(string itemType)
		{
			switch (itemType)
			{
			case "equip": return "equipInfo";
			case "skill": return "skillScrollInfo";
			case "relic": return "relicInfo";
			case "luxury": return "luxuryInfo";
			case "soulStone": return "soulStoneInfo";
			default: return "itemInfo";
			}
		}

		/// <summary>The row of a design table by its code (null when absent).</summary>
		private JsonNode Row(string sheet, long code)
		{
			return Sheet(sheet).FirstOrDefault(r => LongOf(r, "code") == code);
		}

		// ---- relics and soul stones --------------------------------------------------------------

		/// <summary>A relic for the account: a new one at level 1, or one more copy of one held.</summary>
		public JsonObject AddRelic(User user, long relicCode)
		{
			JsonObject relic = user.Relics.OfType<JsonObject>().FirstOrDefault(r => LongOf(r, "relicCode") == relicCode);
			if (relic != null)
			{
				relic["stack"] = IntOf(relic, "stack") + 1;
				return relic;
			}
			relic = new JsonObject { ["relicId"] = State.NewId(), ["relicCode"] = relicCode, ["level"] = 1, ["stack"] = 0 };
			user.Relics.Add(relic);
			return relic;
		}

		private void AddRelicAndSoulStoneRoutes()
		{
			// One level up: relicEnhanceInfo's row of the relic's level gives the copies (column of
			// the relic's grade) and gold (<grade>Gold) it takes; copies held are used first, the
			// fortune coins of the grade (itemInfo itemType fortuneCoin) make up the rest.
			Game("relic/enhance", call =>
			{
				User me = call.User;
				JsonObject relic = me.Relics.OfType<JsonObject>().FirstOrDefault(r => StrOf(r, "relicId") == call.Str("relicId"));
				if (relic == null)
					throw new GameError("invalidParameter", "no relic " + call.Str("relicId"));
				string grade = (StrOf(Row("relicInfo", LongOf(relic, "relicCode")), "equipGrade") ?? "common").ToLowerInvariant();
				JsonNode enhance = Sheet("relicEnhanceInfo").FirstOrDefault(r => IntOf(r, "level") == IntOf(relic, "level"));
				if (enhance == null)
					throw new GameError("invalidParameter", "relic at its last level");
				int need = IntOf(enhance, grade);
				int gold = IntOf(enhance, grade + "Gold");
				int copies = Math.Min(need, IntOf(relic, "stack"));
				long coinCode = Sheet("itemInfo").Where(r => StrOf(r, "itemType") == "fortuneCoin" && (StrOf(r, "grade") ?? "").ToLowerInvariant() == grade).Select(r => LongOf(r, "code")).FirstOrDefault();
				JsonObject changes = ItemChanges();
				Pay(me, gold, new[] { (coinCode, need - copies) }, changes);
				relic["stack"] = IntOf(relic, "stack") - copies;
				relic["level"] = IntOf(relic, "level") + 1;
				JsonObject wearer = me.Characters.OfType<JsonObject>().FirstOrDefault(c => StrOf(c, "relic") == StrOf(relic, "relicId"));
				return new JsonObject
				{
					["relic"] = relic.DeepClone(),
					["character"] = wearer == null ? null : wearer.DeepClone(),
					["itemChanges"] = changes,
					["consumeResult"] = ConsumeResult(me, "gold", gold),
				};
			});

			Game("relic/equip", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				string relicId = call.Str("relicId");
				if (!call.User.Relics.OfType<JsonObject>().Any(r => StrOf(r, "relicId") == relicId))
					throw new GameError("invalidParameter", "no relic " + relicId);
				foreach (JsonObject other in call.User.Characters.OfType<JsonObject>().Where(c => StrOf(c, "relic") == relicId))
					other.Remove("relic");
				character["relic"] = relicId;
				return new JsonObject { ["character"] = character.DeepClone() };
			});

			// One level up of a soul stone: soulStoneStackCountInfo (code = the stone's level) gives
			// the soul pieces and gold it takes.
			Game("soulStone/enhance", call =>
			{
				User me = call.User;
				JsonObject stone = FindItem(me, call.Str("soulStoneId"));
				int level = Math.Max(1, IntOf(stone, "level"));
				JsonNode cost = Row("soulStoneStackCountInfo", level);
				if (cost == null)
					throw new GameError("invalidParameter", "soul stone at its last level");
				long pieceCode = me.Items.OfType<JsonObject>().Where(i => StrOf(i, "itemType") == "soulPiece").Select(i => LongOf(i, "itemCode")).FirstOrDefault();
				JsonObject changes = TakeItems(me, pieceCode, IntOf(cost, "stackCount"));
				Spend(me, "gold", IntOf(cost, "cost"));
				stone["level"] = level + 1;
				((JsonArray)changes["updateItems"]).Add(stone.DeepClone());
				return new JsonObject
				{
					["soulStone"] = stone.DeepClone(),
					["itemChanges"] = changes,
					["consumeResult"] = ConsumeResult(me, "gold", IntOf(cost, "cost")),
				};
			});

			// Sets a soul stone into a trinket (the stone names its trinket), or takes it out.
			Game("soulStone/equip", call =>
			{
				JsonObject stone = FindItem(call.User, call.Str("soulStoneId"));
				JsonObject trinket = FindItem(call.User, call.Str("trinketId"));
				foreach (JsonObject other in call.User.Items.OfType<JsonObject>().Where(i => StrOf(i, "trinket") == StrOf(trinket, "itemId")))
					other.Remove("trinket");
				stone["trinket"] = StrOf(trinket, "itemId");
				return TrinketReply(call.User, trinket);
			});

			Game("soulStone/unEquip", call =>
			{
				JsonObject trinket = FindItem(call.User, call.Str("trinketId"));
				foreach (JsonObject stone in call.User.Items.OfType<JsonObject>().Where(i => StrOf(i, "trinket") == StrOf(trinket, "itemId")))
					stone.Remove("trinket");
				return TrinketReply(call.User, trinket);
			});
		}

		private JsonObject TrinketReply(User user, JsonObject trinket)
		{
			JsonArray stones = new JsonArray();
			foreach (JsonObject stone in user.Items.OfType<JsonObject>().Where(i => StrOf(i, "itemType") == "soulStone"))
				stones.Add(stone.DeepClone());
			JsonObject wearer = user.Characters.OfType<JsonObject>().FirstOrDefault(c => c.Any(slot => slot.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.String && (string)v == StrOf(trinket, "itemId")));
			return new JsonObject
			{
				["trinket"] = trinket.DeepClone(),
				["character"] = wearer == null ? null : wearer.DeepClone(),
				["itemChanges"] = ItemChanges(update: stones),
				["consumeResult"] = ConsumeResult(user, "gold", 0),
			};
		}

		/// <summary>
		/// Takes count of an item code from the bag's stacks (a stack used up leaves the bag), or
		/// refuses; the itemChanges tell the client what changed.
		/// </summary>
		private JsonObject TakeItems(User user, long itemCode, int count)
		{
			JsonArray updated = new JsonArray();
			JsonArray deleted = new JsonArray();
			if (count <= 0)
				return ItemChanges();
			NeedItems(user, itemCode, count);
			List<JsonObject> stacks = user.Items.OfType<JsonObject>().Where(i => LongOf(i, "itemCode") == itemCode).ToList();
			foreach (JsonObject stack in stacks)
			{
				int take = Math.Min(count, Math.Max(1, IntOf(stack, "stack")));
				count -= take;
				stack["stack"] = Math.Max(1, IntOf(stack, "stack")) - take;
				if (IntOf(stack, "stack") == 0)
				{
					user.Items.Remove(stack);
					deleted.Add(new JsonObject { ["itemId"] = StrOf(stack, "itemId") });
				}
				else
					updated.Add(stack.DeepClone());
				if (count == 0)
					break;
			}
			return ItemChanges(update: updated, delete: deleted);
		}

		/// <summary>Refuses unless the bag's stacks hold count of an item code.</summary>
		private static void NeedItems(User user, long itemCode, int count)
		{
			if (count > 0 && (itemCode == 0 || user.Items.OfType<JsonObject>().Where(i => LongOf(i, "itemCode") == itemCode).Sum(i => Math.Max(1, IntOf(i, "stack"))) < count))
				throw new GameError("invalidParameter", "not enough of item " + itemCode);
		}

		/// <summary>
		/// A price of gold and items (item code, count), all or nothing: each is checked before any
		/// is taken; what the bag gave goes into changes.
		/// </summary>
		private void Pay(User user, int gold, IEnumerable<(long, int)> items, JsonObject changes)
		{
			List<(long code, int count)> price = items.ToList();
			Afford(user, "gold", gold);
			foreach ((long code, int count) in price)
				NeedItems(user, code, count);
			foreach ((long code, int count) in price)
				MergeChanges(changes, TakeItems(user, code, count));
			Spend(user, "gold", gold);
		}

		// ---- heroes' equipment and skill books -------------------------------------------------

		private void AddHeroEquipAndSkillRoutes()
		{
			// equipEdit {weapon: itemId | null, armor: ...}: what each slot of the hero holds.
			Game("character/equip", call => EditSlots(call, "equipEdit", id => FindItem(call.User, id)));

			// skillEdit {skill0: skillBookId | null, ...}: the books in the hero's three slots.
			Game("character/skill", call => EditSlots(call, "skillEdit", id => FindSkillBook(call.User, id)));

			// A scroll of the bag becomes a level 1 skill book of the hero.
			Game("skill/learn", call =>
			{
				JsonObject scroll = FindItem(call.User, call.Str("itemId"));
				FindCharacter(call.User, call.Str("characterId"));
				JsonNode spec = Row("skillScrollInfo", LongOf(scroll, "itemCode"));
				JsonObject book = new JsonObject
				{
					["skillBookId"] = State.NewId(),
					["userId"] = call.User.UserId,
					["characterId"] = call.Str("characterId"),
					["itemBaseCode"] = LongOf(spec, "baseSkillCode"),
					["itemCode"] = LongOf(scroll, "itemCode"),
					["level"] = 1,
					["exp"] = 0,
				};
				call.User.SkillBooks.Add(book);
				return new JsonObject { ["skillBook"] = book.DeepClone(), ["itemChanges"] = TakeItem(call.User, scroll) };
			});

			// Feeds scrolls to a skill book: each gives its materialExp (half again for the book's
			// school), twice that with a boost; the book's level follows its skillExpTable (the
			// cumulative exp of each level); the cost is that table's cost at the book's level.
			Game("skill/grinding", call =>
			{
				User me = call.User;
				JsonObject book = FindSkillBook(me, call.Str("skillBookId"));
				JsonNode spec = Row("skillScrollInfo", LongOf(book, "itemCode"));
				string table = StrOf(spec, "skillExpTable");
				List<JsonNode> levels = Sheet("skillExpTable").Where(r => StrOf(r, "expType") == table).OrderBy(r => IntOf(r, "level")).ToList();
				int level = IntOf(book, "level");
				int cost = IntOf(levels.FirstOrDefault(r => IntOf(r, "level") == level), "cost");
				List<JsonObject> scrolls = (call.Body["sourceItemIds"] as JsonArray ?? new JsonArray()).Select(id => FindItem(me, (string)id)).ToList();
				int exp = 0;
				foreach (JsonObject scroll in scrolls)
				{
					JsonNode source = Row("skillScrollInfo", LongOf(scroll, "itemCode"));
					exp += StrOf(source, "school") == StrOf(spec, "school") ? (int)(IntOf(source, "materialExp") * 1.5f) : IntOf(source, "materialExp");
				}
				if (call.Bool("useBoost") || call.Bool("useBoostItem"))
					exp *= 2;
				Spend(me, "gold", cost);
				JsonArray deleted = new JsonArray();
				foreach (JsonObject scroll in scrolls)
				{
					me.Items.Remove(scroll);
					deleted.Add(new JsonObject { ["itemId"] = StrOf(scroll, "itemId") });
				}
				int maxLevel = Math.Max(1, IntOf(spec, "maxSkillLevel"));
				book["exp"] = IntOf(book, "exp") + exp;
				JsonNode reached = levels.FirstOrDefault(r => IntOf(book, "exp") < IntOf(r, "exp"));
				book["level"] = Math.Min(maxLevel, reached == null ? maxLevel : IntOf(reached, "level"));
				return new JsonObject
				{
					["skillBook"] = book.DeepClone(),
					["skillBookReward"] = new JsonObject { ["rewardExp"] = exp },
					["itemChanges"] = ItemChanges(delete: deleted),
					["consumeResult"] = ConsumeResult(me, "gold", cost),
				};
			});

			Game("skill/enhance", call => NextGrade(call, false));
			Game("skill/awake", call => NextGrade(call, true));

			// scrollCount scrolls of the grade below (scrollSynthesis row of the target grade and type),
			// the row's synthesis materials ([itemCode, stack]) and synthesisCost gold make one scroll
			// of that grade and type (skillScrollInfo skillGrade and type), drawn at random.
			Game("skill/synthesis", call =>
			{
				User me = call.User;
				int grade = call.Int("targetSkillGrade");
				string type = call.Str("targetSkillType");
				JsonNode row = Sheet("scrollSynthesis").FirstOrDefault(r => IntOf(r, "scrollGrade") == grade && StrOf(r, "type") == type);
				List<JsonObject> sources = (call.Body["sourceSkillId"] as JsonArray ?? new JsonArray()).Select(id => FindItem(me, (string)id)).ToList();
				List<JsonNode> results = Sheet("skillScrollInfo").Where(r => IntOf(r, "skillGrade") == grade && StrOf(r, "type") == type).ToList();
				if (row == null || results.Count == 0 || sources.Count != IntOf(row, "scrollCount")
					|| sources.Any(i => StrOf(i, "itemType") != "skill" || IntOf(Row("skillScrollInfo", LongOf(i, "itemCode")), "skillGrade") != grade - 1))
					throw new GameError("invalidParameter", "no synthesis");
				JsonObject changes = ItemChanges();
				Pay(me, IntOf(row, "synthesisCost"), (row["synthesis"] as JsonArray ?? new JsonArray()).OfType<JsonArray>().Where(e => e.Count > 1).Select(m => ((long)m[0], (int)m[1])), changes);
				foreach (JsonObject source in sources)
					MergeChanges(changes, TakeItem(me, source));
				JsonObject scroll = AddItem(me, "skill", LongOf(results[Random.Shared.Next(results.Count)], "code"), 1);
				((JsonArray)changes["addItems"]).Add(scroll.DeepClone());
				return new JsonObject
				{
					["itemChanges"] = changes,
					["consumeResult"] = ConsumeResult(me, "gold", IntOf(row, "synthesisCost")),
				};
			});
		}

		/// <summary>
		/// A skill book's next grade (its scroll code + 100, at level 1): skill/enhance {skillBookId}
		/// for a book at its last level, paying the scroll's enhanceCost gold and enhancer items;
		/// skill/awake {skillBookId, sourceSkillId[]} for an awakenable book, paying awakenCost
		/// gold and neededScrollCount scrolls.
		/// </summary>
		private JsonObject NextGrade(Call call, bool awake)
		{
			User me = call.User;
			JsonObject book = FindSkillBook(me, call.Str("skillBookId"));
			JsonNode spec = Row("skillScrollInfo", LongOf(book, "itemCode"));
			long nextCode = LongOf(book, "itemCode") + 100;
			if (spec == null || Row("skillScrollInfo", nextCode) == null)
				throw new GameError("invalidParameter", "no next grade for " + LongOf(book, "itemCode"));
			JsonObject changes = ItemChanges();
			int cost;
			if (awake)
			{
				List<JsonObject> sources = (call.Body["sourceSkillId"] as JsonArray ?? new JsonArray()).Select(id => FindItem(me, (string)id)).ToList();
				if (!(spec["awakenable"] is JsonValue able && able.GetValueKind() == System.Text.Json.JsonValueKind.True) || sources.Count != IntOf(spec, "neededScrollCount"))
					throw new GameError("invalidParameter", "cannot awake");
				cost = IntOf(spec, "awakenCost");
				Spend(me, "gold", cost);
				foreach (JsonObject source in sources)
				{
					me.Items.Remove(source);
					((JsonArray)changes["deleteItems"]).Add(new JsonObject { ["itemId"] = StrOf(source, "itemId") });
				}
			}
			else
			{
				if (IntOf(book, "level") < IntOf(spec, "maxSkillLevel"))
					throw new GameError("invalidParameter", "book not at its last level");
				cost = IntOf(spec, "enhanceCost");
				Spend(me, "gold", cost);
				foreach (JsonArray enhancer in (spec["enhancer"] as JsonArray ?? new JsonArray()).OfType<JsonArray>())
				{
					JsonObject taken = TakeItems(me, (long)enhancer[0], (int)enhancer[1]);
					foreach (string list in new[] { "updateItems", "deleteItems" })
						foreach (JsonNode item in ((JsonArray)taken[list]).ToList())
							((JsonArray)changes[list]).Add(item.DeepClone());
				}
			}
			book["itemCode"] = nextCode;
			book["level"] = 1;
			book["exp"] = 0;
			return new JsonObject { ["skillBook"] = book.DeepClone(), ["itemChanges"] = changes, ["consumeResult"] = ConsumeResult(me, "gold", cost) };
		}

		/// <summary>Sets the hero's slots named in the edit object (null empties a slot).</summary>
		private JsonObject EditSlots(Call call, string editKey, Func<string, JsonObject> check)
		{
			JsonObject character = FindCharacter(call.User, call.Str("characterId"));
			foreach (KeyValuePair<string, JsonNode> slot in call.Body[editKey] as JsonObject ?? new JsonObject())
			{
				string id = slot.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)v : null;
				if (id == null)
				{
					character.Remove(slot.Key);
					continue;
				}
				check(id);
				character[slot.Key] = id;
			}
			return new JsonObject { ["character"] = character.DeepClone() };
		}

		private static JsonObject FindSkillBook(User user, string skillBookId)
		{
			JsonObject book = user.SkillBooks.OfType<JsonObject>().FirstOrDefault(b => StrOf(b, "skillBookId") == skillBookId);
			if (book == null)
				throw new GameError("invalidParameter", "no skill book " + skillBookId);
			return book;
		}

		/// <summary>Takes one of a bag item (the last of a stack leaves the bag).</summary>
		private static JsonObject TakeItem(User user, JsonObject item)
		{
			int stack = Math.Max(1, IntOf(item, "stack")) - 1;
			if (stack > 0)
			{
				item["stack"] = stack;
				return ItemChanges(update: new JsonArray(item.DeepClone()));
			}
			user.Items.Remove(item);
			return ItemChanges(delete: new JsonArray(new JsonObject { ["itemId"] = StrOf(item, "itemId") }));
		}

		// ---- shop: heroes, skins, token equipment, nickname ----------------------------------------

		private void AddHeroSkinTokenShopRoutes()
		{
			// A hero not yet owned, at the price shopCharacterPriceInfo gives for the number of heroes
			// owned (gem price, else gold price).
			Game("store/buyCharacter", call =>
			{
				User me = call.User;
				long code = call.Long("characterCode");
				if (me.Characters.OfType<JsonObject>().Any(c => LongOf(c, "characterCode") == code))
					throw new GameError("alreadyBuy", "hero " + code);
				JsonNode price = Sheet("shopCharacterPriceInfo").FirstOrDefault(r => IntOf(r, "count") == me.Characters.Count);
				if (price == null)
					throw new GameError("invalidParameter", "no price for " + me.Characters.Count + " heroes");
				string resource = call.Bool("useGem") ? "gem" : "gold";
				int cost = IntOf(price, resource + "Price");
				Spend(me, resource, cost);
				JsonObject character = AddCharacter(me, code);
				return new JsonObject
				{
					["character"] = character.DeepClone(),
					["skillBook"] = new JsonObject { ["characterId"] = StrOf(character, "characterId"), ["skillBook"] = new JsonArray() },
					["consumeResult"] = ConsumeResult(me, resource, cost),
					["itemChanges"] = ItemChanges(),
				};
			});

			// skinCode is the skinInfo row: its goldAmount buys its skin (skincode) for the account.
			Game("character/skinBuyByGold", call =>
			{
				User me = call.User;
				FindCharacter(me, call.Str("characterId"));
				JsonNode skin = Row("skinInfo", call.Long("skinCode"));
				if (skin == null || IntOf(skin, "goldAmount") <= 0)
					throw new GameError("invalidParameter", "no gold skin " + call.Long("skinCode"));
				JsonArray owned = me.Doc["skinList"] as JsonArray;
				if (owned == null)
					me.Doc["skinList"] = owned = new JsonArray();
				if (owned.Any(c => (long)c == LongOf(skin, "skincode")))
					throw new GameError("alreadyBuy", "skin " + LongOf(skin, "skincode"));
				Spend(me, "gold", IntOf(skin, "goldAmount"));
				owned.Add(LongOf(skin, "skincode"));
				return new JsonObject
				{
					["skinChanges"] = new JsonObject { ["add"] = new JsonArray(LongOf(skin, "skincode")) },
					["consumeResult"] = ConsumeResult(me, "gold", IntOf(skin, "goldAmount")),
				};
			});

			// The hero wears a skin the account owns (by its skin code or its skinInfo row).
			Game("character/skinChange", call =>
			{
				JsonObject character = FindCharacter(call.User, call.Str("characterId"));
				long code = call.Long("skinCode");
				JsonNode row = Row("skinInfo", code);
				long skinCode = row == null ? code : LongOf(row, "skincode");
				JsonArray owned = call.User.Doc["skinList"] as JsonArray ?? new JsonArray();
				if (skinCode != 0 && !owned.Any(c => (long)c == skinCode) && !(row != null && IntOf(row, "goldAmount") == 0 && LongOf(row, "packageCode") == 0))
					throw new GameError("invalidParameter", "skin not owned " + skinCode);
				character["skinCode"] = code;
				return new JsonObject { ["skin"] = code };
			});

			// Token equipment: the shopTokenEquip row (code) takes its tokenAmount of tokenCode and
			// gives its equipCode.
			Game("store/buyEquipByToken", call =>
			{
				JsonNode row = Row("shopTokenEquip", call.Long("code"));
				if (row == null)
					throw new GameError("invalidParameter", "no token equipment " + call.Long("code"));
				JsonObject changes = TakeItems(call.User, LongOf(row, "tokenCode"), IntOf(row, "tokenAmount"));
				((JsonArray)changes["addItems"]).Add(AddItem(call.User, "equip", LongOf(row, "equipCode"), 1).DeepClone());
				return new JsonObject { ["itemChanges"] = changes };
			});

			// Packages are bought with real money: with no paid purchase behind them (this stand-in's
			// store never takes payment) the server refuses, with or without a receipt.
			Game("store/buyPackage", call => { throw new GameError("notMyReceipt", "no paid purchase for " + call.Str("productCode")); });
			Game("store/buyPackageProduct", call => { throw new GameError("notMyReceipt", "no paid purchase for " + call.Str("productCode")); });

			// A new nickname for the gems of the configInfo price that the shop's changeNickName row
			// names.
			Game("store/changeNickname", call =>
			{
				User me = call.User;
				string nickname = call.Str("nickname");
				if (string.IsNullOrEmpty(nickname))
					throw new GameError("invalidParameter", "nickname");
				if (State.FindByNickname(nickname) != null)
					throw new GameError("duplicatedName", nickname);
				JsonNode product = Sheet("shopProductEtcInfo").FirstOrDefault(r => StrOf(r, "productType") == "changeNickName");
				int cost = product == null ? 0 : Config(StrOf(product, "configPrice"), 0);
				Spend(me, "gem", cost);
				me.Nickname = nickname;
				me.Doc["nickname"] = nickname;
				return new JsonObject { ["consumeResult"] = ConsumeResult(me, "gem", cost), ["user"] = new JsonObject { ["nickname"] = nickname } };
			});
		}

		// ---- stamina by FP or potion (the gem ones are EndpointsSquad.cs's) ------------------------

		private void AddStaminaRoutes()
		{
			// A hero's stamina filled for the FP price of the account's VIP rank
			// (vipBonusInfo.freeStaminaRecoverPrice), freeStaminaRecoverCount times a day.
			Game("character/instantStaminaWithFp", call =>
			{
				User me = call.User;
				JsonObject character = FindCharacter(me, call.Str("characterId"));
				JsonNode vip = Sheet("vipBonusInfo").FirstOrDefault(r => IntOf(r, "vipRank") == VipRank(me));
				long dayStart = new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeMilliseconds();
				int used = LongOf(me.Doc, "freeStaminaTimestamp") < dayStart ? 0 : IntOf(me.Doc, "freeStaminaCount");
				if (vip == null || used >= IntOf(vip, "freeStaminaRecoverCount"))
					throw new GameError("invalidParameter", "no FP recharge left today");
				int cost = IntOf(vip, "freeStaminaRecoverPrice");
				Spend(me, "fp", cost);
				me.Doc["freeStaminaCount"] = used + 1;
				me.Doc["freeStaminaTimestamp"] = NowMillis();
				FillStamina(character);
				return new JsonObject
				{
					["consumeResult"] = ConsumeResult(me, "fp", cost),
					["staminaResult"] = new JsonArray(StaminaResult(character)),
					["freeStaminaCount"] = used + 1,
					["freeStaminaTimestamp"] = NowMillis(),
				};
			});

			// A stamina potion of the bag (shopStaminaPotionInfo by itemCode): its amount for one
			// hero (characterId), or for every hero when its effectRange is "all".
			Game("character/instantStaminaWithPotion", call =>
			{
				User me = call.User;
				JsonNode potion = Sheet("shopStaminaPotionInfo").FirstOrDefault(r => LongOf(r, "itemCode") == call.Long("itemCode"));
				if (potion == null)
					throw new GameError("invalidParameter", "no potion " + call.Long("itemCode"));
				List<JsonObject> heroes = StrOf(potion, "effectRange") == "all" ? me.Characters.OfType<JsonObject>().ToList() : new List<JsonObject> { FindCharacter(me, call.Str("characterId")) };
				JsonObject changes = TakeItems(me, call.Long("itemCode"), 1);
				JsonArray staminaResult = new JsonArray();
				foreach (JsonObject hero in heroes)
				{
					hero["lastStamina"] = IntOf(hero, "lastStamina") + IntOf(potion, "amount");
					hero["lastConsumeTimestamp"] = NowMillis();
					staminaResult.Add(StaminaResult(hero));
				}
				return new JsonObject { ["consumeResult"] = ConsumeResult(me, "gold", 0), ["staminaResult"] = staminaResult, ["itemChanges"] = changes };
			});
		}

		// ---- equipment: unbinding ----------------------------------------------------------------

		private void AddUnbindRoutes()
		{
			// Frees a bound item (bindState 1) not worn by a hero, for the gem cost of its grade
			// (the equipGradeInfo row whose code is the grade: clearBindType "gem", clearBindCost).
			Game("equip/unbind", call =>
			{
				User me = call.User;
				JsonObject item = FindItem(me, call.Str("itemId"));
				if (IntOf(item, "bindState") != 1 || IsWorn(me, StrOf(item, "itemId")))
					throw new GameError("invalidParameter", "item not unbindable " + StrOf(item, "itemId"));
				string grade = (StrOf(Row("equipInfo", LongOf(item, "itemCode")), "equipGrade") ?? "").ToLowerInvariant();
				JsonNode gradeInfo = Sheet("equipGradeInfo").FirstOrDefault(r => (StrOf(r, "code") ?? "").ToLowerInvariant() == grade);
				int cost = gradeInfo != null && StrOf(gradeInfo, "clearBindType") == "gem" ? IntOf(gradeInfo, "clearBindCost") : 0;
				Spend(me, "gem", cost);
				item["bindState"] = 0;
				item.Remove("bindId");
				return new JsonObject { ["consumeResult"] = ConsumeResult(me, "gem", cost), ["itemChanges"] = ItemChanges(update: new JsonArray(item.DeepClone())) };
			});
		}

		// ---- the abyss ---------------------------------------------------------------------------

		private void AddAbyssRoutes()
		{
			// Entering with heroes of the account: a new run id, the party, and the account's abyss
			// record (its checkpoint floor is where the run starts).
			Game("abyss/enter", call =>
			{
				JsonArray party = new JsonArray();
				foreach (JsonNode id in call.Body["characters"] as JsonArray ?? new JsonArray())
					party.Add(StrOf(FindCharacter(call.User, (string)id), "characterId"));
				if (party.Count == 0)
					throw new GameError("invalidParameter", "no party");
				call.User.Abyss["isTrying"] = call.Bool("isTrying") ? 1 : 0;
				return new JsonObject
				{
					["dungeonId"] = State.NewId(),
					["timestamp"] = NowMillis(),
					["charList"] = party,
					["abyss"] = call.User.Abyss.DeepClone(),
				};
			});
		}

		// ---- jewels (luxury items) in equipment, and their combining ------------------------------

		private void AddJewelRoutes()
		{
			// A jewel of the bag set into an equipment item (its jewelCode), for the fusion gold of
			// the jewel's type and grade (luxuryAdvanceInfo luxuryFusionGold); a jewel already in it
			// goes back to the bag. equip/jewel is the older jewel table's (jewelInfo jewelFusionCost).
			Game("luxury/equip", call => SetJewel(call, call.Long("luxuryCode"), "luxuryInfo"));
			Game("equip/jewel", call => SetJewel(call, call.Long("jewelCode"), "jewelInfo"));

			// Takes the jewel out of an equipment item back into the bag, for its clear gem cost
			// (luxuryAdvanceInfo luxuryClearBindGem).
			Game("luxury/unEquip", call =>
			{
				User me = call.User;
				JsonObject equip = FindItem(me, call.Str("equipId"));
				long code = LongOf(equip, "jewelCode");
				if (code <= 0)
					throw new GameError("invalidParameter", "no jewel in " + StrOf(equip, "itemId"));
				int cost = IntOf(JewelLevel(code), "luxuryClearBindGem");
				Spend(me, "gem", cost);
				equip.Remove("jewelCode");
				return JewelReply(me, equip, JewelBack(me, code, null, "luxury"), "gem", cost);
			});

			// Combines luxuryAdvanceValue jewels of a code (times amount) into as many of its
			// advanceCode, for luxuryAdvanceGold gold each.
			Game("luxury/enhance", call =>
			{
				User me = call.User;
				long code = call.Long("luxuryCode");
				JsonNode spec = Row("luxuryInfo", code);
				JsonNode level = JewelLevel(code);
				int times = Math.Max(1, call.Int("amount"));
				if (spec == null || LongOf(spec, "advanceCode") <= 0 || level == null)
					throw new GameError("invalidParameter", "jewel " + code + " does not advance");
				int cost = IntOf(level, "luxuryAdvanceGold") * times;
				JsonObject changes = TakeItems(me, code, IntOf(level, "luxuryAdvanceValue") * times);
				Spend(me, "gold", cost);
				JsonObject made = me.Items.OfType<JsonObject>().FirstOrDefault(i => LongOf(i, "itemCode") == LongOf(spec, "advanceCode"));
				if (made == null)
					((JsonArray)changes["addItems"]).Add(AddItem(me, "luxury", LongOf(spec, "advanceCode"), times).DeepClone());
				else
				{
					made["stack"] = IntOf(made, "stack") + times;
					((JsonArray)changes["updateItems"]).Add(made.DeepClone());
				}
				return new JsonObject { ["itemChanges"] = changes, ["consumeResult"] = ConsumeResult(me, "gold", cost) };
			});
		}

		private JsonObject SetJewel(Call call, long code, string sheet)
		{
			User me = call.User;
			JsonObject equip = FindItem(me, call.Str("equipId"));
			int cost = sheet == "jewelInfo" ? IntOf(Row("jewelInfo", code), "jewelFusionCost") : IntOf(JewelLevel(code), "luxuryFusionGold");
			JsonObject changes = TakeItems(me, code, 1);
			Spend(me, "gold", cost);
			long old = LongOf(equip, "jewelCode");
			if (old > 0)
				JewelBack(me, old, changes, sheet == "jewelInfo" ? "jewel" : "luxury");
			equip["jewelCode"] = code;
			return JewelReply(me, equip, changes, "gold", cost);
		}

		/// <summary>The luxuryAdvanceInfo row of a jewel's type and grade (luxuryInfo).</summary>
		private JsonNode JewelLevel(long code)
		{
			JsonNode spec = Row("luxuryInfo", code);
			return spec == null ? null : Sheet("luxuryAdvanceInfo").FirstOrDefault(r => IntOf(r, "luxuryType") == IntOf(spec, "luxuryType") && IntOf(r, "luxuryGrade") == IntOf(spec, "luxuryGrade"));
		}

		/// <summary>One jewel of a code back into the bag (onto its stack if there is one).</summary>
		private JsonObject JewelBack(User user, long code, JsonObject changes, string itemType)
		{
			changes = changes ?? ItemChanges();
			JsonObject stack = user.Items.OfType<JsonObject>().FirstOrDefault(i => LongOf(i, "itemCode") == code);
			if (stack == null)
				((JsonArray)changes["addItems"]).Add(AddItem(user, itemType, code, 1).DeepClone());
			else
			{
				stack["stack"] = IntOf(stack, "stack") + 1;
				((JsonArray)changes["updateItems"]).Add(stack.DeepClone());
			}
			return changes;
		}

		/// <summary>
		/// The reply of a jewel change: the equipment item in itemChanges (as "updateItems", and as
		/// "update", the list the jewel requests rebuild the item from), its wearer, the cost.
		/// </summary>
		private JsonObject JewelReply(User user, JsonObject equip, JsonObject changes, string resource, int cost)
		{
			((JsonArray)changes["updateItems"]).Add(equip.DeepClone());
			changes["update"] = new JsonArray(equip.DeepClone());
			JsonObject wearer = user.Characters.OfType<JsonObject>().FirstOrDefault(c => c.Any(slot => slot.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.String && (string)v == StrOf(equip, "itemId")));
			return new JsonObject
			{
				["itemChanges"] = changes,
				["consumeResult"] = ConsumeResult(user, resource, cost),
				["character"] = wearer == null ? null : wearer.DeepClone(),
			};
		}
	}
}
