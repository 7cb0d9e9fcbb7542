/*
 * Holds one soul stone stack row: a level, a stack count, a cost and a type string, read from JSON
 * and serialized with protobuf-net. Every key is checked with the untyped IsValid before
 * conversion. An absent key leaves its field as it was, which is zero or null on a new instance.
 */
using System;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoBuf.ProtoContract()]
    public class SpecSoulStoneStackCountInfo : StaticSpecData
    {
        [ProtoBuf.ProtoMember(2)] public int level;
        [ProtoBuf.ProtoMember(3)] public int stackCount;
        [ProtoBuf.ProtoMember(4)] public int cost;
        [ProtoBuf.ProtoMember(5)] public string type;

        public SpecSoulStoneStackCountInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.soulStoneStackCountInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValid(obj, "level"))
            {
                level = CorgiJson.ParseInt(obj, "level");
            }
            if (CorgiJson.IsValid(obj, "stackCount"))
            {
                stackCount = CorgiJson.ParseInt(obj, "stackCount");
            }
            if (CorgiJson.IsValid(obj, "cost"))
            {
                cost = CorgiJson.ParseInt(obj, "cost");
            }
            if (CorgiJson.IsValid(obj, "type"))
            {
                type = CorgiJson.ParseString(obj, "type");
            }
            // The base parse runs after these four fields have been set, and its result is
            // returned.
            return base.Parse(obj);
        }       
    }
}
