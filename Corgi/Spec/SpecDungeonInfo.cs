/*
 * Holds one dungeon's static definition, which Parse fills from a JSON object and protobuf
 * serializes by the ProtoMember tag on each field. Parse first reads a fixed set of keys. It reads
 * the rest only when their key passes a validity check, so absent optional keys leave field
 * defaults in place. It then returns the base class parse result. The name property resolves a
 * display name by trying several dungeon string categories in the string table with the same code,
 * in a fixed order.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace Corgi.Spec
{
    /// <summary>
    /// ProtoInclude tag 100 shares the field number space with the ProtoMember tags below, so new
    /// members must not reuse 100. It lets SpecSubStoryDungeonInfo instances round-trip when
    /// serialized as this type.
    /// </summary>
    [Serializable()]
    [ProtoContract()]
    [ProtoInclude(100, typeof(SpecSubStoryDungeonInfo))]
    public class SpecDungeonInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public List<long> stages;
        [ProtoMember(3)]
        public int stamina;
        [ProtoMember(4)]
        public int rewardExp;
        [ProtoMember(5)]
        public int rewardGold;
        [ProtoMember(6)]
        public int recommendedLevel;
        /// <summary>
        /// Starts null and stays null when the JSON has no valid rankingReward key.
        /// </summary>
        [ProtoMember(7)]
        public string rankingReward = null;
        [ProtoMember(8)]
        public int recommendedCS;
        [ProtoMember(9)]
        public int reqCS;
        [ProtoMember(10)]
        public int rankLimit;
        [ProtoMember(11)]
        public long sequence;
        [ProtoMember(12)]
        public int rewardGold2;
        [ProtoMember(13)]
        public int rewardGold3;
        [ProtoMember(14)]
        public int maxFriendCS;
        [ProtoMember(15)]
        public DungeonGrade grade;
        [ProtoMember(16)]
        public string titleIcon;
        [ProtoMember(17)]
        public string rewardIcon;
        [ProtoMember(18)]
        public string ranking;

        /// <summary>
        /// Category and DataType tell the base StaticSpecData what kind of record this instance is.
        /// </summary>
        public SpecDungeonInfo()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.dungeonInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            // These five keys are read without a validity check, unlike every field after them.
            stages = CorgiJson.ParseArrayLong(obj, "stages");
            stamina = CorgiJson.ParseInt(obj, "stamina");
            rewardExp = CorgiJson.ParseInt(obj, "rewardExp");
            rewardGold = CorgiJson.ParseInt(obj, "rewardGold");
            recommendedLevel = CorgiJson.ParseInt(obj, "recommendedLevel");
            
            if (CorgiJson.IsValid(obj, "rankingReward"))
            {
                rankingReward = CorgiJson.ParseString(obj, "rankingReward");
            }

            // Unlike the other optional fields, recommendedCS is reset to 0 when the key is
            // absent, so a repeated Parse on the same instance never keeps an earlier value.
            if (CorgiJson.IsValid(obj, "recommendedCS"))
            {
                recommendedCS = CorgiJson.ParseInt(obj, "recommendedCS");
            }
            else
            {
                recommendedCS = 0;
            }

            if (CorgiJson.IsValid(obj, "reqCS"))
            {
                reqCS = CorgiJson.ParseInt(obj, "reqCS");
            }

            if (CorgiJson.IsValidInt(obj, "rankLimit"))
            {
                rankLimit = CorgiJson.ParseInt(obj, "rankLimit");
            }

            if (CorgiJson.IsValidLong(obj, "sequence"))
            {
                sequence = (int)CorgiJson.ParseLong(obj, "sequence");
            }

            // Each of these stays at its current value, 0 on a fresh instance, when its key is
            // missing.
            if (CorgiJson.IsValid(obj, "rewardGold2")) rewardGold2 = CorgiJson.ParseInt(obj, "rewardGold2");
            if (CorgiJson.IsValid(obj, "rewardGold3")) rewardGold3 = CorgiJson.ParseInt(obj, "rewardGold3");
            if (CorgiJson.IsValid(obj, "maxFriendCS")) maxFriendCS = CorgiJson.ParseInt(obj, "maxFriendCS");
            
            // The grade arrives as text and is mapped onto DungeonGrade by name; without a valid
            // string the enum keeps its default value.
            if (CorgiJson.IsValidString(obj, "grade"))
                grade = (DungeonGrade)CorgiSpecHelper.ParseEnum(typeof(DungeonGrade), CorgiJson.ParseString(obj, "grade"));
            
            if (CorgiJson.IsValidString(obj, "titleIcon"))
                titleIcon = CorgiJson.ParseString(obj, "titleIcon");

            if (CorgiJson.IsValidString(obj, "rewardIcon"))
                rewardIcon = CorgiJson.ParseString(obj, "rewardIcon");

            // ranking is checked with the general IsValid rather than IsValidString like the two
            // icon fields above.
            if (CorgiJson.IsValid(obj, "ranking"))
                ranking = CorgiJson.ParseString(obj, "ranking");

            // The overall success comes from the base parse, so this method never reports failure
            // by itself.
            return base.Parse(obj);
        }

        /// <summary>
        /// The first category that returns a non-null string wins, so a code present in several
        /// tables uses the earliest one. For example, a code missing from dungeonInfo but found in
        /// termDungeonInfo returns the term entry and never consults later tables.
        /// </summary>
        public string name
        {
            get {
                string str = stringTable.GetString(LangStringType.dungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.termDungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.periodicDungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.heroicDungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.subStoryDungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.raidDungeonInfo, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.guildRaidDungeon, "name", code);
                if (str != null)
                    return str;

                str = stringTable.GetString(LangStringType.tierDungeonInfo, "name", code);
                if (str != null)
                    return str;

                // Reached only when all eight lookups return null.
                return "Invalid Dungeon Name";
            }
        }

    }

}
