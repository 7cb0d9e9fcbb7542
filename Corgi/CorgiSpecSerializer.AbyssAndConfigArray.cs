/*
 * Reads and writes several spec records in the protobuf wire format with hand-written protobuf-net
 * code, as one part of a TypeModel subclass: a shop package record, a config array of named longs,
 * an additional grinding record, an abyss dungeon stage list and an abyss background record. Each
 * Read overload walks field headers until the reader returns zero and switches on the field
 * number. It creates its target lazily and registers it with NoteObject, so it never returns null
 * and merges into any object passed in. Unknown field numbers are skipped, repeated fields are
 * accepted both packed and unpacked, and the shop record hands its nested lists to a NestedList
 * overload of Read in the same class. Each Write overload first rejects subclasses, then emits
 * only non-null or non-zero members as unpacked fields numbered from 2.
 */
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;

    public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Builds or fills a SpecShopPackageInfo from the current message, where fields 2 to 26
        /// each set one member and the loop ends when ReadFieldHeader returns zero at the end of
        /// the message or the enclosing sub-item. The obj argument may be null or an existing
        /// instance; an existing one keeps every member whose field does not appear, so reading
        /// twice into the same object merges the two inputs rather than resetting it.
        /// </summary>
        private static Corgi.Spec.SpecShopPackageInfo Read(Corgi.Spec.SpecShopPackageInfo obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // Each case ends with continue, so control always returns to read the next header; the
            // switch never falls out early and the method exits only when the header loop ends.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    // The null check and NoteObject call repeat in every case so the instance is
                    // created only once a field actually arrives, and is registered with the
                    // reader before any of its members are read or any nested item is started.
                    case 2:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Scalar int fields such as this one are taken as plain Int32 values with
                        // no range check; a repeated occurrence of the same field overwrites, so
                        // the last one wins.
                        obj.productCode = reader.ReadInt32();
                        continue;
                    case 3:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // A null result from ReadString leaves any price already on the object in
                        // place instead of clearing it; the same guard is used for every string
                        // member below.
                        string price = reader.ReadString();
                        if (price != null)
                        {
                            obj.price = price;
                        }
                        continue;
                    case 4:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.gemAmount = reader.ReadInt32();
                        continue;
                    case 5:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.fpAmount = reader.ReadInt32();
                        continue;
                    case 6:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.bonus = reader.ReadInt32();
                        continue;
                    case 7:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.gold = reader.ReadInt32();
                        continue;
                    case 8:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Nested list fields are length-delimited: StartSubItem limits the reader
                        // to this field's bytes, the NestedList overload of Read is handed the
                        // current list, and EndSubItem must follow to restore the outer limit
                        // before the next header is read, or the outer loop would stop early.
                        Corgi.NestedList<long> currentStaminaPotions = obj.staminaPotionList;
                        SubItemToken staminaPotionToken = ProtoReader.StartSubItem(reader);
                        Corgi.NestedList<long> readStaminaPotions = Read(currentStaminaPotions, reader);
                        ProtoReader.EndSubItem(staminaPotionToken, reader);
                        // Only a non-null result replaces the member, so a null from the nested
                        // read keeps whatever staminaPotionList already held.
                        if ((object)readStaminaPotions != null)
                        {
                            obj.staminaPotionList = readStaminaPotions;
                        }
                        continue;
                    case 9:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Field 9 follows the same sub-item pattern as field 8, for
                        // itemTicketList, including keeping the old list when the nested read
                        // yields null.
                        Corgi.NestedList<long> currentItemTickets = obj.itemTicketList;
                        SubItemToken itemTicketToken = ProtoReader.StartSubItem(reader);
                        Corgi.NestedList<long> readItemTickets = Read(currentItemTickets, reader);
                        ProtoReader.EndSubItem(itemTicketToken, reader);
                        if ((object)readItemTickets != null)
                        {
                            obj.itemTicketList = readItemTickets;
                        }
                        continue;
                    case 10:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // The start and end dates in fields 10 and 11 are kept as raw strings;
                        // nothing here parses or compares them, so any text is accepted.
                        string startDate = reader.ReadString();
                        if (startDate != null)
                        {
                            obj.startDate = startDate;
                        }
                        continue;
                    case 11:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        string endDate = reader.ReadString();
                        if (endDate != null)
                        {
                            obj.endDate = endDate;
                        }
                        continue;
                    case 12:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        string icon = reader.ReadString();
                        if (icon != null)
                        {
                            obj.icon = icon;
                        }
                        continue;
                    case 13:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // limitedCount and priority in fields 13 and 14 are stored exactly as
                        // read, including negative values.
                        obj.limitedCount = reader.ReadInt32();
                        continue;
                    case 14:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.priority = reader.ReadInt32();
                        continue;
                    case 15:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        string inAppId = reader.ReadString();
                        if (inAppId != null)
                        {
                            obj.inAppID = inAppId;
                        }
                        continue;
                    case 16:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // The raw value is range-checked before the cast: anything outside 0 to 5
                        // goes to ThrowEnumException, so for example 5 is stored as a
                        // PackageLimitType while 6 or -1 ends the read with an exception instead
                        // of storing an undefined enum value.
                        int limitValue = reader.ReadInt32();
                        if (limitValue < 0 || limitValue > 5)
                        {
                            reader.ThrowEnumException(typeof(Corgi.PackageLimitType), limitValue);
                        }
                        obj.limitType = (Corgi.PackageLimitType)limitValue;
                        continue;
                    case 17:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Field 17 uses the same StartSubItem, nested Read, EndSubItem sequence
                        // for dailyStaminaList.
                        Corgi.NestedList<long> currentDailyStamina = obj.dailyStaminaList;
                        SubItemToken dailyStaminaToken = ProtoReader.StartSubItem(reader);
                        Corgi.NestedList<long> readDailyStamina = Read(currentDailyStamina, reader);
                        ProtoReader.EndSubItem(dailyStaminaToken, reader);
                        if ((object)readDailyStamina != null)
                        {
                            obj.dailyStaminaList = readDailyStamina;
                        }
                        continue;
                    case 18:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Repeated strings arrive with one header per element; elements are
                        // appended to the existing fixedItemTypeList, or to a new list when the
                        // member is null, so several runs of field 18 accumulate.
                        List<string> itemTypes = obj.fixedItemTypeList;
                        List<string> originalItemTypes = itemTypes;
                        if (itemTypes == null)
                        {
                            itemTypes = new List<string>();
                        }
                        // The field number is saved so TryReadFieldHeader consumes the next header
                        // only when it repeats field 18, letting consecutive elements be read in
                        // one pass; any other header is left for the outer loop to dispatch.
                        int itemTypeField = reader.FieldNumber;
                        do
                        {
                            itemTypes.Add(reader.ReadString());
                        } while (reader.TryReadFieldHeader(itemTypeField));
                        // A reference comparison decides the assignment: an existing list was
                        // filled in place and needs no store, while a newly created one must be
                        // attached to the object.
                        if ((object)originalItemTypes != (object)itemTypes)
                        {
                            obj.fixedItemTypeList = itemTypes;
                        }
                        continue;
                    case 19:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Field 19 collects longs into fixedItemCodeList with the same
                        // reuse-or-create rule as the string list above.
                        List<long> itemCodes = obj.fixedItemCodeList;
                        List<long> originalItemCodes = itemCodes;
                        if (itemCodes == null)
                        {
                            itemCodes = new List<long>();
                        }
                        // Wire type String on a numeric repeated field means the packed form,
                        // where all varints share one length-delimited block; any other wire type
                        // means unpacked elements, each with its own header. Both branches append
                        // to the same list, so either encoding gives the same result.
                        if (reader.WireType != WireType.String)
                        {
                            int itemCodeField = reader.FieldNumber;
                            do
                            {
                                itemCodes.Add(reader.ReadInt64());
                            } while (reader.TryReadFieldHeader(itemCodeField));
                        }
                        else
                        {
                            SubItemToken itemCodeToken = ProtoReader.StartSubItem(reader);
                            while (true)
                            {
                                // HasSubValue returns false once the packed block's bytes are used
                                // up, which ends the loop; an empty block adds no elements but
                                // still leaves a new list attached when the member was null.
                                if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    break;
                                }
                                itemCodes.Add(reader.ReadInt64());
                            }
                            ProtoReader.EndSubItem(itemCodeToken, reader);
                        }
                        if ((object)originalItemCodes != (object)itemCodes)
                        {
                            obj.fixedItemCodeList = itemCodes;
                        }
                        continue;
                    case 20:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Field 20 fills fixedItemCountList as Int32 values, accepting packed and
                        // unpacked forms exactly as field 19 does; nothing checks that this list
                        // and the code list have matching lengths.
                        List<int> itemCounts = obj.fixedItemCountList;
                        List<int> originalItemCounts = itemCounts;
                        if (itemCounts == null)
                        {
                            itemCounts = new List<int>();
                        }
                        if (reader.WireType != WireType.String)
                        {
                            int itemCountField = reader.FieldNumber;
                            do
                            {
                                itemCounts.Add(reader.ReadInt32());
                            } while (reader.TryReadFieldHeader(itemCountField));
                        }
                        else
                        {
                            SubItemToken itemCountToken = ProtoReader.StartSubItem(reader);
                            while (true)
                            {
                                if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    break;
                                }
                                itemCounts.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(itemCountToken, reader);
                        }
                        if ((object)originalItemCounts != (object)itemCounts)
                        {
                            obj.fixedItemCountList = itemCounts;
                        }
                        continue;
                    case 21:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // packageType is a free-form string; no set of allowed values is checked
                        // during the read.
                        string packageType = reader.ReadString();
                        if (packageType != null)
                        {
                            obj.packageType = packageType;
                        }
                        continue;
                    case 22:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // skinCode, minCS and maxCS in fields 22 to 24 are plain Int32 reads, and
                        // nothing here checks that minCS is not above maxCS.
                        obj.skinCode = reader.ReadInt32();
                        continue;
                    case 23:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.minCS = reader.ReadInt32();
                        continue;
                    case 24:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.maxCS = reader.ReadInt32();
                        continue;
                    case 25:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // Fields 25 and 26 read dailyitemList and dailyitemTicketList through the
                        // same NestedList sub-item sequence, each kept unchanged when the nested
                        // read returns null.
                        Corgi.NestedList<long> currentDailyItems = obj.dailyitemList;
                        SubItemToken dailyItemToken = ProtoReader.StartSubItem(reader);
                        Corgi.NestedList<long> readDailyItems = Read(currentDailyItems, reader);
                        ProtoReader.EndSubItem(dailyItemToken, reader);
                        if ((object)readDailyItems != null)
                        {
                            obj.dailyitemList = readDailyItems;
                        }
                        continue;
                    case 26:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        Corgi.NestedList<long> currentDailyItemTickets = obj.dailyitemTicketList;
                        SubItemToken dailyItemTicketToken = ProtoReader.StartSubItem(reader);
                        Corgi.NestedList<long> readDailyItemTickets = Read(currentDailyItemTickets, reader);
                        ProtoReader.EndSubItem(dailyItemTicketToken, reader);
                        if ((object)readDailyItemTickets != null)
                        {
                            obj.dailyitemTicketList = readDailyItemTickets;
                        }
                        continue;
                    // Unknown field numbers, including 1 and anything above 26, are passed to
                    // SkipField so the rest of the message still parses; the instance is still
                    // created so the result stays non-null.
                    default:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecShopPackageInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            // Reached when the message carried no fields at all, such as an empty sub-item, so
            // callers always receive an instance even from zero bytes.
            if ((object)obj == null)
            {
                obj = new Corgi.Spec.SpecShopPackageInfo();
                ProtoReader.NoteObject((object)obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a SpecConfigArray as field 2 for name, skipped when null, then field 3 once per
        /// element of value. The exact-type check throws for any subclass, since only the members
        /// of SpecConfigArray itself are written.
        /// </summary>
        private static void Write(Corgi.Spec.SpecConfigArray obj, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)obj).GetType() != (object)typeof(Corgi.Spec.SpecConfigArray))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecConfigArray), ((object)obj).GetType());
            }
            string name = obj.name;
            if (name != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            long[] values = obj.value;
            if (values != null)
            {
                // Each element gets its own header in the unpacked form; an empty or null array
                // writes no field 3 at all, so after reading back into a new object the two cases
                // cannot be told apart.
                for (int i = 0; i < values.Length; i++)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt64(values[i], writer);
                }
            }
        }
        /// <summary>
        /// Fills a SpecConfigArray from field 2 (name) and field 3 (the long values), skipping
        /// other fields and creating the instance lazily as the other Read overloads do.
        /// </summary>
        private static Corgi.Spec.SpecConfigArray Read(Corgi.Spec.SpecConfigArray obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 2:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecConfigArray();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        string name = reader.ReadString();
                        if (name != null)
                        {
                            obj.name = name;
                        }
                        continue;
                    case 3:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecConfigArray();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        // value is an array, so elements are gathered in a temporary list and then
                        // concatenated onto the existing array; a second run of field 3, or
                        // reading into an object that already has values, appends rather than
                        // replaces.
                        long[] existing = obj.value;
                        long[] combined;
                        List<long> list = new List<long>();
                        int num;
                        // As with the list fields, a String wire type means one packed block and
                        // any other type means unpacked elements that each carry a header.
                        if (reader.WireType != WireType.String)
                        {
                            // num first holds the field number for TryReadFieldHeader and is
                            // reused further down for the old array length.
                            num = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadInt64());
                            } while (reader.TryReadFieldHeader(num));
                        }
                        else
                        {
                            SubItemToken valueToken = ProtoReader.StartSubItem(reader);
                            while (true)
                            {
                                if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    break;
                                }
                                list.Add(reader.ReadInt64());
                            }
                            ProtoReader.EndSubItem(valueToken, reader);
                        }
                        long[] previous = existing;
                        // Worked example: existing holds 2 values and this run read 3, so combined
                        // gets length 5, positions 0 and 1 are copied from existing and positions
                        // 2 to 4 from list.
                        int existingLength = ((previous != null) ? previous.Length : 0);
                        num = existingLength;
                        combined = new long[existingLength + list.Count];
                        // The copy is skipped when the old length is zero, which covers both a
                        // null and an empty existing array.
                        if (num != 0)
                        {
                            existing.CopyTo((System.Array)combined, 0);
                        }
                        // The new elements are placed after the old ones, starting at offset num,
                        // the old length.
                        list.CopyTo(combined, num);
                        if (combined != null)
                        {
                            obj.value = combined;
                        }
                        continue;
                    default:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecConfigArray();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if ((object)obj == null)
            {
                obj = new Corgi.Spec.SpecConfigArray();
                ProtoReader.NoteObject((object)obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes the four int members as fields 2 to 5, leaving out any that is zero. Because zero
        /// is never written, reading this output into an existing object cannot reset a nonzero
        /// member to zero; only a new object ends up with 0 in those members.
        /// </summary>
        private static void Write(Corgi.Spec.SpecAdditionalGrindingInfo obj, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)obj).GetType() != (object)typeof(Corgi.Spec.SpecAdditionalGrindingInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecAdditionalGrindingInfo), ((object)obj).GetType());
            }
            int level = obj.level;
            if (level != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(level, writer);
            }
            int exp = obj.exp;
            if (exp != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(exp, writer);
            }
            int earningEssence = obj.earningEssence;
            if (earningEssence != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(earningEssence, writer);
            }
            int goldIncreaseRatio = obj.goldIncreaseRatio;
            if (goldIncreaseRatio != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(goldIncreaseRatio, writer);
            }
        }
        /// <summary>
        /// Each of fields 2 to 5 sets one int member, with the last occurrence of a repeated field
        /// winning; other fields are skipped.
        /// </summary>
        private static Corgi.Spec.SpecAdditionalGrindingInfo Read(Corgi.Spec.SpecAdditionalGrindingInfo obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 2:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.level = reader.ReadInt32();
                        continue;
                    case 3:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.exp = reader.ReadInt32();
                        continue;
                    case 4:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.earningEssence = reader.ReadInt32();
                        continue;
                    case 5:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        obj.goldIncreaseRatio = reader.ReadInt32();
                        continue;
                    // Unknown fields are skipped with SkipField, and the instance is still created
                    // so callers never get null back.
                    default:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if ((object)obj == null)
            {
                obj = new Corgi.Spec.SpecAdditionalGrindingInfo();
                ProtoReader.NoteObject((object)obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes each stage as its own field 2 varint; a null list and an empty list both write
        /// nothing, so they read back the same way.
        /// </summary>
        private static void Write(Corgi.Spec.SpecAbyssDungeonInfo obj, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)obj).GetType() != (object)typeof(Corgi.Spec.SpecAbyssDungeonInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecAbyssDungeonInfo), ((object)obj).GetType());
            }
            List<long> stages = obj.stages;
            if (stages != null)
            {
                // The List<long> enumerator walks the list directly, and changing the list while
                // the write is in progress would make MoveNext throw.
                List<long>.Enumerator enumerator = stages.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    long current = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt64(current, writer);
                }
            }
        }
        /// <summary>
        /// Fills SpecAbyssDungeonInfo.stages from field 2, appending to an existing list so several
        /// runs of the field accumulate, and skips every other field.
        /// </summary>
        private static Corgi.Spec.SpecAbyssDungeonInfo Read(Corgi.Spec.SpecAbyssDungeonInfo obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 2:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAbyssDungeonInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        List<long> stages = obj.stages;
                        List<long> originalStages = stages;
                        if (stages == null)
                        {
                            stages = new List<long>();
                        }
                        // Both the packed block form and one-header-per-element form are accepted
                        // and append to the same list.
                        if (reader.WireType != WireType.String)
                        {
                            int stageField = reader.FieldNumber;
                            do
                            {
                                stages.Add(reader.ReadInt64());
                            } while (reader.TryReadFieldHeader(stageField));
                        }
                        else
                        {
                            SubItemToken stageToken = ProtoReader.StartSubItem(reader);
                            while (true)
                            {
                                if (!ProtoReader.HasSubValue(WireType.Variant, reader))
                                {
                                    break;
                                }
                                stages.Add(reader.ReadInt64());
                            }
                            ProtoReader.EndSubItem(stageToken, reader);
                        }
                        // The member is assigned only when a new list had to be created; an
                        // existing list was already filled in place.
                        if ((object)originalStages != (object)stages)
                        {
                            obj.stages = stages;
                        }
                        continue;
                    default:
                        if ((object)obj == null)
                        {
                            obj = new Corgi.Spec.SpecAbyssDungeonInfo();
                            ProtoReader.NoteObject((object)obj, reader);
                        }
                        reader.SkipField();
                        continue;
                }
            if ((object)obj == null)
            {
                obj = new Corgi.Spec.SpecAbyssDungeonInfo();
                ProtoReader.NoteObject((object)obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes seven list members as unpacked repeated fields 2 to 8: stageRange (2) and
        /// environmentColor (6) as Int32 varints, and parts, disableGameObjects and
        /// activeGameObjects1 to 3 as length-delimited strings. Each null list is skipped entirely,
        /// and the members are emitted in field-number order.
        /// </summary>
        private static void Write(Corgi.Spec.SpecAbyssBGInfo obj, ProtoBuf.ProtoWriter writer)
        {
            if ((object)((object)obj).GetType() != (object)typeof(Corgi.Spec.SpecAbyssBGInfo))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecAbyssBGInfo), ((object)obj).GetType());
            }
            List<int> stageRange = obj.stageRange;
            if (stageRange != null)
            {
                // One field 2 header and varint is written per stageRange element, so a list of 2
                // values becomes two separate fields rather than one packed block.
                List<int>.Enumerator enumerator = stageRange.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    int current = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(current, writer);
                }
            }
            // String lists use WireType.String headers, one per element, and the elements are
            // written in list order.
            List<string> parts = obj.parts;
            if (parts != null)
            {
                List<string>.Enumerator enumerator2 = parts.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    string current2 = enumerator2.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(current2, writer);
                }
            }
            List<string> disableGameObjects = obj.disableGameObjects;
            if (disableGameObjects != null)
            {
                List<string>.Enumerator enumerator3 = disableGameObjects.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    string current3 = enumerator3.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(current3, writer);
                }
            }
            List<string> activeGameObjects1 = obj.activeGameObjects1;
            if (activeGameObjects1 != null)
            {
                List<string>.Enumerator enumerator4 = activeGameObjects1.GetEnumerator();
                while (enumerator4.MoveNext())
                {
                    string current4 = enumerator4.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(current4, writer);
                }
            }
            // environmentColor goes out as field 6 Int32 varints, so each negative value takes the
            // full varint width on the wire.
            List<int> environmentColor = obj.environmentColor;
            if (environmentColor != null)
            {
                List<int>.Enumerator enumerator5 = environmentColor.GetEnumerator();
                while (enumerator5.MoveNext())
                {
                    int current5 = enumerator5.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(current5, writer);
                }
            }
            // activeGameObjects2 and activeGameObjects3 go out as fields 7 and 8, after
            // environmentColor, following the same per-element header pattern as the other string
            // lists.
            List<string> activeGameObjects2 = obj.activeGameObjects2;
            if (activeGameObjects2 != null)
            {
                List<string>.Enumerator enumerator6 = activeGameObjects2.GetEnumerator();
                while (enumerator6.MoveNext())
                {
                    string current6 = enumerator6.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(current6, writer);
                }
            }
            List<string> activeGameObjects3 = obj.activeGameObjects3;
            if (activeGameObjects3 != null)
            {
                List<string>.Enumerator enumerator7 = activeGameObjects3.GetEnumerator();
                while (enumerator7.MoveNext())
                {
                    string current7 = enumerator7.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(current7, writer);
                }
            }
        }
    }
