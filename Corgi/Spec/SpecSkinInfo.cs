/*
 * Describes a skin offered in the shop: character and skin codes, a gold price, a package code, a
 * sale flag and an inventory count. The data is read from JSON and serialized with protobuf-net.
 * Only name is looked up, in the skinInfo string table by this record's code. There is no desc
 * property.
 */
using System;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoBuf.ProtoContract()]
    public class SpecSkinInfo : StaticSpecData
    {
        [ProtoBuf.ProtoMember(2)] public long characterCode;
        [ProtoBuf.ProtoMember(3)] public long skinCode;
        [ProtoBuf.ProtoMember(4)] public int goldAmount;
        /// <summary>
        /// Tags 5 and 6 are not used. protobuf-net matches stored data by tag, so the existing
        /// numbers must keep their meaning.
        /// </summary>
        [ProtoBuf.ProtoMember(7)] public long packageCode;
        [ProtoBuf.ProtoMember(8)] public bool onSale;
        [ProtoBuf.ProtoMember(9)] public int inventoryAdded;

        public SpecSkinInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.skinInfo;
        }

        public string name
        { 
            get 
            {
                string result =stringTable.GetString(LangStringType.skinInfo, "name", code);
                if (result == null)
                    return "john doh";
                return result;
            }    
        }

        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValidLong(obj, "characterCode"))
            {
                characterCode = CorgiJson.ParseLong(obj, "characterCode");
            }
            // Reads the all-lowercase key skincode into skinCode, and the key must match exactly.
            if (CorgiJson.IsValidLong(obj, "skincode"))
            {
                skinCode = CorgiJson.ParseLong(obj, "skincode");
            }
            if (CorgiJson.IsValidInt(obj, "goldAmount"))
            {
                goldAmount = CorgiJson.ParseInt(obj, "goldAmount");
            }
            if (CorgiJson.IsValidLong(obj, "packageCode"))
            {
                packageCode = CorgiJson.ParseLong(obj, "packageCode");
            }
            // A missing or non-bool onSale leaves the flag unchanged, which is false on a new
            // instance.
            if (CorgiJson.IsValidBool(obj, "onSale"))
            {
                onSale = CorgiJson.ParseBool(obj, "onSale");
            }
            if (CorgiJson.IsValidInt(obj, "inventoryAdded"))
            {
                inventoryAdded = CorgiJson.ParseInt(obj, "inventoryAdded");
            }
            

            // Runs after every field above has been set, and its result is returned as is.
            return base.Parse(obj);
        }
    }
}
