// Stand-in for the game's server: the screens of mail and friends, the lobby's status message
// and VIP reward, the inventory's selling, locking and fusing, equipping, jewels, soul stones,
// relics, skill books, the skin and token shops, rankings, boss raids and the abyss. Each answer
// is derived from the account's state (User.Doc, the heroes and items of EndpointsUi1.cs, the
// mails here) and from the design tables of the data set.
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
	}

	public partial class Server
	{
		private void RegisterUi2Endpoints()
		{
			RegisterMailEndpoints();
			RegisterFriendEndpoints();
			RegisterLobbyEndpoints();
			RegisterInventoryEndpoints();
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

		private void RegisterMailEndpoints()
		{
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
					throw new GameError("alreadyReceivedReward", "nothing to receive");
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
		/// Gives the mails' attachments: currencies into the account (rewardResult), items into the
		/// bag (itemChanges.addItems); each mail is marked received and read.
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
					reward = RewardResult(user, type, (int)value);
				}
				else
					addItems.Add(AddItem(user, type, value, stack).DeepClone());
				mail["attachGet"] = 1;
				mail["isRead"] = 1;
				mail["attachGetTime"] = DateTime.UtcNow.ToString("o");
			}
			if (reward != null)
				result["rewardResult"] = reward;
			if (addItems.Count > 0)
				result["itemChanges"] = ItemChanges(add: addItems);
		}

		// ---- friends (the lists are EndpointsUi1.cs's FriendIds / FriendRequestedIds) --------

		private void RegisterFriendEndpoints()
		{
			Game("friend/accept", call =>
			{
				User from = State.FindUser(call.Str("userId"));
				if (from == null || !call.User.FriendRequestedIds.Remove(from.UserId))
					throw new GameError("invalidParameter", "no request from " + call.Str("userId"));
				if (call.User.FriendIds.Count >= IntOf(call.User.Doc, "friendMaxCount"))
					throw new GameError("friendMaxCount", "friend list full");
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
						["characterInfo"] = other.Characters[0].DeepClone(),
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

		private void RegisterLobbyEndpoints()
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
					throw new GameError("alreadyReceivedReward", "vip " + vipRank);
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

		private void RegisterInventoryEndpoints()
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
			return user.Characters.OfType<JsonObject>().Any(c => c.Any(slot => slot.Key != "characterId" &&
				(slot.Value is JsonValue v && v.GetValueKind() == System.Text.Json.JsonValueKind.String && (string)v == itemId
				|| slot.Value is JsonObject o && StrOf(o, "itemId") == itemId)));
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
	}
}
