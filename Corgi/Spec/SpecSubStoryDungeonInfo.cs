/*
 * Adds preset characters and an opened-episode flag to the dungeon spec, then lets the base
 * dungeon parser read the shared fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[ProtoContract]
	[System.Serializable]
	public class SpecSubStoryDungeonInfo : SpecDungeonInfo {
		
		[ProtoMember(9)]
		public List<int> presetChar = null;
		
		[ProtoMember(10)]
		public bool openedEpisode;
		
		/// <summary>
		/// Runs after the base constructor, so these category and type values replace whatever the
		/// base constructor set.
		/// </summary>
		public SpecSubStoryDungeonInfo() 
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.subStoryDungeonInfo;
		}
		
		public override bool Parse (JSONObject obj)
		{
			if(CorgiJson.IsValid(obj, "presetChar"))
				presetChar = CorgiJson.ParseArrayInt(obj, "presetChar");
		
			if(CorgiJson.IsValidBool(obj, "openedEpisode"))
				openedEpisode = CorgiJson.ParseBool(obj, "openedEpisode");
		
			return base.Parse (obj);
		}
	}
}
