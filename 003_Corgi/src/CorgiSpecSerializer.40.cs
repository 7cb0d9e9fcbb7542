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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    // Each case writes the member's own number, so the switch leaves the wire value unchanged. It
    // only limits output to the 18 named members. A member added to the enum needs a case here and
    // in Read, or both sides reject it. Two members that share one number cannot both have a case,
    // because C# rejects duplicate case values at compile time.
    switch (a) {
      case CharacterType.UNKNOWN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.UNKNOWN, b);
        break;
      case CharacterType.BERSERKER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.BERSERKER, b);
        break;
      case CharacterType.GOLEM:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.GOLEM, b);
        break;
      case CharacterType.SORCERER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.SORCERER, b);
        break;
      case CharacterType.THIEF:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.THIEF, b);
        break;
      case CharacterType.GHOST:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.GHOST, b);
        break;
      case CharacterType.MERCHANT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.MERCHANT, b);
        break;
      case CharacterType.VIKING:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.VIKING, b);
        break;
      case CharacterType.ASSASSIN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.ASSASSIN, b);
        break;
      case CharacterType.SHELLCLOPS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.SHELLCLOPS, b);
        break;
      case CharacterType.LHEKKO:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.LHEKKO, b);
        break;
      case CharacterType.BYZANTIAN_CUTIE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.BYZANTIAN_CUTIE, b);
        break;
      case CharacterType.SUM_O_PHONE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.SUM_O_PHONE, b);
        break;
      case CharacterType.BLOOP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.BLOOP, b);
        break;
      case CharacterType.GLUNK:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.GLUNK, b);
        break;
      case CharacterType.R0B0T:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.R0B0T, b);
        break;
      case CharacterType.AB4A:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.AB4A, b);
        break;
      case CharacterType.ALL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharacterType.ALL, b);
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
      case CharacterType.UNKNOWN:
        result = CharacterType.UNKNOWN;
        break;
      case CharacterType.BERSERKER:
        result = CharacterType.BERSERKER;
        break;
      case CharacterType.GOLEM:
        result = CharacterType.GOLEM;
        break;
      case CharacterType.SORCERER:
        result = CharacterType.SORCERER;
        break;
      case CharacterType.THIEF:
        result = CharacterType.THIEF;
        break;
      case CharacterType.GHOST:
        result = CharacterType.GHOST;
        break;
      case CharacterType.MERCHANT:
        result = CharacterType.MERCHANT;
        break;
      case CharacterType.VIKING:
        result = CharacterType.VIKING;
        break;
      case CharacterType.ASSASSIN:
        result = CharacterType.ASSASSIN;
        break;
      case CharacterType.SHELLCLOPS:
        result = CharacterType.SHELLCLOPS;
        break;
      case CharacterType.LHEKKO:
        result = CharacterType.LHEKKO;
        break;
      case CharacterType.BYZANTIAN_CUTIE:
        result = CharacterType.BYZANTIAN_CUTIE;
        break;
      case CharacterType.SUM_O_PHONE:
        result = CharacterType.SUM_O_PHONE;
        break;
      case CharacterType.BLOOP:
        result = CharacterType.BLOOP;
        break;
      case CharacterType.GLUNK:
        result = CharacterType.GLUNK;
        break;
      case CharacterType.R0B0T:
        result = CharacterType.R0B0T;
        break;
      case CharacterType.AB4A:
        result = CharacterType.AB4A;
        break;
      case CharacterType.ALL:
        result = CharacterType.ALL;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case CharRoleType.NONE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.NONE, b);
        break;
      case CharRoleType.TANK:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.TANK, b);
        break;
      case CharRoleType.DPS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.DPS, b);
        break;
      case CharRoleType.SUPPORT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.SUPPORT, b);
        break;
      case CharRoleType.ALL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) CharRoleType.ALL, b);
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
      case CharRoleType.NONE:
        result = CharRoleType.NONE;
        break;
      case CharRoleType.TANK:
        result = CharRoleType.TANK;
        break;
      case CharRoleType.DPS:
        result = CharRoleType.DPS;
        break;
      case CharRoleType.SUPPORT:
        result = CharRoleType.SUPPORT;
        break;
      case CharRoleType.ALL:
        result = CharRoleType.ALL;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case StatType.BODY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BODY, b);
        break;
      case StatType.REFLEXES:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.REFLEXES, b);
        break;
      case StatType.TENACITY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.TENACITY, b);
        break;
      case StatType.COGNITION:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.COGNITION, b);
        break;
      case StatType.PIETY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PIETY, b);
        break;
      case StatType.MAX_HP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MAX_HP, b);
        break;
      case StatType.DEFENSE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.DEFENSE, b);
        break;
      case StatType.MAGIC_RESIST:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MAGIC_RESIST, b);
        break;
      case StatType.EVASION:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EVASION, b);
        break;
      case StatType.MAGIC_EVASION:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MAGIC_EVASION, b);
        break;
      case StatType.BLOCK:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BLOCK, b);
        break;
      case StatType.BLOCK_BREAK:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BLOCK_BREAK, b);
        break;
      case StatType.HP_REGEN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HP_REGEN, b);
        break;
      case StatType.COUNTER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.COUNTER, b);
        break;
      case StatType.CRIT_RATE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CRIT_RATE, b);
        break;
      case StatType.CRIT_DAMAGE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CRIT_DAMAGE, b);
        break;
      case StatType.ATTACK_DAMAGE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ATTACK_DAMAGE, b);
        break;
      case StatType.ABILITY_POWER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ABILITY_POWER, b);
        break;
      case StatType.HEALING_POWER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.HEALING_POWER, b);
        break;
      case StatType.ARMOR_PEN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.ARMOR_PEN, b);
        break;
      case StatType.CD_DECREASE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CD_DECREASE, b);
        break;
      case StatType.MOVE_SPEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MOVE_SPEED, b);
        break;
      case StatType.GUERILLA_SPAWN_RATE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.GUERILLA_SPAWN_RATE, b);
        break;
      case StatType.GOLD_REWARD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.GOLD_REWARD, b);
        break;
      case StatType.AUGMENT_REWARD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.AUGMENT_REWARD, b);
        break;
      case StatType.SILVER_CHANCE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.SILVER_CHANCE, b);
        break;
      case StatType.RARE_CHANCE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.RARE_CHANCE, b);
        break;
      case StatType.CURRENT_HP:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CURRENT_HP, b);
        break;
      case StatType.CURRENT_TOUGHNESS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.CURRENT_TOUGHNESS, b);
        break;
      case StatType.DUNGEON_DAMAGE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.DUNGEON_DAMAGE, b);
        break;
      case StatType.OMNI_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.OMNI_BLEED, b);
        break;
      case StatType.BODY_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.BODY_BLEED, b);
        break;
      case StatType.REFLEXES_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.REFLEXES_BLEED, b);
        break;
      case StatType.TENACITY_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.TENACITY_BLEED, b);
        break;
      case StatType.COGNITION_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.COGNITION_BLEED, b);
        break;
      case StatType.PIETY_BLEED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.PIETY_BLEED, b);
        break;
      case StatType.MAX_TOUGHNESS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.MAX_TOUGHNESS, b);
        break;
      case StatType.TOUGHNESS_REGEN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.TOUGHNESS_REGEN, b);
        break;
      case StatType.LIFE_STEAL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.LIFE_STEAL, b);
        break;
      case StatType.EXP_REWARD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) StatType.EXP_REWARD, b);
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
      case StatType.BODY:
        result = StatType.BODY;
        break;
      case StatType.REFLEXES:
        result = StatType.REFLEXES;
        break;
      case StatType.TENACITY:
        result = StatType.TENACITY;
        break;
      case StatType.COGNITION:
        result = StatType.COGNITION;
        break;
      case StatType.PIETY:
        result = StatType.PIETY;
        break;
      case StatType.MAX_HP:
        result = StatType.MAX_HP;
        break;
      case StatType.DEFENSE:
        result = StatType.DEFENSE;
        break;
      case StatType.MAGIC_RESIST:
        result = StatType.MAGIC_RESIST;
        break;
      case StatType.EVASION:
        result = StatType.EVASION;
        break;
      case StatType.MAGIC_EVASION:
        result = StatType.MAGIC_EVASION;
        break;
      case StatType.BLOCK:
        result = StatType.BLOCK;
        break;
      case StatType.BLOCK_BREAK:
        result = StatType.BLOCK_BREAK;
        break;
      case StatType.HP_REGEN:
        result = StatType.HP_REGEN;
        break;
      case StatType.COUNTER:
        result = StatType.COUNTER;
        break;
      case StatType.CRIT_RATE:
        result = StatType.CRIT_RATE;
        break;
      case StatType.CRIT_DAMAGE:
        result = StatType.CRIT_DAMAGE;
        break;
      case StatType.ATTACK_DAMAGE:
        result = StatType.ATTACK_DAMAGE;
        break;
      case StatType.ABILITY_POWER:
        result = StatType.ABILITY_POWER;
        break;
      case StatType.HEALING_POWER:
        result = StatType.HEALING_POWER;
        break;
      case StatType.ARMOR_PEN:
        result = StatType.ARMOR_PEN;
        break;
      case StatType.CD_DECREASE:
        result = StatType.CD_DECREASE;
        break;
      case StatType.MOVE_SPEED:
        result = StatType.MOVE_SPEED;
        break;
      case StatType.GUERILLA_SPAWN_RATE:
        result = StatType.GUERILLA_SPAWN_RATE;
        break;
      case StatType.GOLD_REWARD:
        result = StatType.GOLD_REWARD;
        break;
      case StatType.AUGMENT_REWARD:
        result = StatType.AUGMENT_REWARD;
        break;
      case StatType.SILVER_CHANCE:
        result = StatType.SILVER_CHANCE;
        break;
      case StatType.RARE_CHANCE:
        result = StatType.RARE_CHANCE;
        break;
      case StatType.CURRENT_HP:
        result = StatType.CURRENT_HP;
        break;
      case StatType.CURRENT_TOUGHNESS:
        result = StatType.CURRENT_TOUGHNESS;
        break;
      case StatType.DUNGEON_DAMAGE:
        result = StatType.DUNGEON_DAMAGE;
        break;
      case StatType.OMNI_BLEED:
        result = StatType.OMNI_BLEED;
        break;
      case StatType.BODY_BLEED:
        result = StatType.BODY_BLEED;
        break;
      case StatType.REFLEXES_BLEED:
        result = StatType.REFLEXES_BLEED;
        break;
      case StatType.TENACITY_BLEED:
        result = StatType.TENACITY_BLEED;
        break;
      case StatType.COGNITION_BLEED:
        result = StatType.COGNITION_BLEED;
        break;
      case StatType.PIETY_BLEED:
        result = StatType.PIETY_BLEED;
        break;
      case StatType.MAX_TOUGHNESS:
        result = StatType.MAX_TOUGHNESS;
        break;
      case StatType.TOUGHNESS_REGEN:
        result = StatType.TOUGHNESS_REGEN;
        break;
      case StatType.LIFE_STEAL:
        result = StatType.LIFE_STEAL;
        break;
      case StatType.EXP_REWARD:
        result = StatType.EXP_REWARD;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case GuerillaType.ANGRY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.ANGRY, b);
        break;
      case GuerillaType.BOMB:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.BOMB, b);
        break;
      case GuerillaType.BOOMERANG:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.BOOMERANG, b);
        break;
      case GuerillaType.GUARD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.GUARD, b);
        break;
      case GuerillaType.RAGING:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.RAGING, b);
        break;
      case GuerillaType.ROGUE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.ROGUE, b);
        break;
      case GuerillaType.SORCERER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.SORCERER, b);
        break;
      case GuerillaType.SPIKY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) GuerillaType.SPIKY, b);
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
      case GuerillaType.ANGRY:
        result = GuerillaType.ANGRY;
        break;
      case GuerillaType.BOMB:
        result = GuerillaType.BOMB;
        break;
      case GuerillaType.BOOMERANG:
        result = GuerillaType.BOOMERANG;
        break;
      case GuerillaType.GUARD:
        result = GuerillaType.GUARD;
        break;
      case GuerillaType.RAGING:
        result = GuerillaType.RAGING;
        break;
      case GuerillaType.ROGUE:
        result = GuerillaType.ROGUE;
        break;
      case GuerillaType.SORCERER:
        result = GuerillaType.SORCERER;
        break;
      case GuerillaType.SPIKY:
        result = GuerillaType.SPIKY;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case DungeonGrade.NORMAL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.NORMAL, b);
        break;
      case DungeonGrade.HARD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.HARD, b);
        break;
      case DungeonGrade.INSANE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.INSANE, b);
        break;
      case DungeonGrade.EXTREME:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) DungeonGrade.EXTREME, b);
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
      case DungeonGrade.NORMAL:
        result = DungeonGrade.NORMAL;
        break;
      case DungeonGrade.HARD:
        result = DungeonGrade.HARD;
        break;
      case DungeonGrade.INSANE:
        result = DungeonGrade.INSANE;
        break;
      case DungeonGrade.EXTREME:
        result = DungeonGrade.EXTREME;
        break;
      default:
        b.ThrowEnumException(typeof(DungeonGrade), (int)pb);
        break;
    }
    return result;
  }

  /// <summary>
  /// Writes an EquipGrade limited to its six named members, UNKNOWN included. UNKNOWN is written
  /// like any other member, so it is never treated as an absent value here.
  /// </summary>
  private static void Write(EquipGrade a, global::ProtoBuf.ProtoWriter b) {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case EquipGrade.UNKNOWN:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.UNKNOWN, b);
        break;
      case EquipGrade.NORMAL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.NORMAL, b);
        break;
      case EquipGrade.RARE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.RARE, b);
        break;
      case EquipGrade.EPIC:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.EPIC, b);
        break;
      case EquipGrade.LEGEND:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.LEGEND, b);
        break;
      case EquipGrade.HERO:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipGrade.HERO, b);
        break;
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }

  /// <summary>
  /// Reverse of the EquipGrade writer. UNKNOWN is accepted like any other named member, and any
  /// unnamed number throws.
  /// </summary>
  private static Corgi.EquipGrade Read(EquipGrade a, global::ProtoBuf.ProtoReader b) {
    EquipGrade result = default(EquipGrade);
    EquipGrade pb = (EquipGrade) b.ReadInt32();
    switch (pb) {
      case EquipGrade.UNKNOWN:
        result = EquipGrade.UNKNOWN;
        break;
      case EquipGrade.NORMAL:
        result = EquipGrade.NORMAL;
        break;
      case EquipGrade.RARE:
        result = EquipGrade.RARE;
        break;
      case EquipGrade.EPIC:
        result = EquipGrade.EPIC;
        break;
      case EquipGrade.LEGEND:
        result = EquipGrade.LEGEND;
        break;
      case EquipGrade.HERO:
        result = EquipGrade.HERO;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case EquipType.NONE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.NONE, b);
        break;
      case EquipType.WEAPON:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.WEAPON, b);
        break;
      case EquipType.CHEST:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.CHEST, b);
        break;
      case EquipType.BOOTS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.BOOTS, b);
        break;
      case EquipType.TRINKET:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.TRINKET, b);
        break;
      case EquipType.ACCESSORY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.ACCESSORY, b);
        break;
      case EquipType.LOCKED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.LOCKED, b);
        break;
      case EquipType.ANY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.ANY, b);
        break;
      case EquipType.REROLL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipType.REROLL, b);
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
      case EquipType.NONE:
        result = EquipType.NONE;
        break;
      case EquipType.WEAPON:
        result = EquipType.WEAPON;
        break;
      case EquipType.CHEST:
        result = EquipType.CHEST;
        break;
      case EquipType.BOOTS:
        result = EquipType.BOOTS;
        break;
      case EquipType.TRINKET:
        result = EquipType.TRINKET;
        break;
      case EquipType.ACCESSORY:
        result = EquipType.ACCESSORY;
        break;
      case EquipType.LOCKED:
        result = EquipType.LOCKED;
        break;
      case EquipType.ANY:
        result = EquipType.ANY;
        break;
      case EquipType.REROLL:
        result = EquipType.REROLL;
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
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Varint, b);
    switch (a) {
      case EquipSubType.NONE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.NONE, b);
        break;
      case EquipSubType.SIMPLE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.SIMPLE, b);
        break;
      case EquipSubType.SWORD:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.SWORD, b);
        break;
      case EquipSubType.OTHER:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.OTHER, b);
        break;
      case EquipSubType.CHEST:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.CHEST, b);
        break;
      case EquipSubType.TIGHTS:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.TIGHTS, b);
        break;
      case EquipSubType.NECKLACE:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.NECKLACE, b);
        break;
      case EquipSubType.EARRING:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.EARRING, b);
        break;
      case EquipSubType.RING:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.RING, b);
        break;
      case EquipSubType.LEFT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.LEFT, b);
        break;
      case EquipSubType.RIGHT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.RIGHT, b);
        break;
      case EquipSubType.BTRINKET:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.BTRINKET, b);
        break;
      case EquipSubType.PET:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.PET, b);
        break;
      case EquipSubType.PET2:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.PET2, b);
        break;
      case EquipSubType.MOUNT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.MOUNT, b);
        break;
      case EquipSubType.ANY:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.ANY, b);
        break;
      case EquipSubType.LOCKED:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.LOCKED, b);
        break;
      case EquipSubType.REROLL:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.REROLL, b);
        break;
      case EquipSubType.BELT:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.BELT, b);
        break;
      case EquipSubType.GLOVES:
        global::ProtoBuf.ProtoWriter.WriteInt32((int) EquipSubType.GLOVES, b);
        break;
      // Throws after the field header has already gone out, the same as the other writers.
      default:
        global::ProtoBuf.ProtoWriter.ThrowEnumException(b, a);
        break;
    }
  }
}

#pragma warning restore CS0612, CS1591, CS3021
