/*
 * Describes a personal guild mission: step values, a GuildPersonalMissionType and a filter string,
 * read from JSON. The name and desc properties fetch text from the guildPersonalMissionInfo string
 * group by this entry's code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildPersonalMissionInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public List<long> steps;
		[ProtoMember(3)]
		public GuildPersonalMissionType missionType;
		[ProtoMember(4)]
		public string filterValue;

		public SpecGuildPersonalMissionInfo()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildPersonalMissionInfo;
		}

		/// <summary>
		/// Looks up "name" for this code. A null result returns fixed fallback text.
		/// </summary>
		public string name {
			get {
				string strName = stringTable.GetString(LangStringType.guildPersonalMissionInfo, "name", code);
				if ( strName == null ) {
					return "john doh";
				} else {
					return strName;
				}
			}
		}
		/// <summary>
		/// Looks up "desc" for this code, with its own fallback text when nothing is found.
		/// </summary>
		public string desc {
			get {
				string strName = stringTable.GetString(LangStringType.guildPersonalMissionInfo, "desc", code);
				if ( strName == null ) {
					return "spec's default desc";
				} else {
					return strName;
				}
			}
		}
		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// An absent steps key leaves the list null on a new object.
			if (CorgiJson.IsValid(obj, "steps"))						steps = CorgiJson.ParseArrayLong(obj, "steps");
			if (CorgiJson.IsValidString(obj, "missionType"))
			{
				string strTemp = CorgiJson.ParseString(obj, "missionType");
				// The type name is converted with CorgiSpecHelper.ParseEnum. Without the key,
				// missionType keeps its default enum value.
				missionType = (GuildPersonalMissionType)CorgiSpecHelper.ParseEnum(typeof(GuildPersonalMissionType), strTemp);
			}
			if (CorgiJson.IsValidString(obj, "filterValue"))			filterValue = CorgiJson.ParseString(obj, "filterValue");


			return base.Parse(obj);
		}
	}
}
