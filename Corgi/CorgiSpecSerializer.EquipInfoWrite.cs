/*
 * Serializes a SpecEquipInfo object into protobuf wire format through a ProtoWriter, as one
 * partial piece of CorgiSpecSerializer. The single Write method first rejects any object whose
 * runtime type is not exactly SpecEquipInfo, then emits fields in ascending field-number order
 * from 2 to 35. Scalar fields are skipped when they hold their default (zero, false or null). Each
 * list element gets its own header, so lists are written unpacked. Enum values are translated
 * member by member into explicit wire integers, and any unlisted value aborts the write. All
 * output goes to the caller's dest writer, so a failure partway leaves earlier fields already
 * written there.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi.Spec;
using Corgi;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// The guard compares exact runtime types, so a subclass instance throws here before anything
    /// reaches dest, even though it would also satisfy the parameter type.
    /// </summary>
    private static void Write(Corgi.Spec.SpecEquipInfo obj, ProtoWriter dest){if ((object) obj.GetType() != typeof (global::Corgi.Spec.SpecEquipInfo))
      TypeModel.ThrowUnexpectedSubtype(typeof (global::Corgi.Spec.SpecEquipInfo), obj.GetType());
    // Only null is skipped; an empty string is still written, as the header followed by a zero
    // length.
    if (obj.iconName != null)
    {
      // A field header is the varint of (fieldNumber << 3) | wireType; for field 2 with
      // WireType.String that is (2 << 3) | 2 = 18, one byte 0x12.
      ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
      ProtoWriter.WriteString(obj.iconName, dest);
    }
    // The != 0 test checks the enum's underlying value, while the switch maps by member name to a
    // wire number. A member whose underlying value is 0 is therefore never written, whatever wire
    // number the switch gives it.
    Corgi.EquipType equipType = obj.equipType;
    if (equipType != 0)
    {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      // Each case writes a fixed wire number rather than casting the enum, so the wire values stay
      // stable even if the member order changes. A value outside the listed members, such as an
      // arbitrary int cast to EquipType, goes to ThrowEnumException after the header was already
      // written.
      switch (equipType)
      {
        case Corgi.EquipType.Weapon:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipType.Armor:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipType.Cloak:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipType.Trinket:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipType.Helmet:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipType.Glove:
          ProtoWriter.WriteInt32(5, dest);
          break;
        case Corgi.EquipType.Boots:
          ProtoWriter.WriteInt32(6, dest);
          break;
        case Corgi.EquipType.HonorFlag:
          ProtoWriter.WriteInt32(7, dest);
          break;
        case Corgi.EquipType.Relic:
          ProtoWriter.WriteInt32(8, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) equipType);
          break;
      }
    }
    // The same skip-on-zero rule applies to subType, which is field 4.
    Corgi.EquipSubType subType = obj.subType;
    if (subType != 0)
    {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      // Worked example: EquipSubType.Bow maps to 5 and the field 4 Variant header is (4 << 3) | 0
      // = 32, so the bytes written are 0x20 0x05.
      switch (subType)
      {
        case Corgi.EquipSubType.Etc:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipSubType.OneHanded:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipSubType.TwoHanded:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipSubType.Scepter:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipSubType.Staff:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipSubType.Bow:
          ProtoWriter.WriteInt32(5, dest);
          break;
        case Corgi.EquipSubType.Dagger:
          ProtoWriter.WriteInt32(6, dest);
          break;
        case Corgi.EquipSubType.Heavy:
          ProtoWriter.WriteInt32(7, dest);
          break;
        case Corgi.EquipSubType.Medium:
          ProtoWriter.WriteInt32(8, dest);
          break;
        case Corgi.EquipSubType.Robe:
          ProtoWriter.WriteInt32(9, dest);
          break;
        case Corgi.EquipSubType.Helm:
          ProtoWriter.WriteInt32(10, dest);
          break;
        case Corgi.EquipSubType.Hood:
          ProtoWriter.WriteInt32(11, dest);
          break;
        case Corgi.EquipSubType.Gauntlet:
          ProtoWriter.WriteInt32(12, dest);
          break;
        case Corgi.EquipSubType.Mitt:
          ProtoWriter.WriteInt32(13, dest);
          break;
        case Corgi.EquipSubType.PlateBoots:
          ProtoWriter.WriteInt32(14, dest);
          break;
        case Corgi.EquipSubType.Shoes:
          ProtoWriter.WriteInt32(15, dest);
          break;
        case Corgi.EquipSubType.BlueCloak:
          ProtoWriter.WriteInt32(16, dest);
          break;
        case Corgi.EquipSubType.RedCloak:
          ProtoWriter.WriteInt32(17, dest);
          break;
        case Corgi.EquipSubType.Trinket:
          ProtoWriter.WriteInt32(18, dest);
          break;
        case Corgi.EquipSubType.HonorFlag:
          ProtoWriter.WriteInt32(19, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) subType);
          break;
      }
    }
    // The grade is field 5 and ranges from None (wire 0) to Legendary (wire 5); the same
    // zero-value skip applies before the switch.
    Corgi.EquipGrade equipGrade = obj.equipGrade;
    if (equipGrade != 0)
    {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
      switch (equipGrade)
      {
        case Corgi.EquipGrade.None:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case Corgi.EquipGrade.Common:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case Corgi.EquipGrade.Rare:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case Corgi.EquipGrade.Epic:
          ProtoWriter.WriteInt32(3, dest);
          break;
        case Corgi.EquipGrade.Fabled:
          ProtoWriter.WriteInt32(4, dest);
          break;
        case Corgi.EquipGrade.Legendary:
          ProtoWriter.WriteInt32(5, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) equipGrade);
          break;
      }
    }
    // Plain ints are written only when non-zero, so a reader sees an absent field and falls back
    // to 0. A negative value such as -1 is a valid non-zero value; under protobuf varint rules it
    // is sign-extended and takes ten bytes.
    int equipLevel = obj.equipLevel;
    if (equipLevel != 0)
    {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteInt32(equipLevel, dest);
    }
    // A null list writes nothing, and an empty list also writes nothing, so the two cannot be told
    // apart on the wire. Elements are not filtered, so a None entry still produces a header and a
    // 0.
    List<Corgi.CharacterType> enableChar = obj.enableChar;
    if (enableChar != null)
    {
      // The List<T> enumerator throws InvalidOperationException if the list is modified during the
      // loop, which would abort the write midway.
      using (List<Corgi.CharacterType>.Enumerator enumerator = enableChar.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Corgi.CharacterType current = enumerator.Current;
          // The header is repeated for every element (field 7, tag (7 << 3) | 0 = 56). Element
          // order in the list becomes the order on the wire.
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
          switch (current)
          {
            case Corgi.CharacterType.None:
              ProtoWriter.WriteInt32(0, dest);
              break;
            case Corgi.CharacterType.Guardian:
              ProtoWriter.WriteInt32(1, dest);
              break;
            case Corgi.CharacterType.Assassin:
              ProtoWriter.WriteInt32(2, dest);
              break;
            case Corgi.CharacterType.Wizard:
              ProtoWriter.WriteInt32(3, dest);
              break;
            case Corgi.CharacterType.Cleric:
              ProtoWriter.WriteInt32(4, dest);
              break;
            case Corgi.CharacterType.Ranger:
              ProtoWriter.WriteInt32(5, dest);
              break;
            case Corgi.CharacterType.Druid:
              ProtoWriter.WriteInt32(6, dest);
              break;
            case Corgi.CharacterType.Paladin:
              ProtoWriter.WriteInt32(7, dest);
              break;
            case Corgi.CharacterType.Berserker:
              ProtoWriter.WriteInt32(8, dest);
              break;
            case Corgi.CharacterType.Reaver:
              ProtoWriter.WriteInt32(9, dest);
              break;
            case Corgi.CharacterType.Warlock:
              ProtoWriter.WriteInt32(10, dest);
              break;
            case Corgi.CharacterType.Illusionist:
              ProtoWriter.WriteInt32(11, dest);
              break;
            case Corgi.CharacterType.Mystic:
              ProtoWriter.WriteInt32(12, dest);
              break;
            case Corgi.CharacterType.Brigand:
              ProtoWriter.WriteInt32(13, dest);
              break;
            case Corgi.CharacterType.Bard:
              ProtoWriter.WriteInt32(14, dest);
              break;
            case Corgi.CharacterType.Defiler:
              ProtoWriter.WriteInt32(15, dest);
              break;
            case Corgi.CharacterType.Monk:
              ProtoWriter.WriteInt32(16, dest);
              break;
            // All breaks the dense 0 to 16 numbering and maps to wire value 99. Any code that
            // reads this field has to accept 99 as well as the contiguous range.
            case Corgi.CharacterType.All:
              ProtoWriter.WriteInt32(99, dest);
              break;
            default:
              ProtoWriter.ThrowEnumException(dest, (object) current);
              break;
          }
        }
      }
    }
    // Fields 8 to 18 all follow the same write-if-non-zero pattern with WriteInt32, each using its
    // own fixed field number.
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
    // From field 16 upward the header no longer fits in one byte: (16 << 3) | 0 = 128, which
    // encodes as the two-byte varint 0x80 0x01.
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
    // randomStatCount is written independently of the randomStat list below; nothing here checks
    // that it matches that list's length.
    int randomStatCount = obj.randomStatCount;
    if (randomStatCount != 0)
    {
      ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
      ProtoWriter.WriteInt32(randomStatCount, dest);
    }
    // Each StatType in the list is written as its own field 20 entry; a null or empty list writes
    // nothing.
    List<Corgi.StatType> randomStat = obj.randomStat;
    if (randomStat != null)
    {
      using (List<Corgi.StatType>.Enumerator enumerator = randomStat.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Corgi.StatType current = enumerator.Current;
          // The field 20 Variant header is (20 << 3) | 0 = 160, which encodes as 0xA0 0x01.
          ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
          switch (current)
          {
            // StatType.All maps to wire 0; inside a list it is still written, unlike the
            // zero-skipped scalar fields.
            case Corgi.StatType.All:
              ProtoWriter.WriteInt32(0, dest);
              break;
            case Corgi.StatType.CurHP:
              ProtoWriter.WriteInt32(1, dest);
              break;
            case Corgi.StatType.MaxHP:
              ProtoWriter.WriteInt32(2, dest);
              break;
            case Corgi.StatType.CurPower:
              ProtoWriter.WriteInt32(3, dest);
              break;
            case Corgi.StatType.MaxPower:
              ProtoWriter.WriteInt32(4, dest);
              break;
            case Corgi.StatType.HPRegen:
              ProtoWriter.WriteInt32(5, dest);
              break;
            case Corgi.StatType.Initiative:
              ProtoWriter.WriteInt32(6, dest);
              break;
            case Corgi.StatType.AttackPower:
              ProtoWriter.WriteInt32(7, dest);
              break;
            case Corgi.StatType.Armor:
              ProtoWriter.WriteInt32(8, dest);
              break;
            case Corgi.StatType.SpellPower:
              ProtoWriter.WriteInt32(9, dest);
              break;
            case Corgi.StatType.SpellResist:
              ProtoWriter.WriteInt32(10, dest);
              break;
            case Corgi.StatType.CritRating:
              ProtoWriter.WriteInt32(11, dest);
              break;
            case Corgi.StatType.CritModifier:
              ProtoWriter.WriteInt32(12, dest);
              break;
            case Corgi.StatType.LuckRating:
              ProtoWriter.WriteInt32(13, dest);
              break;
            case Corgi.StatType.PowerRegen:
              ProtoWriter.WriteInt32(14, dest);
              break;
            case Corgi.StatType.Dodge:
              ProtoWriter.WriteInt32(15, dest);
              break;
            case Corgi.StatType.HigherPower:
              ProtoWriter.WriteInt32(16, dest);
              break;
            case Corgi.StatType.BitterRating:
              ProtoWriter.WriteInt32(17, dest);
              break;
            case Corgi.StatType.CounterRating:
              ProtoWriter.WriteInt32(18, dest);
              break;
            case Corgi.StatType.PhysicalPenetrate:
              ProtoWriter.WriteInt32(19, dest);
              break;
            case Corgi.StatType.MagicalPenetrate:
              ProtoWriter.WriteInt32(20, dest);
              break;
            case Corgi.StatType.ParryRating:
              ProtoWriter.WriteInt32(21, dest);
              break;
            case Corgi.StatType.PhysicalMastery:
              ProtoWriter.WriteInt32(22, dest);
              break;
            case Corgi.StatType.ElementalMastery:
              ProtoWriter.WriteInt32(23, dest);
              break;
            case Corgi.StatType.MarksmanshipMastery:
              ProtoWriter.WriteInt32(24, dest);
              break;
            case Corgi.StatType.NatureMastery:
              ProtoWriter.WriteInt32(25, dest);
              break;
            case Corgi.StatType.ShadowMastery:
              ProtoWriter.WriteInt32(26, dest);
              break;
            case Corgi.StatType.HolyMastery:
              ProtoWriter.WriteInt32(27, dest);
              break;
            case Corgi.StatType.PrimalMastery:
              ProtoWriter.WriteInt32(28, dest);
              break;
            case Corgi.StatType.SpritMastery:
              ProtoWriter.WriteInt32(29, dest);
              break;
            case Corgi.StatType.PowerConsumption:
              ProtoWriter.WriteInt32(30, dest);
              break;
            case Corgi.StatType.Toughness:
              ProtoWriter.WriteInt32(31, dest);
              break;
            case Corgi.StatType.MezResist:
              ProtoWriter.WriteInt32(32, dest);
              break;
            case Corgi.StatType.ParryModifier:
              ProtoWriter.WriteInt32(33, dest);
              break;
            case Corgi.StatType.MaxHpPercent:
              ProtoWriter.WriteInt32(34, dest);
              break;
            case Corgi.StatType.MaxPowerPercent:
              ProtoWriter.WriteInt32(35, dest);
              break;
            case Corgi.StatType.PowerRegenPercent:
              ProtoWriter.WriteInt32(36, dest);
              break;
            case Corgi.StatType.AttackModifier:
              ProtoWriter.WriteInt32(37, dest);
              break;
            case Corgi.StatType.EnhanceEarningGold:
              ProtoWriter.WriteInt32(38, dest);
              break;
            case Corgi.StatType.EnhanceEarningExp:
              ProtoWriter.WriteInt32(39, dest);
              break;
            default:
              ProtoWriter.ThrowEnumException(dest, (object) current);
              break;
          }
        }
      }
    }
    // Skill ids are written with WriteInt64, one field 21 header per element, and zero entries are
    // kept.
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
    // passiveSkillValue (field 22) is written as a separate repeated field; nothing here pairs it
    // with passiveSkills by index or checks that both lists have the same count.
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
    // setCode is a long, so the default test compares against 0L and a non-zero value goes through
    // WriteInt64.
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
    // A bool is written only when true, so the value on the wire for field 25 is always 1; false
    // is left to the reader's default.
    bool growthItem = obj.growthItem;
    if (growthItem)
    {
      ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
      ProtoWriter.WriteBoolean(growthItem, dest);
    }
    // Each name is a length-delimited field 26 entry. An empty string in the list still produces a
    // header and a zero length.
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
    // Field 27 values are written independently of the names in field 26; any pairing by position
    // depends on both lists being filled in the same order and length.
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
    // Fields 28 to 33 repeat the skip-on-default rule for ints and the write-only-when-true rule
    // for overT6.
    int dustRatio = obj.dustRatio;
    if (dustRatio != 0)
    {
      ProtoWriter.WriteFieldHeader(28, WireType.Variant, dest);
      ProtoWriter.WriteInt32(dustRatio, dest);
    }
    // overT6 is field 29; like growthItem it is emitted only when true.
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
    // Field 34 is another unpacked long list; null and empty both write nothing, and zero elements
    // are written.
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
    // maxLevel is the last field, number 35. The field numbers from 2 to 35 are written in
    // ascending order with no gaps, and field 1 is never written by this method.
    int maxLevel = obj.maxLevel;
    if (maxLevel != 0)
    {
      ProtoWriter.WriteFieldHeader(35, WireType.Variant, dest);
      ProtoWriter.WriteInt32(maxLevel, dest);
    }
}
}
