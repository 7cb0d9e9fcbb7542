/*
 * Holds the game-side data records for a player and related entries: per-unit aggro and battle
 * totals, the player profile filled from a server JSON payload, weekly ranking rows, three
 * inventory item kinds backed by static item specs, and equipment stat entries.
 * User.InitObject(json) runs Load and then InitState. Load reads scalar fields from the nested
 * "user" object, then the top-level "characters" array and guild fields, and resolves the flagship
 * character last, because that lookup searches the character list Load has just filled. The item
 * classes fetch their SpecItemInfo from the "itemInfo" static table by code, and SubStatInfo
 * computes its value from a base plus percentage rolls.
 */
using Corgi;
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
	/// <summary>
	/// Because this is a struct, setting Aggro or calling OnDestroy on a copy taken from a list or
	/// property changes only that copy, not the stored element.
	/// </summary>
	[Serializable] public struct UnitAggro
	{
		public int Aggro { get { return _aggro; } set { _aggro = value; } }
		public IUnit Unit { get { return _unit; } }

		private int _aggro;
		private IUnit _unit;

		public UnitAggro(int aggro, IUnit unit)
		{
			_aggro = aggro;
			_unit = unit;
		}

		public void OnDestroy()
		{
			_unit = null;
		}
	}

	/// <summary>
	/// Per-unit battle counters start at zero and only grow through the Add methods; nothing here
	/// clamps or resets them.
	/// </summary>
	[Serializable] public class UnitBattleRecordInfo
	{
		private int _accDamage = 0;
		private int _highDamage = 0;
		private int _accHeal = 0;
		private int _deathCount = 0;
		private int _hitDamage = 0;

		public UnitBattleRecordInfo(){}

		public int AccDamage { get { return _accDamage; } }
		public int AccHeal { get { return _accHeal; } }
		public int HighDamage { get { return _highDamage; } }
		public int DeathCount { get { return _deathCount; } }
		public int HitDamage { get { return _hitDamage; } }

		/// <summary>
		/// Adds to the running total and keeps the largest single value passed in. For example, 30,
		/// then 50, then 20 gives AccDamage 100 and HighDamage 50.
		/// </summary>
		public void AddAccDamage(int damage)
		{
			_accDamage += damage;
			if (_highDamage < damage)
			{
				_highDamage = damage;
			}
		}

		public void AddAccHeal(int heal)
		{
			_accHeal += heal;
		}

		/// <summary>
		/// Hit damage is a separate total: it does not feed AccDamage or HighDamage.
		/// </summary>
		public void AddHitDamage(int damage)
		{
			_hitDamage += damage;
		}

		public void AddDeathCount()
		{
			_deathCount++;
		}
	}

	public class User : IGameObject
	{
		public string guildName { get { return m_guildName; } }
		public int guildIconCode { get { return m_guildIconCode; } }
		public int guildRank { get { return m_guildRank; } }

		public string Id { get { return _id; } }
		/// <summary>
		/// Code is fixed at -1; a user is identified by the string Id read from "userId".
		/// </summary>
		public long Code { get { return -1; } }
		public string Nickname { get { return _nickname; } }
		public int TitleCode { get { return _titleCode; } set { _titleCode = value; } }
		public int Gold { get { return _gold; } }
		public int Gem { get { return _gem; } }
		public int Fp { get { return _fp; } set { _fp = value; } }
		public int VipPoint { get { return _vipPoint; } }
		public long LastActiveTimestamp { get { return _lastActiveTimestamp; } }
		public string GuildId { get { return _guildId; } }
		public List<DungeonProcess> DungeonProcessList { get { return _dungeonProcessList; } }
		public string StatusMessage { get { return _statusMessage; } set { _statusMessage = value; } }

		/// <summary>
		/// Counts the entries in _friendList, which is separate from FriendMaxCount.
		/// </summary>
		public int FriendCount { get { return _friendList.Count; } }
		public int FriendMaxCount { get { return _friendMaxCount; } set { _friendMaxCount = value; } }

		public List<CharacterItem> CharList { get { return _charList; } }
		public CharacterItem FlagShipChar { get { return _flagshipChar; } }

		public Mailbox Mailbox { get { return _mailbox; } }
		
		public SkillAlmanac SkillAlmanac { get { return _skillAlmanac; } }
		public Achievement Achievement { get { return _achievement; } }

		/// <summary>
		/// Kept as "Unknown" unless the payload's guildInfo has a valid name.
		/// </summary>
		private string m_guildName = "Unknown";

		private string _id;

		// Private
		private string _nickname;
		private int _titleCode;
		private int _inventoryMaxCount = 0;
		private int _friendMaxCount = 0;
		private int _gold;
		private int _gem;
		private int _fp;
		private int _vipPoint;
		/// <summary>
		/// Filled from the "lastConnectCheckTimestamp" key.
		/// </summary>
		private long _lastDungeonClearTimestamp;
		private long _lastActiveTimestamp;

		// Guild
		private string _guildId;
		private int m_guildIconCode;
		private int m_guildRank;
		
		// Social
		private string _statusMessage;

		// Character list
		private List<CharacterItem> _charList = new List<CharacterItem>();
		private CharacterItem _flagshipChar;
		
		// Friend list
		private List<int> _friendList = new List<int>();
		
		// Sub object
		private Mailbox _mailbox = new Mailbox();
		private List<DungeonProcess> _dungeonProcessList = new List<DungeonProcess>();
		private List<TermDungeonInfo> _termDungeonList = new List<TermDungeonInfo>();
		private List<PeriodicDungeonInfo> _periodicDungeonList = new List<PeriodicDungeonInfo>();

		private SkillAlmanac _skillAlmanac = new SkillAlmanac();
		private Achievement _achievement = new Achievement();

		/// <summary>
		/// Short-circuits: InitState runs only if Load succeeded, and either failure returns false.
		/// </summary>
		public bool InitObject(JSONObject json)
		{
			if (!Load(json))
				return false;

			if (!InitState())
				return false;

			return true;
		}

		/// <summary>
		/// Load(long) returns false, so this overload returns false without reaching InitState.
		/// </summary>
		public bool InitObject(long code)
		{
			if (!Load(code))
				return false;

			if (!InitState())
				return false;

			return true;
		}

		/// <summary>
		/// Scalar profile fields come from json["user"], but characters, guildInfo and guildRank
		/// are read from the top-level json.
		/// </summary>
		public bool Load(JSONObject json)
		{
			JSONObject streamSub;
			string flagshipCharStr;

			// Without a "user" field the method returns before any field is touched.
			if (!json.HasField("user"))
				return false;

			streamSub = json.GetField("user");

			_id = CorgiJson.ParseString(streamSub, "userId");
			_nickname = CorgiJson.ParseString(streamSub, "nickname");
			_titleCode = CorgiJson.ParseInt(streamSub, "titleCode");
			_inventoryMaxCount = CorgiJson.ParseInt(streamSub, "inventoryMaxCount");
			_friendMaxCount = CorgiJson.ParseInt(streamSub, "friendMaxCount");
			_gold = CorgiJson.ParseInt(streamSub, "gold");
			_gem = CorgiJson.ParseInt(streamSub, "gem");
			_vipPoint = CorgiJson.ParseInt(streamSub, "vip");
			_lastDungeonClearTimestamp = CorgiJson.ParseLong(streamSub, "lastConnectCheckTimestamp");
			_lastActiveTimestamp = CorgiJson.ParseLong(streamSub, "lastActiveTimestamp");

			_guildId = CorgiJson.ParseString(streamSub, "guildId");
			
			// A missing status message falls back to the localized default string.
			_statusMessage = CorgiJson.ParseString(streamSub, "statusMsg");
			if (_statusMessage == null)
				_statusMessage = GameDataString.GetString("DefaultPlayerStatusMsg");
			
			flagshipCharStr = CorgiJson.ParseString(streamSub, "flagShipCharacter");

			// The id and nickname checks come after the scalar fields are assigned, so a failed
			// load can leave those fields partly filled.
			if (_id == null)
				return false;

			if (_nickname == null)
				return false;

			JSONObject charJson;
			string charId;
			long charCode;
			CharacterItem character;
			// Only entries with characterCode > 0 become CharacterItem objects. An entry whose
			// InitObject fails is skipped without failing the load, and new characters are
			// appended to whatever _charList already holds.
			foreach (JSONObject itor in CorgiJson.ParseArray(json, "characters"))
			{
				charJson = itor;
			
				charId = CorgiJson.ParseString(charJson, "characterId");
				charCode = CorgiJson.ParseLong(charJson, "characterCode");

				if (charCode > 0)
				{
					character = new CharacterItem(true);
					if (!character.InitObject(charJson))
						continue;

					_charList.Add(character);
				}
			}

			JSONObject guildInfoField;
			// guildInfo is optional, and each guild field is overwritten only when its value is
			// valid.
			guildInfoField = json.GetField("guildInfo");
			if (guildInfoField != null)
			{
				if (CorgiJson.IsValidString(guildInfoField, "name"))
					m_guildName = CorgiJson.ParseString(guildInfoField, "name");
				if (CorgiJson.IsValidInt(guildInfoField, "iconCode"))
					m_guildIconCode = CorgiJson.ParseInt(guildInfoField, "iconCode");
			}

			// "guildRank" wins over "rankerGuildRank"; with neither present the previous value (0
			// by default) stays.
			if (CorgiJson.IsValidInt(json, "guildRank"))
				m_guildRank = CorgiJson.ParseInt(json, "guildRank");
			else if (CorgiJson.IsValidInt(json, "rankerGuildRank"))
				m_guildRank = CorgiJson.ParseInt(json, "rankerGuildRank");

			// Must run after the character loop, since GetCharacter searches _charList. An unknown
			// or missing id trips the assert and leaves the flagship null.
			SetFlagShipCharacter(flagshipCharStr);

			return true;
		}

		public bool Load(long code)
		{
			return false;
		}

		/// <summary>
		/// No post-load work is needed, so it reports success.
		/// </summary>
		public bool InitState()
		{
			return true;
		}
	
		/// <summary>
		/// Linear scan with no early exit, so if two characters share an Id the last one wins. It
		/// asserts on a miss and then returns null.
		/// </summary>
		public CharacterItem GetCharacter(string characterId)
		{
			CharacterItem findChar = null;
		
			foreach (CharacterItem itor in _charList)
			{
				if (itor.Id == characterId)
					findChar = itor;
			}
		
			DebugUtils.Assert(findChar != null);
		
			return findChar;
		}
	
		public void SetFlagShipCharacter(string characterId)
		{
			_flagshipChar = GetCharacter(characterId);
		}

		/// <summary>
		/// Virtual no-op that subclasses can override for cleanup.
		/// </summary>
		public virtual void OnDestroy()
		{
		}
	}

	/// <summary>
	/// One ranking row parsed from JSON; many fields are public and written directly by Load.
	/// </summary>
	public class WeeklyRankInfo
	{
		public string guildName { get { return _guildName; } }
		public int guildIconCode { get { return _guildIconCode; } }
		public string GuildId { get { return _guildId; } }
		public int guildRank { get { return m_guildRank; } }

		public long SkinCode { get { return _skinCode; } }

		public long _rankingCode;
		public string _rankerId;
		public string _rankerNickName;
		public int _rankerScore;
		public int _userRank;
		public int _userScore;
		public long _rankerCharacterCode;
		public int _rankerCharacterGrade;
		public int _rankerCharacterLevel;
		private long _skinCode;
		protected string _guildName;
		protected int _guildIconCode;
		private string _guildId;
		private int m_guildRank;

		public bool Load(JSONObject json)
		{
			_rankingCode = CorgiJson.ParseLong(json, "rankingCode");
			_rankerId = CorgiJson.ParseString(json, "rankerId");
			_rankerNickName = CorgiJson.ParseString(json, "rankerNickname");
			_rankerScore = CorgiJson.ParseInt(json, "rankerScore");
			_userRank = CorgiJson.ParseInt(json, "userRank");
			_userScore = CorgiJson.ParseInt(json, "userScore");
			_rankerCharacterCode = CorgiJson.ParseLong(json, "rankerCharacterCode");
			_rankerCharacterGrade = CorgiJson.ParseInt(json, "rankerCharacterGrade");
			_rankerCharacterLevel = CorgiJson.ParseInt(json, "rankerCharacterLevel");
			// Prefers the unprefixed key and falls back to the "ranker" key. Icon code and guild
			// rank below follow the same pattern.
			if (CorgiJson.IsValidString(json, "guildName"))
				_guildName = CorgiJson.ParseString(json, "guildName");
			else if (CorgiJson.IsValidString(json, "rankerGuildName"))
				_guildName = CorgiJson.ParseString(json, "rankerGuildName");
			if (CorgiJson.IsValidInt(json, "guildIconCode"))
				_guildIconCode = CorgiJson.ParseInt(json, "guildIconCode");
			else if (CorgiJson.IsValidInt(json, "rankerGuildIconCode"))
				_guildIconCode = CorgiJson.ParseInt(json, "rankerGuildIconCode");

			// These two checks are independent, so when both keys are valid "rankerGuildId" is the
			// one kept.
			if (CorgiJson.IsValidString(json, "guildId"))
				_guildId = CorgiJson.ParseString(json, "guildId");
			if (CorgiJson.IsValidString(json, "rankerGuildId"))
				_guildId = CorgiJson.ParseString(json, "rankerGuildId");
			
			if (CorgiJson.IsValidInt(json, "guildRank"))
				m_guildRank = CorgiJson.ParseInt(json, "guildRank");
			else if (CorgiJson.IsValidInt(json, "rankerGuildRank"))
				m_guildRank = CorgiJson.ParseInt(json, "rankerGuildRank");

			// The skin code stays 0 unless a valid long is present.
			if (CorgiJson.IsValidLong(json, "rankerSkinCode"))
				_skinCode = CorgiJson.ParseLong(json, "rankerSkinCode");

			// Always reports success; absent keys leave whatever the CorgiJson parsers return.
			return true;
		}
	}

	/// <summary>
	/// Boost item whose display text and price come from the SpecItemInfo that Load stores.
	/// </summary>
	public class BoostItem : InventoryItem<SpecItemInfo>
	{
		public override string Name { get { return _spec.name; } }
		public override string IconName { get { return _spec.iconName; } }

		public override string Desc { get { return _spec.desc; } }
		/// <summary>
		/// Localized info is keyed by the lowercased item type name, e.g. InventoryItemType.Boost
		/// gives "boost".
		/// </summary>
		public override string Info { get { return Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.itemInfo, _itemType.ToString().ToLower()); } }
		
		public int SellingPrice { get { return _spec.sellingPrice; } }

		public BoostItem()
		{
			_itemType = InventoryItemType.Boost;
		}

		/// <summary>
		/// Rejects a non-positive code or a code missing from the "itemInfo" table with an assert
		/// and false. On success it stores only the spec.
		/// </summary>
		public override bool Load(long code)
		{
			SpecItemInfo spec;

			if (code <= 0)
			{
				DebugUtils.Assert(false);
				return false;
			}

			spec = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", code);
			if (spec == null)
			{
				DebugUtils.Assert(false);
				return false;
			}

			_spec = spec;

			return true;
		}

		public override bool InitState()
		{
			return true;
		}
	}

	public class DustItem : InventoryItem<SpecItemInfo>
	{
		public override string Name { get { return _spec.name; } }
		public override string IconName { get { return _spec.iconName; } }

		public override string Desc { get { return _spec.desc; } }
		public override string Info { get { return Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.itemInfo, _itemType.ToString().ToLower()); } }

		public int SellingPrice { get { return _spec.sellingPrice; } }

		public DustItem()
		{
			_itemType = InventoryItemType.Dust;
		}

		/// <summary>
		/// Same validation as the other item kinds, but on success it records the code in _code as
		/// well as the spec.
		/// </summary>
		public override bool Load(long code)
		{
			SpecItemInfo spec;

			if (code <= 0)
			{
				DebugUtils.Assert(false);
				return false;
			}

			spec = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", code);
			if (spec == null)
			{
				DebugUtils.Assert(false);
				return false;
			}

			_code = code;
			_spec = spec;

			return true;
		}

		public override bool InitState()
		{
			return true;
		}
	}

	public class EnhancerItem : InventoryItem<SpecItemInfo>
	{
		public override string Name { get { return _spec.name; } }
		public override string IconName { get { return _spec.iconName; } }

		public override string Desc { get { return _spec.desc; } }
		public override string Info { get { return Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.itemInfo, _itemType.ToString().ToLower()); } }

		public int SellingPrice { get { return _spec.sellingPrice; } }

		public EnhancerItem()
		{
			_itemType = InventoryItemType.Enhancer;
		}

		/// <summary>
		/// Validates the code against the "itemInfo" table like the other item kinds and stores
		/// only the spec on success.
		/// </summary>
		public override bool Load(long code)
		{
			SpecItemInfo spec;

			if (code <= 0)
			{
				DebugUtils.Assert(false);
				return false;
			}

			spec = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", code);
			if (spec == null)
			{
				DebugUtils.Assert(false);
				return false;
			}

			_spec = spec;

			return true;
		}

		public override bool InitState()
		{
			return true;
		}
	}

	/// <summary>
	/// Plain stat type and value pair.
	/// </summary>
	public class MainStatInfo
	{
		public StatType statType;
		public int statValue;
	}

	/// <summary>
	/// A stat with a base value plus a list of percentage rolls applied on top of it.
	/// </summary>
	public class SubStatInfo
	{
		public StatType statType;
		public int smeltCount;
		public List<int> statValueList = new List<int>();

		public int BaseStatValue
		{
			get
			{
				return _baseStatValue;
			}
		}

		/// <summary>
		/// Each roll is a percentage of the base, truncated to int on its own and summed. For
		/// example, base 25 with rolls [10, 20] gives 2 + 5, so 32, and base 25 with [10] gives 2.5
		/// truncated to 2, so 27. A null or empty list returns the base unchanged.
		/// </summary>
		public int StatValue
		{
			get
			{
				int randSum = 0;
				if (statValueList != null && statValueList.Count > 0)
				{
					for (int i = 0; i < statValueList.Count; i++)
					{
						randSum += (int)(_baseStatValue * (statValueList[i] * 0.01f));
					}
				}
				return _baseStatValue + randSum;
			}
		}

		/// <summary>
		/// Replaces only the base; the existing rolls then scale from the new base the next time
		/// StatValue is read.
		/// </summary>
		public void SetStatValue(int statValue)
		{
			_baseStatValue = statValue;
		}

		private int _baseStatValue;
	}
}
