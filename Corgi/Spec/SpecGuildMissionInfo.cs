/*
 * Describes a guild mission: a list of long step values, a mission type and a filter string, read
 * from JSON. The name and desc properties fetch localized text from the guildMissionInfo string
 * group by this entry's code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildMissionInfo : StaticSpecData
	{
        [ProtoMember(2)]
        public List<Int64> steps;
		[ProtoMember(3)]
		public GuildMissionType missionType;
		[ProtoMember(4)]
		public string filterValue;

		public SpecGuildMissionInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildMissionInfo;
		}

        /// <summary>
        /// Looks up "name" for this code. A null result returns fixed fallback text.
        /// </summary>
        public string name
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildMissionInfo, "name", code);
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
        /// Same lookup pattern as name, but with key "desc" and its own fallback text.
        /// </summary>
        public string desc
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildMissionInfo, "desc", code);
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
			// steps stays null on a new object when the key is absent or rejected.
			if (CorgiJson.IsValid(obj, "steps"))						steps = CorgiJson.ParseArrayLong(obj, "steps");
			// The mission type is given as a name string and converted through
			// CorgiSpecHelper.ParseEnum. A missing key leaves the enum at its default value.
			if (CorgiJson.IsValidString(obj, "missionType"))
			{
				string strTemp = CorgiJson.ParseString(obj, "missionType");
				missionType = (GuildMissionType)CorgiSpecHelper.ParseEnum(typeof(GuildMissionType), strTemp);
			}
            if (CorgiJson.IsValidString(obj, "filterValue"))			filterValue = CorgiJson.ParseString(obj, "filterValue");

			return base.Parse(obj);
		}
	}
}
