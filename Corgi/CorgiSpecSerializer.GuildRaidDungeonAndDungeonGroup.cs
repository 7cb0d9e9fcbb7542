/*
 * Encodes and decodes three spec types, a guild raid dungeon, a character enhance config and a
 * dungeon group, in the protobuf wire format, with one static Write and one static Read overload
 * per type on the serializer model. Each Write checks that the object is exactly the declared
 * type, then emits its members in ascending field number. It skips scalars equal to their default
 * and strings or collections that are null. Each Read loops over field headers until the message
 * ends, merging into the instance passed in or into a new one it creates, and returns that
 * instance. Repeated members are written unpacked but read in either packed or unpacked form, and
 * GuerillaType goes through an explicit table of wire numbers in both directions.
 */
using System;

public sealed partial class CorgiSpecSerializer: ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Emits the ten raid dungeon members as fields 2 to 11 into dest, as headers and values only,
    /// with no length prefix of its own. obj must not be null, because GetType is called on it
    /// before anything is written.
    /// </summary>
    private static void Write(Corgi.Spec.SpecGuildRaidDungeon obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is encoded. A derived instance throws here, because its extra
        // members would otherwise be silently dropped.
        if(obj.GetType() != typeof(Corgi.Spec.SpecGuildRaidDungeon))
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildRaidDungeon), obj.GetType());
        {    // stage
            // WriteInt64 writes a plain varint, not a zigzag one. A stage of 300 takes two bytes
            // after the header, while any negative stage takes the full ten bytes because the sign
            // bits are kept.
            long val = obj.stage;
            // Zero is skipped on write, so zero and absent read back the same. Reading leaves the
            // field at its constructed value, which is only zero if the type initialises it that
            // way.
            if (val != default(long))
            {
                // The header packs the field number and wire type into one varint: field 2 with
                // Variant gives (2 << 3) | 0 = 16, which fits in a single byte.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
        }
        {    // raidIcon
            string val = obj.raidIcon;
            // Null strings are omitted. An empty string is still written and reads back as empty,
            // not null.
            if (val != null)
            {
                // A String field is a length prefix followed by the UTF-8 bytes. Field 3 gives the
                // header byte (3 << 3) | 2 = 26, so "ab" costs four bytes in all: header, length 2
                // and two characters.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // sequence
            // The same zero skipping applies to every int member below. A negative int32 is
            // sign-extended to 64 bits on the wire, so -1 costs ten bytes rather than four.
            int val = obj.sequence;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // rewardSet
            // rewardSet is a long like stage, so it gets WriteInt64 and a default(long)
            // comparison. An int member changed to long needs both of these switched here and
            // ReadInt64 in Read.
            long val = obj.rewardSet;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
        }
        {    // maxUserCount
            int val = obj.maxUserCount;
            if (val != default(int))
            {
                // The field numbers written here must match the cases in Read below. Changing one
                // side alone sends the value to the wrong member on read, or into the default
                // branch where it is skipped.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // durationTime
            int val = obj.durationTime;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // rewardDamagePercent
            int val = obj.rewardDamagePercent;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // reqCS
            int val = obj.reqCS;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // maxPersonnel
            int val = obj.maxPersonnel;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // battleCount
            int val = obj.battleCount;
            if (val != default(int))
            {
                // Field 11 is the highest number this writer emits. A reader of this type treats
                // anything higher as unknown and skips it.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
    }
    /// <summary>
    /// Decodes fields from source into obj and returns the filled instance. If obj is null, a new
    /// one is created. If obj is not null, the stream is merged into it: only members whose field
    /// appears are overwritten, and the rest keep what they held. Fields may arrive in any order.
    /// </summary>
    private static Corgi.Spec.SpecGuildRaidDungeon Read(Corgi.Spec.SpecGuildRaidDungeon obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // Field numbers start at 2, with none at 1. ReadFieldHeader returns 0 at the end of this
        // message, which ends the loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 2:
                    // The object is created lazily on the first field and registered with
                    // NoteObject. This keeps the reader's object tracking in step with the order
                    // in which objects are created.
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    // ReadInt64 reads back the plain varint from WriteInt64, so a stage of 300
                    // written above returns 300. If field 2 appears twice, the later value wins,
                    // since each case simply assigns.
                    obj.stage = source.ReadInt64();
                    break;
                case 3:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    {
                        // ReadString reads the length prefix, then that many UTF-8 bytes.
                        string tmp = source.ReadString();
                        // A null result leaves any existing value in place instead of clearing it.
                        if (tmp != null) obj.raidIcon = tmp;
                    }
                    break;
                case 4:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    // An int member is read with ReadInt32, matching the WriteInt32 used for field
                    // 4. The ten-byte form written for a negative int comes back as the same
                    // negative number.
                    obj.sequence = source.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    // rewardSet is read as a long to match field 5's WriteInt64. Reading it as an
                    // int would not fit a value above int.MaxValue.
                    obj.rewardSet = source.ReadInt64();
                    break;
                case 6:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    obj.maxUserCount = source.ReadInt32();
                    break;
                case 7:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    obj.durationTime = source.ReadInt32();
                    break;
                case 8:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    obj.rewardDamagePercent = source.ReadInt32();
                    break;
                case 9:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    obj.reqCS = source.ReadInt32();
                    break;
                case 10:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    obj.maxPersonnel = source.ReadInt32();
                    break;
                case 11:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    // Nothing after the loop checks which fields arrived. A stream with only field
                    // 11 yields an object whose other members keep their constructed values.
                    obj.battleCount = source.ReadInt32();
                    break;
                default:
                {
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
                    // Unknown field numbers are skipped rather than rejected. This lets older
                    // readers load data that has extra fields.
                    source.SkipField();
                    break;
                }
            }
        }
        // An empty message still yields a new default instance, never null.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecGuildRaidDungeon(), source); }
        // When the caller passed null, this return value is the only reference to the created
        // instance, so callers must use the result rather than their argument.
        return obj;
    }
    /// <summary>
    /// Writes m_strKey as field 2, then every element of m_aValue as field 3 in index order. The
    /// array order therefore survives a round trip. obj must not be null.
    /// </summary>
    private static void Write(Corgi.Spec.SpecConfigCharacterEnhance obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Corgi.Spec.SpecConfigCharacterEnhance))
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecConfigCharacterEnhance), obj.GetType());
        {    // m_strKey
            string val = obj.m_strKey;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // m_aValue
            // Each element gets its own header: the array is written unpacked and zero elements
            // are kept. A null array and an empty array both write nothing, and both read back as
            // null or unchanged.
            long[] vals = obj.m_aValue;
            if (vals != null)
            {
                // Each element costs its own header byte, (3 << 3) | 0 = 24, plus its varint. An
                // array {5, 0, 7} writes six bytes: three headers and three one-byte values.
                for (int i = 0; i < vals.Length; ++i)
                {
                    long val = vals[i];
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Follows the same loop, lazy creation and merge rules as the raid dungeon reader, except that
    /// field 3 is collected into an array instead of assigned.
    /// </summary>
    private static Corgi.Spec.SpecConfigCharacterEnhance Read(Corgi.Spec.SpecConfigCharacterEnhance obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 2:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecConfigCharacterEnhance(), source); }
                    {
                        string tmp = source.ReadString();
                        // m_strKey follows the usual rule: a later field 2 replaces an earlier
                        // one.
                        if (tmp != null) obj.m_strKey = tmp;
                    }
                    break;
                case 3:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecConfigCharacterEnhance(), source); }
                    {
                        // Repeated values accumulate: a second occurrence of field 3 in the same
                        // stream, or a reader handed an object that already has m_aValue, appends
                        // to the existing array rather than replacing it. For example, 2 existing
                        // values plus 3 read gives a 5-element array, with the old values first.
                        var oldVal = obj.m_aValue;
                        // Values from this occurrence are gathered in a list first, because their
                        // count is not known until the packed block or the run of headers ends.
                        var newList = new global::System.Collections.Generic.List<long>();
                        // A repeated field arrives either packed, as one length-delimited block,
                        // or unpacked, as one header per value. Both are accepted so data written
                        // either way reads the same.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            // StartSubItem reads the block's length prefix and limits the
                            // following reads to that many bytes. The returned token is needed to
                            // leave the block.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Inside a packed block every element must be a varint. The loop ends
                            // at the block's declared length, so an empty packed block adds
                            // nothing but still counts as a present field.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                newList.Add(source.ReadInt64());
                            // EndSubItem takes the token from StartSubItem and returns the reader
                            // to the enclosing message's fields, so the outer loop can continue
                            // after the block.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            // The first unpacked value's header has already been consumed by the
                            // outer loop. TryReadFieldHeader then pulls in only directly following
                            // headers with the same field number, and any other header is left for
                            // the outer loop.
                            int fieldNo = source.FieldNumber;
                            do
                            {
                                // The first value is read unconditionally, because its header was
                                // consumed by the outer loop. The do-while guarantees at least one
                                // element per occurrence.
                                newList.Add(source.ReadInt64());
                            } while (source.TryReadFieldHeader(fieldNo));
                        }
                        var len = (oldVal == null ? 0 : oldVal.Length);
                        // Arrays cannot grow, so a new array sized old plus new is built on every
                        // occurrence of the field. Data that splits this field into many separate
                        // runs therefore copies the earlier values each time.
                        var newArr = new long[len + newList.Count];
                        // Old values go to the front, then the new ones start at offset len. When
                        // len is 0, as on a fresh object, only the list copy runs.
                        if (len != 0) System.Array.Copy(oldVal, 0, newArr, 0, len);
                        newList.CopyTo(newArr, len);
                        // The array is replaced, not modified, so any other holder of the old
                        // array still sees the old contents.
                        obj.m_aValue = newArr;
                    }
                    break;
                default:
                {
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecConfigCharacterEnhance(), source); }
                    // Skipping uses the field's wire type to know how many bytes to pass over. A
                    // String field, for example, is skipped by its length prefix.
                    source.SkipField();
                    break;
                }
            }
        }
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecConfigCharacterEnhance(), source); }
        return obj;
    }
    /// <summary>
    /// Writes the sixteen dungeon group members as fields 2 to 17 into dest, in ascending order.
    /// obj must not be null. List members are written unpacked, one header per element, and
    /// strings, ints, longs and the enum follow the same skipping rules as the types above.
    /// </summary>
    private static void Write(Corgi.Spec.SpecDungeonGroupInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(Corgi.Spec.SpecDungeonGroupInfo))
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecDungeonGroupInfo), obj.GetType());
        {    // loadingModelCode
            // A null list writes nothing. An empty list also writes nothing, because the loop
            // never runs, so the reader cannot tell the two apart.
            global::System.Collections.Generic.List<long> vals = obj.loadingModelCode;
            if (vals != null)
            {
                // The list's own enumerator is used. Changing the list during a write makes it
                // throw.
                var enumerator = vals.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    long val = enumerator.Current;
                    {
                        // Each code costs the header byte (2 << 3) | 0 = 16 plus its varint. A
                        // list of four small codes takes eight bytes.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                    }
                }
            }
        }
        {    // dungeonCodeList
            // dungeonCodeList follows the same rules as loadingModelCode, under field 3: element
            // order is kept and zero elements are written.
            global::System.Collections.Generic.List<long> vals = obj.dungeonCodeList;
            if (vals != null)
            {
                var enumerator = vals.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    long val = enumerator.Current;
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                    }
                }
            }
        }
        {    // exploreExp
            // exploreExp and exploreGold are skipped at zero, so a reader cannot tell zero from an
            // unset field.
            int val = obj.exploreExp;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // exploreGold
            int val = obj.exploreGold;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // fileIcon
            // fileIcon, fileRepresent and fileRepresentTexture are omitted when null, but an empty
            // string is still written.
            string val = obj.fileIcon;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // fileRepresent
            string val = obj.fileRepresent;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // RepresentOffsetPos
            // RepresentOffsetPos is the only float member. Its elements carry no zero check, so a
            // 0.0 offset is still written and keeps its position in the list.
            global::System.Collections.Generic.List<float> vals = obj.RepresentOffsetPos;
            if (vals != null)
            {
                var enumerator = vals.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    float val = enumerator.Current;
                    {
                        // Floats use the Fixed32 wire type, 4 bytes each, with no zero skipping
                        // within the list.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
                        // Each element costs the header byte (8 << 3) | 5 = 69 plus four bytes, so
                        // three offsets take 15 bytes. WriteSingle writes the float's bits
                        // unchanged.
                        global::ProtoBuf.ProtoWriter.WriteSingle(val, dest);
                    }
                }
            }
        }
        {    // fileRepresentTexture
            string val = obj.fileRepresentTexture;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // guerillaType
            global::Corgi.GuerillaType val = obj.guerillaType;
            // none is treated as the default and is never written. A reader that finds no field
            // 10 keeps whatever guerillaType the object already holds. On a fresh object that is
            // normally none, so the case for none inside this switch is never reached from
            // here.
            if (val != global::Corgi.GuerillaType.none)
            {
                // The header is written only after none is ruled out, and every listed member then
                // writes exactly one varint value.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                // Each enum member is mapped to a fixed wire number rather than cast, so
                // renumbering the enum does not change the encoding. A new member needs a case
                // both here and in Read, otherwise writing it throws.
                switch (val)
                {
                    case global::Corgi.GuerillaType.none:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)0), dest);
                        break;
                    case global::Corgi.GuerillaType.exp:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)1), dest);
                        break;
                    case global::Corgi.GuerillaType.gold:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)2), dest);
                        break;
                    case global::Corgi.GuerillaType.scroll:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)3), dest);
                        break;
                    case global::Corgi.GuerillaType.damage:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)4), dest);
                        break;
                    case global::Corgi.GuerillaType.heal:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)5), dest);
                        break;
                    case global::Corgi.GuerillaType.enhance:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)6), dest);
                        break;
                    case global::Corgi.GuerillaType.weaken:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)7), dest);
                        break;
                    default:
                        // A value with no case here, such as an int cast to GuerillaType, reaches
                        // this branch after its header has already been written.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {    // mapId
            // Fields 11 to 15 still fit a one-byte header: field 11 with Variant gives (11 << 3) |
            // 0 = 88.
            int val = obj.mapId;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // dungeonGroupId
            int val = obj.dungeonGroupId;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {    // exploreCode
            // exploreCode is written last among the lists, under field 13, with the same null and
            // empty rules as fields 2 and 3.
            global::System.Collections.Generic.List<long> vals = obj.exploreCode;
            if (vals != null)
            {
                var enumerator = vals.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    long val = enumerator.Current;
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
                        global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
                    }
                }
            }
        }
        {    // exploreIcon
            string val = obj.exploreIcon;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // tierDungeonGroupCode
            // tierDungeonGroupCode is a long, so it uses WriteInt64 and a long zero check, unlike
            // the int members around it.
            long val = obj.tierDungeonGroupCode;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
        }
        {    // rankingReward
            string val = obj.rankingReward;
            if (val != null)
            {
                // Field 16 needs a two-byte header: (16 << 3) | 2 = 130, which is above 127 and so
                // spills into a second varint byte. The same goes for field 17.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {    // ranking
            string val = obj.ranking;
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
    }
    /// <summary>
    /// Decodes fields into obj, creating it lazily when null, and returns it. An existing object is
    /// merged into: scalars and strings present in the stream overwrite, and list members are
    /// appended to. Reading the same bytes twice into one object therefore doubles every list.
    /// </summary>
    private static Corgi.Spec.SpecDungeonGroupInfo Read(Corgi.Spec.SpecDungeonGroupInfo obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 2:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        var oldVal = obj.loadingModelCode;
                        // Unlike the array case, an existing list is filled in place. Callers that
                        // share this list with other objects will see it grow.
                        var newList = (oldVal != null ? oldVal : new global::System.Collections.Generic.List<long>());
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                newList.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNo = source.FieldNumber;
                            do
                            {
                                // Each unpacked element is appended in the order its header
                                // appeared, so element order written by Write is kept.
                                newList.Add(source.ReadInt64());
                            } while (source.TryReadFieldHeader(fieldNo));
                        }
                        // A new list is assigned only when none existed. If the property was null
                        // and no value is read, this block never runs and the property stays null.
                        if (!object.ReferenceEquals(oldVal, newList)) obj.loadingModelCode = newList;
                    }
                    break;
                case 3:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        var oldVal = obj.dungeonCodeList;
                        var newList = (oldVal != null ? oldVal : new global::System.Collections.Generic.List<long>());
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                newList.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNo = source.FieldNumber;
                            do
                            {
                                newList.Add(source.ReadInt64());
                            } while (source.TryReadFieldHeader(fieldNo));
                        }
                        // An empty packed block still reaches this line, so a null dungeonCodeList
                        // becomes an empty list rather than staying null.
                        if (!object.ReferenceEquals(oldVal, newList)) obj.dungeonCodeList = newList;
                    }
                    break;
                case 4:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    // Ints here are plain assignments: the last occurrence of a field wins.
                    obj.exploreExp = source.ReadInt32();
                    break;
                case 5:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    obj.exploreGold = source.ReadInt32();
                    break;
                case 6:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        if (tmp != null) obj.fileIcon = tmp;
                    }
                    break;
                case 7:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        if (tmp != null) obj.fileRepresent = tmp;
                    }
                    break;
                case 8:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        // Same list merge as the long fields, but with float elements read by
                        // ReadSingle.
                        var oldVal = obj.RepresentOffsetPos;
                        var newList = (oldVal != null ? oldVal : new global::System.Collections.Generic.List<float>());
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The float elements in a packed block are fixed 4-byte values, not
                            // varints. This must match the Fixed32 wire type used on write for
                            // field 8.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source))
                                newList.Add(source.ReadSingle());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNo = source.FieldNumber;
                            do
                            {
                                // In the unpacked form each header must carry the Fixed32 wire
                                // type, matching the Write for field 8.
                                newList.Add(source.ReadSingle());
                            } while (source.TryReadFieldHeader(fieldNo));
                        }
                        if (!object.ReferenceEquals(oldVal, newList)) obj.RepresentOffsetPos = newList;
                    }
                    break;
                case 9:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        if (tmp != null) obj.fileRepresentTexture = tmp;
                    }
                    break;
                case 10:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        // The value is read as an int first and then mapped through the table. It
                        // is never cast straight to the enum, so the wire numbers stay independent
                        // of the enum's own values.
                        int enumVal = source.ReadInt32();
                        switch (enumVal)
                        {
                            case 0:
                                // Wire 0 is handled even though Write never emits it. A stream
                                // that carries it sets guerillaType back to none, overwriting a
                                // value already held by a passed-in object.
                                obj.guerillaType = global::Corgi.GuerillaType.none;
                                break;
                            case 1:
                                obj.guerillaType = global::Corgi.GuerillaType.exp;
                                break;
                            case 2:
                                obj.guerillaType = global::Corgi.GuerillaType.gold;
                                break;
                            case 3:
                                obj.guerillaType = global::Corgi.GuerillaType.scroll;
                                break;
                            case 4:
                                obj.guerillaType = global::Corgi.GuerillaType.damage;
                                break;
                            case 5:
                                obj.guerillaType = global::Corgi.GuerillaType.heal;
                                break;
                            case 6:
                                obj.guerillaType = global::Corgi.GuerillaType.enhance;
                                break;
                            case 7:
                                obj.guerillaType = global::Corgi.GuerillaType.weaken;
                                break;
                            // Wire numbers outside 0 to 7 throw instead of being stored. A stream
                            // from a newer schema with extra guerilla types will therefore fail to
                            // load.
                            default:
                                source.ThrowEnumException(typeof(global::Corgi.GuerillaType), enumVal);
                                break;
                        }
                    }
                    break;
                case 11:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    // mapId and dungeonGroupId are assigned as read, with no range check.
                    obj.mapId = source.ReadInt32();
                    break;
                case 12:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    obj.dungeonGroupId = source.ReadInt32();
                    break;
                case 13:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        var oldVal = obj.exploreCode;
                        var newList = (oldVal != null ? oldVal : new global::System.Collections.Generic.List<long>());
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                newList.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNo = source.FieldNumber;
                            do
                            {
                                newList.Add(source.ReadInt64());
                            } while (source.TryReadFieldHeader(fieldNo));
                        }
                        // exploreCode is appended to like the other lists, so an existing list
                        // grows rather than being replaced.
                        if (!object.ReferenceEquals(oldVal, newList)) obj.exploreCode = newList;
                    }
                    break;
                case 14:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        if (tmp != null) obj.exploreIcon = tmp;
                    }
                    break;
                case 15:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    // Read as a long to match the WriteInt64 used for field 15.
                    obj.tierDungeonGroupCode = source.ReadInt64();
                    break;
                case 16:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        if (tmp != null) obj.rankingReward = tmp;
                    }
                    break;
                case 17:
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    {
                        string tmp = source.ReadString();
                        // ranking and rankingReward keep their old values when the stream gives a
                        // null string.
                        if (tmp != null) obj.ranking = tmp;
                    }
                    break;
                default:
                {
                    if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
                    source.SkipField();
                    break;
                }
            }
        }
        // Any field, even an unknown one, already created the object in the loop, so this line
        // only acts on an empty message.
        if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new Corgi.Spec.SpecDungeonGroupInfo(), source); }
        return obj;
    }
}
