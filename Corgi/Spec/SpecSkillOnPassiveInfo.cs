/*
 * Holds the static data for a skill's passive effect: type, school, cooldown, stacking, the
 * visibility and sign of its on-screen text, and the values and generic parameters for its effect
 * type. Parse reads these from a JSON record, defaults the two sct flags to true when their keys
 * are missing, reads the active-condition codes, and then calls the base class's Parse.
 * protobuf-net serializes the fields under their ProtoMember numbers.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace Corgi.Spec
{
	/// <summary>
	/// Tags 16, 18, 19 and 20 are not assigned in this class. Existing numbers identify fields in
	/// serialized data.
	/// </summary>
	[System.Serializable, ProtoContract]
	public class SpecSkillOnPassiveInfo : StaticSpecData
	{
		public SpecSkillOnPassiveInfo()
		{
			Category = StaticDataCategory.skillInfo;
			DataType = StaticDataType.skillOnPassiveInfo;
		}

		[ProtoMember(2)] public SkillType type;
		[ProtoMember(3)] public SkillSchoolType schoolType;
		[ProtoMember(4)] public int coolTime;
        [ProtoMember(5)] public bool stackable;
        [ProtoMember(6)] public bool sctVisible;
        [ProtoMember(7)] public bool sctPositive;

        [ProtoMember(8)] public PassiveEffectType effectType;
        /// <summary>
        /// Unlike the active variant, the amounts here are doubles and levelModifier is not
        /// clamped.
        /// </summary>
        [ProtoMember(9)] public double baseAbsolute;
        [ProtoMember(10)] public double basePercent;
        /// <summary>
        /// The 0.0 initializer is overwritten on every Parse by the value read from the data.
        /// </summary>
        [ProtoMember(11)] public double levelModifier = 0.0;
        [ProtoMember(12)] public string param0;
        [ProtoMember(13)] public string param1;
        [ProtoMember(14)] public double param2;
        [ProtoMember(15)] public double param3;
        [ProtoMember(17)] public List<long> effectCodes = new List<long>();
        [ProtoMember(21)] public List<long> activeConditionCodes = new List<long>();
        [ProtoMember(22)] public bool isActiveConditionCheckType_OR;


        public override bool Parse(JSONObject obj)
        {
            string typeString = CorgiJson.ParseString(obj, "type");
            type = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), typeString);

            string schooltypeString = CorgiJson.ParseString(obj, "school");
            schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), schooltypeString);

            coolTime = CorgiJson.ParseInt(obj, "coolTime");

            stackable = CorgiJson.ParseBool(obj, "stackable");

            // A missing sctVisible key means visible, so a false value must be written in the data
            // explicitly.
            if(CorgiJson.IsValid(obj, "sctVisible"))
            {
                sctVisible = CorgiJson.ParseBool(obj, "sctVisible");
            }
            else
            {
                sctVisible = true;
            }

            // Same default rule as sctVisible: a missing key gives true.
            if (CorgiJson.IsValid(obj, "sctPositive"))
            {
                sctPositive = CorgiJson.ParseBool(obj, "sctPositive");
            }
            else
            {
                sctPositive = true;
            }

            effectType = (PassiveEffectType)CorgiSpecHelper.ParseEnum(typeof(PassiveEffectType), CorgiJson.ParseString(obj, "passiveType"));
            baseAbsolute = CorgiJson.ParseDouble(obj, "baseAbsolute");
            basePercent = CorgiJson.ParseDouble(obj, "basePercent");
            levelModifier = CorgiJson.ParseDouble(obj, "levelModifier");
            param0 = CorgiJson.ParseString(obj, "param0");
            param1 = CorgiJson.ParseString(obj, "param1");
            param2 = CorgiJson.ParseDouble(obj, "param2");
            param3 = CorgiJson.ParseDouble(obj, "param3");

            // Scalar form: one number, kept only when it is greater than zero.
            if (CorgiJson.IsValidLong(obj, "activeConditionCode"))
            {
                long resultActiveConditionCode = CorgiJson.ParseLong(obj, "activeConditionCode");
                if (resultActiveConditionCode > 0)
                    activeConditionCodes.Add(resultActiveConditionCode);
            }
            else if (CorgiJson.IsValid(obj, "activeConditionCode"))
            {
                // Two-element form [mode, [codes]]. A first element of "or" sets the OR flag, and
                // the second element replaces the code list. For example, ["and",[7,8]] gives
                // false with codes [7,8]. Arrays of any other length are ignored.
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
            
            // Replaces the effect code list rather than appending to it.
            effectCodes = CorgiJson.ParseArrayLong(obj, "effectCode");

            return base.Parse(obj);
        }
    }
}
