/*
 * Holds one skill's static definition, filled from a JSON record by Parse and carried through
 * protobuf-net under the numbered ProtoMember tags. Parse reads the scalar fields and enum names
 * first. It then builds the condition list, the onEvent pairs and the onPassive pairs. It passes
 * the object to the base class's Parse only after every local step has succeeded. The read-only
 * string properties look up display text when they are read, keyed by this record's code or by an
 * enum name, and fall back to fixed text when the table has no entry.
 */
using Corgi.Spec;
using ProtoBuf;
using System.Collections.Generic;

namespace Corgi.Spec
{
    /// <summary>
    /// ProtoMember numbers identify each field in serialized data, so an existing number must keep
    /// its meaning. Tag 21 is not assigned in this class.
    /// </summary>
    [System.Serializable, ProtoContract]
    public class SpecSkillInfo : StaticSpecData
    {
        /// <summary>
        /// Setting Category and DataType here means every instance built through this constructor
        /// reports itself as a skillInfo record before Parse runs.
        /// </summary>
        public SpecSkillInfo()
        {
            Category = StaticDataCategory.skillInfo;
            DataType = StaticDataType.skillInfo;
        }

        [ProtoMember(2)] public long baseSkillCode;
        [ProtoMember(3)] public int skillLevel;
        [ProtoMember(4)] public string iconName;
        /// <summary>
        /// Parse appends to this initialized list instead of replacing it.
        /// </summary>
        [ProtoMember(5)] public List<CharacterType> enableChar = new List<CharacterType>();
        [ProtoMember(6)] public int sellingPrice;
        [ProtoMember(7)] public ActionType actionType;
        [ProtoMember(8)] public SkillType skillType;
        [ProtoMember(9)] public string type;
        [ProtoMember(10)] public SkillSchoolType school;
        [ProtoMember(11)] public int powerCost;			// used for skill activation
        /// <summary>
        /// A negative castingTurn in the data means the cast cannot be interrupted. Parse stores
        /// its magnitude here and records the flag in canInterrupt.
        /// </summary>
        [ProtoMember(12)] public int castingTurn;		// used for activation of skill
        [ProtoMember(13)] public bool canInterrupt;	// used for activation of skill
        [ProtoMember(14)] public int coolTime;          // cool down after skill use.
        [ProtoMember(15)] public bool actionWaste;
        [ProtoMember(16)] public ActionActivateType activateType; // 발동 체크 타입.
        [ProtoMember(17)] public TargetType targetType;
        [ProtoMember(18)] public TargetRelationType targetRelation;
        [ProtoMember(19)] public TargetAliveType targetAlive;
        [ProtoMember(20)] public int aggro;

        /// <summary>
        /// Parallel to onEventCodes: entry i in both lists comes from the same onEvent pair, so the
        /// two must always be changed together.
        /// </summary>
        [ProtoMember(22)] public NestedList<SkillTargetType> onEventTargets = new NestedList<SkillTargetType>();
        [ProtoMember(23)] public NestedList<long> onEventCodes = new NestedList<long>();

        /// <summary>
        /// Parallel to onPassiveEventCodes by index, with one entry per onPassive pair.
        /// </summary>
        [ProtoMember(24)] public NestedList<SkillTargetType> onPassiveEventTargets = new NestedList<SkillTargetType>();
        [ProtoMember(25)] public List<int> onPassiveEventCodes = new List<int>();

        [ProtoMember(26)] public bool combatMessage;
        [ProtoMember(27)] public bool combatLog;
        [ProtoMember(28)] public List<long> effectCodes = new List<long>();

        /// <summary>
        /// Empty, or one positive code from the scalar form of activeConditionCode, or the code
        /// list of its two-element form. Only the two-element form sets
        /// isActiveConditionCheckType_OR.
        /// </summary>
        [ProtoMember(29)] public List<long> activeConditionCodes = new List<long>();
        [ProtoMember(30)] public bool isActiveConditionCheckType_OR;


        public override bool Parse(JSONObject obj)
        {
            baseSkillCode = CorgiJson.ParseLong(obj, "baseSkillCode");
            skillLevel = CorgiJson.ParseInt(obj, "skillLevel");
            iconName = CorgiJson.ParseString(obj, "iconName");

            // Each name goes through ParseEnum and is appended in data order, duplicates included.
            List<string> enableCharList = CorgiJson.ParseArrayString(obj, "enableChar");
            foreach (string enableCharStr in enableCharList)
            {
                CharacterType enableChar = (CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), enableCharStr);
                this.enableChar.Add(enableChar);
            }
            sellingPrice = CorgiJson.ParseInt(obj, "sellingPrice");

