/*
 * Describes one step of a guild achievement: its condition values, a category, a guild mark code
 * and whether reaching it is broadcast. Parse fills fields from JSON only for keys that are
 * present and valid. The text properties read the string table on each access instead of storing
 * text. A step shares the guildAchievementInfo table with SpecGuildAchievementInfo but uses the
 * keys stepname, stepdesc and stepinfo, so its entries do not collide with the achievement's name
 * and desc.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildAchievementStepInfo : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public GuildAchievementType achievementType;
		[ProtoBuf.ProtoMember(3)] public string filterValue;
		[ProtoBuf.ProtoMember(4)] public int conditionValue;
		[ProtoBuf.ProtoMember(5)] public List<int> conditionArray;
		[ProtoBuf.ProtoMember(6)] public GuildAchievementCategory category;
		[ProtoBuf.ProtoMember(7)] public long guildMarkCode;
		[ProtoBuf.ProtoMember(8)] public bool broadcastingAchievement;
		[ProtoBuf.ProtoMember(9)] public string broadcastMessageCode;


		public SpecGuildAchievementStepInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildAchievementStepInfo;
		}

		public string name
		{
			get {
				string result = stringTable.GetString(LangStringType.guildAchievementInfo, "stepname", code);
				if (result == null)
					return "john doh";
				return result;
			}
		}

		public string desc
		{
			get {
				string result = stringTable.GetString(LangStringType.guildAchievementInfo, "stepdesc", code);
				if (result == null)
					return "spec's default desc";
				return result;
			}
		}

		/// <summary>
		/// Looks up broadcastMessageCode in the broadcast table instead of using this record's
		/// code. When no entry exists, the placeholder desc text is returned.
		/// </summary>
		public string broadcastMessage
		{
			get {
				string result = stringTable.GetString(LangStringType.broadcast, broadcastMessageCode);
				if (result == null)
					return "spec's default desc";
				return result;
			}
		}

		/// <summary>
		/// Reads the stepinfo key for this code, the third text entry a step keeps in the
		/// achievement table.
		/// </summary>
		public string achievementTypeLang
		{
			get {
				string result = stringTable.GetString(LangStringType.guildAchievementInfo, "stepinfo", code);
				if (result == null)
					return "spec's default desc";
				return result;
			}
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "achievementType"))
			{
				var achievementTypeString = CorgiJson.ParseString(obj, "achievementType");
				achievementType = (GuildAchievementType)CorgiSpecHelper.ParseEnum(typeof(GuildAchievementType), achievementTypeString);
			}
			if (CorgiJson.IsValidString(obj, "filterValue"))
			{
				filterValue = CorgiJson.ParseString(obj, "filterValue");
			}
			if (CorgiJson.IsValidInt(obj, "conditionValue"))
			{
				conditionValue = CorgiJson.ParseInt(obj, "conditionValue");
			}
			if (CorgiJson.IsValid(obj, "conditionArray"))
			{
				conditionArray = CorgiJson.ParseArrayInt(obj, "conditionArray");
			}
			if (CorgiJson.IsValidString(obj, "category"))
			{
				var categoryString = CorgiJson.ParseString(obj, "category");
				// The JSON gives the enum member's name. This lowercase category field is separate
				// from the inherited Category set in the constructor.
				category = (GuildAchievementCategory)CorgiSpecHelper.ParseEnum(typeof(GuildAchievementCategory), categoryString);
			}
			if (CorgiJson.IsValidLong(obj, "guildMarkCode"))
			{
				guildMarkCode = CorgiJson.ParseLong(obj, "guildMarkCode");
			}
			// A missing or non-bool broadcastingAchievement leaves the flag unchanged, which is
			// false on a new instance.
			if (CorgiJson.IsValidBool(obj, "broadcastingAchievement"))
			{
				broadcastingAchievement = CorgiJson.ParseBool(obj, "broadcastingAchievement");
			}
			if (CorgiJson.IsValidString(obj, "broadcastMessageCode"))
			{
				broadcastMessageCode = CorgiJson.ParseString(obj, "broadcastMessageCode");
			}
			// Runs after every field above has been set, and its result is returned.
			return base.Parse(obj);
		}
	}
}
