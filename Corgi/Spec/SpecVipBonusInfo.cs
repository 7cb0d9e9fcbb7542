/*
 * Turns one row of the VIP rank sheet into a record of per-rank numbers, which protobuf-net can
 * also serialize through the ProtoMember tags. The constructor fixes the category and data type,
 * and Parse copies each JSON column into its field before handing the row to the base class. The
 * name property builds a localized display name from vipRank at read time, so it reflects whatever
 * rank Parse or deserialization last set; on a fresh object the rank is 0 and the key is
 * vipRankName0.
 */
using ProtoBuf;
using System;
namespace Corgi.Spec
{
    [ProtoContract]
    [Serializable]
    public class SpecVipBonusInfo : StaticSpecData
    {
        /// <summary>
        /// Each tag number identifies its field in the protobuf data, so changing or reusing a
        /// number stops earlier serialized data from reading back into the same field.
        /// </summary>
        [ProtoMember(2)]
        public int vipRank;
                /// <summary>
                /// Holds the raw name column only; the name property below never reads it.
                /// </summary>
                [ProtoMember(3)]
        public string vipName;
        [ProtoMember(4)]
        public string desc;
        [ProtoMember(5)]
        public int needVipPoint;
        [ProtoMember(6)]
        public int loginRewardGold;
        [ProtoMember(7)]
        public int loginRewardFP;
        [ProtoMember(8)]
        public int staminaBonus;
        [ProtoMember(9)]
        public int freeStaminaRecoverCount;
        [ProtoMember(10)]
        public int freeContinueConut;
        [ProtoMember(11)]
        public int freeStaminaRecoverPrice;
        [ProtoMember(12)]
        public int inventoryBonus;
        [ProtoMember(13)]
        public int friendSlotBonus;
        [ProtoMember(14)]
        public int equipEnhanceCostDiscount;
        [ProtoMember(15)]
        public int skillGrindingCostDiscount;
        [ProtoMember(16)]
        public int expBonus;
        [ProtoMember(17)]
        public int exploreTimeDiscount;
        [ProtoMember(18)]
        public int gachaContinueDiscount;
        [ProtoMember(19)]
        public int skillEnhanceBoost;
        [ProtoMember(20)]
        public int equipEnhanceBoost;
        [ProtoMember(21)]
        public int goldGachaCount;
        [ProtoMember(22)]
        public int vipBGIndex;
        /// <summary>
        /// Tag order and Parse order differ from declaration order; only the tag number matters for
        /// serialization, and each column is read on its own.
        /// </summary>
        [ProtoMember(23)]
        public int freeStaminaRecoverAmount;
        [ProtoMember(24)]
        public int equipSmeltCostDiscount;
        [ProtoMember(25)]
        public int luxuryEnhanceCostDiscount;
        [ProtoMember(26)]
        public int relicEnhanceCostDiscount;
        [ProtoMember(27)]
        public int bossRaidSummon;
        [ProtoMember(28)]
        public int bossRaidParticipate;
        /// <summary>
        /// 디폴트 생성자
        /// </summary>
        public SpecVipBonusInfo()
            : base()
        {
            // noCode marks this record as having no code column; rows are identified by vipRank
            // instead.
            Category = StaticDataCategory.configInfo;
            DataType = StaticDataType.vipBonusInfo;
            noCode = true;
        }
        /// <summary>
        /// Has no ProtoMember tag, so it is computed on each read and never serialized; it never
        /// returns null.
        /// </summary>
        public string name
        {
            get
            {
                // Key is built from the rank, e.g. vipRank 3 gives vipRankName3.
                string key = CorgiString.Format("vipRankName{0}", vipRank);

                // The lookup uses the gameDataString string category.
                var res = stringTable.GetString(LangStringType.gameDataString, key);
                // Only a null result falls back, so an empty string stored in the table is
                // returned as is.
                if (res != null)
                    return res;
                // Fallback text when the string table has no entry for the rank.
                return "Invalid vipRankName";
            }
        }
        /// <summary>
        /// Its return value is the base class result only, and base.Parse runs after every field
        /// here has been set, so the fields are filled even if the base reports failure.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            vipRank = CorgiJson.ParseInt(obj, "vipRank");
            // The sheet column is name; the localized name property is separate.
            vipName = CorgiJson.ParseString(obj, "name");
            // The null check is needed because calling Replace on a null string throws.
            desc = CorgiJson.ParseString(obj, "desc");
            // Every slash is removed from the description text, e.g. a/b becomes ab.
            if (desc != null)
                desc = desc.Replace("/", "");
            needVipPoint = CorgiJson.ParseInt(obj, "needVipPoint");
            loginRewardGold = CorgiJson.ParseInt(obj, "loginRewardGold");
            loginRewardFP = CorgiJson.ParseInt(obj, "loginRewardFP");
            staminaBonus = CorgiJson.ParseInt(obj, "staminaBonus");
            freeStaminaRecoverCount = CorgiJson.ParseInt(obj, "freeStaminaRecoverCount");
            // Read next to freeStaminaRecoverCount although it is declared near the end of the
            // class.
            freeStaminaRecoverAmount = CorgiJson.ParseInt(obj, "freeStaminaRecoverAmount");
            // freeContinueConut keeps its spelling, which must match the sheet column name
            // exactly.
            freeContinueConut = CorgiJson.ParseInt(obj, "freeContinueConut");
            freeStaminaRecoverPrice = CorgiJson.ParseInt(obj, "freeStaminaRecoverPrice");
            inventoryBonus = CorgiJson.ParseInt(obj, "inventoryBonus");
            friendSlotBonus = CorgiJson.ParseInt(obj, "friendSlotBonus");
            equipEnhanceCostDiscount = CorgiJson.ParseInt(obj, "equipEnhanceCostDiscount");
            skillGrindingCostDiscount = CorgiJson.ParseInt(obj, "skillGrindingCostDiscount");
            expBonus = CorgiJson.ParseInt(obj, "expBonus");
            exploreTimeDiscount = CorgiJson.ParseInt(obj, "exploreTimeDiscount");
            gachaContinueDiscount = CorgiJson.ParseInt(obj, "gachaContinueDiscount");
            skillEnhanceBoost = CorgiJson.ParseInt(obj, "skillEnhanceBoost");
            equipEnhanceBoost = CorgiJson.ParseInt(obj, "equipEnhanceBoost");
            goldGachaCount = CorgiJson.ParseInt(obj, "goldGachaCount");
            equipSmeltCostDiscount = CorgiJson.ParseInt(obj, "equipSmeltCostDiscount");
            luxuryEnhanceCostDiscount = CorgiJson.ParseInt(obj, "luxuryEnhanceCostDiscount");
            relicEnhanceCostDiscount = CorgiJson.ParseInt(obj, "relicEnhanceCostDiscount");

            // vipBGIndex defaults to 1, not 0, when the cell is absent.
            if (CorgiJson.IsValidInt(obj, "vipBGIndex"))
            {
                vipBGIndex = CorgiJson.ParseInt(obj, "vipBGIndex");
            }
            else
            {
                vipBGIndex = 1;
            }

            // The two boss raid values stay 0 when their columns are missing.
            if(CorgiJson.IsValidInt(obj, "bossRaidSummon"))
                bossRaidSummon = CorgiJson.ParseInt(obj, "bossRaidSummon");

            // There is no else branch here, unlike vipBGIndex. If Parse runs again on the same
            // object with a row that lacks these columns, the earlier values are kept.
            if (CorgiJson.IsValidInt(obj, "bossRaidParticipate"))
                bossRaidParticipate = CorgiJson.ParseInt(obj, "bossRaidParticipate");

            // The base class parses its own columns from the same row last.
            return base.Parse(obj);
        }
    }
}
