/*
 * Defines three static spec records, for achievement steps, achievements and models. Each derives
 * from StaticSpecData, sets Category and DataType in its constructor, and in Parse fills its
 * fields from a JSON object before handing the result to base.Parse. Achievement step subject and
 * description are not stored; each read looks them up by code in the string table for the current
 * language.
 */
using System.Collections.Generic;

using System;

using ProtoBuf;


using System.Text;

using Corgi;
using Corgi.Spec;

namespace Corgi.Spec
{
	/// <summary>
	/// ProtoMember numbers fix the binary field layout, so changing them prevents files written
	/// earlier from reading back the same.
	/// </summary>
	[ProtoContract]
	[System.SerializableAttribute]
	public class SpecAchievementStepInfo : StaticSpecData
	{
		[ProtoMember(2)] public string subjectTitle;

		[ProtoMember(3)] public string achievementType;

		[ProtoMember(4)] public string rewardType;
		[ProtoMember(5)] public int    rewardValue;
		[ProtoMember(6)] public long     conditionValue;

		[ProtoMember(7)] public string PGS_achievementID;
		[ProtoMember(8)] public bool   PGS_unlock;
		[ProtoMember(9)] public int 	rewardStack;
		
		public SpecAchievementStepInfo() {
			Category = StaticDataCategory.achievementInfo;
			DataType = StaticDataType.achievementStepInfo;
		}
		
		/// <summary>
		/// rewardStack is assigned only when the field is a valid int, so otherwise it keeps its
		/// previous value (0 on a new object). conditionValue is a long but is read through
		/// ParseInt.
		/// </summary>
		public override bool Parse(JSONObject obj) {
			subjectTitle = CorgiJson.ParseString	(obj, "subject");

			achievementType = CorgiJson.ParseString		(obj, "achievementType");

			rewardType = CorgiJson.ParseString	(obj, "rewardType");
			rewardValue = CorgiJson.ParseInt	(obj, "rewardValue");
			conditionValue = CorgiJson.ParseInt	(obj, "conditionValue");

			PGS_achievementID = CorgiJson.ParseString	(obj, "PGS_achievementID");
			PGS_unlock = CorgiJson.ParseBool			(obj, "PGS_unlock");

			if( CorgiJson.IsValidInt(obj, "rewardStack") ) {
				rewardStack = CorgiJson.ParseInt			(obj, "rewardStack");
			}
			
			return base.Parse(obj);
		}

		/// <summary>
		/// Reads "achievementStepInfo_subject_&lt;code&gt;" from the string table on every access
		/// and falls back to fixed text; this is separate from the stored subjectTitle field.
		/// </summary>
		public string subject {
			get {
				string ret = stringTable.GetString(LangStringType.achievementStepInfo, "subject", code);
				if( ret == null )
					return "Invalid Achievement Subject";
				
				return ret;
			}
		}
		
		public string desc {
			get {
				string ret = stringTable.GetString(LangStringType.achievementStepInfo, "desc", code);
				if( ret == null )
					return "Invalid Achievement Desc";
				
				return ret;
			}
		}
	}


	[ProtoContract]
	[System.SerializableAttribute]
	public class SpecAchievementInfo : StaticSpecData
	{
		[ProtoMember(2)] public string achievementType;
		
		[ProtoMember(3)] public string filterValue;
		
		[ProtoMember(4)] public List<int> stepsList;

		[ProtoMember(5)] public string icon;

		[ProtoMember(6)] public bool visible;
		[ProtoMember(7)] public int  priority;
  
		public SpecAchievementInfo() {
			Category = StaticDataCategory.achievementInfo;
			DataType = StaticDataType.achievementInfo;
		}
		
		/// <summary>
		/// Fields absent from the JSON keep their prior values, except visible, which defaults to
		/// true.
		/// </summary>
		public override bool Parse(JSONObject obj) {
			achievementType = CorgiJson.ParseString		(obj, "achievementType");
			
			filterValue = CorgiJson.ParseString		(obj, "filterValue");
			
			stepsList = CorgiJson.ParseArrayInt		(obj, "steps");

			if( CorgiJson.IsValid(obj, "icon") )
				icon = CorgiJson.ParseString		(obj, "icon");

			if( CorgiJson.IsValid(obj, "visible") )
				visible = CorgiJson.ParseBool		(obj, "visible");
			else
				visible = true;

			if( CorgiJson.IsValid(obj, "priority") )
				priority = CorgiJson.ParseInt		(obj, "priority");

			
			return base.Parse(obj);
		}
	}

	[ProtoContract]
	[Serializable]
	public class SpecModelInfo : StaticSpecData {
		/// <summary>
		/// name has no ProtoMember attribute, so protobuf serialization does not store it and it is
		/// set only by Parse.
		/// </summary>
		public string name;
		
		[ProtoMember(2)]
		public string portraitName;
		
		[ProtoMember(3)]
		public string modelName;

		[ProtoMember(4)]
		public float modelScale;
		
		[ProtoMember(5)]
		public List<string> partName = new List<string>();
		[ProtoMember(6)]
		public float baseDelay = 0f;

		[ProtoMember(7)]
		public string loadingModelName;
		[ProtoMember(8)]
		public string loadingBGName;
		
		public SpecModelInfo() {
			Category = StaticDataCategory.artInfo;
			DataType = StaticDataType.modelInfo;
		}
		
		/// <summary>
		/// Every field is read unconditionally, so absent fields are overwritten with whatever the
		/// CorgiJson parsers return for them.
		/// </summary>
		public override bool Parse(JSONObject obj) {
			name = CorgiJson.ParseString(obj, "name");
			portraitName = CorgiJson.ParseString(obj, "portraitName");
			modelName = CorgiJson.ParseString(obj, "modelName");
			modelScale = (float)CorgiJson.ParseDouble(obj, "modelScale");
			partName = CorgiJson.ParseArrayString(obj, "partName");
			baseDelay = (float)CorgiJson.ParseDouble(obj,"baseDelay");
			loadingModelName = CorgiJson.ParseString(obj, "loadingModelName");
			loadingBGName = CorgiJson.ParseString(obj, "loadingBGName");
			return base.Parse(obj);
		}
	}
}
