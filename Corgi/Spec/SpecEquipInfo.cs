/*
 * Holds one equipment item's static definition: type, grade, level, allowed characters, base
 * stats, skills, set links and optional tier data. Parse fills these from JSON and protobuf
 * serializes them. Parse converts several text fields to enums and reads the "nonValueStat" array
 * of [name, value] pairs into two parallel lists. It can stop early with false when a pair has the
 * wrong types. The display properties look up localized strings by code or enum name. NameForLog
 * wraps the name in a color marker chosen by equipGrade.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace Corgi.Spec
{
    [Serializable()]
    [ProtoContract()]
    public class SpecEquipInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string iconName;
        [ProtoMember(3)]
        public EquipType equipType;
        [ProtoMember(4)]
        public EquipSubType subType;
        [ProtoMember(5)]
        public EquipGrade equipGrade;
        [ProtoMember(6)]
        public int equipLevel;
        /// <summary>
        /// Initialized to an empty list so Parse can append each allowed character directly.
        /// </summary>
        [ProtoMember(7)]
        public List<CharacterType> enableChar = new List<CharacterType>();
        [ProtoMember(8)]
        public int minCharLevel;
        [ProtoMember(9)]
        public int attackPower;
        [ProtoMember(10)]
        public int armor;
        [ProtoMember(11)]
        public int spellPower;
        [ProtoMember(12)]
        public int spellResist;
        [ProtoMember(13)]
        public int hp;
        [ProtoMember(14)]
        public int hpRegen;
        [ProtoMember(15)]
        public int critRating;
        [ProtoMember(16)]
        public int luckRating;
        [ProtoMember(17)]
        public int initiative;
        [ProtoMember(18)]
        public int powerRegen;
        [ProtoMember(19)]
        public int randomStatCount;
        [ProtoMember(20)]
        public List<StatType> randomStat;
        /// <summary>
        /// Replaced wholesale by Parse with the list ParseArrayLong returns, as is
        /// passiveSkillValue.
        /// </summary>
        [ProtoMember(21)]
        public List<long> passiveSkills = new List<long>();
        [ProtoMember(22)]
        public List<long> passiveSkillValue = new List<long>();
        [ProtoMember(23)]
        public long setCode;
        [ProtoMember(24)]
        public int sellingPrice;
        [ProtoMember(25)]
        public bool growthItem;
        /// <summary>
        /// Parallel to nonValueStatValueList: the name at index i pairs with the value at index i.
        /// </summary>
        [ProtoMember(26)]
        public List<string> nonValueStatNameList = new List<string>();
        [ProtoMember(27)]
        public List<long> nonValueStatValueList = new List<long>();
        [ProtoMember(28)]
        public int dustRatio;
        [ProtoMember(29)]
        public bool overT6;
        [ProtoMember(30)]
        public int additionalCS;
        [ProtoMember(31)]
        public int equipTier;
        [ProtoMember(32)]
        public int seasonType;
        [ProtoMember(33)]
        public int materialExp;
        /// <summary>
        /// Stays an empty list when the JSON has no valid setRandomCode key.
        /// </summary>
        [ProtoMember(34)]
        public List<long> setRandomCodeList = new List<long>();
        [ProtoMember(35)]
        public int maxLevel;

        public SpecEquipInfo() {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.equipInfo;
        }
                
        public override bool Parse(JSONObject obj)
        {
            iconName = CorgiJson.ParseString(obj, "iconName");
            string equipTypeStr = CorgiJson.ParseString(obj, "equipType");
            equipType = (EquipType)CorgiSpecHelper.ParseEnum(typeof(EquipType), equipTypeStr);

            // subType is matched ignoring case, while the other enums here use the case-sensitive
            // ParseEnum.
            subType = (EquipSubType)CorgiSpecHelper.ParseEnumIgnoreCase(typeof(EquipSubType), CorgiJson.ParseString(obj, "subType"));
            equipGrade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), CorgiJson.ParseString(obj, "equipGrade"));
            equipLevel = CorgiJson.ParseInt(obj, "equipLevel");
            
            // Each string in the enableChar array is converted to CharacterType and appended,
            // keeping JSON order.
            foreach (string charStr in CorgiJson.ParseArrayString(obj, "enableChar"))
            {
                enableChar.Add((CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), charStr));
            }
            
            minCharLevel = CorgiJson.ParseInt(obj, "minCharLevel");
            attackPower = CorgiJson.ParseInt(obj, "attackPower");
            armor = CorgiJson.ParseInt(obj, "armor");
            spellPower = CorgiJson.ParseInt(obj, "spellPower");
            spellResist = CorgiJson.ParseInt(obj, "spellResist");
            hp = CorgiJson.ParseInt(obj, "hp");
            hpRegen = CorgiJson.ParseInt(obj, "hpRegen");
            critRating = CorgiJson.ParseInt(obj, "critRating");
            luckRating = CorgiJson.ParseInt(obj, "luckRating");
            initiative = CorgiJson.ParseInt(obj, "initiative");
            powerRegen = CorgiJson.ParseInt(obj, "powerRegen");
            randomStatCount = CorgiJson.ParseInt(obj, "randomStatCount");
            passiveSkills = CorgiJson.ParseArrayLong(obj, "passiveSkills");
            passiveSkillValue = CorgiJson.ParseArrayLong(obj, "passiveSkillValue");
            setCode = CorgiJson.ParseInt(obj, "setCode");
            if (CorgiJson.IsValid(obj, "setRandomCode")) 
                setRandomCodeList = CorgiJson.ParseArrayLong(obj, "setRandomCode");
            sellingPrice = CorgiJson.ParseInt(obj, "sellingPrice");
            growthItem = CorgiJson.ParseBool(obj, "growthItem");
            dustRatio = CorgiJson.ParseInt(obj, "dustRatio");
            // Each optional field below keeps its default, 0 or false, when its key is absent or
            // not of the checked type.
            if (CorgiJson.IsValidBool(obj, "overT6")) overT6 = CorgiJson.ParseBool(obj, "overT6");
            if (CorgiJson.IsValidInt(obj, "additionalCS")) additionalCS = CorgiJson.ParseInt(obj, "additionalCS");
            if (CorgiJson.IsValidInt(obj, "equipTier")) equipTier = CorgiJson.ParseInt(obj, "equipTier");
            if (CorgiJson.IsValidInt(obj, "seasonType")) seasonType = CorgiJson.ParseInt(obj, "seasonType");
            if (CorgiJson.IsValidInt(obj, "materialExp")) materialExp = CorgiJson.ParseInt(obj, "materialExp");
            if (CorgiJson.IsValidInt(obj, "maxLevel")) maxLevel = CorgiJson.ParseInt(obj, "maxLevel");

            // Each entry is a [name, value] pair. For example, ["someStat", 5] appends "someStat"
            // to the name list and 5 to the value list at the same index.
            List<JSONObject> nonValuelist = CorgiJson.ParseArray(obj, "nonValueStat");
            foreach (JSONObject info in nonValuelist)
            {
                if (info == null || info.type == JSONObject.Type.NULL)
                {
                    continue;
                }

                JSONObject nonValueStat = info[0];
                JSONObject statValue = info[1];
                // A pair whose first element is not a string or whose second is not a number
                // aborts parsing with false before base.Parse runs. Pairs added earlier remain in
                // the lists.
                if (nonValueStat.type != JSONObject.Type.STRING || statValue.type != JSONObject.Type.NUMBER)
                {
                    DebugUtils.Assert(false);
                    return false;
                }

                nonValueStatNameList.Add(nonValueStat.str);
                // The number is truncated to int before being stored in the long list.
                nonValueStatValueList.Add((int)statValue.n);
            }

            return base.Parse(obj);
        }

        public string name
        {
            get
            {
                // Looks up the localized name by this record's code and falls back to a fixed text
                // when none exists.
                string str = stringTable.GetString(LangStringType.equipInfo, "name", code);
                if (str == null)
                {
                    return "Invalid Equip Name";
                }

                return str;
            }
        }

        /// <summary>
        /// Wraps name in a CorgiColor start marker picked by equipGrade plus the end marker; for
        /// example, a Rare item yields BBC_COLOR_GREEN + name + BBC_COLOR_END. A grade outside the
        /// five listed returns an empty string.
        /// </summary>
        public string NameForLog
        {
            get
            {
                string nameForLog = "";

                if (equipGrade == EquipGrade.Common)
                {
                    nameForLog = CorgiColor.BBC_COLOR_WHITE + name + CorgiColor.BBC_COLOR_END;
                }
                else if (equipGrade == EquipGrade.Rare)
                {
                    nameForLog = CorgiColor.BBC_COLOR_GREEN + name + CorgiColor.BBC_COLOR_END;
                }
              	else if (equipGrade == EquipGrade.Epic)
                {
                    nameForLog = CorgiColor.BBC_COLOR_BLUE + name + CorgiColor.BBC_COLOR_END;
                }
                else if (equipGrade == EquipGrade.Fabled)
                {
                    nameForLog = CorgiColor.BBC_COLOR_PURPLE + name + CorgiColor.BBC_COLOR_END;
                }
                else if (equipGrade == EquipGrade.Legendary)
                {
                    nameForLog = CorgiColor.BBC_COLOR_MUSTARD + name + CorgiColor.BBC_COLOR_END;
                }

                return nameForLog;
            }
        }

        public string EquipTypeStr
        {
            get
            {
                // The string table key is the enum member's name as ToString produces it, so
                // renaming an EquipType member changes the lookup key.
                string str = stringTable.GetString(LangStringType.system, equipType.ToString());
                if (str == null)
                {
                    return "Invalid Equip Type";
                }

                return str;
            }
        }

        public string EquipGradeStr
        {
            get
            {
                // Same scheme as EquipTypeStr, keyed by the EquipGrade member name.
                string str = stringTable.GetString(LangStringType.system, equipGrade.ToString());
                if (str == null)
                {
                    return "Invalid Equip Grade";
                }

                return str;
            }
        }
    }

}
