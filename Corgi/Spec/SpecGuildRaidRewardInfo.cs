/*
 * Describes a guild raid reward row: a name, exp and ranking-point rewards, and two lists, long
 * item values and int chances, read from JSON.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildRaidRewardInfo : StaticSpecData
	{
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int rewardExp;
        [ProtoMember(4)]
        public int rewardRankingPoint;
        /// <summary>
        /// itemReward holds Int64 values and itemChance holds ints. Each list is parsed from its
        /// own key independently of the other.
        /// </summary>
        [ProtoMember(5)]
        public List<Int64> itemReward;
        [ProtoMember(6)]
        public List<int> itemChance;

		public SpecGuildRaidRewardInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildRaidRewardInfo;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
            // Every key is optional. Absent ones leave 0 for ints and null for the string and
            // lists on a new object.
            if (CorgiJson.IsValidString(obj, "name"))                   name = CorgiJson.ParseString(obj, "name");
            if (CorgiJson.IsValidInt(obj, "rewardExp"))                 rewardExp = CorgiJson.ParseInt(obj, "rewardExp");
            if (CorgiJson.IsValidInt(obj, "rewardRankingPoint"))        rewardRankingPoint = CorgiJson.ParseInt(obj, "rewardRankingPoint");
            if (CorgiJson.IsValid(obj, "itemReward"))                   itemReward = CorgiJson.ParseArrayLong(obj, "itemReward");
            if (CorgiJson.IsValid(obj, "itemChance"))                   itemChance = CorgiJson.ParseArrayInt(obj, "itemChance");

			// The base class parses after these fields, and its result is returned unchanged.
			return base.Parse(obj);
		}
	}
}