            string actionTypeString = CorgiJson.ParseString(obj, "actionType");
            // actionType uses ConvertEnumString and then System.Enum.Parse, which throws when the
            // converted name matches no ActionType member.
            actionTypeString = CorgiSpecHelper.ConvertEnumString(actionTypeString);
            actionType = (ActionType)System.Enum.Parse(typeof(ActionType), actionTypeString);

            type = CorgiJson.ParseString(obj, "type");
            string schoolStr = CorgiJson.ParseString(obj, "school");
            school = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), schoolStr);
            powerCost = CorgiJson.ParseInt(obj, "powerCost");
            castingTurn = CorgiJson.ParseInt(obj, "castingTurn");
            // Examples: castingTurn -2 becomes 2 with canInterrupt false. Both 3 and 0 are kept as
            // they are, with canInterrupt true.
            canInterrupt = true;
            if (castingTurn < 0)
            {
                canInterrupt = false;
                castingTurn *= (-1);
            }

            coolTime = CorgiJson.ParseInt(obj, "coolTime");
            actionWaste = CorgiJson.ParseBool(obj, "actionWaste");

            // skillType is derived from the type string read above, so that read must come first.
            skillType = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), type);

            string activateTypeStr = CorgiJson.ParseString(obj, "activateType");
            activateType = (ActionActivateType)CorgiSpecHelper.ParseEnum(typeof(ActionActivateType), activateTypeStr);
            string targetTypeStr = CorgiJson.ParseString(obj, "activateTargetType");
            targetType = (TargetType)CorgiSpecHelper.ParseEnum(typeof(TargetType), targetTypeStr);
            string targetRelationTypeStr = CorgiJson.ParseString(obj, "activateTargetRelation");
            targetRelation = (TargetRelationType)CorgiSpecHelper.ParseEnum(typeof(TargetRelationType), targetRelationTypeStr);
            // activateTargetState is optional. When the key is absent, targetAlive keeps the value
            // it already had.
            if (CorgiJson.IsValid(obj, "activateTargetState"))
            {
                string targetAlivStr = CorgiJson.ParseString(obj, "activateTargetState");
                targetAlive = (TargetAliveType)CorgiSpecHelper.ParseEnum(typeof(TargetAliveType), targetAlivStr);
            }
            // A None result, whether parsed or left over, is treated as Alive.
            if (targetAlive == TargetAliveType.None)
            {
                targetAlive = TargetAliveType.Alive;
            }
            aggro = CorgiJson.ParseInt(obj, "aggro");

            // Scalar form: one number, added only when it is greater than zero. A value of 0 or
            // less leaves the list empty.
            if (CorgiJson.IsValidLong(obj, "activeConditionCode"))
            {
                long resultActiveConditionCode = CorgiJson.ParseLong(obj, "activeConditionCode");
                if (resultActiveConditionCode > 0)
                    activeConditionCodes.Add(resultActiveConditionCode);
            }
            else if (CorgiJson.IsValid(obj, "activeConditionCode"))
            {
                // Array form: [mode, [codes]]. For example, ["or",[101,102]] gives an OR flag of
                // true and codes [101,102]. Any other first string gives false.
                var activeConditionCodeJsonList = CorgiJson.ParseArray(obj, "activeConditionCode");

                // Arrays with any count other than two are ignored, and the list stays empty.
                if (activeConditionCodeJsonList.Count == 2)
                {
                    JSONObject json1 = activeConditionCodeJsonList[0];
                    JSONObject json2 = activeConditionCodeJsonList[1];

                    string isOrTemp = CorgiJson.ParseString(json1);
                    if (isOrTemp.Equals("or"))
                        isActiveConditionCheckType_OR = true;
                    else
                        isActiveConditionCheckType_OR = false;

                    // Replaces the list instead of appending to it.
                    activeConditionCodes = CorgiJson.ParseArrayLong(json2);
                }
            }

            //event
            List <JSONObject> onEventList = CorgiJson.ParseArray(obj, "onEvent");
            // Each onEvent entry is a pair: an array of target names, and either one code number
            // or an array of codes. Null entries are skipped.
            foreach (JSONObject currentJson in onEventList)
            {
                if (currentJson == null || currentJson.type == JSONObject.Type.NULL) continue;
                JSONObject json1 = currentJson[0];
                JSONObject json2 = currentJson[1];

                // A malformed pair asserts and makes Parse return false. Fields set so far keep
                // their values, and base.Parse is never reached.
                if (json1.type != JSONObject.Type.ARRAY)
                {
                    DebugUtils.Assert(false);
                    return false;
                }
                if (json2.type != JSONObject.Type.ARRAY && json2.type != JSONObject.Type.NUMBER)
                {
                    DebugUtils.Assert(false);
                    return false;
                }

                List<string> targetString = CorgiJson.ParseArrayString(json1);
                List<SkillTargetType> skillTargetTypeList = new List<SkillTargetType>();

                foreach (string current in targetString)
                {
                    SkillTargetType skillTargetType = (SkillTargetType)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), current);
                    skillTargetTypeList.Add(skillTargetType);
                }

                // Targets are added before codes on every pass so the two NestedLists stay aligned
                // by index.
                onEventTargets.Add(skillTargetTypeList);

                // A bare number is wrapped in a one-element list. For example, [[t1,t2],7] adds
                // targets [t1,t2] and codes [7].
                if (json2.type == JSONObject.Type.NUMBER)
                {
                    List<long> temp = new List<long>();
                    temp.Add((long)json2.n);
                    onEventCodes.Add(temp);
                }
                else
                {
                    List<long> codes = CorgiJson.ParseArrayLong(json2);
                    onEventCodes.Add(codes);
                }
            }

            //passive
            List<JSONObject> onPassiveLogicList = CorgiJson.ParseArray(obj, "onPassive");
            // onPassive pairs must be a target-name array and a single number. Anything else
            // asserts and returns false.
            foreach (JSONObject currentJson in onPassiveLogicList)
            {
                if (currentJson == null || currentJson.type == JSONObject.Type.NULL) continue;
                JSONObject json1 = currentJson[0];
                JSONObject json2 = currentJson[1];

                if (json1.type != JSONObject.Type.ARRAY || json2.type != JSONObject.Type.NUMBER)
                {
                    DebugUtils.Assert(false);
                    return false;
                }

                List<string> targetString = CorgiJson.ParseArrayString(json1);
                List<SkillTargetType> skillTargetTypeList = new List<SkillTargetType>();

                foreach (string current in targetString)
                {
                    SkillTargetType skillTargetType = (SkillTargetType)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), current);
                    skillTargetTypeList.Add(skillTargetType);
                }
                onPassiveEventTargets.Add(skillTargetTypeList);
                // The code is cast to int, so a fractional value is truncated toward zero: 2.9
                // becomes 2.
                onPassiveEventCodes.Add((int)json2.n);
            }

            combatMessage = CorgiJson.ParseBool(obj, "combatMessage");
            combatLog = CorgiJson.ParseBool(obj, "combatLog");
            // Replaces any effectCodes list instead of appending to it.
            effectCodes = CorgiJson.ParseArrayLong(obj, "effectCode");

            // The base class's Parse is reached only when every event and passive pair was well
            // formed.
            return base.Parse(obj);

        }


        /// <summary>
        /// The localized name is looked up in the skillInfo table under this record's code, with
        /// placeholder text when no entry exists.
        /// </summary>
        public string name
        {
            get
            {
                string str = stringTable.GetString(LangStringType.skillInfo, "name", code);
                if (str == null)
                {
                    return "Invalid Skill Name";
                }
                return str;
            }
        }
        public string desc
        {
            get
            {
                string str = stringTable.GetString(LangStringType.skillInfo, "desc", code);
                if (str == null)
                    return "Invalid Skill Desc";
                return str;
            }
        }
        public string shortDesc
        {
            get
            {
                string str = stringTable.GetString(LangStringType.skillInfo, "shortDesc", code);
                if (str == null)
                    return "Invalid Skill Desc";
                return str;
            }
        }
        /// <summary>
        /// Keyed by the enum member's name in the system table rather than by the record's code.
        /// </summary>
        public string SkillTypeStr //for UI (show text)
        {
            get
            {
                string str = stringTable.GetString(LangStringType.system, skillType.ToString());
                if (str == null)
                    return "Invalid Skill Type";
                return str;
            }
        }
        public string SchoolStr //for UI (show text)
        {
            get
            {
                string str = stringTable.GetString(LangStringType.system, school.ToString());
                if (str == null)
                    return "Invalid Skill Type";
                return str;
            }
        }
        public string GradeStr //for UI (show text)
        {
            get
            {
                // skillLevel is cast to SkillGradeType. Without a localized entry the property
                // returns the enum's own ToString, which is the member name, or the number when no
                // member matches.
                SkillGradeType grade = (SkillGradeType)skillLevel;
                string str = stringTable.GetString(LangStringType.system, grade.ToString());
                if (str == null)
                    return grade.ToString();
                return str;
            }
        }
    }
}
