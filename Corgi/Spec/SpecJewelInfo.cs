/*
 * Holds one jewel's spec: its slot name, the skills it may contain with matching ratios, its
 * fusion cost and icon name, plus an equipment type derived from the slot. Parse reads every key
 * without validity checks and then returns base.Parse.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecJewelInfo : StaticSpecData
    {
		[ProtoMember(2)]
		public	string				slot;
		[ProtoMember(3)]
		public	List<long>			containedSkill;
		[ProtoMember(4)]
		public	List<int>			containedSkillRatio;
		[ProtoMember(5)]
		public	int					jewelFusionCost;
		[ProtoMember(6)]
		public	EquipType			equipType;
		[ProtoMember(7)]
		public	string				iconName;

        public	SpecJewelInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.jewelInfo;
        }

		public override bool Parse(JSONObject obj)
		{
			slot				= CorgiJson.ParseString(obj, "slot");
			// equipType is parsed from the slot string just read, so this line has to follow the
			// slot assignment.
			equipType = (EquipType)CorgiSpecHelper.ParseEnum(typeof(EquipType), this.slot);
			containedSkill		= CorgiJson.ParseArrayLong(obj, "containedSkill");
			containedSkillRatio = CorgiJson.ParseArrayInt(obj, "containedSkillRatio");
			jewelFusionCost		= CorgiJson.ParseInt(obj, "jewelFusionCost");
			iconName			= CorgiJson.ParseString(obj, "iconName");
			
			return base.Parse(obj);
		}
    }
}
