using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Corgi;
using Corgi.Spec;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    private static void Write(SpecBlessingInfo a, ProtoBuf.ProtoWriter b)
    {
        
        // The subtype is written first, as a nested message under field 100, ahead of the base
        // fields. Read relies on field 100 to switch to the subtype, so this number must stay
        // unique among the base fields.
        SpecGuildBlessingInfo c = a as SpecGuildBlessingInfo;
        // Any other subclass of SpecBlessingInfo is not registered here and makes the write throw
        // instead of being silently saved as the base type.
        if(a is SpecGuildBlessingInfo)
        {
            ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(null, b);
            Write(c, b);
            ProtoWriter.EndSubItem(token, b);
        }
        else if(a.GetType() != typeof(SpecBlessingInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecBlessingInfo), a.GetType());
        BlessingProductType d = a.productType;
        // A zero enum value is skipped, so the member whose underlying value is 0 never reaches
        // the wire. On read it falls back to the field's default.
        if(d != 0)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
            {
                BlessingProductType e = d;
                // The wire numbers are mapped explicitly per member rather than by casting.
                // Reordering or renumbering the C# enum therefore does not change the stored data,
                // but each new member needs a branch here and in Read or it throws.
                if(e == global::Corgi.BlessingProductType.Unkown)
                    ProtoWriter.WriteInt32((int)0, b);
                else if(e == global::Corgi.BlessingProductType.Blessing)
                    ProtoWriter.WriteInt32((int)1, b);
                else if(e == global::Corgi.BlessingProductType.GuildBlessing)
                    ProtoWriter.WriteInt32((int)2, b);
                else
                    ProtoWriter.ThrowEnumException(b, e);
            }
        }
        string f = a.icon;
        if(f != null)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
            {
                ProtoWriter.WriteString(f, b);
            }
        }
        BlessingType g = a.blessingType;
        if(g != 0)
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
            {
                BlessingType h = g;
                if(h == global::Corgi.BlessingType.Unkown)
                    ProtoWriter.WriteInt32((int)0, b);
                else if(h == global::Corgi.BlessingType.EnhanceEarningExp)
                    ProtoWriter.WriteInt32((int)1, b);
                else if(h == global::Corgi.BlessingType.EnhanceMaxHP)
                    ProtoWriter.WriteInt32((int)2, b);
                else if(h == global::Corgi.BlessingType.EnhanceDamage)
                    ProtoWriter.WriteInt32((int)3, b);
                else if(h == global::Corgi.BlessingType.EnhanceGuildRaidMaxHP)
                    ProtoWriter.WriteInt32((int)4, b);
                else if(h == global::Corgi.BlessingType.EnhanceGuildRaidHealReceived)
                    ProtoWriter.WriteInt32((int)5, b);
                else if(h == global::Corgi.BlessingType.EnhanceGuildRaidDamage)
                    ProtoWriter.WriteInt32((int)6, b);
                else if(h == global::Corgi.BlessingType.EnhanceGuildRaidArmor)
                    ProtoWriter.WriteInt32((int)7, b);
                else
                    ProtoWriter.ThrowEnumException(b, h);
            }
        }
        double i = a.valueFactor;
        // Only an exact 0.0 is omitted. A negative zero compares equal to it and is dropped too,
        // reading back as positive zero.
        if(i != (double)0)
        {
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed64, b);
            ProtoWriter.WriteDouble(i, b);
        }
        List<long> j = a.containedSkill;
        // A null list writes nothing, and so does an empty list. Both read back as whatever the
        // target instance already holds, typically null for a fresh object.
        if(j != null)
        {
            List<long> k = j;
            using (var l = k.GetEnumerator())
            {
                while(l.MoveNext())
                {
                    long m = l.Current;
                    // Each element gets its own field header (unpacked encoding). For example, the
                    // list [5, 9] is written as two field-6 entries.
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
                    ProtoWriter.WriteInt64(m, b);
                }
            }
        }
        int n = a.duringTime;
        if(n != (int)0)
        {
            ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b);
            ProtoWriter.WriteInt32(n, b);
        }
    }

    /// <summary>
    /// Reads fields until the end of the current message or sub-item, which ReadFieldHeader reports
    /// as 0. An existing instance passed in is updated in place: lists are appended to, and scalars
    /// present in the data overwrite current values.
    /// </summary>
    private static SpecBlessingInfo Read(SpecBlessingInfo a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                // The instance is created lazily on the first field and registered with
                // NoteObject, so reference tracking sees it before any nested reads.
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                BlessingProductType collectionAdded = default(BlessingProductType);
                int enumValue = b.ReadInt32();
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
                        // Wire values outside the mapped range throw rather than producing an
                        // undefined enum value.
                        b.ThrowEnumException(typeof(BlessingProductType), enumValue);
                        break;
                }
                a.productType = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                string collectionAdded = default(string);
                collectionAdded = b.ReadString();
                // A string read from the wire replaces the current value. A field that is absent
                // leaves the existing value untouched, including a previous null.
                if(collectionAdded != null)
                    a.icon = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                BlessingType collectionAdded = default(BlessingType);
                int enumValue = b.ReadInt32();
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
                        b.ThrowEnumException(typeof(BlessingType), enumValue);
                        break;
                }
                a.blessingType = collectionAdded;
            }
            else if(num == 5)
            {
                
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                double collectionAdded = default(double);
                collectionAdded = b.ReadDouble();
                a.valueFactor = collectionAdded;
            }
            else if(num == 6)
            {
                
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                List<global::System.Int64> __item = a.containedSkill;
                List<global::System.Int64> collectionAdded = __item;
                if(__item == null)
                    __item = new List<global::System.Int64>();
                // Repeated int64 values may arrive either unpacked (one header per value,
                // non-String wire type) or packed (one length-prefixed String block). Both layouts
                // are accepted even though Write only emits the unpacked form.
                if(b.WireType != global::ProtoBuf.WireType.String)
                {
                    // TryReadFieldHeader consumes the next header only if it carries this same
                    // field number. That lets consecutive unpacked entries be read in one pass,
                    // and leaves any other field for the outer loop.
                    num = b.FieldNumber;
                    do
                    {
                        __item.Add(b.ReadInt64());
                    }
                    while(b.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        __item.Add(b.ReadInt64());
                    ProtoReader.EndSubItem(token, b);
                }
                // Read-merge handling: if the list already existed, items were appended to it in
                // place, so the comparison yields null and no reassignment happens. Only a freshly
                // created list is stored back. An empty packed block on a null field still creates
                // and assigns an empty list.
                collectionAdded = (object)collectionAdded == (object)__item ? null : __item;
                if(collectionAdded != null)
                    a.containedSkill = collectionAdded;
            }
            else if(num == 7)
            {
                
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                int collectionAdded = default(int);
                collectionAdded = (int)b.ReadInt32();
                a.duringTime = collectionAdded;
            }
            else if(num == 100)
            {
                
                // Field 100 marks the data as the guild subtype. If a base instance was already
                // built from earlier fields, its values are merged into a new
                // SpecGuildBlessingInfo so nothing read so far is lost. The variable a then refers
                // to the subtype.
                if(a != null && !(a is SpecGuildBlessingInfo))
                {
                    ProtoReader __reader = b;
                    SpecBlessingInfo __value = a;
                    SpecGuildBlessingInfo __instance = new SpecGuildBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = (SpecBlessingInfo)ProtoReader.Merge(__reader, __value, __instance);
                }
                // At this point a is either null or already a SpecGuildBlessingInfo. A null here
                // makes the subtype Read create the instance itself.
                SpecGuildBlessingInfo __newSubTypeInstance = (SpecGuildBlessingInfo)a;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                SpecGuildBlessingInfo value = Read(__newSubTypeInstance, b);
                ProtoReader.EndSubItem(token, b);
                a = value;
            }
            else
            {
                
                // Unknown field numbers are skipped, so data written with extra fields still
                // loads.
                if(a == null)
                {
                    SpecBlessingInfo __instance = new SpecBlessingInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }

                b.SkipField();
            }
        }
        // An empty message still yields a default instance rather than null.
        if(a == null)
        {
            SpecBlessingInfo __instance = new SpecBlessingInfo();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
    /// <summary>
    /// The guild subtype carries no fields of its own. Its payload is an empty nested message, and
    /// only its presence under field 100 matters.
    /// </summary>
    private static void Write(SpecGuildBlessingInfo a, ProtoBuf.ProtoWriter b)
    {
        if(a.GetType() != typeof(SpecGuildBlessingInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildBlessingInfo), a.GetType());
    }

    /// <summary>
    /// Every field inside the guild sub-message is skipped. The method only guarantees an instance
    /// exists.
    /// </summary>
    private static SpecGuildBlessingInfo Read(SpecGuildBlessingInfo a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(a == null)
            {
                SpecGuildBlessingInfo __instance = new SpecGuildBlessingInfo();
                ProtoReader.NoteObject(__instance, b);
                a = __instance;
            }

            b.SkipField();
        }
        if(a == null)
        {
            SpecGuildBlessingInfo __instance = new SpecGuildBlessingInfo();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
    private static void Write(SpecGuildLanguage a, ProtoBuf.ProtoWriter b)
    {
        if(a.GetType() != typeof(SpecGuildLanguage))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildLanguage), a.GetType());
        string c = a.contryCode;
        if(c != null)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            {
                ProtoWriter.WriteString(c, b);
            }
        }
    }

    private static SpecGuildLanguage Read(SpecGuildLanguage a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(a == null)
                {
                    SpecGuildLanguage __instance = new SpecGuildLanguage();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                string collectionAdded = default(string);
                collectionAdded = b.ReadString();
                if(collectionAdded != null)
                    a.contryCode = collectionAdded;
            }
            else
            {
                
                if(a == null)
                {
                    SpecGuildLanguage __instance = new SpecGuildLanguage();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }

                b.SkipField();
            }
        }
        if(a == null)
        {
            SpecGuildLanguage __instance = new SpecGuildLanguage();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
    private static void Write(SpecVipRewardInfo a, ProtoBuf.ProtoWriter b)
    {
        // Exact-type check: subclasses are rejected because this type has no subtype field.
        if(a.GetType() != typeof(SpecVipRewardInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecVipRewardInfo), a.GetType());
        int c = a.vipRank;
        if(c != (int)0)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
            ProtoWriter.WriteInt32(c, b);
        }
        NestedList<global::System.Int64> d = a.dailySkillSet;
        if(d != null)
        {
            // A nested list is written as one length-prefixed sub-message, and its contents are
            // handled by the NestedList overload. Only a null value is omitted; an empty nested
            // list still writes an empty sub-item.
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(d, b);
            Write(d, b);
            ProtoWriter.EndSubItem(token, b);
        }
        List<long> e = a.dailySkillSetRatio;
        if(e != null)
        {
            List<long> f = e;
            using (var g = f.GetEnumerator())
            {
                while(g.MoveNext())
                {
                    long h = g.Current;
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
                    ProtoWriter.WriteInt64(h, b);
                }
            }
        }
        NestedList<global::System.Int64> i = a.dailyItemSet;
        if(i != null)
        {
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, b);
            ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(i, b);
            Write(i, b);
            ProtoWriter.EndSubItem(token, b);
        }
        List<long> j = a.dailyItemSetRatio;
        if(j != null)
        {
            List<long> k = j;
            using (var l = k.GetEnumerator())
            {
                while(l.MoveNext())
                {
                    long m = l.Current;
                    ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
                    ProtoWriter.WriteInt64(m, b);
                }
            }
        }
        List<JSONObject> n = a.entryRewardSet;
        if(n != null)
        {
            List<JSONObject> o = n;
            using (var p = o.GetEnumerator())
            {
                while(p.MoveNext())
                {
                    JSONObject q = p.Current;
                    // Each JSONObject becomes its own length-prefixed sub-message under field 7. A
                    // null element in the list is passed straight to StartSubItem and Write.
                    ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, b);
                    ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem(q, b);
                    Write(q, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
    }

    private static SpecVipRewardInfo Read(SpecVipRewardInfo a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                int collectionAdded = default(int);
                collectionAdded = (int)b.ReadInt32();
                a.vipRank = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                NestedList<global::System.Int64> __ret = a.dailySkillSet;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                // The existing nested list is passed in, so repeated occurrences of field 3 are
                // handed to the same object rather than replacing it. A non-null result is
                // assigned back.
                NestedList<global::System.Int64> value = Read(__ret, b);
                ProtoReader.EndSubItem(token, b);
                NestedList<global::System.Int64> collectionAdded = value;
                if(collectionAdded != null)
                    a.dailySkillSet = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                List<global::System.Int64> __item = a.dailySkillSetRatio;
                List<global::System.Int64> collectionAdded = __item;
                if(__item == null)
                    __item = new List<global::System.Int64>();
                if(b.WireType != global::ProtoBuf.WireType.String)
                {
                    num = b.FieldNumber;
                    do
                    {
                        __item.Add(b.ReadInt64());
                    }
                    while(b.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        __item.Add(b.ReadInt64());
                    ProtoReader.EndSubItem(token, b);
                }
                collectionAdded = (object)collectionAdded == (object)__item ? null : __item;
                if(collectionAdded != null)
                    a.dailySkillSetRatio = collectionAdded;
            }
            else if(num == 5)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                NestedList<global::System.Int64> __ret = a.dailyItemSet;
                ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                NestedList<global::System.Int64> value = Read(__ret, b);
                ProtoReader.EndSubItem(token, b);
                NestedList<global::System.Int64> collectionAdded = value;
                if(collectionAdded != null)
                    a.dailyItemSet = collectionAdded;
            }
            else if(num == 6)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                List<global::System.Int64> __item = a.dailyItemSetRatio;
                List<global::System.Int64> collectionAdded = __item;
                if(__item == null)
                    __item = new List<global::System.Int64>();
                if(b.WireType != global::ProtoBuf.WireType.String)
                {
                    num = b.FieldNumber;
                    do
                    {
                        __item.Add(b.ReadInt64());
                    }
                    while(b.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        __item.Add(b.ReadInt64());
                    ProtoReader.EndSubItem(token, b);
                }
                collectionAdded = (object)collectionAdded == (object)__item ? null : __item;
                if(collectionAdded != null)
                    a.dailyItemSetRatio = collectionAdded;
            }
            else if(num == 7)
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                List<JSONObject> __item = a.entryRewardSet;
                List<JSONObject> collectionAdded = __item;
                if(__item == null)
                    __item = new List<JSONObject>();
                // JSON entries only accept the length-prefixed form. There is no packed branch
                // because sub-messages cannot be packed.
                num = b.FieldNumber;
                do
                {
                    List<JSONObject> __newValueListItem = __item;

                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    // Each entry is read into a fresh object, never merged into an existing
                    // element, so repeated reads append new entries.
                    JSONObject value = Read((JSONObject)null, b);
                    ProtoReader.EndSubItem(token, b);
                    __newValueListItem.Add(value);
                }
                while(b.TryReadFieldHeader(num));
                collectionAdded = (object)collectionAdded == (object)__item ? null : __item;
                if(collectionAdded != null)
                    a.entryRewardSet = collectionAdded;
            }
            else
            {
                
                if(a == null)
                {
                    SpecVipRewardInfo __instance = new SpecVipRewardInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }

                b.SkipField();
            }
        }
        if(a == null)
        {
            SpecVipRewardInfo __instance = new SpecVipRewardInfo();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
    private static void Write(SpecStatValue a, ProtoBuf.ProtoWriter b)
    {
        if(a.GetType() != typeof(SpecStatValue))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecStatValue), a.GetType());
        string c = a.statType;
        if(c != null)
        {
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
            {
                ProtoWriter.WriteString(c, b);
            }
        }
        double d = a.valueFactor;
        // Same rule as the blessing factor: a factor of exactly zero is not stored and reads back
        // as the type's default.
        if(d != (double)0)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, b);
            ProtoWriter.WriteDouble(d, b);
        }
    }

    private static SpecStatValue Read(SpecStatValue a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(a == null)
                {
                    SpecStatValue __instance = new SpecStatValue();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                string collectionAdded = default(string);
                collectionAdded = b.ReadString();
                if(collectionAdded != null)
                    a.statType = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(a == null)
                {
                    SpecStatValue __instance = new SpecStatValue();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                double collectionAdded = default(double);
                collectionAdded = b.ReadDouble();
                a.valueFactor = collectionAdded;
            }
            else
            {
                
                if(a == null)
                {
                    SpecStatValue __instance = new SpecStatValue();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }

                b.SkipField();
            }
        }
        if(a == null)
        {
            SpecStatValue __instance = new SpecStatValue();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
    private static void Write(SpecGuildAchievementInfo a, ProtoBuf.ProtoWriter b)
    {
        if(a.GetType() != typeof(SpecGuildAchievementInfo))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildAchievementInfo), a.GetType());
        // Step values are written in list order, and Read appends them in the order encountered.
        // Consumers can therefore rely on the order surviving a round trip.
        List<long> c = a.steps;
        if(c != null)
        {
            List<long> d = c;
            using (var e = d.GetEnumerator())
            {
                while(e.MoveNext())
                {
                    long f = e.Current;
                    ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
                    ProtoWriter.WriteInt64(f, b);
                }
            }
        }
        GuildAchievementType g = a.achievementType;
        // As with the other enums, the member with underlying value 0 is never written. Wire
        // numbers 0 to 6 are fixed by the branches below, independent of the enum's declaration
        // order.
        if(g != 0)
        {
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
            {
                GuildAchievementType h = g;
                if(h == global::Corgi.GuildAchievementType.Unkown)
                    ProtoWriter.WriteInt32((int)0, b);
                else if(h == global::Corgi.GuildAchievementType.RaidGroupClear)
                    ProtoWriter.WriteInt32((int)1, b);
                else if(h == global::Corgi.GuildAchievementType.TotalRankingPoint)
                    ProtoWriter.WriteInt32((int)2, b);
                else if(h == global::Corgi.GuildAchievementType.GuildGoldStack)
                    ProtoWriter.WriteInt32((int)3, b);
                else if(h == global::Corgi.GuildAchievementType.PurchaseCount)
                    ProtoWriter.WriteInt32((int)4, b);
                else if(h == global::Corgi.GuildAchievementType.GuildLevel)
                    ProtoWriter.WriteInt32((int)5, b);
                else if(h == global::Corgi.GuildAchievementType.GuildMissionCount)
                    ProtoWriter.WriteInt32((int)6, b);
                else
                    ProtoWriter.ThrowEnumException(b, h);
            }
        }
        string i = a.filterValue;
        if(i != null)
        {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
            {
                ProtoWriter.WriteString(i, b);
            }
        }
    }

    private static SpecGuildAchievementInfo Read(SpecGuildAchievementInfo a, ProtoBuf.ProtoReader b)
    {
        int num;
        
        while((num = b.ReadFieldHeader()) > 0)
        {
            if(num == 2)
            {
                
                if(a == null)
                {
                    SpecGuildAchievementInfo __instance = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                List<global::System.Int64> __item = a.steps;
                List<global::System.Int64> collectionAdded = __item;
                if(__item == null)
                    __item = new List<global::System.Int64>();
                // Both unpacked and packed step lists are accepted. For example, a packed block
                // holding 10, 20, 30 appends three values just as three separate field-2 entries
                // would.
                if(b.WireType != global::ProtoBuf.WireType.String)
                {
                    num = b.FieldNumber;
                    do
                    {
                        __item.Add(b.ReadInt64());
                    }
                    while(b.TryReadFieldHeader(num));
                }
                else
                {
                    ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(b);
                    while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b))
                        __item.Add(b.ReadInt64());
                    ProtoReader.EndSubItem(token, b);
                }
                collectionAdded = (object)collectionAdded == (object)__item ? null : __item;
                if(collectionAdded != null)
                    a.steps = collectionAdded;
            }
            else if(num == 3)
            {
                
                if(a == null)
                {
                    SpecGuildAchievementInfo __instance = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                GuildAchievementType collectionAdded = default(GuildAchievementType);
                int enumValue = b.ReadInt32();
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
                        b.ThrowEnumException(typeof(GuildAchievementType), enumValue);
                        break;
                }
                a.achievementType = collectionAdded;
            }
            else if(num == 4)
            {
                
                if(a == null)
                {
                    SpecGuildAchievementInfo __instance = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }
                string collectionAdded = default(string);
                collectionAdded = b.ReadString();
                // A filter string read from the wire replaces any current value. An empty string
                // is kept as empty, not treated as null.
                if(collectionAdded != null)
                    a.filterValue = collectionAdded;
            }
            else
            {
                
                if(a == null)
                {
                    SpecGuildAchievementInfo __instance = new SpecGuildAchievementInfo();
                    ProtoReader.NoteObject(__instance, b);
                    a = __instance;
                }

                b.SkipField();
            }
        }
        if(a == null)
        {
            SpecGuildAchievementInfo __instance = new SpecGuildAchievementInfo();
            ProtoReader.NoteObject(__instance, b);
            a = __instance;
        }

        return a;
    }
}
