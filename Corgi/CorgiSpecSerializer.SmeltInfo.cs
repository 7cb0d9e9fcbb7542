public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Rebuilds a SpecEnchanceStatInfo from the reader's current message. When the caller passes an
    /// existing instance, the values read are assigned onto it. When the caller passes null, a new
    /// object is created at the first field header seen. Tags 2, 10, 11, 12, 15 and 16 are each
    /// read as Int32. Any other tag is skipped. The method never returns null: the check after the
    /// loop creates a default object even for a message with no fields.
    /// </summary>
    static Corgi.Spec.SpecEnchanceStatInfo Read(Corgi.Spec.SpecEnchanceStatInfo instance, ProtoBuf.ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns a tag number while fields remain and 0 at the end of the current
        // message, so the loop stops exactly at the message boundary. Each pass must consume the
        // whole field, either with a Read call or with SkipField, before the next header is read.
        while((field = source.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 2: // level
                    {
                        // The object is created and passed to NoteObject before its value is read,
                        // so the reader has it on record while the rest of the message is read.
                        // This null check is repeated in every case because any tag may arrive
                        // first.
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // Each case only assigns, so if tag 2 appears twice, for example with 3
                        // then 7, the level ends as 7. Tags that never appear keep whatever value
                        // the instance already held.
                        instance.level = source.ReadInt32();
                        break;
                    }
                case 10: // maxEnchance
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // Tags 10 to 12 and 15 to 16 have gaps between them and after tag 2. Any
                        // number in those gaps, such as 13, falls through to the default branch
                        // rather than to a neighbouring field.
                        instance.maxEnchance = source.ReadInt32();
                        break;
                    }
                case 11: // goldCost
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.goldCost = source.ReadInt32();
                        break;
                    }
                case 12: // goldCostIncrease
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.goldCostIncrease = source.ReadInt32();
                        break;
                    }
                case 15: // statValue
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.statValue = source.ReadInt32();
                        break;
                    }
                case 16: // enhanceValue
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.enhanceValue = source.ReadInt32();
                        break;
                    }
                // An unrecognised tag, for example 1 or 20, is consumed by SkipField according to
                // the wire type in its header. This keeps the reader aligned with the next field,
                // and extra fields in the data are tolerated without error.
                default:
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        source.SkipField();
                        break;
                    }
            }
        }
        // This line is reached with a null instance only when the loop ended on the first header.
        // A zero-length message therefore yields a default SpecEnchanceStatInfo rather than null.
        if (instance == null) {instance = new global::Corgi.Spec.SpecEnchanceStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
    /// <summary>
    /// Writes a SpecSmeltInfo as two optional Fixed32 float fields, tags 2 and 3. They match the
    /// ReadSingle calls in the Read overload below. A field whose value equals zero is left out of
    /// the output entirely.
    /// </summary>
    static void Write(global::Corgi.Spec.SpecSmeltInfo instance, ProtoBuf.ProtoWriter dest)
    {
        // The runtime type must be exactly SpecSmeltInfo. An instance of a derived type is
        // rejected through ThrowUnexpectedSubtype rather than written with only the base fields. A
        // null instance fails here at GetType with a NullReferenceException, so callers must pass
        // a non-null object.
        if(((object)instance).GetType() != typeof(global::Corgi.Spec.SpecSmeltInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSmeltInfo), ((object)instance).GetType());
        }
        float dustCountModifier;
        // The value is copied into a local once and then compared with 0F. Negative zero compares
        // equal to 0F and is omitted as well, whereas NaN never equals 0F and is always written.
        if((dustCountModifier = instance.dustCountModifier) != 0F)
        {
            // Fixed32 means the header is followed by exactly four bytes holding the float. The
            // header byte for tag 2 is (2 << 3) | 5 = 0x15, so a written dustCountModifier takes
            // five bytes in all.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest);
            ProtoBuf.ProtoWriter.WriteSingle(dustCountModifier, dest);
        }
        float dustRatio;
        if((dustRatio = instance.dustRatio) != 0F)
        {
            // The header byte for tag 3 is (3 << 3) | 5 = 0x1D. If both floats are zero, nothing
            // at all is written, and the message is empty on the wire.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, dest);
            ProtoBuf.ProtoWriter.WriteSingle(dustRatio, dest);
        }
    }
    /// <summary>
    /// Reads a SpecSmeltInfo using the same lazy-creation and skip pattern as the
    /// SpecEnchanceStatInfo reader above. Tags 2 and 3 are read back as floats.
    /// </summary>
    static Corgi.Spec.SpecSmeltInfo Read(Corgi.Spec.SpecSmeltInfo instance, ProtoBuf.ProtoReader source)
    {
        int field;
        while((field = source.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 2: // dustCountModifier
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // ReadSingle expects the Fixed32 wire type produced by Write for this tag.
                        // Reading four bytes here stays consistent only while both sides agree on
                        // that encoding.
                        instance.dustCountModifier = source.ReadSingle();
                        break;
                    }
                case 3: // dustRatio
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.dustRatio = source.ReadSingle();
                        break;
                    }
                default:
                    {
                        // Tags other than 2 and 3 are skipped. A message carrying only unknown
                        // fields still produces an object with its float fields at their prior
                        // values.
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        source.SkipField();
                        break;
                    }
            }
        }
        // Guarantees a non-null result when the message had no fields. This matches how omitted
        // zero floats come back: as absent fields, leaving the new object's own field values.
        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
    /// <summary>
    /// Writes a SpecSmeltStatInfo as up to 24 Int32 fields with tags 2 through 25, in ascending tag
    /// order. Each field is written only when non-zero, and the tags line up one-to-one with the
    /// cases in the Read overload that follows.
    /// </summary>
    static void Write(global::Corgi.Spec.SpecSmeltStatInfo instance, ProtoBuf.ProtoWriter dest)
    {
        // Same exact-type rule as the other writers: a derived instance throws, and a null
        // instance fails at GetType.
        if(((object)instance).GetType() != typeof(global::Corgi.Spec.SpecSmeltStatInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSmeltStatInfo), ((object)instance).GetType());
        }
        int level;
        // Each value is read into a local once, tested, and then written from that local. A level
        // of 0 produces no bytes, and the reader later sees the field as absent.
        if((level = instance.level) != 0)
        {
            // The Variant header for tag 2 is the single byte (2 << 3) | 0 = 0x10. Values 0 to 127
            // then take one byte, so a level of 5 is written as 0x10 0x05. Under the protobuf
            // varint rules, a negative Int32 is sign-extended and takes ten bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(level, dest);
        }
        int critRating;
        if((critRating = instance.critRating) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(critRating, dest);
        }
        int luckRating;
        if((luckRating = instance.luckRating) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(luckRating, dest);
        }
        int bitterRating;
        if((bitterRating = instance.bitterRating) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(bitterRating, dest);
        }
        int counterRating;
        if((counterRating = instance.counterRating) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(counterRating, dest);
        }
        int physicalPenetrate;
        if((physicalPenetrate = instance.physicalPenetrate) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(physicalPenetrate, dest);
        }
        int magicalPenetrate;
        if((magicalPenetrate = instance.magicalPenetrate) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(magicalPenetrate, dest);
        }
        int parryRating;
        if((parryRating = instance.parryRating) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(parryRating, dest);
        }
        int physicalMastery;
        if((physicalMastery = instance.physicalMastery) != 0)
        {
            // From tag 10 onward the header still fits in one byte, because tags up to 15 shift to
            // at most 0x78. Tag 10 is (10 << 3) | 0 = 0x50.
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(physicalMastery, dest);
        }
        int elementalMastery;
        if((elementalMastery = instance.elementalMastery) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(elementalMastery, dest);
        }
        int marksmanshipMastery;
        if((marksmanshipMastery = instance.marksmanshipMastery) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(marksmanshipMastery, dest);
        }
        int natureMastery;
        if((natureMastery = instance.natureMastery) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(natureMastery, dest);
        }
        int shadowMastery;
        if((shadowMastery = instance.shadowMastery) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(shadowMastery, dest);
        }
        int holyMastery;
        if((holyMastery = instance.holyMastery) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(holyMastery, dest);
        }
        int primalMastery;
        if((primalMastery = instance.primalMastery) != 0)
        {
            // Tag 16 is the first whose header needs two varint bytes: (16 << 3) = 128 is encoded
            // as 0x80 0x01. Every field from here to tag 25 costs one extra byte over the earlier
            // ones.
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(primalMastery, dest);
        }
        int spritMastery;
        if((spritMastery = instance.spritMastery) != 0)
        {
            // The member spritMastery is written under tag 17, and the reader maps tag 17 back to
            // the same member.
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(spritMastery, dest);
        }
        int hpRegen;
        if((hpRegen = instance.hpRegen) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(hpRegen, dest);
        }
        int powerConsumption;
        if((powerConsumption = instance.powerConsumption) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(powerConsumption, dest);
        }
        int toughness;
        if((toughness = instance.toughness) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(toughness, dest);
        }
        int mezResist;
        if((mezResist = instance.mezResist) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(mezResist, dest);
        }
        int smeltGoldCost;
        if((smeltGoldCost = instance.smeltGoldCost) != 0)
        {
            // smeltGoldCost and smeltGoldCostIncrease occupy tags 22 and 23. Like every field
            // here, each is simply omitted when zero rather than written with an explicit value.
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(smeltGoldCost, dest);
        }
        int smeltGoldCostIncrease;
        if((smeltGoldCostIncrease = instance.smeltGoldCostIncrease) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(smeltGoldCostIncrease, dest);
        }
        int enhanceEarningExp;
        if((enhanceEarningExp = instance.enhanceEarningExp) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(enhanceEarningExp, dest);
        }
        int enhanceEarningGold;
        if((enhanceEarningGold = instance.enhanceEarningGold) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
            // enhanceEarningGold at tag 25 is the highest tag written. Nothing is emitted to close
            // the message here; framing of the nested message is left to the caller.
            ProtoBuf.ProtoWriter.WriteInt32(enhanceEarningGold, dest);
        }
    }
    /// <summary>
    /// Reads a SpecSmeltStatInfo, with tags 2 to 25 mapping to the same members that Write emits
    /// under those tags. Tag 1 and any tag above 25 go to the default branch and are skipped.
    /// </summary>
    static Corgi.Spec.SpecSmeltStatInfo Read(Corgi.Spec.SpecSmeltStatInfo instance, ProtoBuf.ProtoReader source)
    {
        int field;
        while((field = source.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 2: // level
                    {
                        // The instance is created lazily and registered with NoteObject the first
                        // time any field, known or unknown, is met. That keeps a single object for
                        // the whole message.
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // Values are assigned in the order they arrive, not in tag order. A stream
                        // listing tag 25 before tag 2 still fills both members, and a repeated tag
                        // keeps only its last value.
                        instance.level = source.ReadInt32();
                        break;
                    }
                case 3: // critRating
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.critRating = source.ReadInt32();
                        break;
                    }
                case 4: // luckRating
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.luckRating = source.ReadInt32();
                        break;
                    }
                case 5: // bitterRating
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.bitterRating = source.ReadInt32();
                        break;
                    }
                case 6: // counterRating
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.counterRating = source.ReadInt32();
                        break;
                    }
                case 7: // physicalPenetrate
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.physicalPenetrate = source.ReadInt32();
                        break;
                    }
                case 8: // magicalPenetrate
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.magicalPenetrate = source.ReadInt32();
                        break;
                    }
                case 9: // parryRating
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.parryRating = source.ReadInt32();
                        break;
                    }
                case 10: // physicalMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.physicalMastery = source.ReadInt32();
                        break;
                    }
                case 11: // elementalMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.elementalMastery = source.ReadInt32();
                        break;
                    }
                case 12: // marksmanshipMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.marksmanshipMastery = source.ReadInt32();
                        break;
                    }
                case 13: // natureMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.natureMastery = source.ReadInt32();
                        break;
                    }
                case 14: // shadowMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.shadowMastery = source.ReadInt32();
                        break;
                    }
                case 15: // holyMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.holyMastery = source.ReadInt32();
                        break;
                    }
                case 16: // primalMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.primalMastery = source.ReadInt32();
                        break;
                    }
                case 17: // spritMastery
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // Tag 17 is read into spritMastery, mirroring the writer.
                        instance.spritMastery = source.ReadInt32();
                        break;
                    }
                case 18: // hpRegen
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.hpRegen = source.ReadInt32();
                        break;
                    }
                case 19: // powerConsumption
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.powerConsumption = source.ReadInt32();
                        break;
                    }
                case 20: // toughness
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.toughness = source.ReadInt32();
                        break;
                    }
                case 21: // mezResist
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.mezResist = source.ReadInt32();
                        break;
                    }
                case 22: // smeltGoldCost
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.smeltGoldCost = source.ReadInt32();
                        break;
                    }
                case 23: // smeltGoldCostIncrease
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.smeltGoldCostIncrease = source.ReadInt32();
                        break;
                    }
                case 24: // enhanceEarningExp
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.enhanceEarningExp = source.ReadInt32();
                        break;
                    }
                case 25: // enhanceEarningGold
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.enhanceEarningGold = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // SkipField consumes an unknown field of any wire type, so fields numbered
                        // outside 2 to 25 do not break reading of the fields that follow.
                        source.SkipField();
                        break;
                    }
            }
        }
        // An empty message produces a SpecSmeltStatInfo with every member at the value its
        // constructor gives it. Zero values omitted by Write come back the same way.
        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltStatInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
    /// <summary>
    /// Writes a SpecSmeltResetInfo as two optional Int32 Variant fields: smeltResetGem under tag 2
    /// and optionResetGem under tag 3. Each is left out when zero.
    /// </summary>
    static void Write(global::Corgi.Spec.SpecSmeltResetInfo instance, ProtoBuf.ProtoWriter dest)
    {
        if(((object)instance).GetType() != typeof(global::Corgi.Spec.SpecSmeltResetInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSmeltResetInfo), ((object)instance).GetType());
        }
        int smeltResetGem;
        // The header byte for tag 2 is 0x10 and for tag 3 is 0x18. A smeltResetGem of 300 is
        // written as 0x10 0xAC 0x02, because 300 needs two varint bytes.
        if((smeltResetGem = instance.smeltResetGem) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(smeltResetGem, dest);
        }
        int optionResetGem;
        if((optionResetGem = instance.optionResetGem) != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(optionResetGem, dest);
        }
    }
    /// <summary>
    /// Reads a SpecSmeltResetInfo by mapping tags 2 and 3 to the two Int32 members and skipping all
    /// other tags. It creates the instance lazily and never returns null.
    /// </summary>
    static Corgi.Spec.SpecSmeltResetInfo Read(Corgi.Spec.SpecSmeltResetInfo instance, ProtoBuf.ProtoReader source)
    {
        int field;
        while((field = source.ReadFieldHeader()) > 0)
        {
            switch(field)
            {
                case 2: // smeltResetGem
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltResetInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // ReadInt32 decodes the varint written by WriteInt32, including the
                        // ten-byte form used for negative values.
                        instance.smeltResetGem = source.ReadInt32();
                        break;
                    }
                case 3: // optionResetGem
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltResetInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        instance.optionResetGem = source.ReadInt32();
                        break;
                    }
                default:
                    {
                        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltResetInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
                        // Any tag other than 2 or 3 is skipped here after the instance has been
                        // ensured.
                        source.SkipField();
                        break;
                    }
            }
        }
        // A message with no fields leaves the loop at once, and this line supplies the default
        // object that is returned.
        if (instance == null) {instance = new global::Corgi.Spec.SpecSmeltResetInfo(); ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
}
