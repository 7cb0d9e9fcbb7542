/*
 * Shop static records: each fills its fields from one JSON object in Parse and then returns
 * whatever the base StaticSpecData.Parse gives for the same object. Each constructor tags the
 * record with the shopInfo category and its own data type, and fields marked ProtoMember are
 * serialized by protobuf-net. Display text is not stored on the record. Each property getter looks
 * it up from stringTable, using the record's code and a key, every time it is read. Some getters
 * return fixed fallback text when the lookup gives null, and others return null as is.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	// StaticDataType.shopProductEtcInfo
	[Serializable, ProtoContract]
	public class SpecShopProductEtcInfo : StaticSpecData
	{
		[ProtoMember(2)] public string productType;
		[ProtoMember(3)] public string configPrice;

		public SpecShopProductEtcInfo() 
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopProductEtcInfo;
		}
		
		/// <summary>
		/// Both keys are read as raw strings, so configPrice stays text and is never converted to a
		/// number here.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{ 
			productType = CorgiJson.ParseString(obj, "productType");
			configPrice = CorgiJson.ParseString(obj, "configPrice");
			return base.Parse(obj);
		}

		/// <summary>
		/// Returns fixed text when the string table has no entry, so the UI never receives null
		/// from this getter.
		/// </summary>
		public string desc {
			get {
				var ret = stringTable.GetString(LangStringType.shopProductEtcInfo, "desc", code);
				if (null == ret)
					return "Invalid ShopProductGem Desc";
				return ret;
			}
		}

		/// <summary>
		/// Unlike desc, this getter has no fallback and returns null when no label exists, so
		/// callers must handle null.
		/// </summary>
		public string label {
			get {
				var ret = stringTable.GetString(LangStringType.shopProductEtcInfo, "label", code);
				return ret;
			}
		}
	
	}
	
	/// <summary>
	/// Gem product record: amounts and flags come from JSON, and every piece of text, including the
	/// price, comes from the string table under the shopProductGemInfo type.
	/// </summary>
	[Serializable, ProtoContract]
	public class SpecShopProductGemInfo : StaticSpecData
	{
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int productCode;
		[ProtoMember(4)] public int gemAmount;
		[ProtoMember(5)] public bool monthlyProduct;
		[ProtoMember(6)] public string productSprite;
		[ProtoMember(7)] public int bonusAmount;
		[ProtoMember(8)] public int firstBonusAmount;
		[ProtoMember(9)] public int dailyGemAmount;
		[ProtoMember(10)] public string inAppID;

		public SpecShopProductGemInfo() 
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopProductGemInfo;
		}
		
		/// <summary>
		/// name is cleared and never read from JSON. productCode and gemAmount are always read.
		/// Each other key overwrites its field only when present and valid, so on a new instance a
		/// missing key leaves 0, false or null. The JSON keys "bonus" and "firstBonus" fill
		/// bonusAmount and firstBonusAmount.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{ 
			name = null;
			productCode = CorgiJson.ParseInt(obj, "productCode");
			gemAmount = CorgiJson.ParseInt(obj, "gemAmount");
			if (CorgiJson.IsValid(obj, "bonus"))
				bonusAmount = CorgiJson.ParseInt(obj, "bonus");
			if (CorgiJson.IsValid(obj, "firstBonus"))
				firstBonusAmount = CorgiJson.ParseInt(obj, "firstBonus");
			if (CorgiJson.IsValid(obj, "dailyGemAmount"))
				dailyGemAmount = CorgiJson.ParseInt(obj, "dailyGemAmount");
			if (CorgiJson.IsValidBool(obj, "monthlyProduct"))
				monthlyProduct = CorgiJson.ParseBool(obj, "monthlyProduct");
			if (CorgiJson.IsValidString(obj, "productSprite"))
				productSprite = CorgiJson.ParseString(obj, "productSprite");
			if (CorgiJson.IsValidString(obj, "inAppID")) {
				inAppID = CorgiJson.ParseString(obj, "inAppID");
			}

			return base.Parse(obj);
		}

		public string desc{
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "desc", code);
				if (null == ret)
					return "Invalid ShopProductGem Desc";
				return ret;
			}
		}

		public string firstDesc{
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "firstDesc", code);
				if (null == ret)
					return "Invalid ShopProductGem firstDesc";
				return ret;
			}
		}

		public string shortDesc{
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "shortDesc", code);
				if (null == ret)
					return "Invalid ShopProductGem shortDesc";
				return ret;
			}
		}

		public string firstShortDesc{
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "firstShortDesc", code);
				if (null == ret)
					return "Invalid ShopProductGem firstShortDesc";
				return ret;
			}
		}
		public string info {
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "info", code);
				// The fallback adds the code so the missing entry can be traced. For code 1001 it
				// gives "Invalid ShopProductGem info : 1001".
				return ret != null ? ret : "Invalid ShopProductGem info : " + code.ToString();
			}
		}
		public string firstInfo {
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "firstInfo", code);
				return ret != null ? ret : "Invalid ShopProductGem firstInfo : " + code.ToString();
			}
		}

		/// <summary>
		/// The price is display text from the string table, not a computed value. A missing entry
		/// yields the string "-1" rather than null.
		/// </summary>
		public string priceString{
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "price", code);
				if (null == ret)
					return "-1";
				return ret;
			}
		}

		public string bonusText {
			get {
				// No fallback here, and the same holds for firstBonusText: a missing entry returns
				// null.
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "bonus", code);
				return ret;
			}
		}

		public string firstBonusText {
			get {
				var ret = stringTable.GetString(LangStringType.shopProductGemInfo, "firstBonus", code);
				return ret;
			}
		}
	}

	// StaticDataType.shopTokenEquip
	[Serializable, ProtoContract]
	public class SpecShopTokenEquipInfo : StaticSpecData
	{
		[ProtoMember(2)] public int tier;
		[ProtoMember(3)] public long tokenCode;
		[ProtoMember(4)] public int tokenAmount;
		[ProtoMember(5)] public EquipType equipType;
		[ProtoMember(6)] public long equipCode;
		[ProtoMember(7)] public List<CharacterType> enableChar = new List<CharacterType>();
		[ProtoMember(8)] public int group;

		public SpecShopTokenEquipInfo()
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopTokenEquip;
		}

		/// <summary>
		/// tokenCode and equipCode are long fields but are read through ParseInt, so they pass
		/// through int before widening. group is set only when the key holds a valid int, so
		/// without it a new instance keeps 0.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			tier = CorgiJson.ParseInt(obj, "tier");
			tokenCode = CorgiJson.ParseInt(obj, "tokenCode");
			tokenAmount = CorgiJson.ParseInt(obj, "tokenAmount");
			equipType = (EquipType)CorgiSpecHelper.ParseEnum(typeof(EquipType), CorgiJson.ParseString(obj, "equipType"));
			equipCode = CorgiJson.ParseInt(obj, "equipCode");
			// Parsed values are appended to the list created at declaration. The list is not
			// cleared first, so each call to Parse adds to what is already there.
			foreach (var parseString in CorgiJson.ParseArrayString(obj, "enableChar")) {
				enableChar.Add((CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), parseString));
			}
			if (CorgiJson.IsValidInt(obj, "group"))
				group = CorgiJson.ParseInt(obj, "group");

			return base.Parse(obj);
		}
	}

	// StaticDataType.shopTokenTierText
	[Serializable, ProtoContract]
	public class SpecShopTokenTierTextInfo : StaticSpecData
	{
		[ProtoMember(2)] public int tier;
		[ProtoMember(3)] public List<CharacterType> enableChar = new List<CharacterType>();

		public SpecShopTokenTierTextInfo()
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopTokenTierText;
		}

		public override bool Parse(JSONObject obj)
		{
			tier = CorgiJson.ParseInt(obj, "tier");
			foreach (var parseString in CorgiJson.ParseArrayString(obj, "enableChar")) {
				enableChar.Add((CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), parseString));
			}

			return base.Parse(obj);
		}

		public string desc {
			get {
				// Looks up text through the Code property with the shopTokenTierText key and
				// returns "Invalid" when nothing is found.
				var ret = stringTable.GetString(LangStringType.shopTokenTierText, "desc", Code);
				if (null == ret)
					return "Invalid";
				return ret;
			}
		}
	}
}
