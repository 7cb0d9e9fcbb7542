/*
 * Converts three skill-related enums and a nested list of target enums to and from protobuf wire
 * data, as part of a `TypeModel`. Each enum `Write` emits a field-1 varint header and then a fixed
 * integer chosen by comparing against each named member; the matching `Read` takes only the
 * integer payload, not a header, and reverses the mapping. Values outside a mapping raise an enum
 * exception from `ProtoWriter` or `ProtoReader`. The nested-list writer emits every size as a
 * field-1 varint, followed by every target as a field-2 varint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi;

public sealed partial class CorgiSpecSerializer : TypeModel {
  /// <summary>
  /// Wire numbers come from this comparison chain, not from the enum's underlying values, so
  /// reordering the enum leaves the encoding unchanged. For example, Heal writes the field-1 header
  /// followed by 2. A value outside the seven named members, such as an arbitrary cast integer,
  /// reaches `ThrowEnumException`.
  /// </summary>
  private static void Write(global::Corgi.SkillType value, ProtoWriter writer) {
    // The header is emitted before the value is checked, so an invalid value fails after the
    // header has already gone to the writer.
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.SkillType.None) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.SkillType.Damage) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.SkillType.Heal) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.SkillType.Enhance) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.SkillType.Weaken) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.SkillType.Material) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.SkillType.All) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// This reads one int32 and maps 0 through 6 back to the member `Write` assigns that number, so
  /// raw 4 becomes Weaken. Any other number, including negatives, goes to `ThrowEnumException` with
  /// the enum type and the raw value.
  /// </summary>
  private static global::Corgi.SkillType Read(global::Corgi.SkillType value, ProtoReader reader) {
    global::Corgi.SkillType result =  default(global::Corgi.SkillType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.SkillType.None;
    else if (raw==1)
      result = Corgi.SkillType.Damage;
    else if (raw==2)
      result = Corgi.SkillType.Heal;
    else if (raw==3)
      result = Corgi.SkillType.Enhance;
    else if (raw==4)
      result = Corgi.SkillType.Weaken;
    else if (raw==5)
      result = Corgi.SkillType.Material;
    else if (raw==6)
      result = Corgi.SkillType.All;
    else
      reader.ThrowEnumException(typeof(global::Corgi.SkillType), raw);
    return result;
  }
  /// <summary>
  /// The mapping covers ten members numbered 0 through 9 in declaration order. For example,
  /// MarksmanShip writes 3 and All writes 9.
  /// </summary>
  private static void Write(global::Corgi.SkillSchoolType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.SkillSchoolType.None) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.SkillSchoolType.Physical) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.SkillSchoolType.Spirit) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.SkillSchoolType.MarksmanShip) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.SkillSchoolType.Elemental) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.SkillSchoolType.Shadow) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.SkillSchoolType.Nature) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else if (value==Corgi.SkillSchoolType.Holy) {
      ProtoWriter.WriteInt32(7, writer);
    }
    else if (value==Corgi.SkillSchoolType.Prime) {
      ProtoWriter.WriteInt32(8, writer);
    }
    else if (value==Corgi.SkillSchoolType.All) {
      ProtoWriter.WriteInt32(9, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// This is the inverse of the `SkillSchoolType` writer: raw 7 yields Holy, while raw 10 or -1
  /// reaches the exception.
  /// </summary>
  private static global::Corgi.SkillSchoolType Read(global::Corgi.SkillSchoolType value, ProtoReader reader) {
    global::Corgi.SkillSchoolType result =  default(global::Corgi.SkillSchoolType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.SkillSchoolType.None;
    else if (raw==1)
      result = Corgi.SkillSchoolType.Physical;
    else if (raw==2)
      result = Corgi.SkillSchoolType.Spirit;
    else if (raw==3)
      result = Corgi.SkillSchoolType.MarksmanShip;
    else if (raw==4)
      result = Corgi.SkillSchoolType.Elemental;
    else if (raw==5)
      result = Corgi.SkillSchoolType.Shadow;
    else if (raw==6)
      result = Corgi.SkillSchoolType.Nature;
    else if (raw==7)
      result = Corgi.SkillSchoolType.Holy;
    else if (raw==8)
      result = Corgi.SkillSchoolType.Prime;
    else if (raw==9)
      result = Corgi.SkillSchoolType.All;
    else
      reader.ThrowEnumException(typeof(global::Corgi.SkillSchoolType), raw);
    return result;
  }
  /// <summary>
  /// There are fifteen members, numbered 0 through 14. The four named groups take 1 through 4, so
  /// ContinuousGroupNN is written as NN plus 4. For example, ContinuousGroup01 writes 5 and
  /// ContinuousGroup10 writes 14.
  /// </summary>
  private static void Write(global::Corgi.ContinuousGroupType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    if (value==Corgi.ContinuousGroupType.None) {
      ProtoWriter.WriteInt32(0, writer);
    }
    else if (value==Corgi.ContinuousGroupType.IncMaxHP) {
      ProtoWriter.WriteInt32(1, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Bleed) {
      ProtoWriter.WriteInt32(2, writer);
    }
    else if (value==Corgi.ContinuousGroupType.IronSkin) {
      ProtoWriter.WriteInt32(3, writer);
    }
    else if (value==Corgi.ContinuousGroupType.Salvation) {
      ProtoWriter.WriteInt32(4, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup01) {
      ProtoWriter.WriteInt32(5, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup02) {
      ProtoWriter.WriteInt32(6, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup03) {
      ProtoWriter.WriteInt32(7, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup04) {
      ProtoWriter.WriteInt32(8, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup05) {
      ProtoWriter.WriteInt32(9, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup06) {
      ProtoWriter.WriteInt32(10, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup07) {
      ProtoWriter.WriteInt32(11, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup08) {
      ProtoWriter.WriteInt32(12, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup09) {
      ProtoWriter.WriteInt32(13, writer);
    }
    else if (value==Corgi.ContinuousGroupType.ContinuousGroup10) {
      ProtoWriter.WriteInt32(14, writer);
    }
    else
      ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// This decodes with the same offset as the writer, so raw 9 yields ContinuousGroup05 and raw 15
  /// reaches the exception.
  /// </summary>
  private static global::Corgi.ContinuousGroupType Read(global::Corgi.ContinuousGroupType value, ProtoReader reader) {
    global::Corgi.ContinuousGroupType result =  default(global::Corgi.ContinuousGroupType);
    int raw = reader.ReadInt32();
    if (raw==0)
      result = Corgi.ContinuousGroupType.None;
    else if (raw==1)
      result = Corgi.ContinuousGroupType.IncMaxHP;
    else if (raw==2)
      result = Corgi.ContinuousGroupType.Bleed;
    else if (raw==3)
      result = Corgi.ContinuousGroupType.IronSkin;
    else if (raw==4)
      result = Corgi.ContinuousGroupType.Salvation;
    else if (raw==5)
      result = Corgi.ContinuousGroupType.ContinuousGroup01;
    else if (raw==6)
      result = Corgi.ContinuousGroupType.ContinuousGroup02;
    else if (raw==7)
      result = Corgi.ContinuousGroupType.ContinuousGroup03;
    else if (raw==8)
      result = Corgi.ContinuousGroupType.ContinuousGroup04;
    else if (raw==9)
      result = Corgi.ContinuousGroupType.ContinuousGroup05;
    else if (raw==10)
      result = Corgi.ContinuousGroupType.ContinuousGroup06;
    else if (raw==11)
      result = Corgi.ContinuousGroupType.ContinuousGroup07;
    else if (raw==12)
      result = Corgi.ContinuousGroupType.ContinuousGroup08;
    else if (raw==13)
      result = Corgi.ContinuousGroupType.ContinuousGroup09;
    else if (raw==14)
      result = Corgi.ContinuousGroupType.ContinuousGroup10;
    else
      reader.ThrowEnumException(typeof(global::Corgi.ContinuousGroupType), raw);
    return result;
  }
  /// <summary>
  /// Both lists are written as repeated unpacked varint fields, each element under its own header
  /// and in list order. A null or empty list contributes nothing for its field, so field 1 or field
  /// 2 can be absent from the output.
  /// </summary>
  private static void Write(global::Corgi.NestedList<global::Corgi.SkillTargetType> value, ProtoWriter writer) {
    // The runtime type must be exactly `NestedList<SkillTargetType>`. A derived type is rejected
    // with `ThrowUnexpectedSubtype` before anything is written.
    if ((object)value.GetType()!=typeof(NestedList<SkillTargetType>))
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NestedList<SkillTargetType>), value.GetType());
    // Every size is written even when it is zero or negative, and no check ties the sizes to the
    // length of `ArrayList`.
    List<int> sizes = value.SizeList;
    if (sizes!=null)
      foreach(int size in sizes) {
      ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(size, writer);
    }
    List<global::Corgi.SkillTargetType> targets = value.ArrayList;
    if (targets!=null)
      foreach(SkillTargetType target in targets) {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      // Unlike the enum writers above, targets are not remapped: the underlying integer goes on
      // the wire unchanged when it falls within 0 through 42. For example, 17 is written as 17,
      // while 43 or -1 throws after its field-2 header has been written.
      int targetValue = (int)target;
      if (targetValue>=0 && targetValue<=42) {
        ProtoWriter.WriteInt32(targetValue, writer);
      }
      else
        ProtoWriter.ThrowEnumException(writer, target);
    }
  }
}
