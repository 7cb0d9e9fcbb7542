/*
 * Encodes and decodes language-text spec records in the protobuf wire format through
 * protobuf-net's ProtoReader and ProtoWriter. The base Read fills a SpecLangInfo from fields 2 and
 * 3, and when it meets field 11 it turns the object into a SpecLangSkillInfo and hands the nested
 * message to the subtype Read. That subtype Read fills two stat types (fields 4 and 6) and two
 * lists of doubles (fields 5 and 7), and the matching Write emits those same four fields. A
 * separate Write emits a SpecMapInfo as a name plus four lists of long ids. Each Read creates its
 * target object only when the caller passes null and registers it with NoteObject, so every Read
 * returns a non-null instance even for an empty message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {
  /// <summary>
  /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message or
  /// sub-item. Field 2 goes to key, field 3 goes to text, field 11 carries the skill subtype, and
  /// any other field is skipped. A caller-supplied info is filled in place, while null makes the
  /// method create one on first need.
  /// </summary>
  private static global::Corgi.Spec.SpecLangInfo Read(global::Corgi.Spec.SpecLangInfo info, ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      string text;
      switch (num) {
        case 2:
          // The object is created only when the first known field arrives and is passed to
          // NoteObject right away, so the reader has it registered before any of its values are
          // set.
          if (info == null) {
            global::Corgi.Spec.SpecLangInfo value = new global::Corgi.Spec.SpecLangInfo();
            ProtoReader.NoteObject((object)value, reader);
            info = value;
          }
          text = reader.ReadString();
          // A null string leaves the current key unchanged instead of clearing it.
          if (text != null) {
            info.key = text;
          }
          continue;
        case 3:
          if (info == null) {
            global::Corgi.Spec.SpecLangInfo value2 = new global::Corgi.Spec.SpecLangInfo();
            ProtoReader.NoteObject((object)value2, reader);
            info = value2;
          }
          text = reader.ReadString();
          // As with key, a null string keeps any text value the instance already holds.
          if (text != null) {
            info.text = text;
          }
          continue;
        // Field 11 is the nested SpecLangSkillInfo payload, and it can follow fields 2 and 3 that
        // were already read into a plain SpecLangInfo.
        case 11: {
          // The upgrade happens only when an instance exists and is not yet the subtype. If info
          // is null the cast below yields null and the subtype Read creates the object. If it is
          // already a SpecLangSkillInfo it is reused as it is.
          if (info != null && !(info is global::Corgi.Spec.SpecLangSkillInfo)) {
            ProtoReader parentReader = reader;
            global::Corgi.Spec.SpecLangInfo value3 = info;
            global::Corgi.Spec.SpecLangSkillInfo value4 = new global::Corgi.Spec.SpecLangSkillInfo();
            ProtoReader.NoteObject((object)value4, reader);
            // Merge carries the base values already read, such as key and text, from the plain
            // instance into the new subtype instance, so those values are not lost when info is
            // replaced.
            info = (global::Corgi.Spec.SpecLangInfo)ProtoReader.Merge(parentReader, (object)value3, (object)value4);
          }
          // The cast cannot fail here, because info is now either null, an existing
          // SpecLangSkillInfo, or the instance just produced by Merge.
          global::Corgi.Spec.SpecLangSkillInfo specLangSkillInfo = (global::Corgi.Spec.SpecLangSkillInfo)info;
          // StartSubItem limits reading to the length-prefixed nested message, so the subtype Read
          // stops at its end. EndSubItem must get this same token to go back to the outer message.
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::Corgi.Spec.SpecLangSkillInfo obj = CorgiSpecSerializer.Read(specLangSkillInfo, reader);
          ProtoReader.EndSubItem(token, reader);
          // The returned subtype object replaces info, so any later fields 2 or 3 in the outer
          // message land on that same instance.
          info = obj;
          continue;
        }
      }
      // An unknown field number still forces an instance to exist, so a message made only of
      // unknown fields still yields an object.
      if (info == null) {
        global::Corgi.Spec.SpecLangInfo value5 = new global::Corgi.Spec.SpecLangInfo();
        ProtoReader.NoteObject((object)value5, reader);
        info = value5;
      }
      reader.SkipField();
    }
    // An empty message, or a null info with no fields at all, ends here and returns a fresh
    // default SpecLangInfo.
    if (info == null) {
      global::Corgi.Spec.SpecLangInfo value6 = new global::Corgi.Spec.SpecLangInfo();
      ProtoReader.NoteObject((object)value6, reader);
      info = value6;
    }
    return info;
  }

  /// <summary>
  /// Writes only the subtype fields 4 to 7 of a SpecLangSkillInfo, in field-number order. It gives
  /// a precondition that the runtime type is exactly SpecLangSkillInfo.
  /// </summary>
  private static void Write(global::Corgi.Spec.SpecLangSkillInfo info, ProtoWriter writer) {
    // An instance of any further-derived class is rejected with ThrowUnexpectedSubtype rather than
    // written with part of its data.
    if (info.GetType() != typeof(global::Corgi.Spec.SpecLangSkillInfo)) {
      global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecLangSkillInfo), info.GetType());
    }
    global::Corgi.StatType statType = info.statType0;
    // A stat type equal to the enum's zero value is not written at all, so on read the field keeps
    // the value it already had.
    if (statType != 0) {
      ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
      // Each named StatType member maps to a fixed wire number from 0 to 39, in declaration order.
      // For example, Armor is written as the varint 8.
      switch (statType) {
        case global::Corgi.StatType.All:
          ProtoWriter.WriteInt32(0, writer);
          break;
        case global::Corgi.StatType.CurHP:
          ProtoWriter.WriteInt32(1, writer);
          break;
        case global::Corgi.StatType.MaxHP:
          ProtoWriter.WriteInt32(2, writer);
          break;
        case global::Corgi.StatType.CurPower:
          ProtoWriter.WriteInt32(3, writer);
          break;
        case global::Corgi.StatType.MaxPower:
          ProtoWriter.WriteInt32(4, writer);
          break;
        case global::Corgi.StatType.HPRegen:
          ProtoWriter.WriteInt32(5, writer);
          break;
        case global::Corgi.StatType.Initiative:
          ProtoWriter.WriteInt32(6, writer);
          break;
        case global::Corgi.StatType.AttackPower:
          ProtoWriter.WriteInt32(7, writer);
          break;
        case global::Corgi.StatType.Armor:
          ProtoWriter.WriteInt32(8, writer);
          break;
        case global::Corgi.StatType.SpellPower:
          ProtoWriter.WriteInt32(9, writer);
          break;
        case global::Corgi.StatType.SpellResist:
          ProtoWriter.WriteInt32(10, writer);
          break;
        case global::Corgi.StatType.CritRating:
          ProtoWriter.WriteInt32(11, writer);
          break;
        case global::Corgi.StatType.CritModifier:
          ProtoWriter.WriteInt32(12, writer);
          break;
        case global::Corgi.StatType.LuckRating:
          ProtoWriter.WriteInt32(13, writer);
          break;
        case global::Corgi.StatType.PowerRegen:
          ProtoWriter.WriteInt32(14, writer);
          break;
        case global::Corgi.StatType.Dodge:
          ProtoWriter.WriteInt32(15, writer);
          break;
        case global::Corgi.StatType.HigherPower:
          ProtoWriter.WriteInt32(16, writer);
          break;
        case global::Corgi.StatType.BitterRating:
          ProtoWriter.WriteInt32(17, writer);
          break;
        case global::Corgi.StatType.CounterRating:
          ProtoWriter.WriteInt32(18, writer);
          break;
        case global::Corgi.StatType.PhysicalPenetrate:
          ProtoWriter.WriteInt32(19, writer);
          break;
        case global::Corgi.StatType.MagicalPenetrate:
          ProtoWriter.WriteInt32(20, writer);
          break;
        case global::Corgi.StatType.ParryRating:
          ProtoWriter.WriteInt32(21, writer);
          break;
        case global::Corgi.StatType.PhysicalMastery:
          ProtoWriter.WriteInt32(22, writer);
          break;
        case global::Corgi.StatType.ElementalMastery:
          ProtoWriter.WriteInt32(23, writer);
          break;
        case global::Corgi.StatType.MarksmanshipMastery:
          ProtoWriter.WriteInt32(24, writer);
          break;
        case global::Corgi.StatType.NatureMastery:
          ProtoWriter.WriteInt32(25, writer);
          break;
        case global::Corgi.StatType.ShadowMastery:
          ProtoWriter.WriteInt32(26, writer);
          break;
        case global::Corgi.StatType.HolyMastery:
          ProtoWriter.WriteInt32(27, writer);
          break;
        case global::Corgi.StatType.PrimalMastery:
          ProtoWriter.WriteInt32(28, writer);
          break;
        case global::Corgi.StatType.SpritMastery:
          ProtoWriter.WriteInt32(29, writer);
          break;
        case global::Corgi.StatType.PowerConsumption:
          ProtoWriter.WriteInt32(30, writer);
          break;
        case global::Corgi.StatType.Toughness:
          ProtoWriter.WriteInt32(31, writer);
          break;
        case global::Corgi.StatType.MezResist:
          ProtoWriter.WriteInt32(32, writer);
          break;
        case global::Corgi.StatType.ParryModifier:
          ProtoWriter.WriteInt32(33, writer);
          break;
        case global::Corgi.StatType.MaxHpPercent:
          ProtoWriter.WriteInt32(34, writer);
          break;
        case global::Corgi.StatType.MaxPowerPercent:
          ProtoWriter.WriteInt32(35, writer);
          break;
        case global::Corgi.StatType.PowerRegenPercent:
          ProtoWriter.WriteInt32(36, writer);
          break;
        case global::Corgi.StatType.AttackModifier:
          ProtoWriter.WriteInt32(37, writer);
          break;
        case global::Corgi.StatType.EnhanceEarningGold:
          ProtoWriter.WriteInt32(38, writer);
          break;
        case global::Corgi.StatType.EnhanceEarningExp:
          ProtoWriter.WriteInt32(39, writer);
          break;
        // A StatType value outside the named members cannot be encoded and raises an enum
        // exception through the writer.
        default:
          ProtoWriter.ThrowEnumException(writer, (object)statType);
          break;
      }
    }
    // A null list writes nothing, and so does an empty one. Each element gets its own field-5
    // header with a Fixed64 double, so the list is written unpacked. For example, a list of 1.5
    // and 2.0 becomes two separate field-5 entries.
    List<double> p = info.p0;
    if (p != null) {
      // The List enumerator throws InvalidOperationException if the list is modified while it is
      // being written, and the finally block disposes it on every exit path.
      List<double>.Enumerator enumerator = p.GetEnumerator();
      try {
        while (enumerator.MoveNext()) {
          double item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed64, writer);
          ProtoWriter.WriteDouble(item, writer);
        }
      }
      finally {
        enumerator.Dispose();
      }
    }
    // statType1 follows the same rules as statType0 and goes to field 6, so its zero value is
    // omitted too.
    global::Corgi.StatType statType2 = info.statType1;
    if (statType2 != 0) {
      ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
      // This mapping matches the one used for field 4, so both stat fields share one wire
      // numbering.
      switch (statType2) {
        case global::Corgi.StatType.All:
          ProtoWriter.WriteInt32(0, writer);
          break;
        case global::Corgi.StatType.CurHP:
          ProtoWriter.WriteInt32(1, writer);
          break;
        case global::Corgi.StatType.MaxHP:
          ProtoWriter.WriteInt32(2, writer);
          break;
        case global::Corgi.StatType.CurPower:
          ProtoWriter.WriteInt32(3, writer);
          break;
        case global::Corgi.StatType.MaxPower:
          ProtoWriter.WriteInt32(4, writer);
          break;
        case global::Corgi.StatType.HPRegen:
          ProtoWriter.WriteInt32(5, writer);
          break;
        case global::Corgi.StatType.Initiative:
          ProtoWriter.WriteInt32(6, writer);
          break;
        case global::Corgi.StatType.AttackPower:
          ProtoWriter.WriteInt32(7, writer);
          break;
        case global::Corgi.StatType.Armor:
          ProtoWriter.WriteInt32(8, writer);
          break;
        case global::Corgi.StatType.SpellPower:
          ProtoWriter.WriteInt32(9, writer);
          break;
        case global::Corgi.StatType.SpellResist:
          ProtoWriter.WriteInt32(10, writer);
          break;
        case global::Corgi.StatType.CritRating:
          ProtoWriter.WriteInt32(11, writer);
          break;
        case global::Corgi.StatType.CritModifier:
          ProtoWriter.WriteInt32(12, writer);
          break;
        case global::Corgi.StatType.LuckRating:
          ProtoWriter.WriteInt32(13, writer);
          break;
        case global::Corgi.StatType.PowerRegen:
          ProtoWriter.WriteInt32(14, writer);
          break;
        case global::Corgi.StatType.Dodge:
          ProtoWriter.WriteInt32(15, writer);
          break;
        case global::Corgi.StatType.HigherPower:
          ProtoWriter.WriteInt32(16, writer);
          break;
        case global::Corgi.StatType.BitterRating:
          ProtoWriter.WriteInt32(17, writer);
          break;
        case global::Corgi.StatType.CounterRating:
          ProtoWriter.WriteInt32(18, writer);
          break;
        case global::Corgi.StatType.PhysicalPenetrate:
          ProtoWriter.WriteInt32(19, writer);
          break;
        case global::Corgi.StatType.MagicalPenetrate:
          ProtoWriter.WriteInt32(20, writer);
          break;
        case global::Corgi.StatType.ParryRating:
          ProtoWriter.WriteInt32(21, writer);
          break;
        case global::Corgi.StatType.PhysicalMastery:
          ProtoWriter.WriteInt32(22, writer);
          break;
        case global::Corgi.StatType.ElementalMastery:
          ProtoWriter.WriteInt32(23, writer);
          break;
        case global::Corgi.StatType.MarksmanshipMastery:
          ProtoWriter.WriteInt32(24, writer);
          break;
        case global::Corgi.StatType.NatureMastery:
          ProtoWriter.WriteInt32(25, writer);
          break;
        case global::Corgi.StatType.ShadowMastery:
          ProtoWriter.WriteInt32(26, writer);
          break;
        case global::Corgi.StatType.HolyMastery:
          ProtoWriter.WriteInt32(27, writer);
          break;
        case global::Corgi.StatType.PrimalMastery:
          ProtoWriter.WriteInt32(28, writer);
          break;
        case global::Corgi.StatType.SpritMastery:
          ProtoWriter.WriteInt32(29, writer);
          break;
        case global::Corgi.StatType.PowerConsumption:
          ProtoWriter.WriteInt32(30, writer);
          break;
        case global::Corgi.StatType.Toughness:
          ProtoWriter.WriteInt32(31, writer);
          break;
        case global::Corgi.StatType.MezResist:
          ProtoWriter.WriteInt32(32, writer);
          break;
        case global::Corgi.StatType.ParryModifier:
          ProtoWriter.WriteInt32(33, writer);
          break;
        case global::Corgi.StatType.MaxHpPercent:
          ProtoWriter.WriteInt32(34, writer);
          break;
        case global::Corgi.StatType.MaxPowerPercent:
          ProtoWriter.WriteInt32(35, writer);
          break;
        case global::Corgi.StatType.PowerRegenPercent:
          ProtoWriter.WriteInt32(36, writer);
          break;
        case global::Corgi.StatType.AttackModifier:
          ProtoWriter.WriteInt32(37, writer);
          break;
        case global::Corgi.StatType.EnhanceEarningGold:
          ProtoWriter.WriteInt32(38, writer);
          break;
        case global::Corgi.StatType.EnhanceEarningExp:
          ProtoWriter.WriteInt32(39, writer);
          break;
        // As with field 4, an unnamed enum value raises an exception instead of being written.
        default:
          ProtoWriter.ThrowEnumException(writer, (object)statType2);
          break;
      }
    }
    // The second double list goes out unpacked under field 7, one Fixed64 entry per element. A
    // null or empty list writes nothing.
    List<double> p2 = info.p1;
    if (p2 != null) {
      List<double>.Enumerator enumerator = p2.GetEnumerator();
      try {
        while (enumerator.MoveNext()) {
          double item2 = enumerator.Current;
          ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed64, writer);
          ProtoWriter.WriteDouble(item2, writer);
        }
      }
      finally {
        enumerator.Dispose();
      }
    }
  }

  /// <summary>
  /// Fills fields 4 to 7 of a SpecLangSkillInfo and skips all others. It is called on a sub-item by
  /// the base Read, and it creates the instance lazily when passed null.
  /// </summary>
  private static global::Corgi.Spec.SpecLangSkillInfo Read(global::Corgi.Spec.SpecLangSkillInfo info, ProtoReader reader) {
    // statType is shared by fields 4 and 6 as scratch space. Every non-throwing branch assigns it
    // before it is stored, so a value from one field never leaks into the other.
    global::Corgi.StatType statType = default(global::Corgi.StatType);
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      List<double> p;
      switch (num) {
        case 4:
          if (info == null) {
            global::Corgi.Spec.SpecLangSkillInfo value = new global::Corgi.Spec.SpecLangSkillInfo();
            ProtoReader.NoteObject((object)value, reader);
            info = value;
          }
          // num is reused to hold the decoded varint. For example, wire value 7 becomes
          // AttackPower and 39 becomes EnhanceEarningExp.
          num = reader.ReadInt32();
          switch (num) {
            case 0:
              statType = global::Corgi.StatType.All;
              break;
            case 1:
              statType = global::Corgi.StatType.CurHP;
              break;
            case 2:
              statType = global::Corgi.StatType.MaxHP;
              break;
            case 3:
              statType = global::Corgi.StatType.CurPower;
              break;
            case 4:
              statType = global::Corgi.StatType.MaxPower;
              break;
            case 5:
              statType = global::Corgi.StatType.HPRegen;
              break;
            case 6:
              statType = global::Corgi.StatType.Initiative;
              break;
            case 7:
              statType = global::Corgi.StatType.AttackPower;
              break;
            case 8:
              statType = global::Corgi.StatType.Armor;
              break;
            case 9:
              statType = global::Corgi.StatType.SpellPower;
              break;
            case 10:
              statType = global::Corgi.StatType.SpellResist;
              break;
            case 11:
              statType = global::Corgi.StatType.CritRating;
              break;
            case 12:
              statType = global::Corgi.StatType.CritModifier;
              break;
            case 13:
              statType = global::Corgi.StatType.LuckRating;
              break;
            case 14:
              statType = global::Corgi.StatType.PowerRegen;
              break;
            case 15:
              statType = global::Corgi.StatType.Dodge;
              break;
            case 16:
              statType = global::Corgi.StatType.HigherPower;
              break;
            case 17:
              statType = global::Corgi.StatType.BitterRating;
              break;
            case 18:
              statType = global::Corgi.StatType.CounterRating;
              break;
            case 19:
              statType = global::Corgi.StatType.PhysicalPenetrate;
              break;
            case 20:
              statType = global::Corgi.StatType.MagicalPenetrate;
              break;
            case 21:
              statType = global::Corgi.StatType.ParryRating;
              break;
            case 22:
              statType = global::Corgi.StatType.PhysicalMastery;
              break;
            case 23:
              statType = global::Corgi.StatType.ElementalMastery;
              break;
            case 24:
              statType = global::Corgi.StatType.MarksmanshipMastery;
              break;
            case 25:
              statType = global::Corgi.StatType.NatureMastery;
              break;
            case 26:
              statType = global::Corgi.StatType.ShadowMastery;
              break;
            case 27:
              statType = global::Corgi.StatType.HolyMastery;
              break;
            case 28:
              statType = global::Corgi.StatType.PrimalMastery;
              break;
            case 29:
              statType = global::Corgi.StatType.SpritMastery;
              break;
            case 30:
              statType = global::Corgi.StatType.PowerConsumption;
              break;
            case 31:
              statType = global::Corgi.StatType.Toughness;
              break;
            case 32:
              statType = global::Corgi.StatType.MezResist;
              break;
            case 33:
              statType = global::Corgi.StatType.ParryModifier;
              break;
            case 34:
              statType = global::Corgi.StatType.MaxHpPercent;
              break;
            case 35:
              statType = global::Corgi.StatType.MaxPowerPercent;
              break;
            case 36:
              statType = global::Corgi.StatType.PowerRegenPercent;
              break;
            case 37:
              statType = global::Corgi.StatType.AttackModifier;
              break;
            case 38:
              statType = global::Corgi.StatType.EnhanceEarningGold;
              break;
            case 39:
              statType = global::Corgi.StatType.EnhanceEarningExp;
              break;
            // A wire number above 39, or a negative one, throws, so info.statType0 is never set
            // from an unknown number.
            default:
              reader.ThrowEnumException(typeof(global::Corgi.StatType), num);
              break;
          }
          info.statType0 = statType;
          continue;
        case 5: {
          if (info == null) {
            global::Corgi.Spec.SpecLangSkillInfo value2 = new global::Corgi.Spec.SpecLangSkillInfo();
            ProtoReader.NoteObject((object)value2, reader);
            info = value2;
          }
          // p keeps the list that was there before, and p2 is that same list or a new one when the
          // field was null. Decoded values are appended, so existing entries are kept.
          List<double> p2 = info.p0;
          p = p2;
          if (p2 == null) {
            p2 = new List<double>();
          }
          // WireType String means the packed form, a single length-delimited block of back-to-back
          // Fixed64 doubles. HasSubValue keeps returning true until that block is used up.
          if (reader.WireType == global::ProtoBuf.WireType.String) {
            SubItemToken token = ProtoReader.StartSubItem(reader);
            while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed64, reader)) {
              p2.Add(reader.ReadDouble());
            }
            ProtoReader.EndSubItem(token, reader);
          }
          else {
            // This is the unpacked form, where each double has its own header. TryReadFieldHeader
            // takes in the following headers that carry the same field number, so a run of
            // consecutive entries is read in one pass. It stops at the first header with a
            // different number.
            num = reader.FieldNumber;
            do {
              p2.Add(reader.ReadDouble());
            }
            while (reader.TryReadFieldHeader(num));
          }
          // When p2 is the list the object already had, the values went into it in place and no
          // assignment is needed. Only a newly created list is attached to info.p0.
          p = ((object)p == p2) ? null : p2;
          if (p != null) {
            info.p0 = p;
          }
          continue;
        }
        // Field 6 decodes with the same 0 to 39 mapping as field 4 and stores the result in
        // statType1.
        case 6: {
          if (info == null) {
            global::Corgi.Spec.SpecLangSkillInfo value3 = new global::Corgi.Spec.SpecLangSkillInfo();
            ProtoReader.NoteObject((object)value3, reader);
            info = value3;
          }
          num = reader.ReadInt32();
          switch (num) {
            case 0:
              statType = global::Corgi.StatType.All;
              break;
            case 1:
              statType = global::Corgi.StatType.CurHP;
              break;
            case 2:
              statType = global::Corgi.StatType.MaxHP;
              break;
            case 3:
              statType = global::Corgi.StatType.CurPower;
              break;
            case 4:
              statType = global::Corgi.StatType.MaxPower;
              break;
            case 5:
              statType = global::Corgi.StatType.HPRegen;
              break;
            case 6:
              statType = global::Corgi.StatType.Initiative;
              break;
            case 7:
              statType = global::Corgi.StatType.AttackPower;
              break;
            case 8:
              statType = global::Corgi.StatType.Armor;
              break;
            case 9:
              statType = global::Corgi.StatType.SpellPower;
              break;
            case 10:
              statType = global::Corgi.StatType.SpellResist;
              break;
            case 11:
              statType = global::Corgi.StatType.CritRating;
              break;
            case 12:
              statType = global::Corgi.StatType.CritModifier;
              break;
            case 13:
              statType = global::Corgi.StatType.LuckRating;
              break;
            case 14:
              statType = global::Corgi.StatType.PowerRegen;
              break;
            case 15:
              statType = global::Corgi.StatType.Dodge;
              break;
            case 16:
              statType = global::Corgi.StatType.HigherPower;
              break;
            case 17:
              statType = global::Corgi.StatType.BitterRating;
              break;
            case 18:
              statType = global::Corgi.StatType.CounterRating;
              break;
            case 19:
              statType = global::Corgi.StatType.PhysicalPenetrate;
              break;
            case 20:
              statType = global::Corgi.StatType.MagicalPenetrate;
              break;
            case 21:
              statType = global::Corgi.StatType.ParryRating;
              break;
            case 22:
              statType = global::Corgi.StatType.PhysicalMastery;
              break;
            case 23:
              statType = global::Corgi.StatType.ElementalMastery;
              break;
            case 24:
              statType = global::Corgi.StatType.MarksmanshipMastery;
              break;
            case 25:
              statType = global::Corgi.StatType.NatureMastery;
              break;
            case 26:
              statType = global::Corgi.StatType.ShadowMastery;
              break;
            case 27:
              statType = global::Corgi.StatType.HolyMastery;
              break;
            case 28:
              statType = global::Corgi.StatType.PrimalMastery;
              break;
            case 29:
              statType = global::Corgi.StatType.SpritMastery;
              break;
            case 30:
              statType = global::Corgi.StatType.PowerConsumption;
              break;
            case 31:
              statType = global::Corgi.StatType.Toughness;
              break;
            case 32:
              statType = global::Corgi.StatType.MezResist;
              break;
            case 33:
              statType = global::Corgi.StatType.ParryModifier;
              break;
            case 34:
              statType = global::Corgi.StatType.MaxHpPercent;
              break;
            case 35:
              statType = global::Corgi.StatType.MaxPowerPercent;
              break;
            case 36:
              statType = global::Corgi.StatType.PowerRegenPercent;
              break;
            case 37:
              statType = global::Corgi.StatType.AttackModifier;
              break;
            case 38:
              statType = global::Corgi.StatType.EnhanceEarningGold;
              break;
            case 39:
              statType = global::Corgi.StatType.EnhanceEarningExp;
              break;
            // A number outside the mapping throws, and statType1 keeps its previous value.
            default:
              reader.ThrowEnumException(typeof(global::Corgi.StatType), num);
              break;
          }
          info.statType1 = statType;
          continue;
        }
        case 7: {
          if (info == null) {
            global::Corgi.Spec.SpecLangSkillInfo value4 = new global::Corgi.Spec.SpecLangSkillInfo();
            ProtoReader.NoteObject((object)value4, reader);
            info = value4;
          }
          // This list logic is the same as for field 5, applied to p1. The existing list is
          // appended to, and a new one is created only when p1 is null.
          List<double> p3 = info.p1;
          p = p3;
          if (p3 == null) {
            p3 = new List<double>();
          }
          // This accepts both the packed form, one length-delimited block, and the unpacked form,
          // repeated field-7 entries. A writer using either encoding can therefore be read.
          if (reader.WireType == global::ProtoBuf.WireType.String) {
            SubItemToken token2 = ProtoReader.StartSubItem(reader);
            while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed64, reader)) {
              p3.Add(reader.ReadDouble());
            }
            ProtoReader.EndSubItem(token2, reader);
          }
          else {
            num = reader.FieldNumber;
            do {
              p3.Add(reader.ReadDouble());
            }
            while (reader.TryReadFieldHeader(num));
          }
          // The new list is attached only if it was created here. An existing p1 has already
          // received the values in place.
          p = ((object)p == p3) ? null : p3;
          if (p != null) {
            info.p1 = p;
          }
          continue;
        }
      }
      // Unknown field numbers are skipped after making sure an instance exists, which keeps the
      // read tolerant of fields it does not know.
      if (info == null) {
        global::Corgi.Spec.SpecLangSkillInfo value5 = new global::Corgi.Spec.SpecLangSkillInfo();
        ProtoReader.NoteObject((object)value5, reader);
        info = value5;
      }
      reader.SkipField();
    }
    // An empty sub-message still gives a new SpecLangSkillInfo, so the base Read's cast and
    // assignment always get a non-null object back.
    if (info == null) {
      global::Corgi.Spec.SpecLangSkillInfo value6 = new global::Corgi.Spec.SpecLangSkillInfo();
      ProtoReader.NoteObject((object)value6, reader);
      info = value6;
    }
    return info;
  }

  /// <summary>
  /// Writes a SpecMapInfo as an optional name in field 2, followed by four lists of 64-bit ids in
  /// fields 3 to 6, in that order. The runtime type must be exactly SpecMapInfo.
  /// </summary>
  private static void Write(global::Corgi.Spec.SpecMapInfo info, ProtoWriter writer) {
    if (info.GetType() != typeof(global::Corgi.Spec.SpecMapInfo)) {
      global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecMapInfo), info.GetType());
    }
    string name = info.name;
    // A null name is left out entirely. An empty string is still written as a zero-length field 2.
    if (name != null) {
      ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(name, writer);
    }
    // Each id is written as its own field-3 varint entry, in unpacked form. A negative long is
    // encoded as a ten-byte varint, as protobuf does for int64.
    List<long> dungeonGroup = info.dungeonGroup;
    if (dungeonGroup != null) {
      List<long>.Enumerator enumerator = dungeonGroup.GetEnumerator();
      try {
        while (enumerator.MoveNext()) {
          long item = enumerator.Current;
          ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
          ProtoWriter.WriteInt64(item, writer);
        }
      }
      finally {
        enumerator.Dispose();
      }
    }
    // The heroicDungeon ids go to field 4 in the same unpacked varint form. A null or empty list
    // writes nothing.
    List<long> heroicDungeon = info.heroicDungeon;
    if (heroicDungeon != null) {
      List<long>.Enumerator enumerator2 = heroicDungeon.GetEnumerator();
      try {
        while (enumerator2.MoveNext()) {
          long item2 = enumerator2.Current;
          ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
          ProtoWriter.WriteInt64(item2, writer);
        }
      }
      finally {
        enumerator2.Dispose();
      }
    }
    // The termDungeonGroup ids go to field 5 in the same unpacked varint form, one header per
    // element.
    List<long> termDungeonGroup = info.termDungeonGroup;
    if (termDungeonGroup != null) {
      List<long>.Enumerator enumerator3 = termDungeonGroup.GetEnumerator();
      try {
        while (enumerator3.MoveNext()) {
          long item3 = enumerator3.Current;
          ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
          ProtoWriter.WriteInt64(item3, writer);
        }
      }
      finally {
        enumerator3.Dispose();
      }
    }
    // The periodicDungeonGroup ids go to field 6 in the same way. This is the last field written
    // for the record.
    List<long> periodicDungeonGroup = info.periodicDungeonGroup;
    if (periodicDungeonGroup != null) {
      List<long>.Enumerator enumerator4 = periodicDungeonGroup.GetEnumerator();
      try {
        while (enumerator4.MoveNext()) {
          long item4 = enumerator4.Current;
          ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
          ProtoWriter.WriteInt64(item4, writer);
        }
      }
      finally {
        enumerator4.Dispose();
      }
    }
  }
}
