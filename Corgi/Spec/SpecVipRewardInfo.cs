/*
 * Holds the rewards for one VIP rank: daily skill sets and daily item sets, each with a ratio
 * list, and a list of raw JSON entry rewards. Parse builds each nested set by reading the outer
 * array and converting every inner array into a list of longs. The constructor sets noCode and
 * places the record in the configInfo category.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecVipRewardInfo : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public int vipRank;
		/// <summary>
		/// Parse appends each parsed set to this list instead of replacing it.
		/// </summary>
		[ProtoBuf.ProtoMember(3)] public NestedList<long> dailySkillSet = new NestedList<long>();
		/// <summary>
		/// The whole list is replaced when the key is present, unlike dailySkillSet, which is
		/// appended to.
		/// </summary>
		[ProtoBuf.ProtoMember(4)] public List<long> dailySkillSetRatio = new List<long>();
		[ProtoBuf.ProtoMember(5)] public NestedList<long> dailyItemSet = new NestedList<long>();
		[ProtoBuf.ProtoMember(6)] public List<long> dailyItemSetRatio = new List<long>();
        /// <summary>
        /// Entries stay as unconverted JSONObject values.
        /// </summary>
        [ProtoBuf.ProtoMember(7)] public List<JSONObject> entryRewardSet = new List<JSONObject>();

        public SpecVipRewardInfo()
		{
			Category = StaticDataCategory.configInfo;
			DataType = StaticDataType.vipRewardInfo;
			noCode = true;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "vipRank"))
			{
				vipRank = CorgiJson.ParseInt(obj, "vipRank");
			}
			if (CorgiJson.IsValid(obj, "dailySkillSet"))
			{
				// Each element of the outer array must itself be an array, and ParseArrayLong
				// turns it into one inner list. For example, [[1,2],[3]] gives two sets, {1,2} and
				// {3}.
				foreach (JSONObject elem in CorgiJson.ParseArray(obj, "dailySkillSet"))
				{
					var list = CorgiJson.ParseArrayLong(elem);
					dailySkillSet.Add(list);
				}
			}
			if (CorgiJson.IsValid(obj, "dailySkillSetRatio"))
			{
				dailySkillSetRatio = CorgiJson.ParseArrayLong(obj, "dailySkillSetRatio");
			}
			if (CorgiJson.IsValid(obj, "dailyItemSet"))
			{
				foreach (JSONObject elem in CorgiJson.ParseArray(obj, "dailyItemSet"))
				{
					var list = CorgiJson.ParseArrayLong(elem);
					dailyItemSet.Add(list);
				}
			}
			if (CorgiJson.IsValid(obj, "dailyItemSetRatio"))
			{
				dailyItemSetRatio = CorgiJson.ParseArrayLong(obj, "dailyItemSetRatio");
			}
            if (CorgiJson.IsValid(obj, "entryRewardSet"))
            {
                // Replaces the list with the parsed array as a whole.
                entryRewardSet = CorgiJson.ParseArray(obj, "entryRewardSet");
            }

            return base.Parse(obj);
		}
	}
}
