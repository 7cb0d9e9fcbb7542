/*
 * Describes a soul stone: lists of required levels and skill codes, a fusion gold cost, an
 * experience type name and an icon name. The data is read from JSON and serialized with
 * protobuf-net. Its name and desc come from the itemInfo string table, keyed by this record's
 * code, rather than from a table of its own.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoBuf.ProtoContract()]
    public class SpecSoulStoneInfo : StaticSpecData
    {
        /// <summary>
        /// Filled from the JSON key reqLevel. reqSkillList is likewise filled from reqSkill.
        /// </summary>
        [ProtoBuf.ProtoMember(2)] public List<int> reqLevelList;
        [ProtoBuf.ProtoMember(3)] public List<long> reqSkillList;
        [ProtoBuf.ProtoMember(4)] public int soulStoneFusionGold;
        [ProtoBuf.ProtoMember(5)] public string soulStoneExpType;
        [ProtoBuf.ProtoMember(6)] public string iconName;

        public SpecSoulStoneInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.soulStoneInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValid(obj, "reqLevel"))
            {
                reqLevelList = CorgiJson.ParseArrayInt(obj, "reqLevel");
            }

            if (CorgiJson.IsValid(obj, "reqSkill"))
            {
                reqSkillList = CorgiJson.ParseArrayLong(obj, "reqSkill");
            }

            // The scalar and string keys use the untyped IsValid check, so conversion is left to
            // ParseInt and ParseString.
            if (CorgiJson.IsValid(obj, "soulStoneFusionGold"))
            {
                soulStoneFusionGold = CorgiJson.ParseInt(obj, "soulStoneFusionGold");
            }
            if (CorgiJson.IsValid(obj, "soulStoneExpType"))
            {
                soulStoneExpType = CorgiJson.ParseString(obj, "soulStoneExpType");
            }

            if (CorgiJson.IsValid(obj, "iconName"))
            {
                iconName = CorgiJson.ParseString(obj, "iconName");
            }

            // Runs after every field above has been set, and its result is returned.
            return base.Parse(obj);
        }

        /// <summary>
        /// Reads the string table on each access. When no entry exists, it returns the usual
        /// placeholder.
        /// </summary>
        public string name
        {
            get
            {
                string result = stringTable.GetString(LangStringType.itemInfo, "name", code);
                if (result == null)
                    return "john doh";
                return result;
            }
        }

        public string desc
        {
            get
            {
                string result = stringTable.GetString(LangStringType.itemInfo, "desc", code);
                if (result == null)
                    return "spec's default desc";
                return result;
            }
        }
    }
}
