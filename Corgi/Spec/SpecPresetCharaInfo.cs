/*
 * Describes a preset character: its code, level, extra level, grade and CS value, stat grades,
 * skill and equipment slots with their levels and enhancements, per-equipment stat pairs, and
 * jewel code and condition pairs. Parse appends values into lists created along with the fields,
 * so calling it again on the same instance adds to the earlier contents. Stat pairs are split into
 * parallel name and value lists that share one index. A malformed pair asserts and makes Parse
 * return false at once, which leaves the lists partly filled and skips base.Parse.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecPresetCharaInfo : StaticSpecData
    {
		[ProtoMember(2)]
		public	long 		charCode;
		[ProtoMember(3)]
		public	int 		charLevel;
		[ProtoMember(4)]
		public	int 		additionalLevel;
		[ProtoMember(5)]
		public	int			charGrade;
		[ProtoMember(6)]
		public	List<int>	statGrade = new List<int>();
		[ProtoMember(7)]
		public	List<long>	skillSlots = new List<long>();
		[ProtoMember(8)]
		public	List<int>	skillLevel = new List<int>();
		[ProtoMember(9)]
		public	List<long>	equipSlots = new List<long>();
		[ProtoMember(10)]
		public	List<int>	equipEnhance = new List<int>();
		[ProtoMember(11)]
		public	List<string>	weaponStatNameList = new List<string>();
		[ProtoMember(12)]
		public	List<int>		weaponStatValueList = new List<int>();
		[ProtoMember(13)]
		public	List<string>	armorStatNameList = new List<string>();
		[ProtoMember(14)]
		public	List<int>		armorStatValueList = new List<int>();
		[ProtoMember(15)]
		public	List<string>	cloakStatNameList = new List<string>();
		[ProtoMember(16)]
		public	List<int>		cloakStatValueList = new List<int>();
		[ProtoMember(17)]
		public	List<string>	trinketStatNameList = new List<string>();
		[ProtoMember(18)]
		public	List<int>		trinketStatValueList = new List<int>();
		[ProtoMember(19)]
		public	List<long>		equipJewelCodeList = new List<long>();
		[ProtoMember(20)]
		public	List<long>		equipJewelConditionList = new List<long>();
		[ProtoMember(21)]
		public	int			CS;

        public	SpecPresetCharaInfo()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.presetCharaInfo;	
        }

		public override bool Parse(JSONObject obj)
		{
			charCode			= CorgiJson.ParseLong(obj, "charCode");
			charLevel			= CorgiJson.ParseInt(obj, "charLevel");
			additionalLevel		= CorgiJson.ParseInt(obj, "additionalLevel");
			charGrade			= CorgiJson.ParseInt(obj, "charGrade");
			CS					= CorgiJson.ParseInt(obj, "CS");

			foreach( int stat in CorgiJson.ParseArrayInt(obj, "statGrade"))
				statGrade.Add( stat );

			// Slot codes are read through the int parser and widened to long when added.
			foreach( int skillSlot in CorgiJson.ParseArrayInt(obj, "skillSlots"))
				skillSlots.Add( skillSlot );

			foreach( int skillLvl in CorgiJson.ParseArrayInt(obj, "skillLevel"))
				skillLevel.Add( skillLvl );

			foreach( int equipSlot in CorgiJson.ParseArrayInt(obj, "equipSlots"))
				equipSlots.Add( equipSlot );

			foreach( int enhance   in CorgiJson.ParseArrayInt(obj, "equipEnhance"))
				equipEnhance.Add( enhance );

			// Each weaponStat entry is a two-element array [name, value]. For example, ["atk",
			// 120] adds "atk" to the name list and 120 to the value list at the same index. Null
			// entries are skipped.
			List< JSONObject> weaponStat = CorgiJson.ParseArray(obj, "weaponStat");
			foreach( var weapon in weaponStat)
			{
				if( weapon == null || weapon.type == JSONObject.Type.NULL)
					continue;
				var statName = weapon[0];
				var statValue = weapon[1];
				// A non-string name or a non-number value asserts and ends the whole parse with
				// false, and pairs already added stay in the lists.
				if( statName.type != JSONObject.Type.STRING || statValue.type != JSONObject.Type.NUMBER)
				{
					DebugUtils.Assert(false);
					return false;
				}
				this.weaponStatNameList.Add( statName.str );
				// The int cast truncates the numeric value toward zero, so 12.7 becomes 12.
				this.weaponStatValueList.Add( (int)( statValue.n) );
			}

			// Armor, cloak and trinket stats use the same pair format and failure rule as weapon
			// stats.
			List< JSONObject> armorStat = CorgiJson.ParseArray(obj, "armorStat");
			foreach( var armor in armorStat)
			{
				if( armor == null || armor.type == JSONObject.Type.NULL)
					continue;
				var statName = armor[0];
				var statValue = armor[1];
				if( statName.type != JSONObject.Type.STRING || statValue.type != JSONObject.Type.NUMBER)
				{
					DebugUtils.Assert(false);
					return false;
				}
				this.armorStatNameList.Add( statName.str );
				this.armorStatValueList.Add( (int)(statValue.n) );
			}

			List< JSONObject> cloakStat = CorgiJson.ParseArray(obj, "cloakStat");
			foreach( var cloak in cloakStat)
			{
				if( cloak == null || cloak.type == JSONObject.Type.NULL)
					continue;
				var statName = cloak[0];
				var statValue = cloak[1];
				if( statName.type != JSONObject.Type.STRING || statValue.type != JSONObject.Type.NUMBER)
				{
					DebugUtils.Assert(false);
					return false;
				}
				this.cloakStatNameList.Add( statName.str );
				this.cloakStatValueList.Add( (int)(statValue.n) );
			}

			List< JSONObject> trinketStat = CorgiJson.ParseArray(obj, "trinketStat");
			foreach( var trinket in trinketStat)
			{
				if( trinket == null || trinket.type == JSONObject.Type.NULL)
					continue;
				var statName = trinket[0];
				var statValue = trinket[1];
				if( statName.type != JSONObject.Type.STRING || statValue.type != JSONObject.Type.NUMBER)
				{
					DebugUtils.Assert(false);
					return false;
				}
				this.trinketStatNameList.Add( statName.str );
				this.trinketStatValueList.Add( (int)(statValue.n) );
			}

			// Jewel entries are [code, condition] pairs, and both values must pass the long check.
			// They fill two parallel lists by index.
			List< JSONObject> equipJewelCondition = CorgiJson.ParseArray(obj, "equipJewelCondition");
			foreach( var cond in equipJewelCondition)
			{
				if( cond == null || cond.type == JSONObject.Type.NULL)
					continue;
				var code = cond[0];
				var condition = cond[1];
				if( !CorgiJson.IsValidLong(code) || !CorgiJson.IsValidLong(condition))
				{
					DebugUtils.Assert(false);
					return false;
				}
				this.equipJewelCodeList.Add( CorgiJson.ParseLong(code) );
				this.equipJewelConditionList.Add( CorgiJson.ParseLong(condition) );
			}
			// base.Parse is reached only when every pair list has parsed without a type mismatch.
			return base.Parse(obj);
		}
    }
}
