/*
 * Defines three shop record types that are built from JSON and stored in the static spec data:
 * package offers, stamina potions and ticket sets. Each constructor stamps the shop category and
 * its own data type. Each Parse fills that type's fields from a JSONObject and then hands the same
 * object to base.Parse, whose result it returns. The display properties look up localized strings
 * through stringTable, keyed by the record type, a field name and the record's code. When no entry
 * exists they fall back to placeholder text or the raw price. ProtoMember tags fix the binary
 * layout used when these records are serialized.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// The ProtoMember numbers identify each field in stored binary data, so changing or reusing
	/// one makes previously saved data read into the wrong field.
	/// </summary>
	[Serializable, ProtoContract] public class SpecShopPackageInfo : StaticSpecData
	{
		[ProtoMember(2)] public int productCode;
		[ProtoMember(3)] public string price;
		[ProtoMember(4)] public int gemAmount;
		[ProtoMember(5)] public int fpAmount;
		[ProtoMember(6)] public int bonus;
		[ProtoMember(7)] public int gold;
		[ProtoMember(10)] public string startDate;
		[ProtoMember(11)] public string endDate;
		[ProtoMember(12)] public string icon;
		[ProtoMember(13)] public int limitedCount;
		[ProtoMember(14)] public int priority;
		[ProtoMember(15)] public string inAppID;
		[ProtoMember(16)] public PackageLimitType limitType;
		[ProtoMember(21)] public string packageType;
		[ProtoMember(22)] public int skinCode;
		[ProtoMember(23)] public int minCS;
		[ProtoMember(24)] public int maxCS;

		/// <summary>
		/// Each nested list holds one inner list of longs per JSON sub-array. The lists start
		/// empty, so Parse can append without null checks and they stay empty when the key is
		/// absent.
		/// </summary>
		[ProtoMember(8)] public NestedList<long> staminaPotionList = new NestedList<long> ();
		[ProtoMember(9)] public NestedList<long> itemTicketList = new NestedList<long> ();
		[ProtoMember(17)] public NestedList<long> dailyStaminaList = new NestedList<long> ();
		/// <summary>
		/// These three lists run in parallel: entry i of type, code and count describe one fixed
		/// item. Parse adds to all three together or to none, so their lengths stay equal.
		/// </summary>
		[ProtoMember(18)] public List<string> fixedItemTypeList = new List<string> ();
		[ProtoMember(19)] public List<long> fixedItemCodeList = new List<long> ();
		[ProtoMember(20)] public List<int> fixedItemCountList = new List<int> ();
		[ProtoMember(25)] public NestedList<long> dailyitemList = new NestedList<long> ();
		[ProtoMember(26)] public NestedList<long> dailyitemTicketList = new NestedList<long> ();

		public SpecShopPackageInfo()
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopPackageInfo;
		}

        /// <summary>
        /// productCode and price are read unconditionally. Every other scalar is assigned only when
        /// its key holds a valid value, so an absent key leaves the field at 0 or null. Note that
        /// the JSON key "fp" fills fpAmount.
        /// </summary>
        public override bool Parse (JSONObject obj)
		{
			this.productCode = CorgiJson.ParseInt (obj, "productCode");
			this.price = CorgiJson.ParseString (obj, "price");

			if (CorgiJson.IsValidInt (obj, "gemAmount"))
				this.gemAmount = CorgiJson.ParseInt (obj, "gemAmount");

			if (CorgiJson.IsValidInt (obj, "fp"))
				this.fpAmount = CorgiJson.ParseInt (obj, "fp");

			if (CorgiJson.IsValidInt (obj, "bonus"))
				this.bonus = CorgiJson.ParseInt (obj, "bonus");

			if (CorgiJson.IsValidInt (obj, "gold"))
				this.gold = CorgiJson.ParseInt (obj, "gold");

			if (CorgiJson.IsValidInt (obj, "skinCode"))
				this.skinCode = CorgiJson.ParseInt (obj, "skinCode");

			// Only elements that are themselves arrays are kept. For example, [[1,2],5,[3]] yields
			// two inner lists, from [1,2] and [3], and the bare 5 is skipped.
			if(CorgiJson.IsValid(obj,"staminaPotion"))
			{
				List<JSONObject> staminaList = CorgiJson.ParseArray (obj, "staminaPotion");
				//Parse stamina
				foreach (JSONObject staminaObj in staminaList)
				{
					if (staminaObj == null || staminaObj.type != JSONObject.Type.ARRAY)
						continue;

					List<long> param = CorgiJson.ParseArrayLong (staminaObj);
					this.staminaPotionList.Add (param);
				}
			}

			if(CorgiJson.IsValid(obj,"dailyStamina"))
			{
				List<JSONObject> dailyStaminaList = CorgiJson.ParseArray (obj, "dailyStamina");
				//Parse stamina
				foreach (JSONObject staminaObj in dailyStaminaList)
				{
					if (staminaObj == null || staminaObj.type != JSONObject.Type.ARRAY)
						continue;

					List<long> param = CorgiJson.ParseArrayLong (staminaObj);
					this.dailyStaminaList.Add (param);
				}
			}

			if(CorgiJson.IsValid(obj,"itemTicket"))
			{
				List<JSONObject> ticketList = CorgiJson.ParseArray (obj, "itemTicket");
				foreach (JSONObject obj2 in ticketList)
				{
					if (obj2 == null || obj2.type != JSONObject.Type.ARRAY)
						continue;

					List<long> param = CorgiJson.ParseArrayLong (obj2);
					this.itemTicketList.Add (param);
				}
			}

			{
				// Each element should be a triple [type, code, count], for example ["gem",100,5].
				// A triple is kept only if all three parts are valid. Any exception while reading
				// an element is swallowed and that element is dropped.
				List<JSONObject> listItem = CorgiJson.ParseArray (obj, "item");
				foreach (JSONObject obj2 in listItem)
				{
					if (obj2 == null || obj2.type != JSONObject.Type.ARRAY)
						continue;
					
					try 
					{
						JSONObject objType = obj2 [0];
						JSONObject objCode = obj2 [1];
						JSONObject objCount = obj2 [2];

						if (CorgiJson.IsValidString (objType) && CorgiJson.IsValidLong (objCode) && CorgiJson.IsValidInt (objCount)) 
						{
							this.fixedItemTypeList.Add (CorgiJson.ParseString (objType));
							this.fixedItemCodeList.Add (CorgiJson.ParseLong (objCode));
							this.fixedItemCountList.Add (CorgiJson.ParseInt (objCount));
						}

					} 
					catch {
					}
				}
			}

			if(CorgiJson.IsValid(obj,"startDate"))
				this.startDate = CorgiJson.ParseString (obj, "startDate");

			if(CorgiJson.IsValid(obj,"endDate"))
				this.endDate = CorgiJson.ParseString (obj, "endDate");

			if(CorgiJson.IsValid(obj,"icon"))
				this.icon = CorgiJson.ParseString (obj, "icon");

			if(CorgiJson.IsValidInt (obj, "limitedCount"))
				this.limitedCount = CorgiJson.ParseInt (obj, "limitedCount");

			if(CorgiJson.IsValidInt (obj, "priority"))
				this.priority = CorgiJson.ParseInt (obj, "priority");

			if(CorgiJson.IsValidString (obj, "inAppID"))
				this.inAppID = CorgiJson.ParseString (obj, "inAppID");

			// Enum.Parse here matches names case-sensitively and throws ArgumentException for an
			// unknown name. Nothing in Parse catches it, so it propagates to the caller.
			if(CorgiJson.IsValidString (obj, "limitType"))
			{
				string packageLimitTypeString = CorgiJson.ParseString (obj, "limitType");
				if (packageLimitTypeString != null) 
					this.limitType = (PackageLimitType) Enum.Parse (typeof (PackageLimitType), packageLimitTypeString);
			}

			if(CorgiJson.IsValidString (obj, "packageType"))
				this.packageType = CorgiJson.ParseString (obj, "packageType");
			
			if(CorgiJson.IsValidInt (obj, "minCS"))
				this.minCS = CorgiJson.ParseInt (obj, "minCS");
			
			if(CorgiJson.IsValidInt (obj, "maxCS"))
				this.maxCS = CorgiJson.ParseInt (obj, "maxCS");
			
			// The daily item lists use the same array-of-arrays shape as staminaPotion, and their
			// non-array elements are skipped the same way.
			if(CorgiJson.IsValid(obj,"dailyitem"))
			{
				List<JSONObject> dailyitemList = CorgiJson.ParseArray (obj, "dailyitem");
				foreach (JSONObject listobj in dailyitemList)
				{
					if (listobj == null || listobj.type != JSONObject.Type.ARRAY)
						continue;

					List<long> param = CorgiJson.ParseArrayLong (listobj);
					this.dailyitemList.Add (param);
				}
			}

			if(CorgiJson.IsValid(obj,"dailyitemTicket"))
			{
				List<JSONObject> dailyitemTicketList = CorgiJson.ParseArray (obj, "dailyitemTicket");
				foreach (JSONObject listobj in dailyitemTicketList)
				{
					if (listobj == null || listobj.type != JSONObject.Type.ARRAY)
						continue;

					List<long> param = CorgiJson.ParseArrayLong (listobj);
					this.dailyitemTicketList.Add (param);
				}
			}

			// The fields above are already assigned before base.Parse runs, so they keep their
			// values even if it returns false.
			return base.Parse (obj);
		}

		/// <summary>
		/// The lookup uses this record's code from the base class. A missing entry yields fixed
		/// placeholder text instead of null.
		/// </summary>
		public string desc
		{
			get {

				string _desc = stringTable.GetString (LangStringType.shopPackageInfo, "desc", code);
				if (_desc == null)
					return "Invalid ShopPackageInfo Desc";
				return _desc;
			}
		}

		/// <summary>
		/// Falls back to the raw price string from the JSON, so a price still shows without a
		/// localized entry.
		/// </summary>
		public string priceText
		{
			get {

				string priceString = stringTable.GetString (LangStringType.shopPackageInfo, "price", code);
				if (priceString == null)
					return price;
				return priceString;
			}
		}

		/// <summary>
		/// Like desc, a missing localized entry yields placeholder text rather than null.
		/// </summary>
		public string discountInfoText 
		{
			get {

				string _info = stringTable.GetString (LangStringType.shopPackageInfo, "discountInfo", code);
				if (_info == null)
					return "Invalid ShopPackageInfo discountInfo";
				return _info;
			}
		}
	}

	/// <summary>
	/// productType, icon, amount and itemCode are required reads. effectRange, priority and
	/// reservedStamina keep their defaults (null, 0, false) when their keys are missing or invalid.
	/// </summary>
	[Serializable, ProtoContract] public class SpecShopStaminaPotionInfo : StaticSpecData
	{
		[ProtoMember(2)] public string productType;
		[ProtoMember(3)] public string icon;
		[ProtoMember(4)] public int amount;
		[ProtoMember(5)] public long itemCode;
		[ProtoMember(6)] public string effectRange;
		[ProtoMember(7)] public int priority;
		[ProtoMember(8)] public bool reservedStamina;

		public SpecShopStaminaPotionInfo()
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopStaminaPotionInfo;
		}

        public override bool Parse (JSONObject obj)
		{
			this.productType = CorgiJson.ParseString (obj, "productType");
			this.icon = CorgiJson.ParseString (obj, "icon");
			this.amount = CorgiJson.ParseInt (obj, "amount");
			this.itemCode = CorgiJson.ParseLong (obj, "itemCode");
			if (CorgiJson.IsValidString (obj, "effectRange"))
				this.effectRange = CorgiJson.ParseString (obj, "effectRange");
			if (CorgiJson.IsValidInt (obj, "priority"))
				this.priority = CorgiJson.ParseInt (obj, "priority");
			if (CorgiJson.IsValidBool (obj, "reservedStamina"))
			this.reservedStamina = CorgiJson.ParseBool (obj, "reservedStamina");
			return base.Parse (obj);
		}

		public string desc
		{
			get {
				
				string _desc = stringTable.GetString (LangStringType.shopStaminaPotionInfo, "desc", code);
				if (_desc == null)
					return "Invalid ShopStaminaPotionInfo Desc";
				return _desc;
			}
		}

		/// <summary>
		/// Unlike desc, the lookup result is returned unchanged, so this can be null when no
		/// localized label exists.
		/// </summary>
		public string label
		{
			get
			{
				string _label = stringTable.GetString (LangStringType.shopStaminaPotionInfo, "label", code);
				return _label;
			}
		}
	}

	/// <summary>
	/// Both fields are read unconditionally in Parse, with no validity checks.
	/// </summary>
	[Serializable, ProtoContract] public class SpecShopTicketSetInfo : StaticSpecData
	{
		[ProtoMember(2)] public string ticketCode;
		[ProtoMember(3)] public string icon;

		public SpecShopTicketSetInfo()
		{
			Category = StaticDataCategory.shopInfo;
			DataType = StaticDataType.shopTicketSetInfo;
		}

        public override bool Parse (JSONObject obj)
		{
			this.ticketCode = CorgiJson.ParseString (obj, "ticketCode");
			this.icon = CorgiJson.ParseString (obj, "icon");
			return base.Parse (obj);
		}

		public string desc
		{
			get {

				string _desc = stringTable.GetString (LangStringType.shopTicketSetInfo, "desc", code);
				if (_desc == null)
					return "Invalid ShopTicketSetInfo Desc";
				return _desc;
			}
		}

		/// <summary>
		/// This can return null when no label entry exists for the code.
		/// </summary>
		public string label
		{
			get
			{
				string _label = stringTable.GetString (LangStringType.shopTicketSetInfo, "label", code);
				return _label;
			}
		}
	}
}
