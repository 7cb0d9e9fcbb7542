/*
 * Describes a guild language entry. Parse reads contryCode from JSON, and the name property looks
 * up display text in the shared string table.
 */
using System;
using System.Text;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecGuildLanguage : StaticSpecData
	{
        [ProtoMember(2)]
        public string contryCode;


		public SpecGuildLanguage()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildLanguage;
		}

        /// <summary>
        /// Builds the lookup key by appending the inherited code to the prefix; a code of 3 gives
        /// "guildLanguage_name_3". A null lookup returns fixed fallback text.
        /// </summary>
        public string name
        {
            get
            {
                string strName = stringTable.GetString(LangStringType.guildSystem, "guildLanguage_name_" + code);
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

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
            // The JSON key is spelled exactly as the field, "contryCode".
            if (CorgiJson.IsValidString(obj, "contryCode"))         contryCode = CorgiJson.ParseString(obj, "contryCode");
			
			return base.Parse(obj);
		}
	}
}
