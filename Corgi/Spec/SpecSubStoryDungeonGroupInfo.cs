/*
 * Groups sub-story dungeon codes with a key character code, an opened-contents flag and an icon
 * name, all read from one JSON row.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[ProtoContract]
	[System.Serializable]
	public class SpecSubStoryDungeonGroupInfo : StaticSpecData {

		[ProtoMember(2)]
		public List<long> dungeonCodeList = null;
		[ProtoMember(3)]
		public int keyCharacterCode;
		[ProtoMember(4)]
		public bool openedContents;
		[ProtoMember(5)]
		public string iconName;
		
		public SpecSubStoryDungeonGroupInfo() 
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.subStoryDungeonGroupInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			// Read from the dungeon key without a validity check, unlike the optional fields after
			// it.
			dungeonCodeList = CorgiJson.ParseArrayLong(obj, "dungeon");
            
            if (CorgiJson.IsValidInt(obj, "keyCharacterCode"))
                keyCharacterCode = CorgiJson.ParseInt(obj, "keyCharacterCode");

			if(CorgiJson.IsValidBool(obj, "openedContents"))
                openedContents = CorgiJson.ParseBool(obj, "openedContents");
			
			// The sheet key is icon; iconName stays null when that key is missing.
			if(CorgiJson.IsValidString(obj, "icon"))	
				iconName = CorgiJson.ParseString(obj, "icon");		

			return base.Parse (obj);
		}
	}
}
