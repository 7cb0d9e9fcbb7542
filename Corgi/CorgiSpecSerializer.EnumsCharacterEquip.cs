#pragma warning disable CS0612, CS1591, CS3021

using ProtoBuf; 
using Corgi;

public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Serializes a CharacterType as field 1 in varint form. For the named members, the switch writes
  /// the same integer a plain (int) cast would, so its real work is refusing everything else.
  /// Worked bytes: the tag for field 1 with varint type is (1 &lt;&lt; 3) | 0 = 0x08. A member
  /// whose integer n is below 128 therefore becomes 0x08 followed by the single byte n, and n = 128
  /// becomes 0x08 0x80 0x01.
  /// </summary>
  private static void Write(CharacterType value, global::ProtoBuf.ProtoWriter dest) {
    // The header goes out before the value is checked. If the default branch throws, field 1's
    // header is already in dest with no value after it. The Read overloads read no header
    // themselves, so they depend on the caller having consumed this field-1 varint header first.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    // Case labels are the enum's own constants, so two members sharing a number would be a
    // duplicate-label compile error. A new CharacterType member needs a case here and in the
    // matching reader, or both writing and reading it will throw.
    switch (value) {
      case CharacterType.None:
        // WriteInt32 in varint form sign-extends a negative int to 64 bits, so a negative member
        // would take ten bytes after the tag, while a non-negative one takes one to five.
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.None, dest);
        break;
      case CharacterType.Guardian:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Guardian, dest);
        break;
      case CharacterType.Assassin:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Assassin, dest);
        break;
      case CharacterType.Wizard:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Wizard, dest);
        break;
      case CharacterType.Cleric:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Cleric, dest);
        break;
      case CharacterType.Ranger:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Ranger, dest);
        break;
      case CharacterType.Druid:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Druid, dest);
        break;
      case CharacterType.Paladin:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Paladin, dest);
        break;
      case CharacterType.Berserker:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Berserker, dest);
        break;
      case CharacterType.Reaver:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Reaver, dest);
        break;
      case CharacterType.Warlock:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Warlock, dest);
        break;
      case CharacterType.Illusionist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Illusionist, dest);
        break;
      case CharacterType.Mystic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Mystic, dest);
        break;
      case CharacterType.Brigand:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Brigand, dest);
        break;
      case CharacterType.Bard:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Bard, dest);
        break;
      case CharacterType.Defiler:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Defiler, dest);
        break;
      case CharacterType.Monk:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.Monk, dest);
        break;
      // All is treated as one ordinary member with its own integer, and the writer attaches no
      // further meaning to it.
      case CharacterType.All:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.All, dest);
        break;
      default:
        // Every integer that isn't a named member ends here and raises an exception instead of
        // being written. That includes a value made by casting an arbitrary int or by OR-ing
        // members together.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Deserializes a CharacterType from the field value the reader is positioned on, and reads no
  /// header itself. The unnamed first parameter is never used. It exists only so C# can tell the
  /// Read overloads apart by enum type, because a return type alone can't distinguish overloads.
  /// </summary>
  private static Corgi.CharacterType Read(CharacterType _, global::ProtoBuf.ProtoReader source) {
    // Every named case overwrites this starting value. It is still needed because the compiler
    // can't see that the default branch's call doesn't return, so result must be definitely
    // assigned before the switch.
    CharacterType result = default(CharacterType);
    // ReadInt32 decodes according to the wire type of the header the caller just read. The cast to
    // the enum never fails in C#, even for numbers no member has, so the switch below is what
    // rejects those.
    CharacterType pb = (CharacterType) source.ReadInt32();
    // This case list matches the writer's list, so any value the writer accepts reads back as the
    // same member. Editing one list without the other breaks that round trip.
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
        // Passes the enum type and the raw number, so the exception names which enum received
        // which unknown value. Data encoded with members missing from this switch also lands here.
        source.ThrowEnumException(typeof(CharacterType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a CharRoleType with the same field-1 varint scheme. None is written as a real value
  /// rather than skipped, so a role of None still produces a tag byte plus a value byte when its
  /// integer is below 128.
  /// </summary>
  private static void Write(CharRoleType value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      case CharRoleType.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.None, dest);
        break;
      case CharRoleType.Tank:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Tank, dest);
        break;
      case CharRoleType.Dealer:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Dealer, dest);
        break;
      case CharRoleType.Heal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Heal, dest);
        break;
      case CharRoleType.Support:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.Support, dest);
        break;
      default:
        // A role built by casting an arbitrary int that matches no named member throws here rather
        // than being written.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Reads a CharRoleType from the current field value. The reader must already be past field 1's
  /// header, and the discarded first argument only selects this overload.
  /// </summary>
  private static Corgi.CharRoleType Read(CharRoleType _, global::ProtoBuf.ProtoReader source) {
    CharRoleType result = default(CharRoleType);
    // Only the number travels on the wire, not the enum type. An integer produced by a different
    // enum's writer is therefore accepted here whenever it happens to match a CharRoleType member.
    CharRoleType pb = (CharRoleType) source.ReadInt32();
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
        source.ThrowEnumException(typeof(CharRoleType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a StatType as field 1 and has the longest case list in this file. Each member still
  /// goes out as its plain integer, so the switch only filters out unnamed values.
  /// </summary>
  private static void Write(StatType value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      // The list opens with All rather than None, and no member gets special handling. If some
      // member has integer zero, it is written as the explicit pair 0x08 0x00 like any other.
      case StatType.All:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.All, dest);
        break;
      case StatType.CurHP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CurHP, dest);
        break;
      case StatType.MaxHP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxHP, dest);
        break;
      case StatType.CurPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CurPower, dest);
        break;
      case StatType.MaxPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxPower, dest);
        break;
      case StatType.HPRegen:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HPRegen, dest);
        break;
      case StatType.Initiative:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Initiative, dest);
        break;
      case StatType.AttackPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.AttackPower, dest);
        break;
      case StatType.Armor:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Armor, dest);
        break;
      case StatType.SpellPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpellPower, dest);
        break;
      case StatType.SpellResist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpellResist, dest);
        break;
      case StatType.CritRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CritRating, dest);
        break;
      case StatType.CritModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CritModifier, dest);
        break;
      case StatType.LuckRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.LuckRating, dest);
        break;
      case StatType.PowerRegen:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerRegen, dest);
        break;
      case StatType.Dodge:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Dodge, dest);
        break;
      case StatType.HigherPower:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HigherPower, dest);
        break;
      case StatType.BitterRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BitterRating, dest);
        break;
      case StatType.CounterRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CounterRating, dest);
        break;
      case StatType.PhysicalPenetrate:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PhysicalPenetrate, dest);
        break;
      case StatType.MagicalPenetrate:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MagicalPenetrate, dest);
        break;
      case StatType.ParryRating:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ParryRating, dest);
        break;
      case StatType.PhysicalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PhysicalMastery, dest);
        break;
      case StatType.ElementalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ElementalMastery, dest);
        break;
      case StatType.MarksmanshipMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MarksmanshipMastery, dest);
        break;
      case StatType.NatureMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.NatureMastery, dest);
        break;
      case StatType.ShadowMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ShadowMastery, dest);
        break;
      case StatType.HolyMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HolyMastery, dest);
        break;
      case StatType.PrimalMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PrimalMastery, dest);
        break;
      case StatType.SpritMastery:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SpritMastery, dest);
        break;
      case StatType.PowerConsumption:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerConsumption, dest);
        break;
      case StatType.Toughness:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.Toughness, dest);
        break;
      case StatType.MezResist:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MezResist, dest);
        break;
      case StatType.ParryModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ParryModifier, dest);
        break;
      case StatType.MaxHpPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxHpPercent, dest);
        break;
      case StatType.MaxPowerPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MaxPowerPercent, dest);
        break;
      case StatType.PowerRegenPercent:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PowerRegenPercent, dest);
        break;
      case StatType.AttackModifier:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.AttackModifier, dest);
        break;
      case StatType.EnhanceEarningGold:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EnhanceEarningGold, dest);
        break;
      case StatType.EnhanceEarningExp:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EnhanceEarningExp, dest);
        break;
      default:
        // Reached by any StatType integer not listed above, for example a combination of stats
        // built with bitwise operators.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Reverse of the StatType writer. The reader must be positioned on field 1's value, and the
  /// first argument only picks this overload.
  /// </summary>
  private static Corgi.StatType Read(StatType _, global::ProtoBuf.ProtoReader source) {
    StatType result = default(StatType);
    // The cast accepts any int, so only the named cases below let a number through.
    StatType pb = (StatType) source.ReadInt32();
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
        // A stat number this list lacks fails the whole read here rather than mapping to some
        // fallback member.
        source.ThrowEnumException(typeof(StatType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// GuerillaType uses lowercase member names but is encoded the same way: field 1, varint, named
  /// members only.
  /// </summary>
  private static void Write(GuerillaType value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      case GuerillaType.none:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.none, dest);
        break;
      case GuerillaType.exp:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.exp, dest);
        break;
      case GuerillaType.gold:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.gold, dest);
        break;
      case GuerillaType.scroll:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.scroll, dest);
        break;
      case GuerillaType.damage:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.damage, dest);
        break;
      case GuerillaType.heal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.heal, dest);
        break;
      case GuerillaType.enhance:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.enhance, dest);
        break;
      case GuerillaType.weaken:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.weaken, dest);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        // An unnamed GuerillaType integer throws here, just as in the other writers, with none
        // getting no special fallback role.
        break;
    }
  }

  /// <summary>
  /// Reads a GuerillaType. Numbers that don't match a member are refused rather than clamped or
  /// turned into none.
  /// </summary>
  private static Corgi.GuerillaType Read(GuerillaType _, global::ProtoBuf.ProtoReader source) {
    GuerillaType result = default(GuerillaType);
    GuerillaType pb = (GuerillaType) source.ReadInt32();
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
        // Reports the unknown integer together with typeof(GuerillaType) and does not substitute
        // the default none.
        source.ThrowEnumException(typeof(GuerillaType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes a DungeonGrade. A grade computed by arithmetic on the enum, such as Normal + 1, is
  /// written only if the result equals a named member, and otherwise throws below.
  /// </summary>
  private static void Write(DungeonGrade value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      case DungeonGrade.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.None, dest);
        break;
      case DungeonGrade.Normal:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Normal, dest);
        break;
      case DungeonGrade.Heroic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Heroic, dest);
        break;
      case DungeonGrade.Legendary:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.Legendary, dest);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Reads a DungeonGrade. EquipGrade also has a Legendary member, but the two are separate enums
  /// and the wire carries only the integer. The overload the caller picks therefore decides which
  /// enum a stored number becomes.
  /// </summary>
  private static Corgi.DungeonGrade Read(DungeonGrade _, global::ProtoBuf.ProtoReader source) {
    DungeonGrade result = default(DungeonGrade);
    DungeonGrade pb = (DungeonGrade) source.ReadInt32();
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
        // An unmatched number throws with typeof(DungeonGrade), so the exception names this enum
        // and not one that merely shares member names.
        source.ThrowEnumException(typeof(DungeonGrade), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes an EquipGrade limited to its six named members, None included. None is written
  /// like any other member, so it is never treated as an absent value here.
  /// </summary>
  private static void Write(EquipGrade value, global::ProtoBuf.ProtoWriter dest) {
    // As in the other writers, field number 1 and the varint wire type are written first, so the
    // grade lands in field 1 of whatever message the caller has open in dest.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      case EquipGrade.None:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.None, dest);
        break;
      case EquipGrade.Common:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Common, dest);
        break;
      case EquipGrade.Rare:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Rare, dest);
        break;
      case EquipGrade.Epic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Epic, dest);
        break;
      case EquipGrade.Fabled:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Fabled, dest);
        break;
      case EquipGrade.Legendary:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.Legendary, dest);
        break;
      default:
        // A grade derived outside the named set, for example by incrementing Legendary, throws
        // here rather than being written.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Reverse of the EquipGrade writer. None is accepted like any other named member, and any
  /// unnamed number throws.
  /// </summary>
  private static Corgi.EquipGrade Read(EquipGrade _, global::ProtoBuf.ProtoReader source) {
    // The zero value is only the starting assignment the compiler requires, because every named
    // case below replaces it before the return.
    EquipGrade result = default(EquipGrade);
    // Reads according to the caller's header wire type. A grade the writer above encoded as a
    // varint comes back as the same int, and the cast alone can't reject it.
    EquipGrade pb = (EquipGrade) source.ReadInt32();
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
        source.ThrowEnumException(typeof(EquipGrade), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// EquipType has no None case in this list, so the writer has no empty-slot value. The zero
  /// integer, if a member has it, is written like the rest, and default(EquipType) is accepted only
  /// when zero belongs to a named member.
  /// </summary>
  private static void Write(EquipType value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      case EquipType.Weapon:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Weapon, dest);
        break;
      case EquipType.Armor:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Armor, dest);
        break;
      case EquipType.Cloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Cloak, dest);
        break;
      case EquipType.Trinket:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Trinket, dest);
        break;
      case EquipType.Helmet:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Helmet, dest);
        break;
      case EquipType.Glove:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Glove, dest);
        break;
      case EquipType.Boots:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Boots, dest);
        break;
      case EquipType.HonorFlag:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.HonorFlag, dest);
        break;
      case EquipType.Relic:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.Relic, dest);
        break;
      default:
        // A slot number outside the named equipment types throws instead of being written.
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }

  /// <summary>
  /// Reads an EquipType. Since the list has no None case, a zero on the wire decodes only if zero
  /// is a named EquipType member, and otherwise throws.
  /// </summary>
  private static Corgi.EquipType Read(EquipType _, global::ProtoBuf.ProtoReader source) {
    EquipType result = default(EquipType);
    // The cast keeps any integer. A number that matches another enum, such as EquipSubType, but
    // not EquipType reaches the default branch.
    EquipType pb = (EquipType) source.ReadInt32();
    switch (pb) {
      case EquipType.Weapon:
        result = EquipType.Weapon;
        break;
      // EquipType.Armor and StatType.Armor belong to different enums. The parameter type, not the
      // member name, decides which overload handles them.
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
        source.ThrowEnumException(typeof(EquipType), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes an EquipSubType with the same field-1 varint scheme. It is a separate enum from
  /// EquipType, so EquipType.Trinket and EquipSubType.Trinket, or the two HonorFlag members, may
  /// carry different integers and aren't interchangeable on the wire.
  /// </summary>
  private static void Write(EquipSubType value, global::ProtoBuf.ProtoWriter dest) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch (value) {
      // Etc comes first and is written explicitly like every other case. Nothing here treats it as
      // a default or omitted value.
      case EquipSubType.Etc:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Etc, dest);
        break;
      case EquipSubType.OneHanded:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.OneHanded, dest);
        break;
      case EquipSubType.TwoHanded:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.TwoHanded, dest);
        break;
      case EquipSubType.Scepter:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Scepter, dest);
        break;
      case EquipSubType.Staff:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Staff, dest);
        break;
      case EquipSubType.Bow:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Bow, dest);
        break;
      case EquipSubType.Dagger:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Dagger, dest);
        break;
      case EquipSubType.Heavy:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Heavy, dest);
        break;
      case EquipSubType.Medium:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Medium, dest);
        break;
      case EquipSubType.Robe:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Robe, dest);
        break;
      case EquipSubType.Helm:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Helm, dest);
        break;
      case EquipSubType.Hood:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Hood, dest);
        break;
      case EquipSubType.Gauntlet:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Gauntlet, dest);
        break;
      case EquipSubType.Mitt:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Mitt, dest);
        break;
      case EquipSubType.PlateBoots:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.PlateBoots, dest);
        break;
      case EquipSubType.Shoes:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Shoes, dest);
        break;
      case EquipSubType.BlueCloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.BlueCloak, dest);
        break;
      case EquipSubType.RedCloak:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.RedCloak, dest);
        break;
      case EquipSubType.Trinket:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.Trinket, dest);
        break;
      case EquipSubType.HonorFlag:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.HonorFlag, dest);
        break;
      // An integer outside the named subtypes, including a combined or out-of-range value, throws
      // before any varint is written after the header.
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
        break;
    }
  }
}

#pragma warning restore CS0612, CS1591, CS3021
