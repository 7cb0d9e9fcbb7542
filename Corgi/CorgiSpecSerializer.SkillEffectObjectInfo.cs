/*
 * Deserializes and serializes skill-effect spec objects in the protobuf wire format, using
 * protobuf-net's ProtoReader and ProtoWriter. The base Read walks field headers until none remain
 * and assigns scalar, string, enum and float-list members. It treats fields 101 to 105 as nested
 * messages: each one switches the object to a specific subtype and passes the nested bytes to that
 * subtype's own Read overload. The subtype Reads and Writes handle only the fields each subtype
 * adds, because the base fields travel in the enclosing message. Every Read creates its object
 * lazily on the first field and registers it with NoteObject, and every Write rejects an instance
 * whose runtime type is not exactly its declared type.
 */
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges the fields of the current message into obj, or into a fresh instance when obj is
    /// null. It returns the object that holds the result, which can be a different subtype instance
    /// from the one passed in.
    /// </summary>
    private static Corgi.Spec.SpecSkillEffectObjectInfo Read(Corgi.Spec.SpecSkillEffectObjectInfo obj, ProtoBuf.ProtoReader reader)
    {
        // Enum values are decoded into these locals before they are assigned. The locals are
        // declared outside the loop, and ThrowEnumException stops the read before an unrecognized
        // number can reach the member.
        Corgi.EffectType n0 = default(Corgi.EffectType);
        Corgi.EffectAnchorType n1 = default(Corgi.EffectAnchorType);
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. A scalar field that appears twice is simply assigned again, so the last occurrence
        // wins.
        while((fieldNumber = (reader.ReadFieldHeader())) > 0) switch(fieldNumber)
        {
            case 2:
                // The instance is created on the first field seen rather than up front, so a
                // caller-supplied obj is merged into rather than replaced. NoteObject registers
                // the newly created object with the reader.
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // Wire values 0 to 12 map one-to-one onto the EffectType members in the order
                // listed here. Any other number, for example 13 or -1, throws through
                // ThrowEnumException.
                int e0 = reader.ReadInt32();
                switch(e0)
                {
                    case 0:
                        n0 = Corgi.EffectType.Casting;
                        break;
                    case 1:
                        n0 = Corgi.EffectType.Area;
                        break;
                    case 2:
                        n0 = Corgi.EffectType.Projectile;
                        break;
                    case 3:
                        n0 = Corgi.EffectType.ReverseProjectile;
                        break;
                    case 4:
                        n0 = Corgi.EffectType.Attacked;
                        break;
                    case 5:
                        n0 = Corgi.EffectType.Status;
                        break;
                    case 6:
                        n0 = Corgi.EffectType.Alarm;
                        break;
                    case 7:
                        n0 = Corgi.EffectType.Camera;
                        break;
                    case 8:
                        n0 = Corgi.EffectType.GameSpeed;
                        break;
                    case 9:
                        n0 = Corgi.EffectType.DungeonBGColor;
                        break;
                    case 10:
                        n0 = Corgi.EffectType.MonsterCutIn;
                        break;
                    case 11:
                        n0 = Corgi.EffectType.AnimationTrigger;
                        break;
                    case 12:
                        n0 = Corgi.EffectType.CustomProjectile;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(Corgi.EffectType), e0);
                        break;
                }
                obj.effectType = n0;
                break;
            case 3:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x0 = reader.ReadString();
                // A null string leaves the existing value untouched, so merging a message over a
                // populated object keeps every value the stream does not carry.
                if(x0 != null) obj.name = x0;
                break;
            case 4:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x1 = reader.ReadString();
                if(x1 != null) obj.effectName = x1;
                break;
            case 5:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x2 = reader.ReadString();
                if(x2 != null) obj.soundName = x2;
                break;
            case 6:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x3 = reader.ReadDouble();
                // Doubles are assigned as read. Zero and negative values are kept as they come,
                // because no check is applied on this side.
                obj.duration = x3;
                break;
            case 7:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x4 = reader.ReadDouble();
                obj.fadeIn = x4;
                break;
            case 8:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x5 = reader.ReadDouble();
                obj.fadeOut = x5;
                break;
            case 9:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x6 = reader.ReadDouble();
                obj.startDelay = x6;
                break;
            case 10:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x7 = reader.ReadDouble();
                obj.endDelay = x7;
                break;
            case 11:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x8 = reader.ReadDouble();
                obj.nodeDelay = x8;
                break;
            case 12:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x9 = reader.ReadDouble();
                obj.speed = x9;
                break;
            case 13:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // The list already on obj is reused and appended to. Decoding into an object that
                // already has colors therefore adds the new values after the old ones. y1
                // remembers the original reference so it can be compared later.
                var x10 = obj.color;
                var y1 = x10;
                if(x10 == null)
                {
                    x10 = new System.Collections.Generic.List<float>();
                }
                // A wire type other than String means unpacked encoding, with one float per field
                // header. TryReadFieldHeader consumes the next header only when it carries the
                // same field number, so a run of consecutive field-13 entries is collected in this
                // single case.
                if(reader.WireType != ProtoBuf.WireType.String)
                {
                    int arrayFieldNumber = reader.FieldNumber;
                    do
                    {
                        x10.Add(reader.ReadSingle());
                    }
                    while(reader.TryReadFieldHeader(arrayFieldNumber));
                }
                else
                {
                    // Packed encoding is one length-delimited block of fixed 32-bit floats.
                    // HasSubValue keeps reading while bytes remain inside the block, so a 12-byte
                    // block yields 3 floats.
                    var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, reader))
                    {
                        x10.Add(reader.ReadSingle());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                }
                // y1 becomes null when the list was already on obj, because it was filled in
                // place, and becomes the new list otherwise. The member is therefore assigned only
                // when it started out null. Example: obj.color is null and two floats arrive, so a
                // new two-element list is assigned.
                y1 = (object)x10 == (object)y1 ? null : x10;
                if(y1 != null) obj.color = y1;
                break;
            case 14:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // Offset uses the same append-then-assign pattern as color. The operands of the
                // reference comparison below are swapped, which gives the same result.
                var x11 = obj.offset;
                var y2 = x11;
                if(x11 == null)
                {
                    x11 = new System.Collections.Generic.List<float>();
                }
                if(reader.WireType != ProtoBuf.WireType.String)
                {
                    int arrayFieldNumber = reader.FieldNumber;
                    do
                    {
                        x11.Add(reader.ReadSingle());
                    }
                    while(reader.TryReadFieldHeader(arrayFieldNumber));
                }
                else
                {
                    var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, reader))
                    {
                        x11.Add(reader.ReadSingle());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                }
                y2 = (object)y2 == (object)x11 ? null : x11;
                if(y2 != null) obj.offset = y2;
                break;
            case 15:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // Rotation floats get the same packed or unpacked handling as color and offset,
                // including appending to an existing list.
                var x12 = obj.rotation;
                var y3 = x12;
                if(x12 == null)
                {
                    x12 = new System.Collections.Generic.List<float>();
                }
                if(reader.WireType != ProtoBuf.WireType.String)
                {
                    int arrayFieldNumber = reader.FieldNumber;
                    do
                    {
                        x12.Add(reader.ReadSingle());
                    }
                    while(reader.TryReadFieldHeader(arrayFieldNumber));
                }
                else
                {
                    var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, reader))
                    {
                        x12.Add(reader.ReadSingle());
                    }
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                }
                y3 = (object)y3 == (object)x12 ? null : x12;
                if(y3 != null) obj.rotation = y3;
                break;
            case 16:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x13 = reader.ReadDouble();
                obj.scale = x13;
                break;
            case 17:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // Wire values 0 to 6 map to the anchor types in the order listed here. The
                // projectile Read below uses the same table for startAnchor.
                int e1 = reader.ReadInt32();
                switch(e1)
                {
                    case 0:
                        n1 = Corgi.EffectAnchorType.UnitCenter;
                        break;
                    case 1:
                        n1 = Corgi.EffectAnchorType.UnitHead;
                        break;
                    case 2:
                        n1 = Corgi.EffectAnchorType.UnitFoot;
                        break;
                    case 3:
                        n1 = Corgi.EffectAnchorType.Stage;
                        break;
                    case 4:
                        n1 = Corgi.EffectAnchorType.CustomInUnit;
                        break;
                    case 5:
                        n1 = Corgi.EffectAnchorType.CustomInAll;
                        break;
                    case 6:
                        n1 = Corgi.EffectAnchorType.None;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(Corgi.EffectAnchorType), e1);
                        break;
                }
                obj.anchor = n1;
                break;
            case 18:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x14 = reader.ReadString();
                if(x14 != null) obj.anchorName = x14;
                break;
            case 19:
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                bool x15 = reader.ReadBoolean();
                obj.useFromTo = x15;
                break;
            // Fields 101 to 105 each carry a nested message that holds the subtype's own fields.
            // If obj already exists but is not this subtype, a new subtype instance is created and
            // Merge carries the members already read into it. Base fields that arrived before this
            // field are therefore kept.
            case 101:
                if(obj != null && !(obj is Corgi.Spec.SpecAttackedSkillEffectObjectInfo))
                {
                    var s0 = new Corgi.Spec.SpecAttackedSkillEffectObjectInfo();
                    ProtoBuf.ProtoReader.NoteObject(s0, reader);
                    obj = (Corgi.Spec.SpecSkillEffectObjectInfo)ProtoBuf.ProtoReader.Merge(reader, obj, s0);
                }
                // When obj is still null, the cast yields null and the subtype Read creates the
                // instance itself.
                Corgi.Spec.SpecAttackedSkillEffectObjectInfo x16 = (Corgi.Spec.SpecAttackedSkillEffectObjectInfo)obj;
                // StartSubItem limits the reader to the nested message, so the subtype Read's loop
                // ends at that message's end. EndSubItem returns reading to the outer message,
                // where the loop continues.
                var token0 = ProtoBuf.ProtoReader.StartSubItem(reader);
                var x17 = Read(x16, reader);
                ProtoBuf.ProtoReader.EndSubItem(token0, reader);
                // obj now refers to the subtype instance, so base fields that arrive after field
                // 101 are written into it.
                obj = x17;
                break;
            case 102:
                // This is the same conversion as field 101, for the camera subtype. The Read
                // overload is chosen at compile time from the static type of x18.
                if(obj != null && !(obj is Corgi.Spec.SpecCameraSkillEffectObjectInfo))
                {
                    var s1 = new Corgi.Spec.SpecCameraSkillEffectObjectInfo();
                    ProtoBuf.ProtoReader.NoteObject(s1, reader);
                    obj = (Corgi.Spec.SpecSkillEffectObjectInfo)ProtoBuf.ProtoReader.Merge(reader, obj, s1);
                }
                Corgi.Spec.SpecCameraSkillEffectObjectInfo x18 = (Corgi.Spec.SpecCameraSkillEffectObjectInfo)obj;
                var token1 = ProtoBuf.ProtoReader.StartSubItem(reader);
                var x19 = Read(x18, reader);
                ProtoBuf.ProtoReader.EndSubItem(token1, reader);
                obj = x19;
                break;
            case 103:
                // This is the same conversion for the game-speed subtype. Any members already read
                // are carried into the new instance before its nested fields are applied.
                if(obj != null && !(obj is Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo))
                {
                    var s2 = new Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo();
                    ProtoBuf.ProtoReader.NoteObject(s2, reader);
                    obj = (Corgi.Spec.SpecSkillEffectObjectInfo)ProtoBuf.ProtoReader.Merge(reader, obj, s2);
                }
                Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo x20 = (Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo)obj;
                var token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                var x21 = Read(x20, reader);
                ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                obj = x21;
                break;
            case 104:
                // The projectile Read below consumes fields 2 to 10 of the nested message. Those
                // numbers overlap the base numbering without conflict, because they live inside
                // their own sub-item.
                if(obj != null && !(obj is Corgi.Spec.SpecProjectileSkillEffectObjectInfo))
                {
                    var s3 = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo();
                    ProtoBuf.ProtoReader.NoteObject(s3, reader);
                    obj = (Corgi.Spec.SpecSkillEffectObjectInfo)ProtoBuf.ProtoReader.Merge(reader, obj, s3);
                }
                Corgi.Spec.SpecProjectileSkillEffectObjectInfo x22 = (Corgi.Spec.SpecProjectileSkillEffectObjectInfo)obj;
                var token3 = ProtoBuf.ProtoReader.StartSubItem(reader);
                var x23 = Read(x22, reader);
                ProtoBuf.ProtoReader.EndSubItem(token3, reader);
                obj = x23;
                break;
            case 105:
                // The status subtype also uses low field numbers (2 and 3 in its Write), and they
                // are likewise scoped to the nested sub-item.
                if(obj != null && !(obj is Corgi.Spec.SpecStatusSkillEffectObjectInfo))
                {
                    var s4 = new Corgi.Spec.SpecStatusSkillEffectObjectInfo();
                    ProtoBuf.ProtoReader.NoteObject(s4, reader);
                    obj = (Corgi.Spec.SpecSkillEffectObjectInfo)ProtoBuf.ProtoReader.Merge(reader, obj, s4);
                }
                Corgi.Spec.SpecStatusSkillEffectObjectInfo x24 = (Corgi.Spec.SpecStatusSkillEffectObjectInfo)obj;
                var token4 = ProtoBuf.ProtoReader.StartSubItem(reader);
                var x25 = Read(x24, reader);
                ProtoBuf.ProtoReader.EndSubItem(token4, reader);
                obj = x25;
                break;
            default:
                // Unknown field numbers are skipped. The object is still created, so a message
                // made only of unknown fields still yields an instance.
                if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                reader.SkipField();
                break;
        }
        // An empty message never enters the loop. This line guarantees a non-null result, which is
        // a freshly constructed instance in that case.
        if(obj == null) { obj = new Corgi.Spec.SpecSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Writes only the projectile-specific fields. A field equal to its default (AnimationCurve,
    /// UnitCenter, null, 0) is omitted, and Read then leaves the member at its constructed value.
    /// Round-trips are therefore lossless only if the constructors use those same defaults.
    /// </summary>
    private static void Write(Corgi.Spec.SpecProjectileSkillEffectObjectInfo obj, ProtoBuf.ProtoWriter writer)
    {
        // Only an exact SpecProjectileSkillEffectObjectInfo is accepted. A further-derived runtime
        // type throws rather than being written without its own extra fields.
        if(obj.GetType() != typeof(Corgi.Spec.SpecProjectileSkillEffectObjectInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecProjectileSkillEffectObjectInfo), obj.GetType());
        Corgi.OrbitCurveType x0 = obj.orbitCurveType;
        // AnimationCurve is treated as the default and never written, which makes the AnimationCurve
        // case inside the switch unreachable from here.
        if(x0 != Corgi.OrbitCurveType.AnimationCurve)
        {
            // Enum fields use the Variant wire type, which Read decodes with ReadInt32 and maps
            // back through its switch.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            switch(x0)
            {
                case Corgi.OrbitCurveType.AnimationCurve:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.OrbitCurveType.AnimationCurve, writer);
                break;
                case Corgi.OrbitCurveType.Ease:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.OrbitCurveType.Ease, writer);
                break;
                default:
                // Values other than the listed members throw, so a number that Read could not map
                // is never written.
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, x0);
                break;
            }
        }
        string x1 = obj.orbitCurveX;
        // Null strings are omitted, and Read's null check then leaves the member at whatever value
        // it already held.
        if(x1 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(x1, writer);
        }
        string x2 = obj.orbitCurveY;
        if(x2 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(x2, writer);
        }
        string x3 = obj.orbitCurveZ;
        if(x3 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(x3, writer);
        }
        Corgi.EffectAnchorType x4 = obj.startAnchor;
        // UnitCenter is the omitted default for startAnchor, matching value 0 in Read.
        if(x4 != Corgi.EffectAnchorType.UnitCenter)
        {
            // The numbers written here are the enum casts, and they must match the 0 to 6 table in
            // Read for startAnchor to round-trip.
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            switch(x4)
            {
                case Corgi.EffectAnchorType.UnitCenter:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.UnitCenter, writer);
                break;
                case Corgi.EffectAnchorType.UnitHead:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.UnitHead, writer);
                break;
                case Corgi.EffectAnchorType.UnitFoot:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.UnitFoot, writer);
                break;
                case Corgi.EffectAnchorType.Stage:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.Stage, writer);
                break;
                case Corgi.EffectAnchorType.CustomInUnit:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.CustomInUnit, writer);
                break;
                case Corgi.EffectAnchorType.CustomInAll:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.CustomInAll, writer);
                break;
                case Corgi.EffectAnchorType.None:
                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.EffectAnchorType.None, writer);
                break;
                default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, x4);
                break;
            }
        }
        string x5 = obj.startAnchorName;
        if(x5 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(x5, writer);
        }
        string x6 = obj.targetEffectName;
        if(x6 != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(x6, writer);
        }
        // A zero repeatCount is skipped. Any other value, negative ones included, is written as a
        // Variant int32 under field 9.
        int x7 = obj.repeatCount;
        if(x7 != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(x7, writer);
        }
        double x8 = obj.repeatDelay;
        if(x8 != 0)
        {
            // Fixed64 is the eight-byte encoding that ReadDouble expects for repeatDelay. The
            // value is skipped when it is exactly 0.
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Fixed64, writer);
            ProtoBuf.ProtoWriter.WriteDouble(x8, writer);
        }
    }


    /// <summary>
    /// Reads only the projectile members from the nested sub-item. When called from the base Read,
    /// obj may already hold merged base fields, and these are left as they are.
    /// </summary>
    private static Corgi.Spec.SpecProjectileSkillEffectObjectInfo Read(Corgi.Spec.SpecProjectileSkillEffectObjectInfo obj, ProtoBuf.ProtoReader reader)
    {
        Corgi.OrbitCurveType n0 = default(Corgi.OrbitCurveType);
        Corgi.EffectAnchorType n1 = default(Corgi.EffectAnchorType);
        int fieldNumber;
        while((fieldNumber = (reader.ReadFieldHeader())) > 0) switch(fieldNumber)
        {
            case 2:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                int e0 = reader.ReadInt32();
                // 0 maps to AnimationCurve and 1 to Ease, mirroring the casts in Write. Any other
                // value throws.
                switch(e0)
                {
                    case 0:
                        n0 = Corgi.OrbitCurveType.AnimationCurve;
                        break;
                    case 1:
                        n0 = Corgi.OrbitCurveType.Ease;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(Corgi.OrbitCurveType), e0);
                        break;
                }
                obj.orbitCurveType = n0;
                break;
            case 3:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x0 = reader.ReadString();
                if(x0 != null) obj.orbitCurveX = x0;
                break;
            case 4:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x1 = reader.ReadString();
                if(x1 != null) obj.orbitCurveY = x1;
                break;
            case 5:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x2 = reader.ReadString();
                if(x2 != null) obj.orbitCurveZ = x2;
                break;
            case 6:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                int e1 = reader.ReadInt32();
                switch(e1)
                {
                    case 0:
                        n1 = Corgi.EffectAnchorType.UnitCenter;
                        break;
                    case 1:
                        n1 = Corgi.EffectAnchorType.UnitHead;
                        break;
                    case 2:
                        n1 = Corgi.EffectAnchorType.UnitFoot;
                        break;
                    case 3:
                        n1 = Corgi.EffectAnchorType.Stage;
                        break;
                    case 4:
                        n1 = Corgi.EffectAnchorType.CustomInUnit;
                        break;
                    case 5:
                        n1 = Corgi.EffectAnchorType.CustomInAll;
                        break;
                    case 6:
                        n1 = Corgi.EffectAnchorType.None;
                        break;
                    default:
                        reader.ThrowEnumException(typeof(Corgi.EffectAnchorType), e1);
                        break;
                }
                obj.startAnchor = n1;
                break;
            case 7:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x3 = reader.ReadString();
                if(x3 != null) obj.startAnchorName = x3;
                break;
            case 8:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                string x4 = reader.ReadString();
                // targetEffectName keeps its prior value when the decoded string is null, like the
                // other string members.
                if(x4 != null) obj.targetEffectName = x4;
                break;
            case 9:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                int x5 = reader.ReadInt32();
                // repeatCount is assigned as read, without the zero check that Write applies.
                obj.repeatCount = x5;
                break;
            case 10:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x6 = reader.ReadDouble();
                obj.repeatDelay = x6;
                break;
            default:
                if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                // Fields that Write does not produce are skipped, so a projectile sub-item that
                // carries extra fields still decodes.
                reader.SkipField();
                break;
        }
        // This guarantees a non-null projectile instance even for an empty sub-item.
        if(obj == null) { obj = new Corgi.Spec.SpecProjectileSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    private static void Write(Corgi.Spec.SpecAttackedSkillEffectObjectInfo obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact attacked type is accepted; any other runtime type throws before any field
        // is written.
        if(obj.GetType() != typeof(Corgi.Spec.SpecAttackedSkillEffectObjectInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecAttackedSkillEffectObjectInfo), obj.GetType());
        double x0 = obj.hitDelay;
        if(x0 != 0)
        {
            // hitDelay uses field 21 inside the attacked sub-item. A value of exactly 0 is omitted
            // and so reads back as whatever the constructor sets.
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Fixed64, writer);
            ProtoBuf.ProtoWriter.WriteDouble(x0, writer);
        }
    }


    private static Corgi.Spec.SpecAttackedSkillEffectObjectInfo Read(Corgi.Spec.SpecAttackedSkillEffectObjectInfo obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // Only field 21 is recognized here. Everything else inside the attacked sub-item is
        // skipped by the default case.
        while((fieldNumber = (reader.ReadFieldHeader())) > 0) switch(fieldNumber)
        {
            case 21:
                if(obj == null) { obj = new Corgi.Spec.SpecAttackedSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                double x0 = reader.ReadDouble();
                obj.hitDelay = x0;
                break;
            default:
                if(obj == null) { obj = new Corgi.Spec.SpecAttackedSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                reader.SkipField();
                break;
        }
        // An attacked sub-item with no fields still produces a constructed instance here.
        if(obj == null) { obj = new Corgi.Spec.SpecAttackedSkillEffectObjectInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    private static void Write(Corgi.Spec.SpecStatusSkillEffectObjectInfo obj, ProtoBuf.ProtoWriter writer)
    {
        // This is the same exact-type check as the other Writes, so a subclass of the status type
        // is rejected.
        if(obj.GetType() != typeof(Corgi.Spec.SpecStatusSkillEffectObjectInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecStatusSkillEffectObjectInfo), obj.GetType());
        double x0 = obj._animationSpeedRatio;
        if(x0 != 0)
        {
            // _animationSpeedRatio goes to field 2 as a Fixed64 double and is omitted when it
            // equals 0.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed64, writer);
            ProtoBuf.ProtoWriter.WriteDouble(x0, writer);
        }
        bool x1 = obj._replaceCharacter;
        // The flag is written only when true. False never reaches the wire, and a decoded object
        // keeps its constructed value for it.
        if(x1)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(x1, writer);
        }
    }
}
