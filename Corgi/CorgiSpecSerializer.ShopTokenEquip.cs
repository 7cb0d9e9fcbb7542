/*
 * Converts three shop spec types to and from protobuf wire format as part of the
 * CorgiSpecSerializer type model. It holds a reader for SpecShopProductGemInfo, a writer and a
 * reader for SpecShopTokenEquipInfo, and a writer for SpecShopTokenTierTextInfo. Each reader pulls
 * field headers from a ProtoReader until none remain, creates its object lazily on the first
 * header or at the end, assigns each known field number to one member and skips the rest. Each
 * writer emits fields in ascending number order and omits zero numbers, zero enums and null lists.
 * Enums are mapped to fixed integers by explicit switch tables on both sides, so changing a code
 * means editing every matching switch together.
 */
using Corgi.Spec;
using System;
using System.Collections.Generic;
using Corgi;
#pragma warning disable CS1591, CS0612, CS3021, IDE0079, IDE1006
public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills the given instance, or a new object when it is null, from the current message. Fields
    /// 2 to 10 go to name, productCode, gemAmount, monthlyProduct, productSprite, bonusAmount,
    /// firstBonusAmount, dailyGemAmount and inAppID. Any other number, including 1, is skipped. A
    /// field that appears more than once is simply overwritten, so the last occurrence wins.
    /// </summary>
    private static global::Corgi.Spec.SpecShopProductGemInfo Read(global::Corgi.Spec.SpecShopProductGemInfo instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the message, which ends the loop. Every case
        // ends in continue, so only field numbers without a case fall through to the skip after
        // the switch.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 2:
                    {
                        // Every case repeats this lazy creation so the object exists, and is
                        // registered with the reader through NoteObject, before its first member
                        // is assigned. An instance passed in by the caller is filled in place
                        // instead.
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        string value = source.ReadString();
                        // A null from ReadString leaves the existing name untouched rather than
                        // clearing it.
                        if (value is not null) instance.name = value;
                        continue;
                    }
                case 3:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        // Stored as read, with no range check. A negative value arrives as a
                        // ten-byte varint under protobuf's int32 encoding.
                        instance.productCode = value;
                        continue;
                    }
                case 4:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.gemAmount = value;
                        continue;
                    }
                case 5:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Any nonzero varint on the wire reads as true.
                        bool value = source.ReadBoolean();
                        instance.monthlyProduct = value;
                        continue;
                    }
                case 6:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        string value = source.ReadString();
                        // Uses the same null guard as name, so a null result keeps the previous
                        // sprite value.
                        if (value is not null) instance.productSprite = value;
                        continue;
                    }
                case 7:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.bonusAmount = value;
                        continue;
                    }
                case 8:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.firstBonusAmount = value;
                        continue;
                    }
                case 9:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.dailyGemAmount = value;
                        continue;
                    }
                case 10:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        string value = source.ReadString();
                        // inAppID follows the same rule: a null string does not overwrite it.
                        if (value is not null) instance.inAppID = value;
                        continue;
                    }
            }
            // Reached only for a field number with no case. The object is still created here, so a
            // message holding only unknown fields still yields an instance. SkipField then
            // consumes the value according to its wire type, so the next header read starts at the
            // right byte.
            if (instance is null)
            {
                instance = new global::Corgi.Spec.SpecShopProductGemInfo();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        // An empty message returns 0 from the very first ReadFieldHeader and arrives here with
        // instance still null. Creating the object here means the method's result is never null.
        if (instance is null)
        {
            instance = new global::Corgi.Spec.SpecShopProductGemInfo();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// Writes the members as fields 2 to 8 in ascending order, each as a varint. Numeric and enum
    /// members equal to zero produce no bytes at all, so on read they keep whatever value the new
    /// instance started with. Example: tier 3 with every other member zero or null writes only the
    /// header for field 2 followed by the varint 3.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopTokenEquipInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A subclass instance is rejected through
        // ThrowUnexpectedSubtype, because this method writes only the members listed here.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopTokenEquipInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopTokenEquipInfo), obj.GetType());
        {
            var value = obj.tier;
            if (value != default(int))
            {
                // Field 2 is written as a varint; ProtoWriter sign-extends a negative tier into a
                // ten-byte varint.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            var value = obj.tokenCode;
            if (value != default(long))
            {
                // tokenCode is a long, so it is written with WriteInt64, still under the Variant
                // wire type.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            var value = obj.tokenAmount;
            if (value != default(int))
            {
                // tokenAmount goes out as field 4, using the same skip-if-zero rule as tier.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            var value = obj.equipType;
            // Zero (Weapon) is treated as the default and omitted, so the Weapon case inside the
            // switch is never reached; a reader sees a missing field 5 and keeps the object's
            // default.
            if (value != (global::Corgi.EquipType)0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                // Each named member maps to a fixed wire code, for example Helmet to 4 and Relic
                // to 8. The reader's table for field 5 must list the same codes.
                switch (value)
                {
                    case EquipType.Weapon:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case EquipType.Armor:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case EquipType.Cloak:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case EquipType.Trinket:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case EquipType.Helmet:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case EquipType.Glove:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case EquipType.Boots:
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case EquipType.HonorFlag:
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case EquipType.Relic:
                        global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    default:
                        // A value outside the named members, such as an integer cast to EquipType,
                        // reaches ThrowEnumException after the field-5 header has already been
                        // written to dest.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                        break;

                }
            }
        }
        {
            var value = obj.equipCode;
            if (value != default(long))
            {
                // equipCode is the second long member and is written like tokenCode.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            // A null list writes nothing. An empty list also writes nothing, because the loop body
            // never runs, so a reader cannot tell the two apart.
            var value = obj.enableChar;
            if (value is not null)
            {
                foreach (var item in value)
                {
                    // Unpacked encoding: each item gets its own field-7 header. For example,
                    // [Wizard, All] becomes header 7, varint 3, header 7, varint 99. Duplicates
                    // and list order are written exactly as they appear.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
                    switch (item)
                    {
                        // None has code 0 but is still written, because the zero-omission rule
                        // applies only to single members and not to list items.
                        case CharacterType.None:
                            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                            break;
                        case CharacterType.Guardian:
                            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            break;
                        case CharacterType.Assassin:
                            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                            break;
                        case CharacterType.Wizard:
                            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                            break;
                        case CharacterType.Cleric:
                            global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                            break;
                        case CharacterType.Ranger:
                            global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                            break;
                        case CharacterType.Druid:
                            global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                            break;
                        case CharacterType.Paladin:
                            global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                            break;
                        case CharacterType.Berserker:
                            global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                            break;
                        case CharacterType.Reaver:
                            global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                            break;
                        case CharacterType.Warlock:
                            global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                            break;
                        case CharacterType.Illusionist:
                            global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                            break;
                        case CharacterType.Mystic:
                            global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                            break;
                        case CharacterType.Brigand:
                            global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                            break;
                        case CharacterType.Bard:
                            global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                            break;
                        case CharacterType.Defiler:
                            global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                            break;
                        case CharacterType.Monk:
                            global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                            break;
                        // All is coded 99 rather than 17, so the codes are not contiguous. The
                        // reader must map 99 back explicitly.
                        case CharacterType.All:
                            global::ProtoBuf.ProtoWriter.WriteInt32(99, dest);
                            break;
                        default:
                            // Any value outside this table throws once earlier items have already
                            // gone out, so dest may hold a partial list.
                            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                            break;
                    }
                }
            }
        }
        {
            var value = obj.group;
            if (value != default(int))
            {
                // group is the last field written, as field 8. A zero group is omitted like the
                // other numbers.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
    }
    /// <summary>
    /// Fills the given instance, or a new object, from the current message, and is the counterpart
    /// of the writer above. Fields 2 to 8 map to tier, tokenCode, tokenAmount, equipType,
    /// equipCode, enableChar and group. enableChar is appended to rather than replaced. Unknown
    /// numbers are skipped, and the method's result is never null.
    /// </summary>
    private static global::Corgi.Spec.SpecShopTokenEquipInfo Read(global::Corgi.Spec.SpecShopTokenEquipInfo instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 2:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.tier = value;
                        continue;
                    }
                case 3:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The field is read as a 64-bit varint so the full long range written by
                        // WriteInt64 round-trips.
                        long value = source.ReadInt64();
                        instance.tokenCode = value;
                        continue;
                    }
                case 4:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.tokenAmount = value;
                        continue;
                    }
                case 5:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The raw integer is translated through the table below rather than cast,
                        // so an unknown code such as 9 is rejected instead of becoming an unnamed
                        // EquipType.
                        int raw = source.ReadInt32();
                        global::Corgi.EquipType value;
                        switch(raw)
                        {
                            case 0: value = EquipType.Weapon; break;
                            case 1: value = EquipType.Armor; break;
                            case 2: value = EquipType.Cloak; break;
                            case 3: value = EquipType.Trinket; break;
                            case 4: value = EquipType.Helmet; break;
                            case 5: value = EquipType.Glove; break;
                            case 6: value = EquipType.Boots; break;
                            case 7: value = EquipType.HonorFlag; break;
                            case 8: value = EquipType.Relic; break;
                            // The assignment after ThrowEnumException is only there to satisfy
                            // C#'s definite-assignment rule. The call raises a ProtoException, so
                            // equipType is never set from this branch.
                            default: source.ThrowEnumException(typeof(global::Corgi.EquipType), raw); value = default; break;
                        }
                        instance.equipType = value;
                        continue;
                    }
                case 6:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        long value = source.ReadInt64();
                        instance.equipCode = value;
                        continue;
                    }
                case 7:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Items are appended to the list already on the instance when there is
                        // one. Several field-7 runs in one message therefore accumulate, and a
                        // caller-supplied instance keeps its earlier items.
                        var tmp = instance.enableChar;
                        // Records whether the existing collection is a List<CharacterType>. The
                        // check after the loops uses this to decide whether the member needs to be
                        // assigned again.
                        var tmpAsList = tmp as List<CharacterType>;
                        if (tmp is null) tmp = new List<CharacterType>();
                        // A non-String wire type means unpacked items, one varint per header,
                        // which is what the writers in this class produce. A String wire type
                        // means packed items: one length-delimited block of varints.
                        if (source.WireType != ProtoBuf.WireType.String) // primitive
                        {
                            int fieldNumber = source.FieldNumber;
                            // A do-while is used because the first header has already been read.
                            // TryReadFieldHeader consumes the next header only if it carries the
                            // same field number, so a run of consecutive field-7 items is read in
                            // one pass and any other header is left for the outer loop.
                            do
                            {
                                int raw = source.ReadInt32();
                                switch(raw)
                                {
                                    case 0: tmp.Add(CharacterType.None); break;
                                    case 1: tmp.Add(CharacterType.Guardian); break;
                                    case 2: tmp.Add(CharacterType.Assassin); break;
                                    case 3: tmp.Add(CharacterType.Wizard); break;
                                    case 4: tmp.Add(CharacterType.Cleric); break;
                                    case 5: tmp.Add(CharacterType.Ranger); break;
                                    case 6: tmp.Add(CharacterType.Druid); break;
                                    case 7: tmp.Add(CharacterType.Paladin); break;
                                    case 8: tmp.Add(CharacterType.Berserker); break;
                                    case 9: tmp.Add(CharacterType.Reaver); break;
                                    case 10: tmp.Add(CharacterType.Warlock); break;
                                    case 11: tmp.Add(CharacterType.Illusionist); break;
                                    case 12: tmp.Add(CharacterType.Mystic); break;
                                    case 13: tmp.Add(CharacterType.Brigand); break;
                                    case 14: tmp.Add(CharacterType.Bard); break;
                                    case 15: tmp.Add(CharacterType.Defiler); break;
                                    case 16: tmp.Add(CharacterType.Monk); break;
                                    case 99: tmp.Add(CharacterType.All); break;
                                    // Codes run from 0 to 16 and then 99. Any other value, for
                                    // example 17, throws.
                                    default: source.ThrowEnumException(typeof(CharacterType), raw); break;
                                }
                            } while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // StartSubItem enters the length-delimited block and returns a token.
                            // HasSubValue reports whether bytes remain inside that block.
                            // EndSubItem must receive the same token to leave the block and resume
                            // the outer message.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            {
                                int raw = source.ReadInt32();
                                switch(raw)
                                {
                                    case 0: tmp.Add(CharacterType.None); break;
                                    case 1: tmp.Add(CharacterType.Guardian); break;
                                    case 2: tmp.Add(CharacterType.Assassin); break;
                                    case 3: tmp.Add(CharacterType.Wizard); break;
                                    case 4: tmp.Add(CharacterType.Cleric); break;
                                    case 5: tmp.Add(CharacterType.Ranger); break;
                                    case 6: tmp.Add(CharacterType.Druid); break;
                                    case 7: tmp.Add(CharacterType.Paladin); break;
                                    case 8: tmp.Add(CharacterType.Berserker); break;
                                    case 9: tmp.Add(CharacterType.Reaver); break;
                                    case 10: tmp.Add(CharacterType.Warlock); break;
                                    case 11: tmp.Add(CharacterType.Illusionist); break;
                                    case 12: tmp.Add(CharacterType.Mystic); break;
                                    case 13: tmp.Add(CharacterType.Brigand); break;
                                    case 14: tmp.Add(CharacterType.Bard); break;
                                    case 15: tmp.Add(CharacterType.Defiler); break;
                                    case 16: tmp.Add(CharacterType.Monk); break;
                                    case 99: tmp.Add(CharacterType.All); break;
                                    default: source.ThrowEnumException(typeof(CharacterType), raw); break;
                                }
                            }
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        // If tmp is the very list taken from the instance, the items were added in
                        // place and the member is left as it is. Otherwise it is assigned back:
                        // either a new list or an existing collection that is not a
                        // List<CharacterType>. Example: enableChar is null, so a new list is
                        // built, tmpAsList is null and differs from tmp, and the new list is
                        // assigned.
                        tmp = tmpAsList == tmp ? null : tmp;
                        if (tmp is not null) instance.enableChar = tmp;
                        continue;
                    }
                case 8:
                    {
                        if (instance is null)
                        {
                            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                            ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        int value = source.ReadInt32();
                        instance.group = value;
                        continue;
                    }
            }
            // Handles numbers with no case, such as 1 or 9, which are skipped after the object is
            // ensured to exist.
            if (instance is null)
            {
                instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
                ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            source.SkipField();
        }
        // A message with no fields at all still produces a fresh instance here.
        if (instance is null)
        {
            instance = new global::Corgi.Spec.SpecShopTokenEquipInfo();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }
    /// <summary>
    /// Writes tier as field 2 and enableChar as unpacked field 3. It uses the same zero-omission
    /// rule and the same CharacterType code table that SpecShopTokenEquipInfo uses for its field 7,
    /// but here the list sits at field number 3.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecShopTokenTierTextInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Rejects subclasses for the same reason as the token-equip writer: only this exact type's
        // members are known.
        if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopTokenTierTextInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopTokenTierTextInfo), obj.GetType());
        {
            var value = obj.tier;
            if (value != default(int))
            {
                // A zero tier is omitted, so a reader keeps the starting value of a new object.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            var value = obj.enableChar;
            if (value is not null)
            {
                foreach (var item in value)
                {
                    // One header per item, so a list of n characters costs n headers plus n
                    // varints. A null or empty list adds nothing.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                    switch (item)
                    {
                        case CharacterType.None:
                            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                            break;
                        case CharacterType.Guardian:
                            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            break;
                        case CharacterType.Assassin:
                            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                            break;
                        case CharacterType.Wizard:
                            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                            break;
                        case CharacterType.Cleric:
                            global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                            break;
                        case CharacterType.Ranger:
                            global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                            break;
                        case CharacterType.Druid:
                            global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                            break;
                        case CharacterType.Paladin:
                            global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                            break;
                        case CharacterType.Berserker:
                            global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                            break;
                        case CharacterType.Reaver:
                            global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                            break;
                        case CharacterType.Warlock:
                            global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                            break;
                        case CharacterType.Illusionist:
                            global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                            break;
                        case CharacterType.Mystic:
                            global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                            break;
                        case CharacterType.Brigand:
                            global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                            break;
                        case CharacterType.Bard:
                            global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                            break;
                        case CharacterType.Defiler:
                            global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                            break;
                        case CharacterType.Monk:
                            global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                            break;
                        // All maps to 99 here as well, matching the token-equip writer and reader.
                        case CharacterType.All:
                            global::ProtoBuf.ProtoWriter.WriteInt32(99, dest);
                            break;
                        default:
                            // Unnamed CharacterType values throw, and items written before them
                            // stay in dest.
                            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                            break;
                    }
                }
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE0079, IDE1006
