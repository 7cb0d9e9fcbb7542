/*
 * Holds one guild raid stage's static spec record: its name, monster code list, formation,
 * pattern, background and dungeon background code, stored under protobuf member numbers 2 to 7.
 * Parse copies a field only when its key passes the matching validity check, so a missing key
 * leaves the earlier value in place. base.Parse runs last, and its result is the method's result.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    [System.Serializable]
    [ProtoContract]
    public class SpecGuildRaidStageInfo : StaticSpecData
    {

		[ProtoMember(2)]
		public string			name;
		[ProtoMember(3)]
		public List<long>		monsters;
		[ProtoMember(4)]
		public long				formationCode;
		[ProtoMember(5)]
		public long				patternCode;
		[ProtoMember(6)]
		public string			background;
		[ProtoMember(7)]
		public long				dungeonBGInfoCode;

        /// <summary>
        /// Tags the record with the guild info category and the raid stage data type.
        /// </summary>
        public SpecGuildRaidStageInfo()
        {
            Category = StaticDataCategory.guildInfo;
            DataType = StaticDataType.guildRaidStageInfo;
        }

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "name") == true)
				name = CorgiJson.ParseString(obj, "name");

			if (CorgiJson.IsValid(obj, "monsters") == true)
				monsters = CorgiJson.ParseArrayLong(obj, "monsters");

			if (CorgiJson.IsValidInt(obj, "formationCode") == true)
				formationCode = CorgiJson.ParseLong(obj, "formationCode");

			if (CorgiJson.IsValidInt(obj, "patternCode") == true)
				patternCode = CorgiJson.ParseLong(obj, "patternCode");

			if (CorgiJson.IsValidString(obj, "background") == true)
				background = CorgiJson.ParseString(obj, "background");

			if (CorgiJson.IsValidInt(obj, "dungeonBGInfoCode") == true)
				dungeonBGInfoCode = CorgiJson.ParseLong(obj, "dungeonBGInfoCode");

			return base.Parse(obj);
		}
		
    }
}
