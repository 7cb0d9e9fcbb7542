/*
 * Holds twenty-four integer fields for one smelt level: the twenty stats from level to mezResist,
 * two smelt gold cost values and two enhanceEarning values, under the item category with the
 * smelt-stat type. The first twenty match SpecEquipBonusStatInfo in both name and tag. Parse
 * copies each JSON key of the same name into its field when IsValidInt accepts it, then returns
 * base.Parse's result.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecSmeltStatInfo : StaticSpecData
	{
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
		/// Tags 22 and 23 go to the smelt cost fields here, while SpecEquipBonusStatInfo uses them
		/// for enhanceEarningExp and enhanceEarningGold, so data encoded as one type and decoded as
		/// the other would land these values in the wrong fields.
		/// </summary>
		[ProtoMember(22)]
		public int smeltGoldCost;

		[ProtoMember(23)]
		public int smeltGoldCostIncrease;

		[ProtoMember(24)]
		public int enhanceEarningExp;

		[ProtoMember(25)]
		public int enhanceEarningGold;

		public SpecSmeltStatInfo ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.smeltStatInfo;
		}

		/// <summary>
		/// Parse order differs from tag order, with the enhanceEarning keys read before the smelt
		/// cost keys; each key sets only its own field, so order has no effect. For example
		/// {"level":4,"smeltGoldCost":1000,"smeltGoldCostIncrease":50} sets those three fields and
		/// leaves the other twenty-one at 0 on a new object.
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
			// Read last but tagged 22 and 23; moving these blocks is harmless, while changing the
			// tags breaks data already encoded.
			if (CorgiJson.IsValidInt(obj, "smeltGoldCost")) {
				this.smeltGoldCost = CorgiJson.ParseInt (obj, "smeltGoldCost");
			}
			if (CorgiJson.IsValidInt(obj, "smeltGoldCostIncrease")) {
				this.smeltGoldCostIncrease = CorgiJson.ParseInt (obj, "smeltGoldCostIncrease");
			}
			return base.Parse (obj);
		}
	}
}
