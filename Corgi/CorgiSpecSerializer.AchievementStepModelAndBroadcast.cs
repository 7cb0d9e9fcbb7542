/*
 * Reads and writes several Corgi.Spec types and JSONObject in protocol-buffer wire format, using
 * protobuf-net's ProtoReader and ProtoWriter, with one private static Write or Read overload per
 * type. Each Write first checks the exact runtime type, then emits only non-default members in
 * ascending field-number order. Each Read loops over field headers until ReadFieldHeader reports
 * no more fields, creating the target object when first needed and registering it with NoteObject.
 * Unrecognised fields are skipped, and every Read returns a non-null object even for an empty
 * message. Repeated members are appended to any existing list, and JSONObject recurses into child
 * objects through sub-items.
 */
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class CorgiSpecSerializer : TypeModel {
    /// <summary>
    /// Fills a SpecGuildEXP from the current message or sub-item. Passing null makes it build a
    /// fresh instance. Passing an existing instance overwrites the scalar fields that appear and
    /// appends to permissionBenefitCode. Handled field numbers start at 2, so a field 1 on the wire
    /// falls through to SkipField.
    /// </summary>
    private static SpecGuildEXP Read(SpecGuildEXP value, ProtoReader source) {
        while (true) {
            // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item,
            // which ends the loop; otherwise the number it returns picks the branch below.
            int field = source.ReadFieldHeader();
            if (field <= 0) {
                break;
            }
            int num;
            if (field == 2) {
                // The instance is created lazily at the first field so a caller-supplied object is
                // reused instead of replaced. NoteObject registers the new object with the reader
                // before any member is read.
                if (value == null) {
                    SpecGuildEXP created = new SpecGuildEXP();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Plain varint read; if field 2 appears more than once, the last occurrence wins.
                num = source.ReadInt32();
                value.level = num;
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    SpecGuildEXP created = new SpecGuildEXP();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                value.exp = num;
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    SpecGuildEXP created = new SpecGuildEXP();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                value.memberCount = num;
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    SpecGuildEXP created = new SpecGuildEXP();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                value.officerCount = num;
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    SpecGuildEXP created = new SpecGuildEXP();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // The original reference is kept so the list is assigned back only when a new one
                // had to be created. An existing list is extended in place, so reading into a
                // reused object adds to earlier entries instead of replacing them.
                List<long> code = value.permissionBenefitCode;
                List<long> original = code;
                if (code == null) {
                    code = new List<long>();
                }
                // Both repeated encodings are accepted. A packed field arrives as one
                // length-delimited block: values 1 and 300 come as header 0x32, length 0x03, then
                // 0x01 and 0xAC 0x02, and the loop reads varints until the block is used up.
                if (source.WireType == WireType.String) {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                        code.Add(source.ReadInt64());
                    }
                    ProtoReader.EndSubItem(token, source);
                }
                else {
                    // Unpacked form: each value has its own header, e.g. 0x30 0x01 0x30 0xAC 0x02
                    // for the same 1 and 300. TryReadFieldHeader consumes the next header only
                    // when it is field 6 again, so a run of entries is read in one pass and any
                    // other field is left for the outer loop.
                    num = source.FieldNumber;
                    do {
                        code.Add(source.ReadInt64());
                    }
                    while (source.TryReadFieldHeader(num));
                }
                if (!ReferenceEquals(original, code)) {
                    value.permissionBenefitCode = code;
                }
                continue;
            }
            // An unrecognised field number still creates the instance, then its payload is skipped
            // according to its wire type, so data carrying extra fields still reads.
            if (value == null) {
                SpecGuildEXP created = new SpecGuildEXP();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        // An empty message never enters any branch, so this final check guarantees a non-null
        // result with default members.
        if (value == null) {
            SpecGuildEXP created = new SpecGuildEXP();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes SpecAchievementStepInfo's members as fields 2 to 9 in ascending order. Members
    /// holding their default (null string, 0, false) are left out, so on reading they keep whatever
    /// the fresh object starts with.
    /// </summary>
    private static void Write(SpecAchievementStepInfo value, ProtoWriter dest) {
        // Only the exact type is accepted; a subclass instance is rejected through
        // ThrowUnexpectedSubtype rather than written with this layout.
        if (value.GetType() != typeof(SpecAchievementStepInfo)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecAchievementStepInfo), value.GetType());
        }
        // One string local is reused for fields 2, 3 and 4. Each is written length-delimited with
        // header (field << 3) | 2, e.g. 0x12 for field 2.
        string subjectTitle = value.subjectTitle;
        if (subjectTitle != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(subjectTitle, dest);
        }
        subjectTitle = value.achievementType;
        if (subjectTitle != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(subjectTitle, dest);
        }
        subjectTitle = value.rewardType;
        if (subjectTitle != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(subjectTitle, dest);
        }
        // rewardValue and rewardStack (field 9) are 32-bit varints. Since only 0 is skipped,
        // negative values are written as well.
        int rewardValue = value.rewardValue;
        if (rewardValue != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(rewardValue, dest);
        }
        // conditionValue is 64-bit and goes through WriteInt64. A negative value still differs
        // from 0 and is written, taking ten varint bytes.
        long conditionValue = value.conditionValue;
        if (conditionValue != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt64(conditionValue, dest);
        }
        string pgSAchievementID = value.PGS_achievementID;
        if (pgSAchievementID != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(pgSAchievementID, dest);
        }
        // A bool is written only when true, as varint 1; false is the omitted default.
        bool pgSUnlock = value.PGS_unlock;
        if (pgSUnlock) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(pgSUnlock, dest);
        }
        int rewardStack = value.rewardStack;
        if (rewardStack != 0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(rewardStack, dest);
        }
    }

    /// <summary>
    /// Mirrors the writer above: fields 2 to 9 map back to the same members, and any other number
    /// is skipped.
    /// </summary>
    private static SpecAchievementStepInfo Read(SpecAchievementStepInfo value, ProtoReader source) {
        while (true) {
            int num;
            string str;
            int field = source.ReadFieldHeader();
            if (field <= 0) {
                break;
            }
            if (field == 2) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // The member is assigned only when a non-null string comes back, so an existing
                // value is never replaced with null.
                str = source.ReadString();
                if (str != null) {
                    value.subjectTitle = str;
                }
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.achievementType = str;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.rewardType = str;
                }
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                value.rewardValue = num;
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Read as Int64 to match the writer's WriteInt64 for field 6.
                long longValue = source.ReadInt64();
                value.conditionValue = longValue;
                continue;
            }
            if (field == 7) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.PGS_achievementID = str;
                }
                continue;
            }
            if (field == 8) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Field 8 is present only when the writer saw true, so when it is absent the
                // object's own starting value stays.
                bool flag = source.ReadBoolean();
                value.PGS_unlock = flag;
                continue;
            }
            if (field == 9) {
                if (value == null) {
                    SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                value.rewardStack = num;
                continue;
            }
            if (value == null) {
                SpecAchievementStepInfo created = new SpecAchievementStepInfo();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        if (value == null) {
            SpecAchievementStepInfo created = new SpecAchievementStepInfo();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes SpecModelInfo as fields 2 to 8. Floats go out as Fixed32 (four bytes each). A scale
    /// or delay of 0f is left out, and so is -0f, since it compares equal to 0f.
    /// </summary>
    private static void Write(SpecModelInfo value, ProtoWriter dest) {
        if (value.GetType() != typeof(SpecModelInfo)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecModelInfo), value.GetType());
        }
        string portraitName = value.portraitName;
        if (portraitName != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(portraitName, dest);
        }
        portraitName = value.modelName;
        if (portraitName != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(portraitName, dest);
        }
        float modelScale = value.modelScale;
        if (modelScale != 0f) {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(modelScale, dest);
        }
        // Each partName entry gets its own field 5 header (not packed), in list order, and Read
        // appends entries in the order they arrive. An empty list writes nothing, the same as
        // null.
        List<string> partName = value.partName;
        if (partName != null) {
            using (List<string>.Enumerator enumerator = partName.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    string part = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    ProtoWriter.WriteString(part, dest);
                }
            }
        }
        float baseDelay = value.baseDelay;
        if (baseDelay != 0f) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(baseDelay, dest);
        }
        portraitName = value.loadingModelName;
        if (portraitName != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(portraitName, dest);
        }
        portraitName = value.loadingBGName;
        if (portraitName != null) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            ProtoWriter.WriteString(portraitName, dest);
        }
    }

    /// <summary>
    /// Rebuilds SpecModelInfo from fields 2 to 8; any other field is skipped.
    /// </summary>
    private static SpecModelInfo Read(SpecModelInfo value, ProtoReader source) {
        while (true) {
            string str;
            float single;
            int field = source.ReadFieldHeader();
            if (field <= 0) {
                break;
            }
            if (field == 2) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.portraitName = str;
                }
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.modelName = str;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Fixed32 single, matching WriteSingle in the writer. NaN is not equal to 0f, so
                // it is written and read back like any other value.
                single = source.ReadSingle();
                value.modelScale = single;
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // As with the guild list, partName grows in place when already present; a new list
                // is attached only when the member was null.
                List<string> partName = value.partName;
                List<string> original = partName;
                if (partName == null) {
                    partName = new List<string>();
                }
                // Strings cannot be packed, so only separate headers are handled here.
                // TryReadFieldHeader keeps reading while the next header is field 5 again.
                int fieldNumber = source.FieldNumber;
                do {
                    partName.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(fieldNumber));
                if (!ReferenceEquals(original, partName)) {
                    value.partName = partName;
                }
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                single = source.ReadSingle();
                value.baseDelay = single;
                continue;
            }
            if (field == 7) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.loadingModelName = str;
                }
                continue;
            }
            if (field == 8) {
                if (value == null) {
                    SpecModelInfo created = new SpecModelInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.loadingBGName = str;
                }
                continue;
            }
            if (value == null) {
                SpecModelInfo created = new SpecModelInfo();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        if (value == null) {
            SpecModelInfo created = new SpecModelInfo();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes SpecBroadcastListInfo as fields 2 to 6. The three strings are length-delimited; the
    /// two doubles use Fixed64, eight bytes each.
    /// </summary>
    private static void Write(SpecBroadcastListInfo value, ProtoWriter dest) {
        if (value.GetType() != typeof(SpecBroadcastListInfo)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecBroadcastListInfo), value.GetType());
        }
        string name = value.name;
        if (name != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(name, dest);
        }
        name = value.icon;
        if (name != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(name, dest);
        }
        name = value.desc;
        if (name != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(name, dest);
        }
        // Comparing with 0 leaves out both 0.0 and -0.0 for nextBroadcastDelay and duration.
        double nextBroadcastDelay = value.nextBroadcastDelay;
        if (nextBroadcastDelay != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(nextBroadcastDelay, dest);
        }
        double duration = value.duration;
        if (duration != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(duration, dest);
        }
    }

    /// <summary>
    /// Mirrors the broadcast writer: strings in fields 2 to 4, doubles via ReadDouble in fields 5
    /// and 6.
    /// </summary>
    private static SpecBroadcastListInfo Read(SpecBroadcastListInfo value, ProtoReader source) {
        while (true) {
            string str;
            double number;
            int field = source.ReadFieldHeader();
            if (field <= 0) {
                break;
            }
            if (field == 2) {
                if (value == null) {
                    SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.name = str;
                }
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.icon = str;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                str = source.ReadString();
                if (str != null) {
                    value.desc = str;
                }
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                number = source.ReadDouble();
                value.nextBroadcastDelay = number;
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                number = source.ReadDouble();
                value.duration = number;
                continue;
            }
            if (value == null) {
                SpecBroadcastListInfo created = new SpecBroadcastListInfo();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        if (value == null) {
            SpecBroadcastListInfo created = new SpecBroadcastListInfo();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Only the exact-type check runs and no member is written, so the message body is empty.
    /// </summary>
    private static void Write(SpecSkillEffectParam value, ProtoWriter dest) {
        if (value.GetType() != typeof(SpecSkillEffectParam)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecSkillEffectParam), value.GetType());
        }
    }

    /// <summary>
    /// Every field present is skipped, so the result is either the passed-in object unchanged or a
    /// new default SpecSkillEffectParam.
    /// </summary>
    private static SpecSkillEffectParam Read(SpecSkillEffectParam value, ProtoReader source) {
        while (true) {
            if (source.ReadFieldHeader() > 0) {
                if (value == null) {
                    SpecSkillEffectParam created = new SpecSkillEffectParam();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                source.SkipField();
                continue;
            }
            if (value == null) {
                SpecSkillEffectParam created = new SpecSkillEffectParam();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            return value;
        }
    }

    /// <summary>
    /// Same shape as SpecSkillEffectParam: a type check only, with no fields written.
    /// </summary>
    private static void Write(SpecSkillEnhanceInfo value, ProtoWriter dest) {
        if (value.GetType() != typeof(SpecSkillEnhanceInfo)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecSkillEnhanceInfo), value.GetType());
        }
    }

    /// <summary>
    /// Skips all content; an existing instance comes back untouched.
    /// </summary>
    private static SpecSkillEnhanceInfo Read(SpecSkillEnhanceInfo value, ProtoReader source) {
        while (true) {
            if (source.ReadFieldHeader() > 0) {
                if (value == null) {
                    SpecSkillEnhanceInfo created = new SpecSkillEnhanceInfo();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                source.SkipField();
                continue;
            }
            if (value == null) {
                SpecSkillEnhanceInfo created = new SpecSkillEnhanceInfo();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            return value;
        }
    }

    /// <summary>
    /// Writes a JSONObject tree: field 1 kind, field 2 child objects, field 3 keys, field 4 string,
    /// field 5 number, field 6 bool. Children are written by calling this method again, so the
    /// nesting depth of the tree sets the call-stack depth.
    /// </summary>
    private static void Write(JSONObject value, ProtoWriter dest) {
        if (value.GetType() != typeof(JSONObject)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(JSONObject), value.GetType());
        }
        JSONObject.Type type = value.type;
        // The kind goes out as a varint from 0 for OBJECT to 5 for NULL, and OBJECT itself is
        // never written. A reader therefore restores OBJECT only if a new JSONObject starts with
        // that kind. Any value outside the six goes to ThrowEnumException.
        if (type != JSONObject.Type.OBJECT) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            if (type == JSONObject.Type.OBJECT) {
                ProtoWriter.WriteInt32(0, dest);
            }
            else if (type == JSONObject.Type.ARRAY) {
                ProtoWriter.WriteInt32(1, dest);
            }
            else if (type == JSONObject.Type.STRING) {
                ProtoWriter.WriteInt32(2, dest);
            }
            else if (type == JSONObject.Type.NUMBER) {
                ProtoWriter.WriteInt32(3, dest);
            }
            else if (type == JSONObject.Type.BOOL) {
                ProtoWriter.WriteInt32(4, dest);
            }
            else if (type == JSONObject.Type.NULL) {
                ProtoWriter.WriteInt32(5, dest);
            }
            else {
                ProtoWriter.ThrowEnumException(dest, type);
            }
        }
        List<JSONObject> list = value.list;
        if (list != null) {
            // Each child becomes a length-delimited sub-item under field 2. StartSubItem and
            // EndSubItem wrap the recursive Write so the child's length prefix covers exactly its
            // own fields.
            using (List<JSONObject>.Enumerator enumerator1 = list.GetEnumerator()) {
                while (enumerator1.MoveNext()) {
                    JSONObject item = enumerator1.Current;
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        // Keys are written as repeated field 3 strings in list order, separately from the child
        // list.
        List<string> keys = value.keys;
        if (keys != null) {
            using (List<string>.Enumerator enumerator2 = keys.GetEnumerator()) {
                while (enumerator2.MoveNext()) {
                    string key = enumerator2.Current;
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    ProtoWriter.WriteString(key, dest);
                }
            }
        }
        string str = value.str;
        if (str != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(str, dest);
        }
        // The number is a double in Fixed64; 0 (and -0) is omitted like the other defaults.
        double num = value.n;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(num, dest);
        }
        bool flag = value.b;
        if (flag) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag, dest);
        }
    }

    /// <summary>
    /// Reads a JSONObject tree written by the method above, recursing for each child found in field
    /// 2.
    /// </summary>
    private static JSONObject Read(JSONObject value, ProtoReader source) {
        // The kind is decoded into this local and then stored, so value.type changes only when
        // field 1 is present.
        JSONObject.Type type = default(JSONObject.Type);
        while (true) {
            int fieldNumber;
            int num;
            int field = source.ReadFieldHeader();
            if (field <= 0) {
                break;
            }
            if (field == 1) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                num = source.ReadInt32();
                // Maps wire numbers back to kinds, e.g. 1 becomes ARRAY and 5 becomes NULL. A
                // number such as 6 goes to ThrowEnumException.
                switch (num) {
                    case 0:
                        type = JSONObject.Type.OBJECT;
                        break;
                    case 1:
                        type = JSONObject.Type.ARRAY;
                        break;
                    case 2:
                        type = JSONObject.Type.STRING;
                        break;
                    case 3:
                        type = JSONObject.Type.NUMBER;
                        break;
                    case 4:
                        type = JSONObject.Type.BOOL;
                        break;
                    case 5:
                        type = JSONObject.Type.NULL;
                        break;
                    default:
                        source.ThrowEnumException(typeof(JSONObject.Type), num);
                        break;
                }
                value.type = type;
                continue;
            }
            if (field == 2) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                List<JSONObject> list = value.list;
                List<JSONObject> originalList = list;
                if (list == null) {
                    list = new List<JSONObject>();
                }
                // Each repetition of field 2 is its own sub-item. StartSubItem bounds the reader
                // so the nested Read's ReadFieldHeader returns 0 at the child's end. Passing null
                // means each child is read into a new object. Example: an ARRAY holding 2 and 3
                // arrives as field 1 = 1, then two field-2 sub-items, each holding field 1 = 3 and
                // a field 5 double.
                fieldNumber = source.FieldNumber;
                do {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    JSONObject item = Read((JSONObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    list.Add(item);
                }
                while (source.TryReadFieldHeader(fieldNumber));
                // The list is attached only when it was created here; an existing list has already
                // received the new children in place.
                if (!ReferenceEquals(originalList, list)) {
                    value.list = list;
                }
                continue;
            }
            if (field == 3) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                List<string> keys = value.keys;
                List<string> originalKeys = keys;
                if (keys == null) {
                    keys = new List<string>();
                }
                // Keys are appended to any existing list in arrival order; a run of consecutive
                // field-3 headers is taken in one pass.
                fieldNumber = source.FieldNumber;
                do {
                    keys.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(fieldNumber));
                if (!ReferenceEquals(originalKeys, keys)) {
                    value.keys = keys;
                }
                continue;
            }
            if (field == 4) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                // Only a non-null string replaces str; other members stay as they were.
                string str2 = source.ReadString();
                if (str2 != null) {
                    value.str = str2;
                }
                continue;
            }
            if (field == 5) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                double number = source.ReadDouble();
                value.n = number;
                continue;
            }
            if (field == 6) {
                if (value == null) {
                    JSONObject created = new JSONObject();
                    ProtoReader.NoteObject(created, source);
                    value = created;
                }
                bool flag = source.ReadBoolean();
                value.b = flag;
                continue;
            }
            if (value == null) {
                JSONObject created = new JSONObject();
                ProtoReader.NoteObject(created, source);
                value = created;
            }
            source.SkipField();
        }
        // An empty message or sub-item, such as a child written with every member at its default,
        // still yields a fresh JSONObject here.
        if (value == null) {
            JSONObject created = new JSONObject();
            ProtoReader.NoteObject(created, source);
            value = created;
        }
        return value;
    }
}
