/*
 * Reads and writes three spec message types in the protobuf wire format by using protobuf-net's
 * ProtoReader and ProtoWriter directly, as part of a TypeModel subclass. Each Read walks the field
 * headers of the current message and creates the target object on the first field, or at the end
 * if the message is empty. It registers that object with the reader, sets the matching member for
 * each known field number and skips any other number. Each Write first rejects subclasses and then
 * emits only values that differ from their defaults, with every list element under its own header.
 * The field numbers used here start at 2, so field 1 is never written and is skipped on read.
 */
using System;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Fills obj from source, or a new instance when obj is null; fields absent from the stream
    /// leave existing members untouched, so passing a populated object merges the stream into it.
    /// </summary>
    private static SpecGuildAuthority Read(SpecGuildAuthority obj, ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 2:
                    // The instance is created at most once, on the first field seen, and
                    // NoteObject registers it with the reader before any member is set.
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    string tmp = source.ReadString();
                    // A null result leaves auth at its previous value, whereas any string that is
                    // read, empty included, overwrites it.
                    if (tmp != null)
                        obj.@auth = tmp;
                    break;
                case 3:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    // Booleans are assigned as read, so an explicit false in the stream clears a
                    // previously true flag.
                    bool tmp1 = source.ReadBoolean();
                    obj.@infoModification = tmp1;
                    break;
                case 4:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp2 = source.ReadBoolean();
                    obj.@noticeModification = tmp2;
                    break;
                case 5:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp3 = source.ReadBoolean();
                    obj.@management = tmp3;
                    break;
                case 6:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp4 = source.ReadBoolean();
                    obj.@raid = tmp4;
                    break;
                case 7:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp5 = source.ReadBoolean();
                    obj.@banishmentOfficial = tmp5;
                    break;
                case 8:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp6 = source.ReadBoolean();
                    obj.@banishmentMember = tmp6;
                    break;
                case 9:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp7 = source.ReadBoolean();
                    obj.@appointment = tmp7;
                    break;
                case 10:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp8 = source.ReadBoolean();
                    obj.@mandate = tmp8;
                    break;
                case 11:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    bool tmp9 = source.ReadBoolean();
                    obj.@guildShopGuild = tmp9;
                    break;
                // Unknown field numbers, such as 1 or anything above 11, are skipped rather than
                // rejected, and the object is still created so the result is non-null.
                default:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
                    source.SkipField();
                    break;
            }
        }

        // An empty message reaches here with obj still null and yields a fresh default instance,
        // so the method never returns null.
        if (obj == null) ProtoReader.NoteObject(obj = new SpecGuildAuthority(), source);
        return obj;
    }

    /// <summary>
    /// Emits fields 2 to 5; a null or empty list, a zero code, false and a null icon name all
    /// produce no bytes, so an all-default object serializes to an empty message.
    /// </summary>
    private static void Write(SpecSubStoryDungeonGroupInfo obj, ProtoWriter dest)
    {
        // Only the exact type is accepted; a derived instance throws instead of silently losing
        // its extra members.
        if (obj.GetType() != typeof(SpecSubStoryDungeonGroupInfo)) ThrowUnexpectedSubtype(typeof(SpecSubStoryDungeonGroupInfo), obj.GetType());
        if (obj.@dungeonCodeList != null)
        {
            // Elements are written unpacked: a list of 10, 20 and 30 becomes three separate
            // field-2 entries, each with its own Variant header.
            var tmp = ((System.Collections.Generic.List<System.Int64>)obj.dungeonCodeList);
            foreach (var item in tmp)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt64(item, dest);
            }
        }

        int tmp2 = obj.@keyCharacterCode;
        // Zero is not written, and on read a missing field 3 leaves keyCharacterCode at whatever
        // the target already holds.
        if (tmp2 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp2, dest);
        }

        bool tmp3 = obj.@openedContents;
        // The comparison against default(bool) means only true is written to field 4.
        if (!global::System.Collections.Generic.EqualityComparer<bool>.Default.Equals(tmp3, default(bool)))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(tmp3, dest);
        }

        // Only null is skipped; an empty icon name is still written as a zero-length field 5.
        if (obj.@iconName != null)
        {
            string tmp4 = obj.@iconName;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(tmp4, dest);
        }
    }

    /// <summary>
    /// Same pattern as the guild authority reader, with field 2 collected into a list that may
    /// arrive packed or unpacked.
    /// </summary>
    private static SpecSubStoryDungeonGroupInfo Read(SpecSubStoryDungeonGroupInfo obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 2:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
                    // Values are appended to any list the target already has, so reading into a
                    // populated object extends the list rather than replacing it.
                    var tmp = obj.@dungeonCodeList;
                    var oldValue = tmp;
                    if (tmp == null) tmp = new System.Collections.Generic.List<global::System.Int64>();
                    // A non-String wire type means unpacked entries. After each value,
                    // TryReadFieldHeader consumes the next header if it is also field 2, so three
                    // adjacent field-2 entries are all added during one visit to this case.
                    if (source.WireType != WireType.String)
                    {
                        int field2 = source.FieldNumber;
                        do
                        {
                            tmp.Add(source.ReadInt64());
                        } while (source.TryReadFieldHeader(field2));
                    }
                    else
                    {
                        // A String wire type means a packed, length-delimited block of varints.
                        // They are read until the sub-item is exhausted, and EndSubItem must be
                        // paired with this StartSubItem for the outer loop to resume at the right
                        // position.
                        SubItemToken token1 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                            tmp.Add(source.ReadInt64());
                        ProtoReader.EndSubItem(token1, source);
                    }

                    // The list is assigned back only when it was created here; an existing list
                    // has already been updated in place.
                    oldValue = oldValue == tmp ? null : tmp;
                    if (oldValue != null)
                        obj.@dungeonCodeList = tmp;
                    break;
                case 3:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
                    // The value is assigned as read, so an explicit zero overwrites an earlier
                    // value.
                    int tmp2 = source.ReadInt32();
                    obj.@keyCharacterCode = tmp2;
                    break;
                case 4:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
                    bool tmp3 = source.ReadBoolean();
                    obj.@openedContents = tmp3;
                    break;
                case 5:
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
                    // As with auth, a null string leaves iconName unchanged.
                    string tmp4 = source.ReadString();
                    if (tmp4 != null)
                        obj.@iconName = tmp4;
                    break;
                default:
                    // The object is created even for skipped fields, so a message containing only
                    // unknown fields still returns an instance.
                    if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
                    source.SkipField();
                    break;
            }
        }

        // With no fields at all the reader still returns a new default instance.
        if (obj == null) ProtoReader.NoteObject(obj = new SpecSubStoryDungeonGroupInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes the scalars in fields 2 to 5 when they are non-zero, then fifteen lists in fields 6
    /// to 20 with every element under its own header, then CS in field 21.
    /// </summary>
    private static void Write(SpecPresetCharaInfo obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(SpecPresetCharaInfo)) ThrowUnexpectedSubtype(typeof(SpecPresetCharaInfo), obj.GetType());
        long tmp = obj.@charCode;
        if (tmp != 0L)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(tmp, dest);
        }

        int tmp2 = obj.@charLevel;
        if (tmp2 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp2, dest);
        }

        int tmp3 = obj.@additionalLevel;
        if (tmp3 != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp3, dest);
        }

        int tmp4 = obj.@charGrade;
        if (tmp4 != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp4, dest);
        }

        // A null list is skipped entirely; an empty list also writes nothing, so a reader cannot
        // tell the two cases apart.
        if (obj.@statGrade != null)
        {
            // The member is cast to List<int> before enumeration, so any other list implementation
            // assigned to statGrade would fail the cast here.
            var tmp5 = ((System.Collections.Generic.List<System.Int32>)obj.statGrade);
            foreach (var item in tmp5)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item, dest);
            }
        }

        if (obj.@skillSlots != null)
        {
            // Code-style lists such as skillSlots use Int64 entries, while level and enhance lists
            // use Int32; each list keeps its own wire width.
            var tmp6 = ((System.Collections.Generic.List<System.Int64>)obj.skillSlots);
            foreach (var item1 in tmp6)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteInt64(item1, dest);
            }
        }

        if (obj.@skillLevel != null)
        {
            var tmp7 = ((System.Collections.Generic.List<System.Int32>)obj.skillLevel);
            foreach (var item2 in tmp7)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item2, dest);
            }
        }

        if (obj.@equipSlots != null)
        {
            var tmp8 = ((System.Collections.Generic.List<System.Int64>)obj.equipSlots);
            foreach (var item3 in tmp8)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                ProtoWriter.WriteInt64(item3, dest);
            }
        }

        if (obj.@equipEnhance != null)
        {
            var tmp9 = ((System.Collections.Generic.List<System.Int32>)obj.equipEnhance);
            foreach (var item4 in tmp9)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item4, dest);
            }
        }

        // Stat names are written with String wire headers. The matching value list follows as a
        // separate field, and each list is written in its own stored order, with no check that the
        // two lengths agree.
        if (obj.@weaponStatNameList != null)
        {
            var tmp10 = ((System.Collections.Generic.List<System.String>)obj.weaponStatNameList);
            foreach (var item5 in tmp10)
            {
                // A null element would reach WriteString directly, because only the list reference
                // is checked for null.
                ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                ProtoWriter.WriteString(item5, dest);
            }
        }

        if (obj.@weaponStatValueList != null)
        {
            var tmp11 = ((System.Collections.Generic.List<System.Int32>)obj.weaponStatValueList);
            foreach (var item6 in tmp11)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item6, dest);
            }
        }

        if (obj.@armorStatNameList != null)
        {
            var tmp12 = ((System.Collections.Generic.List<System.String>)obj.armorStatNameList);
            foreach (var item7 in tmp12)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                ProtoWriter.WriteString(item7, dest);
            }
        }

        if (obj.@armorStatValueList != null)
        {
            var tmp13 = ((System.Collections.Generic.List<System.Int32>)obj.armorStatValueList);
            foreach (var item8 in tmp13)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item8, dest);
            }
        }

        if (obj.@cloakStatNameList != null)
        {
            var tmp14 = ((System.Collections.Generic.List<System.String>)obj.cloakStatNameList);
            foreach (var item9 in tmp14)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
                ProtoWriter.WriteString(item9, dest);
            }
        }

        if (obj.@cloakStatValueList != null)
        {
            var tmp15 = ((System.Collections.Generic.List<System.Int32>)obj.cloakStatValueList);
            foreach (var item10 in tmp15)
            {
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item10, dest);
            }
        }

        if (obj.@trinketStatNameList != null)
        {
            var tmp16 = ((System.Collections.Generic.List<System.String>)obj.trinketStatNameList);
            foreach (var item11 in tmp16)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
                ProtoWriter.WriteString(item11, dest);
            }
        }

        if (obj.@trinketStatValueList != null)
        {
            var tmp17 = ((System.Collections.Generic.List<System.Int32>)obj.trinketStatValueList);
            foreach (var item12 in tmp17)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
                ProtoWriter.WriteInt32(item12, dest);
            }
        }

        // Jewel codes and jewel conditions are written as two independent Int64 lists in fields 19
        // and 20.
        if (obj.@equipJewelCodeList != null)
        {
            var tmp18 = ((System.Collections.Generic.List<System.Int64>)obj.equipJewelCodeList);
            foreach (var item13 in tmp18)
            {
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
                ProtoWriter.WriteInt64(item13, dest);
            }
        }

        if (obj.@equipJewelConditionList != null)
        {
            var tmp19 = ((System.Collections.Generic.List<System.Int64>)obj.equipJewelConditionList);
            foreach (var item14 in tmp19)
            {
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
                ProtoWriter.WriteInt64(item14, dest);
            }
        }

        // CS is written last, as field 21, and only when it is non-zero, following the same
        // default-omission rule as the other scalars.
        int tmp20 = obj.@CS;
        if (tmp20 != 0)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
            ProtoWriter.WriteInt32(tmp20, dest);
        }
    }
}
