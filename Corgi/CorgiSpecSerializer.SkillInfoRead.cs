public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges one serialized SpecSkillInfo message into obj, or into a new instance when obj is
    /// null, and returns it. The reader is consumed up to the end of the current message or
    /// sub-item. Scalar and string fields overwrite what obj already holds. List fields append to
    /// any list obj already owns, so reading into an existing instance accumulates entries rather
    /// than replacing them. Unknown field numbers are skipped rather than rejected, but an
    /// out-of-range enum number stops the read with an enum exception.
    /// </summary>
    private static global::Corgi.Spec.SpecSkillInfo Read(global::Corgi.Spec.SpecSkillInfo obj, ProtoBuf.ProtoReader source)
    {
        // These enum locals are declared once, outside the loop, and reused by every matching
        // case; each case overwrites its local before copying it into obj, so a value never leaks
        // from one field into another.
        global::Corgi.CharacterType characterType = default(global::Corgi.CharacterType);
        global::Corgi.ActionType actionType = default(global::Corgi.ActionType);
        global::Corgi.SkillType skillType = default(global::Corgi.SkillType);
        global::Corgi.SkillSchoolType schoolType = default(global::Corgi.SkillSchoolType);
        global::Corgi.ActionActivateType activateType = default(global::Corgi.ActionActivateType);
        global::Corgi.TargetType targetType = default(global::Corgi.TargetType);
        global::Corgi.TargetRelationType targetRelation = default(global::Corgi.TargetRelationType);
        global::Corgi.TargetAliveType targetAlive = default(global::Corgi.TargetAliveType);
        // Holds the current field number; ReadFieldHeader returns zero or less once the message or
        // enclosing sub-item is exhausted, which ends the loop.
        int field;
        // Each case ends in continue, so fields may arrive in any order and the same field may
        // repeat; for scalars the last occurrence wins.
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {
            // Field 2 is a varint read as a 64-bit integer into baseSkillCode. No case for field 1
            // exists, so field 1 falls through to the default branch and is skipped.
            case 2:
            {
                // The instance is created lazily on the first field actually seen, so a
                // caller-supplied obj is always kept and only a null obj causes allocation. Every
                // case repeats this guard because any field can be the first one in the stream.
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    // Registers the new instance with the reader before any of its fields are
                    // filled, so the reader's object tracking sees it from the start.
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                long value = source.ReadInt64();
                obj.baseSkillCode = value;
                continue;
            }
            case 3:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 3 is a varint narrowed to Int32 and stored in skillLevel.
                int value = source.ReadInt32();
                obj.skillLevel = value;
                continue;
            }
            case 4:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 4 is a length-delimited string for iconName.
                string text = source.ReadString();
                // A null result leaves the existing iconName untouched instead of clearing it.
                if (text != null)
                {
                    obj.iconName = text;
                }

                continue;
            }
            case 5:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 5 is a repeated CharacterType list. Entries are appended to obj.enableChar
                // when it already exists, so merging into a populated instance extends the list.
                System.Collections.Generic.List<global::Corgi.CharacterType> list = obj.enableChar;
                // Remembers the list reference obj held before reading. The comparison further
                // down uses it to decide whether obj needs the list assigned back at all.
                System.Collections.Generic.List<global::Corgi.CharacterType> assigned = list;
                // Only when obj had no list is a fresh one allocated; it is attached to obj only
                // after all elements are read.
                if (list == null)
                {
                    list = new System.Collections.Generic.List<global::Corgi.CharacterType>();
                }

                // A wire type other than String means the unpacked encoding: every element carries
                // its own field header. String wire type means the packed encoding, where all
                // elements share one length-prefixed block.
                if (source.WireType != ProtoBuf.WireType.String)
                {
                    // Saved so that TryReadFieldHeader below only consumes the next header if it
                    // repeats this same field number. Any other field is left for the outer loop.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        int value = source.ReadInt32();
                        // Maps the wire number to a CharacterType. Values 0 through 16 map one to
                        // one in declaration order, and 99 maps to All. For example, wire 7
                        // becomes Paladin and wire 99 becomes All.
                        switch (value)
                        {
                            case 0:
                                characterType = global::Corgi.CharacterType.None;
                                break;
                            case 1:
                                characterType = global::Corgi.CharacterType.Guardian;
                                break;
                            case 2:
                                characterType = global::Corgi.CharacterType.Assassin;
                                break;
                            case 3:
                                characterType = global::Corgi.CharacterType.Wizard;
                                break;
                            case 4:
                                characterType = global::Corgi.CharacterType.Cleric;
                                break;
                            case 5:
                                characterType = global::Corgi.CharacterType.Ranger;
                                break;
                            case 6:
                                characterType = global::Corgi.CharacterType.Druid;
                                break;
                            case 7:
                                characterType = global::Corgi.CharacterType.Paladin;
                                break;
                            case 8:
                                characterType = global::Corgi.CharacterType.Berserker;
                                break;
                            case 9:
                                characterType = global::Corgi.CharacterType.Reaver;
                                break;
                            case 10:
                                characterType = global::Corgi.CharacterType.Warlock;
                                break;
                            case 11:
                                characterType = global::Corgi.CharacterType.Illusionist;
                                break;
                            case 12:
                                characterType = global::Corgi.CharacterType.Mystic;
                                break;
                            case 13:
                                characterType = global::Corgi.CharacterType.Brigand;
                                break;
                            case 14:
                                characterType = global::Corgi.CharacterType.Bard;
                                break;
                            case 15:
                                characterType = global::Corgi.CharacterType.Defiler;
                                break;
                            case 16:
                                characterType = global::Corgi.CharacterType.Monk;
                                break;
                            // The jump from 16 to 99 leaves 17 through 98 unmapped, so any of
                            // those values reaches the default branch.
                            case 99:
                                characterType = global::Corgi.CharacterType.All;
                                break;
                            default:
                                // An unlisted number, such as 17, is handed to ThrowEnumException
                                // with the enum type and the raw value, so the read stops instead
                                // of storing an unknown character type.
                                source.ThrowEnumException(typeof(global::Corgi.CharacterType), value);
                                break;
                        }

                        // The mapped value is appended to the working list. For unpacked input,
                        // each element is added as its header is met.
                        list.Add(characterType);
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    // Enters the packed block. The token returned here must be passed to
                    // EndSubItem below so the reader returns to the enclosing message's bounds.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Keeps reading varints while bytes remain in the packed block. An empty block
                    // adds nothing but still yields an empty list when obj had none.
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        int value = source.ReadInt32();
                        // Same number-to-CharacterType mapping as the unpacked path. Any change to
                        // CharacterType values has to be made in both switches.
                        switch (value)
                        {
                            case 0:
                                characterType = global::Corgi.CharacterType.None;
                                break;
                            case 1:
                                characterType = global::Corgi.CharacterType.Guardian;
                                break;
                            case 2:
                                characterType = global::Corgi.CharacterType.Assassin;
                                break;
                            case 3:
                                characterType = global::Corgi.CharacterType.Wizard;
                                break;
                            case 4:
                                characterType = global::Corgi.CharacterType.Cleric;
                                break;
                            case 5:
                                characterType = global::Corgi.CharacterType.Ranger;
                                break;
                            case 6:
                                characterType = global::Corgi.CharacterType.Druid;
                                break;
                            case 7:
                                characterType = global::Corgi.CharacterType.Paladin;
                                break;
                            case 8:
                                characterType = global::Corgi.CharacterType.Berserker;
                                break;
                            case 9:
                                characterType = global::Corgi.CharacterType.Reaver;
                                break;
                            case 10:
                                characterType = global::Corgi.CharacterType.Warlock;
                                break;
                            case 11:
                                characterType = global::Corgi.CharacterType.Illusionist;
                                break;
                            case 12:
                                characterType = global::Corgi.CharacterType.Mystic;
                                break;
                            case 13:
                                characterType = global::Corgi.CharacterType.Brigand;
                                break;
                            case 14:
                                characterType = global::Corgi.CharacterType.Bard;
                                break;
                            case 15:
                                characterType = global::Corgi.CharacterType.Defiler;
                                break;
                            case 16:
                                characterType = global::Corgi.CharacterType.Monk;
                                break;
                            case 99:
                                characterType = global::Corgi.CharacterType.All;
                                break;
                            default:
                                source.ThrowEnumException(typeof(global::Corgi.CharacterType), value);
                                break;
                        }

                        list.Add(characterType);
                    }

                    // Closes the packed block. Skipping this would leave the reader inside the
                    // sub-item, and the next header would be misread.
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }

                // If the working list is the same object obj already held, the elements were added
                // in place and no assignment is needed, so assigned becomes null. Otherwise
                // assigned becomes the new list. Example: obj.enableChar null, wire [1,3] gives a
                // new list, and obj gets [Guardian, Wizard]. With an existing [Monk], the same
                // list grows to [Monk, Guardian, Wizard] without reassignment.
                assigned = ((object)assigned == (object)list) ? null : list;
                if (assigned != null)
                {
                    obj.enableChar = assigned;
                }

                continue;
            }
            case 6:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 6 is an Int32 varint stored in sellingPrice.
                int value = source.ReadInt32();
                obj.sellingPrice = value;
                continue;
            }
            case 7:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 7 is an ActionType sent as an Int32 varint. The switch accepts only 0
                // through 5, so wire 4 yields Skill and wire 5 yields SkillInst.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        actionType = global::Corgi.ActionType.None;
                        break;
                    case 1:
                        actionType = global::Corgi.ActionType.Hold;
                        break;
                    case 2:
                        actionType = global::Corgi.ActionType.Skip;
                        break;
                    case 3:
                        actionType = global::Corgi.ActionType.Attack;
                        break;
                    case 4:
                        actionType = global::Corgi.ActionType.Skill;
                        break;
                    case 5:
                        actionType = global::Corgi.ActionType.SkillInst;
                        break;
                    default:
                        // Any other number, negative ones included, goes to ThrowEnumException, so
                        // actionType is never assigned an undeclared value from the wire.
                        source.ThrowEnumException(typeof(global::Corgi.ActionType), value);
                        break;
                }

                // The local is copied into obj only after the switch, so obj.actionType always
                // holds one of the six mapped members when this line runs.
                obj.actionType = actionType;
                continue;
            }
            case 8:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 8 is a SkillType. Numbers 0 through 6 map in order, with 6 being All. For
                // example, wire 2 gives Heal and wire 4 gives Weaken.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        skillType = global::Corgi.SkillType.None;
                        break;
                    case 1:
                        skillType = global::Corgi.SkillType.Damage;
                        break;
                    case 2:
                        skillType = global::Corgi.SkillType.Heal;
                        break;
                    case 3:
                        skillType = global::Corgi.SkillType.Enhance;
                        break;
                    case 4:
                        skillType = global::Corgi.SkillType.Weaken;
                        break;
                    case 5:
                        skillType = global::Corgi.SkillType.Material;
                        break;
                    case 6:
                        skillType = global::Corgi.SkillType.All;
                        break;
                    default:
                        // Numbers above 6 or below 0 are reported through ThrowEnumException for
                        // SkillType.
                        source.ThrowEnumException(typeof(global::Corgi.SkillType), value);
                        break;
                }

                obj.skillType = skillType;
                continue;
            }
            case 9:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 9 is a string stored in the field named type. As with iconName, a null
                // read keeps the previous value.
                string text = source.ReadString();
                if (text != null)
                {
                    obj.type = text;
                }

                continue;
            }
            case 10:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 10 is a SkillSchoolType. Numbers 0 through 9 map in order, ending with All
                // at 9. For example, wire 3 gives MarksmanShip and wire 8 gives Prime.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        schoolType = global::Corgi.SkillSchoolType.None;
                        break;
                    case 1:
                        schoolType = global::Corgi.SkillSchoolType.Physical;
                        break;
                    case 2:
                        schoolType = global::Corgi.SkillSchoolType.Spirit;
                        break;
                    case 3:
                        schoolType = global::Corgi.SkillSchoolType.MarksmanShip;
                        break;
                    case 4:
                        schoolType = global::Corgi.SkillSchoolType.Elemental;
                        break;
                    case 5:
                        schoolType = global::Corgi.SkillSchoolType.Shadow;
                        break;
                    case 6:
                        schoolType = global::Corgi.SkillSchoolType.Nature;
                        break;
                    case 7:
                        schoolType = global::Corgi.SkillSchoolType.Holy;
                        break;
                    case 8:
                        schoolType = global::Corgi.SkillSchoolType.Prime;
                        break;
                    case 9:
                        schoolType = global::Corgi.SkillSchoolType.All;
                        break;
                    default:
                        source.ThrowEnumException(typeof(global::Corgi.SkillSchoolType), value);
                        break;
                }

                // The target member here is named school, not schoolType. Only the local uses the
                // longer name.
                obj.school = schoolType;
                continue;
            }
            case 11:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 11 is an Int32 varint stored in powerCost.
                int value = source.ReadInt32();
                obj.powerCost = value;
                continue;
            }
            case 12:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 12 is an Int32 varint stored in castingTurn.
                int value = source.ReadInt32();
                obj.castingTurn = value;
                continue;
            }
            case 13:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 13 is a varint read as a boolean into canInterrupt.
                bool flag = source.ReadBoolean();
                obj.canInterrupt = flag;
                continue;
            }
            case 14:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 14 is an Int32 varint stored in coolTime.
                int value = source.ReadInt32();
                obj.coolTime = value;
                continue;
            }
            case 15:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 15 is a boolean stored in actionWaste.
                bool flag = source.ReadBoolean();
                obj.actionWaste = flag;
                continue;
            }
            case 16:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 16 is an ActionActivateType mapped from 0 through 6 in order. Wire 5 gives
                // Blank5 and wire 6 gives Blank10, so the member names do not match their wire
                // numbers.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        activateType = global::Corgi.ActionActivateType.None;
                        break;
                    case 1:
                        activateType = global::Corgi.ActionActivateType.Active;
                        break;
                    case 2:
                        activateType = global::Corgi.ActionActivateType.Passive;
                        break;
                    case 3:
                        activateType = global::Corgi.ActionActivateType.Toggle;
                        break;
                    case 4:
                        activateType = global::Corgi.ActionActivateType.Channeling;
                        break;
                    case 5:
                        activateType = global::Corgi.ActionActivateType.Blank5;
                        break;
                    case 6:
                        activateType = global::Corgi.ActionActivateType.Blank10;
                        break;
                    default:
                        // Numbers outside 0 through 6 go to ThrowEnumException for
                        // ActionActivateType.
                        source.ThrowEnumException(typeof(global::Corgi.ActionActivateType), value);
                        break;
                }

                obj.activateType = activateType;
                continue;
            }
            case 17:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 17 is a TargetType. It accepts 0 through 3, so wire 1 is Targeting, wire 2
                // is All and wire 3 is Random.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        targetType = global::Corgi.TargetType.None;
                        break;
                    case 1:
                        targetType = global::Corgi.TargetType.Targeting;
                        break;
                    case 2:
                        targetType = global::Corgi.TargetType.All;
                        break;
                    case 3:
                        targetType = global::Corgi.TargetType.Random;
                        break;
                    default:
                        source.ThrowEnumException(typeof(global::Corgi.TargetType), value);
                        break;
                }

                obj.targetType = targetType;
                continue;
            }
            case 18:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 18 is a TargetRelationType with 0 through 4 mapped. Note that All is 1
                // here while Self is 4, unlike the other enums, where All comes last.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        targetRelation = global::Corgi.TargetRelationType.None;
                        break;
                    case 1:
                        targetRelation = global::Corgi.TargetRelationType.All;
                        break;
                    case 2:
                        targetRelation = global::Corgi.TargetRelationType.Friend;
                        break;
                    case 3:
                        targetRelation = global::Corgi.TargetRelationType.Enemy;
                        break;
                    case 4:
                        targetRelation = global::Corgi.TargetRelationType.Self;
                        break;
                    default:
                        source.ThrowEnumException(typeof(global::Corgi.TargetRelationType), value);
                        break;
                }

                obj.targetRelation = targetRelation;
                continue;
            }
            case 19:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 19 is a TargetAliveType with 0 through 4 mapped. Wire 2 gives Alive, 3
                // gives Available and 4 gives Dead.
                int value = source.ReadInt32();
                switch (value)
                {
                    case 0:
                        targetAlive = global::Corgi.TargetAliveType.None;
                        break;
                    case 1:
                        targetAlive = global::Corgi.TargetAliveType.All;
                        break;
                    case 2:
                        targetAlive = global::Corgi.TargetAliveType.Alive;
                        break;
                    case 3:
                        targetAlive = global::Corgi.TargetAliveType.Available;
                        break;
                    case 4:
                        targetAlive = global::Corgi.TargetAliveType.Dead;
                        break;
                    default:
                        source.ThrowEnumException(typeof(global::Corgi.TargetAliveType), value);
                        break;
                }

                obj.targetAlive = targetAlive;
                continue;
            }
            case 20:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 20 is an Int32 varint stored in aggro.
                int value = source.ReadInt32();
                obj.aggro = value;
                continue;
            }
            // Field 22 holds a nested message. Field 21 has no case and is skipped by the default
            // branch.
            case 22:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // The current onEventTargets value is passed to the NestedList overload of Read,
                // so an existing instance is handed to it for merging rather than always replaced.
                global::Corgi.NestedList<global::Corgi.SkillTargetType> existing = obj.onEventTargets;
                // StartSubItem bounds the reader to the nested message's length. Inside the
                // overload, ReadFieldHeader then sees the end of that block as the end of the
                // message.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                global::Corgi.NestedList<global::Corgi.SkillTargetType> onEventTargets = Read(existing, source);
                // EndSubItem must run after the nested Read so reading resumes in this message
                // right after the nested block.
                ProtoBuf.ProtoReader.EndSubItem(token, source);
                // The field is replaced only with a non-null result. A null keeps whatever obj
                // already had.
                if (onEventTargets != null)
                {
                    obj.onEventTargets = onEventTargets;
                }

                continue;
            }
            case 23:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 23 follows the same nested pattern for a NestedList of longs stored in
                // onEventCodes.
                global::Corgi.NestedList<long> existing = obj.onEventCodes;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                global::Corgi.NestedList<long> onEventCodes = Read(existing, source);
                ProtoBuf.ProtoReader.EndSubItem(token, source);
                if (onEventCodes != null)
                {
                    obj.onEventCodes = onEventCodes;
                }

                continue;
            }
            case 24:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 24 is another NestedList of SkillTargetType, kept in onPassiveEventTargets
                // and merged through the same bounded sub-item read.
                global::Corgi.NestedList<global::Corgi.SkillTargetType> existing = obj.onPassiveEventTargets;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                global::Corgi.NestedList<global::Corgi.SkillTargetType> onPassiveEventTargets = Read(existing, source);
                ProtoBuf.ProtoReader.EndSubItem(token, source);
                if (onPassiveEventTargets != null)
                {
                    obj.onPassiveEventTargets = onPassiveEventTargets;
                }

                continue;
            }
            case 25:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 25 is a repeated Int32 list for onPassiveEventCodes. It uses the same
                // append-or-create rule as enableChar but stores raw integers with no enum check.
                System.Collections.Generic.List<int> list = obj.onPassiveEventCodes;
                System.Collections.Generic.List<int> assigned = list;
                if (list == null)
                {
                    list = new System.Collections.Generic.List<int>();
                }

                // As with field 5, both the unpacked encoding (one header per element) and the
                // packed encoding (one length-delimited block) are accepted for the same field.
                if (source.WireType != ProtoBuf.WireType.String)
                {
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        int value = source.ReadInt32();
                        list.Add(value);
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        int value = source.ReadInt32();
                        list.Add(value);
                    }

                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }

                // Reassigns the member only when a new list was allocated because obj had none; an
                // existing list was already extended in place.
                assigned = ((object)assigned == (object)list) ? null : list;
                if (assigned != null)
                {
                    obj.onPassiveEventCodes = assigned;
                }

                continue;
            }
            case 26:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 26 is a boolean stored in combatMessage.
                bool flag = source.ReadBoolean();
                obj.combatMessage = flag;
                continue;
            }
            case 27:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 27 is a boolean stored in combatLog.
                bool flag = source.ReadBoolean();
                obj.combatLog = flag;
                continue;
            }
            case 28:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 28 is a repeated 64-bit list for effectCodes. Elements are appended to any
                // existing list; for example, an existing [5] merged with a packed [7, 8] becomes
                // [5, 7, 8].
                System.Collections.Generic.List<long> list = obj.effectCodes;
                System.Collections.Generic.List<long> assigned = list;
                if (list == null)
                {
                    list = new System.Collections.Generic.List<long>();
                }

                // Unpacked input reads one Int64 per header and keeps going while the next header
                // is also field 28.
                if (source.WireType != ProtoBuf.WireType.String)
                {
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        // Values are read as 64-bit varints here, unlike field 25, which narrows
                        // to Int32.
                        long value = source.ReadInt64();
                        list.Add(value);
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        long value = source.ReadInt64();
                        list.Add(value);
                    }

                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }

                // A non-null result here means the list was allocated in this case and must be
                // attached to obj; otherwise obj's own list was filled directly.
                assigned = ((object)assigned == (object)list) ? null : list;
                if (assigned != null)
                {
                    obj.effectCodes = assigned;
                }

                continue;
            }
            case 29:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 29 is a repeated Int64 list for activeConditionCodes, read with the same
                // packed-or-unpacked logic as field 28.
                System.Collections.Generic.List<long> list = obj.activeConditionCodes;
                System.Collections.Generic.List<long> assigned = list;
                if (list == null)
                {
                    list = new System.Collections.Generic.List<long>();
                }

                // Both encodings end with the working list holding the existing entries followed
                // by every newly read value, in wire order.
                if (source.WireType != ProtoBuf.WireType.String)
                {
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        long value = source.ReadInt64();
                        list.Add(value);
                    } while (source.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                    {
                        long value = source.ReadInt64();
                        list.Add(value);
                    }

                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }

                // Same identity test as the other list fields. It avoids reassigning a list obj
                // already owns.
                assigned = ((object)assigned == (object)list) ? null : list;
                if (assigned != null)
                {
                    obj.activeConditionCodes = assigned;
                }

                continue;
            }
            case 30:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // Field 30 is a boolean stored in isActiveConditionCheckType_OR.
                bool flag = source.ReadBoolean();
                obj.isActiveConditionCheckType_OR = flag;
                continue;
            }
            // Any field number without a case, including 1 and 21, reaches this branch. The
            // instance is still created so that a message with only unknown fields returns a
            // non-null result.
            default:
            {
                if (obj == null)
                {
                    global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
                    ProtoBuf.ProtoReader.NoteObject((object)created, source);
                    obj = created;
                }

                // SkipField consumes the unknown field's payload according to its wire type, so
                // the next header lines up.
                source.SkipField();
                continue;
            }
        }

        // Reached when the loop ends. If no field at all was read and obj was null, an empty
        // instance is created here, so an empty message still produces an object.
        if (obj == null)
        {
            global::Corgi.Spec.SpecSkillInfo created = new global::Corgi.Spec.SpecSkillInfo();
            ProtoBuf.ProtoReader.NoteObject((object)created, source);
            obj = created;
        }

        // The returned reference is never null: it is either the caller's obj or the instance
        // created during the read.
        return obj;
    }
}
