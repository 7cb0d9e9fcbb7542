/*
 * Holds one guild level's row: its experience value, its member and officer counts, and the
 * benefit codes it permits. The row is read from JSON and serialized with protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildEXP : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public int level;
		/// <summary>
		/// Stored as an int, so values must fit in 32 bits.
		/// </summary>
		[ProtoBuf.ProtoMember(3)] public int exp;
		[ProtoBuf.ProtoMember(4)] public int memberCount;
		[ProtoBuf.ProtoMember(5)] public int officerCount;
		[ProtoBuf.ProtoMember(6)] public List<long> permissionBenefitCode;
        
		public SpecGuildEXP()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildEXP;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "level"))
			{
				level = CorgiJson.ParseInt(obj, "level");
			}

			if (CorgiJson.IsValidInt(obj, "exp"))
			{
				exp = CorgiJson.ParseInt(obj, "exp");
			}
            
			if (CorgiJson.IsValidInt(obj, "memberCount"))
			{
				memberCount = CorgiJson.ParseInt(obj, "memberCount");
			}

			if (CorgiJson.IsValidInt(obj, "officerCount"))
			{
				officerCount = CorgiJson.ParseInt(obj, "officerCount");
			}

			// Reset to an empty list before the check, so a row without permissionBenefitCode
			// gives an empty list, not null and not a value from an earlier parse.
			permissionBenefitCode = new List<long>();
			if (CorgiJson.IsValid(obj, "permissionBenefitCode"))
			{
				permissionBenefitCode = CorgiJson.ParseArrayLong(obj, "permissionBenefitCode");
			}

			// Runs after every field above has been set, and its result is returned.
			return base.Parse(obj);
		}
	}
}
