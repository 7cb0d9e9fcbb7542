/*
 * Holds one entry of type string and object id under the charInfo category with noCode set. Parse
 * reads both keys and returns the base parse result.
 */
using ProtoBuf;
using System;

namespace Corgi.Spec
{
    [Serializable()]
    [ProtoContract()]
    public class SpecInitInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string objectType;
        [ProtoMember(3)]
        public long objectId;

        public SpecInitInfo()
        {
            Category = StaticDataCategory.charInfo;
            DataType = StaticDataType.initInfo;
            noCode = true;
        }

        public override bool Parse(JSONObject obj)
        {
            objectType = CorgiJson.ParseString(obj, "objectType");
            // Read through ParseInt and widened into the long field.
            objectId = CorgiJson.ParseInt(obj, "objectId");

            return base.Parse(obj);
        }
    }

}
