using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi;

public sealed partial class CorgiSpecSerializer : TypeModel {
  /// <summary>
  /// SkillType is always field 1 as a varint. The wire numbers are fixed here, not taken from the
  /// enum's own values, so renumbering the enum leaves stored data readable, but changing a number
  /// here does not. A value with no branch throws instead of being written.
  /// </summary>
  private static void Write(global::Corgi.SkillType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.SkillType.Physical) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.SkillType.Magical) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.SkillType.Healing) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.SkillType.Buff) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.SkillType.Debuff) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.SkillType.Item) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.SkillType.Random) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Expects the caller to have consumed the field header already and reads only the varint. Must
  /// mirror Write: 0 to 6 map back to the same members, and anything else throws, so the default
  /// assigned first is never returned for bad input.
  /// </summary>
  private static global::Corgi.SkillType Read(global::Corgi.SkillType value, ProtoReader reader) {
    global::Corgi.SkillType result =  default(global::Corgi.SkillType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.SkillType.Physical;
    else if (raw==1)
      result = Corgi.SkillType.Magical;
    else if (raw==2)
      result = Corgi.SkillType.Healing;
    else if (raw==3)
      result = Corgi.SkillType.Buff;
    else if (raw==4)
      result = Corgi.SkillType.Debuff;
    else if (raw==5)
      result = Corgi.SkillType.Item;
    else if (raw==6)
      result = Corgi.SkillType.Random;
    else
      reader.ThrowEnumException(typeof(global::Corgi.SkillType), raw);
    return result;
  }
  /// <summary>
  /// Same scheme as SkillType: field 1, varint, with wire numbers 0 to 9 fixed here.
  /// </summary>
  private static void Write(global::Corgi.SkillSchoolType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.SkillSchoolType.Blunt) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.SkillSchoolType.Slash) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.SkillSchoolType.Pierce) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.SkillSchoolType.Acid) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.SkillSchoolType.Void) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.SkillSchoolType.Fire) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.SkillSchoolType.Ice) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else if (value==Corgi.SkillSchoolType.Static) {
      ProtoWriter.WriteInt32(7, writer);
    }
    else if (value==Corgi.SkillSchoolType.Soul) {
      ProtoWriter.WriteInt32(8, writer);
    }
    else if (value==Corgi.SkillSchoolType.Exotic) {
      ProtoWriter.WriteInt32(9, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Mirror of the SkillSchoolType writer; values outside 0 to 9 throw.
  /// </summary>
  private static global::Corgi.SkillSchoolType Read(global::Corgi.SkillSchoolType value, ProtoReader reader) {
    global::Corgi.SkillSchoolType result =  default(global::Corgi.SkillSchoolType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.SkillSchoolType.Blunt;
    else if (raw==1)
      result = Corgi.SkillSchoolType.Slash;
    else if (raw==2)
      result = Corgi.SkillSchoolType.Pierce;
    else if (raw==3)
      result = Corgi.SkillSchoolType.Acid;
    else if (raw==4)
      result = Corgi.SkillSchoolType.Void;
    else if (raw==5)
      result = Corgi.SkillSchoolType.Fire;
    else if (raw==6)
      result = Corgi.SkillSchoolType.Ice;
    else if (raw==7)
      result = Corgi.SkillSchoolType.Static;
    else if (raw==8)
      result = Corgi.SkillSchoolType.Soul;
    else if (raw==9)
      result = Corgi.SkillSchoolType.Exotic;
    else
      reader.ThrowEnumException(typeof(global::Corgi.SkillSchoolType), raw);
    return result;
  }
  /// <summary>
  /// Field 1, varint, wire numbers 0 to 14. Slash, Blunt and Pierce carry different numbers here
  /// (3, 4, 5) than in SkillSchoolType (1, 0, 2), so the two enums cannot share a mapping.
  /// </summary>
  private static void Write(global::Corgi.ContinuousGroupType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.ContinuousGroupType.Miscellaneous) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Weapon) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Gauntlet) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Slash) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Blunt) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Pierce) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Healing) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else if (value==Corgi.ContinuousGroupType.SwordIncant) {
      ProtoWriter.WriteInt32(7, writer);
    }
    else if (value==Corgi.ContinuousGroupType.TomeIncant) {
      ProtoWriter.WriteInt32(8, writer);
    }
    else if (value==Corgi.ContinuousGroupType.EarringIncant) {
      ProtoWriter.WriteInt32(9, writer);
    }
    else if (value==Corgi.ContinuousGroupType.BraceletIncant) {
      ProtoWriter.WriteInt32(10, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Scroll) {
      ProtoWriter.WriteInt32(11, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Core) {
      ProtoWriter.WriteInt32(12, writer);
    }
    else if (value==Corgi.ContinuousGroupType.LevelUpOrb) {
      ProtoWriter.WriteInt32(13, writer);
    }
    else if (value==Corgi.ContinuousGroupType.BuffDebuffMelee) {
      ProtoWriter.WriteInt32(14, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Mirror of the ContinuousGroupType writer; values outside 0 to 14 throw.
  /// </summary>
  private static global::Corgi.ContinuousGroupType Read(global::Corgi.ContinuousGroupType value, ProtoReader reader) {
    global::Corgi.ContinuousGroupType result =  default(global::Corgi.ContinuousGroupType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.ContinuousGroupType.Miscellaneous;
    else if (raw==1)
      result = Corgi.ContinuousGroupType.Weapon;
    else if (raw==2)
      result = Corgi.ContinuousGroupType.Gauntlet;
    else if (raw==3)
      result = Corgi.ContinuousGroupType.Slash;
    else if (raw==4)
      result = Corgi.ContinuousGroupType.Blunt;
    else if (raw==5)
      result = Corgi.ContinuousGroupType.Pierce;
    else if (raw==6)
      result = Corgi.ContinuousGroupType.Healing;
    else if (raw==7)
      result = Corgi.ContinuousGroupType.SwordIncant;
    else if (raw==8)
      result = Corgi.ContinuousGroupType.TomeIncant;
    else if (raw==9)
      result = Corgi.ContinuousGroupType.EarringIncant;
    else if (raw==10)
      result = Corgi.ContinuousGroupType.BraceletIncant;
    else if (raw==11)
      result = Corgi.ContinuousGroupType.Scroll;
    else if (raw==12)
      result = Corgi.ContinuousGroupType.Core;
    else if (raw==13)
      result = Corgi.ContinuousGroupType.LevelUpOrb;
    else if (raw==14)
      result = Corgi.ContinuousGroupType.BuffDebuffMelee;
    else
      reader.ThrowEnumException(typeof(global::Corgi.ContinuousGroupType), raw);
    return result;
  }
  private static void Write(global::Corgi.NestedList<global::Corgi.SkillTargetType> value, ProtoWriter writer) {
    // Only the exact NestedList<SkillTargetType> is accepted; a subclass instance is rejected
    // rather than written, since only these two lists would reach the stream.
    if ((object)value.GetType()!=typeof(NestedList<SkillTargetType>))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NestedList<SkillTargetType>), value.GetType());
    // Sizes go out before targets, each as its own field-1 header plus varint rather than one
    // packed block, so [2, 3] becomes two separate field-1 entries. A null list writes nothing,
    // which on the wire looks the same as an empty one.
    List<int> sizes = value.SizeList;
    if (sizes!=null)
      foreach(int size in sizes) {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(size, writer);
    }
    // Each target is written as field 2. A null list writes nothing.
    List<global::Corgi.SkillTargetType> targets = value.ArrayList;
    if (targets!=null)
      foreach(SkillTargetType target in targets) {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      int targetValue = (int)target;
      // The target check is a numeric range, not a per-member match: any int from 0 to 42 is
      // written unchanged, and 43 or -1 throws. Adding enum members above 42 means widening this
      // bound.
      if (targetValue>=0 && targetValue<=42) {
        ProtoWriter.WriteInt32(targetValue, writer);
      }
      else
        ProtoWriter.ThrowEnumException(writer, target);
    }
  }
}
