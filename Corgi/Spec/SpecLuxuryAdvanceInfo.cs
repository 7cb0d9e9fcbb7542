/*
 * Holds six integer values for one luxury grade and type, parsed from JSON keys of the same names
 * under the item category with the luxury-advance type.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecLuxuryAdvanceInfo : StaticSpecData
	{
		/// <summary>
		/// Grade and type are plain ints; nothing in this class limits their range.
		/// </summary>
		[ProtoMember(2)]
		public int luxuryGrade;

		[ProtoMember(3)]
		public int luxuryType;

		[ProtoMember(4)]
		public int luxuryAdvanceValue;

		[ProtoMember(5)]
		public int luxuryAdvanceGold;

		[ProtoMember(6)]
		public int luxuryFusionGold;

		[ProtoMember(7)]
		public int luxuryClearBindGem;

		public SpecLuxuryAdvanceInfo ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.luxuryAdvanceInfo;
		}

		/// <summary>
		/// Each key is read only after IsValidInt accepts it, so missing keys leave their fields at
		/// 0 on a new object; the result comes from base.Parse alone.
		/// </summary>
		public override bool Parse (JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "luxuryGrade")) {
				this.luxuryGrade = CorgiJson.ParseInt (obj, "luxuryGrade");
			}
			if (CorgiJson.IsValidInt(obj, "luxuryType")) {
				this.luxuryType = CorgiJson.ParseInt (obj, "luxuryType");
			}
			if (CorgiJson.IsValidInt(obj, "luxuryAdvanceValue")) {
				this.luxuryAdvanceValue = CorgiJson.ParseInt (obj, "luxuryAdvanceValue");
			}
			if (CorgiJson.IsValidInt(obj, "luxuryAdvanceGold")) {
				this.luxuryAdvanceGold = CorgiJson.ParseInt (obj, "luxuryAdvanceGold");
			}
			if (CorgiJson.IsValidInt(obj, "luxuryFusionGold")) {
				this.luxuryFusionGold = CorgiJson.ParseInt (obj, "luxuryFusionGold");
			}
			if (CorgiJson.IsValidInt(obj, "luxuryClearBindGem")) {
				this.luxuryClearBindGem = CorgiJson.ParseInt (obj, "luxuryClearBindGem");
			}
			return base.Parse (obj);
		}
	}
}
