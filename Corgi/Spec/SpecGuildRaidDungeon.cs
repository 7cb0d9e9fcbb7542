/*
 * Describes a guild raid dungeon: stage, icon, order, reward set, user and personnel limits,
 * duration, damage-percent reward threshold, required CS and battle count, all read from JSON when
 * present. The name and desc properties fetch text from the guildRaidDungeon string group by this
 * entry's code.
 */
using System;
using System.Text;
using ProtoBuf;


namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildRaidDungeon : StaticSpecData
	{
        /// <summary>
        /// Protobuf tags 2 to 11 identify these fields in serialized data and must keep their
        /// numbers.
        /// </summary>
        [ProtoMember(2)]
        public Int64 stage;
        [ProtoMember(3)]
        public string raidIcon;
        [ProtoMember(4)]
        public int sequence;
        [ProtoMember(5)]
        public Int64 rewardSet;
        [ProtoMember(6)]
        public int maxUserCount;
        [ProtoMember(7)]
        public int durationTime;
        [ProtoMember(8)]
        public int rewardDamagePercent;
        [ProtoMember(9)]
        public int reqCS;
        [ProtoMember(10)]
        public int maxPersonnel;
        [ProtoMember(11)]
        public int battleCount;
        
    
		public SpecGuildRaidDungeon()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildRaidDungeon;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
            // stage and rewardSet are read as int and widened into their Int64 fields. Every other
            // field is a plain int. Keys that are absent or rejected leave 0 on a new object.
            if (CorgiJson.IsValidInt(obj, "stage"))             stage = CorgiJson.ParseInt(obj, "stage");
            if (CorgiJson.IsValidString(obj, "raidIcon"))       raidIcon = CorgiJson.ParseString(obj, "raidIcon");
            if (CorgiJson.IsValidInt(obj, "sequence"))          sequence = CorgiJson.ParseInt(obj, "sequence");
            if (CorgiJson.IsValidInt(obj, "rewardSet"))			rewardSet = CorgiJson.ParseInt(obj, "rewardSet");
            if (CorgiJson.IsValidInt(obj, "maxUserCount"))		maxUserCount = CorgiJson.ParseInt(obj, "maxUserCount");
            if (CorgiJson.IsValidInt(obj, "durationTime"))		durationTime = CorgiJson.ParseInt(obj, "durationTime");
            if (CorgiJson.IsValidInt(obj, "rewardDamagePercent")) rewardDamagePercent = CorgiJson.ParseInt(obj, "rewardDamagePercent");
            if (CorgiJson.IsValidInt(obj, "reqCS")) reqCS = CorgiJson.ParseInt(obj, "reqCS");
            if (CorgiJson.IsValidInt(obj, "maxPersonnel")) maxPersonnel = CorgiJson.ParseInt(obj, "maxPersonnel");
            if (CorgiJson.IsValidInt(obj, "battleCount")) battleCount = CorgiJson.ParseInt(obj, "battleCount");


			// Base parsing runs after the raid-specific fields, and its return value is this
			// method's result.
			return base.Parse(obj);
		}
		/// <summary>
		/// Looks up "name" for this code in guildRaidDungeon. A null result returns fixed fallback
		/// text.
		/// </summary>
		public string name
		{
			get
			{
				string strName = stringTable.GetString(LangStringType.guildRaidDungeon, "name", code);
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
		/// Looks up "desc" for this code in guildRaidDungeon, returning fallback text when nothing
		/// is found.
		/// </summary>
		public string desc
		{
			get
			{
				string strName = stringTable.GetString(LangStringType.guildRaidDungeon, "desc", code);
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
	}
}
