/*
 * Converts two spec record types to and from the protobuf binary format, field by field, with no
 * reflection. Each Read takes an optional existing record and a ProtoReader placed at the start of
 * a message. It loops over field headers and dispatches on the field number, creating and
 * registering the record the first time anything is read. It returns the filled record, never
 * null. Write checks the exact type of a SpecLuxuryInfo, then emits its non-default scalars and
 * every list element as numbered fields. Writer and readers share only the field numbers and wire
 * types, so any change to one side must be made on the other.
 */
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

/// <summary>
/// Type model that hand-codes the protobuf wire mapping for spec records, so each field number in a
/// Write must match the same number in the matching Read or values land in the wrong member on
/// round trip.
/// </summary>
public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Fills an existing SpecExploreInfo or creates one, reading field headers until the reader
    /// returns zero at the end of the message or sub-message. Field 1 has no case here and is
    /// skipped like any unknown field.
    /// </summary>
    private static SpecExploreInfo Read(SpecExploreInfo obj, ProtoReader reader)
    {
        // Holds the number from the header just read. It stays valid for the whole case body, so
        // the list cases can reuse it to recognise repeats of the same field.
        int field;
        // ReadFieldHeader also records the wire type of the field it has just read. The list cases
        // check that wire type through reader.WireType to choose between packed and unpacked
        // decoding.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // Dispatch is by number only, so fields may arrive in any order. A scalar field that
            // appears twice keeps its last value: field 2 sent as 3 and then as 7 leaves
            // exploreLevel at 7.
            switch (field)
            {
                case 2:
                    // Every case creates the record lazily before touching it and registers it
                    // with NoteObject, so the instance exists before any member is assigned.
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Reads one varint into exploreLevel. It is assigned unconditionally, so an
                    // explicit zero on the wire overwrites any value already on a record passed
                    // in.
                    obj.exploreLevel = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreStamina = reader.ReadInt32();
                    break;
                case 4:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreTime = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreInstantGem = reader.ReadInt32();
                    break;
                case 6:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreExp = reader.ReadInt32();
                    break;
                case 7:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Repeated fields merge: values are appended to the list already on the record
                    // rather than replacing it, so reading into a populated object extends each
                    // list.
                    List<long> value1 = obj.exploreRewardSet;
                    // Starts as the record's own list reference so that the identity test after
                    // reading can tell whether a new list had to be made.
                    List<long> list1 = value1;
                    if (value1 == null)
                    {
                        // The new list is filled first and attached only after all values are
                        // read. A record passed in with a null list therefore gains a list only
                        // when field 7 actually appears.
                        list1 = new List<long>();
                    }
                    // Repeated int64 values may arrive unpacked, one header per value, or packed
                    // as a single length-delimited block; both encodings must be accepted because
                    // either is valid on the wire for this field.
                    if (reader.WireType != WireType.String)
                    {
                        // Keeps consuming values while the next header carries the same field
                        // number; TryReadFieldHeader leaves the reader in place when it does not,
                        // so the outer loop sees the following field.
                        int num = field;
                        // A do-while is used because the outer loop has already consumed the first
                        // value's header. Example: headers 7, 7, 7, 8 add three values,
                        // TryReadFieldHeader(7) then fails on 8, and the outer loop handles field
                        // 8.
                        do
                            list1.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        // Packed form: every varint inside the length-prefixed block is one
                        // element, and EndSubItem must be called to restore the outer message
                        // boundary.
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        // Reads varints until the length-delimited block is exhausted. A block
                        // holding 5, 9, 12 appends three elements. An empty block appends none,
                        // but a freshly created list is still attached, so the member becomes an
                        // empty list rather than null.
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list1.Add(reader.ReadInt64());
                        // Must follow the loop. Without it, the reader keeps the block's end as
                        // its limit and the outer loop would see no further fields of this
                        // message.
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    // The list is assigned back only when a new one was created; when the record
                    // already had a list it was filled in place and needs no reassignment.
                    List<long> list2 = (object)value1 == (object)list1 ? (List<long>)null : list1;
                    if (list2 != null)
                    {
                        obj.exploreRewardSet = list2;
                        break;
                    }
                    break;
                case 8:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreRewardAmount1 = reader.ReadInt32();
                    break;
                case 9:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreRewardAmount2 = reader.ReadInt32();
                    break;
                case 10:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    obj.exploreRewardAmount3 = reader.ReadInt32();
                    break;
                case 11:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Same append-or-create pattern as field 7, applied to exploreRewardSetRatio1.
                    // Nothing ties its length or order to exploreRewardSet, so any pairing by
                    // index relies on the data alone.
                    List<long> value2 = obj.exploreRewardSetRatio1;
                    List<long> list3 = value2;
                    if (value2 == null)
                    {
                        list3 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        // Copies the current field number, here 11, so the repeat loop collects
                        // only further occurrences of field 11.
                        int num = field;
                        do
                            list3.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        // A packed block for field 11 may mix with unpacked occurrences elsewhere
                        // in the message. Each occurrence appends to the same list, in the order
                        // it appears on the wire.
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list3.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list4 = (object)value2 == (object)list3 ? (List<long>)null : list3;
                    if (list4 != null)
                    {
                        obj.exploreRewardSetRatio1 = list4;
                        break;
                    }
                    break;
                case 12:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Field 12 fills exploreRewardSetRatio2 by the same rules. Reading into a
                    // record whose list already holds [1, 2] and receiving 3 gives [1, 2, 3].
                    List<long> value3 = obj.exploreRewardSetRatio2;
                    List<long> list5 = value3;
                    if (value3 == null)
                    {
                        list5 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        // The loop stops at the first header whose number differs from 12. That
                        // header is left for the outer loop.
                        int num = field;
                        do
                            list5.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list5.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    // A null result means the existing list was filled in place. A non-null result
                    // is the new list and must be stored, or the values read are dropped.
                    List<long> list6 = (object)value3 == (object)list5 ? (List<long>)null : list5;
                    if (list6 != null)
                    {
                        obj.exploreRewardSetRatio2 = list6;
                        break;
                    }
                    break;
                case 13:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Field 13 fills exploreRewardSetRatio3 with the same packed-or-unpacked
                    // handling as fields 7, 11 and 12.
                    List<long> value4 = obj.exploreRewardSetRatio3;
                    List<long> list7 = value4;
                    if (value4 == null)
                    {
                        list7 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num = field;
                        do
                            list7.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        // Each element is decoded as int64 whatever its size on the wire. A value
                        // written as a smaller integer type still reads correctly here.
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list7.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list8 = (object)value4 == (object)list7 ? (List<long>)null : list7;
                    if (list8 != null)
                    {
                        obj.exploreRewardSetRatio3 = list8;
                        break;
                    }
                    break;
                case 14:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // A null string leaves the current icon unchanged instead of overwriting it.
                    string str = reader.ReadString();
                    if (str != null)
                    {
                        obj.exploreIcon = str;
                        break;
                    }
                    break;
                case 15:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // Field 15 is a plain int32 like fields 2 to 6 and 8 to 10. It is handled the
                    // same way whether it arrives before or after the list fields.
                    obj.exploreGold = reader.ReadInt32();
                    break;
                // Unknown field numbers are skipped so data written with extra fields still reads,
                // but their values are lost.
                default:
                    // The record is created here too, so a message holding only unknown fields
                    // gives the same result as one with known fields that happen to be absent.
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
                    }
                    // SkipField uses the wire type from the last header to know how far to
                    // advance. For example, it moves past one varint, or past a whole
                    // length-prefixed block without decoding it. Field 1, which has no case above,
                    // takes this path.
                    reader.SkipField();
                    break;
            }
        }
        // An empty message still yields a record with all defaults, so the method never returns
        // null.
        if (obj == null)
        {
            // Reached when the loop ends before any header was read and no record was passed in.
            // The record returned then keeps every member at its type's default.
            ProtoReader.NoteObject((object)(obj = new SpecExploreInfo()), reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a SpecLuxuryInfo as fields 2 to 17. Zero numbers and null strings or lists are
    /// omitted, which reads back as the same default values.
    /// </summary>
    private static void Write(SpecLuxuryInfo obj, ProtoWriter dest)
    {
        // Only the exact type is accepted, since a subclass's extra members would be silently
        // dropped by this mapping.
        if (((object)obj).GetType() != typeof(SpecLuxuryInfo))
            TypeModel.ThrowUnexpectedSubtype(typeof(SpecLuxuryInfo), ((object)obj).GetType());
        // obj must be non-null. The type check above calls GetType on it, which throws
        // NullReferenceException for null before anything is written.
        int luxuryGrade = obj.luxuryGrade;
        // Zero is treated as absent. On read, an absent field leaves the member as it was, so
        // merging into an existing record with grade 5 keeps 5 rather than resetting it to 0.
        if (luxuryGrade != 0)
        {
            // The header byte combines field number and wire type as (number << 3) | type. Field 2
            // as a varint gives (2 << 3) | 0 = 16, followed by the varint itself.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(luxuryGrade, dest);
        }
        // List elements are written one header per value, unpacked; the reader accepts this as
        // well as packed input. An empty list writes nothing and so reads back as null on a fresh
        // object, not an empty list.
        List<string> weaponStatNameList = obj.weaponStatNameList;
        // A null list is skipped entirely. A non-null empty list loops zero times and, likewise,
        // writes nothing.
        if (weaponStatNameList != null)
        {
            // Name and value lists for each slot are written as separate fields, so their pairing
            // by index holds only as long as both lists have the same length and order; nothing
            // here checks that.
            foreach (string stringValue in weaponStatNameList)
            {
                // Each element gets its own header: field 3 with the length-delimited type gives
                // (3 << 3) | 2 = 26, followed by the length and the UTF-8 bytes.
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        // Values are written one header per element. Field 4 with [1, 300] produces 32, 1, 32,
        // 172, 2, because 300 needs two varint bytes (172 and 2).
        List<long> weaponStatValueList = obj.weaponStatValueList;
        if (weaponStatValueList != null)
        {
            foreach (long num in weaponStatValueList)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                // A negative int64 is written as a ten-byte varint, so negative stat values cost
                // far more space than small positive ones.
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // The same name-then-value layout repeats for each slot: armor uses fields 5 and 6, cloak
        // 7 and 8, helmet 9 and 10, glove 11 and 12, and boots 13 and 14.
        List<string> armorStatNameList = obj.armorStatNameList;
        if (armorStatNameList != null)
        {
            foreach (string stringValue in armorStatNameList)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        List<long> armorStatValueList = obj.armorStatValueList;
        if (armorStatValueList != null)
        {
            foreach (long num in armorStatValueList)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // Cloak names go to field 7 as strings, and the reader's case 7 reads them with
        // ReadString. Changing either side's number or type breaks the round trip.
        List<string> cloakStatNameList = obj.cloakStatNameList;
        if (cloakStatNameList != null)
        {
            foreach (string stringValue in cloakStatNameList)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        List<long> cloakStatValueList = obj.cloakStatValueList;
        if (cloakStatValueList != null)
        {
            foreach (long num in cloakStatValueList)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // Helmet names use field 9, written between the cloak values (8) and the helmet values
        // (10), which keeps the fields in ascending order on the wire.
        List<string> helmetStatNameList = obj.helmetStatNameList;
        if (helmetStatNameList != null)
        {
            foreach (string stringValue in helmetStatNameList)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        List<long> helmetStatValueList = obj.helmetStatValueList;
        if (helmetStatValueList != null)
        {
            foreach (long num in helmetStatValueList)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // Glove names use field 11, and the glove values follow as field 12.
        List<string> gloveStatNameList = obj.gloveStatNameList;
        if (gloveStatNameList != null)
        {
            foreach (string stringValue in gloveStatNameList)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        List<long> gloveStatValueList = obj.gloveStatValueList;
        if (gloveStatValueList != null)
        {
            foreach (long num in gloveStatValueList)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // Boots names use field 13, and the boots values follow as field 14, the last list field.
        List<string> bootsStatNameList = obj.bootsStatNameList;
        if (bootsStatNameList != null)
        {
            foreach (string stringValue in bootsStatNameList)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                ProtoWriter.WriteString(stringValue, dest);
            }
        }
        List<long> bootsStatValueList = obj.bootsStatValueList;
        if (bootsStatValueList != null)
        {
            foreach (long num in bootsStatValueList)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
                ProtoWriter.WriteInt64(num, dest);
            }
        }
        // The code is int64 while grade and type are int32, so the matching Read cases must use
        // ReadInt64 and ReadInt32 respectively to decode the same varints.
        long advanceCode = obj.advanceCode;
        // A zero code is omitted like the other scalars. When merging into an existing record, an
        // unchanged code cannot be reset to zero through this encoding.
        if (advanceCode != 0L)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoWriter.WriteInt64(advanceCode, dest);
        }
        string dotIcon = obj.dotIcon;
        // A null icon writes nothing, so the reader keeps whatever icon the target record already
        // has.
        if (dotIcon != null)
        {
            ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
            ProtoWriter.WriteString(dotIcon, dest);
        }
        // Written last as field 17. The reader dispatches by number, so this order is a
        // convention, not a requirement.
        int luxuryType = obj.luxuryType;
        if (luxuryType != 0)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
            ProtoWriter.WriteInt32(luxuryType, dest);
        }
    }

    /// <summary>
    /// Mirror of the Write above: field numbers 2 to 17 map to the same members, and list fields
    /// append to any existing lists.
    /// </summary>
    private static SpecLuxuryInfo Read(SpecLuxuryInfo obj, ProtoReader reader)
    {
        int field;
        // Same header loop as the other Read. It ends when ReadFieldHeader returns zero at the end
        // of the message.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 2:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // The int32 here matches the WriteInt32 used for field 2 in Write.
                    obj.luxuryGrade = reader.ReadInt32();
                    break;
                case 3:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Names for the weapon slot. Like every list case, it appends to the record's
                    // existing list when there is one.
                    List<string> value1 = obj.weaponStatNameList;
                    List<string> list1 = value1;
                    if (value1 == null)
                    {
                        list1 = new List<string>();
                    }
                    // String lists are never packed on the wire, so only the repeated-header loop
                    // is needed here, unlike the int64 lists.
                    int num1 = field;
                    // Headers 3, 3, 4 add two names, then leave field 4 for the outer loop. A
                    // single occurrence adds exactly one name.
                    do
                    {
                        list1.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num1));
                    // A reference comparison, not a content comparison. Only a list created in
                    // this case is stored back on the record.
                    List<string> list2 = (object)value1 == (object)list1 ? (List<string>)null : list1;
                    if (list2 != null)
                    {
                        obj.weaponStatNameList = list2;
                        break;
                    }
                    break;
                case 4:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Weapon values come from field 4 and are stored as int64, matching WriteInt64
                    // in Write.
                    List<long> value2 = obj.weaponStatValueList;
                    List<long> list3 = value2;
                    if (value2 == null)
                    {
                        list3 = new List<long>();
                    }
                    // Value lists accept both unpacked varints, as Write produces, and a packed
                    // block, so input from other protobuf writers also reads.
                    if (reader.WireType != WireType.String)
                    {
                        // Copies the field number, here 4, so that only further headers for field
                        // 4 extend this list.
                        int num2 = field;
                        do
                            list3.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        // Enters the packed block for field 4. StartSubItem and EndSubItem bracket
                        // the reads so that the outer message boundary is restored afterwards.
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list3.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list4 = (object)value2 == (object)list3 ? (List<long>)null : list3;
                    if (list4 != null)
                    {
                        obj.weaponStatValueList = list4;
                        break;
                    }
                    break;
                case 5:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Armor names from field 5, appended in wire order. Their index pairing with
                    // armorStatValueList depends on Write having written both lists in matching
                    // order.
                    List<string> value3 = obj.armorStatNameList;
                    List<string> list5 = value3;
                    if (value3 == null)
                    {
                        list5 = new List<string>();
                    }
                    int num3 = field;
                    do
                    {
                        list5.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num3));
                    List<string> list6 = (object)value3 == (object)list5 ? (List<string>)null : list5;
                    if (list6 != null)
                    {
                        obj.armorStatNameList = list6;
                        break;
                    }
                    break;
                case 6:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Armor values from field 6, with both packed and unpacked forms accepted.
                    List<long> value4 = obj.armorStatValueList;
                    List<long> list7 = value4;
                    if (value4 == null)
                    {
                        list7 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num2 = field;
                        do
                            list7.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list7.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list8 = (object)value4 == (object)list7 ? (List<long>)null : list7;
                    if (list8 != null)
                    {
                        obj.armorStatValueList = list8;
                        break;
                    }
                    break;
                case 7:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Cloak names from field 7, read with the repeated-header loop only.
                    List<string> value5 = obj.cloakStatNameList;
                    List<string> list9 = value5;
                    if (value5 == null)
                    {
                        list9 = new List<string>();
                    }
                    int num4 = field;
                    do
                    {
                        list9.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num4));
                    List<string> list10 = (object)value5 == (object)list9 ? (List<string>)null : list9;
                    if (list10 != null)
                    {
                        obj.cloakStatNameList = list10;
                        break;
                    }
                    break;
                case 8:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Cloak values from field 8. The identity check after reading decides whether
                    // a new list is attached.
                    List<long> value6 = obj.cloakStatValueList;
                    List<long> list11 = value6;
                    if (value6 == null)
                    {
                        list11 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num2 = field;
                        do
                            list11.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list11.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list12 = (object)value6 == (object)list11 ? (List<long>)null : list11;
                    if (list12 != null)
                    {
                        obj.cloakStatValueList = list12;
                        break;
                    }
                    break;
                case 9:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Helmet names from field 9.
                    List<string> value7 = obj.helmetStatNameList;
                    List<string> list13 = value7;
                    if (value7 == null)
                    {
                        list13 = new List<string>();
                    }
                    int num5 = field;
                    do
                    {
                        list13.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num5));
                    List<string> list14 = (object)value7 == (object)list13 ? (List<string>)null : list13;
                    if (list14 != null)
                    {
                        obj.helmetStatNameList = list14;
                        break;
                    }
                    break;
                case 10:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Helmet values from field 10. Values from several separate runs of field 10
                    // in one message all end up in one list.
                    List<long> value8 = obj.helmetStatValueList;
                    List<long> list15 = value8;
                    if (value8 == null)
                    {
                        list15 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num2 = field;
                        do
                            list15.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list15.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list16 = (object)value8 == (object)list15 ? (List<long>)null : list15;
                    if (list16 != null)
                    {
                        obj.helmetStatValueList = list16;
                        break;
                    }
                    break;
                case 11:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Glove names from field 11.
                    List<string> value9 = obj.gloveStatNameList;
                    List<string> list17 = value9;
                    if (value9 == null)
                    {
                        list17 = new List<string>();
                    }
                    int num6 = field;
                    do
                    {
                        list17.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num6));
                    List<string> list18 = (object)value9 == (object)list17 ? (List<string>)null : list17;
                    if (list18 != null)
                    {
                        obj.gloveStatNameList = list18;
                        break;
                    }
                    break;
                case 12:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Glove values from field 12.
                    List<long> value10 = obj.gloveStatValueList;
                    List<long> list19 = value10;
                    if (value10 == null)
                    {
                        list19 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num2 = field;
                        do
                            list19.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list19.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list20 = (object)value10 == (object)list19 ? (List<long>)null : list19;
                    if (list20 != null)
                    {
                        obj.gloveStatValueList = list20;
                        break;
                    }
                    break;
                case 13:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Boots names from field 13.
                    List<string> value11 = obj.bootsStatNameList;
                    List<string> list21 = value11;
                    if (value11 == null)
                    {
                        list21 = new List<string>();
                    }
                    int num7 = field;
                    do
                    {
                        list21.Add(reader.ReadString());
                    }
                    while (reader.TryReadFieldHeader(num7));
                    List<string> list22 = (object)value11 == (object)list21 ? (List<string>)null : list21;
                    if (list22 != null)
                    {
                        obj.bootsStatNameList = list22;
                        break;
                    }
                    break;
                case 14:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Boots values from field 14, the last list field in this mapping.
                    List<long> value12 = obj.bootsStatValueList;
                    List<long> list23 = value12;
                    if (value12 == null)
                    {
                        list23 = new List<long>();
                    }
                    if (reader.WireType != WireType.String)
                    {
                        int num2 = field;
                        do
                            list23.Add(reader.ReadInt64());
                        while (reader.TryReadFieldHeader(num2));
                    }
                    else
                    {
                        SubItemToken subItem = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            list23.Add(reader.ReadInt64());
                        ProtoReader.EndSubItem(subItem, reader);
                    }
                    List<long> list24 = (object)value12 == (object)list23 ? (List<long>)null : list23;
                    if (list24 != null)
                    {
                        obj.bootsStatValueList = list24;
                        break;
                    }
                    break;
                case 15:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Unlike the string fields, numeric fields always overwrite, so a later
                    // occurrence of the same field number wins.
                    long num8 = reader.ReadInt64();
                    // Stored as int64, so a code written with WriteInt64 for field 15 reads back
                    // unchanged even when it exceeds the int32 range.
                    obj.advanceCode = num8;
                    break;
                case 16:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // A null string leaves dotIcon as it was, so an existing icon survives unless
                    // field 16 carries a value.
                    string str = reader.ReadString();
                    if (str != null)
                    {
                        obj.dotIcon = str;
                        break;
                    }
                    break;
                case 17:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Field 17 is read as int32, matching WriteInt32 for luxuryType in Write.
                    obj.luxuryType = reader.ReadInt32();
                    break;
                default:
                    if (obj == null)
                    {
                        ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
                    }
                    // Covers field 1, which Write never emits, and any number above 17. Their
                    // bytes are consumed and then discarded.
                    reader.SkipField();
                    break;
            }
        }
        // An empty message with no record passed in still produces a new SpecLuxuryInfo, with
        // numbers at zero and strings and lists null.
        if (obj == null)
        {
            ProtoReader.NoteObject((object)(obj = new SpecLuxuryInfo()), reader);
        }
        return obj;
    }
}
