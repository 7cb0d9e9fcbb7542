/*
 * Turns one JSON record for an equipment sub type into a sub-type enum and two parallel lists that
 * pair a stat type with its value. Each known stat key is checked in a fixed order, and a stat is
 * stored only when its value is above zero. The record's remaining handling and the method's
 * result come from the base class Parse.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// StaticSpecData extender for EquipSubTypeInfo
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class SpecEquipSubTypeInfo : StaticSpecData
	{
		/// <summary>
		/// Keeps the enum's default value when the record has no "subType" key.
		/// </summary>
		[ProtoMember(2)] public EquipSubType subType;
		/// <summary>
		/// Holds the value for statTypeList at the same index. Both lists grow together in Parse,
		/// in the order the keys are checked there: attack, spell, armor, resist, hp, crit, luck,
		/// exp, gold.
		/// </summary>
		[ProtoMember(3)] public List<float> statValueList = new List<float>();
		[ProtoMember(4)] public List<StatType> statTypeList = new List<StatType>();

		public SpecEquipSubTypeInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.equipSubTypeInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValid(obj, "subType"))
			{
				string strSubType = CorgiJson.ParseString(obj, "subType");
				// Enum.Parse is called with ignoreCase true, so "sword" and "Sword" give the same
				// value. A name that matches no member throws an exception instead of returning
				// false.
				subType = (EquipSubType) Enum.Parse(typeof(EquipSubType), strSubType, true);
			}

			if (CorgiJson.IsValid(obj, "attackPower"))
			{
				float attackPower = (float) CorgiJson.ParseDouble(obj, "attackPower");
				// Zero or negative values are skipped. For example, armor 0 and hp 50 add only one
				// pair, MaxHP = 50.
				if (attackPower > 0f)
				{
					statTypeList.Add(StatType.AttackPower);
					statValueList.Add(attackPower);
				}
			}

			if (CorgiJson.IsValid(obj, "spellPower"))
			{
				float spellPower = (float) CorgiJson.ParseDouble(obj, "spellPower");
				if (spellPower > 0f)
				{
					statTypeList.Add(StatType.SpellPower);
					statValueList.Add(spellPower);
				}
			}

			if (CorgiJson.IsValid(obj, "armor"))
			{
				float armor = (float) CorgiJson.ParseDouble(obj, "armor");
				if (armor > 0f)
				{
					statTypeList.Add(StatType.Armor);
					statValueList.Add(armor);
				}
			}

			if (CorgiJson.IsValid(obj, "spellResist"))
			{
				float spellResist = (float) CorgiJson.ParseDouble(obj, "spellResist");
				if (spellResist > 0f)
				{
					statTypeList.Add(StatType.SpellResist);
					statValueList.Add(spellResist);
				}
			}

			if (CorgiJson.IsValid(obj, "hp"))
			{
				// The JSON key is "hp", but it is stored under StatType.MaxHP.
				float maxHp = (float) CorgiJson.ParseDouble(obj, "hp");
				if (maxHp > 0f)
				{
					statTypeList.Add(StatType.MaxHP);
					statValueList.Add(maxHp);
				}
			}

			if (CorgiJson.IsValid(obj, "critRating"))
			{
				float critRating = (float) CorgiJson.ParseDouble(obj, "critRating");
				if (critRating > 0f)
				{
					statTypeList.Add(StatType.CritRating);
					statValueList.Add(critRating);
				}
			}

			if (CorgiJson.IsValid(obj, "luckRating"))
			{
				float luckRating = (float) CorgiJson.ParseDouble(obj, "luckRating");
				if (luckRating > 0f)
				{
					statTypeList.Add(StatType.LuckRating);
					statValueList.Add(luckRating);
				}
			}

			if (CorgiJson.IsValid(obj, "enhanceEarningExp"))
			{
				float enhanceEarningExp = (float) CorgiJson.ParseDouble(obj, "enhanceEarningExp");
				if (enhanceEarningExp > 0f)
				{
					statTypeList.Add(StatType.EnhanceEarningExp);
					statValueList.Add(enhanceEarningExp);
				}
			}

			if (CorgiJson.IsValid(obj, "enhanceEarningGold"))
			{
				float enhanceEarningGold = (float) CorgiJson.ParseDouble(obj, "enhanceEarningGold");
				if (enhanceEarningGold > 0f)
				{
					statTypeList.Add(StatType.EnhanceEarningGold);
					statValueList.Add(enhanceEarningGold);
				}
			}

			// The lists are appended to and never cleared, so parsing twice into the same instance
			// repeats every pair.
			return base.Parse(obj);
		}
	}
}
