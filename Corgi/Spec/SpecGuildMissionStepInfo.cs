/*
 * Describes one step of a guild mission: its type, filter, condition values and the ranking, guild
 * exp and guild gold it grants. Parse fills each field only when the key validates. The name and
 * desc properties read localized text from the same guildMissionInfo group as the mission entries,
 * under step-specific keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildMissionStepInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public GuildMissionType missionType;
		[ProtoMember(3)]
		public string filterValue;
		[ProtoMember(4)]
		public int conditionValue;
		[ProtoMember(5)]
		public List<int> conditionArray;
		[ProtoMember(6)]
		public int rewardRankingPoint;
		[ProtoMember(7)]
		public int rewardGuildExp;
		[ProtoMember(8)]
		public int rewardGuildGold;

		public SpecGuildMissionStepInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildMissionStepInfo;
		}

        /// <summary>
        /// Uses key "stepname" rather than "name", so step text and mission text do not collide
        /// within guildMissionInfo. A null lookup returns fixed fallback text.
        /// </summary>
        public string name
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildMissionInfo, "stepname", code);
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
        /// Uses key "stepdesc", with a separate fallback string when the lookup returns null.
        /// </summary>
        public string desc
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildMissionInfo, "stepdesc", code);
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
			// A missing missionType key leaves the enum at its default value. Otherwise the name
			// string is converted through CorgiSpecHelper.ParseEnum.
			if (CorgiJson.IsValidString(obj, "missionType"))
			{
				string strTemp = CorgiJson.ParseString(obj, "missionType");
				missionType = (GuildMissionType)CorgiSpecHelper.ParseEnum(typeof(GuildMissionType), strTemp);
			}
            if (CorgiJson.IsValidString(obj, "filterValue"))						filterValue = CorgiJson.ParseString(obj, "filterValue");
            // The int fields below stay 0 on a new object when their key is absent or fails
            // IsValidInt.
            if (CorgiJson.IsValidInt(obj, "conditionValue"))						conditionValue = CorgiJson.ParseInt(obj, "conditionValue");
			// Both conditionValue and conditionArray can be set from the same row; an absent array
			// stays null.
			if (CorgiJson.IsValid(obj, "conditionArray"))							conditionArray = CorgiJson.ParseArrayInt(obj, "conditionArray");
			if (CorgiJson.IsValidInt(obj, "rewardRankingPoint"))					rewardRankingPoint = CorgiJson.ParseInt(obj, "rewardRankingPoint");
			if (CorgiJson.IsValidInt(obj, "rewardGuildExp"))						rewardGuildExp = CorgiJson.ParseInt(obj, "rewardGuildExp");
			if (CorgiJson.IsValidInt(obj, "rewardGuildGold"))						rewardGuildGold = CorgiJson.ParseInt(obj, "rewardGuildGold");

			return base.Parse(obj);
		}
	}
}
