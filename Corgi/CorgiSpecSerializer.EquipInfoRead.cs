#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using Corgi;
using Corgi.Spec;
    public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills a SpecEquipInfo from a protobuf-net reader, one field per header until
        /// ReadFieldHeader returns 0 at the end of this message. A non-null instance is updated in
        /// place, so fields absent from the stream keep whatever values the caller already set. The
        /// same instance is returned, or a new one if null was passed.
        /// </summary>
        static global::Corgi.Spec.SpecEquipInfo Read(global::Corgi.Spec.SpecEquipInfo instance, global::ProtoBuf.ProtoReader source)
        {
            // num holds the field number of the header just read. Because the assignment sits
            // inside the loop condition, every pass starts on a fresh header, and a return of 0
            // ends the message; protobuf field numbers start at 1, so 0 is never a real field. For
            // example, a stream with headers 6 and 9 followed by the end runs the body twice and
            // then stops.
            int num;
            // Field numbers start at 2 here; number 1 has no case of its own and falls into the
            // default branch, where it is skipped like any other unknown field.
            while((num = source.ReadFieldHeader()) > 0)
                switch(num)
                {
                    // Field 2 is the only single string field. If field 2 occurs twice in one
                    // stream, the second non-null value replaces the iconName stored by the first.
                    case 2:
                        // Every case creates the object lazily, before its first field is stored.
                        // This repeated guard keeps that true whichever field arrives first in the
                        // stream.
                        if(instance == null)
                        {
                            // The object is built with its parameterless constructor, so whatever
                            // that constructor sets survives for fields the stream leaves out.
                            // When adding a case, copy this guard and the NoteObject call as they
                            // are, and put the field's own store after them, because that store
                            // dereferences instance.
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            // NoteObject registers the new object with the reader straight after
                            // creation, before any of its fields are read. Moving it later would
                            // give the reader a different object order from the one it expects.
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadString consumes the length prefix and the bytes after it in one
                        // call, so no further step is needed to leave the reader on the next
                        // header. The value is held in tmp1 first so that the null check can run
                        // before the field is touched.
                        var tmp1 = source.ReadString();
                        // A null result leaves the existing iconName untouched instead of clearing
                        // it.
                        if(tmp1 != null)
                            instance.iconName = tmp1;
                        // Each break returns control to the while condition, which reads the next
                        // header. The order of cases inside the switch has no effect on decoding.
                        break;
                    // Field 3 carries equipType. It is decoded independently of field 4, so
                    // nothing here checks that a subType belongs to the equipType stored beside
                    // it; a Bow subType next to an Armor equipType loads without complaint.
                    case 3:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            // This is the same lazy-creation guard as in case 2. At most one such
                            // guard actually creates an object per call, because instance stays
                            // non-null once set.
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Enum values are read as plain int32 and mapped through an explicit
                        // table, so the wire numbers stay tied to these cases rather than to the
                        // enum's own numbering. Reordering enum members would not change the wire
                        // format, but changing a case number would.
                        var tmp2 = default(global::Corgi.EquipType);
                        // ReadInt32 returns the raw varint as an int, so a negative number or any
                        // code above 8 reaches the default branch. Worked example: a varint of 7
                        // selects HonorFlag, while a varint of 9 throws an enum exception that
                        // names EquipType and 9.
                        var val2 = source.ReadInt32();
                        switch(val2)
                        {
                            case 0: tmp2 = global::Corgi.EquipType.Weapon; break;
                            case 1: tmp2 = global::Corgi.EquipType.Armor; break;
                            case 2: tmp2 = global::Corgi.EquipType.Cloak; break;
                            case 3: tmp2 = global::Corgi.EquipType.Trinket; break;
                            case 4: tmp2 = global::Corgi.EquipType.Helmet; break;
                            case 5: tmp2 = global::Corgi.EquipType.Glove; break;
                            case 6: tmp2 = global::Corgi.EquipType.Boots; break;
                            case 7: tmp2 = global::Corgi.EquipType.HonorFlag; break;
                            case 8: tmp2 = global::Corgi.EquipType.Relic; break;
                            // An unlisted number throws instead of storing a cast value. Adding an
                            // EquipType member also needs a case here, or data that uses it fails
                            // to load.
                            default: source.ThrowEnumException(typeof(global::Corgi.EquipType), val2); break;
                        }
                        // The store comes after the switch, so when the default branch throws,
                        // this line never runs and equipType keeps its earlier value. Fields
                        // stored by earlier cases in this call stay on the instance. A caller that
                        // passed null receives nothing, because the exception leaves Read before
                        // its return.
                        instance.equipType = tmp2;
                        break;
                    // Field 4 is subType, decoded with the same read-then-table steps as field 3
                    // but against its own twenty codes.
                    case 4:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        var tmp3 = default(global::Corgi.EquipSubType);
                        // Worked example: a varint of 12 maps to Gauntlet and 19 maps to
                        // HonorFlag, while 20 or -1 falls outside the table and throws.
                        // EquipSubType has members named Trinket and HonorFlag, as EquipType does,
                        // but they belong to separate enum types and are never converted into each
                        // other here.
                        var val3 = source.ReadInt32();
                        // The same closed-table rule applies to EquipSubType: the codes run 0 to
                        // 19 with no gaps, and anything outside that range throws.
                        switch(val3)
                        {
                            case 0: tmp3 = global::Corgi.EquipSubType.Etc; break;
                            case 1: tmp3 = global::Corgi.EquipSubType.OneHanded; break;
                            case 2: tmp3 = global::Corgi.EquipSubType.TwoHanded; break;
                            case 3: tmp3 = global::Corgi.EquipSubType.Scepter; break;
                            case 4: tmp3 = global::Corgi.EquipSubType.Staff; break;
                            case 5: tmp3 = global::Corgi.EquipSubType.Bow; break;
                            case 6: tmp3 = global::Corgi.EquipSubType.Dagger; break;
                            case 7: tmp3 = global::Corgi.EquipSubType.Heavy; break;
                            case 8: tmp3 = global::Corgi.EquipSubType.Medium; break;
                            case 9: tmp3 = global::Corgi.EquipSubType.Robe; break;
                            case 10: tmp3 = global::Corgi.EquipSubType.Helm; break;
                            case 11: tmp3 = global::Corgi.EquipSubType.Hood; break;
                            case 12: tmp3 = global::Corgi.EquipSubType.Gauntlet; break;
                            case 13: tmp3 = global::Corgi.EquipSubType.Mitt; break;
                            case 14: tmp3 = global::Corgi.EquipSubType.PlateBoots; break;
                            case 15: tmp3 = global::Corgi.EquipSubType.Shoes; break;
                            case 16: tmp3 = global::Corgi.EquipSubType.BlueCloak; break;
                            case 17: tmp3 = global::Corgi.EquipSubType.RedCloak; break;
                            case 18: tmp3 = global::Corgi.EquipSubType.Trinket; break;
                            case 19: tmp3 = global::Corgi.EquipSubType.HonorFlag; break;
                            default: source.ThrowEnumException(typeof(global::Corgi.EquipSubType), val3); break;
                        }
                        // As with equipType, subType is assigned only after a code matches, so a
                        // throwing value leaves the previous subType in place.
                        instance.subType = tmp3;
                        break;
                    case 5:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        var tmp4 = default(global::Corgi.EquipGrade);
                        // Worked example: a varint of 3 selects Epic and 5 selects Legendary; 6 or
                        // any negative value throws an enum exception naming EquipGrade.
                        var val4 = source.ReadInt32();
                        // EquipGrade codes run 0 to 5. None is 0, which is also the value left
                        // behind if the field is never sent.
                        switch(val4)
                        {
                            case 0: tmp4 = global::Corgi.EquipGrade.None; break;
                            case 1: tmp4 = global::Corgi.EquipGrade.Common; break;
                            case 2: tmp4 = global::Corgi.EquipGrade.Rare; break;
                            case 3: tmp4 = global::Corgi.EquipGrade.Epic; break;
                            case 4: tmp4 = global::Corgi.EquipGrade.Fabled; break;
                            case 5: tmp4 = global::Corgi.EquipGrade.Legendary; break;
                            default: source.ThrowEnumException(typeof(global::Corgi.EquipGrade), val4); break;
                        }
                        // equipGrade is stored only once a code has matched. On an existing
                        // instance, a later grade field overwrites the earlier one.
                        instance.equipGrade = tmp4;
                        break;
                    // Field 6 begins the run of plain int32 fields. equipLevel takes the varint as
                    // it is, with no range check, so zero and negative levels are stored
                    // unchanged.
                    case 6:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.equipLevel = source.ReadInt32();
                        break;
                    case 7:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // An existing list is appended to and never cleared, so reading into an
                        // instance that already has enableChar entries keeps the old entries in
                        // front of the new ones. A new list is made only when the field is null.
                        var tmp8 = instance.enableChar;
                        // The list is written back at the end of the first occurrence, so a second
                        // occurrence of field 7 later in the stream finds it non-null and appends
                        // to it. Worked example: a packed block holding 1, followed elsewhere by a
                        // separate unpacked value of 4, leaves enableChar as Guardian, Cleric.
                        var oldVal8 = tmp8;
                        if(tmp8 == null)
                            tmp8 = new global::System.Collections.Generic.List<global::Corgi.CharacterType>();
                        // Repeated scalars can arrive in two encodings, and both are accepted. In
                        // the packed form, wire type String, one length-delimited block holds
                        // every value. In the unpacked form, each value has its own header.
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            // StartSubItem reads the block's length prefix, narrows the reader to
                            // those bytes and returns a token for the matching EndSubItem. Worked
                            // example: a block of length 2 holding bytes 1 and 5 yields Guardian
                            // and then Ranger, because each code below 128 fits in one varint
                            // byte.
                            var token8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue reads varints until the block's length is used up. An
                            // empty packed block adds nothing but still leaves the list non-null.
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                // tmp6 is another name for the same list as tmp8, so Add here
                                // changes the very list that is later checked and written back;
                                // only the reference is copied.
                                var tmp6 = tmp8;
                                var tmp7 = default(global::Corgi.CharacterType);
                                // Worked example: 99 gives All and 16 gives Monk, while 17 and 98
                                // both throw. Values are added in stream order and duplicates are
                                // kept, so a block of 3, 3 adds Wizard twice.
                                var val7 = source.ReadInt32();
                                switch(val7)
                                {
                                    case 0: tmp7 = global::Corgi.CharacterType.None; break;
                                    case 1: tmp7 = global::Corgi.CharacterType.Guardian; break;
                                    case 2: tmp7 = global::Corgi.CharacterType.Assassin; break;
                                    case 3: tmp7 = global::Corgi.CharacterType.Wizard; break;
                                    case 4: tmp7 = global::Corgi.CharacterType.Cleric; break;
                                    case 5: tmp7 = global::Corgi.CharacterType.Ranger; break;
                                    case 6: tmp7 = global::Corgi.CharacterType.Druid; break;
                                    case 7: tmp7 = global::Corgi.CharacterType.Paladin; break;
                                    case 8: tmp7 = global::Corgi.CharacterType.Berserker; break;
                                    case 9: tmp7 = global::Corgi.CharacterType.Reaver; break;
                                    case 10: tmp7 = global::Corgi.CharacterType.Warlock; break;
                                    case 11: tmp7 = global::Corgi.CharacterType.Illusionist; break;
                                    case 12: tmp7 = global::Corgi.CharacterType.Mystic; break;
                                    case 13: tmp7 = global::Corgi.CharacterType.Brigand; break;
                                    case 14: tmp7 = global::Corgi.CharacterType.Bard; break;
                                    case 15: tmp7 = global::Corgi.CharacterType.Defiler; break;
                                    case 16: tmp7 = global::Corgi.CharacterType.Monk; break;
                                    // CharacterType is not contiguous: 0 to 16 are single classes,
                                    // and 99 maps to All. Any code in between, such as 17, throws.
                                    case 99: tmp7 = global::Corgi.CharacterType.All; break;
                                    // If this throws partway through a block, the values already
                                    // added stay in the list. When the list came from the
                                    // instance, they remain visible on it. When the list was
                                    // created here, it is dropped, because the write-back below is
                                    // never reached.
                                    default: source.ThrowEnumException(typeof(global::Corgi.CharacterType), val7); break;
                                }tmp6.Add(tmp7);
                            }
                            // EndSubItem must pair with the token from StartSubItem; it restores
                            // the reader's outer limit so that the field loop can carry on past
                            // the block.
                            global::ProtoBuf.ProtoReader.EndSubItem(token8, source);
                        }
                        else
                        {
                            // In the unpacked form the header for the first value has already been
                            // consumed. So the loop reads a value first and then uses
                            // TryReadFieldHeader to take further headers only while they carry the
                            // same field number. A different header is left for the outer loop.
                            var field8 = source.FieldNumber;
                            // field8 is always 7 in this branch. Worked example: headers 7 (value
                            // 3), 7 (value 99) and 8 (value 10) add Wizard and All.
                            // TryReadFieldHeader(7) then fails on header 8 and leaves it for the
                            // outer loop, which stores 10 in minCharLevel.
                            do
                            {
                                var tmp9 = tmp8;
                                var tmp10 = default(global::Corgi.CharacterType);
                                var val10 = source.ReadInt32();
                                switch(val10)
                                {
                                    case 0: tmp10 = global::Corgi.CharacterType.None; break;
                                    case 1: tmp10 = global::Corgi.CharacterType.Guardian; break;
                                    case 2: tmp10 = global::Corgi.CharacterType.Assassin; break;
                                    case 3: tmp10 = global::Corgi.CharacterType.Wizard; break;
                                    case 4: tmp10 = global::Corgi.CharacterType.Cleric; break;
                                    case 5: tmp10 = global::Corgi.CharacterType.Ranger; break;
                                    case 6: tmp10 = global::Corgi.CharacterType.Druid; break;
                                    case 7: tmp10 = global::Corgi.CharacterType.Paladin; break;
                                    case 8: tmp10 = global::Corgi.CharacterType.Berserker; break;
                                    case 9: tmp10 = global::Corgi.CharacterType.Reaver; break;
                                    case 10: tmp10 = global::Corgi.CharacterType.Warlock; break;
                                    case 11: tmp10 = global::Corgi.CharacterType.Illusionist; break;
                                    case 12: tmp10 = global::Corgi.CharacterType.Mystic; break;
                                    case 13: tmp10 = global::Corgi.CharacterType.Brigand; break;
                                    case 14: tmp10 = global::Corgi.CharacterType.Bard; break;
                                    case 15: tmp10 = global::Corgi.CharacterType.Defiler; break;
                                    case 16: tmp10 = global::Corgi.CharacterType.Monk; break;
                                    // This unpacked table repeats the packed one, including the
                                    // jump from 16 to 99. A change to the CharacterType codes must
                                    // be made in both places, or the same list will load in one
                                    // encoding and fail in the other.
                                    case 99: tmp10 = global::Corgi.CharacterType.All; break;
                                    default: source.ThrowEnumException(typeof(global::Corgi.CharacterType), val10); break;
                                }tmp9.Add(tmp10);
                            } while(source.TryReadFieldHeader(field8));
                        }
                        // The list is written back only when it was newly created; an existing
                        // list was filled in place and needs no reassignment.
                        if(oldVal8 != tmp8)
                            instance.enableChar = tmp8;
                        // After this break, enableChar on the instance refers to the list holding
                        // every value read so far, whether that list was created here or already
                        // existed.
                        break;
                    case 8:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Plain int32 fields are assigned directly. A repeated field number
                        // overwrites the earlier value, so the last occurrence wins.
                        instance.minCharLevel = source.ReadInt32();
                        break;
                    // Fields 9 to 19 each store one int32 stat with no range or sign check. They
                    // share no state with one another, so their order in the stream does not
                    // matter, and any of them left out keeps the value the instance already had.
                    case 9:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.attackPower = source.ReadInt32();
                        break;
                    case 10:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // armor holds a raw int32 and is unrelated to EquipType.Armor.
                        // StatType.Armor, code 8, appears only inside the randomStat list and is
                        // never reconciled with this field.
                        instance.armor = source.ReadInt32();
                        break;
                    case 11:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // spellPower and spellResist (field 12) are independent raw values. The
                        // randomStat list in field 20 can also name SpellPower or SpellResist, but
                        // that list and these fields are never compared here.
                        instance.spellPower = source.ReadInt32();
                        break;
                    case 12:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.spellResist = source.ReadInt32();
                        break;
                    case 13:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.hp = source.ReadInt32();
                        break;
                    case 14:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.hpRegen = source.ReadInt32();
                        break;
                    case 15:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // critRating, along with luckRating in field 16, follows the same plain
                        // pattern. StatType has its own CritRating code, 11, which is used only
                        // inside the randomStat list.
                        instance.critRating = source.ReadInt32();
                        break;
                    case 16:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.luckRating = source.ReadInt32();
                        break;
                    case 17:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // initiative, like the other stat fields, is a signed int32 read as a
                        // plain varint, so a negative value takes ten bytes on the wire but loads
                        // unchanged.
                        instance.initiative = source.ReadInt32();
                        break;
                    case 18:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        instance.powerRegen = source.ReadInt32();
                        break;
                    case 19:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // randomStatCount is read on its own and is never compared with the length
                        // of the randomStat list from field 20. A count of 3 next to a list of
                        // five entries loads with both values exactly as sent.
                        instance.randomStatCount = source.ReadInt32();
                        break;
                    case 20:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // randomStat follows the same rules as enableChar: it is appended to in
                        // place, created only when null, and accepts both the packed and the
                        // unpacked form.
                        var tmp16 = instance.randomStat;
                        // oldVal16 records the list the instance held on entry. As with
                        // enableChar, every occurrence of field 20 appends, so two packed blocks
                        // holding 1 and 2 leave CurHP, MaxHP in the list.
                        var oldVal16 = tmp16;
                        if(tmp16 == null)
                            tmp16 = new global::System.Collections.Generic.List<global::Corgi.StatType>();
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            // For a packed block, the length prefix bounds the loop. Worked
                            // example: a block of length 3 holding 7, 8 and 9 adds AttackPower,
                            // Armor and SpellPower.
                            var token16 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                // tmp12 refers to the same list as tmp16; only the reference is
                                // copied.
                                var tmp12 = tmp16;
                                var tmp13 = default(global::Corgi.StatType);
                                // Worked example: 0 gives All and 39 gives EnhanceEarningExp,
                                // while 40 throws an enum exception naming StatType and 40.
                                var val13 = source.ReadInt32();
                                // StatType codes are contiguous from 0 to 39. Any value past 39
                                // throws, so a new stat needs a case in both this branch and the
                                // unpacked one below.
                                switch(val13)
                                {
                                    case 0: tmp13 = global::Corgi.StatType.All; break;
                                    case 1: tmp13 = global::Corgi.StatType.CurHP; break;
                                    case 2: tmp13 = global::Corgi.StatType.MaxHP; break;
                                    case 3: tmp13 = global::Corgi.StatType.CurPower; break;
                                    case 4: tmp13 = global::Corgi.StatType.MaxPower; break;
                                    case 5: tmp13 = global::Corgi.StatType.HPRegen; break;
                                    case 6: tmp13 = global::Corgi.StatType.Initiative; break;
                                    case 7: tmp13 = global::Corgi.StatType.AttackPower; break;
                                    case 8: tmp13 = global::Corgi.StatType.Armor; break;
                                    case 9: tmp13 = global::Corgi.StatType.SpellPower; break;
                                    case 10: tmp13 = global::Corgi.StatType.SpellResist; break;
                                    case 11: tmp13 = global::Corgi.StatType.CritRating; break;
                                    case 12: tmp13 = global::Corgi.StatType.CritModifier; break;
                                    case 13: tmp13 = global::Corgi.StatType.LuckRating; break;
                                    case 14: tmp13 = global::Corgi.StatType.PowerRegen; break;
                                    case 15: tmp13 = global::Corgi.StatType.Dodge; break;
                                    case 16: tmp13 = global::Corgi.StatType.HigherPower; break;
                                    case 17: tmp13 = global::Corgi.StatType.BitterRating; break;
                                    case 18: tmp13 = global::Corgi.StatType.CounterRating; break;
                                    case 19: tmp13 = global::Corgi.StatType.PhysicalPenetrate; break;
                                    case 20: tmp13 = global::Corgi.StatType.MagicalPenetrate; break;
                                    case 21: tmp13 = global::Corgi.StatType.ParryRating; break;
                                    case 22: tmp13 = global::Corgi.StatType.PhysicalMastery; break;
                                    case 23: tmp13 = global::Corgi.StatType.ElementalMastery; break;
                                    case 24: tmp13 = global::Corgi.StatType.MarksmanshipMastery; break;
                                    case 25: tmp13 = global::Corgi.StatType.NatureMastery; break;
                                    case 26: tmp13 = global::Corgi.StatType.ShadowMastery; break;
                                    case 27: tmp13 = global::Corgi.StatType.HolyMastery; break;
                                    case 28: tmp13 = global::Corgi.StatType.PrimalMastery; break;
                                    case 29: tmp13 = global::Corgi.StatType.SpritMastery; break;
                                    case 30: tmp13 = global::Corgi.StatType.PowerConsumption; break;
                                    case 31: tmp13 = global::Corgi.StatType.Toughness; break;
                                    case 32: tmp13 = global::Corgi.StatType.MezResist; break;
                                    case 33: tmp13 = global::Corgi.StatType.ParryModifier; break;
                                    case 34: tmp13 = global::Corgi.StatType.MaxHpPercent; break;
                                    case 35: tmp13 = global::Corgi.StatType.MaxPowerPercent; break;
                                    case 36: tmp13 = global::Corgi.StatType.PowerRegenPercent; break;
                                    case 37: tmp13 = global::Corgi.StatType.AttackModifier; break;
                                    case 38: tmp13 = global::Corgi.StatType.EnhanceEarningGold; break;
                                    case 39: tmp13 = global::Corgi.StatType.EnhanceEarningExp; break;
                                    default: source.ThrowEnumException(typeof(global::Corgi.StatType), val13); break;
                                }tmp12.Add(tmp13);
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token16, source);
                        }
                        else
                        {
                            // The unpacked branch repeats the same 0 to 39 table. The two tables
                            // must stay identical, or the same data will decode differently
                            // depending on how it was packed.
                            var field16 = source.FieldNumber;
                            // field16 is 20 here. Worked example: headers 20 (value 13), 20 (value
                            // 15) and 21 (value 500) add LuckRating and Dodge. Header 21 is left
                            // for the outer loop, which then starts passiveSkills.
                            do
                            {
                                var tmp14 = tmp16;
                                var tmp15 = default(global::Corgi.StatType);
                                var val15 = source.ReadInt32();
                                switch(val15)
                                {
                                    case 0: tmp15 = global::Corgi.StatType.All; break;
                                    case 1: tmp15 = global::Corgi.StatType.CurHP; break;
                                    case 2: tmp15 = global::Corgi.StatType.MaxHP; break;
                                    case 3: tmp15 = global::Corgi.StatType.CurPower; break;
                                    case 4: tmp15 = global::Corgi.StatType.MaxPower; break;
                                    case 5: tmp15 = global::Corgi.StatType.HPRegen; break;
                                    case 6: tmp15 = global::Corgi.StatType.Initiative; break;
                                    case 7: tmp15 = global::Corgi.StatType.AttackPower; break;
                                    case 8: tmp15 = global::Corgi.StatType.Armor; break;
                                    case 9: tmp15 = global::Corgi.StatType.SpellPower; break;
                                    case 10: tmp15 = global::Corgi.StatType.SpellResist; break;
                                    case 11: tmp15 = global::Corgi.StatType.CritRating; break;
                                    case 12: tmp15 = global::Corgi.StatType.CritModifier; break;
                                    case 13: tmp15 = global::Corgi.StatType.LuckRating; break;
                                    case 14: tmp15 = global::Corgi.StatType.PowerRegen; break;
                                    case 15: tmp15 = global::Corgi.StatType.Dodge; break;
                                    case 16: tmp15 = global::Corgi.StatType.HigherPower; break;
                                    case 17: tmp15 = global::Corgi.StatType.BitterRating; break;
                                    case 18: tmp15 = global::Corgi.StatType.CounterRating; break;
                                    case 19: tmp15 = global::Corgi.StatType.PhysicalPenetrate; break;
                                    case 20: tmp15 = global::Corgi.StatType.MagicalPenetrate; break;
                                    case 21: tmp15 = global::Corgi.StatType.ParryRating; break;
                                    case 22: tmp15 = global::Corgi.StatType.PhysicalMastery; break;
                                    case 23: tmp15 = global::Corgi.StatType.ElementalMastery; break;
                                    case 24: tmp15 = global::Corgi.StatType.MarksmanshipMastery; break;
                                    case 25: tmp15 = global::Corgi.StatType.NatureMastery; break;
                                    case 26: tmp15 = global::Corgi.StatType.ShadowMastery; break;
                                    case 27: tmp15 = global::Corgi.StatType.HolyMastery; break;
                                    case 28: tmp15 = global::Corgi.StatType.PrimalMastery; break;
                                    case 29: tmp15 = global::Corgi.StatType.SpritMastery; break;
                                    case 30: tmp15 = global::Corgi.StatType.PowerConsumption; break;
                                    case 31: tmp15 = global::Corgi.StatType.Toughness; break;
                                    case 32: tmp15 = global::Corgi.StatType.MezResist; break;
                                    case 33: tmp15 = global::Corgi.StatType.ParryModifier; break;
                                    case 34: tmp15 = global::Corgi.StatType.MaxHpPercent; break;
                                    case 35: tmp15 = global::Corgi.StatType.MaxPowerPercent; break;
                                    case 36: tmp15 = global::Corgi.StatType.PowerRegenPercent; break;
                                    case 37: tmp15 = global::Corgi.StatType.AttackModifier; break;
                                    case 38: tmp15 = global::Corgi.StatType.EnhanceEarningGold; break;
                                    case 39: tmp15 = global::Corgi.StatType.EnhanceEarningExp; break;
                                    default: source.ThrowEnumException(typeof(global::Corgi.StatType), val15); break;
                                }tmp14.Add(tmp15);
                            } while(source.TryReadFieldHeader(field16));
                        }
                        // This write-back runs only after the whole occurrence has decoded without
                        // an enum exception, so a newly created list never reaches the instance
                        // half filled.
                        if(oldVal16 != tmp16)
                            instance.randomStat = tmp16;
                        break;
                    case 21:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // passiveSkills and passiveSkillValue arrive as separate int64 lists.
                        // Nothing in this reader checks that their lengths match or pairs their
                        // entries.
                        var tmp17 = instance.passiveSkills;
                        // Field 21 values are longs with no table and no check, so any int64 is
                        // accepted, including zero, negatives and duplicates, in the order they
                        // arrive.
                        var oldVal17 = tmp17;
                        if(tmp17 == null)
                            tmp17 = new global::System.Collections.Generic.List<long>();
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            // Worked example: a block of length 3 holding 5 and 300 adds two
                            // entries, because 5 takes one varint byte and 300 takes two.
                            var token17 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Packed int64 values are read as varints, the same wire type as
                            // int32, so HasSubValue is checked against Variant here as well.
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                tmp17.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token17, source);
                        }
                        else
                        {
                            // field17 is 21. Each pass of the do loop reads one long and continues
                            // only while the next header is also field 21.
                            var field17 = source.FieldNumber;
                            do
                            {
                                // Each ReadInt64 consumes one varint for one occurrence. There is
                                // no limit on how many entries a list can gain across occurrences.
                                tmp17.Add(source.ReadInt64());
                            } while(source.TryReadFieldHeader(field17));
                        }
                        if(oldVal17 != tmp17)
                            instance.passiveSkills = tmp17;
                        break;
                    // Field 22 follows the same steps as field 21 but reads into
                    // passiveSkillValue: the existing list is reused, both packed and per-value
                    // forms are accepted, and a new list is assigned only if one was created.
                    case 22:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        var tmp20 = instance.passiveSkillValue;
                        var oldVal20 = tmp20;
                        if(tmp20 == null)
                            tmp20 = new global::System.Collections.Generic.List<long>();
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token20 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                tmp20.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token20, source);
                        }
                        else
                        {
                            // field20 is 22, so a header for field 21 arriving next ends this loop
                            // and re-enters case 21, which appends to passiveSkills again.
                            var field20 = source.FieldNumber;
                            do
                            {
                                tmp20.Add(source.ReadInt64());
                            } while(source.TryReadFieldHeader(field20));
                        }
                        if(oldVal20 != tmp20)
                            instance.passiveSkillValue = tmp20;
                        break;
                    case 23:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // setCode is the only single int64 scalar in this message. Reading it with
                        // ReadInt32 would fail on codes above the int32 range.
                        instance.setCode = source.ReadInt64();
                        break;
                    case 24:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // sellingPrice is a signed int32, so unlike setCode it cannot hold a value
                        // above int32.MaxValue.
                        instance.sellingPrice = source.ReadInt32();
                        break;
                    case 25:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadBoolean treats any nonzero varint as true.
                        instance.growthItem = source.ReadBoolean();
                        break;
                    case 26:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // nonValueStatNameList has no packed branch, because strings cannot be
                        // packed. Each entry always carries its own header.
                        var tmp26 = instance.nonValueStatNameList;
                        // oldVal26 holds the list on entry. Worked example: headers 26 ("a"), 26
                        // ("b") and then 27 (packed 4, 9) give nonValueStatNameList the entries a
                        // and b, after which case 27 fills nonValueStatValueList with 4 and 9.
                        var oldVal26 = tmp26;
                        if(tmp26 == null)
                            tmp26 = new global::System.Collections.Generic.List<string>();
                        // The literal 26 passed to TryReadFieldHeader matches this case label.
                        // Other list cases pass the captured FieldNumber instead, which comes to
                        // the same value.
                        do
                        {
                            // Each entry is added exactly as ReadString returns it, with no
                            // filtering, so duplicates and empty strings keep their places in the
                            // list.
                            tmp26.Add(source.ReadString());
                        } while(source.TryReadFieldHeader(26));
                        if(oldVal26 != tmp26)
                            instance.nonValueStatNameList = tmp26;
                        break;
                    case 27:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // nonValueStatValueList is read independently of nonValueStatNameList. The
                        // reader does not require the two lists to line up.
                        var tmp32 = instance.nonValueStatValueList;
                        var oldVal32 = tmp32;
                        if(tmp32 == null)
                            tmp32 = new global::System.Collections.Generic.List<long>();
                        // Worked example: a packed block for field 27 holding 4 and 9 adds 4 and 9
                        // after any values the list already had.
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token32 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                tmp32.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token32, source);
                        }
                        else
                        {
                            var field32 = source.FieldNumber;
                            do
                            {
                                tmp32.Add(source.ReadInt64());
                            } while(source.TryReadFieldHeader(field32));
                        }
                        if(oldVal32 != tmp32)
                            instance.nonValueStatValueList = tmp32;
                        break;
                    case 28:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // dustRatio is stored as a raw int32; the reader neither scales it nor
                        // checks it.
                        instance.dustRatio = source.ReadInt32();
                        break;
                    case 29:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // overT6 is read the same way as growthItem in field 25, and a later
                        // occurrence replaces the earlier value.
                        instance.overT6 = source.ReadBoolean();
                        break;
                    case 30:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // additionalCS is stored as a raw int32, with no table and no check.
                        instance.additionalCS = source.ReadInt32();
                        break;
                    case 31:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // equipTier is a plain int32 and is not tied to equipGrade in field 5;
                        // each keeps whatever the stream sent.
                        instance.equipTier = source.ReadInt32();
                        break;
                    case 32:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // seasonType is read as a raw int32 with no code table, so unlike the enum
                        // fields above, it never throws on an unexpected number.
                        instance.seasonType = source.ReadInt32();
                        break;
                    case 33:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // materialExp is a plain int32. Values are neither clamped nor summed
                        // across occurrences, so a second field 33 replaces the first.
                        instance.materialExp = source.ReadInt32();
                        break;
                    case 34:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // setRandomCodeList accepts both packed and unpacked int64 values, and it
                        // too is appended to an existing list.
                        var tmp31 = instance.setRandomCodeList;
                        // Worked example: per-value headers 34 (value 1001) and 34 (value 1002)
                        // add both codes. A following header 35 is left for the outer loop and
                        // stored in maxLevel.
                        var oldVal31 = tmp31;
                        if(tmp31 == null)
                            tmp31 = new global::System.Collections.Generic.List<long>();
                        if(source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var token31 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                tmp31.Add(source.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token31, source);
                        }
                        else
                        {
                            var field31 = source.FieldNumber;
                            do
                            {
                                tmp31.Add(source.ReadInt64());
                            } while(source.TryReadFieldHeader(field31));
                        }
                        if(oldVal31 != tmp31)
                            instance.setRandomCodeList = tmp31;
                        break;
                    case 35:
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 35 is the highest number with a case. Any header above it, like
                        // field 1 below the range, goes to the default branch.
                        instance.maxLevel = source.ReadInt32();
                        break;
                    default:
                        // Even an unrecognised field forces the instance to exist, so a message
                        // made only of unknown fields still yields a non-null object.
                        if(instance == null)
                        {
                            instance = new global::Corgi.Spec.SpecEquipInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // SkipField consumes the unknown field's payload according to its wire
                        // type, which keeps the reader aligned for the next header. Breaking out
                        // without skipping would leave the reader misaligned on that payload.
                        source.SkipField();
                        // After the skip, control returns to the loop, so unknown fields placed
                        // between known ones do not disturb them. For example, headers 6, 40 and 8
                        // store equipLevel and minCharLevel and drop field 40.
                        break;
                }
            // An empty message never enters the loop body, so this guard is what makes the method
            // return a non-null instance for zero-length input.
            if(instance == null)
            {
                instance = new global::Corgi.Spec.SpecEquipInfo();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            // When the caller passed an object in, the returned reference is that same object, so
            // the caller sees the update even without using the return value. When null was
            // passed, only the return value holds the new object.
            return instance;
        }
    }
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
