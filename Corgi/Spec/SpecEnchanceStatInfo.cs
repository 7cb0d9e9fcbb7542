/*
 * Holds one level's enhancement settings, a cap, gold costs and stat values, as integers read from
 * JSON and serialized with protobuf-net. Parse sets only the keys that are present and valid, then
 * returns the result of the base parse.
 */
using System;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecEnchanceStatInfo : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public int level;
		/// <summary>
		/// The tags jump from 2 to 10 and from 12 to 15. protobuf-net matches stored data by tag,
		/// so the existing numbers must keep their meaning.
		/// </summary>
		[ProtoBuf.ProtoMember(10)] public int maxEnchance;
		[ProtoBuf.ProtoMember(11)] public int goldCost;
		[ProtoBuf.ProtoMember(12)] public int goldCostIncrease;
		[ProtoBuf.ProtoMember(15)] public int statValue;
		[ProtoBuf.ProtoMember(16)] public int enhanceValue;

		public SpecEnchanceStatInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.enchanceStatInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "level"))
			{
				level = CorgiJson.ParseInt(obj, "level");
			}
			if (CorgiJson.IsValidInt(obj, "maxEnchance"))
			{
				maxEnchance = CorgiJson.ParseInt(obj, "maxEnchance");
			}
			if (CorgiJson.IsValidInt(obj, "goldCost"))
			{
				goldCost = CorgiJson.ParseInt(obj, "goldCost");
			}
			if (CorgiJson.IsValidInt(obj, "goldCostIncrease"))
			{
				goldCostIncrease = CorgiJson.ParseInt(obj, "goldCostIncrease");
			}
			// statValue and enhanceValue are checked with the untyped IsValid before ParseInt,
			// unlike the fields above.
			if (CorgiJson.IsValid(obj, "statValue"))
			{
				statValue = CorgiJson.ParseInt(obj, "statValue");
			}
			if (CorgiJson.IsValid(obj, "enhanceValue"))
			{
				enhanceValue = CorgiJson.ParseInt(obj, "enhanceValue");
			}
            
			return base.Parse(obj);
		}        
	}
}
