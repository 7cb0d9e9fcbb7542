/*
 * Parses a relic item record into its icon, equipment type, relic type, grade, allowed character
 * type, broadcast flag, enhancement cap and per-level lists. Parse fills these fields and then
 * passes the record to the base class. The read-only properties below build display text from
 * those fields. They look up localized strings in stringTable, and nameGradeColor wraps the
 * localized name in a color tag chosen by equipGrade.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// StaticSpecData extender for RelicInfo
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class SpecRelicInfo : StaticSpecData
	{
		[ProtoMember(2)] public string iconName;
		[ProtoMember(3)] public EquipType equipType;
		[ProtoMember(4)] public RelicType relicType;
		[ProtoMember(5)] public EquipGrade equipGrade;
		[ProtoMember(6)] public CharacterType enableCharType;
		[ProtoMember(7)] public bool broadcastingItem;
		[ProtoMember(8)] public int maxEnhance;
		/// <summary>
		/// This list and useCountByLevels have no initializer, so each stays null when its key is
		/// missing from the record.
		/// </summary>
		[ProtoMember(9)] public List<long> relicSkillByLevels;
		[ProtoMember(10)] public List<int> useCountByLevels;

		public SpecRelicInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.relicInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			// iconName is read without a validity check, unlike every other field here.
			iconName = CorgiJson.ParseString(obj, "iconName");

			if (CorgiJson.IsValid(obj, "equipType"))
			{
				string equipTypeStr = CorgiJson.ParseString(obj, "equipType");
				equipType = (EquipType) CorgiSpecHelper.ParseEnumIgnoreCase(typeof(EquipType), equipTypeStr);
			}

			if (CorgiJson.IsValid(obj, "relicType"))
			{
				string tempType = CorgiJson.ParseString(obj, "relicType");
				relicType = (RelicType) CorgiSpecHelper.ParseEnumIgnoreCase(typeof(RelicType), tempType);
			}

			if (CorgiJson.IsValid(obj, "equipGrade"))
			{
				string equipTypeStr = CorgiJson.ParseString(obj, "equipGrade");
				equipGrade = (EquipGrade) CorgiSpecHelper.ParseEnumIgnoreCase(typeof(EquipGrade), equipTypeStr);
			}

			if (CorgiJson.IsValidString(obj, "enableChar"))
			{
				string enableCharTypeStr = CorgiJson.ParseString(obj, "enableChar");
				// Only enableChar uses ParseEnum instead of ParseEnumIgnoreCase, so its text must
				// match the CharacterType member names as that helper requires.
				enableCharType = (CharacterType) CorgiSpecHelper.ParseEnum(typeof(CharacterType), enableCharTypeStr);
			}

			if (CorgiJson.IsValidBool(obj, "broadcastingItem"))
				broadcastingItem = CorgiJson.ParseBool(obj, "broadcastingItem");

			if (CorgiJson.IsValidInt(obj, "maxEnhance"))
				maxEnhance = CorgiJson.ParseInt(obj, "maxEnhance");

			if (CorgiJson.IsValid(obj, "relicSkillByLevels"))
			{
				relicSkillByLevels = CorgiJson.ParseArrayLong(obj, "relicSkillByLevels");
			}

			if (CorgiJson.IsValid(obj, "useCountByLevels"))
			{
				useCountByLevels = CorgiJson.ParseArrayInt(obj, "useCountByLevels");
			}

			return base.Parse(obj);
		}

		public string name
		{
			get
			{
				// The lookup is keyed by this record's code. A null result becomes the fixed
				// fallback text below.
				string returnString = stringTable.GetString(LangStringType.relicInfo, "name", code);

				return returnString ?? "Invalid Relic Name";
			}
		}

		public string nameGradeColor
		{
			get
			{
				// Grades with no case below keep light grey. An Epic relic gives BBC_COLOR_BLUE,
				// then the localized name, then BBC_COLOR_END.
				string returnString = CorgiColor.BBC_COLOR_LIGHT_GREY;
				switch (equipGrade)
				{
					case EquipGrade.Common:
						returnString = CorgiColor.BBC_COLOR_WHITE;
						break;
					case EquipGrade.Rare:
						returnString = CorgiColor.BBC_COLOR_GREEN;
						break;
					case EquipGrade.Epic:
						returnString = CorgiColor.BBC_COLOR_BLUE;
						break;
					case EquipGrade.Fabled:
						returnString = CorgiColor.BBC_COLOR_LIGHT_PURPLE;
						break;
					case EquipGrade.Legendary:
						returnString = CorgiColor.BBC_COLOR_MUSTARD;
						break;
				}

				return CorgiString.Format("{0}{1}{2}", returnString, name, CorgiColor.BBC_COLOR_END);
			}
		}

		public string EquipTypeStr
		{
			get
			{
				// The enum member's name is used as the lookup key in the system string table.
				// Renaming an EquipType member therefore changes the key that is looked up.
				string returnString = stringTable.GetString(LangStringType.system, equipType.ToString());

				return returnString ?? "Invalid Equip Type";
			}
		}

		public string EquipGradeStr
		{
			get
			{
				string returnString = stringTable.GetString(LangStringType.system, equipGrade.ToString());

				return returnString ?? "Invalid Equip Grade";
			}
		}
	}
}
