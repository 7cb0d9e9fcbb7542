/*
 * Caches the game's static spec tables by sheet name and parses them lazily. Raw sheet text comes
 * in through AddPreLoadBuffer, which stores it either as per-code object strings (skill sheets
 * that split cleanly) or as one parsed JSON array. The GetData overloads turn buffered rows into
 * StaticSpecData objects on demand and move them into the CorgiStaticDataOrig store. All the typed
 * lookups read through GetData. FinishProcessNew or FinishProcessBinary then initialises the
 * parsed rows and builds the custom dungeon data that GetMap needs.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;

using Corgi;
using Corgi.Spec;

using ProtoBuf;

public class CorgiStaticData : Singleton<CorgiStaticData>, ICorgiInit
{
	/// <summary>
	/// Parsed rows keyed by sheet name; every buffered row ends up here once GetData parses it.
	/// </summary>
	private CorgiStaticDataOrig _Data;
	/// <summary>
	/// Holds data built after loading; only the "dungeon" key is set, by LoadCustomData.
	/// </summary>
	private Dictionary<string, StaticSpecData> _CustomData;

	/// <summary>
	/// Sheet names that CollectDataStringBuffer never splits, and the only names besides "lang_"
	/// ones whose raw JSON GetPreLoadBuffer hands back.
	/// </summary>
	private HashSet<string> _DataJsonBufferFilter = new HashSet<string>();
	/// <summary>
	/// Whole sheets as JSON arrays waiting to be parsed; GetData(name) drains and removes a sheet,
	/// GetData(name, code) takes out one row at a time.
	/// </summary>
	public Dictionary<string, JSONObject> _DataJsonBuffer = new Dictionary<string, JSONObject>();
	public Dictionary<string, string> _DataBinaryBuffer = new Dictionary<string, string>();
	/// <summary>
	/// Skill sheets split into per-code raw object text, so one row can be parsed without parsing
	/// the whole sheet.
	/// </summary>
	private Dictionary<string, Dictionary<long, string>> _DataStringBuffer = new Dictionary<string, Dictionary<long, string>>();

	/// <summary>
	/// Token separators for CollectDataStringBuffer, so a piece's first two tokens are the first
	/// key and its value.
	/// </summary>
	private char[] delimiters = new char[] { ',', '{', '}', ':', '"' };

	CorgiSpecSerializer _Serializer = new CorgiSpecSerializer();

	public CorgiStaticData()
	{
		_Data = new CorgiStaticDataOrig();
		_CustomData = new Dictionary<string, StaticSpecData>();

		_DataJsonBufferFilter.Add("skillScrollInfo");
		_DataJsonBufferFilter.Add("shopTokenEquip");
		_DataJsonBufferFilter.Add("shopGachaPriceInfo");
		_DataJsonBufferFilter.Add("shopTokenTierText");
		_DataJsonBufferFilter.Add("shopTokenTierText");
		_DataJsonBufferFilter.Add("configInfo");
		_DataJsonBufferFilter.Add("characterInfo");
	}

	void ICorgiInit.Awake()
	{
	}

	void ICorgiInit.Start()
	{
	}

	void ICorgiInit.Update()
	{
	}

	void ICorgiInit.Destroy()
	{
	}

	public CorgiStaticDataOrig GetOrig()
	{
		return _Data;
	}

	/// <summary>
	/// Splits a skill sheet into per-row strings keyed by code and returns true if at least one row
	/// was stored. It returns false for filtered names, for names without "skill" or with "lang",
	/// and when any row does not start with a "code" key. In that last case the partial entry is
	/// dropped, and AddPreLoadBuffer then keeps the whole sheet as JSON. A value with no '{' leaves
	/// an empty entry behind and also returns false.
	/// </summary>
	bool CollectDataStringBuffer(KeyValuePair<string, string> keyValue)
	{
		string[] split = null;

		if (_DataJsonBufferFilter.Contains(keyValue.Key))
		{
			return false;
		}

		// Any earlier split of the same sheet is discarded, so reloading a sheet replaces it.
		if (keyValue.Key.Contains("skill") && !keyValue.Key.Contains("lang"))
		{
			if (_DataStringBuffer.ContainsKey(keyValue.Key))
			{
				_DataStringBuffer.Remove(keyValue.Key);
			}

			_DataStringBuffer.Add(keyValue.Key, new Dictionary<long, string>());

			bool isSuccess = false;
			// Splitting on '{' drops the braces and leaves the text before the first object at
			// index 0, so the loop starts at 1. Example: [{"code":101,"x":5},{"code":102,"x":7}
			// gives the pieces [ and "code":101,"x":5}, and so on.
			string[] splitValueString = keyValue.Value.Split(new char[] { '{' });
			for (int i = 1; i < splitValueString.Length; ++i)
			{
				string value = splitValueString[i];

				if (value[0] != '{')
				{
					value = value.Insert(0, "{");
				}

				// After the brace is put back and the comma is trimmed, piece 1 becomes
				// {"code":101,"x":5}, and its tokens are code, 101, x, 5.
				value = value.TrimEnd(new char[] { ',' });
				split = value.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

				if (split[0] != "code")
				{
					_DataStringBuffer.Remove(keyValue.Key);
					return false;
				}

				long code = long.Parse(split[1]);

				// A repeated code makes Add throw; the exception is swallowed, so the first row
				// with that code is kept.
				try
				{
					_DataStringBuffer[keyValue.Key].Add(code, value);
				}
				catch (Exception ex)
				{
				}
				isSuccess = true;
			}

			if (isSuccess == true)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the value of the first configInfo row with a matching name, or -1 when the sheet or
	/// the name is missing.
	/// </summary>
	public int GetConfig(string name)
	{
		List<StaticSpecData> list = GetData("configInfo");
		if (list == null)
		{
			return -1;
		}

		foreach (StaticSpecData data in list)
		{
			SpecConfig config = data as SpecConfig;
			if (config == null)
			{
				continue;
			}

			if (config.name == name)
			{
				return config.value;
			}
		}

		return -1;
	}

	public long[] GetConfigArray(string name)
	{
		List<StaticSpecData> list = GetData("configinfoArray");
		if (list == null)
		{
			return null;
		}

		foreach (SpecConfigArray config in list)
		{
			if (config == null)
			{
				continue;
			}

			if (config.name == name)
			{
				return config.value;
			}
		}

		return null;
	}

	/// <summary>
	/// Copies the matching row's values into a new list, so callers can change it freely; the list
	/// is empty when nothing matches.
	/// </summary>
	public List<long> GetConfigList(string name)
	{
		List<long> returnList = new List<long>();
		List<StaticSpecData> list = GetData("configinfoArray");
		if (list == null)
		{
			return returnList;
		}

		foreach (SpecConfigArray config in list)
		{
			if (config == null)
			{
				continue;
			}

			if (config.name == name)
			{
				foreach (long var in config.value)
				{
					returnList.Add(var);
				}

				break;
			}
		}

		return returnList;
	}

	public long[] GetConfigCharEnhance(string strKey)
	{
		List<StaticSpecData> list = GetData("configCharacterEnhance");
		if (list == null)
		{
			return null;
		}

		foreach (SpecConfigCharacterEnhance config in list)
		{
			if (config == null)
			{
				continue;
			}

			if (config.strKey == strKey)
			{
				return config.aValue;
			}
		}

		return null;
	}

	/// <summary>
	/// Matches on the first dungeon code in each group's list; other codes in the group are not
	/// checked.
	/// </summary>
	public SpecDungeonGroupInfo GetHeroicGroupInfo(long heroicDungeonCode)
	{
		List<StaticSpecData> list = GetData("heroicDungeonGroupInfo");
		if (list == null)
		{
			return null;
		}

		foreach (SpecDungeonGroupInfo heroicGroupinfo in list)
		{
			if (heroicGroupinfo == null)
			{
				continue;
			}

			if (heroicGroupinfo.dungeonCodeList[0] == heroicDungeonCode)
			{
				return heroicGroupinfo;
			}
		}

		return null;
	}

	public SpecExploreInfo GetExploreInfo(long code)
	{
		List<StaticSpecData> list = GetData("exploreInfo");
		if (list == null)
		{
			return null;
		}

		foreach (SpecExploreInfo exploreInfo in list)
		{
			if (exploreInfo == null)
			{
				continue;
			}

			if (exploreInfo.code == code)
			{
				return exploreInfo;
			}
		}

		return null;
	}

	public bool IsHeroicDungeonGroupCode(long dungeonGroupCode)
	{
		List<StaticSpecData> list = GetData("heroicDungeonGroupInfo");
		if (list == null)
		{
			return false;
		}

		foreach (SpecDungeonGroupInfo dungeonGroupInfo in list)
		{
			if (dungeonGroupInfo.Code == dungeonGroupCode)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Needs LoadCustomData to have stored "dungeon" first; without it, the dictionary lookup
	/// throws.
	/// </summary>
	public SpecDungeon.DungeonSpecMap GetMap(long mapCode)
	{
		SpecDungeon dungeon = _CustomData["dungeon"] as SpecDungeon;
		return dungeon.GetMapInfo(mapCode);
	}

	/// <summary>
	/// Only replaces an existing row. GetData first pulls that row out of the buffers, then the new
	/// row, parsed into a fresh object of the same DataType, is appended at the end of the sheet
	/// list. Codes that are not found add nothing.
	/// </summary>
	public void ReplaceData(string name, long code, JSONObject jsonData)
	{
		StaticDataType type;

		StaticSpecData data = GetData(name, code);
		if (data != null)
		{
			type = data.DataType;
			_Data[name].Remove(data);
			StaticSpecData newData = CorgiData.GetInstance(type);
			if (newData != null)
			{
				newData.Parse(jsonData);
				_Data[name].Add(newData);
			}
		}
	}

	/// <summary>
	/// Finds the SpecStatValue row whose statType equals the given string. If none is found, it
	/// adds a new row typed by the sheet name. GetData(name) has already drained the buffers, so
	/// _Data[name] exists whenever the list is not null.
	/// </summary>
	public void ReplaceData(string name, string code, JSONObject jsonData)
	{
		StaticDataType type;

		StaticSpecData data = null;

		List<StaticSpecData> specStatValueList = GetData(name);
		if (specStatValueList == null)
		{
			Debug.Log(name);
			return;
		}

		foreach (StaticSpecData read in specStatValueList)
		{
			if (read is SpecStatValue)
			{
				SpecStatValue specStatValue = (SpecStatValue)read;
				if (specStatValue.statType == code)
				{
					data = read;
					break;
				}

			}
		}

		if (data != null)
		{
			type = data.DataType;
			_Data[name].Remove(data);
			StaticSpecData newData = CorgiData.GetInstance(type);
			if (newData != null)
			{
				newData.Parse(jsonData);
				_Data[name].Add(newData);
			}
		}
		else
		{
			type = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);
			StaticSpecData newData = CorgiData.GetInstance(type);
			if (newData != null)
			{
				newData.Parse(jsonData);
				_Data[name].Add(newData);
			}
		}
	}

	/// <summary>
	/// Looks in the string buffer first, then the JSON buffer, then the parsed store. A row taken
	/// from either buffer is removed there and appended to _Data, so it is parsed only once.
	/// </summary>
	public StaticSpecData GetData(string name, long code)
	{
		// collect unprocessed string data.
		if (_DataStringBuffer.ContainsKey(name))
		{
			if (_DataStringBuffer[name].ContainsKey(code))
			{
				JSONObject jsonData = new JSONObject(_DataStringBuffer[name][code]);
				// The sheet name must match a StaticDataType member, ignoring case; Enum.Parse
				// throws otherwise.
				StaticDataType type = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);
				StaticSpecData data = CorgiData.GetInstance(type);
				data.Parse(jsonData);

				if (!_Data.ContainsKey(name))
				{
					List<StaticSpecData> newList = new List<StaticSpecData>();
					newList.Add(data);
					_Data.Add(name, newList);
				}
				else
				{
					_Data[name].Add(data);
				}

				_DataStringBuffer[name].Remove(code);
				return data;
			}
			
		}

		// collect unprocessed json data.
		if (_DataJsonBuffer.ContainsKey(name))
		{
			// Rows that were already parsed are searched first. A code of -1 is skipped, so those
			// rows are never returned by code.
			if (_Data.ContainsKey(name))
			{
				foreach (StaticSpecData read in _Data[name])
				{
					if (read.code == -1)
					{
						continue;
					}

					if (read.code == code)
					{
						return read;
					}
				}
			}

			StaticDataType type = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);
			StaticSpecData data = CorgiData.GetInstance(type);

			if (data == null)
			{
				return null;
			}

			// The row's code is read with the key the spec type names (CodeKey). The loop returns
			// right after removing the row, so changing the list does not break the iteration.
			foreach (JSONObject jsonData in _DataJsonBuffer[name].list)
			{
				long jsonCode = CorgiJson.ParseLong(jsonData, data.CodeKey);
				if (jsonCode == code)
				{
					data.Parse(jsonData);

					if (!_Data.ContainsKey(name))
					{
						List<StaticSpecData> newList = new List<StaticSpecData>();
						newList.Add(data);
						_Data.Add(name, newList);
						_DataJsonBuffer[name].list.Remove(jsonData);
					}
					else
					{
						_Data[name].Add(data);
						_DataJsonBuffer[name].list.Remove(jsonData);
					}

					return data;
				}
			}

			// Once a sheet is in the JSON buffer, a missing code returns null here and the parsed
			// store is not searched.
			return null;
		}

		return _Data.GetData(name, code);
	}

	public T GetData<T>(string name, long code) where T : StaticSpecData
	{
		return GetData(name, code) as T;
	}

	/// <summary>
	/// Parses every buffered row of the sheet into _Data and removes the sheet from both buffers,
	/// so later calls return the stored list directly. Returns null when the sheet was never
	/// loaded.
	/// </summary>
	public List<StaticSpecData> GetData(string name)
	{
		// collect unprocessed string data.
		if (_DataStringBuffer.ContainsKey(name))
		{
			Dictionary<long, string> valueStringMap = _DataStringBuffer[name];
			foreach (KeyValuePair<long, string> valueString in valueStringMap)
			{
				long code = valueString.Key;
				JSONObject jsonData = new JSONObject(valueString.Value);
				StaticDataType type = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);
				StaticSpecData data = CorgiData.GetInstance(type);
				data.Parse(jsonData);

				if (!_Data.ContainsKey(name))
				{
					List<StaticSpecData> newList = new List<StaticSpecData>();
					newList.Add(data);
					_Data.Add(name, newList);
				}
				else
				{
					_Data[name].Add(data);
				}
			}

			_DataStringBuffer.Remove(name);
		}

		// collect unprocessed json data.
		if (_DataJsonBuffer.ContainsKey(name))
		{
			foreach (JSONObject jsonData in _DataJsonBuffer[name].list)
			{
				StaticDataType type = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);
				StaticSpecData data = CorgiData.GetInstance(type);

				// Rows whose type has no instance from CorgiData.GetInstance are skipped, and the
				// buffer is still removed.
				if (data == null)
				{
					continue;
				}

				data.Parse(jsonData);
				if (!_Data.ContainsKey(name))
				{
					List<StaticSpecData> newList = new List<StaticSpecData>();
					newList.Add(data);
					_Data.Add(name, newList);
				}
				else
				{
					_Data[name].Add(data);
				}
			}

			_DataJsonBuffer.Remove(name);
		}

		if (!_Data.ContainsKey(name))
		{
			return null;
		}

		return _Data[name];
	}

	public SpecShopTokenEquipInfo GetShopTokenEquipData(int tier, EquipType equipType, CharacterType charType)
	{
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return null;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			// Returns the first row that matches tier, equip type and character;
			// GetShopTokenEquipDataList returns all of them.
			if (info.tier == tier && info.equipType == equipType && info.enableChar.Contains(charType))
			{
				return info;
			}
		}

		return null;
	}

	public SpecShopTokenEquipInfo GetSpecShopTokenEquipInfo(long tokenCode, EquipType equipType, CharacterType charType)
	{
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return null;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tokenCode == tokenCode && info.equipType == equipType && info.enableChar.Contains(charType))
			{
				return info;
			}
		}

		return null;
	}

	public List<SpecShopTokenEquipInfo> GetShopTokenEquipDataList(int tier, EquipType equipType, CharacterType charType)
	{
		List<SpecShopTokenEquipInfo> returnList = new List<SpecShopTokenEquipInfo>();
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return returnList;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tier == tier && info.equipType == equipType && info.enableChar.Contains(charType))
			{
				returnList.Add(info);
			}
		}

		return returnList;
	}

	public SpecShopTokenEquipInfo GetSpecShopTokenEquipInfo(int tier, EquipType equipType, CharacterType charType, int group)
	{
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return null;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tier == tier && info.equipType == equipType && info.enableChar.Contains(charType) && info.group == group)
			{
				return info;
			}
		}

		return null;
	}

	/// <summary>
	/// Collects distinct group numbers for the tier and character in first-seen order, whatever the
	/// equip type.
	/// </summary>
	public List<int> GetShopTokenEquipGroupList(int tier, CharacterType charType)
	{
		List<int> returnList = new List<int>();
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return returnList;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tier == tier && info.enableChar.Contains(charType))
			{
				bool isSame = false;
				foreach (int group in returnList)
				{
					if (group == info.group)
					{
						isSame = true;
						break;
					}
				}

				if (isSame == false)
				{
					returnList.Add(info.group);
				}
			}
		}

		return returnList;
	}

	/// <summary>
	/// Same as GetShopTokenEquipGroupList, but collects distinct token codes.
	/// </summary>
	public List<long> GetShopTokenEquipTokenCodeList(int tier, CharacterType charType)
	{
		List<long> returnList = new List<long>();
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return returnList;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tier == tier && info.enableChar.Contains(charType))
			{
				bool isSame = false;
				foreach (long tokenCode in returnList)
				{
					if (tokenCode == info.tokenCode)
					{
						isSame = true;
						break;
					}
				}

				if (isSame == false)
				{
					returnList.Add(info.tokenCode);
				}
			}
		}

		return returnList;
	}

	/// <summary>
	/// Returns the largest row count over equip type values 0 to 6, leaving out SPECIAL_BOOK, not
	/// the sum. Example: counts 3, 5 and 2 give 5.
	/// </summary>
	public int GetShopTokenEquipDataCount(int tier, CharacterType charType)
	{
		int totalCount = 0;
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return totalCount;
		}

		for (int i = 0; i <= 6; ++i)
		{
			EquipType equipType = (EquipType)i;
			if (equipType == EquipType.SPECIAL_BOOK)
			{
				continue;
			}

			List<SpecShopTokenEquipInfo> info = Instance.GetShopTokenEquipDataList(tier, equipType, charType);

			if (info != null)
			{
				totalCount = Math.Max(totalCount, info.Count);
			}
		}

		return totalCount;
	}

	/// <summary>
	/// Highest tier among the token equip rows open to the character, 0 when it has none.
	/// </summary>
	public int GetMaxTier(CharacterType charType)
	{
		int maxTier = 0;
		List<StaticSpecData> list = GetData("shopTokenEquip");
		if (list == null)
		{
			return maxTier;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenEquipInfo info = di as SpecShopTokenEquipInfo;
			if (info != null && info.enableChar.Contains(charType))
			{
				maxTier = Math.Max(maxTier, info.tier);
			}
		}

		return maxTier;
	}

	public SpecShopTokenTierTextInfo GetShopTokenTierText(int tier, CharacterType charType)
	{
		string sheetName = "shopTokenTierText";

		List<StaticSpecData> list = GetData(sheetName);
		if (list == null)
		{
			return null;
		}

		foreach (StaticSpecData di in list)
		{
			SpecShopTokenTierTextInfo info = di as SpecShopTokenTierTextInfo;
			if (info == null)
			{
				continue;
			}

			if (info.tier == tier && info.enableChar.Contains(charType))
			{
				return info;
			}
		}

		return null;
	}

	public int GetShopGachaPrice(string name)
	{
		string sheetName = "shopGachaPriceInfo";

		List<StaticSpecData> list = GetData(sheetName);
		if (list == null)
		{
			return -1;
		}

		foreach (SpecShopGachaPriceInfo config in list)
		{
			if (config == null)
			{
				continue;
			}

			if (config.name == name)
			{
				return config.value;
			}
		}

		return -1;
	}

	/// <summary>
	/// Unlike the guarded lookups above, this one and the next few iterate the list without a null
	/// check. A missing sheet therefore throws instead of returning null.
	/// </summary>
	public SpecSmeltInfo GetSmeltInfo(int smeltCount)
	{
		List<StaticSpecData> smeltInfoList = GetData("smeltInfo");
		foreach (StaticSpecData _data in smeltInfoList)
		{
			SpecSmeltInfo smeltInfo = _data as SpecSmeltInfo;
			if (smeltInfo.code == smeltCount)
			{
				return smeltInfo;
			}
		}
		return null;
	}

	public SpecEquipGradeInfo GetEquipGradeInfo(EquipGrade grade)
	{
		List<StaticSpecData> _data = GetData("equipGradeInfo");
		foreach (StaticSpecData read in _data)
		{
			SpecEquipGradeInfo info = read as SpecEquipGradeInfo;
			if (info.grade == grade)
			{
				return info;
			}
		}
		return null;
	}

	public SpecEnchanceStatInfo GetEnhanceStatInfo(int equiplevel)
	{
		List<StaticSpecData> _data = GetData("enchanceStatInfo");
		foreach (StaticSpecData read in _data)
		{
			SpecEnchanceStatInfo info = read as SpecEnchanceStatInfo;
			if (info.level == equiplevel)
			{
				return info;
			}
		}
		return null;
	}

	public SpecEquipSubTypeInfo GetEquipSubTypeInfo(EquipSubType equipSubType)
	{
		List<StaticSpecData> _data = GetData("equipSubTypeInfo");
		foreach (StaticSpecData read in _data)
		{
			SpecEquipSubTypeInfo info = read as SpecEquipSubTypeInfo;
			if (info.subType == equipSubType)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// A count beyond the number of rows returns the last row. Example: with 10 rows, count 11
	/// returns index 9. A count equal to the row count is looked up by code.
	/// </summary>
	public SpecSmeltResetInfo GetSmeltResetInfo(int count)
	{
		List<StaticSpecData> smeltResetList = GetData("smeltResetInfo");
		if (count > smeltResetList.Count)
		{
			SpecSmeltResetInfo _Info = smeltResetList[smeltResetList.Count - 1] as SpecSmeltResetInfo;
			return _Info;
		}

		foreach (StaticSpecData _data in smeltResetList)
		{
			SpecSmeltResetInfo smeltInfo = _data as SpecSmeltResetInfo;
			if (smeltInfo.code == count)
			{
				return smeltInfo;
			}
		}
		return null;
	}

	public SpecSmeltStatInfo GetSmeltStatInfo(int itemlevel)
	{
		List<StaticSpecData> _data = GetData("smeltStatInfo");
		foreach (StaticSpecData read in _data)
		{
			SpecSmeltStatInfo info = read as SpecSmeltStatInfo;
			if (info.level == itemlevel)
			{
				return info;
			}
		}
		return null;
	}

	public SpecEquipBonusStatInfo GetBonusStatInfo(int itemlevel)
	{
		List<StaticSpecData> _data = GetData("equipBonusStatInfo");
		foreach (StaticSpecData read in _data)
		{
			SpecEquipBonusStatInfo info = read as SpecEquipBonusStatInfo;
			if (info.level == itemlevel)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Tries one sheet per EffectType member, in enum order, and returns the first hit. The sheet
	/// name is the member name with its first letter lower-cased plus "EffectObjectInfo", so a
	/// member named Abc gives abcEffectObjectInfo.
	/// </summary>
	public SpecSkillEffectObjectInfo GetSkillEffectObjectList(long code)
	{
		StaticSpecData dungeonBGInfo = null;

		foreach (EffectType effectType in Enum.GetValues(typeof(EffectType)))
		{
			string et = effectType.ToString();
			string sheetName = null;

			if (!String.IsNullOrEmpty(et))
			{
				if (et.Length == 1)
				{
					sheetName = et.ToLower();
				}
				else if (et.Length > 1)
				{
					sheetName = CorgiString.Format("{0}{1}", et.Substring(0, 1).ToLower(), et.Substring(1));
				}
			}

			string otherSheetName = CorgiString.Format("{0}EffectObjectInfo", sheetName);

			dungeonBGInfo = GetData(otherSheetName, code);
			if (dungeonBGInfo != null)
			{
				return dungeonBGInfo as SpecSkillEffectObjectInfo;
			}
		}

		return null;
	}

	public SpecDungeonBGInfo GetDungeonBGInfo(string dungeonBGName)
	{
		List<StaticSpecData> _data = GetData(CorgiSheet.DUNGEON_BG_INFO);
		foreach (StaticSpecData read in _data)
		{
			SpecDungeonBGInfo info = read as SpecDungeonBGInfo;
			if (info != null)
			{
				if (info.background == dungeonBGName)
				{
					return info;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// True only when the config value is exactly 1; a missing config gives -1 and so false.
	/// </summary>
	public bool UseAdditionalLevel()
	{
		return Instance.GetConfig("useAdditionalLevel") == 1;
	}

	/// <summary>
	/// Counts 0 to 3 map to the first to fourth price; any other count, including negatives, uses
	/// the fifth.
	/// </summary>
	public int GetContinueGem(int continueCount)
	{
		int continuGem = -1;
		switch (continueCount)
		{
			case 0:
				continuGem = GetConfig("stageContinueFirstConsumingGem");
				break;
			case 1:
				continuGem = GetConfig("stageContinueSecondConsumingGem");
				break;
			case 2:
				continuGem = GetConfig("stageContinueThirdConsumingGem");
				break;
			case 3:
				continuGem = GetConfig("stageContinueFourthConsumingGem");
				break;
			default:
				continuGem = GetConfig("stageContinueFifthConsumingGem");
				break;
		}

		return continuGem;
	}

	/// <summary>
	/// Price rows are numbered from 1, so gachaCount 0 reads the row with count 1.
	/// </summary>
	public int GetGoldGachaPrice(int gachaCount)
	{
		List<StaticSpecData> spec = GetData("shopGoldPriceInfo");

		foreach (StaticSpecData data in spec)
		{
			SpecShopGoldPriceInfo info = data as SpecShopGoldPriceInfo;
			if (info == null)
			{
				continue;
			}

			if (info.count == (gachaCount + 1))
			{
				return info.price;
			}
		}

		return -1;
	}

	/// <summary>
	/// The base amount is the item amount of the row whose modifier is 1; -1 if there is none.
	/// </summary>
	public int GetGoldGachaBaseAmount()
	{
		List<StaticSpecData> spec = GetData("shopGoldGachaInfo");

		foreach (StaticSpecData data in spec)
		{
			SpecShopGoldGachaInfo info = data as SpecShopGoldGachaInfo;
			if (info == null)
			{
				continue;
			}

			if (info.amountModifier == 1)
			{
				return info.itemAmount;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns -1 when the sheet has no gold gacha rows.
	/// </summary>
	public int GetGoldGachaMaxModifier()
	{
		int maxModifier = -1;

		List<StaticSpecData> spec = GetData("shopGoldGachaInfo");

		foreach (StaticSpecData data in spec)
		{
			SpecShopGoldGachaInfo info = data as SpecShopGoldGachaInfo;
			if (info == null)
			{
				continue;
			}

			if (info.amountModifier > maxModifier)
			{
				maxModifier = info.amountModifier;
			}
		}

		return maxModifier;
	}

	public List<SpecAbyssBGInfo> GetAbyssBGInfos()
	{
		List<SpecAbyssBGInfo> returnList = new List<SpecAbyssBGInfo>();
		List<StaticSpecData> list = GetData("abyssBGInfo");
		if (list == null)
		{
			return returnList;
		}

		foreach (StaticSpecData di in list)
		{
			SpecAbyssBGInfo info = di as SpecAbyssBGInfo;
			returnList.Add(info);
		}

		return returnList;
	}

	/// <summary>
	/// stageRange holds an inclusive [min, max] floor range; the first range that contains the
	/// floor wins.
	/// </summary>
	public SpecAbyssBGInfo GetAbyssBGInfo(int i_nFloor)
	{
		List<SpecAbyssBGInfo> list = GetAbyssBGInfos();
		foreach (SpecAbyssBGInfo info in list)
		{
			int n_nMinFloor = info.stageRange[0];
			int n_nMaxFloor = info.stageRange[1];

			if (n_nMinFloor <= i_nFloor && i_nFloor <= n_nMaxFloor)
			{
				return info;
			}
		}

		return null;
	}

	/// <summary>
	/// Reports whether a row exists without parsing anything: it checks parsed rows (skipping code
	/// -1), then the string buffer, then the JSON buffer's "code" fields.
	/// </summary>
	public bool IsExist(string name, long code)
	{
		if (_Data.ContainsKey(name))
		{
			List<StaticSpecData> list = _Data[name];
			foreach (StaticSpecData read in list)
			{
				if (read.code == -1)
				{
					continue;
				}

				if (read.code == code)
				{
					return true;
				}
			}
		}

		if (_DataStringBuffer.ContainsKey(name) && _DataStringBuffer[name].ContainsKey(code))
		{
			return true;
		}


		if (_DataJsonBuffer.ContainsKey(name))
		{
			foreach (JSONObject jsonData in _DataJsonBuffer[name].list)
			{
				long jsonCode = CorgiJson.ParseLong(jsonData, "code");
				if (jsonCode == code)
				{
					return true;
				}
			}
		}

		return false;
	}

	// calculate checksum like nodejs.
	string CalculateChecksum(string str)
	{
		// MD5 of the ASCII bytes, written as 32 lowercase hex digits; characters outside ASCII are
		// encoded as '?' before hashing.
		StringBuilder sb = new StringBuilder();
		byte[] targetBytes = Encoding.ASCII.GetBytes(str);
		byte[] hashData = new MD5CryptoServiceProvider().ComputeHash(targetBytes);
		for (int i = 0; i < hashData.Length; i++)
		{
			sb.Append(hashData[i].ToString("x2"));
		}

		return sb.ToString();
	}

	/// <summary>
	/// Builds the dungeon data only when a mapInfo sheet exists; GetData here also forces mapInfo
	/// to be parsed.
	/// </summary>
	public void LoadCustomData()
	{
		List<StaticSpecData> list = Instance.GetData("mapInfo");
		if (list == null)
		{
			return;
		}
		
		SpecDungeon data = new SpecDungeon();
		data.Load();
		_CustomData.Remove("dungeon");
		_CustomData["dungeon"] = data;
	}

	/// <summary>
	/// Each JSON row with a numeric "code" replaces an existing row by code. A row with a string
	/// "code" replaces or adds a stat value row. Rows with no "code" are skipped.
	/// </summary>
	public void LoadLocalJsonData(KeyValuePair<string, string> keyValue, int revision)
	{
		String key = keyValue.Key;
		JSONObject json = new JSONObject(keyValue.Value);
		foreach (JSONObject list in json.list)
		{			
			if (CorgiJson.IsValidLong(list, "code"))
			{				
				long code = CorgiJson.ParseLong(list, "code");
				ReplaceData(key, code, list);
			}
			else if (CorgiJson.IsValidString(list, "code"))
			{				
				String code = CorgiJson.ParseString(list, "code");
				ReplaceData(key, code, list);
			}
		}
	}

	/// <summary>
	/// Tries the per-code string split first; otherwise the whole sheet replaces any earlier JSON
	/// buffer entry under that name.
	/// </summary>
	public void AddPreLoadBuffer(KeyValuePair<string, string> keyValue)
	{
		if (CollectDataStringBuffer(keyValue))
		{
			return;
		}

		if (_DataJsonBuffer.ContainsKey(keyValue.Key))
		{
			_DataJsonBuffer.Remove(keyValue.Key);
		}

		JSONObject json = new JSONObject(keyValue.Value);
		_DataJsonBuffer.Add(keyValue.Key, json);
	}

	public JSONObject GetPreLoadBuffer(DataStatus status)
	{
		if (!_DataJsonBuffer.ContainsKey(status.name))
		{
			return null;
		}

		JSONObject json = _DataJsonBuffer[status.name];
		if (json == null)
		{
			return null;
		}

		// Raw JSON is handed out only for filtered sheets and language sheets; other names return
		// null even when buffered.
		if (_DataJsonBufferFilter.Contains(status.name) || status.name.Contains("lang_"))
		{
			return json;
		}

		return null;
	}

	/// <summary>
	/// Initialises every row already in _Data with both orig stores, then calls OnComplete, then
	/// builds the dungeon data. Rows still waiting in the buffers are not visited.
	/// </summary>
	public void FinishProcessNew(List<DataStatus> dataStatusList)
	{
		foreach (List<StaticSpecData> list in _Data.Values)
		{
			foreach (StaticSpecData data in list)
			{
				data.Init(Instance.GetOrig(), Singleton<CorgiStaticStringData>.Instance.GetOrig());
				data.OnComplete();
			}
		}

		LoadCustomData();
	}

	public void FinishProcessBinary()
	{
		foreach (List<StaticSpecData> list in _Data.Values)
		{
			foreach (StaticSpecData data in list)
			{
				data.Init(Instance.GetOrig(), Singleton<CorgiStaticStringData>.Instance.GetOrig());
				data.OnComplete();
			}
		}

		LoadCustomData();
	}

	/// <summary>
	/// Opens path/name and reads it through the stream overload; the sheet name doubles as the file
	/// name.
	/// </summary>
	public void Deserialize(string path, string name)
	{
		string fileName = path + "/" + name;
		using (Stream stream = File.Open(fileName, FileMode.Open))
		{
			Deserialize(stream, name);
			stream.Close();
		}
	}

	/// <summary>
	/// Loads a sheet only if its name is not already stored, so an earlier load wins. IOException
	/// is swallowed and leaves the sheet absent.
	/// </summary>
	public void Deserialize(Stream stream, string name)
	{
		try
		{
			if (!_Data.ContainsKey(name))
			{
				_Data.Add(name, (List<StaticSpecData>)_Serializer.Deserialize(stream, null, typeof(List<StaticSpecData>)));
			}
		}
		catch (IOException)
		{
		}
	}

	public void ClearSpec(string name)
	{
		_Data.ClearSpec(name);
	}
}
