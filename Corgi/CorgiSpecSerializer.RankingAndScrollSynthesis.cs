/*
 * Converts several game spec records to and from the protobuf wire format, using protobuf-net's
 * ProtoReader and ProtoWriter through static Read and Write overloads on the serializer model.
 * Each Read loops over field headers and builds the target object only when the caller passed
 * null. It registers that object with the reader, then fills or appends to its members and skips
 * field numbers it does not know. Each Write first rejects subclasses, then emits fields in
 * ascending number starting at 2, leaving out null strings, null lists and zero numbers. Nested
 * list members travel as length-prefixed sub-items through the NestedList<long> Read and Write
 * overloads, bracketed by StartSubItem and EndSubItem calls that must pair up.
 */
using proto = global::ProtoBuf;
using global::System;
using global::System.Collections.Generic;
using global::Corgi;
using global::Corgi.Spec;
public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel {

    /// <summary>
    /// Merges a SpecAbyssBGInfo message into instance, or into a new object when instance is null,
    /// and returns it. Fields 2 and 6 hold int lists that may arrive packed or with one header per
    /// value; fields 3, 4, 5, 7 and 8 hold string lists. Lists already on the instance are appended
    /// to, never cleared, so reading the same bytes twice into one object doubles their contents.
    /// </summary>
    private static global::Corgi.Spec.SpecAbyssBGInfo Read(global::Corgi.Spec.SpecAbyssBGInfo instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader yields 0 once the current message or sub-item has no bytes left,
            // which ends the loop; a positive result is the field number the switch dispatches on.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 2:
                        // The object is built only when the first field arrives, so a
                        // caller-supplied instance is filled in place. NoteObject runs straight
                        // after construction, so the reader knows the object before any of its
                        // members are read.
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // list1 keeps the reference the instance held before reading, so a later
                        // comparison can tell whether a fresh list was made and has to be stored
                        // back.
                        List<int> list = instance.stageRange;
                        List<int> list1 = list;
                        if(list == null)
                            list = new List<int>();
                        // A String wire type marks packed encoding, which is one length-prefixed
                        // block of varints. Any other wire type means each element carries its own
                        // header.
                        if (source.WireType != proto::WireType.String)
                        {
                            // TryReadFieldHeader consumes the next header only when it repeats
                            // this same field number, so a run of adjacent elements is read here
                            // in one pass. A repeat that comes after some other field re-enters
                            // this case and appends to the same list.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // StartSubItem reads the block length and bounds the reader to it.
                            // HasSubValue stays true until those bytes are used up, and EndSubItem
                            // with the same token restores the outer bounds. Example: a 3-byte
                            // block holding varints 1, 2, 3 adds three ints.
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                            list.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
                        }
                        // list2 is the list that now holds the values: either the one the instance
                        // already had or the one created just above.
                        List<int> list2 = list;

                        // Only a newly created list needs storing; an existing list was filled in
                        // place, so the setter is skipped.
                        if (!object.ReferenceEquals(list1, list2)) instance.stageRange = list2;
                        break;
                    case 3:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        List<string> list3 = instance.parts;
                        List<string> list4 = list3;
                        // Strings are length-delimited and cannot be packed, so this field has no
                        // packed branch and every element is read as its own header plus string.
                        if(list3 == null)
                            list3 = new List<string>();
                        {
                            // This is the same adjacent-run reading as for the int lists: each
                            // successful TryReadFieldHeader means another parts string follows
                            // directly.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list3.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        List<string> list5 = list3;

                        if (!object.ReferenceEquals(list4, list5)) instance.parts = list5;
                        break;
                    case 4:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // disableGameObjects uses the same pattern. If field 4 never appears, a
                        // null member stays null, because the list is created only once an element
                        // of this field is being read.
                        List<string> list6 = instance.disableGameObjects;
                        List<string> list7 = list6;
                        if(list6 == null)
                            list6 = new List<string>();
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list6.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        List<string> list8 = list6;

                        if (!object.ReferenceEquals(list7, list8)) instance.disableGameObjects = list8;
                        break;
                    case 5:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // activeGameObjects1, 2 and 3 sit on fields 5, 7 and 8. Each is filled on
                        // its own, so their order on the wire does not matter.
                        List<string> list9 = instance.activeGameObjects1;
                        List<string> list10 = list9;
                        if(list9 == null)
                            list9 = new List<string>();
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list9.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        List<string> list11 = list9;

                        if (!object.ReferenceEquals(list10, list11)) instance.activeGameObjects1 = list11;
                        break;
                    case 6:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // environmentColor mirrors stageRange and accepts both int forms. In an
                        // unpacked run the do-while reads at least one value, because a header for
                        // this field has already been consumed.
                        List<int> list12 = instance.environmentColor;
                        List<int> list13 = list12;
                        if(list12 == null)
                            list12 = new List<int>();
                        if (source.WireType != proto::WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list12.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                            list12.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
                        }
                        List<int> list14 = list12;

                        // The setter is called only when environmentColor was null before this
                        // field was read.
                        if (!object.ReferenceEquals(list13, list14)) instance.environmentColor = list14;
                        break;
                    case 7:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        List<string> list15 = instance.activeGameObjects2;
                        List<string> list16 = list15;
                        if(list15 == null)
                            list15 = new List<string>();
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list15.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        List<string> list17 = list15;

                        if (!object.ReferenceEquals(list16, list17)) instance.activeGameObjects2 = list17;
                        break;
                    case 8:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        List<string> list18 = instance.activeGameObjects3;
                        List<string> list19 = list18;
                        if(list18 == null)
                            list18 = new List<string>();
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list18.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        List<string> list20 = list18;

                        // activeGameObjects3 is stored back only if the list was created here.
                        // Otherwise the existing list simply grew.
                        if (!object.ReferenceEquals(list19, list20)) instance.activeGameObjects3 = list20;
                        break;
                    // Unknown field numbers, field 1 included, are skipped whole, so data carrying
                    // extra fields still reads. The instance is created here too, so a message
                    // holding only unknown fields still yields an object.
                    default:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty message never enters the loop. This block makes sure the method still
            // returns a fresh, registered object rather than null.
            if (instance == null) {
                var created = new global::Corgi.Spec.SpecAbyssBGInfo();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                instance = created;
            }
            return instance;
        }

    /// <summary>
    /// Writes SpecRankingInfo as up to three string fields, numbered 2 to 4. A null string is left
    /// out, so after reading, that member keeps whatever the target object already had; an empty
    /// string is written as a zero-length field and comes back as empty.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecRankingInfo instance, global::ProtoBuf.ProtoWriter dest)
        {
            // An exact type match is required. A subclass instance is passed to
            // ThrowUnexpectedSubtype instead of being written, because this method knows only the
            // base members.
            if(instance.GetType() != typeof(global::Corgi.Spec.SpecRankingInfo))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecRankingInfo), instance.GetType());
            string nameValue = instance.name;
            if(nameValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(2, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(nameValue, dest);
            }
            string rankingValue = instance.ranking;
            if(rankingValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(3, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(rankingValue, dest);
            }
            string rankingRewardValue = instance.rankingReward;
            if(rankingRewardValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(4, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(rankingRewardValue, dest);
            }
        }
    /// <summary>
    /// Reads SpecRankingInfo. Each string field simply overwrites its member, so if a field number
    /// repeats in one message, the last value wins.
    /// </summary>
    private static global::Corgi.Spec.SpecRankingInfo Read(global::Corgi.Spec.SpecRankingInfo instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 2:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // name takes field 2 as written by the matching Write, keeping the two
                        // methods' numbering in step.
                        instance.name = source.ReadString();
                        break;
                    case 3:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // ranking is field 3. A change here must also be made in Write, or values
                        // land in the wrong member.
                        instance.ranking = source.ReadString();
                        break;
                    case 4:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // rankingReward is field 4, the last one Write emits.
                        instance.rankingReward = source.ReadString();
                        break;
                    default:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                var created = new global::Corgi.Spec.SpecRankingInfo();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                instance = created;
            }
            return instance;
        }

    /// <summary>
    /// Writes SpecRankingRewardSetInfo. gold and gem are left out at 0, itemList goes as a nested
    /// sub-item, and the three long lists go unpacked with one header per element, in list order.
    /// An empty list writes nothing, the same as a null one.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecRankingRewardSetInfo instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(global::Corgi.Spec.SpecRankingRewardSetInfo))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecRankingRewardSetInfo), instance.GetType());
            // A gold of 0 writes no field, so reading into a fresh object gives 0, while reading
            // into an existing object keeps its old gold.
            if(instance.gold != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(2, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.gold, dest);
            }
            if(instance.gem != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(3, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.gem, dest);
            }
            global::Corgi.NestedList<long> itemListValue = instance.itemList;
            if (itemListValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(4, proto::WireType.String, dest);
                // StartSubItem opens a length-delimited block and EndSubItem closes it with the
                // same token. The nested NestedList<long> Write must run between the two calls,
                // and they must stay paired.
                var token = proto::ProtoWriter.StartSubItem(itemListValue, dest);
                Write(itemListValue, dest);
                proto::ProtoWriter.EndSubItem(token, dest);
            }
            List<long> skillListValue = instance.skillList;
            // One enumerator variable serves all three loops. Each using block disposes it before
            // the next list reuses the name.
            List<long>.Enumerator enumerator;
            if (skillListValue != null)
            {
                using(enumerator = skillListValue.GetEnumerator())
                    while(enumerator.MoveNext())
                    {
                        // Each element gets its own field-5 header and is written as a varint.
                        // Example: a skillList of {10, 20} writes header 5, then 10, then header
                        // 5, then 20.
                        proto::ProtoWriter.WriteFieldHeader(5, proto::WireType.Variant, dest);
                        proto::ProtoWriter.WriteInt64(enumerator.Current, dest);
                    }
            }
            // equipList is written the same way on field 6, after every skill entry.
            List<long> equipListValue = instance.equipList;
            if (equipListValue != null)
            {
                using(enumerator = equipListValue.GetEnumerator())
                    while(enumerator.MoveNext())
                    {
                        proto::ProtoWriter.WriteFieldHeader(6, proto::WireType.Variant, dest);
                        proto::ProtoWriter.WriteInt64(enumerator.Current, dest);
                    }
            }
            // ticketList comes last on field 7, so the output always orders its fields 2 through
            // 7.
            List<long> ticketListValue = instance.ticketList;
            if (ticketListValue != null)
            {
                using(enumerator = ticketListValue.GetEnumerator())
                    while(enumerator.MoveNext())
                    {
                        proto::ProtoWriter.WriteFieldHeader(7, proto::WireType.Variant, dest);
                        proto::ProtoWriter.WriteInt64(enumerator.Current, dest);
                    }
            }
        }
    /// <summary>
    /// Reads SpecRankingRewardSetInfo. Scalars overwrite, itemList is handed to the nested Read
    /// along with its current value, and the three long lists append. Those lists accept packed or
    /// unpacked form, even though Write emits only the unpacked one.
    /// </summary>
    private static global::Corgi.Spec.SpecRankingRewardSetInfo Read(global::Corgi.Spec.SpecRankingRewardSetInfo instance, global::ProtoBuf.ProtoReader source)
        {
            int num, num1;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 2:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // num1 holds the decoded varint; a later field 2 in the same message
                        // replaces gold again.
                        num1 = source.ReadInt32();
                        instance.gold = num1;
                        break;
                    case 3:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        num1 = source.ReadInt32();
                        instance.gem = num1;
                        break;
                    case 4:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // The current itemList goes to the nested Read so it can be filled in
                        // place. The sub-item bounds stop that Read from running past the nested
                        // block.
                        global::Corgi.NestedList<long> itemListValue = instance.itemList;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::Corgi.NestedList<long> itemList = Read(itemListValue, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // A null result leaves the member untouched; a non-null one is stored on
                        // the instance.
                        if (itemList != null) instance.itemList = itemList;
                        break;
                    case 5:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        List<long> list = instance.skillList;
                        List<long> list1 = list;
                        if(list == null)
                            list = new List<long>();
                        // Both encodings are accepted here. Unpacked input is what Write produces;
                        // packed input is a single length-prefixed run of varints.
                        if (source.WireType != proto::WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                            list.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
                        }
                        List<long> list2 = list;

                        if (!object.ReferenceEquals(list1, list2)) instance.skillList = list2;
                        break;
                    case 6:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // equipList follows skillList exactly, on field 6.
                        List<long> list3 = instance.equipList;
                        List<long> list4 = list3;
                        if(list3 == null)
                            list3 = new List<long>();
                        if (source.WireType != proto::WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list3.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                            list3.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
                        }
                        List<long> list5 = list3;

                        if (!object.ReferenceEquals(list4, list5)) instance.equipList = list5;
                        break;
                    case 7:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // ticketList follows the same steps on field 7.
                        List<long> list6 = instance.ticketList;
                        List<long> list7 = list6;
                        if(list6 == null)
                            list6 = new List<long>();
                        if (source.WireType != proto::WireType.String)
                        {
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                            list6.Add(source.ReadInt64());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                            list6.Add(source.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
                        }
                        List<long> list8 = list6;

                        if (!object.ReferenceEquals(list7, list8)) instance.ticketList = list8;
                        break;
                    default:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                var created = new global::Corgi.Spec.SpecRankingRewardSetInfo();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                instance = created;
            }
            return instance;
        }

    /// <summary>
    /// Writes SpecScrollSynthesisInfo. scrollGrade, scrollCount and synthesisCost are ints left out
    /// at 0, type is a string left out when null, and synthesisList is a nested sub-item on field
    /// 4. Example: grade 3, type null, count 0 and cost 500 write only fields 2 and 6.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecScrollSynthesisInfo instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(global::Corgi.Spec.SpecScrollSynthesisInfo))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecScrollSynthesisInfo), instance.GetType());
            if(instance.scrollGrade != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(2, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.scrollGrade, dest);
            }
            string typeValue = instance.type;
            if(typeValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(3, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(typeValue, dest);
            }
            // synthesisList is skipped when null. Otherwise its bytes are wrapped in a field-4
            // length-delimited block.
            global::Corgi.NestedList<long> synthesisListValue = instance.synthesisList;
            if (synthesisListValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(4, proto::WireType.String, dest);
                var token = proto::ProtoWriter.StartSubItem(synthesisListValue, dest);
                Write(synthesisListValue, dest);
                proto::ProtoWriter.EndSubItem(token, dest);
            }
            // scrollCount goes on field 5, between the nested list and the cost.
            if(instance.scrollCount != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(5, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.scrollCount, dest);
            }
            if(instance.synthesisCost != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(6, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.synthesisCost, dest);
            }
        }
    /// <summary>
    /// Reads SpecScrollSynthesisInfo. The ints and the string overwrite their members, and
    /// synthesisList goes through the nested Read together with its existing value.
    /// </summary>
    private static global::Corgi.Spec.SpecScrollSynthesisInfo Read(global::Corgi.Spec.SpecScrollSynthesisInfo instance, global::ProtoBuf.ProtoReader source)
        {
            int num, num2;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 2:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // num2 holds each decoded int before it is stored; a repeated field 2
                        // overwrites scrollGrade.
                        num2 = source.ReadInt32();
                        instance.scrollGrade = num2;
                        break;
                    case 3:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // type is replaced outright; there is no merging for strings.
                        instance.type = source.ReadString();
                        break;
                    case 4:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        global::Corgi.NestedList<long> synthesisListValue = instance.synthesisList;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The nested Read runs inside the sub-item bounds opened just above, so it
                        // stops at the end of field 4's block.
                        global::Corgi.NestedList<long> synthesisList = Read(synthesisListValue, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // A null result keeps the previous synthesisList.
                        if (synthesisList != null) instance.synthesisList = synthesisList;
                        break;
                    case 5:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // scrollCount takes field 5, the same number Write uses.
                        num2 = source.ReadInt32();
                        instance.scrollCount = num2;
                        break;
                    case 6:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        // synthesisCost takes field 6. A zero that was never written leaves this
                        // member as it was before reading.
                        num2 = source.ReadInt32();
                        instance.synthesisCost = num2;
                        break;
                    default:
                        if (instance == null) {
                            var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            instance = created;
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                var created = new global::Corgi.Spec.SpecScrollSynthesisInfo();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                instance = created;
            }
            return instance;
        }
    
    
    /// <summary>
    /// Writes SpecJewelInfo: slot and iconName as strings on fields 2 and 7, containedSkill as
    /// unpacked longs on 3, containedSkillRatio as unpacked ints on 4, jewelFusionCost on 5 when
    /// nonzero, and equipType on 6 as a fixed integer code.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecJewelInfo instance, global::ProtoBuf.ProtoWriter dest)
        {
            if(instance.GetType() != typeof(global::Corgi.Spec.SpecJewelInfo))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecJewelInfo), instance.GetType());
            // slot is left out when null and otherwise written first, on field 2.
            string slotValue = instance.slot;
            if(slotValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(2, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(slotValue, dest);
            }
            // Each containedSkill entry gets its own field-3 header and is written as a 64-bit
            // varint.
            List<long> containedSkillValue = instance.containedSkill;
            if (containedSkillValue != null)
            {
                using(List<long>.Enumerator enumerator = containedSkillValue.GetEnumerator())
                    while(enumerator.MoveNext())
                    {
                        proto::ProtoWriter.WriteFieldHeader(3, proto::WireType.Variant, dest);
                        proto::ProtoWriter.WriteInt64(enumerator.Current, dest);
                    }
            }
            // containedSkillRatio is written after all containedSkill entries. The two lists are
            // written independently, each in its own order.
            List<int> containedSkillRatioValue = instance.containedSkillRatio;
            if (containedSkillRatioValue != null)
            {
                using(List<int>.Enumerator enumerator1 = containedSkillRatioValue.GetEnumerator())
                    while(enumerator1.MoveNext())
                    {
                        proto::ProtoWriter.WriteFieldHeader(4, proto::WireType.Variant, dest);
                        proto::ProtoWriter.WriteInt32(enumerator1.Current, dest);
                    }
            }
            // jewelFusionCost is left out at 0, so a reader that sees no field 5 keeps the
            // target's existing value.
            if(instance.jewelFusionCost != 0)
            {
                proto::ProtoWriter.WriteFieldHeader(5, proto::WireType.Variant, dest);
                proto::ProtoWriter.WriteInt32(instance.jewelFusionCost, dest);
            }
            // Weapon is treated as the default and never written, so a reader that finds no field 6
            // keeps whatever equipType the instance already had. The member's default must stay
            // Weapon, or Weapon values will not round-trip.
            if(instance.equipType != global::Corgi.EquipType.Weapon)
            {
                proto::ProtoWriter.WriteFieldHeader(6, proto::WireType.Variant, dest);
                // The switch fixes the wire code for each named member; for example, Helmet is
                // sent as 4 and Relic as 8. The codes therefore come from this switch, not from
                // how the enum numbers its members. Any value outside the named members reaches
                // ThrowEnumException instead of being written.
                switch (instance.equipType)
                {

                    case global::Corgi.EquipType.Weapon:
                        proto::ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::Corgi.EquipType.Armor:
                        proto::ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::Corgi.EquipType.Cloak:
                        proto::ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::Corgi.EquipType.Trinket:
                        proto::ProtoWriter.WriteInt32(3, dest);
                        break;
                    case global::Corgi.EquipType.Helmet:
                        proto::ProtoWriter.WriteInt32(4, dest);
                        break;
                    case global::Corgi.EquipType.Glove:
                        proto::ProtoWriter.WriteInt32(5, dest);
                        break;
                    case global::Corgi.EquipType.Boots:
                        proto::ProtoWriter.WriteInt32(6, dest);
                        break;
                    case global::Corgi.EquipType.HonorFlag:
                        proto::ProtoWriter.WriteInt32(7, dest);
                        break;
                    case global::Corgi.EquipType.Relic:
                        proto::ProtoWriter.WriteInt32(8, dest);
                        break;
                    default:
                        proto::ProtoWriter.ThrowEnumException(dest, instance.equipType);
                        break;
                }
            }
            // iconName is the last field, number 7, and is left out when null.
            string iconNameValue = instance.iconName;
            if(iconNameValue != null)
            {
                proto::ProtoWriter.WriteFieldHeader(7, proto::WireType.String, dest);
                proto::ProtoWriter.WriteString(iconNameValue, dest);
            }
        }
}
