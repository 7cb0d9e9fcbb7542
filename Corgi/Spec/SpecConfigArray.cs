/*
 * Reads one config row whose single key names an array of long values, with noCode set so no
 * numeric code identifies the row.
 */
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// Config Info
	/// </summary>
    [ProtoContract]
    [System.Serializable]
    public class SpecConfigArray : StaticSpecData {
        [ProtoMember(2)]
        public string name;

        [ProtoMember(3)]
        public long[] value = null;

        public SpecConfigArray() : base() {
            Category = StaticDataCategory.configInfo;
            DataType = StaticDataType.configinfoArray;
            noCode = true;
        }

        public override bool Parse(JSONObject obj) {
            // Only the first key counts: its name becomes name and its array becomes value, and an
            // object with no keys leaves both null.
            if (obj.keys.Count > 0)
            {
                name = obj.keys[0];
                value = CorgiJson.ParseArrayLong(obj, name).ToArray();
            }
            return base.Parse(obj);
        }
    }
}
