using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi.Spec;
using Corgi;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    private static void Write(Corgi.Spec.SpecEquipInfo obj, ProtoWriter dest){if ((object) obj.GetType() != typeof (global::Corgi.Spec.SpecEquipInfo))
      TypeModel.ThrowUnexpectedSubtype(typeof (global::Corgi.Spec.SpecEquipInfo), obj.GetType());
    if (obj.iconName != null)
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
      ProtoWriter.WriteString(obj.iconName, dest);
    }
    Corgi.EquipType equipType = obj.equipType;
    if (equipType != 0)
    {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      switch (equipType)
      {
        case Corgi.EquipType.Weapon:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipType.Head:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipType.Body:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipType.Arms:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipType.Leg:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipType.Necklace:
          ProtoWriter.WriteInt32(5, dest);
          break;
        case Corgi.EquipType.Ring:
          ProtoWriter.WriteInt32(6, dest);
          break;
        case Corgi.EquipType.Shield:
          ProtoWriter.WriteInt32(7, dest);
          break;
        case Corgi.EquipType.Artfact:
          ProtoWriter.WriteInt32(8, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) equipType);
          break;
      }
    }
    Corgi.EquipSubType subType = obj.subType;
    if (subType != 0)
    {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      switch (subType)
      {
        case Corgi.EquipSubType.Body:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipSubType.Head:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipSubType.Hair:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipSubType.Arms:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipSubType.Leg:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipSubType.Bracelet:
          ProtoWriter.WriteInt32(5, dest);
          break;
        case Corgi.EquipSubType.Necklace:
          ProtoWriter.WriteInt32(6, dest);
          break;
        case Corgi.EquipSubType.Ring:
          ProtoWriter.WriteInt32(7, dest);
          break;
        case Corgi.EquipSubType.Shield:
          ProtoWriter.WriteInt32(8, dest);
          break;
        case Corgi.EquipSubType.Artifact:
          ProtoWriter.WriteInt32(9, dest);
          break;
        case Corgi.EquipSubType.OneHandSword:
          ProtoWriter.WriteInt32(10, dest);
          break;
        case Corgi.EquipSubType.TwoHandSword:
          ProtoWriter.WriteInt32(11, dest);
          break;
        case Corgi.EquipSubType.Knuckle:
          ProtoWriter.WriteInt32(12, dest);
          break;
        case Corgi.EquipSubType.Spear:
          ProtoWriter.WriteInt32(13, dest);
          break;
        case Corgi.EquipSubType.Staff:
          ProtoWriter.WriteInt32(14, dest);
          break;
        case Corgi.EquipSubType.Wand:
          ProtoWriter.WriteInt32(15, dest);
          break;
        case Corgi.EquipSubType.Pistol:
          ProtoWriter.WriteInt32(16, dest);
          break;
        case Corgi.EquipSubType.Bow:
          ProtoWriter.WriteInt32(17, dest);
          break;
        case Corgi.EquipSubType.Talisman:
          ProtoWriter.WriteInt32(18, dest);
          break;
        case Corgi.EquipSubType.SummonStone:
          ProtoWriter.WriteInt32(19, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) subType);
          break;
      }
    }
    Corgi.EquipGrade equipGrade = obj.equipGrade;
    if (equipGrade != 0)
    {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
      switch (equipGrade)
      {
        case Corgi.EquipGrade.Normal:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipGrade.Rare:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipGrade.Epic:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipGrade.Unique:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipGrade.Legendery:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipGrade.Mythical:
          ProtoWriter.WriteInt32(5, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) equipGrade);
          break;
      }
    }
    int equipLevel = obj.equipLevel;
    if (equipLevel != 0)
    {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteInt32(equipLevel, dest);
    }
    List<Corgi.CharacterType> enableChar = obj.enableChar;
    if (enableChar != null)
    {
      using (List<Corgi.CharacterType>.Enumerator enumerator = enableChar.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Corgi.CharacterType current = enumerator.Current;
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
          switch (current)
          {
            case Corgi.CharacterType.None:
              ProtoWriter.WriteInt32(0, dest);
              break;
            case Corgi.CharacterType.Warrior:
              ProtoWriter.WriteInt32(1, dest);
              break;
            case Corgi.CharacterType.Magician:
              ProtoWriter.WriteInt32(2, dest);
              break;
            case Corgi.CharacterType.Archer:
              ProtoWriter.WriteInt32(3, dest);
              break;
            case Corgi.CharacterType.Monk:
              ProtoWriter.WriteInt32(4, dest);
              break;
            case Corgi.CharacterType.Thief:
              ProtoWriter.WriteInt32(5, dest);
              break;
            case Corgi.CharacterType.Fighter:
              ProtoWriter.WriteInt32(6, dest);
              break;
            case Corgi.CharacterType.Esper:
              ProtoWriter.WriteInt32(7, dest);
              break;
            case Corgi.CharacterType.Dark:
              ProtoWriter.WriteInt32(8, dest);
              break;
            case Corgi.CharacterType.Force:
              ProtoWriter.WriteInt32(9, dest);
              break;
            case Corgi.CharacterType.Hunter:
              ProtoWriter.WriteInt32(10, dest);
              break;
            case Corgi.CharacterType.Techer:
              ProtoWriter.WriteInt32(11, dest);
              break;
            case Corgi.CharacterType.Necromancer:
              ProtoWriter.WriteInt32(12, dest);
              break;
            case Corgi.CharacterType.Valkyrie:
              ProtoWriter.WriteInt32(13, dest);
              break;
            case Corgi.CharacterType.NoName1:
              ProtoWriter.WriteInt32(14, dest);
              break;
            case Corgi.CharacterType.NoName2:
              ProtoWriter.WriteInt32(15, dest);
              break;
            case Corgi.CharacterType.NoName3:
              ProtoWriter.WriteInt32(16, dest);
              break;
            case Corgi.CharacterType.EnableAll:
              ProtoWriter.WriteInt32(99, dest);
              break;
            default:
              ProtoWriter.ThrowEnumException(dest, (object) current);
              break;
          }
        }
      }
    }
    int minCharLevel = obj.minCharLevel;
    if (minCharLevel != 0)
    {
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
      ProtoWriter.WriteInt32(minCharLevel, dest);
    }
    int attackPower = obj.attackPower;
    if (attackPower != 0)
    {
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
      ProtoWriter.WriteInt32(attackPower, dest);
    }
    int armor = obj.armor;
    if (armor != 0)
    {
      ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
      ProtoWriter.WriteInt32(armor, dest);
    }
    int spellPower = obj.spellPower;
    if (spellPower != 0)
    {
      ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
      ProtoWriter.WriteInt32(spellPower, dest);
    }
    int spellResist = obj.spellResist;
    if (spellResist != 0)
    {
      ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
      ProtoWriter.WriteInt32(spellResist, dest);
    }
    int hp = obj.hp;
    if (hp != 0)
    {
      ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
      ProtoWriter.WriteInt32(hp, dest);
    }
    int hpRegen = obj.hpRegen;
    if (hpRegen != 0)
    {
      ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
      ProtoWriter.WriteInt32(hpRegen, dest);
    }
    int critRating = obj.critRating;
    if (critRating != 0)
    {
      ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
      ProtoWriter.WriteInt32(critRating, dest);
    }
    int luckRating = obj.luckRating;
    if (luckRating != 0)
    {
      ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
      ProtoWriter.WriteInt32(luckRating, dest);
    }
    int initiative = obj.initiative;
    if (initiative != 0)
    {
      ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
      ProtoWriter.WriteInt32(initiative, dest);
    }
    int powerRegen = obj.powerRegen;
    if (powerRegen != 0)
    {
      ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
      ProtoWriter.WriteInt32(powerRegen, dest);
    }
    int randomStatCount = obj.randomStatCount;
    if (randomStatCount != 0)
    {
      ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
      ProtoWriter.WriteInt32(randomStatCount, dest);
    }
    List<Corgi.StatType> randomStat = obj.randomStat;
    if (randomStat != null)
    {
      using (List<Corgi.StatType>.Enumerator enumerator = randomStat.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Corgi.StatType current = enumerator.Current;
          ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
          switch (current)
          {
            case Corgi.StatType.None:
              ProtoWriter.WriteInt32(0, dest);
              break;
            case Corgi.StatType.Strength:
              ProtoWriter.WriteInt32(1, dest);
              break;
            case Corgi.StatType.Dexterity:
              ProtoWriter.WriteInt32(2, dest);
              break;
            case Corgi.StatType.Intellgence:
              ProtoWriter.WriteInt32(3, dest);
              break;
            case Corgi.StatType.Concentration:
              ProtoWriter.WriteInt32(4, dest);
              break;
            case Corgi.StatType.Vitality:
              ProtoWriter.WriteInt32(5, dest);
              break;
            case Corgi.StatType.AttackPower:
              ProtoWriter.WriteInt32(6, dest);
              break;
            case Corgi.StatType.Armor:
              ProtoWriter.WriteInt32(7, dest);
              break;
            case Corgi.StatType.SpellPower:
              ProtoWriter.WriteInt32(8, dest);
              break;
            case Corgi.StatType.SpellResist:
              ProtoWriter.WriteInt32(9, dest);
              break;
            case Corgi.StatType.HP:
              ProtoWriter.WriteInt32(10, dest);
              break;
            case Corgi.StatType.HPRegen:
              ProtoWriter.WriteInt32(11, dest);
              break;
            case Corgi.StatType.ExpMBonus:
              ProtoWriter.WriteInt32(12, dest);
              break;
            case Corgi.StatType.GoldMBonus:
              ProtoWriter.WriteInt32(13, dest);
              break;
            case Corgi.StatType.ExpSBonus:
              ProtoWriter.WriteInt32(14, dest);
              break;
            case Corgi.StatType.GoldSBonus:
              ProtoWriter.WriteInt32(15, dest);
              break;
            case Corgi.StatType.CritRating:
              ProtoWriter.WriteInt32(16, dest);
              break;
            case Corgi.StatType.CritDamage:
              ProtoWriter.WriteInt32(17, dest);
              break;
            case Corgi.StatType.HitRating:
              ProtoWriter.WriteInt32(18, dest);
              break;
            case Corgi.StatType.LuckRating:
              ProtoWriter.WriteInt32(19, dest);
              break;
            case Corgi.StatType.EvadeRating:
              ProtoWriter.WriteInt32(20, dest);
              break;
            case Corgi.StatType.Initiative:
              ProtoWriter.WriteInt32(21, dest);
              break;
            case Corgi.StatType.PowerRegen:
              ProtoWriter.WriteInt32(22, dest);
              break;
            case Corgi.StatType.PassiveTrigger:
              ProtoWriter.WriteInt32(23, dest);
              break;
            case Corgi.StatType.PassiveHPEffect:
              ProtoWriter.WriteInt32(24, dest);
              break;
            case Corgi.StatType.PassivePowerEffect:
              ProtoWriter.WriteInt32(25, dest);
              break;
            case Corgi.StatType.IncreaseDuration:
              ProtoWriter.WriteInt32(26, dest);
              break;
            case Corgi.StatType.ReduceDuration:
              ProtoWriter.WriteInt32(27, dest);
              break;
            case Corgi.StatType.IncreasePowerDamage:
              ProtoWriter.WriteInt32(28, dest);
              break;
            case Corgi.StatType.ReducePowerDamage:
              ProtoWriter.WriteInt32(29, dest);
              break;
            case Corgi.StatType.Status:
              ProtoWriter.WriteInt32(30, dest);
              break;
            case Corgi.StatType.Elem_Physical:
              ProtoWriter.WriteInt32(31, dest);
              break;
            case Corgi.StatType.Elem_Gold:
              ProtoWriter.WriteInt32(32, dest);
              break;
            case Corgi.StatType.Elem_Wood:
              ProtoWriter.WriteInt32(33, dest);
              break;
            case Corgi.StatType.Elem_Water:
              ProtoWriter.WriteInt32(34, dest);
              break;
            case Corgi.StatType.Elem_Fire:
              ProtoWriter.WriteInt32(35, dest);
              break;
            case Corgi.StatType.Elem_Earth:
              ProtoWriter.WriteInt32(36, dest);
              break;
            case Corgi.StatType.Elem_Holy:
              ProtoWriter.WriteInt32(37, dest);
              break;
            case Corgi.StatType.Elem_Unholy:
              ProtoWriter.WriteInt32(38, dest);
              break;
            case Corgi.StatType.Elem_Divine:
              ProtoWriter.WriteInt32(39, dest);
              break;
            default:
              ProtoWriter.ThrowEnumException(dest, (object) current);
              break;
          }
        }
      }
    }
    List<long> passiveSkills = obj.passiveSkills;
    if (passiveSkills != null)
    {
      using (List<long>.Enumerator enumerator = passiveSkills.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          long current = enumerator.Current;
      ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
      ProtoWriter.WriteInt64(current, dest);
    }
  }
    }
    List<long> passiveSkillValue = obj.passiveSkillValue;
    if (passiveSkillValue != null)
    {
      using (List<long>.Enumerator enumerator = passiveSkillValue.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          long current = enumerator.Current;
      ProtoWriter.WriteFieldHeader(22, WireType.Variant, dest);
      ProtoWriter.WriteInt64(current, dest);
    }
  }
    }
    long setCode = obj.setCode;
    if (setCode != 0L)
    {
      ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
      ProtoWriter.WriteInt64(setCode, dest);
    }
    int sellingPrice = obj.sellingPrice;
    if (sellingPrice != 0)
    {
      ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
      ProtoWriter.WriteInt32(sellingPrice, dest);
    }
    bool growthItem = obj.growthItem;
    if (growthItem)
    {
      ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
      ProtoWriter.WriteBoolean(growthItem, dest);
    }
    List<string> nonValueStatNameList = obj.nonValueStatNameList;
    if (nonValueStatNameList != null)
    {
      using (List<string>.Enumerator enumerator = nonValueStatNameList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string current = enumerator.Current;
          ProtoWriter.WriteFieldHeader(26, WireType.String, dest);
          ProtoWriter.WriteString(current, dest);
        }
      }
    }
    List<long> nonValueStatValueList = obj.nonValueStatValueList;
    if (nonValueStatValueList != null)
    {
      using (List<long>.Enumerator enumerator = nonValueStatValueList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          long current = enumerator.Current;
      ProtoWriter.WriteFieldHeader(27, WireType.Variant, dest);
      ProtoWriter.WriteInt64(current, dest);
    }
  }
    }
    int dustRatio = obj.dustRatio;
    if (dustRatio != 0)
    {
      ProtoWriter.WriteFieldHeader(28, WireType.Variant, dest);
      ProtoWriter.WriteInt32(dustRatio, dest);
    }
    bool overT6 = obj.overT6;
    if (overT6)
    {
      ProtoWriter.WriteFieldHeader(29, WireType.Variant, dest);
      ProtoWriter.WriteBoolean(overT6, dest);
    }
    int additionalCS = obj.additionalCS;
    if (additionalCS != 0)
    {
      ProtoWriter.WriteFieldHeader(30, WireType.Variant, dest);
      ProtoWriter.WriteInt32(additionalCS, dest);
    }
    int equipTier = obj.equipTier;
    if (equipTier != 0)
    {
      ProtoWriter.WriteFieldHeader(31, WireType.Variant, dest);
      ProtoWriter.WriteInt32(equipTier, dest);
    }
    int seasonType = obj.seasonType;
    if (seasonType != 0)
    {
      ProtoWriter.WriteFieldHeader(32, WireType.Variant, dest);
      ProtoWriter.WriteInt32(seasonType, dest);
    }
    int materialExp = obj.materialExp;
    if (materialExp != 0)
    {
      ProtoWriter.WriteFieldHeader(33, WireType.Variant, dest);
      ProtoWriter.WriteInt32(materialExp, dest);
    }
    List<long> setRandomCodeList = obj.setRandomCodeList;
    if (setRandomCodeList != null)
    {
      using (List<long>.Enumerator enumerator = setRandomCodeList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          long current = enumerator.Current;
        ProtoWriter.WriteFieldHeader(34, WireType.Variant, dest);
        ProtoWriter.WriteInt64(current, dest);
        }
      }
    }
    int maxLevel = obj.maxLevel;
    if (maxLevel != 0)
    {
      ProtoWriter.WriteFieldHeader(35, WireType.Variant, dest);
      ProtoWriter.WriteInt32(maxLevel, dest);
    }
}
}
