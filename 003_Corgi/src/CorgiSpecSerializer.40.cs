#pragma warning disable CS0612, CS1591, CS3021

using ProtoBuf; 
using Corgi;

public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Writes a CharacterType as field 1, varint. For example, a value of 5 becomes the bytes 0x08
  /// 0x05. Values from 128 to 16383 take two value bytes, so 300 becomes 0x08 0xAC 0x02. A negative
  /// value, if the enum has one, takes ten value bytes because WriteInt32 sign-extends it to 64
  /// bits.
  /// </summary>
  private static void Write(CharacterType a, global::ProtoBuf.ProtoWriter b) {
    // The header is field 1 with wire type Varint, which encodes as the single byte 0x08, from (1
    // << 3) | 0. It is written before the switch checks the value, so a rejected value leaves a
    // header with no value after it in the writer.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    // Each case writes the member's own number, so the switch leaves the wire value unchanged. It
    // only limits output to the 18 named members. A member added to the enum needs a case here and
    // in Read, or both sides reject it. Two members that share one number cannot both have a case,
    // because C# rejects duplicate case values at compile time.
    switch (a) {
      case CharacterType.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.None, b);
        break;
      case CharacterType.Guardian:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Guardian, b);
        break;
      case CharacterType.Assassin:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Assassin, b);
        break;
      case CharacterType.Wizard:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Wizard, b);
        break;
      case CharacterType.Cleric:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Cleric, b);
        break;
      case CharacterType.Ranger:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Ranger, b);
        break;
      case CharacterType.Druid:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Druid, b);
        break;
      case CharacterType.Paladin:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Paladin, b);
        break;
      case CharacterType.Berserker:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Berserker, b);
        break;
      case CharacterType.Reaver:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Reaver, b);
        break;
      case CharacterType.Warlock:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Warlock, b);
        break;
      case CharacterType.Illusionist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Illusionist, b);
        break;
      case CharacterType.Mystic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Mystic, b);
        break;
      case CharacterType.Brigand:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Brigand, b);
        break;
      case CharacterType.Bard:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Bard, b);
        break;
      case CharacterType.Defiler:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Defiler, b);
        break;
      case CharacterType.Monk:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Monk, b);
        break;
      case CharacterType.All:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.All, b);
        break;
      // Reached by any integer cast to CharacterType that is not a named member, including a
      // combination of members that is not itself a named value. The header above is already
      // written when this throws, so the writer's output is incomplete and should be discarded.
      default:
        // Rejects the value rather than writing a number the reader would refuse, so bad data
        // fails at write time and is never stored.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reads only the varint value. The reader must already be past this field's header, because
  /// nothing here reads or checks a field number or wire type.
  /// </summary>
  private static Corgi.CharacterType Read(CharacterType a, global::ProtoBuf.ProtoReader b) {
    // Starts as the enum's zero value. Every named case overwrites it and the default branch
    // throws, so an unknown number never comes back as this starting value.
    CharacterType result = default(CharacterType);
    // A cast from int to an enum never fails in C#, whatever number is on the wire. It is the
    // switch below that rejects numbers the enum does not name.
    CharacterType pb = (CharacterType) b.ReadInt32();
    // Mirrors the writer's switch case for case. A value round-trips to the same member only while
    // both lists name the same members.
    switch (pb) {
      case CharacterType.None:
        result = CharacterType.None;
        break;
      case CharacterType.Guardian:
        result = CharacterType.Guardian;
        break;
      case CharacterType.Assassin:
        result = CharacterType.Assassin;
        break;
      case CharacterType.Wizard:
        result = CharacterType.Wizard;
        break;
      case CharacterType.Cleric:
        result = CharacterType.Cleric;
        break;
      case CharacterType.Ranger:
        result = CharacterType.Ranger;
        break;
      case CharacterType.Druid:
        result = CharacterType.Druid;
        break;
      case CharacterType.Paladin:
        result = CharacterType.Paladin;
        break;
      case CharacterType.Berserker:
        result = CharacterType.Berserker;
        break;
      case CharacterType.Reaver:
        result = CharacterType.Reaver;
        break;
      case CharacterType.Warlock:
        result = CharacterType.Warlock;
        break;
      case CharacterType.Illusionist:
        result = CharacterType.Illusionist;
        break;
      case CharacterType.Mystic:
        result = CharacterType.Mystic;
        break;
      case CharacterType.Brigand:
        result = CharacterType.Brigand;
        break;
      case CharacterType.Bard:
        result = CharacterType.Bard;
        break;
      case CharacterType.Defiler:
        result = CharacterType.Defiler;
        break;
      case CharacterType.Monk:
        result = CharacterType.Monk;
        break;
      case CharacterType.All:
        result = CharacterType.All;
        break;
      default:
        // Throws, so an unknown number never reaches the return. A number outside the named
        // members fails here instead of being passed through, for example one written by code
        // whose enum has more members.
        b.ThrowEnumException(typeof(CharacterType), (int)pb);
        break;
    }
    // Only reached after a named case has set result.
    return result;
  }

  /// <summary>
  /// Same layout as the CharacterType writer: field 1 as a varint, with the value limited to the
  /// five named CharRoleType members.
  /// </summary>
  private static void Write(CharRoleType a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case CharRoleType.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.None, b);
        break;
      case CharRoleType.Tank:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Tank, b);
        break;
      case CharRoleType.Dealer:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Dealer, b);
        break;
      case CharRoleType.Heal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Heal, b);
        break;
      case CharRoleType.Support:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Support, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the CharRoleType writer. Any number outside the five named members throws instead
  /// of being cast through.
  /// </summary>
  private static Corgi.CharRoleType Read(CharRoleType a, global::ProtoBuf.ProtoReader b) {
    CharRoleType result = default(CharRoleType);
    CharRoleType pb = (CharRoleType) b.ReadInt32();
    switch (pb) {
      case CharRoleType.None:
        result = CharRoleType.None;
        break;
      case CharRoleType.Tank:
        result = CharRoleType.Tank;
        break;
      case CharRoleType.Dealer:
        result = CharRoleType.Dealer;
        break;
      case CharRoleType.Heal:
        result = CharRoleType.Heal;
        break;
      case CharRoleType.Support:
        result = CharRoleType.Support;
        break;
      default:
        b.ThrowEnumException(typeof(CharRoleType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a StatType limited to the forty named members. The order of the cases has no effect on
  /// the output. Only each member's number reaches the wire, so renumbering an enum member changes
  /// which member stored data reads back as.
  /// </summary>
  private static void Write(StatType a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case StatType.All:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.All, b);
        break;
      case StatType.CurHP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CurHP, b);
        break;
      case StatType.MaxHP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxHP, b);
        break;
      case StatType.CurPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CurPower, b);
        break;
      case StatType.MaxPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxPower, b);
        break;
      case StatType.HPRegen:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HPRegen, b);
        break;
      case StatType.Initiative:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Initiative, b);
        break;
      case StatType.AttackPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.AttackPower, b);
        break;
      case StatType.Armor:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Armor, b);
        break;
      case StatType.SpellPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpellPower, b);
        break;
      case StatType.SpellResist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpellResist, b);
        break;
      case StatType.CritRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CritRating, b);
        break;
      case StatType.CritModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CritModifier, b);
        break;
      case StatType.LuckRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.LuckRating, b);
        break;
      case StatType.PowerRegen:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerRegen, b);
        break;
      case StatType.Dodge:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Dodge, b);
        break;
      case StatType.HigherPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HigherPower, b);
        break;
      case StatType.BitterRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BitterRating, b);
        break;
      case StatType.CounterRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CounterRating, b);
        break;
      case StatType.PhysicalPenetrate:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PhysicalPenetrate, b);
        break;
      case StatType.MagicalPenetrate:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MagicalPenetrate, b);
        break;
      case StatType.ParryRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ParryRating, b);
        break;
      case StatType.PhysicalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PhysicalMastery, b);
        break;
      case StatType.ElementalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ElementalMastery, b);
        break;
      case StatType.MarksmanshipMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MarksmanshipMastery, b);
        break;
      case StatType.NatureMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.NatureMastery, b);
        break;
      case StatType.ShadowMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ShadowMastery, b);
        break;
      case StatType.HolyMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HolyMastery, b);
        break;
      case StatType.PrimalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PrimalMastery, b);
        break;
      case StatType.SpritMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpritMastery, b);
        break;
      case StatType.PowerConsumption:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerConsumption, b);
        break;
      case StatType.Toughness:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Toughness, b);
        break;
      case StatType.MezResist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MezResist, b);
        break;
      case StatType.ParryModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ParryModifier, b);
        break;
      case StatType.MaxHpPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxHpPercent, b);
        break;
      case StatType.MaxPowerPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxPowerPercent, b);
        break;
      case StatType.PowerRegenPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerRegenPercent, b);
        break;
      case StatType.AttackModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.AttackModifier, b);
        break;
      case StatType.EnhanceEarningGold:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EnhanceEarningGold, b);
        break;
      case StatType.EnhanceEarningExp:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EnhanceEarningExp, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the StatType writer. A StatType number that has no case here throws, even if the
  /// number was valid when it was written.
  /// </summary>
  private static Corgi.StatType Read(StatType a, global::ProtoBuf.ProtoReader b) {
    StatType result = default(StatType);
    StatType pb = (StatType) b.ReadInt32();
    switch (pb) {
      case StatType.All:
        result = StatType.All;
        break;
      case StatType.CurHP:
        result = StatType.CurHP;
        break;
      case StatType.MaxHP:
        result = StatType.MaxHP;
        break;
      case StatType.CurPower:
        result = StatType.CurPower;
        break;
      case StatType.MaxPower:
        result = StatType.MaxPower;
        break;
      case StatType.HPRegen:
        result = StatType.HPRegen;
        break;
      case StatType.Initiative:
        result = StatType.Initiative;
        break;
      case StatType.AttackPower:
        result = StatType.AttackPower;
        break;
      case StatType.Armor:
        result = StatType.Armor;
        break;
      case StatType.SpellPower:
        result = StatType.SpellPower;
        break;
      case StatType.SpellResist:
        result = StatType.SpellResist;
        break;
      case StatType.CritRating:
        result = StatType.CritRating;
        break;
      case StatType.CritModifier:
        result = StatType.CritModifier;
        break;
      case StatType.LuckRating:
        result = StatType.LuckRating;
        break;
      case StatType.PowerRegen:
        result = StatType.PowerRegen;
        break;
      case StatType.Dodge:
        result = StatType.Dodge;
        break;
      case StatType.HigherPower:
        result = StatType.HigherPower;
        break;
      case StatType.BitterRating:
        result = StatType.BitterRating;
        break;
      case StatType.CounterRating:
        result = StatType.CounterRating;
        break;
      case StatType.PhysicalPenetrate:
        result = StatType.PhysicalPenetrate;
        break;
      case StatType.MagicalPenetrate:
        result = StatType.MagicalPenetrate;
        break;
      case StatType.ParryRating:
        result = StatType.ParryRating;
        break;
      case StatType.PhysicalMastery:
        result = StatType.PhysicalMastery;
        break;
      case StatType.ElementalMastery:
        result = StatType.ElementalMastery;
        break;
      case StatType.MarksmanshipMastery:
        result = StatType.MarksmanshipMastery;
        break;
      case StatType.NatureMastery:
        result = StatType.NatureMastery;
        break;
      case StatType.ShadowMastery:
        result = StatType.ShadowMastery;
        break;
      case StatType.HolyMastery:
        result = StatType.HolyMastery;
        break;
      case StatType.PrimalMastery:
        result = StatType.PrimalMastery;
        break;
      case StatType.SpritMastery:
        result = StatType.SpritMastery;
        break;
      case StatType.PowerConsumption:
        result = StatType.PowerConsumption;
        break;
      case StatType.Toughness:
        result = StatType.Toughness;
        break;
      case StatType.MezResist:
        result = StatType.MezResist;
        break;
      case StatType.ParryModifier:
        result = StatType.ParryModifier;
        break;
      case StatType.MaxHpPercent:
        result = StatType.MaxHpPercent;
        break;
      case StatType.MaxPowerPercent:
        result = StatType.MaxPowerPercent;
        break;
      case StatType.PowerRegenPercent:
        result = StatType.PowerRegenPercent;
        break;
      case StatType.AttackModifier:
        result = StatType.AttackModifier;
        break;
      case StatType.EnhanceEarningGold:
        result = StatType.EnhanceEarningGold;
        break;
      case StatType.EnhanceEarningExp:
        result = StatType.EnhanceEarningExp;
        break;
      default:
        b.ThrowEnumException(typeof(StatType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a GuerillaType limited to its eight named members. GuerillaType.SORCERER and
  /// CharacterType.SORCERER are separate members of different enums, and the overload is chosen by
  /// the argument's static type.
  /// </summary>
  private static void Write(GuerillaType a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case GuerillaType.none:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.none, b);
        break;
      case GuerillaType.exp:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.exp, b);
        break;
      case GuerillaType.gold:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.gold, b);
        break;
      case GuerillaType.scroll:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.scroll, b);
        break;
      case GuerillaType.damage:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.damage, b);
        break;
      case GuerillaType.heal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.heal, b);
        break;
      case GuerillaType.enhance:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.enhance, b);
        break;
      case GuerillaType.weaken:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.weaken, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the GuerillaType writer. It throws on any number other than the eight named
  /// members.
  /// </summary>
  private static Corgi.GuerillaType Read(GuerillaType a, global::ProtoBuf.ProtoReader b) {
    GuerillaType result = default(GuerillaType);
    GuerillaType pb = (GuerillaType) b.ReadInt32();
    switch (pb) {
      case GuerillaType.none:
        result = GuerillaType.none;
        break;
      case GuerillaType.exp:
        result = GuerillaType.exp;
        break;
      case GuerillaType.gold:
        result = GuerillaType.gold;
        break;
      case GuerillaType.scroll:
        result = GuerillaType.scroll;
        break;
      case GuerillaType.damage:
        result = GuerillaType.damage;
        break;
      case GuerillaType.heal:
        result = GuerillaType.heal;
        break;
      case GuerillaType.enhance:
        result = GuerillaType.enhance;
        break;
      case GuerillaType.weaken:
        result = GuerillaType.weaken;
        break;
      default:
        b.ThrowEnumException(typeof(GuerillaType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a DungeonGrade limited to NORMAL, HARD, INSANE and EXTREME. Its NORMAL is not
  /// EquipGrade.NORMAL, and the two may differ in number.
  /// </summary>
  private static void Write(DungeonGrade a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case DungeonGrade.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.None, b);
        break;
      case DungeonGrade.Normal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Normal, b);
        break;
      case DungeonGrade.Heroic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Heroic, b);
        break;
      case DungeonGrade.Legendary:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Legendary, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the DungeonGrade writer. Only the four named grades are accepted.
  /// </summary>
  private static Corgi.DungeonGrade Read(DungeonGrade a, global::ProtoBuf.ProtoReader b) {
    DungeonGrade result = default(DungeonGrade);
    DungeonGrade pb = (DungeonGrade) b.ReadInt32();
    switch (pb) {
      case DungeonGrade.None:
        result = DungeonGrade.None;
        break;
      case DungeonGrade.Normal:
        result = DungeonGrade.Normal;
        break;
      case DungeonGrade.Heroic:
        result = DungeonGrade.Heroic;
        break;
      case DungeonGrade.Legendary:
        result = DungeonGrade.Legendary;
        break;
      default:
        b.ThrowEnumException(typeof(DungeonGrade), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes an EquipGrade limited to its six named members, None included. None is written
  /// like any other member, so it is never treated as an absent value here.
  /// </summary>
  private static void Write(EquipGrade a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case EquipGrade.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.None, b);
        break;
      case EquipGrade.Common:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Common, b);
        break;
      case EquipGrade.Rare:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Rare, b);
        break;
      case EquipGrade.Epic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Epic, b);
        break;
      case EquipGrade.Fabled:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Fabled, b);
        break;
      case EquipGrade.Legendary:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Legendary, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the EquipGrade writer. None is accepted like any other named member, and any
  /// unnamed number throws.
  /// </summary>
  private static Corgi.EquipGrade Read(EquipGrade a, global::ProtoBuf.ProtoReader b) {
    EquipGrade result = default(EquipGrade);
    EquipGrade pb = (EquipGrade) b.ReadInt32();
    switch (pb) {
      case EquipGrade.None:
        result = EquipGrade.None;
        break;
      case EquipGrade.Common:
        result = EquipGrade.Common;
        break;
      case EquipGrade.Rare:
        result = EquipGrade.Rare;
        break;
      case EquipGrade.Epic:
        result = EquipGrade.Epic;
        break;
      case EquipGrade.Fabled:
        result = EquipGrade.Fabled;
        break;
      case EquipGrade.Legendary:
        result = EquipGrade.Legendary;
        break;
      default:
        b.ThrowEnumException(typeof(EquipGrade), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// The wire holds only the number, not the enum type, so a value written here must be read back
  /// with the EquipType reader. EquipSubType also has CHEST, ANY, LOCKED and REROLL, and nothing in
  /// this code ties those names to the same numbers in both enums.
  /// </summary>
  private static void Write(EquipType a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case EquipType.Weapon:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Weapon, b);
        break;
      case EquipType.Armor:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Armor, b);
        break;
      case EquipType.Cloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Cloak, b);
        break;
      case EquipType.Trinket:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Trinket, b);
        break;
      case EquipType.Helmet:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Helmet, b);
        break;
      case EquipType.Glove:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Glove, b);
        break;
      case EquipType.Boots:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Boots, b);
        break;
      case EquipType.HonorFlag:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.HonorFlag, b);
        break;
      case EquipType.Relic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Relic, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Accepts only the nine named EquipType members. Reading an EquipSubType number with this reader
  /// either throws or yields whichever EquipType member has that number.
  /// </summary>
  private static Corgi.EquipType Read(EquipType a, global::ProtoBuf.ProtoReader b) {
    EquipType result = default(EquipType);
    EquipType pb = (EquipType) b.ReadInt32();
    switch (pb) {
      case EquipType.Weapon:
        result = EquipType.Weapon;
        break;
      case EquipType.Armor:
        result = EquipType.Armor;
        break;
      case EquipType.Cloak:
        result = EquipType.Cloak;
        break;
      case EquipType.Trinket:
        result = EquipType.Trinket;
        break;
      case EquipType.Helmet:
        result = EquipType.Helmet;
        break;
      case EquipType.Glove:
        result = EquipType.Glove;
        break;
      case EquipType.Boots:
        result = EquipType.Boots;
        break;
      case EquipType.HonorFlag:
        result = EquipType.HonorFlag;
        break;
      case EquipType.Relic:
        result = EquipType.Relic;
        break;
      default:
        b.ThrowEnumException(typeof(EquipType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes an EquipSubType limited to its twenty named members. BELT and GLOVES come after REROLL
  /// in the switch, but case order does not affect the bytes written.
  /// </summary>
  private static void Write(EquipSubType a, global::ProtoBuf.ProtoWriter b) {
    // Field 1 with a varint wire type, the same as every writer in this class, so the header byte
    // here is also 0x08.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
    switch (a) {
      case EquipSubType.Etc:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Etc, b);
        break;
      case EquipSubType.OneHanded:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.OneHanded, b);
        break;
      case EquipSubType.TwoHanded:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.TwoHanded, b);
        break;
      case EquipSubType.Scepter:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Scepter, b);
        break;
      case EquipSubType.Staff:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Staff, b);
        break;
      case EquipSubType.Bow:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Bow, b);
        break;
      case EquipSubType.Dagger:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Dagger, b);
        break;
      case EquipSubType.Heavy:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Heavy, b);
        break;
      case EquipSubType.Medium:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Medium, b);
        break;
      case EquipSubType.Robe:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Robe, b);
        break;
      case EquipSubType.Helm:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Helm, b);
        break;
      case EquipSubType.Hood:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Hood, b);
        break;
      case EquipSubType.Gauntlet:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Gauntlet, b);
        break;
      case EquipSubType.Mitt:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Mitt, b);
        break;
      case EquipSubType.PlateBoots:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.PlateBoots, b);
        break;
      case EquipSubType.Shoes:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Shoes, b);
        break;
      case EquipSubType.BlueCloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.BlueCloak, b);
        break;
      case EquipSubType.RedCloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.RedCloak, b);
        break;
      case EquipSubType.Trinket:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Trinket, b);
        break;
      case EquipSubType.HonorFlag:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.HonorFlag, b);
        break;
      // Throws after the field header has already gone out, the same as the other writers.
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }
}

#pragma warning restore CS0612, CS1591, CS3021
