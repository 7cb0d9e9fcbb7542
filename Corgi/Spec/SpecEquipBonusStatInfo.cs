/*
 * Holds twenty-two integer stat fields for one equipment level, from level through the two
 * enhanceEarning values, under the item category with the equip-bonus-stat type. Parse copies each
 * JSON key of the same name into its field when IsValidInt accepts it, then hands the object to
 * base.Parse, whose result it returns.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecEquipBonusStatInfo : StaticSpecData
	{
		/// <summary>
		/// Tags run from 2 to 23 without gaps; protobuf matches stored data by these numbers, so
		/// changing or reusing one misreads data already encoded.
		/// </summary>
		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public int critRating;

		[ProtoMember(4)]
		public int luckRating;

		[ProtoMember(5)]
		public int bitterRating;

		[ProtoMember(6)]
		public int counterRating;

		[ProtoMember(7)]
		public int physicalPenetrate;

		[ProtoMember(8)]
		public int magicalPenetrate;

		[ProtoMember(9)]
		public int parryRating;

		[ProtoMember(10)]
		public int physicalMastery;

		[ProtoMember(11)]
		public int elementalMastery;

		[ProtoMember(12)]
		public int marksmanshipMastery;

		[ProtoMember(13)]
		public int natureMastery;

		[ProtoMember(14)]
		public int shadowMastery;

		[ProtoMember(15)]
		public int holyMastery;

		[ProtoMember(16)]
		public int primalMastery;

		[ProtoMember(17)]
		public int spritMastery;

		[ProtoMember(18)]
		public int hpRegen;

		[ProtoMember(19)]
		public int powerConsumption;

		[ProtoMember(20)]
		public int toughness;

		[ProtoMember(21)]
		public int mezResist;

		/// <summary>
		/// SpecSmeltStatInfo has these same two fields under tags 24 and 25, while its tags 22 and
		/// 23 hold smelt cost fields, so tag numbers for these are not shared between the two
		/// types.
		/// </summary>
		[ProtoMember(22)]
		public int enhanceEarningExp;

		[ProtoMember(23)]
		public int enhanceEarningGold;

		public SpecEquipBonusStatInfo ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.equipBonusStatInfo;
		}

		/// <summary>
		/// Every key is checked before reading, so a key that fails IsValidInt leaves its field
		/// untouched, 0 on a fresh object; for example {"level":5,"critRating":12} sets those two
		/// fields and leaves the other twenty at 0. Each key sets only its own field, so the order
		/// of the checks has no effect.
		/// </summary>
		public override bool Parse (JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "level")) {
				this.level = CorgiJson.ParseInt (obj, "level");
			}
			if (CorgiJson.IsValidInt(obj, "critRating")) {
				this.critRating = CorgiJson.ParseInt (obj, "critRating");
			}
			if (CorgiJson.IsValidInt(obj, "luckRating")) {
				this.luckRating = CorgiJson.ParseInt (obj, "luckRating");
			}
			if (CorgiJson.IsValidInt(obj, "bitterRating")) {
				this.bitterRating = CorgiJson.ParseInt (obj, "bitterRating");
			}
			if (CorgiJson.IsValidInt(obj, "counterRating")) {
				this.counterRating = CorgiJson.ParseInt (obj, "counterRating");
			}
			if (CorgiJson.IsValidInt(obj, "physicalPenetrate")) {
				this.physicalPenetrate = CorgiJson.ParseInt (obj, "physicalPenetrate");
			}
			if (CorgiJson.IsValidInt(obj, "magicalPenetrate")) {
				this.magicalPenetrate = CorgiJson.ParseInt (obj, "magicalPenetrate");
			}
			if (CorgiJson.IsValidInt(obj, "parryRating")) {
				this.parryRating = CorgiJson.ParseInt (obj, "parryRating");
			}
			if (CorgiJson.IsValidInt(obj, "physicalMastery")) {
				this.physicalMastery = CorgiJson.ParseInt (obj, "physicalMastery");
			}
			if (CorgiJson.IsValidInt(obj, "elementalMastery")) {
				this.elementalMastery = CorgiJson.ParseInt (obj, "elementalMastery");
			}
			if (CorgiJson.IsValidInt(obj, "marksmanshipMastery")) {
				this.marksmanshipMastery = CorgiJson.ParseInt (obj, "marksmanshipMastery");
			}
			if (CorgiJson.IsValidInt(obj, "natureMastery")) {
				this.natureMastery = CorgiJson.ParseInt (obj, "natureMastery");
			}
			if (CorgiJson.IsValidInt(obj, "shadowMastery")) {
				this.shadowMastery = CorgiJson.ParseInt (obj, "shadowMastery");
			}
			if (CorgiJson.IsValidInt(obj, "holyMastery")) {
				this.holyMastery = CorgiJson.ParseInt (obj, "holyMastery");
			}
			if (CorgiJson.IsValidInt(obj, "primalMastery")) {
				this.primalMastery = CorgiJson.ParseInt (obj, "primalMastery");
			}
			if (CorgiJson.IsValidInt(obj, "spritMastery")) {
				this.spritMastery = CorgiJson.ParseInt (obj, "spritMastery");
			}
			if (CorgiJson.IsValidInt(obj, "hpRegen")) {
				this.hpRegen = CorgiJson.ParseInt (obj, "hpRegen");
			}
			if (CorgiJson.IsValidInt(obj, "powerConsumption")) {
				this.powerConsumption = CorgiJson.ParseInt (obj, "powerConsumption");
			}
			if (CorgiJson.IsValidInt(obj, "toughness")) {
				this.toughness = CorgiJson.ParseInt (obj, "toughness");
			}
			if (CorgiJson.IsValidInt(obj, "mezResist")) {
				this.mezResist = CorgiJson.ParseInt (obj, "mezResist");
			}
			if (CorgiJson.IsValidInt(obj, "enhanceEarningExp")) {
				this.enhanceEarningExp = CorgiJson.ParseInt (obj, "enhanceEarningExp");
			}
			if (CorgiJson.IsValidInt(obj, "enhanceEarningGold")) {
				this.enhanceEarningGold = CorgiJson.ParseInt (obj, "enhanceEarningGold");
			}
			// Base parsing runs after the fields are set; its return value is the method's result,
			// since nothing above can fail.
			return base.Parse (obj);
		}
	}
}
