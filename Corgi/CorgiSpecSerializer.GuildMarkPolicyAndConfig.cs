public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Builds or fills a SpecJewelInfo from a protobuf stream. If an instance is passed in, fields
    /// found in the stream overwrite or append to it and the rest keep their values. If null is
    /// passed, an object is created on the first field, or at the end if the message has no fields,
    /// so the method never returns null. Known field numbers start at 2, and any other number,
    /// including 1, goes to the default branch.
    /// </summary>
    private static Corgi.Spec.SpecJewelInfo Read(Corgi.Spec.SpecJewelInfo instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Each pass handles one field, or one run of adjacent repeated values.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecJewelInfo();
                // The new object is registered with the reader through NoteObject as soon as it is
                // created, before any of its fields are read into it.
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                {
                    string slot = reader.ReadString();
                    // Only a non-null result replaces the current slot. An empty string is not
                    // null and is stored as it is.
                    if (slot != null)
                    {
                        instance.slot = slot;
                    }
                    break;
                }
                case 3:
                {
                    // Repeated longs are appended to the existing list rather than replacing it.
                    // If field 3 shows up in two separate places in the stream, both runs end up
                    // in one list. A new list is made only when the instance has none.
                    System.Collections.Generic.List<long> original = instance.containedSkill;
                    System.Collections.Generic.List<long> list = original ?? new System.Collections.Generic.List<long>();
                    // Packed encoding: one length-delimited field holds the varints back to back,
                    // for example 10, 20, 30 under a single header. They are read until
                    // HasSubValue reports the sub-item is used up, and EndSubItem then returns the
                    // reader to the outer message.
                    if (reader.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            // Each varint is read as a 64-bit value, matching the list's element
                            // type.
                            list.Add(reader.ReadInt64());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        // Unpacked encoding: each value carries its own field-3 header. The first
                        // value is read under the header the outer loop already consumed.
                        // TryReadFieldHeader then consumes the next header only if it has the same
                        // field number, so three adjacent field-3 entries are read in one pass.
                        // The first different header is left for the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        } while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    // The property is assigned only when a new list was created here. When the
                    // existing list was used, the appends already landed in it.
                    if (!ReferenceEquals(original, list))
                    {
                        instance.containedSkill = list;
                    }
                    break;
                }
                case 4:
                {
                    // Same pattern as containedSkill but with 32-bit values. The two lists are
                    // filled independently, so nothing here keeps their lengths equal.
                    System.Collections.Generic.List<int> original = instance.containedSkillRatio;
                    System.Collections.Generic.List<int> list = original ?? new System.Collections.Generic.List<int>();
                    if (reader.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    if (!ReferenceEquals(original, list))
                    {
                        instance.containedSkillRatio = list;
                    }
                    break;
                }
                case 5:
                    // A scalar field that appears more than once is simply overwritten, so the
                    // last occurrence in the stream wins.
                    instance.jewelFusionCost = reader.ReadInt32();
                    break;
                case 6:
                {
                    int value = reader.ReadInt32();
                    // EquipType is accepted only in 0 to 8. A value such as 9, or a negative
                    // number, goes to ThrowEnumException instead of reaching the cast below.
                    if (value < 0 || value > 8)
                    {
                        reader.ThrowEnumException(typeof(Corgi.EquipType), value);
                    }
                    instance.equipType = (Corgi.EquipType)value;
                    break;
                }
                case 7:
                {
                    string iconName = reader.ReadString();
                    if (iconName != null)
                    {
                        instance.iconName = iconName;
                    }
                    break;
                }
                default:
                    // Unknown field numbers are skipped according to their wire type. A stream
                    // carrying fields this method doesn't handle still loads, and those values are
                    // dropped.
                    reader.SkipField();
                    break;
            }
        }
        // Reached only when the message had no fields at all, for example an object whose every
        // value was default and so was written as zero bytes. An instance is still created and
        // returned.
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecJewelInfo();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a SpecTermRankingRewardInfo as fields 2 to 5, emitting a field only when it differs
    /// from its default (a null string or a zero number). A field left out reads back as whatever
    /// the target instance already holds, which for a fresh instance is what its constructor
    /// leaves.
    /// </summary>
    private static void Write(Corgi.Spec.SpecTermRankingRewardInfo instance, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. A subclass instance goes to ThrowUnexpectedSubtype,
        // since only this type's members are written here.
        if (instance.GetType() != typeof(Corgi.Spec.SpecTermRankingRewardInfo))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecTermRankingRewardInfo), instance.GetType());
        }
        string rankingRewardSet = instance.rankingRewardSet;
        // Null strings are omitted, but an empty string is written as a zero-length field and
        // reads back as a value.
        if (rankingRewardSet != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(rankingRewardSet, writer);
        }
        int rankingRangeMin = instance.rankingRangeMin;
        // Zero is not written. For example, a min of 0 and a max of 10 produce a field 4 but no
        // field 3.
        if (rankingRangeMin != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(rankingRangeMin, writer);
        }
        int rankingRangeMax = instance.rankingRangeMax;
        if (rankingRangeMax != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(rankingRangeMax, writer);
        }
        // The reward set is a 64-bit value, written with WriteInt64 so it matches the ReadInt64 in
        // the reader.
        long rewardSet = instance.rewardSet;
        if (rewardSet != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(rewardSet, writer);
        }
    }

    /// <summary>
    /// Reads the fields 2 to 5 that the Write above produces. Strings replace the current value
    /// only when non-null, and repeated scalars overwrite, so the last one wins.
    /// </summary>
    private static Corgi.Spec.SpecTermRankingRewardInfo Read(Corgi.Spec.SpecTermRankingRewardInfo instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecTermRankingRewardInfo();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                {
                    string rankingRewardSet = reader.ReadString();
                    if (rankingRewardSet != null)
                    {
                        instance.rankingRewardSet = rankingRewardSet;
                    }
                    break;
                }
                case 3:
                    instance.rankingRangeMin = reader.ReadInt32();
                    break;
                case 4:
                    instance.rankingRangeMax = reader.ReadInt32();
                    break;
                case 5:
                    instance.rewardSet = reader.ReadInt64();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecTermRankingRewardInfo();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a SpecGuildMark. Each of the two enums is written as a varint only when it is not
    /// zero. Each is range-checked against the same bounds its Read enforces (category 0 to 3, type
    /// 0 to 6), so any enum value written here passes the reader's check.
    /// </summary>
    private static void Write(Corgi.Spec.SpecGuildMark instance, ProtoBuf.ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Corgi.Spec.SpecGuildMark))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildMark), instance.GetType());
        }
        string name = instance.Name;
        if (name != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        string iconName = instance.iconName;
        if (iconName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(iconName, writer);
        }
        long achievementStepCode = instance.achievementStepCode;
        if (achievementStepCode != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(achievementStepCode, writer);
        }
        Corgi.GuildAchievementCategory category = instance.category;
        // default(...) is the enum's zero value, so a zero category is never written.
        if (category != default(Corgi.GuildAchievementCategory))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            int categoryValue = (int)category;
            // The field header is emitted before the value is checked. For example, category 2
            // writes header 5 and then the varint 2, while a value cast to 4 goes to
            // ThrowEnumException instead of WriteInt32.
            if (categoryValue >= 0 && categoryValue <= 3)
            {
                ProtoBuf.ProtoWriter.WriteInt32(categoryValue, writer);
            }
            else
            {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, category);
            }
        }
        Corgi.GuildAchievementType achievementType = instance.achievementType;
        if (achievementType != default(Corgi.GuildAchievementType))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            // Same scheme for the achievement type, with the range 0 to 6 and field 6.
            int typeValue = (int)achievementType;
            if (typeValue >= 0 && typeValue <= 6)
            {
                ProtoBuf.ProtoWriter.WriteInt32(typeValue, writer);
            }
            else
            {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, achievementType);
            }
        }
    }

    /// <summary>
    /// Mirrors the writer's field numbers 2 to 6 and rejects enum values outside the ranges the
    /// writer allows.
    /// </summary>
    private static Corgi.Spec.SpecGuildMark Read(Corgi.Spec.SpecGuildMark instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecGuildMark();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                {
                    string name = reader.ReadString();
                    if (name != null)
                    {
                        instance.Name = name;
                    }
                    break;
                }
                case 3:
                {
                    string iconName = reader.ReadString();
                    if (iconName != null)
                    {
                        instance.iconName = iconName;
                    }
                    break;
                }
                case 4:
                    // The step code is read as a 64-bit varint, matching WriteInt64 in the writer.
                    instance.achievementStepCode = reader.ReadInt64();
                    break;
                case 5:
                {
                    int value = reader.ReadInt32();
                    // For example, a stored category of 5 or -1 is rejected here, while 0 to 3 is
                    // cast and assigned.
                    if (value < 0 || value > 3)
                    {
                        reader.ThrowEnumException(typeof(Corgi.GuildAchievementCategory), value);
                    }
                    instance.category = (Corgi.GuildAchievementCategory)value;
                    break;
                }
                case 6:
                {
                    int value = reader.ReadInt32();
                    if (value < 0 || value > 6)
                    {
                        reader.ThrowEnumException(typeof(Corgi.GuildAchievementType), value);
                    }
                    instance.achievementType = (Corgi.GuildAchievementType)value;
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecGuildMark();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// SpecGuildPolicy carries only its Name, in field 2. No other member of the object is written.
    /// </summary>
    private static void Write(Corgi.Spec.SpecGuildPolicy instance, ProtoBuf.ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Corgi.Spec.SpecGuildPolicy))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildPolicy), instance.GetType());
        }
        string name = instance.Name;
        if (name != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
    }

    /// <summary>
    /// Pairs with the Write above. Because only one field is known, a plain if takes the place of a
    /// switch.
    /// </summary>
    private static Corgi.Spec.SpecGuildPolicy Read(Corgi.Spec.SpecGuildPolicy instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecGuildPolicy();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            // Any field number other than 2 is skipped, so extra fields in the stream don't stop
            // the read.
            if (field == 2)
            {
                string name = reader.ReadString();
                if (name != null)
                {
                    instance.Name = name;
                }
            }
            else
            {
                reader.SkipField();
            }
        }
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecGuildPolicy();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// SpecConfig is a name paired with an int value. A value of 0 is not written, so an entry
    /// holding 0 and one with no value written read back alike.
    /// </summary>
    private static void Write(Corgi.Spec.SpecConfig instance, ProtoBuf.ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Corgi.Spec.SpecConfig))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecConfig), instance.GetType());
        }
        string name = instance.name;
        if (name != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        int value = instance.value;
        if (value != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(value, writer);
        }
    }

    /// <summary>
    /// Reads field 2 as name and field 3 as value. A repeated value field overwrites, so the last
    /// one wins.
    /// </summary>
    private static Corgi.Spec.SpecConfig Read(Corgi.Spec.SpecConfig instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecConfig();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                {
                    string name = reader.ReadString();
                    if (name != null)
                    {
                        instance.name = name;
                    }
                    break;
                }
                case 3:
                    instance.value = reader.ReadInt32();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecConfig();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes a SpecGuildRaidGroup. The dungeon list is written unpacked, with one field-2 header
    /// per element in list order, which Read handles in its non-packed branch.
    /// </summary>
    private static void Write(Corgi.Spec.SpecGuildRaidGroup instance, ProtoBuf.ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Corgi.Spec.SpecGuildRaidGroup))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecGuildRaidGroup), instance.GetType());
        }
        System.Collections.Generic.List<long> dungeon = instance.dungeon;
        if (dungeon != null)
        {
            // A null list and an empty list both write nothing. On reading, the instance's list is
            // left as it was in either case.
            foreach (long item in dungeon)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(item, writer);
            }
        }
        // The recommended level, recommendedCS, priority and tier are each left out when zero, as
        // with the other ints here.
        int recommendedLevel = instance.recommendedLevel;
        if (recommendedLevel != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(recommendedLevel, writer);
        }
        int recommendedCS = instance.recommendedCS;
        if (recommendedCS != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(recommendedCS, writer);
        }
        string representTexture = instance.representTexture;
        if (representTexture != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(representTexture, writer);
        }
        int priority = instance.priority;
        if (priority != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(priority, writer);
        }
        int tier = instance.tier;
        if (tier != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tier, writer);
        }
        string tierIcon = instance.tierIcon;
        if (tierIcon != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tierIcon, writer);
        }
    }

    /// <summary>
    /// Reads a raid group. Dungeon ids accumulate into a list, and the other fields are scalars or
    /// strings where the last occurrence wins.
    /// </summary>
    private static Corgi.Spec.SpecGuildRaidGroup Read(Corgi.Spec.SpecGuildRaidGroup instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecGuildRaidGroup();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                {
                    // As in SpecJewelInfo, a second run of field 2 later in the stream appends to
                    // the same list. Reading into an instance that already holds dungeons adds to
                    // them rather than replacing them.
                    System.Collections.Generic.List<long> original = instance.dungeon;
                    System.Collections.Generic.List<long> list = original ?? new System.Collections.Generic.List<long>();
                    if (reader.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        } while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    if (!ReferenceEquals(original, list))
                    {
                        instance.dungeon = list;
                    }
                    break;
                }
                case 3:
                    instance.recommendedLevel = reader.ReadInt32();
                    break;
                case 4:
                    instance.recommendedCS = reader.ReadInt32();
                    break;
                case 5:
                {
                    string representTexture = reader.ReadString();
                    if (representTexture != null)
                    {
                        instance.representTexture = representTexture;
                    }
                    break;
                }
                case 6:
                    instance.priority = reader.ReadInt32();
                    break;
                case 7:
                    instance.tier = reader.ReadInt32();
                    break;
                case 8:
                {
                    string tierIcon = reader.ReadString();
                    if (tierIcon != null)
                    {
                        instance.tierIcon = tierIcon;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecGuildRaidGroup();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }

    /// <summary>
    /// Writes level as field 2 and then commercialEquip as unpacked field 3. The reader takes the
    /// fields in any order.
    /// </summary>
    private static void Write(Corgi.Spec.SpecEquipGachaLevelInfo instance, ProtoBuf.ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Corgi.Spec.SpecEquipGachaLevelInfo))
        {
            ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecEquipGachaLevelInfo), instance.GetType());
        }
        int level = instance.level;
        if (level != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(level, writer);
        }
        // Each element gets its own field-3 header. An empty or null list leaves field 3 out
        // entirely.
        System.Collections.Generic.List<long> commercialEquip = instance.commercialEquip;
        if (commercialEquip != null)
        {
            foreach (long item in commercialEquip)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt64(item, writer);
            }
        }
    }

    /// <summary>
    /// Reads SpecEquipGachaLevelInfo fields 2 and 3 and skips any others.
    /// </summary>
    private static Corgi.Spec.SpecEquipGachaLevelInfo Read(Corgi.Spec.SpecEquipGachaLevelInfo instance, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                instance = new Corgi.Spec.SpecEquipGachaLevelInfo();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
            }
            switch (field)
            {
                case 2:
                    instance.level = reader.ReadInt32();
                    break;
                case 3:
                {
                    // commercialEquip uses the same packed-or-unpacked list reading as above,
                    // appending to any list already present on the instance.
                    System.Collections.Generic.List<long> original = instance.commercialEquip;
                    System.Collections.Generic.List<long> list = original ?? new System.Collections.Generic.List<long>();
                    if (reader.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt64());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt64());
                        } while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    if (!ReferenceEquals(original, list))
                    {
                        instance.commercialEquip = list;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }
        // An empty message still yields a new instance, so callers never get null back.
        if (instance == null)
        {
            instance = new Corgi.Spec.SpecEquipGachaLevelInfo();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
        }
        return instance;
    }
}
