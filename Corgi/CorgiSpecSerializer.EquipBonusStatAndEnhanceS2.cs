/*
 * Converts three spec classes to and from protobuf wire format through protobuf-net's ProtoReader
 * and ProtoWriter. Each Read loops over field headers, creates its object on the first field and
 * registers it with NoteObject before setting any property, so a caller may pass null or an
 * existing instance to fill. Each Write emits fields in ascending number order and skips zero
 * scalars, which a reader restores as defaults. The Write and Read of SpecEquipEnhanceInfoS2 use
 * the same numbers, 2 and 3, so a written value reads back unchanged.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel {

    /// <summary>
    /// Field numbers 2 through 23 each carry one int stat, in the order the switch lists them. A
    /// non-null instance is updated in place. A field that appears twice keeps its last value. A
    /// stat absent from the message keeps what the instance already held, or zero on a new object.
    /// </summary>
    private static Corgi.Spec.SpecEquipBonusStatInfo Read(Corgi.Spec.SpecEquipBonusStatInfo instance, ProtoReader source) {
        int num;
        // ReadFieldHeader returns zero at the end of the message, which ends the loop.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 2:
                    // Every case repeats this lazy creation so the object exists and is noted
                    // before its first property is set, whichever field arrives first.
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.level = value;
                    }
                    break;
                case 3:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.critRating = value;
                    }
                    break;
                case 4:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.luckRating = value;
                    }
                    break;
                case 5:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.bitterRating = value;
                    }
                    break;
                case 6:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.counterRating = value;
                    }
                    break;
                case 7:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.physicalPenetrate = value;
                    }
                    break;
                case 8:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.magicalPenetrate = value;
                    }
                    break;
                case 9:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.parryRating = value;
                    }
                    break;
                case 10:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.physicalMastery = value;
                    }
                    break;
                case 11:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.elementalMastery = value;
                    }
                    break;
                case 12:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.marksmanshipMastery = value;
                    }
                    break;
                case 13:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.natureMastery = value;
                    }
                    break;
                case 14:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.shadowMastery = value;
                    }
                    break;
                case 15:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.holyMastery = value;
                    }
                    break;
                case 16:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.primalMastery = value;
                    }
                    break;
                case 17:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.spritMastery = value;
                    }
                    break;
                case 18:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.hpRegen = value;
                    }
                    break;
                case 19:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.powerConsumption = value;
                    }
                    break;
                case 20:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.toughness = value;
                    }
                    break;
                case 21:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.mezResist = value;
                    }
                    break;
                case 22:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.enhanceEarningExp = value;
                    }
                    break;
                case 23:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.enhanceEarningGold = value;
                    }
                    break;
                default:
                    // Field 1 and any number above 23 land here. SkipField consumes the value
                    // according to its wire type, so the next header read starts at the right
                    // byte.
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty message never enters the loop, so a null caller still gets an object with every
        // stat at zero.
        if (instance == null) { instance = new Corgi.Spec.SpecEquipBonusStatInfo(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }

    /// <summary>
    /// For example, dustRatio 0.5 and enhanceExp 300 produce 0x15, then four float bytes, then 0x18
    /// 0xAC 0x02. With both at zero nothing is written, and Read returns a fresh object with both
    /// at zero.
    /// </summary>
    private static void Write(Corgi.Spec.SpecEquipEnhanceInfoS2 instance, ProtoWriter dest) {
        // Only the exact runtime type is accepted; any other type makes ThrowUnexpectedSubtype
        // raise before anything is written.
        if (instance.GetType() != typeof(Corgi.Spec.SpecEquipEnhanceInfoS2)) TypeModel.ThrowUnexpectedSubtype(typeof (Corgi.Spec.SpecEquipEnhanceInfoS2), instance.GetType());
        {
            float value = instance.dustRatio;
            // Negative zero compares equal to zero, so it is dropped and reads back as positive
            // zero; NaN compares unequal and is written.
            if (value != 0F) {
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(value, dest);
            }
        }
        {
            int value = instance.enhanceExp;
            if (value != 0) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(value, dest);
            }
        }
    }

    /// <summary>
    /// Mirrors the Write above. Field 2 is read as a four-byte float and field 3 as an int, and
    /// other fields are skipped.
    /// </summary>
    private static Corgi.Spec.SpecEquipEnhanceInfoS2 Read(Corgi.Spec.SpecEquipEnhanceInfoS2 instance, ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 2:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipEnhanceInfoS2(); ProtoReader.NoteObject(instance, source); }
                    {
                        float value = source.ReadSingle();
                        instance.dustRatio = value;
                    }
                    break;
                case 3:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipEnhanceInfoS2(); ProtoReader.NoteObject(instance, source); }
                    {
                        int value = source.ReadInt32();
                        instance.enhanceExp = value;
                    }
                    break;
                default:
                    if (instance == null) { instance = new Corgi.Spec.SpecEquipEnhanceInfoS2(); ProtoReader.NoteObject(instance, source); }
                    source.SkipField();
                    break;
            }
        }
        if (instance == null) { instance = new Corgi.Spec.SpecEquipEnhanceInfoS2(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }

    /// <summary>
    /// Each list element is written as its own repeated entry with its own header, field 3 for
    /// values and field 4 for stat types, not as a packed block. The two lists go out in separate
    /// runs, so any pairing of statValueList[i] with statTypeList[i] rests only on both lists
    /// keeping their order.
    /// </summary>
    private static void Write(Corgi.Spec.SpecEquipSubTypeInfo instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(Corgi.Spec.SpecEquipSubTypeInfo)) TypeModel.ThrowUnexpectedSubtype(typeof (Corgi.Spec.SpecEquipSubTypeInfo), instance.GetType());
        {
            Corgi.EquipSubType value = instance.subType;
            // Etc is 0, the default, so it is never written. Reading without field 2 gives
            // Etc again.
            if (value != default(Corgi.EquipSubType)) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // Only values between Etc and HonorFlag inclusive are written; any other cast
                // integer makes ThrowEnumException stop the write.
                if (value >= Corgi.EquipSubType.Etc && value <= Corgi.EquipSubType.HonorFlag) ProtoWriter.WriteInt32((int)value, dest);
                else ProtoWriter.ThrowEnumException(dest, value);
            }
        }
        {
            List<float> list = instance.statValueList;
            // A null list writes nothing, just like an empty one, so a reader sees no difference
            // between them.
            if (list != null) {
                // The count is taken once before the loop, so the list must not change size while
                // it is written.
                var _size = list.Count;
                for (int i = 0; i < _size; ++i) {
                    {
                        // Each float costs five bytes, the header 0x1D and four data bytes, so
                        // three values take fifteen bytes.
                        ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                        ProtoWriter.WriteSingle(list[i], dest);
                    }
                }
            }
        }
        {
            List<Corgi.StatType> list = instance.statTypeList;
            if (list != null) {
                var _size = list.Count;
                for (int i = 0; i < _size; ++i) {
                    {
                        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                        Corgi.StatType statType = list[i];
                        // Each stat type gets the same kind of range check, All through
                        // EnhanceEarningExp. A value outside it stops the write partway through
                        // the list.
                        if (statType >= Corgi.StatType.All && statType <= Corgi.StatType.EnhanceEarningExp) ProtoWriter.WriteInt32((int)statType, dest);
                        else ProtoWriter.ThrowEnumException(dest, statType);
                    }
                }
            }
        }
    }
}
