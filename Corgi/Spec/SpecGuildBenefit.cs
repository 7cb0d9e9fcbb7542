/*
 * Describes one level of a guild benefit: a base benefit code, its level, the guild level it
 * requires, its type and a condition value. Parse reads these from JSON when they are present and
 * valid. name and desc look up the guildBenefit string table by this record's code and fall back
 * to placeholders.
 */
using System;

namespace Corgi.Spec
{	
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildBenefit : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public long baseBenefitCode;
		[ProtoBuf.ProtoMember(3)] public int benefitLevel;
		[ProtoBuf.ProtoMember(4)] public int requestGuildLevel;
		[ProtoBuf.ProtoMember(5)] public GuildBenefitType benefitType;
		/// <summary>
		/// Stored as a float although it is parsed as a double, so a value such as 0.1 is rounded
		/// to the nearest float, about 0.10000000149.
		/// </summary>
		[ProtoBuf.ProtoMember(6)] public float conditionValue;

		public SpecGuildBenefit()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildBenefit;
		}

		public string name
		{ 
			get 
			{
				string result =stringTable.GetString(LangStringType.guildBenefit, "name", code);
				if (result == null)
					return "john doh";
				return result;
			}    
		}

		public string desc
		{
			get 
			{
				string result =stringTable.GetString(LangStringType.guildBenefit, "desc", code);
				if (result == null)
					return "spec's default desc";
				return result;            
			}
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidLong(obj, "baseBenefitCode"))
			{
				baseBenefitCode = CorgiJson.ParseLong(obj, "baseBenefitCode");
			}

			if (CorgiJson.IsValidInt(obj, "benefitLevel"))
			{
				benefitLevel = CorgiJson.ParseInt(obj, "benefitLevel");
			}

			if (CorgiJson.IsValidInt(obj, "requestGuildLevel"))
			{
				requestGuildLevel = CorgiJson.ParseInt(obj, "requestGuildLevel");
			}

			if (CorgiJson.IsValidString(obj, "benefitType"))
			{
				var benefitTypeString = CorgiJson.ParseString(obj, "benefitType");
				// The JSON gives the enum member's name. ParseEnum's result is cast to
				// GuildBenefitType.
				benefitType = (GuildBenefitType)CorgiSpecHelper.ParseEnum(typeof(GuildBenefitType), benefitTypeString);
			}

			if (CorgiJson.IsValidDouble(obj, "conditionValue"))
			{
				conditionValue = (float)CorgiJson.ParseDouble(obj, "conditionValue");
			}
			// Runs after the fields above have been set, and its result is returned.
			return base.Parse(obj);
		}
	}
}
