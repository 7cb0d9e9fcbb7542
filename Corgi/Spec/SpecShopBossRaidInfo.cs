/*
 * Holds a product type string and an int price for one shop entry, parsed from JSON under the shop
 * category with the boss-raid type.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecShopBossRaidInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public string productType;

		[ProtoMember(3)]
		public int price;

		public SpecShopBossRaidInfo ()
		{
			this.Category = StaticDataCategory.shopInfo;
			this.DataType = StaticDataType.shopBossRaidInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			// Both keys are guarded, so productType stays null and price stays 0 when absent.
			if (CorgiJson.IsValidString(obj, "productType")) {
				this.productType = CorgiJson.ParseString (obj, "productType");
			}
			if (CorgiJson.IsValidInt(obj, "price")) {
				this.price = CorgiJson.ParseInt (obj, "price");
			}
			return base.Parse (obj);
		}
	}
}
