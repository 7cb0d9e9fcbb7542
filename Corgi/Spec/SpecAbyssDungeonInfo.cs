/*
 * Holds an abyss dungeon entry: a list of long stage values read from JSON, plus a name property
 * that returns fixed text.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecAbyssDungeonInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public List<long> stages;

		public SpecAbyssDungeonInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.abyssDungeonInfo;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// No IsValid check comes first, so this key is always parsed, whatever CorgiJson
			// returns for a missing key.
			stages = CorgiJson.ParseArrayLong(obj, "stages");

			return base.Parse(obj);
		}

		/// <summary>
		/// Always returns the same literal and reads no field.
		/// </summary>
		public string name {
			get {
				return "Invalid Dungeon Name";
			}
		}
	}
}
