/*
 * Reads one SpecSkillOnActiveInfo message from a protobuf-net ProtoReader and fills the object's
 * members by field number. The loop takes one field header at a time, and the switch decodes that
 * field's value into a plain integer, float, boolean, range-checked enum or list of longs. The
 * target object is created lazily by whichever branch runs first, or after the loop if the message
 * has no fields, and is registered with the reader through NoteObject. Repeated long fields accept
 * both packed and unpacked encodings and append to any list already present. Unknown field numbers
 * are skipped.
 */
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {

/// <summary>
/// Acts as a merge: when obj is non-null, scalar fields read from the stream overwrite its members
/// and list fields append to its lists. Returns obj, or a new instance when obj was null.
/// </summary>
private static SpecSkillOnActiveInfo Read(SpecSkillOnActiveInfo obj, global::ProtoBuf.ProtoReader source) {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message, which ends the loop. Each case
            // must consume exactly its field's value, or the next header would be read from the
            // middle of data.
            while ((fieldNumber = source.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                    case 2: {
                        // The same null check and NoteObject call opens every case, so the
                        // instance exists and is registered with the reader before any member is
                        // set, whatever field comes first.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        int enumValue = source.ReadInt32();
                        // Only 0 through 6 are accepted. For example, 7 or -1 goes to
                        // ThrowEnumException instead of being cast to an undefined SkillType. Each
                        // enum field below has its own upper bound.
                        if (enumValue < 0 || enumValue > 6) source.ThrowEnumException(typeof(global::Corgi.SkillType), enumValue);
                        obj.type = (global::Corgi.SkillType)enumValue;
                        continue;
                    }
                    case 3: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        int enumValue = source.ReadInt32();
                        // Allowed SkillSchoolType values are 0 through 9.
                        if (enumValue < 0 || enumValue > 9) source.ThrowEnumException(typeof(global::Corgi.SkillSchoolType), enumValue);
                        obj.schoolType = (global::Corgi.SkillSchoolType)enumValue;
                        continue;
                    }
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Read as a plain int32 with no range check, so negative values are stored
                        // as they are.
                        obj.coolTime = source.ReadInt32();
                        continue;
                    case 5: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        int enumValue = source.ReadInt32();
                        // Allowed ActiveEffectType values are 0 through 36.
                        if (enumValue < 0 || enumValue > 36) source.ThrowEnumException(typeof(global::Corgi.ActiveEffectType), enumValue);
                        obj.effectType = (global::Corgi.ActiveEffectType)enumValue;
                        continue;
                    }
                    case 6: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        int enumValue = source.ReadInt32();
                        // Allowed ActiveAmountType values are 0 through 2.
                        if (enumValue < 0 || enumValue > 2) source.ThrowEnumException(typeof(global::Corgi.ActiveAmountType), enumValue);
                        obj.amountType = (global::Corgi.ActiveAmountType)enumValue;
                        continue;
                    }
                    case 7:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // baseAbsolute is the only scalar field read as a 64-bit integer.
                        obj.baseAbsolute = source.ReadInt64();
                        continue;
                    case 8:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.basePercent = source.ReadInt32();
                        continue;
                    case 9:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.levelModifier = source.ReadInt32();
                        continue;
                    case 10:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // ReadSingle reads a 32-bit float, and so do the two fields after it.
                        obj.APamountFactor = source.ReadSingle();
                        continue;
                    case 11:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.SPamountFactor = source.ReadSingle();
                        continue;
                    case 12:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.aggroRate = source.ReadSingle();
                        continue;
                    case 13:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Booleans arrive as varints and ReadBoolean converts them.
                        obj.stackable = source.ReadBoolean();
                        continue;
                    // No case handles field 14, so field 14 falls to the default branch and is
                    // skipped.
                    case 15: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        int enumValue = source.ReadInt32();
                        // Allowed ActiveAggroTargetType values are 0 through 3.
                        if (enumValue < 0 || enumValue > 3) source.ThrowEnumException(typeof(global::Corgi.ActiveAggroTargetType), enumValue);
                        obj.aggroTarget = (global::Corgi.ActiveAggroTargetType)enumValue;
                        continue;
                    }
                    case 16:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.combatMessage = source.ReadBoolean();
                        continue;
                    case 17:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        obj.combatLog = source.ReadBoolean();
                        continue;
                    case 18: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // An existing list is reused, so values read here are added after any
                        // entries the passed-in object already held.
                        var value = obj.effectCodes;
                        var oldValue = value;
                        if (value == null) value = new List<long>();
                        // The String wire type means packed encoding: one length prefix followed
                        // by back-to-back varints. For example, codes 5 and 7 packed arrive as a
                        // single field, and both are added inside this sub-item.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            // Unpacked encoding gives each element its own header. The do-while
                            // reads the current value, then TryReadFieldHeader consumes the next
                            // header only if it repeats this field number. Adjacent repeats are
                            // therefore gathered in one pass, and a later non-adjacent repeat
                            // comes back through this case and is appended.
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        // The list is assigned back only when a new one was created here. An
                        // existing list was already filled in place.
                        if (!object.ReferenceEquals(oldValue, value)) obj.effectCodes = value;
                        continue;
                    }
                    case 19: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Same packed or unpacked handling as effectCodes, applied to
                        // featureCodes.
                        var value = obj.featureCodes;
                        var oldValue = value;
                        if (value == null) value = new List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.featureCodes = value;
                        continue;
                    }
                    case 20: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Same pattern, applied to featureEffectCodes.
                        var value = obj.featureEffectCodes;
                        var oldValue = value;
                        if (value == null) value = new List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.featureEffectCodes = value;
                        continue;
                    }
                    case 21: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Same pattern, applied to activeConditionCodes.
                        var value = obj.activeConditionCodes;
                        var oldValue = value;
                        if (value == null) value = new List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.activeConditionCodes = value;
                        continue;
                    }
                    case 22:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // Read as a varint boolean like the other flags.
                        obj.isActiveConditionCheckType_OR = source.ReadBoolean();
                        continue;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
                        // SkipField discards the value according to its wire type, which keeps the
                        // stream aligned for the next header. The object is still created, so a
                        // message holding only unknown fields yields an instance.
                        source.SkipField();
                        continue;
                }
            }
            // An empty message never enters the loop body, so this still returns a default-valued
            // instance rather than null.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillOnActiveInfo(), source);
            return obj;
        }
}
