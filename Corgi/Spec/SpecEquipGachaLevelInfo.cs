/*
 * Holds a level and a list of long ids parsed from JSON, under the achievement category with the
 * equip-gacha-level type.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecEquipGachaLevelInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public List<long> commercialEquip;

		public SpecEquipGachaLevelInfo ()
		{
			this.Category = StaticDataCategory.achievementInfo;
			this.DataType = StaticDataType.equipGachaLevelInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			// The level comes from the JSON key "code", not "level".
			if (CorgiJson.IsValidInt(obj, "code")) {
				this.level = CorgiJson.ParseInt (obj, "code");
			}
			// commercialEquip stays null when the key fails IsValid, so readers must handle null.
			if (CorgiJson.IsValid(obj, "commercialEquip")) {
				this.commercialEquip = CorgiJson.ParseArrayLong (obj, "commercialEquip");
			}
			return base.Parse (obj);
		}
	}
}
