/*
 * Describes a guild raid group: a list of long dungeon values, recommended level and CS, a texture
 * name, priority, tier and tier icon, read from JSON. The name and desc properties fetch text from
 * the guildRaidGroup string group by this entry's code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;


namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildRaidGroup : StaticSpecData
	{
        /// <summary>
        /// dungeon holds long values and stays null on a new object when the JSON has no valid
        /// "dungeon" key.
        /// </summary>
        [ProtoMember(2)]
        public List<Int64> dungeon;
        [ProtoMember(3)]
        public int recommendedLevel;
        [ProtoMember(4)]
        public int recommendedCS;
        [ProtoMember(5)]
        public string representTexture;
        [ProtoMember(6)]
        public int priority;
        [ProtoMember(7)]
        public int tier;
		[ProtoMember(8)]
		public string tierIcon;
		

		public SpecGuildRaidGroup()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildRaidGroup;
		}

		/// <summary>
		/// Looks up "name" for this code in guildRaidGroup. A null result returns fixed fallback
		/// text.
		/// </summary>
		public string name
		{
			get
			{
				string strName = stringTable.GetString(LangStringType.guildRaidGroup, "name", code);
				if (strName == null)
				{
					return "john doh";
				}
				else
				{
					return strName;
				}
			}
		}
		/// <summary>
		/// Looks up "desc" for this code in guildRaidGroup, with a separate fallback when nothing
		/// is found.
		/// </summary>
		public string desc
		{
			get
			{
				string strName = stringTable.GetString(LangStringType.guildRaidGroup, "desc", code);
				if (strName == null)
				{
					return "spec's default desc";
				}
				else
				{
					return strName;
				}
			}
		}
		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
            // Each field below is copied only when its key validates. Otherwise ints stay 0 and
            // strings or lists stay null on a new object.
            if (CorgiJson.IsValid(obj, "dungeon"))
            {
                dungeon = CorgiJson.ParseArrayLong(obj, "dungeon");
            }
            if (CorgiJson.IsValidInt(obj, "recommendedLevel"))                  recommendedLevel = CorgiJson.ParseInt(obj, "recommendedLevel");
            if (CorgiJson.IsValidInt(obj, "recommendedCS"))                     recommendedCS = CorgiJson.ParseInt(obj, "recommendedCS");
            if (CorgiJson.IsValidString(obj, "representTexture"))               representTexture = CorgiJson.ParseString(obj, "representTexture");
            if (CorgiJson.IsValidInt(obj, "priority"))                          priority = CorgiJson.ParseInt(obj, "priority");
			if (CorgiJson.IsValidInt(obj, "tier"))								tier = CorgiJson.ParseInt(obj, "tier");
			// tierIcon is checked with the general IsValid rather than IsValidString before being
			// read as a string.
			if (CorgiJson.IsValid(obj, "tierIcon"))								tierIcon = CorgiJson.ParseString(obj, "tierIcon");
			
			return base.Parse(obj);
		}
	}
}
