/*
 * Describes one step of a personal guild mission: its type, filter, condition values and four
 * rewards (contribution points, guild exp, guild gold and gold). Parse copies each key only when
 * it validates. The name and desc properties read localized text from the guildPersonalMissionInfo
 * group under step keys, so they stay separate from the mission-level "name" and "desc".
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildPersonalMissionStepInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public GuildPersonalMissionType missionType;
		[ProtoMember(3)]
		public string filterValue;
		[ProtoMember(4)]
		public int conditionValue;
		[ProtoMember(5)]
		public List<int> conditionArray;
		[ProtoMember(6)]
		public int rewardContributePoint;
		[ProtoMember(7)]
		public int rewardGuildExp;
		[ProtoMember(8)]
		public int rewardGuildGold;
		[ProtoMember(9)]
		public int rewardGold;

		public SpecGuildPersonalMissionStepInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildPersonalMissionStepInfo;
		}

        /// <summary>
        /// Key "stepname" under guildPersonalMissionInfo. A null lookup returns fixed fallback
        /// text.
        /// </summary>
        public string name
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildPersonalMissionInfo, "stepname", code);
                if (strName == null)
                {
                    return "john doh";
                }
                else
                {
                    return strName;
                }
            }
        }
        /// <summary>
        /// Key "stepdesc" under guildPersonalMissionInfo, with its own fallback when the lookup
        /// returns null.
        /// </summary>
        public string desc
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildPersonalMissionInfo, "stepdesc", code);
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
			// The enum name string is converted with CorgiSpecHelper.ParseEnum. A missing key
			// leaves the default enum value.
			if (CorgiJson.IsValidString(obj, "missionType"))
			{
				string strTemp = CorgiJson.ParseString(obj, "missionType");
				missionType = (GuildPersonalMissionType)CorgiSpecHelper.ParseEnum(typeof(GuildPersonalMissionType), strTemp);
			}
            if (CorgiJson.IsValidString(obj, "filterValue"))							filterValue = CorgiJson.ParseString(obj, "filterValue");
            // Each int field below is set only when IsValidInt accepts the key. Otherwise it stays
            // 0 on a new object, and conditionArray stays null.
            if (CorgiJson.IsValidInt(obj, "conditionValue"))							conditionValue = CorgiJson.ParseInt(obj, "conditionValue");
			if (CorgiJson.IsValid(obj, "conditionArray"))								conditionArray = CorgiJson.ParseArrayInt(obj, "conditionArray");
			if (CorgiJson.IsValidInt(obj, "rewardContributePoint"))						rewardContributePoint = CorgiJson.ParseInt(obj, "rewardContributePoint");
			if (CorgiJson.IsValidInt(obj, "rewardGuildExp"))							rewardGuildExp = CorgiJson.ParseInt(obj, "rewardGuildExp");
			if (CorgiJson.IsValidInt(obj, "rewardGuildGold"))							rewardGuildGold = CorgiJson.ParseInt(obj, "rewardGuildGold");
			// rewardGold is read separately from rewardGuildGold, and each one fills its own
			// field.
			if (CorgiJson.IsValidInt(obj, "rewardGold"))								rewardGold = CorgiJson.ParseInt(obj, "rewardGold");

			return base.Parse(obj);
		}
	}
}
