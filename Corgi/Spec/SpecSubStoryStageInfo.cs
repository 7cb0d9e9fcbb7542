/*
 * Adds a presetProb list to the stage spec; the base SpecStageInfo constructor and Parse still
 * run, and this constructor overwrites the stage data type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{	
	[ProtoContract]
	[System.Serializable]
	public class SpecSubStoryStageInfo : SpecStageInfo 
	{
		
		[ProtoMember(9)]
		public List<int> presetProb = null;
	
		public SpecSubStoryStageInfo() 
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.subStoryStageInfo;
		}
		
		public override bool Parse (JSONObject obj)
		{			
			if(CorgiJson.IsValid(obj, "presetProb"))
			{
				presetProb = CorgiJson.ParseArrayInt(obj, "presetProb");
			}

			return base.Parse (obj);
		}
	}
}
