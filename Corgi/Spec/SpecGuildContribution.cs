/*
 * Holds one guild contribution level: its contribution points and the guild level at which a
 * benefit opens. The values are read from JSON when present and valid, and serialized with
 * protobuf-net.
 */
using System;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildContribution : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public int level;
		/// <summary>
		/// A long, so point values beyond the int range are kept intact.
		/// </summary>
		[ProtoBuf.ProtoMember(3)] public long contributePoint;
		[ProtoBuf.ProtoMember(4)] public int benefitOpenGuildLevel;

		public SpecGuildContribution()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildContribution;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "level"))
			{
				level = CorgiJson.ParseInt(obj, "level");
			}

			if (CorgiJson.IsValidLong(obj, "contributePoint"))
			{
				contributePoint = CorgiJson.ParseLong(obj, "contributePoint");
			}

			if (CorgiJson.IsValidInt(obj, "benefitOpenGuildLevel"))
			{
				benefitOpenGuildLevel = CorgiJson.ParseInt(obj, "benefitOpenGuildLevel");
			}

			// Runs after the three fields above have been set.
			return base.Parse(obj);
		}
	}
}
