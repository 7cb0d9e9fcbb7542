/*
 * Holds two smelting numbers, a dust count modifier and a dust ratio. They are parsed from JSON as
 * doubles and stored as floats for protobuf-net serialization.
 */
using System;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoBuf.ProtoContract()]
    public class SpecSmeltInfo : StaticSpecData
    {
        [ProtoBuf.ProtoMember(2)] public float dustCountModifier;
        [ProtoBuf.ProtoMember(3)] public float dustRatio;

        public SpecSmeltInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.smeltInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValidDouble(obj, "dustCountModifier"))
            {
                // The cast drops precision, so 0.3 is stored as about 0.30000001.
                dustCountModifier = (float)CorgiJson.ParseDouble(obj, "dustCountModifier");
            }
            if (CorgiJson.IsValidDouble(obj, "dustRatio"))
            {
                dustRatio = (float)CorgiJson.ParseDouble(obj, "dustRatio");
            }

            // Runs after both fields have been set.
            return base.Parse(obj);
        }
    }
}
