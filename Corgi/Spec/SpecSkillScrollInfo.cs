/*
 * Holds the static data for one skill scroll item: its skill type and school, grade, enhancement
 * cost and materials, and its selling and awakening values. Unlike the skill records it is
 * categorized under itemInfo. Parse fills the fields from JSON, rebuilding the enhancer lists as
 * parallel code and count lists and calling the base class's Parse last. The string properties
 * turn the code, enums and grade into display text for UI and logs.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace Corgi.Spec
{
	[System.Serializable, ProtoContract]
	public class SpecSkillScrollInfo : StaticSpecData
	{
		public SpecSkillScrollInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.skillScrollInfo;
		}

		[ProtoMember(2)] public SkillType skillType;
		[ProtoMember(3)] public SkillSchoolType school;
		[ProtoMember(4)] public string iconName;
		[ProtoMember(5)] public long baseSkillCode;
		[ProtoMember(6)] public int skillGrade;
		[ProtoMember(7)] public bool maxSkillGrade;
		[ProtoMember(8)] public int enhanceCost;			// 강화 비용
		/// <summary>
		/// Parallel to enhancerCount: index i in both lists comes from the same enhancer pair.
		/// </summary>
		[ProtoMember(9)] public List<long> enhancerCodes;		// 강화 재료 코드
		[ProtoMember(10)] public List<int> enhancerCount;		// 강화 재료 개수
		[ProtoMember(11)] public int maxSkillLevel;
		[ProtoMember(12)] public int materialExp;
		[ProtoMember(13)] public bool inscribable;
		[ProtoMember(14)] public List<CharacterType> enableChar = new List<CharacterType>();
		[ProtoMember(15)] public int sellingPrice;						// 상점 매각 가격
        [ProtoMember(16)] public string skillExpTable;
        [ProtoMember(17)] public bool awakenable;
        [ProtoMember(18)] public int awakenCost;                     // 각성 비용
        [ProtoMember(19)] public int neededScrollCount;              // 각성에 필요한 스킬 수


        /// <summary>
        /// Parse returns false without reaching the base class's Parse when an enhancer pair is not
        /// two numbers.
        /// </summary>
        public override bool Parse(JSONObject obj)
		{
			string skillTypeString = CorgiJson.ParseString(obj, "type");
			skillType = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), skillTypeString);

			// A type that parses to None is stored as Material.
			if(skillType == SkillType.None)
			{
				skillType = SkillType.Material;
			}

			string schoolTypeString = CorgiJson.ParseString(obj, "school");
			school = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), schoolTypeString);
			iconName = CorgiJson.ParseString(obj, "iconName");
			baseSkillCode = CorgiJson.ParseLong(obj, "baseSkillCode");
			skillGrade = CorgiJson.ParseInt(obj, "skillGrade");
			maxSkillGrade = CorgiJson.ParseBool(obj, "maxSkillGrade");
			enhanceCost = CorgiJson.ParseInt(obj, "enhanceCost");
            skillExpTable = CorgiJson.ParseString(obj, "skillExpTable");
		    // The enhancer lists are recreated on each Parse, while enableChar is only appended
		    // to.
		    enhancerCodes = new List<long>();
		    enhancerCount = new List<int>();

			List<JSONObject> enhancerJson = CorgiJson.ParseArray(obj, "enhancer");
			// Each enhancer entry is a [code, count] pair of numbers. Null entries are skipped,
			// and both values are cast to int.
			foreach (JSONObject current in enhancerJson)
			{
                if (current == null || current.type == JSONObject.Type.NULL) continue;

                JSONObject json1 = current[0];
				JSONObject json2 = current[1];

                if (json1.type != JSONObject.Type.NUMBER || json2.type != JSONObject.Type.NUMBER)
                {
                    DebugUtils.Assert(false);
                    return false;
                }
                enhancerCodes.Add((int)json1.n);
				enhancerCount.Add((int)json2.n);
			}

			maxSkillLevel = CorgiJson.ParseInt(obj, "maxSkillLevel");
			materialExp = CorgiJson.ParseInt(obj, "materialExp");
			inscribable = CorgiJson.ParseBool(obj, "inscribable");
			List<string> enableCharList = CorgiJson.ParseArrayString(obj, "enableChar");

			// Character names are converted with ParseEnum and appended in data order.
			foreach (string enableCharStr in enableCharList)
			{
				CharacterType enableChar = (CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), enableCharStr);
				this.enableChar.Add(enableChar);
			}

			sellingPrice = CorgiJson.ParseInt(obj, "sellingPrice");
            awakenable = CorgiJson.ParseBool(obj, "awakenable");
            awakenCost = CorgiJson.ParseInt(obj, "awakenCost");
            neededScrollCount = CorgiJson.ParseInt(obj, "neededScrollCount");
            return base.Parse(obj);
		}

		// for UI
		public string name
		{
			get
			{
				string str = stringTable.GetString(LangStringType.skillScrollInfo, "name", code);

				if (str == null)
				{
					return "Invalid Skill Scroll Name";
				}
				return str;
			}
		}

		/// <summary>
		/// Wraps name in a color tag chosen by skillGrade. Grades 1 to 4 get white, green, blue and
		/// light purple; grade 3, for example, gives BLUE + name + END. Any other grade returns an
		/// empty string.
		/// </summary>
		public string NameForLog
		{
			get
			{
				string ret = "";
				if (skillGrade == 1)
				{
					ret = CorgiColor.BBC_COLOR_WHITE + name + CorgiColor.BBC_COLOR_END;
				}
				else if (skillGrade == 2)
				{
					ret = CorgiColor.BBC_COLOR_GREEN + name + CorgiColor.BBC_COLOR_END;
				}
				else if (skillGrade == 3)
				{
					ret = CorgiColor.BBC_COLOR_BLUE + name + CorgiColor.BBC_COLOR_END;
				}
				else if (skillGrade == 4)
				{
					ret = CorgiColor.BBC_COLOR_LIGHT_PURPLE + name + CorgiColor.BBC_COLOR_END;
				}
				return ret;
			}
		}

		public string desc
		{
			get
			{
				string str = stringTable.GetString(LangStringType.skillScrollInfo, "desc", code);
				if (str == null)
					return "Invalid Skill Desc";
				return str;
			}
		}        
		public string SkillTypeStr
		{
			get
			{
				string str = stringTable.GetString(LangStringType.system, skillType.ToString());
				// With no localized entry this returns a single space rather than error text.
				if (str == null)
                    return " ";
                return str;
			}
		}
		public string SchoolStr
		{
			get
			{
				string str = stringTable.GetString(LangStringType.system, school.ToString());
				if (str == null)
					return "Invalid Skill Scroll Type";
				return str;
			}
		}
		public string GradeStr //for UI (show text)
		{
			get
			{
				// skillGrade is cast to SkillGradeType. Without a localized entry the property
				// returns the enum's ToString, which is the number when no member matches.
				SkillGradeType grade = (SkillGradeType)skillGrade;
				string str = stringTable.GetString(LangStringType.system, grade.ToString());
				if (str == null)
					return grade.ToString();
				return str;
			}
		}
	}
}
