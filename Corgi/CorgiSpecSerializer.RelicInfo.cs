/*
 * Converts relic and exploration spec records into protocol buffers bytes through protobuf-net's
 * low-level ProtoWriter, and rebuilds relic records from such bytes with ProtoReader. Each Write
 * walks the record's members in ascending field number and emits a header and a value only for
 * members that differ from their default. Every enum passes through an explicit switch, so only
 * listed numbers reach the stream, and each list element is written as its own unpacked entry. The
 * relic Read loops over field headers and dispatches on the field number. It creates and registers
 * the instance on first use, accepts lists in packed or unpacked form, and skips unknown fields.
 * The methods keep no state of their own and everything flows through the writer or reader the
 * caller passes in, so the relic Write and Read stay compatible only while their field numbers and
 * enum sets match.
 */
using Corgi;
using Corgi.Spec;
    public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Serializes a relic record field by field. Fields holding their default (null string or
        /// list, zero number or enum, false flag) are omitted, so on reading they simply keep
        /// whatever the freshly constructed instance holds. Field numbers start at 2; changing any
        /// number or wire type breaks existing data.
        /// </summary>
        static void Write(global::Corgi.Spec.SpecRelicInfo instance, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is supported; a derived instance would lose its extra members,
            // so it is rejected rather than silently truncated.
            if (((object)instance).GetType() != typeof(global::Corgi.Spec.SpecRelicInfo))
            {
                // This is reached only for a derived instance. A null instance already fails with
                // a NullReferenceException in the GetType call of the condition, so callers must
                // pass a non-null record and nothing is written for null.
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecRelicInfo), ((object)instance).GetType());
            }
            {
                // The header key is the field number shifted left three bits, combined with the
                // wire type, so field 2 with the String wire type gives (2 << 3) | 2 = 18, one
                // byte 0x12.
                string value = instance.iconName;
                if (value != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    // The string goes out as a varint length followed by its UTF-8 bytes, so an
                    // icon name "abc" becomes 12 03 61 62 63 together with the header, and an
                    // empty string becomes 12 00.
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                // The equip type uses field 3 with the Variant wire type, giving header byte (3 <<
                // 3) | 0 = 0x18.
                global::Corgi.EquipType value = instance.equipType;
                // Zero is treated as the default and never written, which is why the case for 0
                // below cannot be reached from here. A relic with equip type 0 round-trips because
                // the reader leaves the field at its initial value.
                if (value != (global::Corgi.EquipType)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    // Only values with a matching case are written; any other numeric value stored
                    // in the enum throws, so adding an enum member also requires adding a case
                    // here and in Read.
                    switch (value)
                    {
                        // Each case writes the very number it matched, so the wire value equals
                        // the enum's numeric value; for example, equip type 7 produces the two
                        // bytes 18 07.
                        case (global::Corgi.EquipType)0:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)1:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)2:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)3:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)4:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)5:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(5)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)6:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(6)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)7:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(7)), writer);
                                break;
                            }
                        case (global::Corgi.EquipType)8:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(8)), writer);
                                break;
                            }
                        default:
                            {
                                // Writing stops with an exception after the field header has been
                                // emitted, so the output stream is left incomplete and should not
                                // be used.
                                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                                break;
                            }
                    }
                }
            }
            {
                // The relic type is field 4, with header byte 0x20. Only the numbers 1 to 4 can
                // reach the output here, because 0 is filtered out by the default check and
                // anything above 4 lands in the throwing branch.
                global::Corgi.RelicType value = instance.relicType;
                if (value != (global::Corgi.RelicType)0)
                {
                    // The header is emitted before the switch checks the value, so an unlisted
                    // relic type throws only after field 4's key is already in the writer.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                    switch (value)
                    {
                        case (global::Corgi.RelicType)0:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                                break;
                            }
                        case (global::Corgi.RelicType)1:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                                break;
                            }
                        case (global::Corgi.RelicType)2:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                                break;
                            }
                        case (global::Corgi.RelicType)3:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                                break;
                            }
                        case (global::Corgi.RelicType)4:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), writer);
                                break;
                            }
                        default:
                            {
                                // For example, a relic type holding 5 ends up here and no value
                                // byte follows the header written above.
                                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                                break;
                            }
                    }
                }
            }
            {
                // The equip grade is field 5, with header byte 0x28. The values that can actually
                // be written are 1 to 5, and each produces a single value byte, such as 28 03 for
                // grade 3.
                global::Corgi.EquipGrade value = instance.equipGrade;
                if (value != (global::Corgi.EquipGrade)0)
                {
                    // As with the other enums, the number written is the enum's own numeric value,
                    // so renumbering an EquipGrade member changes what existing data decodes to.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    switch (value)
                    {
                        case (global::Corgi.EquipGrade)0:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                                break;
                            }
                        case (global::Corgi.EquipGrade)1:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                                break;
                            }
                        case (global::Corgi.EquipGrade)2:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                                break;
                            }
                        case (global::Corgi.EquipGrade)3:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                                break;
                            }
                        case (global::Corgi.EquipGrade)4:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), writer);
                                break;
                            }
                        case (global::Corgi.EquipGrade)5:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(5)), writer);
                                break;
                            }
                        default:
                            {
                                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                                break;
                            }
                    }
                }
            }
            {
                // The allowed values are 0 through 16 plus 99; anything in between, such as 17 or
                // 50, throws on both write and read.
                global::Corgi.CharacterType value = instance.enableCharType;
                // The character type is field 6, with header byte 0x30. Since every accepted value
                // is below 128, the value always fits in one varint byte.
                if (value != (global::Corgi.CharacterType)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    switch (value)
                    {
                        case (global::Corgi.CharacterType)0:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)1:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)2:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)3:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)4:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)5:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(5)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)6:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(6)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)7:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(7)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)8:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(8)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)9:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(9)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)10:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(10)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)11:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(11)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)12:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(12)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)13:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(13)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)14:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(14)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)15:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(15)), writer);
                                break;
                            }
                        case (global::Corgi.CharacterType)16:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(16)), writer);
                                break;
                            }
                        // This is the only non-contiguous member accepted. Its number is written
                        // unchanged rather than packed next to 16, so 99 becomes 30 63 on the wire
                        // and the reader must map 99 back explicitly.
                        case (global::Corgi.CharacterType)99:
                            {
                                global::ProtoBuf.ProtoWriter.WriteInt32(((int)(99)), writer);
                                break;
                            }
                        default:
                            {
                                // A character type of 17 or 50 reaches this branch after header
                                // 0x30 has been written.
                                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                                break;
                            }
                    }
                }
            }
            {
                // The broadcasting flag is field 7, with header byte 0x38, and a true value is
                // written as 38 01.
                bool value = instance.broadcastingItem;
                // A false flag produces no bytes, so only true is ever present in the stream.
                if (value != (bool)false)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                // The enhancement limit is field 8, with header byte 0x40. A value of 300 becomes
                // 40 AC 02, because the low seven bits 0x2C get the continuation bit to form 0xAC
                // and the remaining bits give 02. A negative limit is sign-extended and takes ten
                // value bytes.
                int value = instance.maxEnhance;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // Each element gets its own header for field 9, unpacked; an empty list and a null
                // list both write nothing and cannot be told apart after reading.
                global::System.Collections.Generic.List<long> value = instance.relicSkillByLevels;
                // A null list is skipped entirely. The loop goes through List's own enumerator, so
                // changing the list from elsewhere while it is being written makes MoveNext throw
                // InvalidOperationException.
                if (value != null)
                {
                    global::System.Collections.Generic.List<long> list = value;
                    using (global::System.Collections.Generic.List<long>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            // For a skill list [5, 300], the output is 48 05 48 AC 02, because
                            // field 9 with the Variant wire type gives key 0x48 and that key is
                            // repeated before every element.
                            long item = enumerator.Current;
                            // Written as a plain varint, so negative values take the full ten
                            // bytes each.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                            global::ProtoBuf.ProtoWriter.WriteInt64(item, writer);
                        }
                    }
                }
            }
            {
                // Element order is preserved, so position in this list corresponds to position in
                // the data; an empty list is omitted just like null.
                global::System.Collections.Generic.List<int> value = instance.useCountByLevels;
                // The use-count list is field 10, with key 0x50.
                if (value != null)
                {
                    global::System.Collections.Generic.List<int> list = value;
                    using (global::System.Collections.Generic.List<int>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            int item = enumerator.Current;
                            // The list [1, 2, 3] is written as 50 01 50 02 50 03, which is six
                            // bytes. The reader also accepts the packed form of the same values,
                            // 52 03 01 02 03.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                            // Counts are 32-bit, so they go through WriteInt32; a negative count
                            // is sign-extended and takes ten bytes, just as on field 9.
                            global::ProtoBuf.ProtoWriter.WriteInt32(item, writer);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Populates an existing instance or creates one when null is passed. Reading loops until
        /// the header reader returns zero or less, which marks the end of this message. Fields may
        /// appear in any order, and a repeated scalar field overwrites the earlier value.
        /// </summary>
        static global::Corgi.Spec.SpecRelicInfo Read(global::Corgi.Spec.SpecRelicInfo instance, global::ProtoBuf.ProtoReader reader)
        {
            // Holds the field number of the header just read. The wire type of that header is kept
            // by the reader itself and consulted by the list cases below.
            int num;
            // ReadFieldHeader consumes one key and returns its field number. For example, the
            // bytes 18 07 yield 3 here, and the following ReadInt32 in case 3 then consumes the
            // 07.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                // Dispatch uses only the field number, so each case must use the same number that
                // Write assigned to the member it fills.
                switch (num)
                {
                    case 2:
                        {
                            // Creation is deferred until the first field so that an instance
                            // passed in by the caller is filled rather than replaced; the new
                            // object is registered with the reader right after construction.
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // The string is read as a varint length followed by that many bytes. A
                            // zero length gives an empty string, which is not null and therefore
                            // is assigned.
                            string value = reader.ReadString();
                            // A null string leaves any existing icon name unchanged.
                            if (value != null)
                            {
                                // If field 2 occurs twice, the later name replaces the earlier
                                // one.
                                instance.iconName = value;
                            }
                            break;
                        }
                    case 3:
                        {
                            // Every case repeats the same null check because any field may arrive
                            // first. Whichever field comes first creates the object, and later
                            // cases find it already set.
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // The raw varint is read as an int before any enum mapping, so a
                            // ten-byte negative value arrives here as a negative int and falls
                            // into the throwing default.
                            int value = reader.ReadInt32();
                            // The numeric value is mapped only to declared members; an unknown
                            // number throws instead of storing an undefined enum value, so newer
                            // data with extra members cannot be read by this code.
                            switch (value)
                            {
                                // Zero is never written for this field, but when it does appear it
                                // is stored explicitly and overwrites whatever equip type the
                                // instance held.
                                case 0:
                                    instance.equipType = (global::Corgi.EquipType)0;
                                    break;
                                case 1:
                                    instance.equipType = (global::Corgi.EquipType)1;
                                    break;
                                case 2:
                                    instance.equipType = (global::Corgi.EquipType)2;
                                    break;
                                case 3:
                                    instance.equipType = (global::Corgi.EquipType)3;
                                    break;
                                case 4:
                                    instance.equipType = (global::Corgi.EquipType)4;
                                    break;
                                case 5:
                                    instance.equipType = (global::Corgi.EquipType)5;
                                    break;
                                case 6:
                                    instance.equipType = (global::Corgi.EquipType)6;
                                    break;
                                case 7:
                                    instance.equipType = (global::Corgi.EquipType)7;
                                    break;
                                case 8:
                                    instance.equipType = (global::Corgi.EquipType)8;
                                    break;
                                default:
                                    // If the caller passed in its own instance, any fields read
                                    // before this point have already been assigned to it when the
                                    // exception propagates.
                                    reader.ThrowEnumException(typeof(global::Corgi.EquipType), value);
                                    break;
                            }
                            break;
                        }
                    case 4:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            int value = reader.ReadInt32();
                            // The accepted relic types are 0 to 4, matching the writer, so reading
                            // 5 throws through the default branch below.
                            switch (value)
                            {
                                case 0:
                                    instance.relicType = (global::Corgi.RelicType)0;
                                    break;
                                case 1:
                                    instance.relicType = (global::Corgi.RelicType)1;
                                    break;
                                case 2:
                                    instance.relicType = (global::Corgi.RelicType)2;
                                    break;
                                case 3:
                                    instance.relicType = (global::Corgi.RelicType)3;
                                    break;
                                case 4:
                                    instance.relicType = (global::Corgi.RelicType)4;
                                    break;
                                default:
                                    // After this exception no later field of the message is read,
                                    // and the lists and scalars after the bad field keep their
                                    // earlier values.
                                    reader.ThrowEnumException(typeof(global::Corgi.RelicType), value);
                                    break;
                            }
                            break;
                        }
                    case 5:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            int value = reader.ReadInt32();
                            // The equip grade accepts 0 to 5, matching the writer's switch, so 6
                            // or a negative grade throws.
                            switch (value)
                            {
                                case 0:
                                    instance.equipGrade = (global::Corgi.EquipGrade)0;
                                    break;
                                case 1:
                                    instance.equipGrade = (global::Corgi.EquipGrade)1;
                                    break;
                                case 2:
                                    instance.equipGrade = (global::Corgi.EquipGrade)2;
                                    break;
                                case 3:
                                    instance.equipGrade = (global::Corgi.EquipGrade)3;
                                    break;
                                case 4:
                                    instance.equipGrade = (global::Corgi.EquipGrade)4;
                                    break;
                                case 5:
                                    instance.equipGrade = (global::Corgi.EquipGrade)5;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(global::Corgi.EquipGrade), value);
                                    break;
                            }
                            break;
                        }
                    case 6:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // Mirrors the writer's accepted set, 0 to 16 and 99; a value of 0 read
                            // from the stream is accepted even though the writer never emits it.
                            int value = reader.ReadInt32();
                            // For example, the bytes 30 63 decode to field 6 with the value 99,
                            // which is matched explicitly further down.
                            switch (value)
                            {
                                case 0:
                                    instance.enableCharType = (global::Corgi.CharacterType)0;
                                    break;
                                case 1:
                                    instance.enableCharType = (global::Corgi.CharacterType)1;
                                    break;
                                case 2:
                                    instance.enableCharType = (global::Corgi.CharacterType)2;
                                    break;
                                case 3:
                                    instance.enableCharType = (global::Corgi.CharacterType)3;
                                    break;
                                case 4:
                                    instance.enableCharType = (global::Corgi.CharacterType)4;
                                    break;
                                case 5:
                                    instance.enableCharType = (global::Corgi.CharacterType)5;
                                    break;
                                case 6:
                                    instance.enableCharType = (global::Corgi.CharacterType)6;
                                    break;
                                case 7:
                                    instance.enableCharType = (global::Corgi.CharacterType)7;
                                    break;
                                case 8:
                                    instance.enableCharType = (global::Corgi.CharacterType)8;
                                    break;
                                case 9:
                                    instance.enableCharType = (global::Corgi.CharacterType)9;
                                    break;
                                case 10:
                                    instance.enableCharType = (global::Corgi.CharacterType)10;
                                    break;
                                case 11:
                                    instance.enableCharType = (global::Corgi.CharacterType)11;
                                    break;
                                case 12:
                                    instance.enableCharType = (global::Corgi.CharacterType)12;
                                    break;
                                case 13:
                                    instance.enableCharType = (global::Corgi.CharacterType)13;
                                    break;
                                case 14:
                                    instance.enableCharType = (global::Corgi.CharacterType)14;
                                    break;
                                case 15:
                                    instance.enableCharType = (global::Corgi.CharacterType)15;
                                    break;
                                case 16:
                                    instance.enableCharType = (global::Corgi.CharacterType)16;
                                    break;
                                // This case is the counterpart of the writer's case 99. Without
                                // it, data holding character type 99 would throw on reading.
                                case 99:
                                    instance.enableCharType = (global::Corgi.CharacterType)99;
                                    break;
                                default:
                                    // Any value outside 0 to 16 and 99, such as 17, reaches this
                                    // branch.
                                    reader.ThrowEnumException(typeof(global::Corgi.CharacterType), value);
                                    break;
                            }
                            break;
                        }
                    case 7:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // The flag is assigned whatever was read, including false, so an
                            // explicit false in the stream clears a true that the instance already
                            // held.
                            bool value = reader.ReadBoolean();
                            instance.broadcastingItem = value;
                            break;
                        }
                    case 8:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // Zero and negative values are stored as read. If field 8 appears more
                            // than once, the last value is the one kept.
                            int value = reader.ReadInt32();
                            instance.maxEnhance = value;
                            break;
                        }
                    case 9:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // Starts from the instance's current list, so that values read here
                            // extend any list the caller or an earlier occurrence of field 9
                            // already provided.
                            global::System.Collections.Generic.List<long> list = instance.relicSkillByLevels;
                            global::System.Collections.Generic.List<long> existing = list;
                            // A new list is created only when the instance has none, and the check
                            // after the reading branches decides whether it has to be stored.
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<long>();
                            }
                            // A repeated numeric field can arrive either packed (one
                            // length-delimited block of varints) or unpacked (one header per
                            // element); both forms are accepted here even though Write always
                            // emits the unpacked form.
                            if (reader.WireType == global::ProtoBuf.WireType.String)
                            {
                                // Field 9 in packed form has key (9 << 3) | 2 = 0x4A. StartSubItem
                                // reads the length prefix and limits reading to that block, so 4A
                                // 02 05 06 adds 5 and then 6.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) list.Add(reader.ReadInt64());
                                // Closes the length-limited block and returns reading to the
                                // enclosing message, which must happen before the next field
                                // header is read.
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            }
                            else
                            {
                                // The number is captured so that TryReadFieldHeader consumes a
                                // following key only when it repeats this field. For example, with
                                // 48 05 48 06 50 01 the values 5 and 6 are read here, and the 0x50
                                // key is left for the outer loop, which sends it to case 10.
                                var fieldNumber = reader.FieldNumber;
                                // The first value's header was already consumed by
                                // ReadFieldHeader, so the loop reads a value before checking for
                                // another header with the same field number; consecutive entries
                                // are gathered in one pass.
                                do list.Add(reader.ReadInt64()); while (reader.TryReadFieldHeader(fieldNumber));
                            }
                            // Only assign back when a new list was created; if the field already
                            // held a list, items were appended to it in place and reassigning is
                            // unnecessary. Repeated field 9 occurrences therefore accumulate into
                            // the same list rather than replacing it.
                            existing = (existing == list ? null : list);
                            // For example, if the instance had no skill list, existing was null
                            // and list is new, so the comparison fails and the new list is stored.
                            // If the instance already had [7], both variables point to it,
                            // existing becomes null and the list now holding [7, 5] is left in
                            // place.
                            if (existing != null)
                            {
                                instance.relicSkillByLevels = existing;
                            }
                            break;
                        }
                    case 10:
                        {
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            // As with field 9, values are appended to the list already on the
                            // instance when there is one.
                            global::System.Collections.Generic.List<int> list = instance.useCountByLevels;
                            global::System.Collections.Generic.List<int> existing = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<int>();
                            }
                            // Accepts both packed and unpacked encodings of field 10, so data
                            // produced by a packing writer still reads back into the same list.
                            if (reader.WireType == global::ProtoBuf.WireType.String)
                            {
                                // The packed form of field 10 has key 0x52. For example, 52 03 01
                                // 02 03 adds 1, 2 and 3 from one block, which is the same result
                                // as the writer's unpacked 50 01 50 02 50 03.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) list.Add(reader.ReadInt32());
                                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            }
                            else
                            {
                                // A mix of forms is also handled, because each occurrence of field
                                // 10 enters this case on its own and appends to the same list.
                                var fieldNumber = reader.FieldNumber;
                                // Reads the current value first because its header is already
                                // consumed, then keeps taking values while the next header repeats
                                // field 10.
                                do list.Add(reader.ReadInt32()); while (reader.TryReadFieldHeader(fieldNumber));
                            }
                            // Same rule as the skill list: a list that already existed on the
                            // instance is extended in place, so several field 10 runs in one
                            // stream concatenate instead of overwriting each other.
                            existing = (existing == list ? null : list);
                            // For example, an instance holding [9] that reads 50 01 ends with [9,
                            // 1] in the same list object, and no assignment takes place.
                            if (existing != null)
                            {
                                instance.useCountByLevels = existing;
                            }
                            break;
                        }
                    // Unknown field numbers, including field 1 which neither record writes, are
                    // skipped so data with extra fields still loads.
                    default:
                        {
                            // Even an unknown field creates the instance, so a message made only
                            // of unknown fields still returns the created object. SkipField
                            // consumes the value according to the wire type recorded by the
                            // header; for the String wire type, that means the length prefix and
                            // the bytes it counts.
                            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                            reader.SkipField();
                            break;
                        }
                }
            }
            // An empty message still yields a non-null instance with all defaults.
            if (instance == null) { instance = new global::Corgi.Spec.SpecRelicInfo(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
            // Returns the caller's instance when one was passed in, and otherwise the one created
            // during reading or just above.
            return instance;
        }
        /// <summary>
        /// Serializes an exploration record. Scalars equal to zero and null strings or lists are
        /// left out. Reward amounts 1 to 3 use fields 8 to 10 and their ratio lists use fields 11
        /// to 13; gold comes last as field 15 even though the icon, field 14, is written before it.
        /// </summary>
        static void Write(global::Corgi.Spec.SpecExploreInfo instance, global::ProtoBuf.ProtoWriter writer)
        {
            // Subtypes are refused so the written bytes always describe exactly this record's
            // members.
            if (((object)instance).GetType() != typeof(global::Corgi.Spec.SpecExploreInfo))
            {
                // As with the relic record, a null instance fails earlier in the GetType call of
                // the condition, so nothing is written for it.
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecExploreInfo), ((object)instance).GetType());
            }
            {
                // The exploration level is field 2 with the Variant wire type, giving header byte
                // 0x10, so level 12 becomes 10 0C. In the exploration record, field 2 is an int,
                // whereas the relic record uses field 2 for a string.
                int value = instance.exploreLevel;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // The stamina is field 3, with header byte 0x18, and a negative value takes ten
                // value bytes.
                int value = instance.exploreStamina;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // The time is field 4, with header byte 0x20. The int is written as it stands,
                // with no unit conversion.
                int value = instance.exploreTime;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // The instant gem value is field 5, with header byte 0x28.
                int value = instance.exploreInstantGem;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // The experience value is field 6, with header byte 0x30.
                int value = instance.exploreExp;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // Each reward set entry is written as its own field 7 element; the list order is
                // the order on reading.
                global::System.Collections.Generic.List<long> value = instance.exploreRewardSet;
                // A null set writes nothing, while an empty set also writes nothing, so no
                // difference between the two survives in the bytes.
                if (value != null)
                {
                    global::System.Collections.Generic.List<long> list = value;
                    using (global::System.Collections.Generic.List<long>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            long item = enumerator.Current;
                            // Field 7 has key 0x38. A reward set [1001] becomes 38 E9 07, because
                            // the low seven bits of 1001 are 0x69 and get the continuation bit to
                            // form 0xE9, and the remaining bits give 07.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                            global::ProtoBuf.ProtoWriter.WriteInt64(item, writer);
                        }
                    }
                }
            }
            {
                // Reward amount 1 is field 8, with header byte 0x40, and a zero amount is left
                // out.
                int value = instance.exploreRewardAmount1;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // Reward amount 2 is field 9, with header byte 0x48.
                int value = instance.exploreRewardAmount2;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // Reward amount 3 is field 10, with header byte 0x50.
                int value = instance.exploreRewardAmount3;
                if (value != (int)0)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                // Ratio lists are independent repeated fields; nothing here requires them to have
                // the same length as the reward set or each other.
                global::System.Collections.Generic.List<long> value = instance.exploreRewardSetRatio1;
                if (value != null)
                {
                    global::System.Collections.Generic.List<long> list = value;
                    using (global::System.Collections.Generic.List<long>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            long item = enumerator.Current;
                            // Field 11 has key 0x58, so a ratio list [30, 70] becomes 58 1E 58 46.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                            global::ProtoBuf.ProtoWriter.WriteInt64(item, writer);
                        }
                    }
                }
            }
            {
                global::System.Collections.Generic.List<long> value = instance.exploreRewardSetRatio2;
                if (value != null)
                {
                    global::System.Collections.Generic.List<long> list = value;
                    using (global::System.Collections.Generic.List<long>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            long item = enumerator.Current;
                            // The second ratio list uses key 0x60 for each element.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                            global::ProtoBuf.ProtoWriter.WriteInt64(item, writer);
                        }
                    }
                }
            }
            {
                global::System.Collections.Generic.List<long> value = instance.exploreRewardSetRatio3;
                if (value != null)
                {
                    global::System.Collections.Generic.List<long> list = value;
                    using (global::System.Collections.Generic.List<long>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            long item = enumerator.Current;
                            // The third ratio list uses key 0x68 for each element.
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                            global::ProtoBuf.ProtoWriter.WriteInt64(item, writer);
                        }
                    }
                }
            }
            {
                // An empty string is still written, because only null is skipped; empty and null
                // therefore differ after a round trip.
                string value = instance.exploreIcon;
                if (value != null)
                {
                    // Field 14 with the String wire type gives key (14 << 3) | 2 = 0x72.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                int value = instance.exploreGold;
                if (value != (int)0)
                {
                    // Field 15 gives key (15 << 3) | 0 = 0x78, which is the largest field number
                    // whose key still fits in one byte; a field 16 would need a two-byte key.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
    }
