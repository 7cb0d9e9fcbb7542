/*
 * Converts five spec types (feat, guide, init, item and language entries) to and from the protobuf
 * wire format through protobuf-net's ProtoWriter and ProtoReader. Each type has a Write overload
 * and, except for the language entry, a Read overload. Write checks the runtime type, then emits
 * each field with an explicit field number, skipping null strings, zero numbers, false flags and
 * default enum members. Read loops over incoming field headers, creates the target object on first
 * need, and assigns each recognised field. It skips unknown field numbers and returns a fresh
 * object for an empty message. Enums, lists and nested lists go through explicit value tables or
 * sub-items, so both directions must use the same field and enum numbers.
 */
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;



public sealed partial class CorgiSpecSerializer : TypeModel {
    /// <summary>
    /// Writes featType, broadcastMessageCode, grade, badge and rankLimit as fields 2 to 6, in that
    /// order. A field holding its default is not written at all, so a SpecFeatInfo with every field
    /// at its default produces an empty message. Read turns that message back into a new instance
    /// with the same defaults.
    /// </summary>
    private static void Write(SpecFeatInfo obj, ProtoWriter writer) {
        // Only the exact SpecFeatInfo type is accepted. An instance of a derived class is passed
        // to ThrowUnexpectedSubtype rather than being written, because its extra fields would have
        // no field numbers here.
        if (((object)obj).GetType() != typeof(SpecFeatInfo)) {
            ThrowUnexpectedSubtype(typeof(SpecFeatInfo), ((object)obj).GetType());
        }
        // A null string writes neither header nor value. On reading, the absent field leaves
        // featType at whatever the target object already holds.
        string value = obj.featType;
        if (value == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(value, writer);
        }
        
        string value1 = obj.broadcastMessageCode;
        if (value1 == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(value1, writer);
        }
        
        // Numeric fields with value 0 are omitted. For example, grade = 0 writes nothing, while
        // grade = 3 writes header 4 (varint) followed by the varint 3.
        int num = obj.grade;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num, writer);
        }
        else {
        }
        
        int num1 = obj.badge;
        if (num1 != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num1, writer);
        }
        else {
        }
        
        // WriteInt32 uses plain varint encoding, not zigzag, so a negative rankLimit such as -1
        // still takes the full ten-byte varint form on the wire.
        int num2 = obj.rankLimit;
        if (num2 != 0) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num2, writer);
        }
        else {
        }
    }
    
    /// <summary>
    /// Fills obj from the reader, or builds a new SpecFeatInfo when obj is null. The result is
    /// never null. If a field number appears more than once, the later value overwrites the earlier
    /// one, because every branch assigns directly.
    /// </summary>
    private static SpecFeatInfo Read(SpecFeatInfo obj, ProtoReader source) {
        int num;
        // ReadFieldHeader returns 0 or less at the end of the current message or sub-item, which
        // ends the loop. Each branch ends with continue so that exactly one field is consumed per
        // pass.
        while ((num = source.ReadFieldHeader()) > 0) {
            string str;
            if (num != 2) {
            }
            else {
                // The instance is created only when the first field arrives and is registered with
                // NoteObject before any value is assigned. This pattern repeats in every branch,
                // so whichever field comes first creates the object.
                if (obj == null) {
                    SpecFeatInfo specFeatInfo = new SpecFeatInfo();
                    ProtoReader.NoteObject(specFeatInfo, source);
                    obj = specFeatInfo;
                }
                str = source.ReadString();
                // A null from ReadString does not overwrite an existing value. Any non-null string
                // replaces featType.
                if (str != null) {
                    obj.featType = str;
                }
                
                continue;
            }
            if (num != 3) {
            }
            else {
                if (obj == null) {
                    SpecFeatInfo specFeatInfo1 = new SpecFeatInfo();
                    ProtoReader.NoteObject(specFeatInfo1, source);
                    obj = specFeatInfo1;
                }
                str = source.ReadString();
                if (str != null) {
                    obj.broadcastMessageCode = str;
                }
                
                continue;
            }
            int num1;
            if (num != 4) {
            }
            else {
                if (obj == null) {
                    SpecFeatInfo specFeatInfo2 = new SpecFeatInfo();
                    ProtoReader.NoteObject(specFeatInfo2, source);
                    obj = specFeatInfo2;
                }
                // Numbers are assigned without a default check. An explicit 0 on the wire sets
                // grade to 0 even when a caller-supplied obj held another value.
                num1 = source.ReadInt32();
                obj.grade = num1;
                continue;
            }
            if (num != 5) {
            }
            else {
                if (obj == null) {
                    SpecFeatInfo specFeatInfo3 = new SpecFeatInfo();
                    ProtoReader.NoteObject(specFeatInfo3, source);
                    obj = specFeatInfo3;
                }
                num1 = source.ReadInt32();
                obj.badge = num1;
                continue;
            }
            if (num != 6) {
            }
            else {
                if (obj == null) {
                    SpecFeatInfo specFeatInfo4 = new SpecFeatInfo();
                    ProtoReader.NoteObject(specFeatInfo4, source);
                    obj = specFeatInfo4;
                }
                num1 = source.ReadInt32();
                obj.rankLimit = num1;
                continue;
            }
            // Field numbers with no branch above, including 1 and anything above 6, land here. The
            // object is still created so the result is not null, and SkipField consumes the
            // unknown field's payload so the next header is read from the correct position.
            if (obj == null) {
                SpecFeatInfo specFeatInfo5 = new SpecFeatInfo();
                ProtoReader.NoteObject(specFeatInfo5, source);
                obj = specFeatInfo5;
            }
            source.SkipField();
        }
        // Reached with obj still null only when the caller passed null and the message held no
        // fields at all. The method then returns a fresh default instance.
        if (obj == null) {
            SpecFeatInfo specFeatInfo6 = new SpecFeatInfo();
            ProtoReader.NoteObject(specFeatInfo6, source);
            obj = specFeatInfo6;
        }
        return obj;
    }
    
    /// <summary>
    /// Writes a guide entry as fields 2 to 10: name, scene type, event parameters, nested condition
    /// parameters, command, message, repeat flag, stage code and story flag. Each enum is written
    /// through an explicit member-to-number table, and the list fields are written element by
    /// element or as a sub-item.
    /// </summary>
    private static void Write(SpecGuideInfo obj, ProtoWriter writer) {
        if (((object)obj).GetType() != typeof(SpecGuideInfo)) {
            ThrowUnexpectedSubtype(typeof(SpecGuideInfo), ((object)obj).GetType());
        }
        string value = obj.name;
        if (value == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(value, writer);
        }
        
        GuideSceneType guideSceneType = obj.guideSceneType;
        // None is the default and is not written. The None case inside the switch is therefore never
        // reached from this branch.
        if (guideSceneType != GuideSceneType.None) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            // The wire number comes from this table, not from casting the enum. For example, Shop
            // is written as 5, and a C# renumbering of GuideSceneType would not change the bytes
            // unless this table and the reader's table change with it.
            switch (guideSceneType) {
                case GuideSceneType.None: {
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case GuideSceneType.Lobby: {
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case GuideSceneType.MainMenu: {
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case GuideSceneType.Character: {
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case GuideSceneType.WorldMap: {
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case GuideSceneType.Shop: {
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                case GuideSceneType.Combat: {
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                }
                // A value outside the named members, such as one produced by casting an arbitrary
                // int to GuideSceneType, is handed to ThrowEnumException. By that point the field
                // header has already been written.
                default: {
                    ProtoWriter.ThrowEnumException(writer, (object)guideSceneType);
                    break;
                }
            }
        }
        else {
        }
        
        // Each string gets its own field-4 header, so the list is written as a plain repeated
        // field, not packed. A null list and an empty list both write nothing, so a reader cannot
        // tell them apart.
        List<string> list = obj.guideEventParams;
        if (list == null) {
        }
        else {
            List<string> strs = list;
            using (List<string>.Enumerator enumerator = strs.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    string current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    ProtoWriter.WriteString(current, writer);
                }
            }
        }
        
        // The nested list is written as one length-delimited field 5. Its content comes from the
        // NestedList<string> overload of Write, placed between StartSubItem and EndSubItem.
        NestedList<string> strs1 = obj.guideConditionParamsList;
        if (strs1 == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            // The token from StartSubItem must be passed to EndSubItem after the inner Write so
            // that the writer can finish the length-delimited sub-item around the bytes written in
            // between.
            SubItemToken subItemToken = ProtoWriter.StartSubItem(strs1, writer);
            Write(strs1, writer);
            ProtoWriter.EndSubItem(subItemToken, writer);
        }
        
        GuideCommandType guideCommandType = obj.guideCommand;
        // None is the default (0) and is omitted, like None above.
        if (guideCommandType != GuideCommandType.None) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            switch (guideCommandType) {
                case GuideCommandType.None: {
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case GuideCommandType.ShowMessage: {
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case GuideCommandType.ExecuteInstantTutorial: {
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                default: {
                    ProtoWriter.ThrowEnumException(writer, (object)guideCommandType);
                    break;
                }
            }
        }
        else {
        }
        
        string value1 = obj.message;
        if (value1 == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
            ProtoWriter.WriteString(value1, writer);
        }
        
        // Only true is written. A false repeat flag is omitted and reads back as whatever the
        // target object holds.
        bool flag = obj.repeat;
        if (flag) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(flag, writer);
        }
        else {
        }
        
        // stageCode is a 64-bit field and is written with WriteInt64. Zero is omitted like the
        // 32-bit numbers above.
        long num = obj.stageCode;
        if (num != (long)0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt64(num, writer);
        }
        else {
        }
        
        // Same rule as repeat: storyGuide appears on the wire only when true.
        bool flag1 = obj.storyGuide;
        if (flag1) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(flag1, writer);
        }
        else {
        }
    }
    
    /// <summary>
    /// Reads a guide entry, merging into obj when one is given. Repeated event parameters are
    /// appended to an existing list, and the nested condition list is handed to the
    /// NestedList&lt;string&gt; Read along with the object's current value.
    /// </summary>
    private static SpecGuideInfo Read(SpecGuideInfo obj, ProtoReader source) {
        // These two locals live outside the loop and are overwritten by the enum branches before
        // each assignment. Their initial default values are never assigned to obj on their own.
        GuideSceneType guideSceneType = default(GuideSceneType);
        GuideCommandType guideCommandType = default(GuideCommandType);
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            string str;
            if (num != 2) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo, source);
                    obj = specGuideInfo;
                }
                str = source.ReadString();
                if (str != null) {
                    obj.name = str;
                }
                
                continue;
            }
            int num1;
            if (num != 3) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo1 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo1, source);
                    obj = specGuideInfo1;
                }
                num1 = source.ReadInt32();
                // Each wire number maps back to a named member through this table, the reverse of
                // the writer's. For example, 4 becomes WorldMap, and 0 becomes None even though
                // the writer never emits 0.
                switch (num1) {
                    case 0: {
                        guideSceneType = GuideSceneType.None;
                        break;
                    }
                    case 1: {
                        guideSceneType = GuideSceneType.Lobby;
                        break;
                    }
                    case 2: {
                        guideSceneType = GuideSceneType.MainMenu;
                        break;
                    }
                    case 3: {
                        guideSceneType = GuideSceneType.Character;
                        break;
                    }
                    case 4: {
                        guideSceneType = GuideSceneType.WorldMap;
                        break;
                    }
                    case 5: {
                        guideSceneType = GuideSceneType.Shop;
                        break;
                    }
                    case 6: {
                        guideSceneType = GuideSceneType.Combat;
                        break;
                    }
                    // An unknown number, such as 7, is passed to ThrowEnumException together with
                    // the enum type.
                    default: {
                        source.ThrowEnumException(typeof(GuideSceneType), num1);
                        break;
                    }
                }
                // Assigned after the switch, so a 0 on the wire resets guideSceneType to None on
                // an existing obj.
                obj.guideSceneType = guideSceneType;
                continue;
            }
            List<string> strs;
            List<string> strs1;
            if (num != 4) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo2 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo2, source);
                    obj = specGuideInfo2;
                }
                // strs1 keeps the list reference held before reading. If obj already has a list,
                // the new strings are appended to it rather than replacing it.
                strs = obj.guideEventParams;
                strs1 = strs;
                if (strs == null) {
                    strs = new List<string>();
                }
                // The current field number (4) is saved so that TryReadFieldHeader below consumes
                // only further headers carrying that same number.
                num1 = source.FieldNumber;
                // Reads consecutive field-4 entries in one pass. For example, three field-4
                // strings in a row add three elements before the loop stops at the next different
                // header. A later, non-adjacent field 4 comes back into this branch and appends to
                // the same list.
                do {
                    strs.Add(source.ReadString());
                }
                while (source.TryReadFieldHeader(num1));
                // When the strings went into the list obj already held, strs1 becomes null and
                // nothing is reassigned. When a new list was created, strs1 is that list and it is
                // stored on obj.
                strs1 = (object)strs1 == (object)strs ? null : strs;
                if (strs1 != null) {
                    obj.guideEventParams = strs1;
                }
                continue;
            }
            SubItemToken subItemToken;
            NestedList<string> strs2;
            if (num != 5) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo3 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo3, source);
                    obj = specGuideInfo3;
                }
                // The current nested list is passed to the inner Read, which can fill it or return
                // a new one. A non-null result is stored.
                NestedList<string> guideConditionParamsList = obj.guideConditionParamsList;
                // StartSubItem limits the inner Read to the length-delimited field-5 payload.
                // EndSubItem with the same token returns the reader to the outer message.
                subItemToken = ProtoReader.StartSubItem(source);
                NestedList<string> strs3 = Read(guideConditionParamsList, source);
                ProtoReader.EndSubItem(subItemToken, source);
                strs2 = strs3;
                if (strs2 != null) {
                    obj.guideConditionParamsList = strs2;
                }
                continue;
            }
            if (num != 6) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo4 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo4, source);
                    obj = specGuideInfo4;
                }
                num1 = source.ReadInt32();
                // Same table approach as the scene type: 1 is ShowMessage, 2 is
                // ExecuteInstantTutorial, and any other number except 0 goes to
                // ThrowEnumException.
                switch (num1) {
                    case 0: {
                        guideCommandType = GuideCommandType.None;
                        break;
                    }
                    case 1: {
                        guideCommandType = GuideCommandType.ShowMessage;
                        break;
                    }
                    case 2: {
                        guideCommandType = GuideCommandType.ExecuteInstantTutorial;
                        break;
                    }
                    default: {
                        source.ThrowEnumException(typeof(GuideCommandType), num1);
                        break;
                    }
                }
                obj.guideCommand = guideCommandType;
                continue;
            }
            if (num != 7) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo5 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo5, source);
                    obj = specGuideInfo5;
                }
                str = source.ReadString();
                if (str != null) {
                    obj.message = str;
                }
                
                continue;
            }
            bool flag;
            if (num != 8) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo6 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo6, source);
                    obj = specGuideInfo6;
                }
                // A bool on the wire is a varint. The reader assigns it directly, so an explicit
                // false clears repeat on an existing obj.
                flag = source.ReadBoolean();
                obj.repeat = flag;
                continue;
            }
            if (num != 9) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo7 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo7, source);
                    obj = specGuideInfo7;
                }
                // stageCode is read as a 64-bit varint, matching WriteInt64 in the writer.
                long num2 = source.ReadInt64();
                obj.stageCode = num2;
                continue;
            }
            if (num != 10) {
            }
            else {
                if (obj == null) {
                    SpecGuideInfo specGuideInfo8 = new SpecGuideInfo();
                    ProtoReader.NoteObject(specGuideInfo8, source);
                    obj = specGuideInfo8;
                }
                flag = source.ReadBoolean();
                obj.storyGuide = flag;
                continue;
            }
            if (obj == null) {
                SpecGuideInfo specGuideInfo9 = new SpecGuideInfo();
                ProtoReader.NoteObject(specGuideInfo9, source);
                obj = specGuideInfo9;
            }
            // Unknown field numbers, including 1 and anything above 10, are skipped after the
            // object is ensured to exist.
            source.SkipField();
        }
        if (obj == null) {
            SpecGuideInfo specGuideInfo10 = new SpecGuideInfo();
            ProtoReader.NoteObject(specGuideInfo10, source);
            obj = specGuideInfo10;
        }
        return obj;
    }
    
    /// <summary>
    /// Writes objectType as field 2 and objectId as field 3. A null type and a zero id are omitted.
    /// </summary>
    private static void Write(SpecInitInfo obj, ProtoWriter writer) {
        if (((object)obj).GetType() != typeof(SpecInitInfo)) {
            ThrowUnexpectedSubtype(typeof(SpecInitInfo), ((object)obj).GetType());
        }
        string value = obj.objectType;
        if (value == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(value, writer);
        }
        
        // objectId is 64-bit. For example, objectId = 0 writes nothing, while objectId = 42 writes
        // header 3 (varint) and then 42.
        long num = obj.objectId;
        if (num != (long)0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt64(num, writer);
        }
        else {
        }
    }
    
    /// <summary>
    /// Reads the two init fields with the same lazy creation and skip rules as the other Read
    /// methods. An empty message yields a new SpecInitInfo.
    /// </summary>
    private static SpecInitInfo Read(SpecInitInfo obj, ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            if (num != 2) {
            }
            else {
                if (obj == null) {
                    SpecInitInfo specInitInfo = new SpecInitInfo();
                    ProtoReader.NoteObject(specInitInfo, source);
                    obj = specInitInfo;
                }
                string str = source.ReadString();
                if (str != null) {
                    obj.objectType = str;
                }
                
                continue;
            }
            if (num != 3) {
            }
            else {
                if (obj == null) {
                    SpecInitInfo specInitInfo1 = new SpecInitInfo();
                    ProtoReader.NoteObject(specInitInfo1, source);
                    obj = specInitInfo1;
                }
                // Assigned without a zero check, so an explicit 0 on the wire overwrites an
                // existing objectId.
                long num1 = source.ReadInt64();
                obj.objectId = num1;
                continue;
            }
            if (obj == null) {
                SpecInitInfo specInitInfo2 = new SpecInitInfo();
                ProtoReader.NoteObject(specInitInfo2, source);
                obj = specInitInfo2;
            }
            source.SkipField();
        }
        if (obj == null) {
            SpecInitInfo specInitInfo3 = new SpecInitInfo();
            ProtoReader.NoteObject(specInitInfo3, source);
            obj = specInitInfo3;
        }
        return obj;
    }
    
    /// <summary>
    /// Writes an item entry: iconName (2), stackCount (3), itemType (4), sellingPrice (5) and grade
    /// (6). The enum fields are written through explicit tables whose numbers must match the
    /// reader's tables exactly.
    /// </summary>
    private static void Write(SpecItemInfo obj, ProtoWriter writer) {
        if (((object)obj).GetType() != typeof(SpecItemInfo)) {
            ThrowUnexpectedSubtype(typeof(SpecItemInfo), ((object)obj).GetType());
        }
        string value = obj.iconName;
        if (value == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(value, writer);
        }
        
        int num = obj.stackCount;
        if (num != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num, writer);
        }
        else {
        }
        
        // Skill is the default and is omitted.
        InventoryItemType inventoryItemType = obj.itemType;
        if (inventoryItemType != InventoryItemType.Skill) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            // Members Skill through SoulPiece are written as 0 through 17 in table order. For
            // example, Token is written as 4 and Relic as 12.
            switch (inventoryItemType) {
                case InventoryItemType.Skill: {
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case InventoryItemType.Equip: {
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case InventoryItemType.Dust: {
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case InventoryItemType.Scroll: {
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case InventoryItemType.Token: {
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case InventoryItemType.Essence: {
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                case InventoryItemType.Enhancer: {
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                }
                case InventoryItemType.Summons: {
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                }
                case InventoryItemType.Item: {
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                }
                case InventoryItemType.Jewel: {
                    ProtoWriter.WriteInt32(9, writer);
                    break;
                }
                case InventoryItemType.Boost: {
                    ProtoWriter.WriteInt32(10, writer);
                    break;
                }
                case InventoryItemType.Stamina: {
                    ProtoWriter.WriteInt32(11, writer);
                    break;
                }
                case InventoryItemType.Relic: {
                    ProtoWriter.WriteInt32(12, writer);
                    break;
                }
                case InventoryItemType.FortuneCoin: {
                    ProtoWriter.WriteInt32(13, writer);
                    break;
                }
                case InventoryItemType.Luxury: {
                    ProtoWriter.WriteInt32(14, writer);
                    break;
                }
                case InventoryItemType.FortuneEquip: {
                    ProtoWriter.WriteInt32(15, writer);
                    break;
                }
                case InventoryItemType.SoulStone: {
                    ProtoWriter.WriteInt32(16, writer);
                    break;
                }
                case InventoryItemType.SoulPiece: {
                    ProtoWriter.WriteInt32(17, writer);
                    break;
                }
                // None is stored as 99, not 18, leaving a gap after SoulPiece. Any new member must be
                // given its own wire number in both this table and the reader's.
                case InventoryItemType.None: {
                    ProtoWriter.WriteInt32(99, writer);
                    break;
                }
                // An itemType value outside the named members throws through ThrowEnumException
                // after field header 4 has been written.
                default: {
                    ProtoWriter.ThrowEnumException(writer, (object)inventoryItemType);
                    break;
                }
            }
        }
        else {
        }
        
        // A selling price of 0 is omitted and reads back as the target's current value.
        int num1 = obj.sellingPrice;
        if (num1 != 0) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num1, writer);
        }
        else {
        }
        
        EquipGrade equipGrade = obj.grade;
        // None is the default grade and is not written.
        if (equipGrade != EquipGrade.None) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            // Common through Legendary are written as 1 through 5. For example, Epic is written as
            // 3.
            switch (equipGrade) {
                case EquipGrade.None: {
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case EquipGrade.Common: {
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case EquipGrade.Rare: {
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case EquipGrade.Epic: {
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case EquipGrade.Fabled: {
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case EquipGrade.Legendary: {
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                default: {
                    ProtoWriter.ThrowEnumException(writer, (object)equipGrade);
                    break;
                }
            }
        }
        else {
        }
    }
    
    /// <summary>
    /// Reads an item entry. The two enum locals carry the decoded member from the switch to the
    /// assignment that follows it, and the lazy creation, skip and empty-message rules match the
    /// other Read methods.
    /// </summary>
    private static SpecItemInfo Read(SpecItemInfo obj, ProtoReader source) {
        InventoryItemType inventoryItemType = default(InventoryItemType);
        EquipGrade equipGrade = default(EquipGrade);
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            string str;
            if (num != 2) {
            }
            else {
                if (obj == null) {
                    SpecItemInfo specItemInfo = new SpecItemInfo();
                    ProtoReader.NoteObject(specItemInfo, source);
                    obj = specItemInfo;
                }
                str = source.ReadString();
                if (str != null) {
                    obj.iconName = str;
                }
                
                continue;
            }
            int num1;
            if (num != 3) {
            }
            else {
                if (obj == null) {
                    SpecItemInfo specItemInfo1 = new SpecItemInfo();
                    ProtoReader.NoteObject(specItemInfo1, source);
                    obj = specItemInfo1;
                }
                num1 = source.ReadInt32();
                obj.stackCount = num1;
                continue;
            }
            if (num != 4) {
            }
            else {
                if (obj == null) {
                    SpecItemInfo specItemInfo2 = new SpecItemInfo();
                    ProtoReader.NoteObject(specItemInfo2, source);
                    obj = specItemInfo2;
                }
                num1 = source.ReadInt32();
                // Every value between 0 and 17 and the value 99 has a case. For example, 9 becomes
                // Jewel.
                switch (num1) {
                    case 0: {
                        inventoryItemType = InventoryItemType.Skill;
                        break;
                    }
                    case 1: {
                        inventoryItemType = InventoryItemType.Equip;
                        break;
                    }
                    case 2: {
                        inventoryItemType = InventoryItemType.Dust;
                        break;
                    }
                    case 3: {
                        inventoryItemType = InventoryItemType.Scroll;
                        break;
                    }
                    case 4: {
                        inventoryItemType = InventoryItemType.Token;
                        break;
                    }
                    case 5: {
                        inventoryItemType = InventoryItemType.Essence;
                        break;
                    }
                    case 6: {
                        inventoryItemType = InventoryItemType.Enhancer;
                        break;
                    }
                    case 7: {
                        inventoryItemType = InventoryItemType.Summons;
                        break;
                    }
                    case 8: {
                        inventoryItemType = InventoryItemType.Item;
                        break;
                    }
                    case 9: {
                        inventoryItemType = InventoryItemType.Jewel;
                        break;
                    }
                    case 10: {
                        inventoryItemType = InventoryItemType.Boost;
                        break;
                    }
                    case 11: {
                        inventoryItemType = InventoryItemType.Stamina;
                        break;
                    }
                    case 12: {
                        inventoryItemType = InventoryItemType.Relic;
                        break;
                    }
                    case 13: {
                        inventoryItemType = InventoryItemType.FortuneCoin;
                        break;
                    }
                    case 14: {
                        inventoryItemType = InventoryItemType.Luxury;
                        break;
                    }
                    case 15: {
                        inventoryItemType = InventoryItemType.FortuneEquip;
                        break;
                    }
                    case 16: {
                        inventoryItemType = InventoryItemType.SoulStone;
                        break;
                    }
                    case 17: {
                        inventoryItemType = InventoryItemType.SoulPiece;
                        break;
                    }
                    // Wire value 99 maps back to None. Every number from 18 to 98 throws.
                    case 99: {
                        inventoryItemType = InventoryItemType.None;
                        break;
                    }
                    // Any other number, such as 18 or -1, reaches ThrowEnumException.
                    default: {
                        source.ThrowEnumException(typeof(InventoryItemType), num1);
                        break;
                    }
                }
                // Assigned only after a case matched, so an explicit 0 sets itemType to Skill even
                // on an existing obj.
                obj.itemType = inventoryItemType;
                continue;
            }
            if (num != 5) {
            }
            else {
                if (obj == null) {
                    SpecItemInfo specItemInfo3 = new SpecItemInfo();
                    ProtoReader.NoteObject(specItemInfo3, source);
                    obj = specItemInfo3;
                }
                num1 = source.ReadInt32();
                obj.sellingPrice = num1;
                continue;
            }
            if (num != 6) {
            }
            else {
                if (obj == null) {
                    SpecItemInfo specItemInfo4 = new SpecItemInfo();
                    ProtoReader.NoteObject(specItemInfo4, source);
                    obj = specItemInfo4;
                }
                num1 = source.ReadInt32();
                // Reverse of the writer's grade table: 0 to 5 map to None through Legendary, and
                // other numbers throw.
                switch (num1) {
                    case 0: {
                        equipGrade = EquipGrade.None;
                        break;
                    }
                    case 1: {
                        equipGrade = EquipGrade.Common;
                        break;
                    }
                    case 2: {
                        equipGrade = EquipGrade.Rare;
                        break;
                    }
                    case 3: {
                        equipGrade = EquipGrade.Epic;
                        break;
                    }
                    case 4: {
                        equipGrade = EquipGrade.Fabled;
                        break;
                    }
                    case 5: {
                        equipGrade = EquipGrade.Legendary;
                        break;
                    }
                    default: {
                        source.ThrowEnumException(typeof(EquipGrade), num1);
                        break;
                    }
                }
                // An explicit 0 on the wire resets grade to None.
                obj.grade = equipGrade;
                continue;
            }
            if (obj == null) {
                SpecItemInfo specItemInfo5 = new SpecItemInfo();
                ProtoReader.NoteObject(specItemInfo5, source);
                obj = specItemInfo5;
            }
            // Fields other than 2 to 6 are skipped.
            source.SkipField();
        }
        if (obj == null) {
            SpecItemInfo specItemInfo6 = new SpecItemInfo();
            ProtoReader.NoteObject(specItemInfo6, source);
            obj = specItemInfo6;
        }
        return obj;
    }
    
    /// <summary>
    /// Writes a language entry. A SpecLangSkillInfo first gets its subtype fields written as
    /// sub-item field 11, followed by the shared key (2) and text (3). Any other derived type is
    /// rejected.
    /// </summary>
    private static void Write(SpecLangInfo obj, ProtoWriter writer) {
        // obj is tested once with as and once with is. The as result is non-null exactly when the
        // else branch below runs.
        SpecLangSkillInfo specLangSkillInfo = obj as SpecLangSkillInfo;
        if (!(obj is SpecLangSkillInfo)) {
            // For objects that are not SpecLangSkillInfo, only the exact SpecLangInfo type passes.
            // Any other subclass goes to ThrowUnexpectedSubtype.
            if (((object)obj).GetType() != typeof(SpecLangInfo)) {
                ThrowUnexpectedSubtype(typeof(SpecLangInfo), ((object)obj).GetType());
            }
        }
        else {
            // The subtype's own fields go into a length-delimited field 11 written before the base
            // fields. A reader expecting this layout has to handle field 11 as the subtype's
            // payload.
            ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            // StartSubItem receives null here rather than the instance. The token still has to be
            // passed to EndSubItem after the inner Write to close field 11.
            SubItemToken subItemToken = ProtoWriter.StartSubItem(null, writer);
            // Called with the SpecLangSkillInfo-typed reference, so overload resolution chooses
            // the Write overload for that type, not this one.
            Write(specLangSkillInfo, writer);
            ProtoWriter.EndSubItem(subItemToken, writer);
        }
        // The base fields come after the subtype block and follow the same null-skipping rule for
        // both strings.
        string value = obj.key;
        if (value == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(value, writer);
        }
        
        string value1 = obj.text;
        if (value1 == null) {
        }
        else {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(value1, writer);
        }
    }
}
