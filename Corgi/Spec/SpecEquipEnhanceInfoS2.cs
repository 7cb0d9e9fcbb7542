/*
 * Holds a dust ratio and an enhance experience value for item spec data, parsed from JSON with the
 * ratio read as a double and narrowed to float.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecEquipEnhanceInfoS2 : StaticSpecData
	{
		[ProtoMember(2)]
		public float dustRatio;

		[ProtoMember(3)]
		public int enhanceExp;

		public SpecEquipEnhanceInfoS2 ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.equipEnhanceInfoS2;
		}

		public override bool Parse (JSONObject obj)
		{
			// Unlike enhanceExp, dustRatio is read with no validity check first.
			this.dustRatio = (float)CorgiJson.ParseDouble (obj, "dustRatio");
			if (CorgiJson.IsValidInt(obj, "enhanceExp")) {
				this.enhanceExp = CorgiJson.ParseInt (obj, "enhanceExp");
			}
			return base.Parse (obj);
		}
	}
}
