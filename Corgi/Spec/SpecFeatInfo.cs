/*
 * Holds one feat's static definition: its type, broadcast message code, grade, badge and an
 * optional rank limit. Parse fills these from JSON and protobuf serializes them. The text
 * properties look up the feat's name, description and title under the featInfo string category by
 * code. Each lookup falls back to a fixed text when missing. The two log properties wrap name or
 * title in a color marker chosen by grade.
 */
using ProtoBuf;
using System;

namespace Corgi.Spec
{
	[Serializable()]
	[ProtoContract()]
	public class SpecFeatInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public string featType;
		[ProtoMember(3)]
		public string broadcastMessageCode;
		[ProtoMember(4)]
		public int grade;
		[ProtoMember(5)]
		public int badge;
        [ProtoMember(6)]
        public int rankLimit;

        public SpecFeatInfo()
		{
			Category = StaticDataCategory.achievementInfo;
			DataType = StaticDataType.featInfo;
		}
		
		public override bool Parse(JSONObject obj)
		{
			featType = CorgiJson.ParseString(obj, "featType");
			broadcastMessageCode = CorgiJson.ParseString(obj, "broadcastMessageCode");
			grade = CorgiJson.ParseInt(obj, "grade");
			badge = CorgiJson.ParseInt(obj, "badge");

            // rankLimit stays 0 when absent or not an integer.
            if (CorgiJson.IsValidInt(obj, "rankLimit"))
            {
                rankLimit = CorgiJson.ParseInt(obj, "rankLimit");
            }

			return base.Parse(obj);
		}
		
		/// <summary>
		/// Reads the "name" entry, so subject is the feat's display name despite the property name.
		/// </summary>
		public string subject
		{
			get
            {
				string str = stringTable.GetString(LangStringType.featInfo, "name", code);
				if (str == null)
                {
					return "Invalid Feat Name";
				}
				return str;
			}
		}
		
		/// <summary>
		/// Grades 1 through 4 map to white, green, blue and light purple markers. For example,
		/// grade 3 gives BBC_COLOR_BLUE + subject + BBC_COLOR_END. Any other grade returns an empty
		/// string.
		/// </summary>
		public string nameForLog
		{
		    get
		    {
				String nameForLog = "";
	
				if (grade == 1)
				{
					nameForLog = CorgiColor.BBC_COLOR_WHITE + subject + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 2)
				{
					nameForLog = CorgiColor.BBC_COLOR_GREEN + subject + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 3)
				{
					nameForLog = CorgiColor.BBC_COLOR_BLUE + subject + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 4)
				{
					nameForLog = CorgiColor.BBC_COLOR_LIGHT_PURPLE + subject + CorgiColor.BBC_COLOR_END;
				}
				
				return nameForLog;
			}
		}
		
		public string desc
		{
		    get
			{
				string str = stringTable.GetString(LangStringType.featInfo, "desc", code);
				if (str == null)
                {
					return "Invalid Feat Desc";
				}
				return str;
			}
	    }
	
		public string title
		{
			get
            {
				string str = stringTable.GetString(LangStringType.featInfo, "title", code);
				if (str == null)
                {
					return "Invalid Feat Title";
				}
				return str;
			}
	    }
		
		/// <summary>
		/// Uses the same grade-to-color mapping as nameForLog but wraps title instead of subject.
		/// </summary>
		public string titleForLog
		{
		    get
		    {
				String nameForLog = "";
	
				if (grade == 1)
				{
					nameForLog = CorgiColor.BBC_COLOR_WHITE + title + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 2)
				{
					nameForLog = CorgiColor.BBC_COLOR_GREEN + title + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 3)
				{
					nameForLog = CorgiColor.BBC_COLOR_BLUE + title + CorgiColor.BBC_COLOR_END;
				}
				else if (grade == 4)
				{
					nameForLog = CorgiColor.BBC_COLOR_LIGHT_PURPLE + title + CorgiColor.BBC_COLOR_END;
				}
				
				return nameForLog;
			}
		}
	}

}
