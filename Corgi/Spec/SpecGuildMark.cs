/*
 * Describes a guild mark tied to an achievement step. Parse reads the name, icon and step code and
 * turns two enum names into GuildAchievementCategory and GuildAchievementType. The subject
 * property looks up text by the step code.
 */
using System;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildMark : StaticSpecData
	{
		[ProtoMember(2)]
		public string Name;
		[ProtoMember(3)]
		public string iconName;
		[ProtoMember(4)]
		public Int64 achievementStepCode;
		[ProtoMember(5)]
		public GuildAchievementCategory category;
		[ProtoMember(6)]
		public GuildAchievementType achievementType;

		public SpecGuildMark()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildMark;
		}
        /// <summary>
        /// The lookup uses "stepname" with achievementStepCode rather than this entry's own code. A
        /// null result returns fixed fallback text.
        /// </summary>
        public string subject
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildAchievementInfo, "stepname", achievementStepCode);
                if (strName == null)
                {
                    return "spec's default desc";
                }
                else
                {
                    return strName;
                }
            }
        }
		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
            // strTemp is shared by both enum conversions below; each one overwrites it before use.
            string strTemp;

			if (CorgiJson.IsValidString(obj, "Name"))				Name = CorgiJson.ParseString(obj, "Name");
            if (CorgiJson.IsValidString(obj, "iconName"))			iconName = CorgiJson.ParseString(obj, "iconName");
            // achievementStepCode is read as a long, matching its Int64 field.
            if (CorgiJson.IsValidLong(obj, "achievementStepCode")) achievementStepCode = CorgiJson.ParseLong(obj, "achievementStepCode");
			// The enum arrives as a name string and is converted with CorgiSpecHelper.ParseEnum,
			// then cast. What an unknown name produces depends on that helper. A missing key
			// leaves category at its default enum value.
			if (CorgiJson.IsValidString(obj, "category"))
			{
				strTemp = CorgiJson.ParseString(obj, "category");
				category = (GuildAchievementCategory)CorgiSpecHelper.ParseEnum(typeof(GuildAchievementCategory), strTemp);
			}
			if (CorgiJson.IsValidString(obj, "achievementType"))
			{
				strTemp = CorgiJson.ParseString(obj, "achievementType");
				achievementType = (GuildAchievementType)CorgiSpecHelper.ParseEnum(typeof(GuildAchievementType), strTemp);
			}


			return base.Parse(obj);
		}
	}
}
