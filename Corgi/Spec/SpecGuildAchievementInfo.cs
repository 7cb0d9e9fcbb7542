/*
 * Describes a guild achievement: its step list, its type and a filter string, read from JSON and
 * serialized with protobuf-net. The name and description are looked up in the guildAchievementInfo
 * string table under this record's code. When the table has no entry, fixed placeholder text is
 * returned instead.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildAchievementInfo : StaticSpecData
	{
		/// <summary>
		/// Step codes, kept as ParseArrayLong returns them. This stays null on a new instance whose
		/// JSON has no steps key.
		/// </summary>
		[ProtoBuf.ProtoMember(2)] public List<long> steps;
		[ProtoBuf.ProtoMember(3)] public GuildAchievementType achievementType;
		[ProtoBuf.ProtoMember(4)] public string filterValue;

		public SpecGuildAchievementInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildAchievementInfo;
		}

		public string name
		{
			get {
				string result = stringTable.GetString(LangStringType.guildAchievementInfo, "name", code);
				if (result == null)
					return "john doh";
				return result;
			}
		}

		public string desc
		{
			get {
				string result = stringTable.GetString(LangStringType.guildAchievementInfo, "desc", code);
				if (result == null)
					return "spec's default desc";
				return result;
			}
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValid(obj, "steps"))
			{
				steps = CorgiJson.ParseArrayLong(obj, "steps");
			}
			if (CorgiJson.IsValidString(obj, "achievementType"))
			{
				var achievementTypeString = CorgiJson.ParseString(obj, "achievementType");
				// The JSON gives the enum member's name, which ParseEnum converts and the cast
				// turns into GuildAchievementType.
				achievementType = (GuildAchievementType)CorgiSpecHelper.ParseEnum(typeof(GuildAchievementType), achievementTypeString);
			}
			if (CorgiJson.IsValidString(obj, "filterValue"))
			{
				filterValue = CorgiJson.ParseString(obj, "filterValue");
			}
			return base.Parse(obj);
		}
	}
}
