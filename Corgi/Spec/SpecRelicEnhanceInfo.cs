/*
 * Holds, for one relic enhance level, an int per grade (common, rare, epic, fabled, legendary) and
 * a matching gold value per grade, parsed from JSON under the item category with the relic-enhance
 * type.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecRelicEnhanceInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public int level;

		/// <summary>
		/// Tags 3 to 7 hold the five grade values and tags 8 to 12 their Gold counterparts in the
		/// same grade order, so common pairs with commonGold, rare with rareGold and so on.
		/// </summary>
		[ProtoMember(3)]
		public int common;

		[ProtoMember(4)]
		public int rare;

		[ProtoMember(5)]
		public int epic;

		[ProtoMember(6)]
		public int fabled;

		[ProtoMember(7)]
		public int legendary;

		[ProtoMember(8)]
		public int commonGold;

		[ProtoMember(9)]
		public int rareGold;

		[ProtoMember(10)]
		public int epicGold;

		[ProtoMember(11)]
		public int fabledGold;

		[ProtoMember(12)]
		public int legendaryGold;

		public SpecRelicEnhanceInfo ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.relicEnhanceInfo;
		}

		/// <summary>
		/// All eleven keys are guarded by IsValidInt; for example
		/// {"level":3,"rare":40,"rareGold":900} sets three fields and leaves the other eight at 0
		/// on a new object, then the method returns base.Parse's result.
		/// </summary>
		public override bool Parse (JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "level")) {
				this.level = CorgiJson.ParseInt (obj, "level");
			}
			if (CorgiJson.IsValidInt(obj, "common")) {
				this.common = CorgiJson.ParseInt (obj, "common");
			}
			if (CorgiJson.IsValidInt(obj, "rare")) {
				this.rare = CorgiJson.ParseInt (obj, "rare");
			}
			if (CorgiJson.IsValidInt(obj, "epic")) {
				this.epic = CorgiJson.ParseInt (obj, "epic");
			}
			if (CorgiJson.IsValidInt(obj, "fabled")) {
				this.fabled = CorgiJson.ParseInt (obj, "fabled");
			}
			if (CorgiJson.IsValidInt(obj, "legendary")) {
				this.legendary = CorgiJson.ParseInt (obj, "legendary");
			}
			if (CorgiJson.IsValidInt(obj, "commonGold")) {
				this.commonGold = CorgiJson.ParseInt (obj, "commonGold");
			}
			if (CorgiJson.IsValidInt(obj, "rareGold")) {
				this.rareGold = CorgiJson.ParseInt (obj, "rareGold");
			}
			if (CorgiJson.IsValidInt(obj, "epicGold")) {
				this.epicGold = CorgiJson.ParseInt (obj, "epicGold");
			}
			if (CorgiJson.IsValidInt(obj, "fabledGold")) {
				this.fabledGold = CorgiJson.ParseInt (obj, "fabledGold");
			}
			if (CorgiJson.IsValidInt(obj, "legendaryGold")) {
				this.legendaryGold = CorgiJson.ParseInt (obj, "legendaryGold");
			}
			return base.Parse (obj);
		}
	}
}
