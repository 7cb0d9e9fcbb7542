/*
 * Converts several game spec records to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader: SpecBlessingInfo and its guild subtype, SpecGuildLanguage,
 * SpecVipRewardInfo, SpecStatValue and SpecGuildAchievementInfo. Each type has a Write that emits
 * only non-default members under fixed field numbers. Each type also has a Read that walks field
 * headers until the current message ends, creating its instance lazily and merging values into it.
 * Enum members are mapped to and from explicit wire integers, and an unknown value goes to
 * ThrowEnumException. Repeated long fields are written unpacked but read packed or unpacked,
 * appending to lists the instance already holds. Field 100 links the base and subtype readers for
 * blessings, and nested NestedList and JSONObject values go to other Write and Read overloads of
 * this class.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi;
using Corgi.Spec;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Writes the subtype marker before any base field: a SpecGuildBlessingInfo gets field 100 as a
    /// length-delimited sub-message, and any other derived type is rejected. The base members
    /// follow in field order 2 to 7. Each one is skipped when it holds its default, so a reader
    /// sees no such field and keeps whatever value its own instance already has.
    /// </summary>
    private static void Write(SpecBlessingInfo obj, ProtoBuf.ProtoWriter dest)
    {
        
        // The as-cast yields null for a plain SpecBlessingInfo, but the result is only used inside
        // the branch where the is-check succeeded, so the recursive Write never receives null.
        SpecGuildBlessingInfo guildBlessing = obj as SpecGuildBlessingInfo;
        if(obj is SpecGuildBlessingInfo)
        {
            // The token from StartSubItem must be handed back to EndSubItem so the writer can
            // close the sub-message with its length. The subtype Write emits no fields of its own,
            // so this sub-message is empty and its presence alone marks the object as the guild
            // subtype.
            ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(null, dest);
            Write(guildBlessing, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        else if(obj.GetType() != typeof(SpecBlessingInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecBlessingInfo), obj.GetType());
        BlessingProductType productType = obj.productType;
        // Only a productType whose underlying value is nonzero is written. The number put on the
        // wire comes from the explicit comparisons below, not from the enum's underlying value.
        if(productType != 0)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            {
                BlessingProductType value = productType;
                // Wire mapping is Unkown 0, Blessing 1, GuildBlessing 2. Any other value, such as
                // one produced by casting an arbitrary integer to the enum, is handed to
                // ThrowEnumException instead of being written.
                if(value == global::Corgi.BlessingProductType.Unkown)
                    ProtoWriter.WriteInt32((int)0, dest);
                else if(value == global::Corgi.BlessingProductType.Blessing)
                    ProtoWriter.WriteInt32((int)1, dest);
                else if(value == global::Corgi.BlessingProductType.GuildBlessing)
                    ProtoWriter.WriteInt32((int)2, dest);
                else
                    ProtoWriter.ThrowEnumException(dest, value);
            }
        }
        string icon = obj.icon;
        // A null icon is omitted entirely, while an empty string is still written as field 3 with
        // zero length.
        if(icon != null)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            {
                ProtoWriter.WriteString(icon, dest);
            }
        }
        BlessingType blessingType = obj.blessingType;
        if(blessingType != 0)
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            {
                BlessingType value = blessingType;
                // Wire numbers 0 to 7 follow the order of these comparisons. The switch for field
                // 4 in Read must use the same numbers, or values will come back as a different
                // BlessingType.
                if(value == global::Corgi.BlessingType.Unkown)
                    ProtoWriter.WriteInt32((int)0, dest);
                else if(value == global::Corgi.BlessingType.EnhanceEarningExp)
                    ProtoWriter.WriteInt32((int)1, dest);
                else if(value == global::Corgi.BlessingType.EnhanceMaxHP)
                    ProtoWriter.WriteInt32((int)2, dest);
                else if(value == global::Corgi.BlessingType.EnhanceDamage)
                    ProtoWriter.WriteInt32((int)3, dest);
                else if(value == global::Corgi.BlessingType.EnhanceGuildRaidMaxHP)
                    ProtoWriter.WriteInt32((int)4, dest);
                else if(value == global::Corgi.BlessingType.EnhanceGuildRaidHealReceived)
                    ProtoWriter.WriteInt32((int)5, dest);
                else if(value == global::Corgi.BlessingType.EnhanceGuildRaidDamage)
                    ProtoWriter.WriteInt32((int)6, dest);
                else if(value == global::Corgi.BlessingType.EnhanceGuildRaidArmor)
                    ProtoWriter.WriteInt32((int)7, dest);
                else
                    ProtoWriter.ThrowEnumException(dest, value);
            }
        }
        double valueFactor = obj.valueFactor;
        // Doubles go out as 8-byte Fixed64. Because -0.0 compares equal to 0, a negative zero is
        // skipped just like positive zero, whereas NaN compares unequal and is written.
        if(valueFactor != (double)0)
        {
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(valueFactor, dest);
        }
        List<long> containedSkill = obj.containedSkill;
        if(containedSkill != null)
        {
            List<long> list = containedSkill;
            // Each element gets its own field-6 header, which is the unpacked encoding, so a list
            // [5, 9] becomes two separate field-6 entries. An empty list writes nothing, just like
            // a null one.
            using (var enumerator = list.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    long current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(current, dest);
                }
            }
        }
        int duringTime = obj.duringTime;
        // A duringTime of 0 is omitted, so Read leaves duringTime untouched when the field is
        // absent.
        if(duringTime != (int)0)
        {
            ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(duringTime, dest);
        }
    }

    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0 at the end of the current message or
    /// sub-message. obj may be null or an existing instance to merge into, and each known field
    /// first makes sure an instance exists. When field 100 appears, the result becomes a
    /// SpecGuildBlessingInfo. A message with no fields still returns a fresh SpecBlessingInfo, so
    /// the result is never null.
    /// </summary>
    private static SpecBlessingInfo Read(SpecBlessingInfo obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                // Creation is lazy and repeated in every branch, so a stream that starts with
                // field 100 lets the subtype be built directly rather than as a base object that
                // would need merging. NoteObject registers the new instance with the reader before
                // any member is set.
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                BlessingProductType collectionAdded = default(BlessingProductType);
                // The raw int is translated by an explicit switch that mirrors the Write mapping.
                // A value outside 0 to 2 is passed to ThrowEnumException instead of being stored.
                int enumValue = source.ReadInt32();
                switch(enumValue)
                {
                    case 0:
                        collectionAdded = (global::Corgi.BlessingProductType)(global::Corgi.BlessingProductType.Unkown);
                        break;
                    case 1:
                        collectionAdded = (global::Corgi.BlessingProductType)(global::Corgi.BlessingProductType.Blessing);
                        break;
                    case 2:
                        collectionAdded = (global::Corgi.BlessingProductType)(global::Corgi.BlessingProductType.GuildBlessing);
                        break;
                    default:
                        source.ThrowEnumException(typeof(BlessingProductType), enumValue);
                        break;
                }
                obj.productType = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                string collectionAdded = default(string);
                // icon is replaced only when ReadString returns non-null. A later occurrence of
                // field 3 overwrites an earlier one, so the last value wins.
                collectionAdded = source.ReadString();
                if(collectionAdded != null)
                    obj.icon = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                BlessingType collectionAdded = default(BlessingType);
                // Numbers 0 to 7 must stay in step with the comparisons in Write for field 4.
                // Anything outside that range is passed to ThrowEnumException.
                int enumValue = source.ReadInt32();
                switch(enumValue)
                {
                    case 0:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.Unkown);
                        break;
                    case 1:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceEarningExp);
                        break;
                    case 2:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceMaxHP);
                        break;
                    case 3:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceDamage);
                        break;
                    case 4:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceGuildRaidMaxHP);
                        break;
                    case 5:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceGuildRaidHealReceived);
                        break;
                    case 6:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceGuildRaidDamage);
                        break;
                    case 7:
                        collectionAdded = (global::Corgi.BlessingType)(global::Corgi.BlessingType.EnhanceGuildRaidArmor);
                        break;
                    default:
                        source.ThrowEnumException(typeof(BlessingType), enumValue);
                        break;
                }
                obj.blessingType = collectionAdded;
            }
            else if(num == 5)
            {
                
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                double collectionAdded = default(double);
                // Field 5 is read as an 8-byte double. A repeated field 5 overwrites the earlier
                // value, so the last occurrence wins.
                collectionAdded = source.ReadDouble();
                obj.valueFactor = collectionAdded;
            }
            else if(num == 6)
            {
                
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                // An existing list is extended in place rather than replaced. Merging into an
                // object whose containedSkill is [1, 2] and reading the value 3 gives [1, 2, 3] in
                // the same list.
                List<global::System.Int64> list = obj.containedSkill;
                List<global::System.Int64> collectionAdded = list;
                if(list == null)
                    list = new List<global::System.Int64>();
                // Two encodings are accepted. A non-String wire type means unpacked varints, each
                // with its own header. String means a packed block of varints inside one
                // length-delimited item. Write only produces the unpacked form.
                if(source.WireType != global::ProtoBuf.WireType.String)
                {
                    // num is set to the current field number so that TryReadFieldHeader can
                    // consume directly following headers of the same field. A header with a
                    // different number is left for the outer loop's ReadFieldHeader.
                    num = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt64());
                    }
                    while(source.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                    // HasSubValue is checked before every varint, so reading stops exactly at the
                    // end of the packed block.
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        list.Add(source.ReadInt64());
                    ProtoReader.EndSubItem(token, source);
                }
                // If collectionAdded still refers to the list, the values went into the object's
                // own list and no assignment is needed, so it becomes null. Otherwise
                // containedSkill was null and the new list is assigned. For example,
                // containedSkill null with packed values 4 and 7 produces [4, 7], which is stored
                // on obj.
                collectionAdded = (object)collectionAdded == (object)list ? null : list;
                if(collectionAdded != null)
                    obj.containedSkill = collectionAdded;
            }
            else if(num == 7)
            {
                
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                int collectionAdded = default(int);
                collectionAdded = (int)source.ReadInt32();
                obj.duringTime = collectionAdded;
            }
            else if(num == 100)
            {
                
                // Field 100 marks the data as the guild subtype. If a base instance was already
                // built from earlier fields, its values are merged into a new
                // SpecGuildBlessingInfo so nothing read so far is lost. The variable obj then refers
                // to the subtype.
                if(obj != null && !(obj is SpecGuildBlessingInfo))
                {
                    ProtoReader reader = source;
                    SpecBlessingInfo baseInstance = obj;
                    SpecGuildBlessingInfo created = new SpecGuildBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = (SpecBlessingInfo)ProtoReader.Merge(reader, baseInstance, created);
                }
                // At this point obj is either null or already a SpecGuildBlessingInfo. A null here
                // makes the subtype Read create the instance itself.
                SpecGuildBlessingInfo guildBlessing = (SpecGuildBlessingInfo)obj;
                // StartSubItem limits the reader to the length of field 100, so the subtype Read
                // stops at its end and does not consume base fields that follow in the outer
                // message.
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                // The subtype Read skips every field inside the sub-message, so nothing in field
                // 100 changes member values. Base fields that come after field 100 are then
                // applied to the returned subtype instance, because obj now refers to it.
                SpecGuildBlessingInfo value = Read(guildBlessing, source);
                ProtoReader.EndSubItem(token, source);
                obj = value;
            }
            else
            {
                
                // An unrecognised field number still creates the instance. SkipField then discards
                // the value according to its wire type, so the reader stays aligned on the next
                // header.
                if(obj == null)
                {
                    SpecBlessingInfo created = new SpecBlessingInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }

                source.SkipField();
            }
        }
        // Reached with obj still null only when no field header was read at all, for example with
        // a zero-length message. The default instance keeps the return value non-null.
        if(obj == null)
        {
            SpecBlessingInfo created = new SpecBlessingInfo();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
    /// <summary>
    /// SpecGuildBlessingInfo has no members of its own on the wire, so this only rejects types
    /// derived further. The inherited fields are written by the base Write after field 100 is
    /// closed.
    /// </summary>
    private static void Write(SpecGuildBlessingInfo obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SpecGuildBlessingInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildBlessingInfo), obj.GetType());
    }

    /// <summary>
    /// Every field inside the subtype's sub-message is skipped. The method only makes sure an
    /// instance exists: either the one passed in, already merged by the base Read, or a new one
    /// when the stream began with field 100.
    /// </summary>
    private static SpecGuildBlessingInfo Read(SpecGuildBlessingInfo obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            // The instance is created before skipping, so even a sub-message with unknown fields
            // yields a registered object.
            if(obj == null)
            {
                SpecGuildBlessingInfo created = new SpecGuildBlessingInfo();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }

            source.SkipField();
        }
        if(obj == null)
        {
            SpecGuildBlessingInfo created = new SpecGuildBlessingInfo();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
    /// <summary>
    /// SpecGuildLanguage carries one string, contryCode, as field 2. A null code produces an empty
    /// message, which Read turns into a default instance.
    /// </summary>
    private static void Write(SpecGuildLanguage obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SpecGuildLanguage))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildLanguage), obj.GetType());
        string contryCode = obj.contryCode;
        if(contryCode != null)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            {
                ProtoWriter.WriteString(contryCode, dest);
            }
        }
    }

    /// <summary>
    /// Reads field 2 into contryCode, with a later occurrence overwriting an earlier one, and skips
    /// every other field. The returned instance is never null.
    /// </summary>
    private static SpecGuildLanguage Read(SpecGuildLanguage obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(obj == null)
                {
                    SpecGuildLanguage created = new SpecGuildLanguage();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                string collectionAdded = default(string);
                // A string read from field 2 replaces contryCode only when it is non-null.
                collectionAdded = source.ReadString();
                if(collectionAdded != null)
                    obj.contryCode = collectionAdded;
            }
            else
            {
                
                if(obj == null)
                {
                    SpecGuildLanguage created = new SpecGuildLanguage();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }

                source.SkipField();
            }
        }
        if(obj == null)
        {
            SpecGuildLanguage created = new SpecGuildLanguage();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
    /// <summary>
    /// Writes vipRank as field 2 and the two NestedList members as length-delimited sub-messages
    /// under fields 3 and 5. The two ratio lists go out as unpacked varints under fields 4 and 6,
    /// and each JSONObject of entryRewardSet becomes its own sub-message under field 7. Null
    /// members and a zero vipRank are omitted.
    /// </summary>
    private static void Write(SpecVipRewardInfo obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SpecVipRewardInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecVipRewardInfo), obj.GetType());
        int vipRank = obj.vipRank;
        if(vipRank != (int)0)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteInt32(vipRank, dest);
        }
        NestedList<global::System.Int64> dailySkillSet = obj.dailySkillSet;
        if(dailySkillSet != null)
        {
            // The sub-message is framed here and filled by the NestedList Write overload. The
            // token must go back to EndSubItem so the length can be recorded.
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(dailySkillSet, dest);
            Write(dailySkillSet, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        List<long> dailySkillSetRatio = obj.dailySkillSetRatio;
        if(dailySkillSetRatio != null)
        {
            // One field-4 header per element. The ratios are written independently of
            // dailySkillSet, so nothing here checks that both lists have the same length.
            List<long> list = dailySkillSetRatio;
            using (var enumerator = list.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    long current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(current, dest);
                }
            }
        }
        NestedList<global::System.Int64> dailyItemSet = obj.dailyItemSet;
        if(dailyItemSet != null)
        {
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(dailyItemSet, dest);
            Write(dailyItemSet, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        List<long> dailyItemSetRatio = obj.dailyItemSetRatio;
        if(dailyItemSetRatio != null)
        {
            // Same unpacked form as the skill ratios, under field 6, one header per element in
            // list order.
            List<long> list = dailyItemSetRatio;
            using (var enumerator = list.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    long current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(current, dest);
                }
            }
        }
        List<JSONObject> entryRewardSet = obj.entryRewardSet;
        if(entryRewardSet != null)
        {
            // Each element becomes a separate field-7 sub-message, so an entryRewardSet of three
            // objects yields three field-7 entries in list order.
            List<JSONObject> list = entryRewardSet;
            using (var enumerator = list.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    JSONObject current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(current, dest);
                    Write(current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }

    /// <summary>
    /// Reads the fields written by the matching Write. Repeated long and JSONObject fields append
    /// to lists the instance already holds. The NestedList fields are passed their current value so
    /// the nested Read can merge into it.
    /// </summary>
    private static SpecVipRewardInfo Read(SpecVipRewardInfo obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                int collectionAdded = default(int);
                collectionAdded = (int)source.ReadInt32();
                obj.vipRank = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                NestedList<global::System.Int64> existing = obj.dailySkillSet;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                // Read receives the existing NestedList, which may be null, and its result is
                // stored only when non-null. A null result therefore leaves dailySkillSet as it
                // was.
                NestedList<global::System.Int64> value = Read(existing, source);
                ProtoReader.EndSubItem(token, source);
                NestedList<global::System.Int64> collectionAdded = value;
                if(collectionAdded != null)
                    obj.dailySkillSet = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                List<global::System.Int64> list = obj.dailySkillSetRatio;
                List<global::System.Int64> collectionAdded = list;
                if(list == null)
                    list = new List<global::System.Int64>();
                // Same packed-or-unpacked handling as the other long lists; values are appended to
                // dailySkillSetRatio in stream order.
                if(source.WireType != global::ProtoBuf.WireType.String)
                {
                    num = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt64());
                    }
                    while(source.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        list.Add(source.ReadInt64());
                    ProtoReader.EndSubItem(token, source);
                }
                collectionAdded = (object)collectionAdded == (object)list ? null : list;
                if(collectionAdded != null)
                    obj.dailySkillSetRatio = collectionAdded;
            }
            else if(num == 5)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                NestedList<global::System.Int64> existing = obj.dailyItemSet;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                // Mirrors field 3: the current dailyItemSet is passed to the nested Read, which
                // reads only within the bounds set by StartSubItem.
                NestedList<global::System.Int64> value = Read(existing, source);
                ProtoReader.EndSubItem(token, source);
                NestedList<global::System.Int64> collectionAdded = value;
                if(collectionAdded != null)
                    obj.dailyItemSet = collectionAdded;
            }
            else if(num == 6)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                List<global::System.Int64> list = obj.dailyItemSetRatio;
                List<global::System.Int64> collectionAdded = list;
                if(list == null)
                    list = new List<global::System.Int64>();
                // Values are appended to dailyItemSetRatio in stream order, whether they arrive
                // packed or unpacked.
                if(source.WireType != global::ProtoBuf.WireType.String)
                {
                    num = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt64());
                    }
                    while(source.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        list.Add(source.ReadInt64());
                    ProtoReader.EndSubItem(token, source);
                }
                collectionAdded = (object)collectionAdded == (object)list ? null : list;
                if(collectionAdded != null)
                    obj.dailyItemSetRatio = collectionAdded;
            }
            else if(num == 7)
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                List<JSONObject> list = obj.entryRewardSet;
                List<JSONObject> collectionAdded = list;
                if(list == null)
                    list = new List<JSONObject>();
                // Field 7 is read only in unpacked form, because each entry is a length-delimited
                // JSONObject. TryReadFieldHeader keeps consuming adjacent field-7 headers into the
                // same list.
                num = source.FieldNumber;
                do
                {
                    List<JSONObject> entryList = list;

                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                    // Each entry is read into a fresh JSONObject with a null target. Existing list
                    // entries are never merged into, and the new ones are appended after them.
                    JSONObject value = Read((JSONObject)null, source);
                    ProtoReader.EndSubItem(token, source);
                    entryList.Add(value);
                }
                while(source.TryReadFieldHeader(num));
                // The list is assigned to entryRewardSet only when it was newly created because
                // entryRewardSet was null.
                collectionAdded = (object)collectionAdded == (object)list ? null : list;
                if(collectionAdded != null)
                    obj.entryRewardSet = collectionAdded;
            }
            else
            {
                
                if(obj == null)
                {
                    SpecVipRewardInfo created = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }

                source.SkipField();
            }
        }
        if(obj == null)
        {
            SpecVipRewardInfo created = new SpecVipRewardInfo();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
    /// <summary>
    /// SpecStatValue holds a string statType as field 2 and a double valueFactor as field 3 in
    /// Fixed64 form. Null and zero values are omitted, and 0.0 and -0.0 are both treated as zero.
    /// </summary>
    private static void Write(SpecStatValue obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SpecStatValue))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecStatValue), obj.GetType());
        string statType = obj.statType;
        if(statType != null)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            {
                ProtoWriter.WriteString(statType, dest);
            }
        }
        double valueFactor = obj.valueFactor;
        if(valueFactor != (double)0)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(valueFactor, dest);
        }
    }

    /// <summary>
    /// Reads statType and valueFactor with the last occurrence winning, skips all other fields, and
    /// always returns an instance.
    /// </summary>
    private static SpecStatValue Read(SpecStatValue obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(obj == null)
                {
                    SpecStatValue created = new SpecStatValue();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                string collectionAdded = default(string);
                collectionAdded = source.ReadString();
                if(collectionAdded != null)
                    obj.statType = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(obj == null)
                {
                    SpecStatValue created = new SpecStatValue();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                double collectionAdded = default(double);
                collectionAdded = source.ReadDouble();
                obj.valueFactor = collectionAdded;
            }
            else
            {
                
                if(obj == null)
                {
                    SpecStatValue created = new SpecStatValue();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }

                source.SkipField();
            }
        }
        if(obj == null)
        {
            SpecStatValue created = new SpecStatValue();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
    /// <summary>
    /// Writes steps as unpacked varints under field 2, achievementType as an explicitly mapped
    /// varint under field 3 and filterValue as a string under field 4.
    /// </summary>
    private static void Write(SpecGuildAchievementInfo obj, ProtoBuf.ProtoWriter dest)
    {
        if(obj.GetType() != typeof(SpecGuildAchievementInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildAchievementInfo), obj.GetType());
        List<long> steps = obj.steps;
        if(steps != null)
        {
            List<long> list = steps;
            using (var enumerator = list.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    long current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    ProtoWriter.WriteInt64(current, dest);
                }
            }
        }
        GuildAchievementType achievementType = obj.achievementType;
        // Wire mapping runs from Unkown 0 to GuildMissionCount 6 in comparison order. The switch
        // in Read for field 3 uses the same numbers.
        if(achievementType != 0)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            {
                GuildAchievementType value = achievementType;
                if(value == global::Corgi.GuildAchievementType.Unkown)
                    ProtoWriter.WriteInt32((int)0, dest);
                else if(value == global::Corgi.GuildAchievementType.RaidGroupClear)
                    ProtoWriter.WriteInt32((int)1, dest);
                else if(value == global::Corgi.GuildAchievementType.TotalRankingPoint)
                    ProtoWriter.WriteInt32((int)2, dest);
                else if(value == global::Corgi.GuildAchievementType.GuildGoldStack)
                    ProtoWriter.WriteInt32((int)3, dest);
                else if(value == global::Corgi.GuildAchievementType.PurchaseCount)
                    ProtoWriter.WriteInt32((int)4, dest);
                else if(value == global::Corgi.GuildAchievementType.GuildLevel)
                    ProtoWriter.WriteInt32((int)5, dest);
                else if(value == global::Corgi.GuildAchievementType.GuildMissionCount)
                    ProtoWriter.WriteInt32((int)6, dest);
                else
                    ProtoWriter.ThrowEnumException(dest, value);
            }
        }
        string filterValue = obj.filterValue;
        if(filterValue != null)
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            {
                ProtoWriter.WriteString(filterValue, dest);
            }
        }
    }

    /// <summary>
    /// Reads steps, achievementType and filterValue. Steps are appended to an existing list, so
    /// reading stream values 20 and 30 into an object whose steps are [10] gives [10, 20, 30].
    /// </summary>
    private static SpecGuildAchievementInfo Read(SpecGuildAchievementInfo obj, ProtoBuf.ProtoReader source)
    {
        int num;
        
        while((num = source.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(obj == null)
                {
                    SpecGuildAchievementInfo created = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                List<global::System.Int64> list = obj.steps;
                List<global::System.Int64> collectionAdded = list;
                if(list == null)
                    list = new List<global::System.Int64>();
                // Packed input with the String wire type and unpacked input are both accepted,
                // though Write only emits unpacked.
                if(source.WireType != global::ProtoBuf.WireType.String)
                {
                    num = source.FieldNumber;
                    do
                    {
                        list.Add(source.ReadInt64());
                    }
                    while(source.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        list.Add(source.ReadInt64());
                    ProtoReader.EndSubItem(token, source);
                }
                // A new list is assigned only when steps was null. Otherwise the values were added
                // in place and no assignment is needed.
                collectionAdded = (object)collectionAdded == (object)list ? null : list;
                if(collectionAdded != null)
                    obj.steps = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(obj == null)
                {
                    SpecGuildAchievementInfo created = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                GuildAchievementType collectionAdded = default(GuildAchievementType);
                // Values outside 0 to 6 go to ThrowEnumException instead of being stored in
                // achievementType.
                int enumValue = source.ReadInt32();
                switch(enumValue)
                {
                    case 0:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.Unkown);
                        break;
                    case 1:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.RaidGroupClear);
                        break;
                    case 2:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.TotalRankingPoint);
                        break;
                    case 3:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.GuildGoldStack);
                        break;
                    case 4:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.PurchaseCount);
                        break;
                    case 5:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.GuildLevel);
                        break;
                    case 6:
                        collectionAdded = (global::Corgi.GuildAchievementType)(global::Corgi.GuildAchievementType.GuildMissionCount);
                        break;
                    default:
                        source.ThrowEnumException(typeof(GuildAchievementType), enumValue);
                        break;
                }
                obj.achievementType = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(obj == null)
                {
                    SpecGuildAchievementInfo created = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }
                string collectionAdded = default(string);
                // filterValue is replaced only by a non-null string, and a later field 4
                // overwrites an earlier one.
                collectionAdded = source.ReadString();
                if(collectionAdded != null)
                    obj.filterValue = collectionAdded;
            }
            else
            {
                
                if(obj == null)
                {
                    SpecGuildAchievementInfo created = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(created, source);
                    obj = created;
                }

                source.SkipField();
            }
        }
        // Ensures a non-null result when the message contained no fields.
        if(obj == null)
        {
            SpecGuildAchievementInfo created = new SpecGuildAchievementInfo();
            ProtoReader.NoteObject(created, source);
            obj = created;
        }

        return obj;
    }
}
