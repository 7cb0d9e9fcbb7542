/*
 * Converts eleven enum types to and from fixed protobuf varint numbers, with one private static
 * Write and Read overload pair per type, picked by overload resolution on the enum argument. Each
 * Write emits a field-1 varint tag and then a number chosen by a switch over named members, so the
 * bytes never depend on the enum's declared numeric values. Each Read consumes only the varint
 * body and runs the mirror-image switch, so the tag must be handled before it is called. Both
 * directions go through ThrowEnumException for anything outside the listed members. Every number
 * written here is at most 10, so each encoded value is exactly two bytes: the tag and one body
 * byte.
 */
using Corgi;
using ProtoBuf;
using ProtoBuf.Meta;
using System;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Writes one of seven achievement kinds as field 1; GuildMissionCount, for example, becomes
    /// the tag byte 0x08 followed by 0x06.
    /// </summary>
    private static void Write(GuildAchievementType value, ProtoWriter dest)
    {
        // Field 1 with WireType.Variant gives the tag (1 << 3) | 0 = 0x08; every Write in this
        // class uses this same field number and wire type.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        // Switching on named members rather than casting keeps the wire number separate from the
        // enum's own values; each case here must stay mirrored in the matching Read, or a round
        // trip fails.
        switch (value)
        {
            case GuildAchievementType.Unkown:
                // Zero is written explicitly rather than skipped, so even Unkown yields a tag plus
                // a body byte (0x08 0x00).
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildAchievementType.RaidGroupClear:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildAchievementType.TotalRankingPoint:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildAchievementType.GuildGoldStack:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildAchievementType.PurchaseCount:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildAchievementType.GuildLevel:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case GuildAchievementType.GuildMissionCount:
                ProtoWriter.WriteInt32(6, dest);
                break;
            default:
                // Reached for any value that is not one of the seven listed members, such as an
                // arbitrary integer cast to the enum; no body is written.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// The parameter _ only picks this overload by type and is never read. The caller must already
    /// have consumed the field header, because this method reads just the varint body.
    /// </summary>
    private static GuildAchievementType Read(GuildAchievementType _, ProtoReader source)
    {
        // The initial default value meets C#'s definite-assignment rule, because the compiler
        // cannot see that ThrowEnumException in the default branch does not return normally.
        GuildAchievementType value = default(GuildAchievementType);
        // The varint is read as a signed 32-bit number; anything other than 0 to 6, negatives
        // included, falls to the default branch.
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildAchievementType.Unkown;
                break;
            case 1:
                value = GuildAchievementType.RaidGroupClear;
                break;
            case 2:
                value = GuildAchievementType.TotalRankingPoint;
                break;
            case 3:
                value = GuildAchievementType.GuildGoldStack;
                break;
            case 4:
                value = GuildAchievementType.PurchaseCount;
                break;
            case 5:
                value = GuildAchievementType.GuildLevel;
                break;
            case 6:
                value = GuildAchievementType.GuildMissionCount;
                break;
            default:
                // Passing the target type and the raw number lets the error report both; a number
                // such as 7 is rejected rather than kept as an undeclared enum value, so a new
                // member needs a case here as well as in Write.
                source.ThrowEnumException(typeof(GuildAchievementType), num);
                break;
        }
        // Only inputs 0 to 6 reach this return with a mapped member.
        return value;
    }

    /// <summary>
    /// Same field-1 varint scheme for six benefit kinds numbered 0 to 5; ExploreTimeDiscount
    /// encodes as 0x08 0x05.
    /// </summary>
    private static void Write(GuildBenefitType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildBenefitType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildBenefitType.SellingPriceBonus:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildBenefitType.SkillEnhanceIncrease:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildBenefitType.EquipEnhanceIncrease:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildBenefitType.GuildShopLevel:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildBenefitType.ExploreTimeDiscount:
                ProtoWriter.WriteInt32(5, dest);
                break;
            default:
                // A value outside the six members, such as (GuildBenefitType)6, throws here, after
                // the tag has been written to dest.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Mirror of the benefit Write: accepts only 0 to 5 and rejects the rest through the default
    /// branch.
    /// </summary>
    private static GuildBenefitType Read(GuildBenefitType _, ProtoReader source)
    {
        // Placeholder for definite assignment; every accepted number overwrites it.
        GuildBenefitType value = default(GuildBenefitType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildBenefitType.Unkown;
                break;
            case 1:
                value = GuildBenefitType.SellingPriceBonus;
                break;
            case 2:
                value = GuildBenefitType.SkillEnhanceIncrease;
                break;
            case 3:
                value = GuildBenefitType.EquipEnhanceIncrease;
                break;
            case 4:
                value = GuildBenefitType.GuildShopLevel;
                break;
            case 5:
                value = GuildBenefitType.ExploreTimeDiscount;
                break;
            default:
                source.ThrowEnumException(typeof(GuildBenefitType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Six mission kinds numbered 0 to 5. GuildGoldStack is 1 here but 3 in GuildAchievementType,
    /// so the same member name carries different wire numbers in different enums, and numbers must
    /// not be reinterpreted across types.
    /// </summary>
    private static void Write(GuildMissionType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildMissionType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildMissionType.GuildGoldStack:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildMissionType.GuerillaClear:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildMissionType.ExploreFinish:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildMissionType.AreaClear:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildMissionType.AttendanceCount:
                ProtoWriter.WriteInt32(5, dest);
                break;
            default:
                // Rejects anything outside the six listed members before any body byte is written.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts 0 to 5; a 6, which is valid for the personal mission kind, is rejected here.
    /// </summary>
    private static GuildMissionType Read(GuildMissionType _, ProtoReader source)
    {
        GuildMissionType value = default(GuildMissionType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildMissionType.Unkown;
                break;
            case 1:
                value = GuildMissionType.GuildGoldStack;
                break;
            case 2:
                value = GuildMissionType.GuerillaClear;
                break;
            case 3:
                value = GuildMissionType.ExploreFinish;
                break;
            case 4:
                value = GuildMissionType.AreaClear;
                break;
            case 5:
                value = GuildMissionType.AttendanceCount;
                break;
            default:
                // Out-of-range numbers end here instead of producing an undeclared
                // GuildMissionType value.
                source.ThrowEnumException(typeof(GuildMissionType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// ScrollCombineCount (6) exists only in the personal kind. A personal mission with that value has no
    /// matching GuildMissionType number and cannot be read back as that kind.
    /// </summary>
    private static void Write(GuildPersonalMissionType value, ProtoWriter dest)
    {
        // Seven personal kinds use 0 to 6; AccumulationPeriodicDungeonClear, for instance, is
        // written as 0x08 0x02.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildPersonalMissionType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildPersonalMissionType.GoldStack:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildPersonalMissionType.AccumulationPeriodicDungeonClear:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildPersonalMissionType.ExploreFinish:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildPersonalMissionType.AbyssStageClear:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildPersonalMissionType.EquipEnhanceCount:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case GuildPersonalMissionType.ScrollCombineCount:
                ProtoWriter.WriteInt32(6, dest);
                break;
            default:
                // Any value other than the seven named members throws instead of being written as
                // a raw number.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts one more number than the GuildMissionType Read, since its switch runs from 0 to 6.
    /// </summary>
    private static GuildPersonalMissionType Read(GuildPersonalMissionType _, ProtoReader source)
    {
        GuildPersonalMissionType value = default(GuildPersonalMissionType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildPersonalMissionType.Unkown;
                break;
            case 1:
                value = GuildPersonalMissionType.GoldStack;
                break;
            case 2:
                value = GuildPersonalMissionType.AccumulationPeriodicDungeonClear;
                break;
            case 3:
                value = GuildPersonalMissionType.ExploreFinish;
                break;
            case 4:
                value = GuildPersonalMissionType.AbyssStageClear;
                break;
            case 5:
                value = GuildPersonalMissionType.EquipEnhanceCount;
                break;
            case 6:
                value = GuildPersonalMissionType.ScrollCombineCount;
                break;
            default:
                // A number past 6, or a negative one, is rejected with the type and raw number
                // passed along.
                source.ThrowEnumException(typeof(GuildPersonalMissionType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Seven shop item kinds numbered 0 to 6. Blessing and GuildBlessing are 5 and 6 here, but 1
    /// and 2 in BlessingProductType, so converting between these enums needs an explicit mapping
    /// rather than the wire number.
    /// </summary>
    private static void Write(GuildShopItemType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildShopItemType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildShopItemType.Item:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildShopItemType.Equip:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildShopItemType.Ticket:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildShopItemType.InstantStamina:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildShopItemType.Blessing:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case GuildShopItemType.GuildBlessing:
                ProtoWriter.WriteInt32(6, dest);
                break;
            default:
                // Values outside the seven members throw here, after the tag.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Mirror of the shop item Write: 0 to 6 map back to members and everything else throws.
    /// </summary>
    private static GuildShopItemType Read(GuildShopItemType _, ProtoReader source)
    {
        GuildShopItemType value = default(GuildShopItemType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopItemType.Unkown;
                break;
            case 1:
                value = GuildShopItemType.Item;
                break;
            case 2:
                value = GuildShopItemType.Equip;
                break;
            case 3:
                value = GuildShopItemType.Ticket;
                break;
            case 4:
                value = GuildShopItemType.InstantStamina;
                break;
            case 5:
                value = GuildShopItemType.Blessing;
                break;
            case 6:
                value = GuildShopItemType.GuildBlessing;
                break;
            default:
                source.ThrowEnumException(typeof(GuildShopItemType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Each category goes by its value (0 to 10, the shop tabs' categories included), so a payload
    /// written with a larger number fails in Read instead of being mapped to another category.
    /// </summary>
    private static void Write(GuildShopCategory value, ProtoWriter dest)
    {
        // Eleven categories make this the widest range in the class; the largest, UserOnce at 10,
        // is still below 128 and fits in one varint byte, giving 0x08 0x0A.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildShopCategory.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildShopCategory.Guild:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildShopCategory.Personal:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildShopCategory.Special:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildShopCategory.Gear:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildShopCategory.Item:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case GuildShopCategory.Material:
                ProtoWriter.WriteInt32(6, dest);
                break;
            case GuildShopCategory.SPECIAL1:
                ProtoWriter.WriteInt32(7, dest);
                break;
            case GuildShopCategory.STORE:
                ProtoWriter.WriteInt32(8, dest);
                break;
            case GuildShopCategory.UserDayLimit:
                ProtoWriter.WriteInt32(9, dest);
                break;
            case GuildShopCategory.UserOnce:
                ProtoWriter.WriteInt32(10, dest);
                break;
            default:
                // Any value outside the eleven listed members throws instead of writing a body.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts 0 to 10, so this Read has the most cases in the class; each must stay paired with
    /// the Write cases above.
    /// </summary>
    private static GuildShopCategory Read(GuildShopCategory _, ProtoReader source)
    {
        // Placeholder that every accepted number replaces.
        GuildShopCategory value = default(GuildShopCategory);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopCategory.Unkown;
                break;
            case 1:
                value = GuildShopCategory.Guild;
                break;
            case 2:
                value = GuildShopCategory.Personal;
                break;
            case 3:
                value = GuildShopCategory.Special;
                break;
            case 4:
                value = GuildShopCategory.Gear;
                break;
            case 5:
                value = GuildShopCategory.Item;
                break;
            case 6:
                value = GuildShopCategory.Material;
                break;
            case 7:
                value = GuildShopCategory.SPECIAL1;
                break;
            case 8:
                value = GuildShopCategory.STORE;
                break;
            case 9:
                value = GuildShopCategory.UserDayLimit;
                break;
            case 10:
                value = GuildShopCategory.UserOnce;
                break;
            default:
                // Numbers of 11 and above, and negatives, end here.
                source.ThrowEnumException(typeof(GuildShopCategory), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Seven sell types numbered 0 to 6. Item is 6 here, 5 in GuildShopCategory and 1 in
    /// GuildShopItemType, which shows that equal member names do not share wire numbers in this
    /// class.
    /// </summary>
    private static void Write(GuildShopSellType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case GuildShopSellType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case GuildShopSellType.Gold:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case GuildShopSellType.Gem:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case GuildShopSellType.GuildGold:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case GuildShopSellType.BothItemGold:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case GuildShopSellType.FirstGoldGem:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case GuildShopSellType.Item:
                ProtoWriter.WriteInt32(6, dest);
                break;
            default:
                // Unlisted values throw after the tag has been written.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts 0 to 6 and maps them back by the same table as the Write above.
    /// </summary>
    private static GuildShopSellType Read(GuildShopSellType _, ProtoReader source)
    {
        GuildShopSellType value = default(GuildShopSellType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopSellType.Unkown;
                break;
            case 1:
                value = GuildShopSellType.Gold;
                break;
            case 2:
                value = GuildShopSellType.Gem;
                break;
            case 3:
                value = GuildShopSellType.GuildGold;
                break;
            case 4:
                value = GuildShopSellType.BothItemGold;
                break;
            case 5:
                value = GuildShopSellType.FirstGoldGem;
                break;
            case 6:
                value = GuildShopSellType.Item;
                break;
            default:
                // Rejects numbers outside 0 to 6.
                source.ThrowEnumException(typeof(GuildShopSellType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// The smallest set in the class: three product kinds numbered 0 to 2.
    /// </summary>
    private static void Write(BlessingProductType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case BlessingProductType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case BlessingProductType.Blessing:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case BlessingProductType.GuildBlessing:
                ProtoWriter.WriteInt32(2, dest);
                break;
            default:
                // Anything but the three members throws here.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts only 0, 1 and 2; a 3 or higher throws.
    /// </summary>
    private static BlessingProductType Read(BlessingProductType _, ProtoReader source)
    {
        BlessingProductType value = default(BlessingProductType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = BlessingProductType.Unkown;
                break;
            case 1:
                value = BlessingProductType.Blessing;
                break;
            case 2:
                value = BlessingProductType.GuildBlessing;
                break;
            default:
                source.ThrowEnumException(typeof(BlessingProductType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Eight blessing kinds numbered 0 to 7; EnhanceGuildRaidArmor encodes as 0x08 0x07.
    /// </summary>
    private static void Write(BlessingType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case BlessingType.Unkown:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case BlessingType.EnhanceEarningExp:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case BlessingType.EnhanceMaxHP:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case BlessingType.EnhanceDamage:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case BlessingType.EnhanceGuildRaidMaxHP:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case BlessingType.EnhanceGuildRaidHealReceived:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case BlessingType.EnhanceGuildRaidDamage:
                ProtoWriter.WriteInt32(6, dest);
                break;
            case BlessingType.EnhanceGuildRaidArmor:
                ProtoWriter.WriteInt32(7, dest);
                break;
            default:
                // Values outside the eight members throw before a body is written.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Mirror of the blessing Write, accepting 0 to 7.
    /// </summary>
    private static BlessingType Read(BlessingType _, ProtoReader source)
    {
        BlessingType value = default(BlessingType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = BlessingType.Unkown;
                break;
            case 1:
                value = BlessingType.EnhanceEarningExp;
                break;
            case 2:
                value = BlessingType.EnhanceMaxHP;
                break;
            case 3:
                value = BlessingType.EnhanceDamage;
                break;
            case 4:
                value = BlessingType.EnhanceGuildRaidMaxHP;
                break;
            case 5:
                value = BlessingType.EnhanceGuildRaidHealReceived;
                break;
            case 6:
                value = BlessingType.EnhanceGuildRaidDamage;
                break;
            case 7:
                value = BlessingType.EnhanceGuildRaidArmor;
                break;
            default:
                // Numbers from 8 upward, and negatives, are rejected here.
                source.ThrowEnumException(typeof(BlessingType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// RelicType has no Unkown member; None takes wire number 0 and the four other kinds take 1 to
    /// 4.
    /// </summary>
    private static void Write(RelicType value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case RelicType.None:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case RelicType.Damage:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case RelicType.Heal:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case RelicType.Enhance:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case RelicType.Weaken:
                ProtoWriter.WriteInt32(4, dest);
                break;
            default:
                // Any value other than the five members throws here.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Accepts 0 to 4; zero maps to None.
    /// </summary>
    private static RelicType Read(RelicType _, ProtoReader source)
    {
        // Only a placeholder; it is replaced on every accepted path and is not returned when the
        // number is rejected.
        RelicType value = default(RelicType);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = RelicType.None;
                break;
            case 1:
                value = RelicType.Damage;
                break;
            case 2:
                value = RelicType.Heal;
                break;
            case 3:
                value = RelicType.Enhance;
                break;
            case 4:
                value = RelicType.Weaken;
                break;
            default:
                source.ThrowEnumException(typeof(RelicType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// JSON value kinds follow the same scheme, but zero is OBJECT and NULL is 5, so a zero on the
    /// wire means OBJECT, not NULL.
    /// </summary>
    private static void Write(JSONObject.Type value, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        switch (value)
        {
            case JSONObject.Type.OBJECT:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case JSONObject.Type.ARRAY:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case JSONObject.Type.STRING:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case JSONObject.Type.NUMBER:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case JSONObject.Type.BOOL:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case JSONObject.Type.NULL:
                ProtoWriter.WriteInt32(5, dest);
                break;
            default:
                // Unlisted kinds throw rather than being written.
                ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// A body of 0 decodes to OBJECT and 5 to NULL, matching the Write above case for case.
    /// </summary>
    private static JSONObject.Type Read(JSONObject.Type _, ProtoReader source)
    {
        JSONObject.Type value = default(JSONObject.Type);
        int num = source.ReadInt32();
        switch (num)
        {
            case 0:
                value = JSONObject.Type.OBJECT;
                break;
            case 1:
                value = JSONObject.Type.ARRAY;
                break;
            case 2:
                value = JSONObject.Type.STRING;
                break;
            case 3:
                value = JSONObject.Type.NUMBER;
                break;
            case 4:
                value = JSONObject.Type.BOOL;
                break;
            case 5:
                value = JSONObject.Type.NULL;
                break;
            default:
                // Numbers outside 0 to 5 throw, passing JSONObject.Type and the raw number.
                source.ThrowEnumException(typeof(JSONObject.Type), num);
                break;
        }
        return value;
    }
}
