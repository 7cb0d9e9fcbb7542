/*
 * Holds a guild policy entry whose only own field is a Name string read from JSON.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildPolicy : StaticSpecData
	{
		[ProtoMember(2)]
		public string Name;

		public SpecGuildPolicy()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildPolicy;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// Name is assigned only when the key holds a valid string, so it stays null on a new
			// object otherwise.
			if (CorgiJson.IsValidString(obj, "Name"))				Name = CorgiJson.ParseString(obj, "Name");

			return base.Parse(obj);
		}
	}
}
