/*
 * Defines one guild shop entry: the item sold, its category, amount and grade, the required shop
 * level, the sell type, several price fields, purchase limits and a sort priority. Parse fills
 * each field only when its key validates, and it turns the item type, category and sell type
 * strings into enums through CorgiSpecHelper.ParseEnum. It also rebuilds the item price nested
 * list on every call. The name and desc properties look up localized text by this record's code in
 * stringTable and fall back to fixed text when no string is found.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecGuildShop : StaticSpecData
	{
		[ProtoMember(2)]
		public GuildShopItemType		itemType;    
		[ProtoMember(3)]
		public long						itemCode;    
		[ProtoMember(4)]
		public GuildShopCategory		category;
		[ProtoMember(5)]
		public int						itemAmount;
		[ProtoMember(6)]
		public int						itemGrade;  
		[ProtoMember(7)]
		public int						shopLevelCode;    
		[ProtoMember(8)]
		public GuildShopSellType		sellType;
		[ProtoMember(9)]
		public int						firstGoldPrice;    
		[ProtoMember(10)]
		public int						guildGoldPrice;    
		[ProtoMember(11)]
		public int						goldPrice;   
		[ProtoMember(12)]
		public int						gemPrice;
		[ProtoMember(13)]
		public NestedList<long>			itemPrice;
		[ProtoMember(14)]
		public int						limitedCount;   
		[ProtoMember(15)]
		public int						limitTimeMin;   
		[ProtoMember(16)]
		public int						firstBuyTimeMin;    
		[ProtoMember(17)]
		public int						priority;  

		
		public SpecGuildShop()
		{
			// Registers under the dungeon info category with the guild shop data type.
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.guildShop;
		}

		public string name
		{
			get
			{
				// Looks up the "name" column of the guild shop string set for this record's code.
				// A null result means there is no entry, and the fixed placeholder is returned
				// instead, so this property never returns null.
				string name = stringTable.GetString(LangStringType.guildShop, "name", code);
                if (name == null)
				{
					return "john doh";
				}
				return name;
			}
		}

		public string desc
		{
			get
			{
				// Same lookup for the "desc" column, with its own fallback text.
				string desc = stringTable.GetString(LangStringType.guildShop, "desc", code);
                if (desc == null)
				{
					return "spec's default desc";
				}
				return desc;
			}
		}

		public override bool Parse(JSONObject obj)
		{
			if( CorgiJson.IsValidString(obj, "itemType") == true)
			{
				var	tmp = CorgiJson.ParseString(obj, "itemType");
				// ParseEnum receives the target enum type and the raw string, and its result is
				// cast back to that enum. When the key is absent, itemType keeps its previous
				// value.
				this.itemType = (GuildShopItemType)CorgiSpecHelper.ParseEnum(typeof(GuildShopItemType), tmp);
			}
			
			if( CorgiJson.IsValidLong(obj, "itemCode") == true)			
				this.itemCode = CorgiJson.ParseLong(obj, "itemCode");
			
			if( CorgiJson.IsValidString(obj, "category") == true)
			{
				var	tmp = CorgiJson.ParseString(obj, "category");
				this.category = (GuildShopCategory)CorgiSpecHelper.ParseEnum(typeof(GuildShopCategory), tmp);
			}
			
			if( CorgiJson.IsValidInt(obj, "itemAmount") == true)			
				this.itemAmount = CorgiJson.ParseInt(obj, "itemAmount");
			
			if( CorgiJson.IsValidInt(obj, "itemGrade") == true)			
				this.itemGrade = CorgiJson.ParseInt(obj, "itemGrade");

			if( CorgiJson.IsValidInt(obj, "shopLevelCode") == true)			
				this.shopLevelCode = CorgiJson.ParseInt(obj, "shopLevelCode");	

			if( CorgiJson.IsValidString(obj, "sellType") == true)
			{
				var	tmp = CorgiJson.ParseString(obj, "sellType");
				this.sellType = (GuildShopSellType)CorgiSpecHelper.ParseEnum(typeof(GuildShopSellType), tmp);
			}

			if( CorgiJson.IsValidInt(obj, "firstGoldPrice") == true)			
				this.firstGoldPrice = CorgiJson.ParseInt(obj, "firstGoldPrice");

			if( CorgiJson.IsValidInt(obj, "guildGoldPrice") == true)			
				this.guildGoldPrice = CorgiJson.ParseInt(obj, "guildGoldPrice");
			
			if( CorgiJson.IsValidInt(obj, "goldPrice") == true)			
				this.goldPrice = CorgiJson.ParseInt(obj, "goldPrice");

			if( CorgiJson.IsValidInt(obj, "gemPrice") == true)			
				this.gemPrice = CorgiJson.ParseInt(obj, "gemPrice");

			// Each itemPrice entry becomes one inner list. An array entry keeps its longs, a
			// single number becomes a one-element list, and null entries are skipped. So
			// [[5001,10]] gives [[5001,10]], and [5001] gives [[5001]].
			this.itemPrice = new NestedList<long>();
			List<JSONObject>    itemPriceArray = CorgiJson.ParseArray(obj, "itemPrice");
			foreach( var e in itemPriceArray)
			{
				if (e == null)
					continue;

				if (e.type == JSONObject.Type.ARRAY)
				{
					List<long>  itemCode   = CorgiJson.ParseArrayLong(e);
					this.itemPrice.Add(itemCode);
				}
				else if(CorgiJson.IsValidLong(e) == true)
				{
					long		itemPrice = CorgiJson.ParseLong(e);
					this.itemPrice.Add( new List<long>() { itemPrice } );
				}
			}		

			if( CorgiJson.IsValidInt(obj, "limitedCount") == true)			
				this.limitedCount = CorgiJson.ParseInt(obj, "limitedCount");

			if( CorgiJson.IsValidInt(obj, "limitTimeMin") == true)			
				this.limitTimeMin = CorgiJson.ParseInt(obj, "limitTimeMin");

			if( CorgiJson.IsValidInt(obj, "firstBuyTimeMin") == true)			
				this.firstBuyTimeMin = CorgiJson.ParseInt(obj, "firstBuyTimeMin");

			if( CorgiJson.IsValidInt(obj, "priority") == true)			
				this.priority = CorgiJson.ParseInt(obj, "priority");

			return base.Parse(obj);
		}
	}
}
