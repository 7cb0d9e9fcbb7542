/*
 * Holds the static data for a skill's active effect: amounts, scaling factors, aggro settings and
 * the codes of related effects, features and conditions. Parse fills these from a JSON record,
 * applying defaults and clamps as it goes, and then calls the base class's Parse. The fields are
 * serialized by protobuf-net under their ProtoMember numbers.
 */
using Corgi.Spec;
using ProtoBuf;
using System.Collections.Generic;

namespace Corgi.Spec
{
    /// <summary>
    /// ProtoMember numbers are the field identities in serialized data. Tag 14 is not assigned in
    /// this class.
    /// </summary>
    [System.Serializable, ProtoContract]
    public class SpecSkillOnActiveInfo : StaticSpecData
    {
        public SpecSkillOnActiveInfo()
        {
            Category = StaticDataCategory.skillInfo;
            DataType = StaticDataType.skillOnActiveInfo;
        }

        [ProtoMember(2)] public SkillType type;
        [ProtoMember(3)] public SkillSchoolType schoolType;
        [ProtoMember(4)] public int coolTime;
        [ProtoMember(5)] public ActiveEffectType effectType;
        [ProtoMember(6)] public ActiveAmountType amountType;
        [ProtoMember(7)] public long baseAbsolute;
        [ProtoMember(8)] public int basePercent;
        [ProtoMember(9)] public int levelModifier;
        [ProtoMember(10)] public float APamountFactor;
        [ProtoMember(11)] public float SPamountFactor;
        /// <summary>
        /// Multiplier that defaults to 1.0 when the data has no valid double for aggroRate.
        /// </summary>
        [ProtoMember(12)] public float aggroRate;
        [ProtoMember(13)] public bool stackable;
        [ProtoMember(15)] public ActiveAggroTargetType aggroTarget;
        [ProtoMember(16)] public bool combatMessage;
        [ProtoMember(17)] public bool combatLog;
        [ProtoMember(18)] public List<long> effectCodes = new List<long>();

        //--------------------------------
        [ProtoMember(19)] public List<long> featureCodes = new List<long>();
        [ProtoMember(20)] public List<long> featureEffectCodes = new List<long>();
        [ProtoMember(21)] public List<long> activeConditionCodes = new List<long>();
        [ProtoMember(22)] public bool isActiveConditionCheckType_OR = false;


        public override bool Parse(JSONObject obj)
        {
            string temp = CorgiJson.ParseString(obj, "type");
            temp = CorgiSpecHelper.ConvertEnumString(temp);
            // Enum.Parse throws when the converted type name has no SkillType member, so an
            // unknown type stops Parse with an exception.
            type = (SkillType)System.Enum.Parse(typeof(SkillType), temp);

            string typeString = CorgiJson.ParseString(obj, "school");
            schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), typeString);
            effectType = (ActiveEffectType)CorgiSpecHelper.ParseEnum(typeof(ActiveEffectType), CorgiJson.ParseString(obj, "effectType"));
            // The JSON key is the lowercase "amounttype".
            amountType = (ActiveAmountType)CorgiSpecHelper.ParseEnum(typeof(ActiveAmountType), CorgiJson.ParseString(obj, "amounttype"));

            coolTime = CorgiJson.ParseInt(obj, "coolTime");
            baseAbsolute = CorgiJson.ParseLong(obj, "baseAbsolute");
            basePercent = CorgiJson.ParseInt(obj, "basePercent");
            levelModifier = CorgiJson.ParseInt(obj, "levelModifier");
            // Negative level modifiers are clamped to zero: -3 becomes 0, and 5 stays 5.
            if (levelModifier < 0)
            {
                levelModifier = 0;
            }
            APamountFactor = (float)CorgiJson.ParseDouble(obj, "APamountFactor");
            SPamountFactor = (float)CorgiJson.ParseDouble(obj, "SPamountFactor");
            // IsValidDouble decides whether aggroRate is read. Otherwise it is set to 1.0.
            if (CorgiJson.IsValidDouble(obj, "aggroRate"))
                aggroRate = (float)CorgiJson.ParseDouble(obj, "aggroRate");
            else
            {
                aggroRate = 1.0f;
            }
            stackable = CorgiJson.ParseBool(obj, "stackable");

            // Scalar form: one number, added only when it is greater than zero.
            if (CorgiJson.IsValidLong(obj, "activeConditionCode"))
            {
                long resultActiveConditionCode = CorgiJson.ParseLong(obj, "activeConditionCode");
                if (resultActiveConditionCode > 0)
                    activeConditionCodes.Add(resultActiveConditionCode);
            }
            else if (CorgiJson.IsValid(obj, "activeConditionCode"))
            {
                // Two-element form [mode, [codes]]. A first element of "or" sets the OR flag, the
                // second element replaces the code list, and arrays of any other length are
                // ignored.
                var activeConditionCodeJsonList = CorgiJson.ParseArray(obj, "activeConditionCode");

                if (activeConditionCodeJsonList.Count == 2)
                {
                    JSONObject json1 = activeConditionCodeJsonList[0];
                    JSONObject json2 = activeConditionCodeJsonList[1];

                    string isOrTemp = CorgiJson.ParseString(json1);
                    if (isOrTemp.Equals("or"))
                        isActiveConditionCheckType_OR = true;
                    else
                        isActiveConditionCheckType_OR = false;

                    activeConditionCodes = CorgiJson.ParseArrayLong(json2);
                }
            }

            string aggroTargetTemp = CorgiJson.ParseString(obj, "aggroTarget");
            // When aggroTarget has no string, the field keeps the value it already had.
            if (aggroTargetTemp != null)
            {
                aggroTarget = (ActiveAggroTargetType)CorgiSpecHelper.ParseEnum(typeof(ActiveAggroTargetType), aggroTargetTemp);
            }
            combatMessage = CorgiJson.ParseBool(obj, "combatMessage");
            combatLog = CorgiJson.ParseBool(obj, "combatLog");

            // These lists are replaced wholesale rather than appended to.
            effectCodes = CorgiJson.ParseArrayLong(obj, "effectCode");
            featureCodes = CorgiJson.ParseArrayLong(obj, "featureCodes");
            // featureEffectCode is optional. When it is absent, the field is reset to an empty
            // list.
            if (CorgiJson.IsValid(obj, "featureEffectCode"))
            {
                featureEffectCodes = CorgiJson.ParseArrayLong(obj, "featureEffectCode");
            }
            else
            {
                featureEffectCodes = new List<long>();
            }           

            return base.Parse(obj);
        }        
    }
}
