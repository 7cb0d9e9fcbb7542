/*
 * Stores one guild setting as a name/value pair, taken from the first key of the JSON object and
 * that key's integer.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildConfig : StaticSpecData
	{
		[ProtoMember(2)]
		public string name;
		[ProtoMember(3)]
		public int value;

		public SpecGuildConfig()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildConfig;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// The setting name is the object's first key itself. Example: an object whose first
			// key is "k" with value 30 gives name "k" and value 30. An empty object leaves both
			// fields unchanged.
			if (obj.keys.Count > 0)
			{
				name = obj.keys[0];
				value = CorgiJson.ParseInt(obj, name);
			}

			return base.Parse(obj);
		}
	}
}
