using Corgi;
using ProtoBuf;
using ProtoBuf.Meta;
using System;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// Wire numbers are chosen here case by case, not taken from the enum's underlying values, so
    /// reordering or renumbering GuildAchievementType members leaves the stream unchanged. Changing
    /// a number on this side instead breaks every stored or peer payload that used the old one, and
    /// Read below must change in the same step.
    /// </summary>
    private static void Write(GuildAchievementType a, ProtoWriter b)
    {
        // The header for field 1 is written before the value is checked, so an unknown value
        // raises its error after the header is already in the writer. Callers must treat the
        // writer as unusable after that failure and not keep writing to it.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildAchievementType.TotalMemberCount:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildAchievementType.TotalActiveMemberCount:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildAchievementType.ServerFirstProgress:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildAchievementType.TotalWarTroopCount:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildAchievementType.TotalAttack:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildAchievementType.TotalDefend:
                ProtoWriter.WriteInt32(5, b);
                break;
            case GuildAchievementType.TotalWarPoint:
                ProtoWriter.WriteInt32(6, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    /// <summary>
    /// The parameter a only picks this overload by type and is never read. The caller must already
    /// have consumed the field header, because this method reads just the varint body.
    /// </summary>
    private static GuildAchievementType Read(GuildAchievementType a, ProtoReader b)
    {
        // This default only satisfies definite assignment for the path where the throw is reached.
        // Every accepted number assigns a real member, so an unknown number never comes back as
        // this default.
        GuildAchievementType value = default(GuildAchievementType);
        // The body is read as a signed 32-bit varint to match WriteInt32. Every valid number is in
        // 0 to 6, so any negative or larger input falls to the default branch.
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildAchievementType.TotalMemberCount;
                break;
            case 1:
                value = GuildAchievementType.TotalActiveMemberCount;
                break;
            case 2:
                value = GuildAchievementType.ServerFirstProgress;
                break;
            case 3:
                value = GuildAchievementType.TotalWarTroopCount;
                break;
            case 4:
                value = GuildAchievementType.TotalAttack;
                break;
            case 5:
                value = GuildAchievementType.TotalDefend;
                break;
            case 6:
                value = GuildAchievementType.TotalWarPoint;
                break;
            default:
                // The raw number is passed along with the type so the error names what was
                // actually on the wire. Clamping or skipping it here would let a newer peer's
                // value be misread as an older member.
                b.ThrowEnumException(typeof(GuildAchievementType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// The numbers 0 to 5 must stay paired with the same members as in the Read overload below.
    /// Adding a member means adding a case to both methods, or values of that member fail when
    /// written.
    /// </summary>
    private static void Write(GuildBenefitType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildBenefitType.MaterialStoreIncreasePercent:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildBenefitType.CoinStoreIncreasePercent:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildBenefitType.MineProductionIncreasePercent:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildBenefitType.MineProtectionIncreasePercent:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildBenefitType.BuildSpeedIncreasePercent:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildBenefitType.TrainingSpeedIncreasePercent:
                ProtoWriter.WriteInt32(5, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    /// <summary>
    /// A member added to GuildBenefitType without a case here is still refused when read, even if
    /// another build wrote it.
    /// </summary>
    private static GuildBenefitType Read(GuildBenefitType a, ProtoReader b)
    {
        GuildBenefitType value = default(GuildBenefitType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildBenefitType.MaterialStoreIncreasePercent;
                break;
            case 1:
                value = GuildBenefitType.CoinStoreIncreasePercent;
                break;
            case 2:
                value = GuildBenefitType.MineProductionIncreasePercent;
                break;
            case 3:
                value = GuildBenefitType.MineProtectionIncreasePercent;
                break;
            case 4:
                value = GuildBenefitType.BuildSpeedIncreasePercent;
                break;
            case 5:
                value = GuildBenefitType.TrainingSpeedIncreasePercent;
                break;
            default:
                b.ThrowEnumException(typeof(GuildBenefitType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// GuildMissionType and GuildPersonalMissionType share names and numbers 0 to 5, but each has
    /// its own overload. A change to one mapping does not carry over to the other.
    /// </summary>
    private static void Write(GuildMissionType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildMissionType.MaterialExchange:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildMissionType.CoinExchange:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildMissionType.SkillPoints:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildMissionType.UpgradeBuilding:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildMissionType.UpgradeResearch:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildMissionType.Attack:
                ProtoWriter.WriteInt32(5, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static GuildMissionType Read(GuildMissionType a, ProtoReader b)
    {
        GuildMissionType value = default(GuildMissionType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildMissionType.MaterialExchange;
                break;
            case 1:
                value = GuildMissionType.CoinExchange;
                break;
            case 2:
                value = GuildMissionType.SkillPoints;
                break;
            case 3:
                value = GuildMissionType.UpgradeBuilding;
                break;
            case 4:
                value = GuildMissionType.UpgradeResearch;
                break;
            case 5:
                value = GuildMissionType.Attack;
                break;
            default:
                b.ThrowEnumException(typeof(GuildMissionType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Present (6) exists only in the personal kind. A personal mission with that value has no
    /// matching GuildMissionType number and cannot be read back as that kind.
    /// </summary>
    private static void Write(GuildPersonalMissionType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildPersonalMissionType.MaterialExchange:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildPersonalMissionType.CoinExchange:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildPersonalMissionType.SkillPoints:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildPersonalMissionType.UpgradeBuilding:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildPersonalMissionType.UpgradeResearch:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildPersonalMissionType.Attack:
                ProtoWriter.WriteInt32(5, b);
                break;
            case GuildPersonalMissionType.Present:
                ProtoWriter.WriteInt32(6, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static GuildPersonalMissionType Read(GuildPersonalMissionType a, ProtoReader b)
    {
        GuildPersonalMissionType value = default(GuildPersonalMissionType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildPersonalMissionType.MaterialExchange;
                break;
            case 1:
                value = GuildPersonalMissionType.CoinExchange;
                break;
            case 2:
                value = GuildPersonalMissionType.SkillPoints;
                break;
            case 3:
                value = GuildPersonalMissionType.UpgradeBuilding;
                break;
            case 4:
                value = GuildPersonalMissionType.UpgradeResearch;
                break;
            case 5:
                value = GuildPersonalMissionType.Attack;
                break;
            case 6:
                value = GuildPersonalMissionType.Present;
                break;
            default:
                b.ThrowEnumException(typeof(GuildPersonalMissionType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// GuildShopItemType and GuildShopSellType both use Material and Coin as 0 and 1, but Mineral
    /// and Blood sit at 2 and 3 here and at 5 and 6 in the sell kind. Do not copy numbers between
    /// the two mappings.
    /// </summary>
    private static void Write(GuildShopItemType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildShopItemType.Material:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildShopItemType.Coin:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildShopItemType.Mineral:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildShopItemType.Blood:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildShopItemType.StatItem:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildShopItemType.CoinBoost:
                ProtoWriter.WriteInt32(5, b);
                break;
            case GuildShopItemType.MaterialBoost:
                ProtoWriter.WriteInt32(6, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static GuildShopItemType Read(GuildShopItemType a, ProtoReader b)
    {
        GuildShopItemType value = default(GuildShopItemType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopItemType.Material;
                break;
            case 1:
                value = GuildShopItemType.Coin;
                break;
            case 2:
                value = GuildShopItemType.Mineral;
                break;
            case 3:
                value = GuildShopItemType.Blood;
                break;
            case 4:
                value = GuildShopItemType.StatItem;
                break;
            case 5:
                value = GuildShopItemType.CoinBoost;
                break;
            case 6:
                value = GuildShopItemType.MaterialBoost;
                break;
            default:
                b.ThrowEnumException(typeof(GuildShopItemType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// The four categories take 0 to 3, so a payload written with a larger number fails in Read
    /// instead of being mapped to another category.
    /// </summary>
    private static void Write(GuildShopCategory a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildShopCategory.Immediate:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildShopCategory.MaterialLimit:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildShopCategory.CoinLimit:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildShopCategory.StatLimit:
                ProtoWriter.WriteInt32(3, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static GuildShopCategory Read(GuildShopCategory a, ProtoReader b)
    {
        GuildShopCategory value = default(GuildShopCategory);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopCategory.Immediate;
                break;
            case 1:
                value = GuildShopCategory.MaterialLimit;
                break;
            case 2:
                value = GuildShopCategory.CoinLimit;
                break;
            case 3:
                value = GuildShopCategory.StatLimit;
                break;
            default:
                b.ThrowEnumException(typeof(GuildShopCategory), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// Commitment, Totem and Karma take 2 to 4, which pushes Mineral and Blood to 5 and 6. These
    /// numbers are fixed by what has already been written, not by their order here.
    /// </summary>
    private static void Write(GuildShopSellType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case GuildShopSellType.Material:
                ProtoWriter.WriteInt32(0, b);
                break;
            case GuildShopSellType.Coin:
                ProtoWriter.WriteInt32(1, b);
                break;
            case GuildShopSellType.Commitment:
                ProtoWriter.WriteInt32(2, b);
                break;
            case GuildShopSellType.Totem:
                ProtoWriter.WriteInt32(3, b);
                break;
            case GuildShopSellType.Karma:
                ProtoWriter.WriteInt32(4, b);
                break;
            case GuildShopSellType.Mineral:
                ProtoWriter.WriteInt32(5, b);
                break;
            case GuildShopSellType.Blood:
                ProtoWriter.WriteInt32(6, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static GuildShopSellType Read(GuildShopSellType a, ProtoReader b)
    {
        GuildShopSellType value = default(GuildShopSellType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = GuildShopSellType.Material;
                break;
            case 1:
                value = GuildShopSellType.Coin;
                break;
            case 2:
                value = GuildShopSellType.Commitment;
                break;
            case 3:
                value = GuildShopSellType.Totem;
                break;
            case 4:
                value = GuildShopSellType.Karma;
                break;
            case 5:
                value = GuildShopSellType.Mineral;
                break;
            case 6:
                value = GuildShopSellType.Blood;
                break;
            default:
                b.ThrowEnumException(typeof(GuildShopSellType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// With only three members, any input number other than 0, 1 or 2 is refused when read.
    /// </summary>
    private static void Write(BlessingProductType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case BlessingProductType.Gem:
                ProtoWriter.WriteInt32(0, b);
                break;
            case BlessingProductType.Fixed:
                ProtoWriter.WriteInt32(1, b);
                break;
            case BlessingProductType.Strategic:
                ProtoWriter.WriteInt32(2, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static BlessingProductType Read(BlessingProductType a, ProtoReader b)
    {
        BlessingProductType value = default(BlessingProductType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = BlessingProductType.Gem;
                break;
            case 1:
                value = BlessingProductType.Fixed;
                break;
            case 2:
                value = BlessingProductType.Strategic;
                break;
            default:
                b.ThrowEnumException(typeof(BlessingProductType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// BlessingType runs 0 to 7. Each case here pairs with the case of the same number in Read.
    /// </summary>
    private static void Write(BlessingType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case BlessingType.CoinProduction:
                ProtoWriter.WriteInt32(0, b);
                break;
            case BlessingType.MaterialProduction:
                ProtoWriter.WriteInt32(1, b);
                break;
            case BlessingType.Protection:
                ProtoWriter.WriteInt32(2, b);
                break;
            case BlessingType.CoinLimit:
                ProtoWriter.WriteInt32(3, b);
                break;
            case BlessingType.MaterialLimit:
                ProtoWriter.WriteInt32(4, b);
                break;
            case BlessingType.ResearchTimeReduce:
                ProtoWriter.WriteInt32(5, b);
                break;
            case BlessingType.BattleSkill:
                ProtoWriter.WriteInt32(6, b);
                break;
            case BlessingType.Training:
                ProtoWriter.WriteInt32(7, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static BlessingType Read(BlessingType a, ProtoReader b)
    {
        BlessingType value = default(BlessingType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = BlessingType.CoinProduction;
                break;
            case 1:
                value = BlessingType.MaterialProduction;
                break;
            case 2:
                value = BlessingType.Protection;
                break;
            case 3:
                value = BlessingType.CoinLimit;
                break;
            case 4:
                value = BlessingType.MaterialLimit;
                break;
            case 5:
                value = BlessingType.ResearchTimeReduce;
                break;
            case 6:
                value = BlessingType.BattleSkill;
                break;
            case 7:
                value = BlessingType.Training;
                break;
            default:
                b.ThrowEnumException(typeof(BlessingType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// The relic grades take 0 to 4 in the listed order. A number read outside that range raises an
    /// error and is not rounded to the nearest grade.
    /// </summary>
    private static void Write(RelicType a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case RelicType.Broken:
                ProtoWriter.WriteInt32(0, b);
                break;
            case RelicType.Rare:
                ProtoWriter.WriteInt32(1, b);
                break;
            case RelicType.Epic:
                ProtoWriter.WriteInt32(2, b);
                break;
            case RelicType.Magic:
                ProtoWriter.WriteInt32(3, b);
                break;
            case RelicType.Ancient:
                ProtoWriter.WriteInt32(4, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    private static RelicType Read(RelicType a, ProtoReader b)
    {
        RelicType value = default(RelicType);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = RelicType.Broken;
                break;
            case 1:
                value = RelicType.Rare;
                break;
            case 2:
                value = RelicType.Epic;
                break;
            case 3:
                value = RelicType.Magic;
                break;
            case 4:
                value = RelicType.Ancient;
                break;
            default:
                b.ThrowEnumException(typeof(RelicType), num);
                break;
        }
        return value;
    }

    /// <summary>
    /// JSONObject.Type is a nested enum of JSONObject, but it follows the same pattern: field 1, a
    /// varint body, and numbers 0 to 5. Null is a real member with number 5, not a missing value.
    /// </summary>
    private static void Write(JSONObject.Type a, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        switch (a)
        {
            case JSONObject.Type.Object:
                ProtoWriter.WriteInt32(0, b);
                break;
            case JSONObject.Type.Array:
                ProtoWriter.WriteInt32(1, b);
                break;
            case JSONObject.Type.String:
                ProtoWriter.WriteInt32(2, b);
                break;
            case JSONObject.Type.Number:
                ProtoWriter.WriteInt32(3, b);
                break;
            case JSONObject.Type.Boolean:
                ProtoWriter.WriteInt32(4, b);
                break;
            case JSONObject.Type.Null:
                ProtoWriter.WriteInt32(5, b);
                break;
            default:
                ProtoWriter.ThrowEnumException(b, a);
                break;
        }
    }

    /// <summary>
    /// A value of 0 decodes to Object, not Null. A default-initialised value on either side
    /// therefore means Object.
    /// </summary>
    private static JSONObject.Type Read(JSONObject.Type a, ProtoReader b)
    {
        JSONObject.Type value = default(JSONObject.Type);
        int num = b.ReadInt32();
        switch (num)
        {
            case 0:
                value = JSONObject.Type.Object;
                break;
            case 1:
                value = JSONObject.Type.Array;
                break;
            case 2:
                value = JSONObject.Type.String;
                break;
            case 3:
                value = JSONObject.Type.Number;
                break;
            case 4:
                value = JSONObject.Type.Boolean;
                break;
            case 5:
                value = JSONObject.Type.Null;
                break;
            default:
                // As with the other Read overloads, this refuses any number outside 0 to 5.
                b.ThrowEnumException(typeof(JSONObject.Type), num);
                break;
        }
        return value;
    }
}
