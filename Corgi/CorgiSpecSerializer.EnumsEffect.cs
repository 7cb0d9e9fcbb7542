/*
 * Protocol-buffer read and write routines for a protobuf-net type model, covering two closed
 * generic NestedList shapes and several enums. A NestedList travels as two repeated fields: field
 * 1 holds the SizeList integers and field 2 holds the ArrayList elements. The readers accept both
 * the unpacked form, where each element has its own header, and the packed form, where one
 * length-delimited block holds all elements, so they can read what the writers here produce
 * (unpacked) as well as packed data. Each enum writer emits field header 1 followed by the enum's
 * integer value, and each enum reader turns a wire integer back into a named member; both raise an
 * exception for any number outside the listed cases.
 */
using Corgi;
using System;
using System.Collections.Generic;
using System.Collections;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Builds or extends a NestedList of SkillTargetType from the reader's current message, looping
  /// until ReadFieldHeader returns 0 at the end of the message. The instance is created lazily and
  /// registered with NoteObject, so a null obj still comes back as a new, possibly empty instance.
  /// When obj is not null, decoded values are appended to its existing lists rather than replacing
  /// them.
  /// </summary>
  private static Corgi.NestedList<Corgi.SkillTargetType> Read(Corgi.NestedList<Corgi.SkillTargetType> obj,ProtoBuf.ProtoReader reader) {
    // Declared outside both loops and reassigned for every element by the switch below, so each
    // added item is the value decoded in that same pass.
    Corgi.SkillTargetType value = default (Corgi.SkillTargetType);
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
      case 1:
        // Creation is delayed until a field actually arrives; NoteObject is called right after
        // construction so the reader can track the new instance before any of its contents are
        // read.
        if (obj == null) {
          Corgi.NestedList<Corgi.SkillTargetType> newObj = new Corgi.NestedList<Corgi.SkillTargetType>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        System.Collections.Generic.List<int> SizeList = obj.SizeList;
        // The original reference is kept so the code can later tell whether it had to create a new
        // list, and so whether the property setter needs to be called at all.
        System.Collections.Generic.List<int> SizeList_orig = SizeList;
        if (SizeList == null) {
          SizeList = new System.Collections.Generic.List<int>();
        };
        // Anything other than a length-delimited wire type means unpacked encoding: one value per
        // header. WireType.String is the length-delimited case, which carries a packed block.
        if (reader.WireType != ProtoBuf.WireType.String) {
          int fieldNumber = reader.FieldNumber;
          // The first value belongs to the header that is already read; TryReadFieldHeader then
          // takes further headers only while they repeat field 1, so a run of consecutive field-1
          // entries is read in one pass and any other field is left for the outer loop.
          do {
            SizeList.Add(reader.ReadInt32());
          } while (reader.TryReadFieldHeader(fieldNumber));
        } else {
          // StartSubItem limits reading to the block's declared length, HasSubValue stays true
          // until that length is used up, and EndSubItem must be called with the same token to
          // leave the block and go back to the enclosing message.
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
          while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
            SizeList.Add(reader.ReadInt32());
          };
          ProtoBuf.ProtoReader.EndSubItem(token, reader);
        };
        // If the existing list was reused, the values were appended in place and no assignment is
        // needed; only a newly made list is stored back. Example: SizeList null with wire values 3
        // and 4 gives a new list [3, 4] that is assigned; an existing [1] becomes [1, 3, 4]
        // without calling the setter.
        SizeList_orig = (object)SizeList_orig == (object)SizeList ? null : SizeList;
        if (SizeList_orig != null) {
          obj.SizeList = SizeList_orig;
        };
        break;
      case 2:
        if (obj == null) {
          Corgi.NestedList<Corgi.SkillTargetType> newObj = new Corgi.NestedList<Corgi.SkillTargetType>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        // Same reuse-or-create pattern as SizeList, but every element passes through the enum
        // switch before it is added.
        System.Collections.Generic.List<Corgi.SkillTargetType> ArrayList = obj.ArrayList;
        System.Collections.Generic.List<Corgi.SkillTargetType> ArrayList_orig = ArrayList;
        if (ArrayList == null) {
          ArrayList = new System.Collections.Generic.List<Corgi.SkillTargetType>();
        };
        int num2;
        if (reader.WireType != ProtoBuf.WireType.String) {
          int fieldNumber2 = reader.FieldNumber;
          do {
            // Each wire integer maps to exactly one SkillTargetType member for 0 through 42.
            // Example: a packed block holding 1, 16 and 42 yields Self, EnemyAll and EnemyIndex4
            // in that order.
            switch (((int)(num2 = reader.ReadInt32()))) {
            case 0:
              value = Corgi.SkillTargetType.None;
              break;
            case 1:
              value = Corgi.SkillTargetType.Self;
              break;
            case 2:
              value = Corgi.SkillTargetType.Caster;
              break;
            case 3:
              value = Corgi.SkillTargetType.Target;
              break;
            case 4:
              value = Corgi.SkillTargetType.InputTarget;
              break;
            case 5:
              value = Corgi.SkillTargetType.Attacker;
              break;
            case 6:
              value = Corgi.SkillTargetType.LatestAttacker;
              break;
            case 7:
              value = Corgi.SkillTargetType.NearTarget;
              break;
            case 8:
              value = Corgi.SkillTargetType.FriendTarget;
              break;
            case 9:
              value = Corgi.SkillTargetType.FriendAll;
              break;
            case 10:
              value = Corgi.SkillTargetType.FriendAllButSelf;
              break;
            case 11:
              value = Corgi.SkillTargetType.FriendAllButTarget;
              break;
            case 12:
              value = Corgi.SkillTargetType.FriendButSelf;
              break;
            case 13:
              value = Corgi.SkillTargetType.RandomFriendButSelf;
              break;
            case 14:
              value = Corgi.SkillTargetType.RandomFriend;
              break;
            case 15:
              value = Corgi.SkillTargetType.EnemyTarget;
              break;
            case 16:
              value = Corgi.SkillTargetType.EnemyAll;
              break;
            case 17:
              value = Corgi.SkillTargetType.EnemyAllButTarget;
              break;
            case 18:
              value = Corgi.SkillTargetType.RandomEnemy;
              break;
            case 19:
              value = Corgi.SkillTargetType.RandomTwoEnemy;
              break;
            case 20:
              value = Corgi.SkillTargetType.RandomThreeEnemy;
              break;
            case 21:
              value = Corgi.SkillTargetType.RandomEnemyButTarget;
              break;
            case 22:
              value = Corgi.SkillTargetType.RandomTwoEnemyButTarget;
              break;
            case 23:
              value = Corgi.SkillTargetType.Aggro;
              break;
            case 24:
              value = Corgi.SkillTargetType.AggroOfTarget;
              break;
            case 25:
              value = Corgi.SkillTargetType.AggroSecond;
              break;
            case 26:
              value = Corgi.SkillTargetType.AggroThird;
              break;
            case 27:
              value = Corgi.SkillTargetType.LowestHPFriend;
              break;
            case 28:
              value = Corgi.SkillTargetType.HighestHPFriend;
              break;
            case 29:
              value = Corgi.SkillTargetType.TurnListNextEnemy;
              break;
            case 30:
              value = Corgi.SkillTargetType.TurnListPrevEnemy;
              break;
            case 31:
              value = Corgi.SkillTargetType.TurnListNextFriend;
              break;
            case 32:
              value = Corgi.SkillTargetType.TurnListPrevFriend;
              break;
            case 33:
              value = Corgi.SkillTargetType.AggroFourth;
              break;
            case 34:
              value = Corgi.SkillTargetType.LowestAggro;
              break;
            case 35:
              value = Corgi.SkillTargetType.TurnListNextEnemyAll;
              break;
            case 36:
              value = Corgi.SkillTargetType.TurnListPrevEnemyAll;
              break;
            case 37:
              value = Corgi.SkillTargetType.TurnListNextFriendAll;
              break;
            case 38:
              value = Corgi.SkillTargetType.TurnListPrevFriendAll;
              break;
            case 39:
              value = Corgi.SkillTargetType.EnemyIndex1;
              break;
            case 40:
              value = Corgi.SkillTargetType.EnemyIndex2;
              break;
            case 41:
              value = Corgi.SkillTargetType.EnemyIndex3;
              break;
            case 42:
              value = Corgi.SkillTargetType.EnemyIndex4;
              break;
            // Numbers outside 0–42 go to ThrowEnumException with the raw number, so an unknown
            // target type stops the read instead of being stored.
            default:
              reader.ThrowEnumException(typeof(Corgi.SkillTargetType), num2);
              break;
            }
            // The add follows the switch, so it only runs for a number that one of the cases
            // mapped.
            ArrayList.Add(value);
          } while (reader.TryReadFieldHeader(fieldNumber2));
        } else {
          // Packed variant of the same decoding: the block is read to its end, with every integer
          // going through the identical mapping table before it is appended.
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
          while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
            switch (((int)(num2 = reader.ReadInt32()))) {
            case 0:
              value = Corgi.SkillTargetType.None;
              break;
            case 1:
              value = Corgi.SkillTargetType.Self;
              break;
            case 2:
              value = Corgi.SkillTargetType.Caster;
              break;
            case 3:
              value = Corgi.SkillTargetType.Target;
              break;
            case 4:
              value = Corgi.SkillTargetType.InputTarget;
              break;
            case 5:
              value = Corgi.SkillTargetType.Attacker;
              break;
            case 6:
              value = Corgi.SkillTargetType.LatestAttacker;
              break;
            case 7:
              value = Corgi.SkillTargetType.NearTarget;
              break;
            case 8:
              value = Corgi.SkillTargetType.FriendTarget;
              break;
            case 9:
              value = Corgi.SkillTargetType.FriendAll;
              break;
            case 10:
              value = Corgi.SkillTargetType.FriendAllButSelf;
              break;
            case 11:
              value = Corgi.SkillTargetType.FriendAllButTarget;
              break;
            case 12:
              value = Corgi.SkillTargetType.FriendButSelf;
              break;
            case 13:
              value = Corgi.SkillTargetType.RandomFriendButSelf;
              break;
            case 14:
              value = Corgi.SkillTargetType.RandomFriend;
              break;
            case 15:
              value = Corgi.SkillTargetType.EnemyTarget;
              break;
            case 16:
              value = Corgi.SkillTargetType.EnemyAll;
              break;
            case 17:
              value = Corgi.SkillTargetType.EnemyAllButTarget;
              break;
            case 18:
              value = Corgi.SkillTargetType.RandomEnemy;
              break;
            case 19:
              value = Corgi.SkillTargetType.RandomTwoEnemy;
              break;
            case 20:
              value = Corgi.SkillTargetType.RandomThreeEnemy;
              break;
            case 21:
              value = Corgi.SkillTargetType.RandomEnemyButTarget;
              break;
            case 22:
              value = Corgi.SkillTargetType.RandomTwoEnemyButTarget;
              break;
            case 23:
              value = Corgi.SkillTargetType.Aggro;
              break;
            case 24:
              value = Corgi.SkillTargetType.AggroOfTarget;
              break;
            case 25:
              value = Corgi.SkillTargetType.AggroSecond;
              break;
            case 26:
              value = Corgi.SkillTargetType.AggroThird;
              break;
            case 27:
              value = Corgi.SkillTargetType.LowestHPFriend;
              break;
            case 28:
              value = Corgi.SkillTargetType.HighestHPFriend;
              break;
            case 29:
              value = Corgi.SkillTargetType.TurnListNextEnemy;
              break;
            case 30:
              value = Corgi.SkillTargetType.TurnListPrevEnemy;
              break;
            case 31:
              value = Corgi.SkillTargetType.TurnListNextFriend;
              break;
            case 32:
              value = Corgi.SkillTargetType.TurnListPrevFriend;
              break;
            case 33:
              value = Corgi.SkillTargetType.AggroFourth;
              break;
            case 34:
              value = Corgi.SkillTargetType.LowestAggro;
              break;
            case 35:
              value = Corgi.SkillTargetType.TurnListNextEnemyAll;
              break;
            case 36:
              value = Corgi.SkillTargetType.TurnListPrevEnemyAll;
              break;
            case 37:
              value = Corgi.SkillTargetType.TurnListNextFriendAll;
              break;
            case 38:
              value = Corgi.SkillTargetType.TurnListPrevFriendAll;
              break;
            case 39:
              value = Corgi.SkillTargetType.EnemyIndex1;
              break;
            case 40:
              value = Corgi.SkillTargetType.EnemyIndex2;
              break;
            case 41:
              value = Corgi.SkillTargetType.EnemyIndex3;
              break;
            case 42:
              value = Corgi.SkillTargetType.EnemyIndex4;
              break;
            default:
              reader.ThrowEnumException(typeof(Corgi.SkillTargetType), num2);
              break;
            }
            ArrayList.Add(value);
          };
          ProtoBuf.ProtoReader.EndSubItem(token, reader);
        };
        // Same rule as for SizeList: an existing list grows in place, and a new list is assigned
        // only when the property was null at the start.
        ArrayList_orig = (object)ArrayList_orig == (object)ArrayList ? null : ArrayList;
        if (ArrayList_orig != null) {
          obj.ArrayList = ArrayList_orig;
        };
        break;
      // Unknown field numbers are skipped rather than rejected, but the instance is still created
      // first, so a message that holds only unknown fields still produces an object.
      default:
        if (obj == null) {
          Corgi.NestedList<Corgi.SkillTargetType> newObj = new Corgi.NestedList<Corgi.SkillTargetType>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        reader.SkipField();
        break;
      };
    };
    // Reached when the message had no fields at all; this guarantees the method never returns
    // null.
    if (obj == null) {
      Corgi.NestedList<Corgi.SkillTargetType> newObj = new Corgi.NestedList<Corgi.SkillTargetType>();
      ProtoBuf.ProtoReader.NoteObject(newObj, reader);
      obj = newObj;
    };
    return obj;
  }

  /// <summary>
  /// Writes a NestedList of long as unpacked repeated fields: each SizeList entry gets its own
  /// field-1 header and each ArrayList entry its own field-2 header. Example: SizeList [2, 1] and
  /// ArrayList [5, 6, 7] produce headers 1, 1, 2, 2, 2 in that order.
  /// </summary>
  private static void Write(Corgi.NestedList<long> obj, ProtoBuf.ProtoWriter writer) {
    // Only the exact closed type is accepted; an instance of a derived type is rejected through
    // ThrowUnexpectedSubtype, because this routine writes only the fields it knows.
    if (((object)obj).GetType() != typeof(Corgi.NestedList<long>)) {
      ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.NestedList<long>), ((object)obj).GetType());
    };
    // A null list writes nothing, and so does an empty one; on reading, either case leaves the
    // matching property as the instance had it.
    System.Collections.Generic.List<int> SizeList = obj.SizeList;
    if (SizeList != null) {
      for (int i = 0; i < SizeList.Count; ++i) {
        // Variant wire type matches the reader's unpacked branch, which reads each of these
        // entries with ReadInt32.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(SizeList[i], writer);
      };
    };
    System.Collections.Generic.List<long> ArrayList = obj.ArrayList;
    if (ArrayList != null) {
      for (int i = 0; i < ArrayList.Count; ++i) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        // Written as a 64-bit varint so the reader's ReadInt64 gets back the full long range.
        ProtoBuf.ProtoWriter.WriteInt64(ArrayList[i], writer);
      };
    };
  }

  /// <summary>
  /// Reads a NestedList of long with the same lazy creation, append-in-place and packed-or-unpacked
  /// handling as the SkillTargetType version, but field 2 stores each ReadInt64 result directly
  /// without any enum mapping.
  /// </summary>
  private static Corgi.NestedList<long> Read(Corgi.NestedList<long> obj,ProtoBuf.ProtoReader reader) {
    int num;
    while ((num = reader.ReadFieldHeader()) > 0) {
      switch (num) {
      case 1:
        if (obj == null) {
          Corgi.NestedList<long> newObj = new Corgi.NestedList<long>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        System.Collections.Generic.List<int> SizeList = obj.SizeList;
        System.Collections.Generic.List<int> SizeList_orig = SizeList;
        if (SizeList == null) {
          SizeList = new System.Collections.Generic.List<int>();
        };
        // Field 1 is decoded the same way as in the other reader; the SizeList layout does not
        // depend on the element type.
        if (reader.WireType != ProtoBuf.WireType.String) {
          int fieldNumber = reader.FieldNumber;
          do {
            SizeList.Add(reader.ReadInt32());
          } while (reader.TryReadFieldHeader(fieldNumber));
        } else {
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
          while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
            SizeList.Add(reader.ReadInt32());
          };
          ProtoBuf.ProtoReader.EndSubItem(token, reader);
        };
        // Assignment happens only when a new list was made, so a caller-supplied list object is
        // kept and extended.
        SizeList_orig = (object)SizeList_orig == (object)SizeList ? null : SizeList;
        if (SizeList_orig != null) {
          obj.SizeList = SizeList_orig;
        };
        break;
      case 2:
        if (obj == null) {
          Corgi.NestedList<long> newObj = new Corgi.NestedList<long>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        System.Collections.Generic.List<long> ArrayList = obj.ArrayList;
        System.Collections.Generic.List<long> ArrayList_orig = ArrayList;
        if (ArrayList == null) {
          ArrayList = new System.Collections.Generic.List<long>();
        };
        // Unpacked run of field-2 longs, read until a header with a different field number
        // follows.
        if (reader.WireType != ProtoBuf.WireType.String) {
          int fieldNumber2 = reader.FieldNumber;
          do {
            ArrayList.Add(reader.ReadInt64());
          } while (reader.TryReadFieldHeader(fieldNumber2));
        } else {
          // Packed block of longs, read as varints until the block length is used up.
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
          while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
            ArrayList.Add(reader.ReadInt64());
          };
          ProtoBuf.ProtoReader.EndSubItem(token, reader);
        };
        ArrayList_orig = (object)ArrayList_orig == (object)ArrayList ? null : ArrayList;
        if (ArrayList_orig != null) {
          obj.ArrayList = ArrayList_orig;
        };
        break;
      // Skipping keeps the reader in step with fields this type does not define, while still
      // making sure the instance exists.
      default:
        if (obj == null) {
          Corgi.NestedList<long> newObj = new Corgi.NestedList<long>();
          ProtoBuf.ProtoReader.NoteObject(newObj, reader);
          obj = newObj;
        };
        reader.SkipField();
        break;
      };
    };
    // An empty message still returns a registered, empty instance.
    if (obj == null) {
      Corgi.NestedList<long> newObj = new Corgi.NestedList<long>();
      ProtoBuf.ProtoReader.NoteObject(newObj, reader);
      obj = newObj;
    };
    return obj;
  }

  /// <summary>
  /// Emits an EffectType as field 1 holding its integer value; the switch lets through only 0–12
  /// and writes the same number it matched.
  /// </summary>
  private static void Write(Corgi.EffectType obj, ProtoBuf.ProtoWriter writer) {
    // The header is written before the value is checked, so for an out-of-range value the header
    // is already in the output when the exception is raised.
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    case 2:
      ProtoBuf.ProtoWriter.WriteInt32((int)(2), writer);
      break;
    case 3:
      ProtoBuf.ProtoWriter.WriteInt32((int)(3), writer);
      break;
    case 4:
      ProtoBuf.ProtoWriter.WriteInt32((int)(4), writer);
      break;
    case 5:
      ProtoBuf.ProtoWriter.WriteInt32((int)(5), writer);
      break;
    case 6:
      ProtoBuf.ProtoWriter.WriteInt32((int)(6), writer);
      break;
    case 7:
      ProtoBuf.ProtoWriter.WriteInt32((int)(7), writer);
      break;
    case 8:
      ProtoBuf.ProtoWriter.WriteInt32((int)(8), writer);
      break;
    case 9:
      ProtoBuf.ProtoWriter.WriteInt32((int)(9), writer);
      break;
    case 10:
      ProtoBuf.ProtoWriter.WriteInt32((int)(10), writer);
      break;
    case 11:
      ProtoBuf.ProtoWriter.WriteInt32((int)(11), writer);
      break;
    case 12:
      ProtoBuf.ProtoWriter.WriteInt32((int)(12), writer);
      break;
    // Any integer value outside 0–12 goes to ThrowEnumException with the writer and the value.
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }

  /// <summary>
  /// Reads one varint and maps it to an EffectType member. The obj argument is not used, so the
  /// result depends only on the wire number.
  /// </summary>
  private static Corgi.EffectType Read(Corgi.EffectType obj, ProtoBuf.ProtoReader reader) {
    int value = reader.ReadInt32();
    // The writer emits the enum's own integer, while this switch maps fixed numbers to names, so a
    // round trip holds only while each member keeps the number listed here. Example: Casting
    // written as 0 reads back as Casting only if its value is 0.
    switch (value) {
    case 0:
      return Corgi.EffectType.Casting;
    case 1:
      return Corgi.EffectType.Area;
    case 2:
      return Corgi.EffectType.Projectile;
    case 3:
      return Corgi.EffectType.ReverseProjectile;
    case 4:
      return Corgi.EffectType.Attacked;
    case 5:
      return Corgi.EffectType.Status;
    case 6:
      return Corgi.EffectType.Alarm;
    case 7:
      return Corgi.EffectType.Camera;
    case 8:
      return Corgi.EffectType.GameSpeed;
    case 9:
      return Corgi.EffectType.DungeonBGColor;
    case 10:
      return Corgi.EffectType.MonsterCutIn;
    case 11:
      return Corgi.EffectType.AnimationTrigger;
    case 12:
      return Corgi.EffectType.CustomProjectile;
    // An unmapped number is reported through ThrowEnumException; the default return after it gives
    // this path a value for the compiler.
    default:
      reader.ThrowEnumException(typeof(Corgi.EffectType), value);
      return default(Corgi.EffectType);
    };
  }

  /// <summary>
  /// EffectAnchorType writer, using the same header-then-value scheme and accepting the integer
  /// values 0–6.
  /// </summary>
  private static void Write(Corgi.EffectAnchorType obj, ProtoBuf.ProtoWriter writer) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    case 2:
      ProtoBuf.ProtoWriter.WriteInt32((int)(2), writer);
      break;
    case 3:
      ProtoBuf.ProtoWriter.WriteInt32((int)(3), writer);
      break;
    case 4:
      ProtoBuf.ProtoWriter.WriteInt32((int)(4), writer);
      break;
    case 5:
      ProtoBuf.ProtoWriter.WriteInt32((int)(5), writer);
      break;
    case 6:
      ProtoBuf.ProtoWriter.WriteInt32((int)(6), writer);
      break;
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }

  /// <summary>
  /// Maps 0–6 to anchor members; note that None is 6 here, not 0, so a default-initialized field
  /// does not decode as None.
  /// </summary>
  private static Corgi.EffectAnchorType Read(Corgi.EffectAnchorType obj, ProtoBuf.ProtoReader reader) {
    int value = reader.ReadInt32();
    switch (value) {
    case 0:
      return Corgi.EffectAnchorType.UnitCenter;
    case 1:
      return Corgi.EffectAnchorType.UnitHead;
    case 2:
      return Corgi.EffectAnchorType.UnitFoot;
    case 3:
      return Corgi.EffectAnchorType.Stage;
    case 4:
      return Corgi.EffectAnchorType.CustomInUnit;
    case 5:
      return Corgi.EffectAnchorType.CustomInAll;
    case 6:
      return Corgi.EffectAnchorType.None;
    default:
      reader.ThrowEnumException(typeof(Corgi.EffectAnchorType), value);
      return default(Corgi.EffectAnchorType);
    };
  }

  /// <summary>
  /// CameraEffectType writer that accepts values 0–3 and writes them unchanged after the field-1
  /// header.
  /// </summary>
  private static void Write(Corgi.CameraEffectType obj, ProtoBuf.ProtoWriter writer) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    case 2:
      ProtoBuf.ProtoWriter.WriteInt32((int)(2), writer);
      break;
    case 3:
      ProtoBuf.ProtoWriter.WriteInt32((int)(3), writer);
      break;
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }

  /// <summary>
  /// Maps 0–3 to camera effect members, with None as 0; any other number raises an exception.
  /// </summary>
  private static Corgi.CameraEffectType Read(Corgi.CameraEffectType obj, ProtoBuf.ProtoReader reader) {
    int value = reader.ReadInt32();
    switch (value) {
    case 0:
      return Corgi.CameraEffectType.None;
    case 1:
      return Corgi.CameraEffectType.ZoomInOnTarget;
    case 2:
      return Corgi.CameraEffectType.ZoomOutFromTarget;
    case 3:
      return Corgi.CameraEffectType.CameraShake;
    default:
      reader.ThrowEnumException(typeof(Corgi.CameraEffectType), value);
      return default(Corgi.CameraEffectType);
    };
  }

  /// <summary>
  /// OrbitCurveType writer, which accepts only the two values 0 and 1.
  /// </summary>
  private static void Write(Corgi.OrbitCurveType obj, ProtoBuf.ProtoWriter writer) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }

  /// <summary>
  /// Reads 0 as AnimationCurve and 1 as Ease; every other number is rejected.
  /// </summary>
  private static Corgi.OrbitCurveType Read(Corgi.OrbitCurveType obj, ProtoBuf.ProtoReader reader) {
    int value = reader.ReadInt32();
    switch (value) {
    case 0:
      return Corgi.OrbitCurveType.AnimationCurve;
    case 1:
      return Corgi.OrbitCurveType.Ease;
    default:
      reader.ThrowEnumException(typeof(Corgi.OrbitCurveType), value);
      return default(Corgi.OrbitCurveType);
    };
  }

  /// <summary>
  /// SkillFeatureType writer that accepts values 0–5 and writes each one unchanged.
  /// </summary>
  private static void Write(Corgi.SkillFeatureType obj, ProtoBuf.ProtoWriter writer) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    case 2:
      ProtoBuf.ProtoWriter.WriteInt32((int)(2), writer);
      break;
    case 3:
      ProtoBuf.ProtoWriter.WriteInt32((int)(3), writer);
      break;
    case 4:
      ProtoBuf.ProtoWriter.WriteInt32((int)(4), writer);
      break;
    case 5:
      ProtoBuf.ProtoWriter.WriteInt32((int)(5), writer);
      break;
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }

  /// <summary>
  /// Maps 0–5 to skill feature members, with AmplifyingDamage at 0, so a zero on the wire decodes
  /// to that member and not to an empty value.
  /// </summary>
  private static Corgi.SkillFeatureType Read(Corgi.SkillFeatureType obj, ProtoBuf.ProtoReader reader) {
    int value = reader.ReadInt32();
    switch (value) {
    case 0:
      return Corgi.SkillFeatureType.AmplifyingDamage;
    case 1:
      return Corgi.SkillFeatureType.Ignore;
    case 2:
      return Corgi.SkillFeatureType.DrainHP;
    case 3:
      return Corgi.SkillFeatureType.Force;
    case 4:
      return Corgi.SkillFeatureType.Enhance;
    case 5:
      return Corgi.SkillFeatureType.AmountFactor;
    default:
      reader.ThrowEnumException(typeof(Corgi.SkillFeatureType), value);
      return default(Corgi.SkillFeatureType);
    };
  }

  /// <summary>
  /// ActionType writer that uses the same field-1 header and accepts the integer values 0 through
  /// 5.
  /// </summary>
  private static void Write(Corgi.ActionType obj, ProtoBuf.ProtoWriter writer) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch (((int)(obj))) {
    case 0:
      ProtoBuf.ProtoWriter.WriteInt32((int)(0), writer);
      break;
    case 1:
      ProtoBuf.ProtoWriter.WriteInt32((int)(1), writer);
      break;
    case 2:
      ProtoBuf.ProtoWriter.WriteInt32((int)(2), writer);
      break;
    case 3:
      ProtoBuf.ProtoWriter.WriteInt32((int)(3), writer);
      break;
    case 4:
      ProtoBuf.ProtoWriter.WriteInt32((int)(4), writer);
      break;
    case 5:
      ProtoBuf.ProtoWriter.WriteInt32((int)(5), writer);
      break;
    default:
      ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
      break;
    };
  }
}
