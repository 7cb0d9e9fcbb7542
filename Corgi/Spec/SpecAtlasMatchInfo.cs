/*
 * Holds an atlas key, a default atlas name and a list of string lists built from nested JSON
 * arrays, under the art category with the atlas-match type.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecAtlasMatchInfo : StaticSpecData
	{
		public string name;

		[ProtoMember(2)]
		public string atlasKey;

		[ProtoMember(3)]
		public string defaultAtlasName;

		/// <summary>
		/// Created up front so Parse can Add without a null check; Parse only appends, so parsing
		/// twice into one object doubles the entries.
		/// </summary>
		[ProtoMember(4)]
		public NestedList<string> atlasMatchSet = new NestedList<string>();

		public SpecAtlasMatchInfo ()
		{
			this.Category = StaticDataCategory.artInfo;
			this.DataType = StaticDataType.atlasMatchInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			atlasKey = CorgiJson.ParseString(obj, "atlasKey");
			defaultAtlasName = CorgiJson.ParseString(obj, "defaultAtlasName");
			if (CorgiJson.IsValid(obj, "atlasMatchSet")) {
				List<JSONObject> array = CorgiJson.ParseArray(obj, "atlasMatchSet");
				foreach (JSONObject i in array) {
					// Non-array elements are dropped: [["a","b"], 5, ["c"]] yields two inner
					// lists.
					if (i == null || i.type != JSONObject.Type.ARRAY) {
						continue;
					}
					List<string> elements = CorgiJson.ParseArrayString(i);
					this.atlasMatchSet.Add(elements);
				}
			}
			return base.Parse (obj);
		}
	}
}
