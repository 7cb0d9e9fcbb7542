public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads one SpecSkillContinuousInfo message from the reader, field by field. If the caller
    /// passes an existing instance in obj, fields found in the stream are written onto it and its
    /// lists are appended to. If obj is null, a new instance is created once the first field header
    /// arrives, or at the end for an empty message. The result is therefore never null. Recognised
    /// fields are decoded by number, and any other number is skipped, so extra fields in the stream
    /// do not stop the read.
    /// </summary>
    private static global::Corgi.Spec.SpecSkillContinuousInfo Read(global::Corgi.Spec.SpecSkillContinuousInfo? obj, global::ProtoBuf.ProtoReader source)
    {
        // These locals receive a validated enum value in their case before it is copied to obj.
        // The default! start values only satisfy definite assignment and are never stored on their
        // own. If a field repeats, the later value overwrites the earlier one.
        global::Corgi.SkillContinuousType continuousType = default!;
        global::Corgi.SkillType skillType = default!;
        global::Corgi.SkillSchoolType schoolType = default!;
        global::Corgi.ContinuousGroupType groupType = default!;
        global::ProtoBuf.SubItemToken token;
        int value;
        int field;
        // ReadFieldHeader returns 0 at the end of the message or at the limit of the enclosing
        // sub-item. That stops the loop, so the loop also works when this method reads a nested
        // message.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 2:
                    // Each case creates the instance only when obj is still null, so a
                    // caller-supplied object is reused. NoteObject registers the new instance with
                    // the reader before any field is set on it.
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    var iconName = source.ReadString();
                    // Only a non-null string overwrites iconName, so otherwise the current value
                    // is kept.
                    if (iconName is not null) obj.iconName = iconName;
                    break;
                case 3:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    value = source.ReadInt32();
                    // The raw integer is accepted only if it equals one of the listed members. For
                    // example, a value equal to (int)Debuff becomes Debuff, and any other number
                    // goes to ThrowEnumException instead of being cast to an undefined enum value.
                    switch(value)            
                    {
                        case (int)global::Corgi.SkillContinuousType.None: continuousType = global::Corgi.SkillContinuousType.None; break;         
                        case (int)global::Corgi.SkillContinuousType.Buff: continuousType = global::Corgi.SkillContinuousType.Buff; break;
                        case (int)global::Corgi.SkillContinuousType.Debuff: continuousType = global::Corgi.SkillContinuousType.Debuff; break;
                        case (int)global::Corgi.SkillContinuousType.All: continuousType = global::Corgi.SkillContinuousType.All; break;
                        default: source.ThrowEnumException(typeof(global::Corgi.SkillContinuousType), value); break;
                    }
                    // Field 3 is stored in benefitType, not in a member named after the enum type.
                    obj.benefitType = (continuousType);     
                    break;
                case 4:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    value = source.ReadInt32();
                    // Same validation pattern as field 3, for SkillType. The checked result ends
                    // up in obj.type.
                    switch(value)            
                    {
                        case (int)global::Corgi.SkillType.None: skillType = global::Corgi.SkillType.None; break;            
                        case (int)global::Corgi.SkillType.Damage: skillType = global::Corgi.SkillType.Damage; break;           
                        case (int)global::Corgi.SkillType.Heal: skillType = global::Corgi.SkillType.Heal; break;         
                        case (int)global::Corgi.SkillType.Enhance: skillType = global::Corgi.SkillType.Enhance; break;       
                        case (int)global::Corgi.SkillType.Weaken: skillType = global::Corgi.SkillType.Weaken; break;         
                        case (int)global::Corgi.SkillType.Material: skillType = global::Corgi.SkillType.Material; break;           
                        case (int)global::Corgi.SkillType.All: skillType = global::Corgi.SkillType.All; break;         
                        default: source.ThrowEnumException(typeof(global::Corgi.SkillType), value); break;
                    }
                    obj.type = (skillType);            
                    break;
                case 5:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    value = source.ReadInt32();
                    // SkillSchoolType is checked the same way. Only the ten listed members, None
                    // through All, pass.
                    switch(value)            
                    {
                        case (int)global::Corgi.SkillSchoolType.None: schoolType = global::Corgi.SkillSchoolType.None; break;               
                        case (int)global::Corgi.SkillSchoolType.Physical: schoolType = global::Corgi.SkillSchoolType.Physical; break;            
                        case (int)global::Corgi.SkillSchoolType.Spirit: schoolType = global::Corgi.SkillSchoolType.Spirit; break;                
                        case (int)global::Corgi.SkillSchoolType.MarksmanShip: schoolType = global::Corgi.SkillSchoolType.MarksmanShip; break;              
                        case (int)global::Corgi.SkillSchoolType.Elemental: schoolType = global::Corgi.SkillSchoolType.Elemental; break;              
                        case (int)global::Corgi.SkillSchoolType.Shadow: schoolType = global::Corgi.SkillSchoolType.Shadow; break;              
                        case (int)global::Corgi.SkillSchoolType.Nature: schoolType = global::Corgi.SkillSchoolType.Nature; break;              
                        case (int)global::Corgi.SkillSchoolType.Holy: schoolType = global::Corgi.SkillSchoolType.Holy; break;    
                        case (int)global::Corgi.SkillSchoolType.Prime: schoolType = global::Corgi.SkillSchoolType.Prime; break;                
                        case (int)global::Corgi.SkillSchoolType.All: schoolType = global::Corgi.SkillSchoolType.All; break;              
                        default: source.ThrowEnumException(typeof(global::Corgi.SkillSchoolType), value); break;
                    }
                    obj.schoolType = (schoolType);      
                    break;
                case 6:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    value = source.ReadInt32();
                    // ContinuousGroupType accepts None, four named groups and ContinuousGroup01
                    // through ContinuousGroup10. Any other number is rejected.
                    switch(value)            
                    {
                        case (int)global::Corgi.ContinuousGroupType.None: groupType = global::Corgi.ContinuousGroupType.None; break; 
                        case (int)global::Corgi.ContinuousGroupType.IncMaxHP: groupType = global::Corgi.ContinuousGroupType.IncMaxHP; break;
                        case (int)global::Corgi.ContinuousGroupType.Bleed: groupType = global::Corgi.ContinuousGroupType.Bleed; break;
                        case (int)global::Corgi.ContinuousGroupType.IronSkin: groupType = global::Corgi.ContinuousGroupType.IronSkin; break;
                        case (int)global::Corgi.ContinuousGroupType.Salvation: groupType = global::Corgi.ContinuousGroupType.Salvation; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup01: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup01; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup02: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup02; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup03: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup03; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup04: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup04; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup05: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup05; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup06: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup06; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup07: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup07; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup08: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup08; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup09: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup09; break;
                        case (int)global::Corgi.ContinuousGroupType.ContinuousGroup10: groupType = global::Corgi.ContinuousGroupType.ContinuousGroup10; break;
                        default: source.ThrowEnumException(typeof(global::Corgi.ContinuousGroupType), value); break;
                    }
                    obj.groupType = (groupType);
                    break;
                case 7:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // The plain integer and boolean fields that follow are copied straight from
                    // the reader without range checks. For example, initStack and maxStack are
                    // stored as they arrive, even if initStack is larger.
                    obj.duration = source.ReadInt32();
                    break;
                case 8:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.coolTime = source.ReadInt32();      
                    break;
                case 9:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.coverable = source.ReadBoolean();
                    break;
                case 10:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.stackable = source.ReadBoolean();
                    break;
                case 11:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.initStack = source.ReadInt32();
                    break;
                case 12:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.maxStack = source.ReadInt32();
                    break;
                case 13:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.stackSpend = source.ReadInt32();     
                    break;
                case 14:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.visible = source.ReadBoolean();      
                    break;
                case 15:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.isDispel = source.ReadBoolean();    
                    break;
                case 17:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // onEventTargets is a nested message. Its current value is handed to the
                    // matching Read overload so the nested fields can be merged into it.
                    var oldtargets = obj.onEventTargets;
                    // StartSubItem limits the reader to the nested message's length so the inner
                    // read loop ends at its boundary. EndSubItem must follow with the same token
                    // to restore the outer limit before the outer loop reads more headers.
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newtargets = Read(oldtargets, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // Only a non-null result replaces the field, so an existing onEventTargets
                    // stays in place if nothing new is returned.
                    if(newtargets is not null)
                    {
                        obj.onEventTargets = newtargets;
                    }
                    break;
                case 18:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // newnames keeps the original reference so the code can tell later whether a
                    // fresh list had to be created.
                    var oldnames = obj.onEventNames;
                    var newnames = oldnames;
                    if (oldnames is null)
                    {
                        oldnames = new global::System.Collections.Generic.List<string>();
                    }
                    // Strings are never packed, so each name arrives as its own field-18 entry.
                    // fieldnumber is kept so TryReadFieldHeader reads the next header only if it
                    // repeats that same field number.
                    var fieldnumber = source.FieldNumber;
                    do
                    {
                        // The do-while reads the value belonging to the header already consumed by
                        // the outer loop, then keeps going while the next header is also field 18.
                        // For example, three consecutive field-18 entries are added in one pass
                        // through this case.
                        oldnames.Add(source.ReadString());
                    } while(source.TryReadFieldHeader(fieldnumber));
                    // If the object already had a list, the names were appended to it in place and
                    // nothing needs to be assigned. If the list was null, the newly created list
                    // differs from the saved reference, so it is stored on obj.
                    newnames = object.ReferenceEquals(newnames, oldnames) ? null : oldnames;
                    if (newnames is not null)
                    {
                        obj.onEventNames = newnames;
                    }
                    break;
                case 19:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // onEventCodes is read as a nested message with the same sub-item bracketing
                    // and merge rule as onEventTargets in field 17.
                    var oldcodes = obj.onEventCodes;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var newcodes = Read(oldcodes, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if(newcodes is not null)
                    {
                        obj.onEventCodes = newcodes;
                    }
                    break;
                case 20:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.unique = source.ReadBoolean();
                    break;
                case 21:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.combatMessage = source.ReadBoolean();
                    break;
                case 22:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.combatLog = source.ReadBoolean();
                    break;
                case 23:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // effectCodes is a list of longs that may arrive in either protobuf layout.
                    // The same append-or-create rule as for onEventNames decides whether the list
                    // is assigned.
                    var oldcodes2 = obj.effectCodes;
                    var newcodes2 = oldcodes2;
                    if (oldcodes2 is null)
                    {
                        oldcodes2 = new global::System.Collections.Generic.List<long>();
                    }
                    // A non-String wire type means unpacked encoding, with one varint per field-23
                    // header. For example, codes 5 and 7 sent unpacked appear as two separate
                    // field-23 entries, and both are read here through the TryReadFieldHeader
                    // loop.
                    if(source.WireType != global::ProtoBuf.WireType.String) {
                        fieldnumber = source.FieldNumber;
                        do {
                            oldcodes2.Add(source.ReadInt64());
                        } while(source.TryReadFieldHeader(fieldnumber));
                    } else {
                        // A String wire type means packed encoding, with all values inside one
                        // length-delimited block. The sub-item limit marks where that block ends.
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // HasSubValue returns true while bytes remain inside the packed block.
                        // Each pass reads one varint, so an empty block adds nothing but still
                        // passes through EndSubItem.
                        while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
                            oldcodes2.Add(source.ReadInt64());
                        }
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // Same reference test as for names: the list is assigned only if it was
                    // created in this case because obj.effectCodes was null.
                    newcodes2 = object.ReferenceEquals(newcodes2, oldcodes2) ? null : oldcodes2;
                    if (newcodes2 is not null)
                    {
                        obj.effectCodes = newcodes2;
                    }
                    break;
                case 24:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.checkBaseSkill = source.ReadBoolean();
                    break;
                case 25:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    obj.visiblePriority = source.ReadInt32();
                    break;
                case 26:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // activeConditionCodes is read exactly like effectCodes, accepting both packed
                    // and unpacked long lists and appending to any existing list.
                    var oldcodes3 = obj.activeConditionCodes;
                    var newcodes3 = oldcodes3;
                    if (oldcodes3 is null)
                    {
                        oldcodes3 = new global::System.Collections.Generic.List<long>();
                    }
                    if(source.WireType != global::ProtoBuf.WireType.String) {
                        fieldnumber = source.FieldNumber;
                        do {
                            oldcodes3.Add(source.ReadInt64());
                        } while(source.TryReadFieldHeader(fieldnumber));
                    } else {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
                            oldcodes3.Add(source.ReadInt64());
                        }
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    newcodes3 = object.ReferenceEquals(newcodes3, oldcodes3) ? null : oldcodes3;
                    if (newcodes3 is not null)
                    {
                        obj.activeConditionCodes = newcodes3;
                    }
                    break;
                case 27:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    // The stored flag is a plain boolean copied as read.
                    obj.isActiveConditionCheckType_OR = source.ReadBoolean();
                    break;
                // Field numbers without a case, such as 1 or 16, end up here. The object is still
                // created, then SkipField discards the value according to its wire type so the
                // next header is read from the right position.
                default:
                    if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields never enters the loop body. This line still creates and
        // registers an instance, so callers get an object with default values instead of null.
        if(obj is null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Corgi.Spec.SpecSkillContinuousInfo(), source);
        return obj;
    }

    /// <summary>
    /// Writes a SpecSkillEffectObjectInfo in two parts. First, if obj is one of five known
    /// subtypes, that subtype's own data is written as a nested message under its own field number.
    /// Then the base fields are written at the outer level. A reader has to expect the subtype
    /// field, numbered 101 to 105, before the shared fields 2 to 19.
    /// </summary>
    private static void Write(global::Corgi.Spec.SpecSkillEffectObjectInfo obj, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.SubItemToken token;
        // Pattern matching picks the first matching subtype. Each branch calls the overload for
        // that subtype, which writes the subtype's data inside the nested message.
        if (obj is global::Corgi.Spec.SpecAttackedSkillEffectObjectInfo attackedInfo)
        {
            // Field 101 uses the String (length-delimited) wire type. Its header (101 shifted left
            // by 3, OR 2, which is 810) takes two varint bytes, while the base field headers below
            // fit in one byte each.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);

            // StartSubItem(null, ...) opens a length-prefixed block, and EndSubItem closes it and
            // fixes up the length. Both calls are needed, or the subtype bytes would be written
            // without a correct length.
            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(attackedInfo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is global::Corgi.Spec.SpecCameraSkillEffectObjectInfo cameraInfo)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.String, dest);

            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(cameraInfo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is global::Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo gameSpeedInfo)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.String, dest);

            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(gameSpeedInfo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is global::Corgi.Spec.SpecProjectileSkillEffectObjectInfo projectileInfo)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.String, dest);

            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(projectileInfo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if (obj is global::Corgi.Spec.SpecStatusSkillEffectObjectInfo statusInfo)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.String, dest);

            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(statusInfo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj.GetType() != typeof(global::Corgi.Spec.SpecSkillEffectObjectInfo)) 
        {
             // An instance that matches none of the five branches and is not exactly the base type
             // is a subtype with no assigned field number. It is reported through
             // ThrowUnexpectedSubtype instead of being written as if it were the base type, which
             // would lose its extra data.
             global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSkillEffectObjectInfo), obj.GetType());
        }
        // A zero effectType is not written at all, so a reader keeps its default. Non-zero values
        // are written as int32 varints only for members 1 to 12. Any other value, such as
        // (EffectType)13 or a negative cast, goes to ThrowEnumException.
        if(obj.effectType != (global::Corgi.EffectType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); switch(obj.effectType)
        {
            case (global::Corgi.EffectType)0: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
            case (global::Corgi.EffectType)1: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
            case (global::Corgi.EffectType)2: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
            case (global::Corgi.EffectType)3: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
            case (global::Corgi.EffectType)4: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
            case (global::Corgi.EffectType)5: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
            case (global::Corgi.EffectType)6: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
            case (global::Corgi.EffectType)7: global::ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
            case (global::Corgi.EffectType)8: global::ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
            case (global::Corgi.EffectType)9: global::ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
            case (global::Corgi.EffectType)10: global::ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
            case (global::Corgi.EffectType)11: global::ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
            case (global::Corgi.EffectType)12: global::ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, (object)obj.effectType); break;
        }}
        // The string fields are written only when not null. An empty string is still written, as a
        // header plus a zero length.
        if(obj.name is not null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.name, dest); }
        if(obj.effectName is not null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.effectName, dest); }
        if(obj.soundName is not null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.soundName, dest); }
        // Doubles are written as Fixed64, a one-byte header plus eight bytes, only when the value
        // is not equal to 0. Negative zero compares equal to 0 and is omitted, while NaN compares
        // unequal and is written.
        if(obj.duration != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.duration, dest); }
        if(obj.fadeIn != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.fadeIn, dest); }
        if(obj.fadeOut != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.fadeOut, dest); }
        if(obj.startDelay != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.startDelay, dest); }
        if(obj.endDelay != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.endDelay, dest); }
        if(obj.nodeDelay != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.nodeDelay, dest); }
        if(obj.speed != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.speed, dest); }
        // color, offset and rotation are written unpacked: each float gets its own Fixed32 header.
        // For example, a four-element color list produces four field-13 entries of five bytes
        // each. A null list and an empty list both produce no output.
        if(obj.color is not null) { foreach(float val in obj.color) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle((float)val, dest); } }
        if(obj.offset is not null) { foreach(float val in obj.offset) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle((float)val, dest); } }
        if(obj.rotation is not null) { foreach(float val in obj.rotation) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Fixed32, dest); global::ProtoBuf.ProtoWriter.WriteSingle((float)val, dest); } }
        // scale follows the same rule as the other doubles: it is omitted when equal to 0.
        if(obj.scale != (double)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Fixed64, dest); global::ProtoBuf.ProtoWriter.WriteDouble((double)obj.scale, dest); }
        // anchor follows the same rule as effectType: a zero value is omitted, members 1 to 6 are
        // written as int32 varints, and any other value goes to ThrowEnumException.
        if(obj.anchor != (global::Corgi.EffectAnchorType)0) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest); switch(obj.anchor)
        {
            case (global::Corgi.EffectAnchorType)0: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
            case (global::Corgi.EffectAnchorType)1: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
            case (global::Corgi.EffectAnchorType)2: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
            case (global::Corgi.EffectAnchorType)3: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
            case (global::Corgi.EffectAnchorType)4: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
            case (global::Corgi.EffectAnchorType)5: global::ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
            case (global::Corgi.EffectAnchorType)6: global::ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, (object)obj.anchor); break;
        }}
        // anchorName is omitted only when null.
        if(obj.anchorName is not null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(obj.anchorName, dest); }
        // useFromTo is written only when true. A false value produces no bytes, and a reader
        // leaves the field at its default.
        if(obj.useFromTo) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean((bool)obj.useFromTo, dest); }
    }
}
