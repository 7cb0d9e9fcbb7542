/*
 * Holds a scroll synthesis rule for one scroll grade and type: groups of codes that can be
 * combined, the scroll count and the synthesis cost. Parse reads the scalars without checks and
 * appends each array entry of "synthesis" as one group.
 */
using System;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecScrollSynthesisInfo : StaticSpecData
    {
		[ProtoMember(2)]
		public	int				scrollGrade;
		[ProtoMember(3)]
		public	string			type;
		[ProtoMember(4)]
		public	NestedList<long>	synthesisList = new NestedList<long>();
		[ProtoMember(5)]
		public	int				scrollCount;
		[ProtoMember(6)]
		public	int				synthesisCost;

        public	SpecScrollSynthesisInfo()
        {
            Category = StaticDataCategory.skillInfo;
            DataType = StaticDataType.scrollSynthesis;	
        }

		public override bool Parse(JSONObject obj)
		{
			scrollGrade		= CorgiJson.ParseInt(obj, "scrollGrade");
			type			= CorgiJson.ParseString(obj, "type");
			
			var synthesis	= CorgiJson.ParseArray(obj, "synthesis");
			foreach( var e  in synthesis)
			{
				// Non-array and null entries are dropped, so this loop never adds a group built
				// from a single bare code.
				if( e == null || e.type != JSONObject.Type.ARRAY)
					continue;
				
				var synthesisListInst = CorgiJson.ParseArrayLong(e);
				this.synthesisList.Add(synthesisListInst);
			}

			scrollCount		= CorgiJson.ParseInt(obj, "scrollCount");
			synthesisCost	= CorgiJson.ParseInt(obj, "synthesisCost");			
			
			return base.Parse(obj);
		}
    }
}
