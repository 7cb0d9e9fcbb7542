/*
 * Converts the game's spec records (skill on-active info, stages and sub-story stages, tutorials,
 * units, unit patterns, characters and skins) to and from the protobuf wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each Write emits only fields that differ from their
 * default: a field header, then the value. Repeated fields are written with one header per
 * element. Each Read loops over field headers until the message ends and dispatches on the field
 * number. It creates and registers its instance lazily, and it accepts repeated scalars in both
 * packed and unpacked form. Enum values are range-checked on both paths. The stage pair carries
 * its sub-story subtype as a nested message under field 100.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Writes a SkillOnActiveInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecSkillOnActiveInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // The exact-type test makes any subclass instance throw instead of being written as a
        // plain SkillOnActiveInfo, because this message has no field that could record a subtype.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecSkillOnActiveInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSkillOnActiveInfo), obj.GetType());
        // A header for field 2 with wire type Variant is the single tag byte (2 << 3) | 0 = 16. A
        // type equal to 0 is skipped entirely, so a reader never sees it and keeps whatever the
        // fresh instance holds.
        if (obj.type != (global::Corgi.SkillType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            // Only 0 to 6 pass the range check. For example, a type cast from 7 or from -1 reaches
            // ThrowEnumException and no value follows the header just written.
            if (obj.type >= (global::Corgi.SkillType)(0) && obj.type <= (global::Corgi.SkillType)6) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.type, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.type); }
        if (obj.schoolType != (global::Corgi.SkillSchoolType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            // The accepted range for schoolType is 0 to 9. Any other number throws, as with type
            // above.
            if (obj.schoolType >= (global::Corgi.SkillSchoolType)(0) && obj.schoolType <= (global::Corgi.SkillSchoolType)9) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.schoolType, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.schoolType); }
        // coolTime goes out as a standard int32 varint. A negative value would take ten bytes on
        // the wire, while a small positive one such as 30 fits in one byte.
        if (obj.coolTime != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.coolTime, dest); }
        if (obj.effectType != (global::Corgi.ActiveEffectType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            // effectType accepts 0 to 36. Field 5 is the widest enum range in this record.
            if (obj.effectType >= (global::Corgi.ActiveEffectType)(0) && obj.effectType <= (global::Corgi.ActiveEffectType)36) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.effectType, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.effectType); }
        if (obj.amountType != (global::Corgi.ActiveAmountType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            // amountType accepts only 0 to 2, and 0 itself is never written because of the default
            // test above.
            if (obj.amountType >= (global::Corgi.ActiveAmountType)(0) && obj.amountType <= (global::Corgi.ActiveAmountType)2) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.amountType, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.amountType); }
        // baseAbsolute is 64-bit and uses WriteInt64, so values beyond the int32 range round-trip
        // without truncation.
        if (obj.baseAbsolute != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.baseAbsolute, dest); }
        // basePercent and the next field are plain int32 varints. Zero is omitted, so a reader
        // cannot tell an explicit 0 from an absent field.
        if (obj.basePercent != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.basePercent, dest); }
        // levelModifier is written with the same rule, zero left out and negatives sign-extended
        // to ten bytes.
        if (obj.levelModifier != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.levelModifier, dest); }
        // Floats use Fixed32: tag (10 << 3) | 5 = 85, then four bytes of IEEE single precision.
        // Because -0f == 0f in C#, negative zero is also omitted, while NaN compares unequal to 0f
        // and is written.
        if (obj.APamountFactor != 0f) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle(obj.APamountFactor, dest); }
        // SPamountFactor follows the same Fixed32 encoding under field 11.
        if (obj.SPamountFactor != 0f) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle(obj.SPamountFactor, dest); }
        // aggroRate is written as Fixed32 under field 12 and is left out at 0f.
        if (obj.aggroRate != 0f) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle(obj.aggroRate, dest); }
        // Booleans are written only when true, as a one-byte varint 1, so false is always
        // represented by absence.
        if (obj.stackable) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.stackable, dest); }
        if (obj.aggroTarget != (global::Corgi.ActiveAggroTargetType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
            // aggroTarget accepts 0 to 3 and is written under field 15.
            if (obj.aggroTarget >= (global::Corgi.ActiveAggroTargetType)(0) && obj.aggroTarget <= (global::Corgi.ActiveAggroTargetType)3) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.aggroTarget, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.aggroTarget); }
        // combatMessage and combatLog are separate flags under fields 16 and 17, each written only
        // when set.
        if (obj.combatMessage) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.combatMessage, dest); }
        if (obj.combatLog) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.combatLog, dest); }
        // Each element gets its own header (unpacked form). For example, effectCodes {5, 6}
        // becomes header 18, 5, header 18, 6. A null list and an empty list both produce no bytes,
        // so a reader sees them the same way.
        if (obj.effectCodes != null) foreach (long val in obj.effectCodes) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // featureCodes is emitted unpacked under field 19 in list order.
        if (obj.featureCodes != null) foreach (long val in obj.featureCodes) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // featureEffectCodes is emitted unpacked under field 20 in list order.
        if (obj.featureEffectCodes != null) foreach (long val in obj.featureEffectCodes) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // activeConditionCodes is emitted unpacked under field 21. Readers of this record would
        // collect the elements in the same order.
        if (obj.activeConditionCodes != null) foreach (long val in obj.activeConditionCodes) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // The OR flag under field 22 is the last field written and appears only when true.
        if (obj.isActiveConditionCheckType_OR) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.isActiveConditionCheckType_OR, dest); }
    }

    /// <summary>
    /// Writes a stage record. The sub-story subtype goes first as a nested message under field 100,
    /// then the stage fields; fields at their default are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecStageInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // For a sub-story stage, its own fields are nested first under field 100. The tag is (100
        // << 3) | 2 = 802, which needs two varint bytes. The Write overload for
        // SpecSubStoryStageInfo then checks the exact type again, so a deeper subclass still
        // throws there. StartSubItem receives null here instead of the instance.
        if (obj is global::Corgi.Spec.SpecSubStoryStageInfo subStory) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(subStory, dest); global::ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
        else if (obj.GetType() != typeof(global::Corgi.Spec.SpecStageInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecStageInfo), obj.GetType());
        // The base stage fields follow for both plain and sub-story stages, because obj is the
        // same object in either case. The stage Read relies on this: it sees field 100 before any
        // of these.
        if (obj.name != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.name, dest); }
        // presetCode is written unpacked under field 3. A null list writes nothing.
        if (obj.presetCode != null) foreach (long val in obj.presetCode) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // monsters uses the same one-header-per-element form under field 4.
        if (obj.monsters != null) foreach (long val in obj.monsters) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        // The 64-bit codes in fields 5 to 7 are left out at 0L.
        if (obj.formationCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.formationCode, dest); }
        if (obj.patternCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.patternCode, dest); }
        if (obj.dungeonBGInfoCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.dungeonBGInfoCode, dest); }
        // checkPoint appears only when true.
        if (obj.checkPoint) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.checkPoint, dest); }
        // abyssFloor under field 9 is a base-stage field. It is distinct from field 9 inside the
        // field 100 nested message.
        if (obj.abyssFloor != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.abyssFloor, dest); }
        // reqLevel and reqCS are int32 and omitted at zero.
        if (obj.reqLevel != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.reqLevel, dest); }
        if (obj.reqCS != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.reqCS, dest); }
        // rewardSet is the last base field and uses a 64-bit varint.
        if (obj.rewardSet != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.rewardSet, dest); }
    }

    /// <summary>
    /// Reads a StageInfo record. A null instance is created on the first field, or at the end for an
    /// empty message; unknown fields are skipped.
    /// Field 100 holds the sub-story subtype: a stage read so far is merged into a new sub-story stage.
    /// </summary>
    private static global::Corgi.Spec.SpecStageInfo Read(global::Corgi.Spec.SpecStageInfo obj, global::ProtoBuf.ProtoReader source)
    {
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Inside a nested item the reader stops at that item's length, not at the end of the
        // stream.
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                    case 2:
                        // The instance is created on the first field that needs it and registered
                        // with NoteObject before any member is set. A repeated scalar such as name
                        // is overwritten, so the last occurrence wins.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.name = source.ReadString();
                        continue;
                    case 3: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // An existing list from a caller-supplied instance is kept and appended
                        // to, so reading into a populated object merges instead of replacing.
                        var value = obj.presetCode;
                        var oldValue = value;
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        // Wire type String here means the packed form, a length-delimited block of
                        // varints. HasSubValue keeps reading until that block is used up.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            // In the unpacked form TryReadFieldHeader consumes the next header
                            // only if it has the same field number. A run of consecutive elements
                            // is therefore read in one pass, and elements that come later after
                            // other fields are appended on a later visit to this case.
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        // The member is assigned only when a new list was created above. A list
                        // that already existed has been filled in place.
                        if (!object.ReferenceEquals(oldValue, value)) obj.presetCode = value;
                        continue;
                    }
                    case 4: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // monsters is read with the same packed-or-unpacked logic and is appended
                        // to any list already present.
                        var value = obj.monsters;
                        var oldValue = value;
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.monsters = value;
                        continue;
                    }
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // The 64-bit codes are read straight into their members, and a later
                        // duplicate replaces an earlier one.
                        obj.formationCode = source.ReadInt64();
                        continue;
                    case 6:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.patternCode = source.ReadInt64();
                        continue;
                    case 7:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.dungeonBGInfoCode = source.ReadInt64();
                        continue;
                    case 8:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // ReadBoolean turns the varint into checkPoint. The writer only ever emits
                        // true.
                        obj.checkPoint = source.ReadBoolean();
                        continue;
                    case 9:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // abyssFloor, reqLevel and reqCS read int32 varints, so negative values
                        // decode correctly from their ten-byte form.
                        obj.abyssFloor = source.ReadInt32();
                        continue;
                    case 10:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.reqLevel = source.ReadInt32();
                        continue;
                    case 11:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.reqCS = source.ReadInt32();
                        continue;
                    case 12:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        obj.rewardSet = source.ReadInt64();
                        continue;
                    case 100: {
                        // A plain stage that already holds fields read before field 100 must
                        // become a sub-story stage. A new SpecSubStoryStageInfo is created and
                        // registered in its place.
                        if (obj != null && !(obj is global::Corgi.Spec.SpecSubStoryStageInfo)) {
                            global::Corgi.Spec.SpecSubStoryStageInfo created = new global::Corgi.Spec.SpecSubStoryStageInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            // Merge carries the fields read so far over into the new sub-story
                            // instance. From here on obj refers to that instance, and it is what
                            // gets returned.
                            obj = (global::Corgi.Spec.SpecStageInfo)global::ProtoBuf.ProtoReader.Merge(source, obj, created);
                        }
                        // The sub-item token bounds the nested message, so the sub-story Read
                        // stops at its end and control returns to the outer field loop.
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // When obj is still null the cast yields null and the sub-story Read
                        // creates the instance. For example, the stream [100 {9: 50}, 2: "A"]
                        // produces a sub-story with presetProb {50}, and then case 2 sets name on
                        // that same object.
                        obj = Read((global::Corgi.Spec.SpecSubStoryStageInfo)obj, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        continue;
                    }
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
                        // Unknown fields are skipped. Their presence still forces an instance, so
                        // a message holding only unknown fields returns a fresh object, not null.
                        source.SkipField();
                        continue;
            }
        }
        // An empty message never yields null: a new plain SpecStageInfo is created and registered
        // here.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecStageInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a SubStoryStageInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecSubStoryStageInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Exact-type check for the nested sub-story message. A class derived from
        // SpecSubStoryStageInfo throws here.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecSubStoryStageInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSubStoryStageInfo), obj.GetType());
        // Only presetProb is written, as unpacked int32 elements under field 9 of the nested
        // message. The base stage fields are written afterwards by the stage Write, outside this
        // sub-item.
        if (obj.presetProb != null) foreach (int val in obj.presetProb) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(val, dest); }
    }

    /// <summary>
    /// Reads a SubStoryStageInfo record. A null instance is created on the first field, or at the end for an
    /// empty message; unknown fields are skipped.
    /// </summary>
    private static global::Corgi.Spec.SpecSubStoryStageInfo Read(global::Corgi.Spec.SpecSubStoryStageInfo obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // This loop ends at the nested message's boundary set by the caller's StartSubItem, not at
        // the end of the outer stage.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                    case 9: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSubStoryStageInfo(), source);
                        var value = obj.presetProb;
                        var oldValue = value;
                        // A new int list is made only when presetProb is null. Otherwise elements
                        // are appended to the existing one.
                        if (value == null) value = new System.Collections.Generic.List<int>();
                        // Packed input arrives as one length-delimited block, and each varint
                        // inside becomes one int.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            // Unpacked input is read element by element while the following header
                            // is still field 9.
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        // The member is set only when the list was created in this call.
                        if (!object.ReferenceEquals(oldValue, value)) obj.presetProb = value;
                        continue;
                    }
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSubStoryStageInfo(), source);
                        // Any field other than 9 inside the nested message is skipped, so
                        // base-stage field numbers placed here would be ignored.
                        source.SkipField();
                        continue;
            }
        }
        // Called with null on an empty nested message, this still returns a new registered
        // sub-story instance.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSubStoryStageInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a TutorialInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecTutorialInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Tutorial records must be exactly SpecTutorialInfo. Subclasses throw.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecTutorialInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecTutorialInfo), obj.GetType());
        // name and the param strings are written as length-delimited UTF-8, and only null is left
        // out.
        if (obj.name != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.name, dest); }
        // chapter, step and startChapterWhenInterrupted are int32 fields 3 to 5 and are skipped at
        // zero.
        if (obj.chapter != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.chapter, dest); }
        if (obj.step != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.step, dest); }
        if (obj.startChapterWhenInterrupted != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.startChapterWhenInterrupted, dest); }
        if (obj.sceneType != (global::Corgi.TutorialSceneType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            // sceneType accepts 0 to 2. The Read path applies the same bound.
            if (obj.sceneType >= (global::Corgi.TutorialSceneType)(0) && obj.sceneType <= (global::Corgi.TutorialSceneType)2) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.sceneType, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.sceneType); }
        if (obj.commandType != (global::Corgi.TutorialCommandType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            // commandType accepts 0 to 43, and the same bound is checked on read.
            if (obj.commandType >= (global::Corgi.TutorialCommandType)(0) && obj.commandType <= (global::Corgi.TutorialCommandType)43) global::ProtoBuf.ProtoWriter.WriteInt32((int)obj.commandType, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.commandType); }
        // tutorialConditionParamList is written as a nested message under field 8. Unlike the
        // stage subtype, the instance itself is passed to StartSubItem.
        if (obj.tutorialConditionParamList != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.tutorialConditionParamList, dest); Write(obj.tutorialConditionParamList, dest); global::ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
        // param0 to param5 occupy fields 9 to 14 in order. Each is independent, and any of them
        // may be absent.
        if (obj.param0 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param0, dest); }
        if (obj.param1 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param1, dest); }
        if (obj.param2 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param2, dest); }
        if (obj.param3 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param3, dest); }
        if (obj.param4 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param4, dest); }
        if (obj.param5 != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.param5, dest); }
        // showSkipButton appears only when true.
        if (obj.showSkipButton) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.showSkipButton, dest); }
        // voice and face are the last two string fields, 16 and 17.
        if (obj.voice != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.voice, dest); }
        if (obj.face != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.face, dest); }
    }

    /// <summary>
    /// Reads a TutorialInfo record. A null instance is created on the first field, or at the end for an
    /// empty message; unknown fields are skipped.
    /// </summary>
    private static global::Corgi.Spec.SpecTutorialInfo Read(global::Corgi.Spec.SpecTutorialInfo obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // The tutorial read loop follows the same lazy-creation and skip-unknown pattern as the
        // stage read.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        // Strings are replaced on each occurrence. No concatenation happens for
                        // repeated headers.
                        obj.name = source.ReadString();
                        continue;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.chapter = source.ReadInt32();
                        continue;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.step = source.ReadInt32();
                        continue;
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.startChapterWhenInterrupted = source.ReadInt32();
                        continue;
                    case 6: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        int enumValue = source.ReadInt32();
                        // The number is validated before it is cast. For example, 3 for sceneType
                        // throws, so the member is never assigned an out-of-range value.
                        if (enumValue < 0 || enumValue > 2) source.ThrowEnumException(typeof(global::Corgi.TutorialSceneType), enumValue);
                        obj.sceneType = (global::Corgi.TutorialSceneType)enumValue;
                        continue;
                    }
                    case 7: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        int enumValue = source.ReadInt32();
                        // commandType rejects anything below 0 or above 43, for example 44, before
                        // assignment.
                        if (enumValue < 0 || enumValue > 43) source.ThrowEnumException(typeof(global::Corgi.TutorialCommandType), enumValue);
                        obj.commandType = (global::Corgi.TutorialCommandType)enumValue;
                        continue;
                    }
                    case 8: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        // The nested condition-param message is read inside its own sub-item
                        // bounds, starting from the current member value.
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing the existing value lets the nested Read merge into it instead of
                        // replacing it.
                        var value = Read(obj.tutorialConditionParamList, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // The member is updated only when the nested Read returned an instance.
                        if (value != null) obj.tutorialConditionParamList = value;
                        continue;
                    }
                    case 9:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        // param0 to param5 are read into their own members, with the last
                        // occurrence winning.
                        obj.param0 = source.ReadString();
                        continue;
                    case 10:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.param1 = source.ReadString();
                        continue;
                    case 11:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.param2 = source.ReadString();
                        continue;
                    case 12:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.param3 = source.ReadString();
                        continue;
                    case 13:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.param4 = source.ReadString();
                        continue;
                    case 14:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.param5 = source.ReadString();
                        continue;
                    case 15:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        // showSkipButton is decoded from its varint.
                        obj.showSkipButton = source.ReadBoolean();
                        continue;
                    case 16:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.voice = source.ReadString();
                        continue;
                    case 17:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        obj.face = source.ReadString();
                        continue;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
                        // Unknown tutorial fields are skipped but still force creation of the
                        // instance.
                        source.SkipField();
                        continue;
            }
        }
        // An empty tutorial message yields a new, registered SpecTutorialInfo.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecTutorialInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a UnitInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecUnitInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Unit records must be exactly SpecUnitInfo.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecUnitInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecUnitInfo), obj.GetType());
        // unitType is a string field, left out only when null.
        if (obj.unitType != null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.unitType, dest); }
        if (obj.modelCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.modelCode, dest); }
        if (obj.monsterGrade != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.monsterGrade, dest); }
        if (obj.attackPower != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.attackPower, dest); }
        if (obj.armor != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.armor, dest); }
        if (obj.spellPower != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.spellPower, dest); }
        if (obj.spellResist != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.spellResist, dest); }
        // The stat fields 4 to 10 are plain int32 varints and are each omitted at zero.
        if (obj.hp != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.hp, dest); }
        if (obj.initiative != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.initiative, dest); }
        // elite appears only when true.
        if (obj.elite) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.elite, dest); }
        if (obj.attackCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.attackCode, dest); }
        // skills is written unpacked under field 13, one header per skill code.
        if (obj.skills != null) foreach (long val in obj.skills) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        if (obj.unitPatternCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.unitPatternCode, dest); }
        // linkMonsters is written unpacked under field 15. A null list and an empty list both
        // write nothing.
        if (obj.linkMonsters != null) foreach (long val in obj.linkMonsters) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
    }

    /// <summary>
    /// Reads a UnitInfo record. A null instance is created on the first field, or at the end for an
    /// empty message; unknown fields are skipped.
    /// </summary>
    private static global::Corgi.Spec.SpecUnitInfo Read(global::Corgi.Spec.SpecUnitInfo obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // The unit read loop dispatches fields 2 to 15 and skips everything else.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        // unitType is replaced on each occurrence of field 2.
                        obj.unitType = source.ReadString();
                        continue;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.modelCode = source.ReadInt64();
                        continue;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.monsterGrade = source.ReadInt32();
                        continue;
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.attackPower = source.ReadInt32();
                        continue;
                    case 6:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.armor = source.ReadInt32();
                        continue;
                    case 7:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.spellPower = source.ReadInt32();
                        continue;
                    case 8:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.spellResist = source.ReadInt32();
                        continue;
                    case 9:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.hp = source.ReadInt32();
                        continue;
                    case 10:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.initiative = source.ReadInt32();
                        continue;
                    case 11:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.elite = source.ReadBoolean();
                        continue;
                    case 12:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        obj.attackCode = source.ReadInt64();
                        continue;
                    // skills accepts both packed and unpacked forms and appends to any list
                    // already held by the instance.
                    case 13: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        var value = obj.skills;
                        var oldValue = value;
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        // A length-delimited field 13 is decoded as a packed block of int64
                        // varints.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            // An unpacked run of consecutive field 13 headers is drained in one
                            // pass.
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        // skills is reassigned only when a new list was built here.
                        if (!object.ReferenceEquals(oldValue, value)) obj.skills = value;
                        continue;
                    }
                    case 14:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        // unitPatternCode is a single 64-bit value, and later occurrences replace
                        // earlier ones.
                        obj.unitPatternCode = source.ReadInt64();
                        continue;
                    // linkMonsters follows the same merge-and-append logic as skills.
                    case 15: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        var value = obj.linkMonsters;
                        var oldValue = value;
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        // The member is set only if the list was created in this case.
                        if (!object.ReferenceEquals(oldValue, value)) obj.linkMonsters = value;
                        continue;
                    }
                    default:
                        // Unknown unit fields are skipped, and the instance is created if it was
                        // still null.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
                        source.SkipField();
                        continue;
            }
        }
        // An empty unit message returns a fresh registered SpecUnitInfo.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecUnitInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a UnitPatternInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecUnitPatternInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Unit-pattern records must be exactly SpecUnitPatternInfo.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecUnitPatternInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecUnitPatternInfo), obj.GetType());
        // phaseSize is written as its own field. Nothing here ties it to the number of entries in
        // phase.
        if (obj.phaseSize != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.phaseSize, dest); }
        // phase codes are written unpacked under field 3.
        if (obj.phase != null) foreach (long val in obj.phase) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(val, dest); }
        if (obj.phaseCondition != null) foreach (global::Corgi.PhaseSwitchType val in obj.phaseCondition) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            // Each phaseCondition element is range-checked on its own against 0 to 2. An element
            // of 3 throws after the earlier elements are already written.
            if (val >= (global::Corgi.PhaseSwitchType)(0) && val <= (global::Corgi.PhaseSwitchType)2) global::ProtoBuf.ProtoWriter.WriteInt32((int)val, dest); else global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); }
        // phaseParam is written unpacked as int32 under field 5.
        if (obj.phaseParam != null) foreach (int val in obj.phaseParam) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(val, dest); }
        // phaseSctVisible appears only when true.
        if (obj.phaseSctVisible) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.phaseSctVisible, dest); }
    }

    /// <summary>
    /// Reads a CharacterInfo record. A null instance is created on the first field, or at the end for an
    /// empty message; unknown fields are skipped.
    /// </summary>
    private static global::Corgi.Spec.SpecCharacterInfo Read(global::Corgi.Spec.SpecCharacterInfo obj, global::ProtoBuf.ProtoReader source)
    {
        // The character read loop handles fields 2 to 24, mixing scalars, enums, packed-capable
        // lists and lists of nested messages.
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        obj.name = source.ReadString();
                        continue;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        obj.modelName = source.ReadString();
                        continue;
                    case 4: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        int enumValue = source.ReadInt32();
                        // CharacterType accepts 0 to 16 and also 99. For example, 17 throws while
                        // 99 is assigned.
                        if ((enumValue < 0 || enumValue > 16) && enumValue != 99) source.ThrowEnumException(typeof(global::Corgi.CharacterType), enumValue);
                        obj.charType = (global::Corgi.CharacterType)enumValue;
                        continue;
                    }
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        obj.combatModel = source.ReadString();
                        continue;
                    case 6:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        obj.portrait = source.ReadString();
                        continue;
                    case 7: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        int enumValue = source.ReadInt32();
                        // CharRoleType accepts -1 to 3. The -1 arrives as a sign-extended ten-byte
                        // varint that ReadInt32 folds back to -1.
                        if (enumValue < -1 || enumValue > 3) source.ThrowEnumException(typeof(global::Corgi.CharRoleType), enumValue);
                        obj.type = (global::Corgi.CharRoleType)enumValue;
                        continue;
                    }
                    case 8: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // characterPassive uses the packed-or-unpacked int64 list pattern.
                        var value = obj.characterPassive;
                        var oldValue = value;
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.characterPassive = value;
                        continue;
                    }
                    case 9: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.passiveEnhanceStat;
                        var oldValue = value;
                        // StatType elements are each validated by ReadEnumStatType, so one bad
                        // number throws partway through the list.
                        if (value == null) value = new System.Collections.Generic.List<global::Corgi.StatType>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(ReadEnumStatType(source));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(ReadEnumStatType(source)); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.passiveEnhanceStat = value;
                        continue;
                    }
                    case 10: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.passiveEnhanceStatPercent;
                        var oldValue = value;
                        // passiveEnhanceStatPercent is an int list that accepts both encodings.
                        if (value == null) value = new System.Collections.Generic.List<int>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.passiveEnhanceStatPercent = value;
                        continue;
                    }
                    case 11: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.passiveOpenGrade;
                        var oldValue = value;
                        // passiveOpenGrade follows the same int-list logic under field 11.
                        if (value == null) value = new System.Collections.Generic.List<int>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.passiveOpenGrade = value;
                        continue;
                    }
                    case 12: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.gradeReqLevel;
                        var oldValue = value;
                        // gradeReqLevel is read as int32 elements under field 12.
                        if (value == null) value = new System.Collections.Generic.List<int>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.gradeReqLevel = value;
                        continue;
                    }
                    case 13: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.gradeReqSkill;
                        var oldValue = value;
                        // gradeReqSkill holds nested JSONObject messages, which cannot be packed,
                        // so there is no String-wire-type branch.
                        if (value == null) value = new System.Collections.Generic.List<global::JSONObject>();
                        int repeatedField = source.FieldNumber;
                        // Each element is its own sub-item. Read is called with null so every
                        // element is a new object appended in stream order.
                        do { var token = global::ProtoBuf.ProtoReader.StartSubItem(source); value.Add(Read((global::JSONObject)null, source)); global::ProtoBuf.ProtoReader.EndSubItem(token, source); } while (source.TryReadFieldHeader(repeatedField));
                        if (!object.ReferenceEquals(oldValue, value)) obj.gradeReqSkill = value;
                        continue;
                    }
                    case 14: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.upgradeGold;
                        var oldValue = value;
                        // upgradeGold is an int list that accepts both packed and unpacked forms.
                        if (value == null) value = new System.Collections.Generic.List<int>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt32()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.upgradeGold = value;
                        continue;
                    }
                    case 15: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.upgradeItem;
                        var oldValue = value;
                        // upgradeItem is read the same way as gradeReqSkill: one nested JSONObject
                        // per field 15 header.
                        if (value == null) value = new System.Collections.Generic.List<global::JSONObject>();
                        int repeatedField = source.FieldNumber;
                        // Consecutive field 15 headers are consumed in one pass, each bounded by
                        // its own sub-item token.
                        do { var token = global::ProtoBuf.ProtoReader.StartSubItem(source); value.Add(Read((global::JSONObject)null, source)); global::ProtoBuf.ProtoReader.EndSubItem(token, source); } while (source.TryReadFieldHeader(repeatedField));
                        if (!object.ReferenceEquals(oldValue, value)) obj.upgradeItem = value;
                        continue;
                    }
                    case 16:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // normalAttack is a single int64 code, and the last occurrence wins.
                        obj.normalAttack = source.ReadInt64();
                        continue;
                    case 17: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.skillSlots;
                        var oldValue = value;
                        // skillSlots collects int64 codes in stream order.
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.skillSlots = value;
                        continue;
                    }
                    case 18: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.equipmentSlots;
                        var oldValue = value;
                        // equipmentSlots follows the same int64 list logic under field 18.
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.equipmentSlots = value;
                        continue;
                    }
                    case 19:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // level is a plain int32 field.
                        obj.level = source.ReadInt32();
                        continue;
                    case 20: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.enhanceableStat;
                        var oldValue = value;
                        // enhanceableStat collects strings. Strings are length-delimited and
                        // cannot be packed, so only the one-per-header form is read.
                        if (value == null) value = new System.Collections.Generic.List<string>();
                        int repeatedField = source.FieldNumber;
                        // Each consecutive field 20 header adds one string, in stream order.
                        do { value.Add(source.ReadString()); } while (source.TryReadFieldHeader(repeatedField));
                        if (!object.ReferenceEquals(oldValue, value)) obj.enhanceableStat = value;
                        continue;
                    }
                    case 21:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // modelIndex is a plain int32 field.
                        obj.modelIndex = source.ReadInt32();
                        continue;
                    case 22: {
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        var value = obj.characterGuildBuff;
                        var oldValue = value;
                        // characterGuildBuff is an int64 list that accepts both encodings.
                        if (value == null) value = new System.Collections.Generic.List<long>();
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) value.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } else {
                            int repeatedField = source.FieldNumber;
                            do { value.Add(source.ReadInt64()); } while (source.TryReadFieldHeader(repeatedField));
                        }
                        if (!object.ReferenceEquals(oldValue, value)) obj.characterGuildBuff = value;
                        continue;
                    }
                    case 23:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // bitterAttack and counterAttack are single int64 codes in fields 23 and
                        // 24.
                        obj.bitterAttack = source.ReadInt64();
                        continue;
                    case 24:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        obj.counterAttack = source.ReadInt64();
                        continue;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
                        // Unknown character fields are skipped but still force creation of the
                        // instance.
                        source.SkipField();
                        continue;
            }
        }
        // An empty character message returns a fresh registered SpecCharacterInfo.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecCharacterInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a SkinInfo record field by field; fields at their default (null, zero, false) are left out.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecSkinInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Skin records must be exactly SpecSkinInfo.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecSkinInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSkinInfo), obj.GetType());
        // characterCode and skinCode are int64 and are left out at 0L.
        if (obj.characterCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.characterCode, dest); }
        if (obj.skinCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.skinCode, dest); }
        // goldAmount is int32 and is omitted at zero.
        if (obj.goldAmount != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.goldAmount, dest); }
        // packageCode is written under field 7, and onSale and inventoryAdded follow as fields 8
        // and 9.
        if (obj.packageCode != 0L) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt64(obj.packageCode, dest); }
        // onSale appears only when true.
        if (obj.onSale) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(obj.onSale, dest); }
        if (obj.inventoryAdded != 0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.inventoryAdded, dest); }
    }

    /// <summary>
    /// Reads one PhaseSwitchType element of a repeated field; numbers outside 0 to 2 throw.
    /// </summary>
    private static global::Corgi.PhaseSwitchType ReadEnumPhaseSwitchType(global::ProtoBuf.ProtoReader source)
    {
        // Reads one varint element. It is called once per element, for packed and unpacked input
        // alike.
        int enumValue = source.ReadInt32();
        // Only 0 to 2 are valid. For example, 3 throws, so the cast below only ever sees an
        // accepted number.
        if (enumValue < 0 || enumValue > 2) source.ThrowEnumException(typeof(global::Corgi.PhaseSwitchType), enumValue);
        return (global::Corgi.PhaseSwitchType)enumValue;
    }

    /// <summary>
    /// Reads one StatType element of a repeated field; numbers outside 0 to 39 throw.
    /// </summary>
    private static global::Corgi.StatType ReadEnumStatType(global::ProtoBuf.ProtoReader source)
    {
        // Reads one StatType element. Both the packed and unpacked paths of field 9 in the
        // character Read call it once per element.
        int enumValue = source.ReadInt32();
        // Only 0 to 39 are valid. For example, 40 or -1 throws before the cast.
        if (enumValue < 0 || enumValue > 39) source.ThrowEnumException(typeof(global::Corgi.StatType), enumValue);
        return (global::Corgi.StatType)enumValue;
    }
}
