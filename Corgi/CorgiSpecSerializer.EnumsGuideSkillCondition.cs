/*
 * Converts several game enums and two NestedList instantiations to and from the protobuf wire
 * format through protobuf-net's ProtoWriter and ProtoReader. Every enum Write here emits a field-1
 * varint header and then a fixed integer code. Every enum Read only reads the integer, so the
 * field header has already been consumed before it is called. Codes outside each mapping are
 * passed to the library's ThrowEnumException. NestedList<T> is stored as repeated field 1 holding
 * int32 sizes and repeated field 2 holding the elements. Its Read methods build the target object
 * lazily, register it with NoteObject, and append to any lists the instance already holds.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// The discarded first parameter only selects this overload by type, and the value comes
    /// entirely from the next varint. Wire numbers 0 to 19 map one-to-one onto the members, so 5
    /// gives Bow and 19 gives HonorFlag. A value such as 20 or -1 falls into the default branch and
    /// is reported through the reader.
    /// </summary>
    private static EquipSubType Read(EquipSubType _, ProtoReader reader)
    {
        // The result starts at default because C# requires definite assignment before the return,
        // even though the default branch does not assign it.
        var result = default(EquipSubType);
        var num = reader.ReadInt32();
        switch (num)
        {
            case 0: result = EquipSubType.Etc; break;
            case 1: result = EquipSubType.OneHanded; break;
            case 2: result = EquipSubType.TwoHanded; break;
            case 3: result = EquipSubType.Scepter; break;
            case 4: result = EquipSubType.Staff; break;
            case 5: result = EquipSubType.Bow; break;
            case 6: result = EquipSubType.Dagger; break;
            case 7: result = EquipSubType.Heavy; break;
            case 8: result = EquipSubType.Medium; break;
            case 9: result = EquipSubType.Robe; break;
            case 10: result = EquipSubType.Helm; break;
            case 11: result = EquipSubType.Hood; break;
            case 12: result = EquipSubType.Gauntlet; break;
            case 13: result = EquipSubType.Mitt; break;
            case 14: result = EquipSubType.PlateBoots; break;
            case 15: result = EquipSubType.Shoes; break;
            case 16: result = EquipSubType.BlueCloak; break;
            case 17: result = EquipSubType.RedCloak; break;
            case 18: result = EquipSubType.Trinket; break;
            case 19: result = EquipSubType.HonorFlag; break;
            default: reader.ThrowEnumException(typeof(EquipSubType), num); break;
        }
        return result;
    }

    /// <summary>
    /// The field header is written before the switch looks at the value. Shop, for example, goes
    /// out as byte 0x08 (field 1, wire type 0) followed by 0x05.
    /// </summary>
    private static void Write(GuideSceneType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1,WireType.Variant, dest);
        switch (data)
        {
            case GuideSceneType.None: ProtoWriter.WriteInt32(0,dest);break;
            case GuideSceneType.Lobby: ProtoWriter.WriteInt32(1,dest);break;
            case GuideSceneType.MainMenu: ProtoWriter.WriteInt32(2,dest);break;
            case GuideSceneType.Character: ProtoWriter.WriteInt32(3,dest);break;
            case GuideSceneType.WorldMap: ProtoWriter.WriteInt32(4,dest);break;
            case GuideSceneType.Shop: ProtoWriter.WriteInt32(5,dest);break;
            case GuideSceneType.Combat: ProtoWriter.WriteInt32(6,dest);break;
            default: ProtoWriter.ThrowEnumException(dest,data); break;
        }
    }
    /// <summary>
    /// This mirrors the Write mapping exactly, so 0 to 6 round-trip and any other number goes to
    /// ThrowEnumException.
    /// </summary>
    private static GuideSceneType Read(GuideSceneType _, ProtoReader reader)
    {
        var result = default(GuideSceneType);
        var num = reader.ReadInt32();
        switch (num)
        {
            case 0: result = GuideSceneType.None; break;
            case 1: result = GuideSceneType.Lobby; break;
            case 2: result = GuideSceneType.MainMenu; break;
            case 3: result = GuideSceneType.Character; break;
            case 4: result = GuideSceneType.WorldMap; break;
            case 5: result = GuideSceneType.Shop; break;
            case 6: result = GuideSceneType.Combat; break;
            default: reader.ThrowEnumException(typeof(GuideSceneType), num); break;
        }
        return result;
    }

    /// <summary>
    /// Each list is written as unpacked repeated fields, one header per entry, and a null list
    /// writes nothing. For example, SizeList [2, 1] and ArrayList ["a", "b"] produce 08 02 08 01 12
    /// 01 61 12 01 62. The header 0x12 is field 2 with wire type 2, followed by the string's
    /// length. The two lists are written independently, and nothing here checks that the sizes
    /// agree with the element count.
    /// </summary>
    private static void Write(NestedList<string> nestedlist, ProtoWriter dest)
    {
        // The match is on the exact runtime type, so an instance of a derived class is rejected.
        // GetType is called directly, so nestedlist must not be null.
        if(nestedlist.GetType() != typeof(NestedList<string>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NestedList<string>), nestedlist.GetType());
        }
        var sizelist = nestedlist.SizeList;
        if(sizelist != null)
        {
            var values = sizelist;
            foreach(var current in values)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(current, dest);
            }
        }
        var arrayList = nestedlist.ArrayList;
        if(arrayList != null)
        {
            var values2 = arrayList;
            foreach(var current2 in values2)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(current2, dest);
            }
        }
    }
    /// <summary>
    /// The loop runs until ReadFieldHeader returns 0, which ends the current message or
    /// sub-message. Field 1 goes to the size branch, field 2 to the string branch, and any other
    /// field is skipped. The incoming instance may be null or already populated. When it is
    /// populated, new entries are appended to its existing lists rather than replacing them.
    /// </summary>
    private static NestedList<string> Read(NestedList<string> nestedListString, ProtoReader reader)
    {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if(fieldNumber != 1)
            {
                if(fieldNumber != 2)
                {
                    // The object is created even when only an unknown field is present, so reading
                    // such a message still yields an instance.
                    if(nestedListString == null)
                    {
                        var nestedlist = new NestedList<string>();
                        ProtoReader.NoteObject(nestedlist, reader);
                        nestedListString = nestedlist;
                    }
                    reader.SkipField();
                }
                else
                {
                    if(nestedListString == null)
                    {
                        var nestedlist2 = new NestedList<string>();
                        ProtoReader.NoteObject(nestedlist2, reader);
                        nestedListString = nestedlist2;
                    }
                    // The original list reference is kept in arrayList2. Afterwards it shows
                    // whether a new list was created and must be stored back on the object.
                    var arrayList = nestedListString.ArrayList;
                    var arrayList2 = arrayList;
                    if(arrayList == null)
                    {
                        arrayList = new List<string>();
                    }
                    // Consecutive field-2 entries are read in a tight loop. TryReadFieldHeader
                    // consumes the next header only if it carries the same field number. Otherwise
                    // it leaves the header for the outer loop, so a sequence 2, 2, 1 reads two
                    // strings and then returns to the size branch. Strings have no packed form
                    // because each one is already length-delimited.
                    var num = reader.FieldNumber;
                    do
                    {
                        arrayList.Add(reader.ReadString());
                    } while(reader.TryReadFieldHeader(num));
                    // If an existing list was reused, it has already been filled in place. Only a
                    // newly created list is assigned to the property.
                    arrayList2 = ((arrayList2 == arrayList) ? null : arrayList);
                    if(arrayList2 != null)
                    {
                        nestedListString.ArrayList = arrayList2;
                    }
                }
            }
            else
            {
                if(nestedListString == null)
                {
                    var nestedlist3 = new NestedList<string>();
                    ProtoReader.NoteObject(nestedlist3, reader);
                    nestedListString = nestedlist3;
                }
                var sizeList = nestedListString.SizeList;
                var sizeList2 = sizeList;
                if(sizeList == null)
                {
                    sizeList = new List<int>();
                }
                // Sizes are accepted in both encodings. Unpacked data has one varint per field-1
                // header, as Write produces. Packed data is a single length-delimited block, so 0A
                // 02 02 01 decodes to [2, 1].
                if(reader.WireType != WireType.String)
                {
                    var num2 = reader.FieldNumber;
                    do
                    {
                        sizeList.Add(reader.ReadInt32());
                    } while(reader.TryReadFieldHeader(num2));
                }
                else
                {
                    // StartSubItem limits the reader to the packed block, and its returned token
                    // must be handed to EndSubItem so the outer message's limit is restored.
                    // HasSubValue stops at the end of the block.
                    var intern = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant, reader))
                    {
                        sizeList.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(intern, reader);
                }
                // This follows the same rule as the string list: a property is assigned only when
                // the list was created during this read.
                sizeList2 = ((sizeList2 == sizeList) ? null : sizeList);
                if(sizeList2 != null)
                {
                    nestedListString.SizeList = sizeList2;
                }
            }
        }
        // An empty message still returns a fresh registered instance, so callers never receive
        // null. Its lists stay null in that case.
        if(nestedListString == null)
        {
            var nestedlist4 = new NestedList<string>();
            ProtoReader.NoteObject(nestedlist4, reader);
            nestedListString = nestedlist4;
        }
        return nestedListString;
    }

    /// <summary>
    /// The header comes first, then 0 to 2; ExecuteInstantTutorial, for example, is written as 08
    /// 02.
    /// </summary>
    private static void Write(GuideCommandType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (data)
        {
            case GuideCommandType.None: ProtoWriter.WriteInt32(0, dest);break;
            case GuideCommandType.ShowMessage: ProtoWriter.WriteInt32(1, dest);break;
            case GuideCommandType.ExecuteInstantTutorial: ProtoWriter.WriteInt32(2, dest);break;
            default: ProtoWriter.ThrowEnumException(dest, data); break;
        }
    }
    /// <summary>
    /// This is the inverse of the Write mapping, and a number such as 3 goes to ThrowEnumException.
    /// </summary>
    private static GuideCommandType Read(GuideCommandType _, ProtoReader reader)
    {
        var result = default(GuideCommandType);
        var num = reader.ReadInt32();
        switch (num)
        {
            case 0: result = GuideCommandType.None; break;
            case 1: result = GuideCommandType.ShowMessage; break;
            case 2: result = GuideCommandType.ExecuteInstantTutorial; break;
            default: reader.ThrowEnumException(typeof(GuideCommandType), num); break;
        }
        return result;
    }

    /// <summary>
    /// Wire numbers 0–17 run without gaps, and then None jumps to 99. That still fits in one
    /// varint byte, since 99 &lt; 128.
    /// </summary>
    private static void Write(InventoryItemType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (data)
        {
            case InventoryItemType.Skill: ProtoWriter.WriteInt32(0, dest);break;
            case InventoryItemType.Equip: ProtoWriter.WriteInt32(1, dest);break;
            case InventoryItemType.Dust: ProtoWriter.WriteInt32(2, dest);break;
            case InventoryItemType.Scroll: ProtoWriter.WriteInt32(3, dest);break;
            case InventoryItemType.Token: ProtoWriter.WriteInt32(4, dest);break;
            case InventoryItemType.Essence: ProtoWriter.WriteInt32(5, dest);break;
            case InventoryItemType.Enhancer: ProtoWriter.WriteInt32(6, dest);break;
            case InventoryItemType.Summons: ProtoWriter.WriteInt32(7, dest);break;
            case InventoryItemType.Item: ProtoWriter.WriteInt32(8, dest);break;
            case InventoryItemType.Jewel: ProtoWriter.WriteInt32(9, dest);break;
            case InventoryItemType.Boost: ProtoWriter.WriteInt32(10, dest);break;
            case InventoryItemType.Stamina: ProtoWriter.WriteInt32(11, dest);break;
            case InventoryItemType.Relic: ProtoWriter.WriteInt32(12, dest);break;
            case InventoryItemType.FortuneCoin: ProtoWriter.WriteInt32(13, dest);break;
            case InventoryItemType.Luxury: ProtoWriter.WriteInt32(14, dest);break;
            case InventoryItemType.FortuneEquip: ProtoWriter.WriteInt32(15, dest);break;
            case InventoryItemType.SoulStone: ProtoWriter.WriteInt32(16, dest);break;
            case InventoryItemType.SoulPiece: ProtoWriter.WriteInt32(17, dest);break;
            // Because 99 is less than 128, the value still fits in one varint byte, so None goes
            // out as 08 63.
            case InventoryItemType.None: ProtoWriter.WriteInt32(99, dest);break;
            default: ProtoWriter.ThrowEnumException(dest, data); break;
        }
    }
    /// <summary>
    /// Codes 0 to 17 are matched directly by the case labels, and 99 is recognised separately in
    /// the default branch.
    /// </summary>
    private static InventoryItemType Read(InventoryItemType _, ProtoReader reader)
    {
        var result = default(InventoryItemType);
        var num = reader.ReadInt32();
        switch(num)
        {
            case 0: result = InventoryItemType.Skill; break;
            case 1: result = InventoryItemType.Equip; break;
            case 2: result = InventoryItemType.Dust; break;
            case 3: result = InventoryItemType.Scroll; break;
            case 4: result = InventoryItemType.Token; break;
            case 5: result = InventoryItemType.Essence; break;
            case 6: result = InventoryItemType.Enhancer; break;
            case 7: result = InventoryItemType.Summons; break;
            case 8: result = InventoryItemType.Item; break;
            case 9: result = InventoryItemType.Jewel; break;
            case 10: result = InventoryItemType.Boost; break;
            case 11: result = InventoryItemType.Stamina; break;
            case 12: result = InventoryItemType.Relic; break;
            case 13: result = InventoryItemType.FortuneCoin; break;
            case 14: result = InventoryItemType.Luxury; break;
            case 15: result = InventoryItemType.FortuneEquip; break;
            case 16: result = InventoryItemType.SoulStone; break;
            case 17: result = InventoryItemType.SoulPiece; break;
            default:
                // Since 99 sits outside the contiguous cases, it is tested here. A value such as
                // 18 or 50 throws, while 99 returns None.
                if(num != 99)
                {
                    reader.ThrowEnumException(typeof(InventoryItemType), num);
                }
                else
                {
                    result = InventoryItemType.None;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// This matches the string version except that elements use wire type Fixed32. Each float is
    /// written as four little-endian bytes after header 0x15, so 1.0f becomes 15 00 00 80 3F.
    /// </summary>
    private static void Write(NestedList<float> data, ProtoWriter dest)
    {
        if(data.GetType() != typeof(NestedList<float>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(NestedList<float>), data.GetType());
        }
        var sizeList = data.SizeList;
        if(sizeList != null)
        {
            var values = sizeList;
            foreach(var current in values)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(current, dest);
            }
        }
        var arrayList = data.ArrayList;
        if(arrayList != null)
        {
            var values2 = arrayList;
            foreach(var current2 in values2)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(current2, dest);
            }
        }
    }
    /// <summary>
    /// This has the same control flow as the string Read. The difference is that both fields accept
    /// packed input here, because fixed32 floats can be packed as well as int32 sizes.
    /// </summary>
    private static NestedList<float> Read(NestedList<float> nestedListSingle, ProtoReader reader)
    {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            if(fieldNumber != 1)
            {
                if(fieldNumber != 2)
                {
                    if(nestedListSingle == null)
                    {
                        var nestedlist = new NestedList<float>();
                        ProtoReader.NoteObject(nestedlist, reader);
                        nestedListSingle = nestedlist;
                    }
                    reader.SkipField();
                }
                else
                {
                    if(nestedListSingle == null)
                    {
                        var nestedlist2 = new NestedList<float>();
                        ProtoReader.NoteObject(nestedlist2, reader);
                        nestedListSingle = nestedlist2;
                    }
                    var arrayList = nestedListSingle.ArrayList;
                    var arrayList2 = arrayList;
                    if(arrayList == null)
                    {
                        arrayList = new List<float>();
                    }
                    // Packed floats arrive as one length-delimited field-2 block of 4-byte values.
                    // Two floats, for example, appear as 12 08 followed by eight bytes.
                    // HasSubValue with Fixed32 reads them until the block ends.
                    if(reader.WireType != WireType.String)
                    {
                        var num = reader.FieldNumber;
                        do
                        {
                            arrayList.Add(reader.ReadSingle());
                        } while(reader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        // The token from StartSubItem must reach EndSubItem, otherwise the reader
                        // keeps the block's limit for the rest of the message.
                        var intern = ProtoReader.StartSubItem(reader);
                        while(ProtoReader.HasSubValue(WireType.Fixed32, reader))
                        {
                            arrayList.Add(reader.ReadSingle());
                        }
                        ProtoReader.EndSubItem(intern, reader);
                    }
                    // The list is stored back only if it was created here. An existing list has
                    // already been appended to in place.
                    arrayList2 = ((arrayList2 == arrayList) ? null : arrayList);
                    if(arrayList2 != null)
                    {
                        nestedListSingle.ArrayList = arrayList2;
                    }
                }
            }
            else
            {
                if(nestedListSingle == null)
                {
                    var nestedlist3 = new NestedList<float>();
                    ProtoReader.NoteObject(nestedlist3, reader);
                    nestedListSingle = nestedlist3;
                }
                var sizeList = nestedListSingle.SizeList;
                var sizeList2 = sizeList;
                if(sizeList == null)
                {
                    sizeList = new List<int>();
                }
                if(reader.WireType != WireType.String)
                {
                    var num2 = reader.FieldNumber;
                    do
                    {
                        sizeList.Add(reader.ReadInt32());
                    } while(reader.TryReadFieldHeader(num2));
                }
                else
                {
                    var intern = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant, reader))
                    {
                        sizeList.Add(reader.ReadInt32());
                    }
                    ProtoReader.EndSubItem(intern, reader);
                }
                sizeList2 = ((sizeList2 == sizeList) ? null : sizeList);
                if(sizeList2 != null)
                {
                    nestedListSingle.SizeList = sizeList2;
                }
            }
        }
        // Even with no fields read, an empty registered instance is returned rather than null.
        if(nestedListSingle == null)
        {
            var nestedlist4 = new NestedList<float>();
            ProtoReader.NoteObject(nestedlist4, reader);
            nestedListSingle = nestedlist4;
        }
        return nestedListSingle;
    }

    /// <summary>
    /// The 26 members are written in declaration order as 0 to 25, each as a single-byte varint
    /// after the field-1 header. BaseSkillCode, for example, becomes 08 19.
    /// </summary>
    private static void Write(SkillConditionType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(data)
        {
            case SkillConditionType.CurHP: ProtoWriter.WriteInt32(0, dest); break;
            case SkillConditionType.PerDamagedHP: ProtoWriter.WriteInt32(1, dest); break;
            case SkillConditionType.Aggro: ProtoWriter.WriteInt32(2, dest); break;
            case SkillConditionType.Initiative: ProtoWriter.WriteInt32(3, dest); break;
            case SkillConditionType.Target: ProtoWriter.WriteInt32(4, dest); break;
            case SkillConditionType.Attacker: ProtoWriter.WriteInt32(5, dest); break;
            case SkillConditionType.Immune: ProtoWriter.WriteInt32(6, dest); break;
            case SkillConditionType.ContinuousGroupType: ProtoWriter.WriteInt32(7, dest); break;
            case SkillConditionType.PerContinuousGroupType: ProtoWriter.WriteInt32(8, dest); break;
            case SkillConditionType.Debuff: ProtoWriter.WriteInt32(9, dest); break;
            case SkillConditionType.PerDebuff: ProtoWriter.WriteInt32(10, dest); break;
            case SkillConditionType.CriticalChance: ProtoWriter.WriteInt32(11, dest); break;
            case SkillConditionType.CurPower: ProtoWriter.WriteInt32(12, dest); break;
            case SkillConditionType.Mez: ProtoWriter.WriteInt32(13, dest); break;
            case SkillConditionType.NoMez: ProtoWriter.WriteInt32(14, dest); break;
            case SkillConditionType.ActiveSkillComp: ProtoWriter.WriteInt32(15, dest); break;
            case SkillConditionType.CheckSkillOutput: ProtoWriter.WriteInt32(16, dest); break;
            case SkillConditionType.SkillType: ProtoWriter.WriteInt32(17, dest); break;
            case SkillConditionType.Damage: ProtoWriter.WriteInt32(18, dest); break;
            case SkillConditionType.SkillActor: ProtoWriter.WriteInt32(19, dest); break;
            case SkillConditionType.SkillActionType: ProtoWriter.WriteInt32(20, dest); break;
            case SkillConditionType.CheckEnemyAlive: ProtoWriter.WriteInt32(21, dest); break;
            case SkillConditionType.SkillCode: ProtoWriter.WriteInt32(22, dest); break;
            case SkillConditionType.TargetFriend: ProtoWriter.WriteInt32(23, dest); break;
            case SkillConditionType.TargetRelationType: ProtoWriter.WriteInt32(24, dest); break;
            case SkillConditionType.BaseSkillCode: ProtoWriter.WriteInt32(25, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, data); break;
        }
    }
    /// <summary>
    /// The exact inverse of Write: 0 to 25 map back to the same members, and 26 or any negative
    /// number is reported through ThrowEnumException.
    /// </summary>
    private static SkillConditionType Read(SkillConditionType _, ProtoReader reader)
    {
        var result = default(SkillConditionType);
        var num = reader.ReadInt32();
        switch(num)
        {
            case 0: result = SkillConditionType.CurHP; break;
            case 1: result = SkillConditionType.PerDamagedHP; break;
            case 2: result = SkillConditionType.Aggro; break;
            case 3: result = SkillConditionType.Initiative; break;
            case 4: result = SkillConditionType.Target; break;
            case 5: result = SkillConditionType.Attacker; break;
            case 6: result = SkillConditionType.Immune; break;
            case 7: result = SkillConditionType.ContinuousGroupType; break;
            case 8: result = SkillConditionType.PerContinuousGroupType; break;
            case 9: result = SkillConditionType.Debuff; break;
            case 10: result = SkillConditionType.PerDebuff; break;
            case 11: result = SkillConditionType.CriticalChance; break;
            case 12: result = SkillConditionType.CurPower; break;
            case 13: result = SkillConditionType.Mez; break;
            case 14: result = SkillConditionType.NoMez; break;
            case 15: result = SkillConditionType.ActiveSkillComp; break;
            case 16: result = SkillConditionType.CheckSkillOutput; break;
            case 17: result = SkillConditionType.SkillType; break;
            case 18: result = SkillConditionType.Damage; break;
            case 19: result = SkillConditionType.SkillActor; break;
            case 20: result = SkillConditionType.SkillActionType; break;
            case 21: result = SkillConditionType.CheckEnemyAlive; break;
            case 22: result = SkillConditionType.SkillCode; break;
            case 23: result = SkillConditionType.TargetFriend; break;
            case 24: result = SkillConditionType.TargetRelationType; break;
            case 25: result = SkillConditionType.BaseSkillCode; break;
            default: reader.ThrowEnumException(typeof(SkillConditionType), num); break;
        }
        return result;
    }

    /// <summary>
    /// Self is written as 0, and only values 0–4 are valid in either direction.
    /// </summary>
    private static void Write(CriteriaType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(data)
        {
            case CriteriaType.Self: ProtoWriter.WriteInt32(0, dest); break;
            case CriteriaType.Caster: ProtoWriter.WriteInt32(1, dest); break;
            case CriteriaType.Target: ProtoWriter.WriteInt32(2, dest); break;
            case CriteriaType.Attacker: ProtoWriter.WriteInt32(3, dest); break;
            case CriteriaType.AggroTarget: ProtoWriter.WriteInt32(4, dest); break;
            default: ProtoWriter.ThrowEnumException(dest,data); break;
        }
    }
    /// <summary>
    /// This mirrors the Write mapping. A code such as 5 ends in ThrowEnumException, and no other
    /// value is accepted.
    /// </summary>
    private static CriteriaType Read(CriteriaType _, ProtoReader reader)
    {
        var result = default(CriteriaType);
        var num = reader.ReadInt32();
        switch(num)
        {
            case 0: result = CriteriaType.Self; break;
            case 1: result = CriteriaType.Caster; break;
            case 2: result = CriteriaType.Target; break;
            case 3: result = CriteriaType.Attacker; break;
            case 4: result = CriteriaType.AggroTarget; break;
            default: reader.ThrowEnumException(typeof(CriteriaType), num); break;
        }
        return result;
    }

    /// <summary>
    /// There are four codes, from None as 0 to All as 3, written after the field-1 varint header.
    /// </summary>
    private static void Write(SkillContinuousType data, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch(data)
        {
            case SkillContinuousType.None: ProtoWriter.WriteInt32(0, dest); break;
            case SkillContinuousType.Buff: ProtoWriter.WriteInt32(1, dest); break;
            case SkillContinuousType.Debuff: ProtoWriter.WriteInt32(2, dest); break;
            case SkillContinuousType.All: ProtoWriter.WriteInt32(3, dest); break;
            default: ProtoWriter.ThrowEnumException(dest, data); break;
        }
    }
    /// <summary>
    /// This is the inverse of the Write mapping, so 0 to 3 round-trip and anything else is rejected
    /// through the reader.
    /// </summary>
    private static SkillContinuousType Read(SkillContinuousType _, ProtoReader reader)
    {
        var result = default(SkillContinuousType);
        var num = reader.ReadInt32();
        switch(num)
        {
            case 0: result = SkillContinuousType.None; break;
            case 1: result = SkillContinuousType.Buff; break;
            case 2: result = SkillContinuousType.Debuff; break;
            case 3: result = SkillContinuousType.All; break;
            default: reader.ThrowEnumException(typeof(SkillContinuousType), num); break;
        }
        return result;
    }
}
