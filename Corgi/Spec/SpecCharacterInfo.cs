/*
 * Holds one row of the characterInfo sheet in two forms: Parse fills the fields from JSON, and the
 * ProtoMember tags let the same object be written to and read from protobuf binary. The
 * constructor tags every instance with its category and data type. Name and Story look up
 * localized text in stringTable: Name by the charType value, Story by the record's code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// Playable character (class) record of the characterInfo sheet. name is the class name, which
    /// is also the name of the class's level sheet (guardian, assassin, ...).
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class SpecCharacterInfo : StaticSpecData
    {
        /// <summary>
        /// Tag numbers are the binary field ids; renumbering or reusing one makes data written
        /// before the change load into the wrong fields.
        /// </summary>
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string modelName;
        [ProtoMember(4)] public CharacterType charType;
        [ProtoMember(5)] public string combatModel;
        [ProtoMember(6)] public string portrait;
        [ProtoMember(7)] public CharRoleType type;
        /// <summary>
        /// Lists start empty, so a record built without Parse never holds null lists; Parse
        /// replaces most of them with the parser's results.
        /// </summary>
        [ProtoMember(8)] public List<long> characterPassive = new List<long>();
        [ProtoMember(9)] public List<StatType> passiveEnhanceStat = new List<StatType>();
        [ProtoMember(10)] public List<int> passiveEnhanceStatPercent = new List<int>();
        [ProtoMember(11)] public List<int> passiveOpenGrade = new List<int>();
        [ProtoMember(12)] public List<int> gradeReqLevel = new List<int>();
        [ProtoMember(13)] public List<JSONObject> gradeReqSkill = new List<JSONObject>();
        [ProtoMember(14)] public List<int> upgradeGold = new List<int>();
        [ProtoMember(15)] public List<JSONObject> upgradeItem = new List<JSONObject>();
        [ProtoMember(16)] public long normalAttack;
        [ProtoMember(17)] public List<long> skillSlots = new List<long>();
        [ProtoMember(18)] public List<long> equipmentSlots = new List<long>();
        [ProtoMember(19)] public int level;
        [ProtoMember(20)] public List<string> enhanceableStat = new List<string>();
        [ProtoMember(21)] public int modelIndex;
        [ProtoMember(22)] public List<long> characterGuildBuff = new List<long>();
        [ProtoMember(23)] public long bitterAttack;
        [ProtoMember(24)] public long counterAttack;

        public SpecCharacterInfo()
        {
            // Set in the constructor, so every instance carries its category and data type before
            // Parse runs.
            Category = StaticDataCategory.charInfo;
            DataType = StaticDataType.characterInfo;
        }

        /// <summary>
        /// Localized class name (the characterInfo charName text of charType), the sheet name when
        /// the table has none.
        /// </summary>
        public string Name
        {
            get
            {
                // The charName text is looked up by the charType value cast to long, not by the
                // record's code as Story is.
                string result = stringTable.GetString(LangStringType.characterInfo, "charName", (long)charType);
                return result != null ? result : name;
            }
        }

        public string PortraitName
        {
            get { return portrait; }
        }

        /// <summary>
        /// Localized story text looked up by this record's code.
        /// </summary>
        public string Story
        {
            get { return stringTable.GetString(LangStringType.characterInfo, "story", code); }
        }

        public override bool Parse(JSONObject obj)
        {
            name = CorgiJson.ParseString(obj, "name");
            modelName = CorgiJson.ParseString(obj, "modelName");
            charType = (CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), CorgiJson.ParseString(obj, "charType"));
            combatModel = CorgiJson.ParseString(obj, "combatModel");
            portrait = CorgiJson.ParseString(obj, "portrait");
            // type is assigned only when the field holds a valid string; otherwise it keeps its
            // current value, which on a new record is the enum's default.
            if (CorgiJson.IsValidString(obj, "type"))
                type = (CharRoleType)CorgiSpecHelper.ParseEnum(typeof(CharRoleType), CorgiJson.ParseString(obj, "type"));
            characterPassive = CorgiJson.ParseArrayLong(obj, "characterPassive");
            // Unlike the other lists, passiveEnhanceStat is appended to rather than replaced, so
            // each converted string is added to whatever the list already holds.
            if (CorgiJson.IsValid(obj, "passiveEnhanceStat"))
                foreach (string stat in CorgiJson.ParseArrayString(obj, "passiveEnhanceStat"))
                    passiveEnhanceStat.Add((StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), stat));
            passiveEnhanceStatPercent = CorgiJson.ParseArrayInt(obj, "passiveEnhanceStatPercent");
            passiveOpenGrade = CorgiJson.ParseArrayInt(obj, "passiveOpenGrade");
            gradeReqLevel = CorgiJson.ParseArrayInt(obj, "gradeReqLevel");
            // gradeReqSkill and upgradeItem are kept as raw JSON objects, with no further parsing
            // here.
            gradeReqSkill = CorgiJson.ParseArray(obj, "gradeReqSkill");
            upgradeGold = CorgiJson.ParseArrayInt(obj, "upgradeGold");
            upgradeItem = CorgiJson.ParseArray(obj, "upgradeItem");
            normalAttack = CorgiJson.ParseLong(obj, "normalAttack");
            skillSlots = CorgiJson.ParseArrayLong(obj, "skillSlots");
            equipmentSlots = CorgiJson.ParseArrayLong(obj, "equipmentSlots");
            level = CorgiJson.ParseInt(obj, "level");
            enhanceableStat = CorgiJson.ParseArrayString(obj, "enhanceableStat");
            modelIndex = CorgiJson.ParseInt(obj, "modelIndex");
            characterGuildBuff = CorgiJson.ParseArrayLong(obj, "characterGuildBuff");
            bitterAttack = CorgiJson.ParseLong(obj, "bitterAttack");
            counterAttack = CorgiJson.ParseLong(obj, "counterAttack");
            // The base parse runs last and its result becomes this method's result; the fields
            // above are set whatever it returns.
            return base.Parse(obj);
        }
    }
}
