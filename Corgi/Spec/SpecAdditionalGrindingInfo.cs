/*
 * Stores one grinding row keyed by level, read from JSON and serialized through protobuf.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecAdditionalGrindingInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public int exp;
		[ProtoMember(4)]
		public int earningEssence;
		[ProtoMember(5)]
		public int goldIncreaseRatio;
		

		public SpecAdditionalGrindingInfo()
		{
			Category = StaticDataCategory.charInfo;
			DataType = StaticDataType.additionalGrinding;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// level, exp and earningEssence are parsed with no validity check, so every row is
			// expected to supply them.
			level = CorgiJson.ParseInt(obj, "level");
			exp = CorgiJson.ParseInt(obj, "exp");
			earningEssence = CorgiJson.ParseInt(obj, "earningEssence");

			// goldIncreaseRatio is optional; when the key is absent or rejected, it stays 0 on a
			// new object.
			if (CorgiJson.IsValid(obj, "goldIncreaseRatio"))		goldIncreaseRatio = CorgiJson.ParseInt(obj, "goldIncreaseRatio");

			return base.Parse(obj);
		}
	}
}
