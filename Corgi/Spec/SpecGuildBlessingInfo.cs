/*
 * Marks a blessing as a guild blessing. It keeps every field and the parse of SpecBlessingInfo,
 * and changes only its data type and the string table that its name and description come from.
 */
using System;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoBuf.ProtoContract()]
    public class SpecGuildBlessingInfo : SpecBlessingInfo
    {

        /// <summary>
        /// The base constructor runs first and sets blessingInfo; this constructor then overwrites
        /// DataType with guildBlessingInfo.
        /// </summary>
        public SpecGuildBlessingInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.guildBlessingInfo;
        }

        public override string name
        {
            get
            {
                string result = stringTable.GetString(LangStringType.guildBlessingInfo, "name", code);
                if (result == null)
                    return "john doh";
                return result;
            }
        }

        public override string desc
        {
            get
            {
                string result = stringTable.GetString(LangStringType.guildBlessingInfo, "desc", code);
                if (result == null)
                    return "spec's default desc";
                return result;
            }
        }

        /// <summary>
        /// Adds nothing of its own: it passes straight to SpecBlessingInfo.Parse, which reads all
        /// the blessing fields.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {

            return base.Parse(obj);
        }
    }
}
