/*
 * Skill static records: conditions, continuous effects, effect presentation parameters, enhance
 * costs, the experience table and features. Most types fill their fields from JSON in Parse and
 * then return the result of StaticSpecData.Parse. SpecSkillEffectParam is a standalone class
 * instead: it returns its own true or false and keeps private fields behind properties. Enum
 * values are read as strings and converted, mostly through CorgiSpecHelper.ParseEnum. Text such as
 * the continuous effect name and desc is looked up from stringTable on each read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable, ProtoContract]
	public class SpecSkillConditionInfo : StaticSpecData
	{
		[ProtoMember(2)] public string				name;
		[ProtoMember(3)] public SkillConditionType	skillConditionType;
		[ProtoMember(4)] public CriteriaType		criteriaType;
		[ProtoMember(5)] public string				param0;
		[ProtoMember(6)] public float				param1;
		[ProtoMember(7)] public float				param2;
		[ProtoMember(8)] public string				param3;

		public SpecSkillConditionInfo() 
		{
			Category = StaticDataCategory.skillInfo;
			DataType = StaticDataType.skillConditionInfo;
		}

		/// <summary>
		/// The condition type is taken from the name string itself, so name must be text that
		/// ParseEnum maps to a SkillConditionType member. The criteria type comes from a separate
		/// key.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			name = CorgiJson.ParseString(obj, "name");
			skillConditionType = (SkillConditionType)CorgiSpecHelper.ParseEnum(typeof(SkillConditionType), name);
			string criteriaTypeJ = CorgiJson.ParseString(obj, "criteriaType");
			criteriaType = (CriteriaType)CorgiSpecHelper.ParseEnum(typeof(CriteriaType), criteriaTypeJ);
			param0 = CorgiJson.ParseString(obj, "param0");
			// JSON numbers are read as double and narrowed to float, so precision beyond float is
			// lost.
			param1 = (float)CorgiJson.ParseDouble(obj, "param1");
			param2 = (float)CorgiJson.ParseDouble(obj, "param2");
			param3 = CorgiJson.ParseString(obj, "param3");
			
			return base.Parse(obj);
		}
	}
	
	[Serializable, ProtoContract]
	public class SpecSkillContinuousInfo : StaticSpecData
	{
		[ProtoMember(2)] public string						iconName;
		[ProtoMember(3)] public SkillContinuousType			benefitType;
		[ProtoMember(4)] public SkillType					type;
		[ProtoMember(5)] public SkillSchoolType				schoolType;
		[ProtoMember(6)] public ContinuousGroupType			groupType;
		[ProtoMember(7)] public int							duration;
		[ProtoMember(8)] public int							coolTime;
		[ProtoMember(9)] public bool						coverable;
		[ProtoMember(10)] public bool						stackable;
		[ProtoMember(11)] public int						initStack;
		[ProtoMember(12)] public int						maxStack;
		[ProtoMember(13)] public int						stackSpend;
		[ProtoMember(14)] public bool						visible;
		[ProtoMember(15)] public bool						isDispel;
		[ProtoMember(17)] public NestedList<SkillTargetType>		onEventTargets = new NestedList<SkillTargetType>();
		[ProtoMember(18)] public List<string>						onEventNames = new List<string>();
		[ProtoMember(19)] public NestedList<long>					onEventCodes = new NestedList<long>();
		[ProtoMember(20)] public bool						unique;
		[ProtoMember(21)] public bool						combatMessage;
		[ProtoMember(22)] public bool						combatLog;
		[ProtoMember(23)] public List<long>					effectCodes = new List<long>();
		[ProtoMember(24)] public bool						checkBaseSkill;
		[ProtoMember(25)] public int						visiblePriority;
		[ProtoMember(26)] public List<long> 				activeConditionCodes = new List<long>();
		[ProtoMember(27)] public bool						isActiveConditionCheckType_OR;

		public SpecSkillContinuousInfo() 
		{
            Category = StaticDataCategory.skillInfo;
			DataType = StaticDataType.skillContinuousInfo;
		}

		/// <summary>
		/// benefitType is converted with ConvertEnumString and then passed straight to Enum.Parse
		/// rather than through ParseEnum. Enum.Parse throws when the converted text names no
		/// SkillContinuousType member.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			iconName = CorgiJson.ParseString(obj, "iconName");
			string benefitTypeJ = CorgiJson.ParseString(obj, "benefitType");
			benefitTypeJ = CorgiSpecHelper.ConvertEnumString(benefitTypeJ);
			benefitType = (SkillContinuousType)Enum.Parse(typeof(SkillContinuousType), benefitTypeJ);
			string typeJ = CorgiJson.ParseString(obj, "type");
			type = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), typeJ);
			string schoolJ = CorgiJson.ParseString(obj, "school");
			schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), schoolJ);
			string groupTypeJ = CorgiJson.ParseString(obj, "groupType");
			groupType = (ContinuousGroupType)CorgiSpecHelper.ParseEnum(typeof(ContinuousGroupType), groupTypeJ);
			duration = CorgiJson.ParseInt(obj, "duration");
			coolTime = CorgiJson.ParseInt(obj, "coolTime");
			coverable = CorgiJson.ParseBool(obj, "coverable");
			stackable = CorgiJson.ParseBool(obj, "stackable");
			initStack = CorgiJson.ParseInt(obj, "initStack");
			maxStack = CorgiJson.ParseInt(obj, "maxStack");
			stackSpend = CorgiJson.ParseInt(obj, "stackSpend");
			visible = CorgiJson.ParseBool(obj, "visible");
			isDispel = CorgiJson.ParseBool(obj, "isDispel");

			// activeConditionCode takes two shapes. A single long is stored only when it is above
			// 0, so 0 means no condition. The other shape is a two-element array whose first
			// element is a mode string and whose second is a list of codes. Example: ["or", [101,
			// 102]] sets the OR flag and makes the codes [101, 102], while ["and", [5]] leaves the
			// flag false with codes [5]. An array of any other length is ignored, so the list
			// stays empty.
			if (CorgiJson.IsValidLong(obj, "activeConditionCode")) {
				var activeConditionCode = CorgiJson.ParseLong(obj, "activeConditionCode");
				if (activeConditionCode > 0)
					activeConditionCodes.Add(activeConditionCode);
			}
			else if (CorgiJson.IsValid(obj, "activeConditionCode")) {
				// for multiple check conditions
				var activeConditionCodeList = CorgiJson.ParseArray(obj, "activeConditionCode");
				if (2 == activeConditionCodeList.Count){
					var firstJCode = activeConditionCodeList[0];
					var secondJCode = activeConditionCodeList[1];
					var orStr = CorgiJson.ParseString(firstJCode);

					if (orStr.Equals("or"))
						isActiveConditionCheckType_OR = true;
					else
						isActiveConditionCheckType_OR = false;

					// The parsed list replaces the field's initial empty list instead of being
					// appended to it.
					activeConditionCodes = CorgiJson.ParseArrayLong(secondJCode);
				}
			}

			// Each onEvent entry adds one item to each of onEventTargets, onEventNames and
			// onEventCodes. Index i in all three lists therefore describes the same event. Null
			// and JSON-null entries are skipped, so they add to none of the lists and the lists
			// stay aligned.
			var onEventArray = CorgiJson.ParseArray(obj, "onEvent");
			foreach (var eventJ in onEventArray) {
				if (null == eventJ || eventJ.type == JSONObject.Type.NULL) {
					continue;
				}

				// Each entry must be a triple of target names array, event name string, and code
				// as a number or array. On a wrong shape Parse asserts and returns false at once,
				// skipping base.Parse and leaving the fields that follow unparsed.
				var elem0 = eventJ[0];
				var elem1 = eventJ[1];
				var elem2 = eventJ[2];
			
				if (elem0.type != JSONObject.Type.ARRAY || 
					elem1.type != JSONObject.Type.STRING || 
					(elem2.type != JSONObject.Type.NUMBER && 
					 elem2.type != JSONObject.Type.ARRAY)) {
					DebugUtils.Assert(false);
					return false;
				}

				List<string> targetStrList;
				targetStrList = CorgiJson.ParseArrayString(elem0);
				List<SkillTargetType> targetList = new List<SkillTargetType>();
				foreach (var targetStr in targetStrList) {
					SkillTargetType str = (SkillTargetType)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), targetStr);
					targetList.Add(str);
				}

				onEventTargets.Add(targetList);
				onEventNames.Add(elem1.str);
				// A single number is wrapped in a one-element list, so every entry has a list of
				// codes. A value of 7 adds [7], and [7, 8] adds [7, 8]. The long cast drops any
				// fraction.
				if (elem2.type == JSONObject.Type.NUMBER) {
					var elem2List = new List<long>();
					elem2List.Add((long)elem2.n);
					onEventCodes.Add(elem2List);
				}
				else {
					var elem2List = CorgiJson.ParseArrayLong(elem2);
					onEventCodes.Add(elem2List);
				}
			}

			unique = CorgiJson.ParseBool(obj, "unique");
			combatMessage = CorgiJson.ParseBool(obj, "combatMessage");
			combatLog = CorgiJson.ParseBool(obj, "combatLog");

			// The JSON key is the singular "effectCode", and its array replaces the list created
			// at declaration.
			effectCodes = CorgiJson.ParseArrayLong(obj, "effectCode");

			if (CorgiJson.IsValidBool(obj, "checkBaseSkill"))
				checkBaseSkill = CorgiJson.ParseBool(obj, "checkBaseSkill");

			if (CorgiJson.IsValidInt(obj, "visiblePriority")) {
				visiblePriority = CorgiJson.ParseInt(obj, "visiblePriority");
			}

			return base.Parse(obj);
		}

		/// <summary>
		/// name and desc exist only in the string table and return fixed fallback text instead of
		/// null when no entry is found.
		/// </summary>
		public string name {
			get {
				var ret = stringTable.GetString(LangStringType.skillContinuousInfo, "name", code);
				if (null == ret)
					return "Invalid Name";
				return ret;
			}
		}

		public string desc {
			get {
				var ret = stringTable.GetString(LangStringType.skillContinuousInfo, "desc", code);
				if (null == ret)
					return "Invalid Skill Desc";
				return ret;
			}
		}
	}

	/// <summary>
	/// Presentation settings for one skill effect, parsed apart from the StaticSpecData base and
	/// without protobuf attributes. The defaults are color "default", scale 1, numbers 0 and
	/// strings or lists null. Only some properties have setters, so callers can change timing,
	/// color, transform and scale after parsing, but not code, type, names, camera or fades.
	/// </summary>
	public class SpecSkillEffectParam
	{
		private long				code;
		private EffectType			effectType;

		private string					effectName = null;
		private string					soundName = null;
		private string					camera = null;
		private double					duration = 0;
		private double					fadeIn = 0;
		private double					fadeOut = 0;
		private double					startDelay = 0;
		private double					speed = 0;
		private string					color = "default";
		private List<float>				offset = null;
		private List<float>				rotation = null;
		private double					scale = 1;

		public long Code { get { return code; } }
		public EffectType Type { get { return effectType; } }
		public string EffectName { get { return effectName; } }
		public string SoundName { get { return soundName; } }
		public string Camera { get { return camera; } }
		public double Duration { get { return duration; } set { duration = value; } }
		public double FadeIn { get { return fadeIn; } }
		public double FadeOut { get { return fadeOut; } }
		public double StartDelay { get { return startDelay; } set { startDelay = value;} }
		public double Speed { get { return speed; } set { speed = value; } }
		public string Color { get { return color; } set { color = value; } }
		public List<float> Offset { get { return offset; } set { offset = value; } }
		public List<float> Rotation { get { return rotation; } set { rotation = value; } }
		public double Scale { get { return scale; } set { scale = value; } }

		public SpecSkillEffectParam()
		{
		}

		/// <summary>
		/// code is assigned first, and effectType is assigned before effectName is checked. So a
		/// false return, caused by a missing effectType or effectName, can leave those already set.
		/// Optional keys overwrite the defaults only when present.
		/// </summary>
		public bool Parse(JSONObject obj)
		{
			code = CorgiJson.ParseLong(obj, "code");
			string typeStr = CorgiJson.ParseString(obj, "effectType");
			if (null == typeStr) {
				return false;
			}
			effectType = (EffectType)CorgiSpecHelper.ParseEnum(typeof(EffectType), typeStr);
			effectName = CorgiJson.ParseString(obj, "effectName");
			if (null == effectName) {
				return false;
			}
			// soundName is checked with IsValidString, while the other optional keys use IsValid.
			if (CorgiJson.IsValidString(obj, "soundName"))
				soundName = CorgiJson.ParseString(obj, "soundName");
			if (CorgiJson.IsValid(obj, "camera")) {
				camera = CorgiJson.ParseString(obj, "camera");
			}
			if (CorgiJson.IsValid(obj, "duration")) {
				duration = CorgiJson.ParseDouble(obj, "duration");
			}
			if (CorgiJson.IsValid(obj, "fadeIn")) {
				fadeIn = CorgiJson.ParseDouble(obj, "fadeIn");
			}
			if (CorgiJson.IsValid(obj, "fadeOut")) {
				fadeOut = CorgiJson.ParseDouble(obj, "fadeOut");
			}
			if (CorgiJson.IsValid(obj, "startDelay")) {
				startDelay = CorgiJson.ParseDouble(obj, "startDelay");
			}
			if (CorgiJson.IsValid(obj, "speed")) {
				speed = CorgiJson.ParseDouble(obj, "speed");
			}
			if (CorgiJson.IsValid(obj, "color")) {
				color = CorgiJson.ParseString(obj, "color");
			}
			if (CorgiJson.IsValid(obj, "offset")) {
				offset = CorgiJson.ParseArrayFloat(obj, "offset");
			}
			if (CorgiJson.IsValid(obj, "rotation")) {
				rotation = CorgiJson.ParseArrayFloat(obj, "rotation");
			}
			if (CorgiJson.IsValid(obj, "scale")) {
				scale = CorgiJson.ParseDouble(obj, "scale");
			}
			return true;
		}
	}

	/// <summary>
	/// This class sets only the category, and it is itemInfo rather than skillInfo. It sets no
	/// DataType and has no protobuf attributes, so its two fields are not marked for serialization.
	/// </summary>
	public class SpecSkillEnhanceInfo : StaticSpecData {
		public int goldCost;
		public int skillCount;

		public SpecSkillEnhanceInfo() 
		{
            Category = StaticDataCategory.itemInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			goldCost = CorgiJson.ParseInt(obj, "goldCost");
			skillCount = CorgiJson.ParseInt(obj, "skillCount");
			
			return base.Parse(obj);
		}
	}
	
	[Serializable, ProtoContract]
	public class SpecSkillExpInfo : StaticSpecData
	{
		[ProtoMember(2)] public int		level;
		[ProtoMember(3)] public int		exp;
		[ProtoMember(4)] public int		cost;
		[ProtoMember(5)] public string	expType;

		public SpecSkillExpInfo() 
		{
            Category = StaticDataCategory.skillInfo;
            DataType = StaticDataType.skillExpTable;
            // Sets noCode, which no other record here sets.
            noCode = true;
		}

		public override bool Parse(JSONObject obj)
		{
			level = CorgiJson.ParseInt(obj, "level");
			exp = CorgiJson.ParseInt(obj, "exp");
			cost = CorgiJson.ParseInt(obj, "cost");
			expType = CorgiJson.ParseString(obj, "expType");

			return base.Parse(obj);
		}
	}
	
	[Serializable, ProtoContract]
	public class SpecSkillFeatureInfo : StaticSpecData
	{
		[ProtoMember(2)] public string		desc;
		[ProtoMember(3)] public SkillFeatureType	type;
		[ProtoMember(4)] public string		param0;
		[ProtoMember(5)] public string		param1;
		[ProtoMember(6)] public float		param2;
		[ProtoMember(7)] public float		param3;
		[ProtoMember(8)] public long		activeConditionCode;

		public SpecSkillFeatureInfo() 
		{
			Category = StaticDataCategory.skillInfo;
			DataType = StaticDataType.skillFeatureInfo;
		}

		/// <summary>
		/// desc is stored straight from JSON here, unlike the string-table lookups in other
		/// records. activeConditionCode holds one code read through ParseInt, without the list and
		/// OR forms used by SpecSkillContinuousInfo.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			desc = CorgiJson.ParseString(obj, "desc");
			var featureTypeJ = CorgiJson.ParseString(obj, "type");
			type = (SkillFeatureType)CorgiSpecHelper.ParseEnum(typeof(SkillFeatureType), featureTypeJ);
			param0 = CorgiJson.ParseString(obj, "param0");
			param1 = CorgiJson.ParseString(obj, "param1");
			param2 = (float)CorgiJson.ParseDouble(obj, "param2");
			param3 = (float)CorgiJson.ParseDouble(obj, "param3");

			activeConditionCode = CorgiJson.ParseInt(obj, "activeConditionCode");

			return base.Parse(obj);
		}
	}
}
