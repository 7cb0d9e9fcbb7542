/*
 * Holds a ranking entry's name, ranking string and ranking reward string. Parse reads them from
 * JSON without validity checks and returns base.Parse's result. The record carries the dungeon
 * info category and the ranking data type.
 */
using System;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecRankingInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public	string	name;
		[ProtoMember(3)]
		public	string	ranking;
		[ProtoMember(4)]
        public	string	rankingReward;
		
		public SpecRankingInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.rankingInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			name = CorgiJson.ParseString(obj, "name");			
			ranking = CorgiJson.ParseString(obj, "ranking");
			rankingReward = CorgiJson.ParseString(obj, "rankingReward");
			
			return base.Parse(obj);
		}
	}
}
