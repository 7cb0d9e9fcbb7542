/*
 * Stores a chapter title entry: the list of dungeon codes read from the JSON key "currentDungeon".
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec {
	[Serializable]
	[ProtoContract]
	public class SpecChapterTitleInfo : StaticSpecData {
		/// <summary>
		/// Starts empty rather than null, so readers get an empty list when the key is absent.
		/// </summary>
		[ProtoMember(2)]
		public List<long> listCurrentDungeonCode = new List<long>();
		
		public SpecChapterTitleInfo() {
			Category = StaticDataCategory.chapterTitleInfo;
			DataType = StaticDataType.chapterTitleInfo;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj) {
			if ( CorgiJson.IsValid( obj, "currentDungeon" ) ) {
				// The JSON key is "currentDungeon", not the field name.
				listCurrentDungeonCode = CorgiJson.ParseArrayLong(obj, "currentDungeon");
			}
			
			return base.Parse(obj);
		}
	}
}
