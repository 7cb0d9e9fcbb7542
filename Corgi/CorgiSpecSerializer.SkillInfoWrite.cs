public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Serializes one SpecSkillInfo into the protobuf stream owned by dest. It writes fields in
    /// ascending field-number order, from 2 through 30. Each scalar field is emitted only when it
    /// differs from its type's default, and each reference field only when it is non-null. Repeated
    /// lists are written unpacked, with one header per element. The three nested lists are written
    /// as length-delimited sub-items through the matching Write overload. The caller must pass a
    /// non-null obj, because obj.GetType() is called first and would throw on null.
    /// </summary>
    private static void Write(Corgi.Spec.SpecSkillInfo obj, ProtoBuf.ProtoWriter dest)
    {
        // The comparison is for an exact type match, so an instance of any subclass of
        // SpecSkillInfo is refused rather than written with only the base fields.
        // ThrowUnexpectedSubtype reports both the expected type and the actual type.
        if (obj.GetType() != typeof(Corgi.Spec.SpecSkillInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSkillInfo), obj.GetType());
        }
        {
            // Every scalar block follows the same pattern: read the member once into val, and skip
            // the field entirely when it equals the default. A baseSkillCode of 0 therefore adds
            // no bytes, and the field is simply absent from the output. A value such as 300 writes
            // the tag byte 0x10 (field 2 shifted left by 3, wire type 0), then the varint bytes
            // 0xAC 0x02.
            long val = obj.baseSkillCode;
            if (val != default(long))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(val, dest);
            }
        }
        {
            // WriteInt32 with a Variant header sign-extends negative values. A skillLevel of -1
            // therefore costs ten varint bytes after the tag 0x18, while positive values up to 127
            // cost one byte.
            int val = obj.skillLevel;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // Only null is skipped here. An empty iconName is still written, as tag 0x22 followed
            // by a zero length byte, so null and empty stay distinguishable on the wire.
            string val = obj.iconName;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            // enableChar is a repeated field, and a null list writes nothing at all. An empty list
            // also writes nothing, so null and empty cannot be told apart in the output.
            global::System.Collections.Generic.List<Corgi.CharacterType> val = obj.enableChar;
            if (val != null)
            {
                global::System.Collections.Generic.List<Corgi.CharacterType> arr = val;
                {
                    // Each element gets its own field header rather than one packed
                    // length-prefixed block. For example, [Guardian, Wizard] writes tag 0x28
                    // twice, each followed by that member's integer value. Changing the list
                    // during this loop makes the List enumerator throw InvalidOperationException.
                    foreach (Corgi.CharacterType objValue in arr)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                        // There is no default-value guard inside this loop, so an element equal to
                        // the enum's zero member is still written. This differs from the single
                        // enum fields below, which skip zero.
                        switch (objValue)
                        {
                            case Corgi.CharacterType.None:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.None, dest);
                                break;
                            case Corgi.CharacterType.Guardian:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Guardian, dest);
                                break;
                            case Corgi.CharacterType.Ranger:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Ranger, dest);
                                break;
                            case Corgi.CharacterType.Wizard:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Wizard, dest);
                                break;
                            case Corgi.CharacterType.Assassin:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Assassin, dest);
                                break;
                            case Corgi.CharacterType.Cleric:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Cleric, dest);
                                break;
                            case Corgi.CharacterType.Druid:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Druid, dest);
                                break;
                            case Corgi.CharacterType.Berserker:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Berserker, dest);
                                break;
                            case Corgi.CharacterType.Reaver:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Reaver, dest);
                                break;
                            case Corgi.CharacterType.Warlock:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Warlock, dest);
                                break;
                            case Corgi.CharacterType.Paladin:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Paladin, dest);
                                break;
                            case Corgi.CharacterType.Illusionist:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Illusionist, dest);
                                break;
                            case Corgi.CharacterType.Mystic:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Mystic, dest);
                                break;
                            case Corgi.CharacterType.Brigand:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Brigand, dest);
                                break;
                            case Corgi.CharacterType.Bard:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Bard, dest);
                                break;
                            case Corgi.CharacterType.Defiler:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Defiler, dest);
                                break;
                            case Corgi.CharacterType.Monk:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.Monk, dest);
                                break;
                            case Corgi.CharacterType.All:
                                ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.CharacterType.All, dest);
                                break;
                            // Any value that matches no named member reaches this branch, such as
                            // an integer cast to CharacterType or an OR of two members. The header
                            // for field 5 has already been written at that point, and so have any
                            // earlier fields, so dest holds partial output when ThrowEnumException
                            // is raised.
                            default:
                                ProtoBuf.ProtoWriter.ThrowEnumException(dest, objValue);
                                break;
                        }
                    }
                }
            }
        }
        {
            // sellingPrice follows the same default-skip rule as skillLevel. Zero is omitted, and
            // a negative price is written as a ten-byte sign-extended varint under tag 0x30.
            int val = obj.sellingPrice;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // Because of the default guard, whichever ActionType member equals zero never reaches
            // the switch below. The switch only maps each remaining named member to its integer
            // value.
            Corgi.ActionType val = obj.actionType;
            if (val != default(Corgi.ActionType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.ActionType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.None, dest);
                        break;
                    case Corgi.ActionType.Hold:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.Hold, dest);
                        break;
                    case Corgi.ActionType.Skip:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.Skip, dest);
                        break;
                    case Corgi.ActionType.Attack:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.Attack, dest);
                        break;
                    case Corgi.ActionType.Skill:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.Skill, dest);
                        break;
                    case Corgi.ActionType.SkillInst:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionType.SkillInst, dest);
                        break;
                    // Writing stops with an exception for undefined ActionType values, after the
                    // header for field 7 is already in dest.
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // skillType uses field 8 with the same enum pattern. The header is written first, and
            // the switch then writes the member's integer value or throws for unnamed values.
            Corgi.SkillType val = obj.skillType;
            if (val != default(Corgi.SkillType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.SkillType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.None, dest);
                        break;
                    case Corgi.SkillType.Damage:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.Damage, dest);
                        break;
                    case Corgi.SkillType.Heal:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.Heal, dest);
                        break;
                    case Corgi.SkillType.Enhance:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.Enhance, dest);
                        break;
                    case Corgi.SkillType.Weaken:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.Weaken, dest);
                        break;
                    case Corgi.SkillType.Material:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.Material, dest);
                        break;
                    case Corgi.SkillType.All:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillType.All, dest);
                        break;
                    default:
                        // An undefined SkillType leaves a dangling header for field 8 in dest,
                        // followed by the exception.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // The type string is written as field 9 under the same null-only rule as iconName. An
            // empty string still produces the header plus a zero length.
            string val = obj.type;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        {
            // school is field 10, which has tag 0x50 for wire type 0. It is the last enum here
            // that fits in a one-byte tag.
            Corgi.SkillSchoolType val = obj.school;
            if (val != default(Corgi.SkillSchoolType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.SkillSchoolType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.None, dest);
                        break;
                    case Corgi.SkillSchoolType.Physical:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Physical, dest);
                        break;
                    case Corgi.SkillSchoolType.Spirit:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Spirit, dest);
                        break;
                    case Corgi.SkillSchoolType.MarksmanShip:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.MarksmanShip, dest);
                        break;
                    case Corgi.SkillSchoolType.Elemental:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Elemental, dest);
                        break;
                    case Corgi.SkillSchoolType.Shadow:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Shadow, dest);
                        break;
                    case Corgi.SkillSchoolType.Nature:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Nature, dest);
                        break;
                    case Corgi.SkillSchoolType.Holy:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Holy, dest);
                        break;
                    case Corgi.SkillSchoolType.Prime:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.Prime, dest);
                        break;
                    case Corgi.SkillSchoolType.All:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.SkillSchoolType.All, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // Field numbers from 16 upward need a two-byte tag, but fields 11 to 15 still fit in
            // one byte. For example, powerCost has tag 0x58.
            int val = obj.powerCost;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // castingTurn is skipped when 0, so a reader cannot tell an explicit zero from an
            // unset value.
            int val = obj.castingTurn;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // Booleans are written only when true, as the tag followed by a single varint byte
            // 0x01. false adds nothing.
            bool val = obj.canInterrupt;
            if (val != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
        {
            // coolTime follows the int rule: zero is omitted, and a negative value costs ten
            // bytes.
            int val = obj.coolTime;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // actionWaste is field 15, with tag 0x78. It is the highest field number whose tag
            // still fits in one byte.
            bool val = obj.actionWaste;
            if (val != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
        {
            // From field 16 onward the tag takes two varint bytes. Here (16 << 3) | 0 = 128 is
            // encoded as 0x80 0x01.
            Corgi.ActionActivateType val = obj.activateType;
            if (val != default(Corgi.ActionActivateType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.ActionActivateType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.None, dest);
                        break;
                    case Corgi.ActionActivateType.Active:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Active, dest);
                        break;
                    case Corgi.ActionActivateType.Passive:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Passive, dest);
                        break;
                    case Corgi.ActionActivateType.Toggle:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Toggle, dest);
                        break;
                    case Corgi.ActionActivateType.Channeling:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Channeling, dest);
                        break;
                    case Corgi.ActionActivateType.Blank5:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Blank5, dest);
                        break;
                    case Corgi.ActionActivateType.Blank10:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.ActionActivateType.Blank10, dest);
                        break;
                    default:
                        // The named members include Blank5 and Blank10, so their values are valid
                        // here. Only values outside the named set throw.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // targetType is field 17, with the two-byte tag 0x88 0x01, and it follows the same
            // guard-then-switch pattern.
            Corgi.TargetType val = obj.targetType;
            if (val != default(Corgi.TargetType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.TargetType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetType.None, dest);
                        break;
                    case Corgi.TargetType.Targeting:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetType.Targeting, dest);
                        break;
                    case Corgi.TargetType.All:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetType.All, dest);
                        break;
                    case Corgi.TargetType.Random:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetType.Random, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // targetRelation is field 18, written only when it is not the zero member of
            // TargetRelationType.
            Corgi.TargetRelationType val = obj.targetRelation;
            if (val != default(Corgi.TargetRelationType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.TargetRelationType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetRelationType.None, dest);
                        break;
                    case Corgi.TargetRelationType.Enemy:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetRelationType.Enemy, dest);
                        break;
                    case Corgi.TargetRelationType.All:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetRelationType.All, dest);
                        break;
                    case Corgi.TargetRelationType.Friend:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetRelationType.Friend, dest);
                        break;
                    case Corgi.TargetRelationType.Self:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetRelationType.Self, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // The switch lists All before None, but the guard still removes whichever member is
            // zero. Case order in a switch does not change which branch a value matches.
            Corgi.TargetAliveType val = obj.targetAlive;
            if (val != default(Corgi.TargetAliveType))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
                switch (val)
                {
                    case Corgi.TargetAliveType.All:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetAliveType.All, dest);
                        break;
                    case Corgi.TargetAliveType.Alive:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetAliveType.Alive, dest);
                        break;
                    case Corgi.TargetAliveType.Dead:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetAliveType.Dead, dest);
                        break;
                    case Corgi.TargetAliveType.None:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetAliveType.None, dest);
                        break;
                    case Corgi.TargetAliveType.Available:
                        ProtoBuf.ProtoWriter.WriteInt32((int)Corgi.TargetAliveType.Available, dest);
                        break;
                    default:
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, val);
                        break;
                }
            }
        }
        {
            // aggro is a plain int32 under field 20, with the usual zero skip and ten-byte
            // negative encoding.
            int val = obj.aggro;
            if (val != default(int))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            }
        }
        {
            // A NestedList is written as an embedded length-delimited item rather than as repeated
            // values. The field header uses wire type String, giving tag (22 << 3) | 2 = 178,
            // which is encoded as 0xB2 0x01. StartSubItem opens the item and returns a token, the
            // overloaded Write fills in its contents, and EndSubItem with that same token closes
            // it with its length. The start and end calls must stay paired and in this order, or
            // the enclosing length prefix is corrupted.
            Corgi.NestedList<Corgi.SkillTargetType> val = obj.onEventTargets;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                // Overload resolution picks the Write method for NestedList of SkillTargetType by
                // the static type of val. A non-null list still produces a header and a length,
                // even if that overload writes nothing.
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            // onEventCodes uses the same sub-item framing as field 22 under field 23. The Write
            // overload chosen here is the one for NestedList of Int64.
            Corgi.NestedList<global::System.Int64> val = obj.onEventCodes;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            // onPassiveEventTargets repeats the framing of field 22 under field 24, and uses the
            // same SkillTargetType overload.
            Corgi.NestedList<Corgi.SkillTargetType> val = obj.onPassiveEventTargets;
            if (val != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        {
            // Unlike onEventCodes, this list is a flat List of Int32. It is written as repeated
            // varints under field 25 with no sub-item framing, so null and empty both emit
            // nothing.
            global::System.Collections.Generic.List<global::System.Int32> val = obj.onPassiveEventCodes;
            if (val != null)
            {
                global::System.Collections.Generic.List<global::System.Int32> arr = val;
                {
                    foreach (global::System.Int32 objValue in arr)
                    {
                        // Each element is preceded by the two-byte tag 0xC8 0x01, since (25 << 3)
                        // | 0 = 200. A list of three ints therefore spends six bytes on headers
                        // alone.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
                        ProtoBuf.ProtoWriter.WriteInt32(objValue, dest);
                    }
                }
            }
        }
        {
            // combatMessage is written only when true, under field 26.
            bool val = obj.combatMessage;
            if (val != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
        {
            // combatLog follows the same true-only rule under field 27.
            bool val = obj.combatLog;
            if (val != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
        {
            // effectCodes are repeated int64 values, each with its own field-28 header. Duplicates
            // are written as many times as they appear, since the list is copied to the output in
            // order.
            global::System.Collections.Generic.List<global::System.Int64> val = obj.effectCodes;
            if (val != null)
            {
                global::System.Collections.Generic.List<global::System.Int64> arr = val;
                {
                    foreach (global::System.Int64 objValue in arr)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
                        ProtoBuf.ProtoWriter.WriteInt64(objValue, dest);
                    }
                }
            }
        }
        {
            // activeConditionCodes uses the same unpacked int64 encoding under field 29. Element
            // order in the list is kept in the output.
            global::System.Collections.Generic.List<global::System.Int64> val = obj.activeConditionCodes;
            if (val != null)
            {
                global::System.Collections.Generic.List<global::System.Int64> arr = val;
                {
                    foreach (global::System.Int64 objValue in arr)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, dest);
                        ProtoBuf.ProtoWriter.WriteInt64(objValue, dest);
                    }
                }
            }
        }
        {
            // This is the final field, 30, with tag (30 << 3) | 0 = 240 encoded as 0xF0 0x01. It
            // is written only when true. When false, the message simply ends after field 29 or
            // whichever earlier field was last written.
            bool val = obj.isActiveConditionCheckType_OR;
            if (val != default(bool))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            }
        }
    }
}
