/*
 * Converts SpecSkillOnPassiveInfo objects to and from the protobuf wire format by hand, as part of
 * the CorgiSpecSerializer type model. Write emits each non-default member under a fixed field
 * number, in ascending order. It maps each enum member to an explicit wire integer. Read walks the
 * field headers of one message and applies each value to a target object, creating that object on
 * the first field if none was passed in. Both methods must agree on the field numbers and the
 * enum-to-integer tables. Repeated long lists are written unpacked, but Read accepts them in
 * packed or unpacked form.
 */
using System;
using System.Collections.Generic;
using global::Corgi;
using global::Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Serializes one instance's fields straight to the writer. Nothing here writes a length or
    /// start marker for the object itself, so the enclosing framing belongs to the caller.
    /// </summary>
    private static void Write(SpecSkillOnPassiveInfo info, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact class passes this check. For a derived instance, ThrowUnexpectedSubtype
        // is called with the expected and actual types, because the members written below are only
        // those of this class.
        if (info.GetType() != typeof(SpecSkillOnPassiveInfo))
            ThrowUnexpectedSubtype(typeof(SpecSkillOnPassiveInfo), info.GetType());
        // Default values are never written. On read, an absent field leaves the target's current
        // value, so None, 0, false, null and 0.0 are restored only on a fresh instance.
        SkillType skillType = info.type;
        // None is the unwritten default. Field 2 is a varint with header byte (2 << 3) | 0 = 16,
        // so Heal goes out as the two bytes 16, 2.
        if (skillType != SkillType.None)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            // The wire integers come from this table, not from the enum's own numeric values.
            // Reordering or renumbering SkillType members keeps stored data readable as long as
            // this table and the one in Read stay matched.
            switch (skillType)
            {
                case SkillType.None:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case SkillType.Damage:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case SkillType.Heal:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case SkillType.Enhance:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case SkillType.Weaken:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case SkillType.Material:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case SkillType.All:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                // A value outside the listed members, such as one produced by casting an arbitrary
                // int, is rejected through ThrowEnumException.
                default:
                    ProtoWriter.ThrowEnumException(writer, skillType);
                    break;
            }
        }
        // Same scheme as field 2: ten SkillSchoolType members map to wire values 0 through 9 on
        // field 3, and None is left unwritten.
        SkillSchoolType skillSchoolType = info.schoolType;
        if (skillSchoolType != SkillSchoolType.None)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            switch (skillSchoolType)
            {
                case SkillSchoolType.None:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case SkillSchoolType.Physical:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case SkillSchoolType.Spirit:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case SkillSchoolType.MarksmanShip:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case SkillSchoolType.Elemental:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case SkillSchoolType.Shadow:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case SkillSchoolType.Nature:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                case SkillSchoolType.Holy:
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                case SkillSchoolType.Prime:
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                case SkillSchoolType.All:
                    ProtoWriter.WriteInt32(9, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, skillSchoolType);
                    break;
            }
        }
        // Only zero is skipped. A negative coolTime is written and, as a protobuf int32 varint,
        // takes ten bytes on the wire.
        int coolTime = info.coolTime;
        if (coolTime != 0)
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(coolTime, writer);
        }
        // Only true is written, as the varint 1 after header (5 << 3) | 0 = 40.
        bool stackable = info.stackable;
        if (stackable)
        {
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(stackable, writer);
        }
        // Fields 6 and 7 follow the same true-only rule as field 5, each flag under its own
        // header.
        bool sctVisible = info.sctVisible;
        if (sctVisible)
        {
            ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(sctVisible, writer);
        }
        bool sctPositive = info.sctPositive;
        if (sctPositive)
        {
            ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(sctPositive, writer);
        }
        // Here the value left unwritten is Stat rather than a None member. Stat maps to wire 0 in
        // the table below, like None in the other two enums.
        PassiveEffectType passiveEffectType = info.effectType;
        if (passiveEffectType != PassiveEffectType.Stat)
        {
            ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            // Thirty-two members map to 0 through 31. A new PassiveEffectType member needs a case
            // here and a matching case in Read; otherwise writing it reaches ThrowEnumException.
            switch (passiveEffectType)
            {
                case PassiveEffectType.Stat:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case PassiveEffectType.Enhance:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case PassiveEffectType.DisableEnhance:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case PassiveEffectType.DisableTarget:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case PassiveEffectType.Duration:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case PassiveEffectType.MezGrade:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case PassiveEffectType.Barrier:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                case PassiveEffectType.Mez:
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                case PassiveEffectType.Taunt:
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                case PassiveEffectType.Targeting:
                    ProtoWriter.WriteInt32(9, writer);
                    break;
                case PassiveEffectType.IgnoreArmor:
                    ProtoWriter.WriteInt32(10, writer);
                    break;
                case PassiveEffectType.IgnoreInitial:
                    ProtoWriter.WriteInt32(11, writer);
                    break;
                case PassiveEffectType.Immune:
                    ProtoWriter.WriteInt32(12, writer);
                    break;
                case PassiveEffectType.EnableMez:
                    ProtoWriter.WriteInt32(13, writer);
                    break;
                case PassiveEffectType.PowerCost:
                    ProtoWriter.WriteInt32(14, writer);
                    break;
                case PassiveEffectType.SaveFromDeath:
                    ProtoWriter.WriteInt32(15, writer);
                    break;
                case PassiveEffectType.HoldTarget:
                    ProtoWriter.WriteInt32(16, writer);
                    break;
                case PassiveEffectType.AdditionalSkillComp:
                    ProtoWriter.WriteInt32(17, writer);
                    break;
                case PassiveEffectType.SwitchAttack:
                    ProtoWriter.WriteInt32(18, writer);
                    break;
                case PassiveEffectType.CloneAction:
                    ProtoWriter.WriteInt32(19, writer);
                    break;
                case PassiveEffectType.Unique:
                    ProtoWriter.WriteInt32(20, writer);
                    break;
                case PassiveEffectType.TransferDamage:
                    ProtoWriter.WriteInt32(21, writer);
                    break;
                case PassiveEffectType.TransferHeal:
                    ProtoWriter.WriteInt32(22, writer);
                    break;
                case PassiveEffectType.AccumulateDamage:
                    ProtoWriter.WriteInt32(23, writer);
                    break;
                case PassiveEffectType.AccDamageHP:
                    ProtoWriter.WriteInt32(24, writer);
                    break;
                case PassiveEffectType.Amount:
                    ProtoWriter.WriteInt32(25, writer);
                    break;
                case PassiveEffectType.Salvation:
                    ProtoWriter.WriteInt32(26, writer);
                    break;
                case PassiveEffectType.AdditionalAttackToHoldTarget:
                    ProtoWriter.WriteInt32(27, writer);
                    break;
                case PassiveEffectType.ClonePassiveTargetSkill:
                    ProtoWriter.WriteInt32(28, writer);
                    break;
                case PassiveEffectType.ChangeActionWaste:
                    ProtoWriter.WriteInt32(29, writer);
                    break;
                case PassiveEffectType.ChangeCastingTurn:
                    ProtoWriter.WriteInt32(30, writer);
                    break;
                case PassiveEffectType.IgnoreStatMezResist:
                    ProtoWriter.WriteInt32(31, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, passiveEffectType);
                    break;
            }
        }
        // Doubles use Fixed64: eight little-endian bytes after header (9 << 3) | 1 = 73. Because
        // -0.0 != 0.0 is false in C#, negative zero is skipped like 0.0. NaN compares unequal to
        // 0.0, so it is written.
        double baseAbsolute = info.baseAbsolute;
        if (baseAbsolute != 0.0)
        {
            ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(baseAbsolute, writer);
        }
        // Fields 10 and 11 share this rule: any value that compares equal to 0.0 is left off.
        double basePercent = info.basePercent;
        if (basePercent != 0.0)
        {
            ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(basePercent, writer);
        }
        double levelModifier = info.levelModifier;
        if (levelModifier != 0.0)
        {
            ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(levelModifier, writer);
        }
        // Only null is skipped. An empty string is still written as header 98, that is (12 << 3) |
        // 2, followed by length 0, so it round-trips as empty instead of leaving the target's
        // value.
        string param0 = info.param0;
        if (param0 != null)
        {
            ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(param0, writer);
        }
        // The local named param holds param1 and goes to field 13; the numeric suffixes of locals
        // and members do not line up in this method.
        string param = info.param1;
        if (param != null)
        {
            ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(param, writer);
        }
        // param2 and param3 are doubles, unlike the string members param0 and param1, so they take
        // Fixed64 fields 14 and 15 under the 0.0 rule.
        double param2 = info.param2;
        if (param2 != 0.0)
        {
            ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(param2, writer);
        }
        double param3 = info.param3;
        if (param3 != 0.0)
        {
            ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(param3, writer);
        }
        
        // The list is written unpacked: every element gets its own header (17 << 3) | 0 = 136,
        // which needs the two varint bytes 0x88 0x01. So [5, 7] becomes 0x88 0x01 0x05 0x88 0x01
        // 0x07. Null and empty lists both write nothing, so a reader cannot tell them apart.
        List<long> effectCodes = info.effectCodes;
        if (effectCodes != null)
        {
            // Elements go out in list order with duplicates kept. Each negative long takes ten
            // varint bytes.
            foreach (long value in effectCodes)
            {
                ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt64(value, writer);
            }
        }
        
        // Same unpacked layout on field 21, whose header (21 << 3) | 0 = 168 encodes as 0xA8 0x01.
        List<long> activeConditionCodes = info.activeConditionCodes;
        if (activeConditionCodes != null)
        {
            foreach (long value2 in activeConditionCodes)
            {
                ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
                ProtoWriter.WriteInt64(value2, writer);
            }
        }
        // This is the last field. Write emits fields in ascending number order from 2 to 22,
        // though Read below accepts them in any order.
        bool isActiveConditionCheckType_OR = info.isActiveConditionCheckType_OR;
        if (isActiveConditionCheckType_OR)
        {
            ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isActiveConditionCheckType_OR, writer);
        }
    }
    /// <summary>
    /// Reads fields until the reader reports no further header, merging them into info, which may
    /// be null. The returned object may differ from the argument because it can be created here, so
    /// the caller must keep the return value.
    /// </summary>
    private static SpecSkillOnPassiveInfo Read(SpecSkillOnPassiveInfo info, ProtoReader reader)
    {
        // Declared once outside the loop and reassigned by the mapping switch each time their
        // field appears.
        SkillType skillType = default(SkillType);
        SkillSchoolType skillSchoolType = default(SkillSchoolType);
        PassiveEffectType passiveEffectType = default(PassiveEffectType);
        int fieldNumber;
        // ReadFieldHeader yields the next field number, or 0 at the end of the message or
        // sub-item, which ends the loop. A field that appears twice is applied twice, so for
        // scalars the last occurrence wins.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int intValue;
            switch (fieldNumber)
            {
                case 2:
                {
                    // Every case begins by creating the target on demand and registering it with
                    // NoteObject, so the instance exists and is known to the reader before any
                    // value is stored. Creating it only here means a caller-supplied instance is
                    // used whenever one was passed.
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // The varint is mapped back through the inverse of Write's table, so 2 becomes
                    // Heal.
                    intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        case 0:
                            skillType = SkillType.None;
                            break;
                        case 1:
                            skillType = SkillType.Damage;
                            break;
                        case 2:
                            skillType = SkillType.Heal;
                            break;
                        case 3:
                            skillType = SkillType.Enhance;
                            break;
                        case 4:
                            skillType = SkillType.Weaken;
                            break;
                        case 5:
                            skillType = SkillType.Material;
                            break;
                        case 6:
                            skillType = SkillType.All;
                            break;
                        // An integer with no table entry, for example 7, goes to
                        // ThrowEnumException rather than being cast into an undefined SkillType.
                        default:
                            reader.ThrowEnumException(typeof(SkillType), intValue);
                            break;
                    }
                    info.type = skillType;
                    continue;
                }
                case 3:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        case 0:
                            skillSchoolType = SkillSchoolType.None;
                            break;
                        case 1:
                            skillSchoolType = SkillSchoolType.Physical;
                            break;
                        case 2:
                            skillSchoolType = SkillSchoolType.Spirit;
                            break;
                        case 3:
                            skillSchoolType = SkillSchoolType.MarksmanShip;
                            break;
                        case 4:
                            skillSchoolType = SkillSchoolType.Elemental;
                            break;
                        case 5:
                            skillSchoolType = SkillSchoolType.Shadow;
                            break;
                        case 6:
                            skillSchoolType = SkillSchoolType.Nature;
                            break;
                        case 7:
                            skillSchoolType = SkillSchoolType.Holy;
                            break;
                        case 8:
                            skillSchoolType = SkillSchoolType.Prime;
                            break;
                        case 9:
                            skillSchoolType = SkillSchoolType.All;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(SkillSchoolType), intValue);
                            break;
                    }
                    info.schoolType = skillSchoolType;
                    continue;
                }
                case 4:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // The value is stored as read, with no range check, so zero and negative
                    // values pass through.
                    intValue = reader.ReadInt32();
                    info.coolTime = intValue;
                    continue;
                }
                case 5:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // A field that is present overwrites the existing flag with true or false;
                    // only an absent field leaves the flag as it was.
                    bool stackable = reader.ReadBoolean();
                    info.stackable = stackable;
                    continue;
                }
                case 6:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    bool sctVisible = reader.ReadBoolean();
                    info.sctVisible = sctVisible;
                    continue;
                }
                case 7:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    bool sctPositive = reader.ReadBoolean();
                    info.sctPositive = sctPositive;
                    continue;
                }
                case 8:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // Wire 0 maps to Stat. Since Write omits Stat, reading Write's output for a
                    // Stat instance never reaches this case and leaves effectType as it was.
                    intValue = reader.ReadInt32();
                    switch (intValue)
                    {
                        case 0:
                            passiveEffectType = PassiveEffectType.Stat;
                            break;
                        case 1:
                            passiveEffectType = PassiveEffectType.Enhance;
                            break;
                        case 2:
                            passiveEffectType = PassiveEffectType.DisableEnhance;
                            break;
                        case 3:
                            passiveEffectType = PassiveEffectType.DisableTarget;
                            break;
                        case 4:
                            passiveEffectType = PassiveEffectType.Duration;
                            break;
                        case 5:
                            passiveEffectType = PassiveEffectType.MezGrade;
                            break;
                        case 6:
                            passiveEffectType = PassiveEffectType.Barrier;
                            break;
                        case 7:
                            passiveEffectType = PassiveEffectType.Mez;
                            break;
                        case 8:
                            passiveEffectType = PassiveEffectType.Taunt;
                            break;
                        case 9:
                            passiveEffectType = PassiveEffectType.Targeting;
                            break;
                        case 10:
                            passiveEffectType = PassiveEffectType.IgnoreArmor;
                            break;
                        case 11:
                            passiveEffectType = PassiveEffectType.IgnoreInitial;
                            break;
                        case 12:
                            passiveEffectType = PassiveEffectType.Immune;
                            break;
                        case 13:
                            passiveEffectType = PassiveEffectType.EnableMez;
                            break;
                        case 14:
                            passiveEffectType = PassiveEffectType.PowerCost;
                            break;
                        case 15:
                            passiveEffectType = PassiveEffectType.SaveFromDeath;
                            break;
                        case 16:
                            passiveEffectType = PassiveEffectType.HoldTarget;
                            break;
                        case 17:
                            passiveEffectType = PassiveEffectType.AdditionalSkillComp;
                            break;
                        case 18:
                            passiveEffectType = PassiveEffectType.SwitchAttack;
                            break;
                        case 19:
                            passiveEffectType = PassiveEffectType.CloneAction;
                            break;
                        case 20:
                            passiveEffectType = PassiveEffectType.Unique;
                            break;
                        case 21:
                            passiveEffectType = PassiveEffectType.TransferDamage;
                            break;
                        case 22:
                            passiveEffectType = PassiveEffectType.TransferHeal;
                            break;
                        case 23:
                            passiveEffectType = PassiveEffectType.AccumulateDamage;
                            break;
                        case 24:
                            passiveEffectType = PassiveEffectType.AccDamageHP;
                            break;
                        case 25:
                            passiveEffectType = PassiveEffectType.Amount;
                            break;
                        case 26:
                            passiveEffectType = PassiveEffectType.Salvation;
                            break;
                        case 27:
                            passiveEffectType = PassiveEffectType.AdditionalAttackToHoldTarget;
                            break;
                        case 28:
                            passiveEffectType = PassiveEffectType.ClonePassiveTargetSkill;
                            break;
                        case 29:
                            passiveEffectType = PassiveEffectType.ChangeActionWaste;
                            break;
                        case 30:
                            passiveEffectType = PassiveEffectType.ChangeCastingTurn;
                            break;
                        case 31:
                            passiveEffectType = PassiveEffectType.IgnoreStatMezResist;
                            break;
                        // Negative values and values above 31 are rejected. A member added to
                        // PassiveEffectType needs a case both here and in Write.
                        default:
                            reader.ThrowEnumException(typeof(PassiveEffectType), intValue);
                            break;
                    }
                    info.effectType = passiveEffectType;
                    continue;
                }
                case 9:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // ReadDouble consumes the eight Fixed64 bytes. NaN and infinities are stored
                    // like any other value.
                    double baseAbsolute = reader.ReadDouble();
                    info.baseAbsolute = baseAbsolute;
                    continue;
                }
                case 10:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    double basePercent = reader.ReadDouble();
                    info.basePercent = basePercent;
                    continue;
                }
                case 11:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    double levelModifier = reader.ReadDouble();
                    info.levelModifier = levelModifier;
                    continue;
                }
                case 12:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // A non-null result replaces param0; a zero-length field gives an empty
                    // string, which is assigned as well.
                    string param = reader.ReadString();
                    if (param != null)
                        info.param0 = param;
                    continue;
                }
                case 13:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // The local param2 holds the string for param1, since field 13 maps to param1
                    // as in Write.
                    string param2 = reader.ReadString();
                    if (param2 != null)
                        info.param1 = param2;
                    continue;
                }
                case 14:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // The local param3 carries field 14 into the member param2, matching Write's
                    // numbering.
                    double param3 = reader.ReadDouble();
                    info.param2 = param3;
                    continue;
                }
                case 15:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    double param4 = reader.ReadDouble();
                    info.param3 = param4;
                    continue;
                }
                case 17:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // Two references are kept: list is the instance's original list and source is
                    // the one being filled. When the instance already has a list, new elements are
                    // appended to it, so reading into an existing object merges with its contents
                    // instead of replacing them.
                    List<long> source = info.effectCodes;
                    List<long> list = source;
                    if (source == null)
                    {
                        source = new List<long>();
                    }
                    
                    // Both encodings are accepted. An unpacked element arrives as a varint under
                    // field 17, and TryReadFieldHeader keeps consuming elements while the next
                    // header is field 17 again. So 0x88 0x01 0x05 0x88 0x01 0x07 yields 5 then 7
                    // in one pass, and a run split by other fields is continued by a later visit
                    // to this case.
                    if (reader.WireType != global::ProtoBuf.WireType.String)
                    {
                        // intValue is reused here to hold the current field number for
                        // TryReadFieldHeader.
                        intValue = reader.FieldNumber;
                        do
                        {
                            long item = reader.ReadInt64();
                            source.Add(item);
                        }
                        while (reader.TryReadFieldHeader(intValue));
                    }
                    else
                    {
                        // A length-delimited field means packed form: header (17 << 3) | 2 = 138,
                        // a byte length, then bare varints. [5, 7] packed is 0x8A 0x01 0x02 0x05
                        // 0x07. HasSubValue reads until that length is consumed, and EndSubItem
                        // closes the sub-item so the outer loop resumes after it.
                        global::ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                        {
                            long item2 = reader.ReadInt64();
                            source.Add(item2);
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    // The same reference means the original list was appended to in place and
                    // needs no assignment. Otherwise the new list is attached to info, so an empty
                    // packed field still attaches an empty list where the member was null.
                    if (list == source)
                        continue;
                    info.effectCodes = source;
                    continue;
                }
                case 21:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    // Field 21 uses the same merge logic as field 17. Elements append to an
                    // existing activeConditionCodes list, or go into a new list that is attached
                    // afterwards.
                    List<long> source2 = info.activeConditionCodes;
                    List<long> list2 = source2;
                    if (source2 == null)
                    {
                        source2 = new List<long>();
                    }
                    
                    // Unpacked runs continue while headers repeat field 21. A String wire type
                    // means a packed block that is read to its length.
                    if (reader.WireType != global::ProtoBuf.WireType.String)
                    {
                        intValue = reader.FieldNumber;
                        do
                        {
                            long item3 = reader.ReadInt64();
                            source2.Add(item3);
                        }
                        while (reader.TryReadFieldHeader(intValue));
                    }
                    else
                    {
                        global::ProtoBuf.SubItemToken token2 = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                        {
                            long item4 = reader.ReadInt64();
                            source2.Add(item4);
                        }
                        ProtoReader.EndSubItem(token2, reader);
                    }
                    // Reference equality again decides whether the filled list has to be attached
                    // to info.
                    if (list2 == source2)
                        continue;
                    info.activeConditionCodes = source2;
                    continue;
                }
                case 22:
                {
                    if (info == null)
                    {
                        info = new SpecSkillOnPassiveInfo();
                        ProtoReader.NoteObject(info, reader);
                    }
                    bool isActiveConditionCheckType_OR = reader.ReadBoolean();
                    info.isActiveConditionCheckType_OR = isActiveConditionCheckType_OR;
                    continue;
                }
            }
            // Only field numbers without a case reach here, since every case ends in continue;
            // these include 1, 16, 18 to 20 and anything above 22. The target is still created, so
            // a message containing only such fields yields an object. SkipField then discards the
            // value according to its wire type.
            if (info == null)
            {
                info = new SpecSkillOnPassiveInfo();
                ProtoReader.NoteObject(info, reader);
            }
            reader.SkipField();
        }
        // info is still null here only when the message had no fields at all, for instance a
        // zero-length sub-message. A fresh, registered instance is returned in that case, so Read
        // never returns null.
        if (info == null)
        {
            info = new SpecSkillOnPassiveInfo();
            ProtoReader.NoteObject(info, reader);
        }
        return info;
    }
}
