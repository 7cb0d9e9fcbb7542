public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads one SpecEquipGradeInfo from the reader, filling the passed obj or creating one if it
    /// is null, and returns it. It loops over field headers until ReadFieldHeader returns zero or
    /// less, then handles each field number by its own case.
    /// </summary>
    private static Corgi.Spec.SpecEquipGradeInfo Read(
        global::Corgi.Spec.SpecEquipGradeInfo obj,
        global::ProtoBuf.ProtoReader reader)
    {
        // Declared outside the loop, so grade keeps the last value that passed the range check
        // below across all fields of the message.
        var grade = default(global::Corgi.EquipGrade);
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // Shared by the two repeated-integer cases, 9 and 10, each of which points it at its
            // own target list.
            global::System.Collections.Generic.List<int>? arr;
            switch (field)
            {
                case 2:
                    {
                        // Every case creates obj before reading its value, and the new instance is
                        // passed to NoteObject with the reader, so the object exists from the
                        // first field on.
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadSingle();
                        obj.valueFactor = value;
                        break;
                    }
                case 3:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadInt32();
                        // Only raw values 0 through 5 are cast to EquipGrade. For example, 3
                        // becomes grade 3, while 7 goes to ThrowEnumException with the enum type
                        // and the bad value.
                        switch (value)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                grade = (global::Corgi.EquipGrade)value;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::Corgi.EquipGrade), value);
                                break;
                        }

                        // Assigns the grade variable, not the raw value, so the field receives the
                        // value accepted by the switch above.
                        obj.grade = grade;
                        break;
                    }
                case 4:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadBoolean();
                        obj.bindable = value;
                        break;
                    }
                case 5:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadString();
                        // A null string leaves any existing clearBindType in place rather than
                        // clearing it.
                        if (value is not null)
                            obj.clearBindType = value;
                        break;
                    }
                case 6:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadInt32();
                        obj.clearBindCost = value;
                        break;
                    }
                case 7:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadInt32();
                        obj.maxEnhance = value;
                        break;
                    }
                case 8:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        var value = reader.ReadSingle();
                        obj.fuseItemValue = value;
                        break;
                    }
                case 9:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        // Elements are appended to the existing list, so repeated occurrences of
                        // field 9 accumulate. A new list is created only when none exists yet.
                        var oldArr = obj.enhancerCodes;
                        arr = oldArr;
                        if (oldArr is null) arr = new();
                        // A wire type other than String means unpacked encoding, with one header
                        // per element. TryReadFieldHeader(tmp) takes the next header only if it
                        // has the same field number, so consecutive entries with 5 and 7 give [5,
                        // 7] in one pass. The String branch reads a packed block of varints until
                        // HasSubValue reports none left, and EndSubItem closes that block.
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            var tmp = field;
                            do { arr.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(tmp));
                        }
                        else
                        {
                            var subItem = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                                arr.Add(reader.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(subItem, reader);
                        }
                        // Writes back only when a new list was created, since an existing list was
                        // already filled in place.
                        if (!ReferenceEquals(oldArr, arr))
                            obj.enhancerCodes = arr;
                        break;
                    }
                case 10:
                    {
                        if (obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                        // Follows the same steps as field 9 for enhancerCount. The two lists are
                        // filled independently, and nothing here checks that their lengths match.
                        var oldArr = obj.enhancerCount;
                        arr = oldArr;
                        if (oldArr is null) arr = new();
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            var tmp = field;
                            do { arr.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(tmp));
                        }
                        else
                        {
                            var subItem = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                                arr.Add(reader.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(subItem, reader);
                        }
                        if (!ReferenceEquals(oldArr, arr))
                            obj.enhancerCount = arr;
                        break;
                    }
                // Unknown field numbers are skipped, but obj is still created, so the result is
                // non-null even when every field is unknown.
                default:
                    if (obj is null)
                        global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
                    reader.SkipField();
                    break;
            }
        }
        // Covers input with no fields at all, where the loop never ran, so the caller always gets
        // an object back.
        if (obj is null)
            global::ProtoBuf.ProtoReader.NoteObject(obj = new(), reader);
        return obj;
    }
}
