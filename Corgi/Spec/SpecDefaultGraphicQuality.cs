/*
 * Pairs a device model string with a graphic quality level, both read from JSON only when the
 * values validate.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecDefaultGraphicQuality : StaticSpecData
	{
		/// <summary>
		/// These initializers stay in place when the JSON lacks the key or fails the string/int
		/// check.
		/// </summary>
		[ProtoMember(2)]
		public string deviceModel = "Unknown";
		[ProtoMember(3)]
		public int graphicQuality = -1;

		public SpecDefaultGraphicQuality()
		{
			Category = StaticDataCategory.defaultGraphicQuality;
			DataType = StaticDataType.defaultGraphicQuality;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "deviceModel"))
			{
				deviceModel = CorgiJson.ParseString(obj, "deviceModel");
			}

			if (CorgiJson.IsValidInt(obj, "graphicQuality"))
			{
				graphicQuality = CorgiJson.ParseInt(obj, "graphicQuality");
			}

			return base.Parse(obj);
		}
	}
}
