/*
 * Converts SpecAchievementInfo objects to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader. Write emits fields 2 through 7 and leaves out null strings, a false
 * visible flag and a zero priority, so those values never reach the stream. Read loops over
 * incoming field headers, creates the target object on first need, merges each field into it and
 * appends step values to any list it already holds.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    private static void Write(global::Corgi.Spec.SpecAchievementInfo obj, ProtoWriter dest)
    {
        // The check compares exact runtime types, so a subclass instance makes
        // ThrowUnexpectedSubtype throw instead of being written with only the base fields.
        if(obj.GetType() != typeof(global::Corgi.Spec.SpecAchievementInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecAchievementInfo), obj.GetType());
        string val2 = obj.achievementType;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(val2, dest);
        }
        string val4 = obj.filterValue;
        if (val4 != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(val4, dest);
        }
        // Each step is written as its own field-4 entry rather than as a packed block, so a list
        // of [3, 5] produces two headers; a null or empty list writes nothing.
        List<int> steps = obj.stepsList;
        if(steps != null) {
            foreach (int val16 in steps)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val16, dest);
            }
        }
        string val8 = obj.icon;
        if (val8 != null)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(val8, dest);
        }
        // False is omitted, so a reader that sees no field 6 leaves visible unchanged on the
        // target object.
        bool val9 = obj.visible;
        if (val9)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(val9, dest);
        }
        global::System.Int32 val10 = obj.priority;
        if (val10 != 0)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(val10, dest);
        }
    }
    private static global::Corgi.Spec.SpecAchievementInfo Read(global::Corgi.Spec.SpecAchievementInfo obj, ProtoReader source)
    {
        int num11;
        // ReadFieldHeader returns zero at the end of the message, which ends the loop; each case
        // first ensures obj exists and registers it with NoteObject.
        while ((num11 = source.ReadFieldHeader()) > 0)
        {
            switch (num11)
            {
                case 2:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    global::System.String obj4 = source.ReadString();
                    // A null string leaves the existing value in place, so reading into an
                    // existing object merges rather than replaces.
                    if (obj4 != null) obj.achievementType = obj4;
                    break;
                case 3:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    global::System.String obj5 = source.ReadString();
                    if (obj5 != null) obj.filterValue = obj5;
                    break;
                case 4:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    // obj9 keeps the original reference so the property is reassigned only when a
                    // new list had to be created; values are appended to the existing list, which
                    // is never cleared.
                    List<int> list4 = obj.stepsList;
                    List<int> obj9 = list4;
                    if (list4 == null) list4 = new List<int>();
                    // Both encodings are accepted: unpacked values arrive as separate variants,
                    // with TryReadFieldHeader consuming each further field-4 header, while packed
                    // values arrive in one length-delimited block read until HasSubValue reports
                    // no more.
                    if (source.WireType != WireType.String)
                    {
                               int fieldNumber = source.FieldNumber;
                        do
                        {
                            list4.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken token9 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                            list4.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(token9, source);
                    }
                    if (!object.ReferenceEquals(obj9, list4)) obj.stepsList = list4;
                    break;
                case 5:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    global::System.String obj8 = source.ReadString();
                    if (obj8 != null) obj.icon = obj8;
                    break;
                case 6:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    global::System.Boolean val11 = source.ReadBoolean();
                    obj.visible = val11;
                    break;
                case 7:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    global::System.Int32 val12 = source.ReadInt32();
                    obj.priority = val12;
                    break;
                default:
                    if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
                    // Unknown field numbers, including 1, are skipped, so data carrying extra
                    // fields still reads.
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields still yields a new object rather than null.
        if (obj == null) ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecAchievementInfo(), source);
        return obj;
    }
    static readonly Dictionary<System.Type, int> knownTypes = new Dictionary<System.Type, int>();
}
