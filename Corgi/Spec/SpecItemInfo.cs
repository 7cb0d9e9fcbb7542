/*
 * Holds one inventory item's static definition: icon, stack size, item type, selling price and an
 * optional grade. Parse fills these from JSON and protobuf serializes them. The name and desc
 * properties look up localized text by code under the itemInfo category. Each returns a fixed
 * placeholder when the table has no entry.
 */
using ProtoBuf;
using System;

namespace Corgi.Spec
{
    [Serializable()]
    [ProtoContract()]
    public class SpecItemInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string iconName;
        [ProtoMember(3)]
        public int stackCount;
        [ProtoMember(4)]
        public InventoryItemType itemType;
        [ProtoMember(5)]
        public int sellingPrice;
        [ProtoMember(6)]
        public EquipGrade grade;

        public SpecItemInfo()
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.itemInfo;
        }
        
        public override bool Parse(JSONObject obj)
        {
            iconName = CorgiJson.ParseString(obj, "iconName");
            stackCount = CorgiJson.ParseInt(obj, "stackCount");
            // The item type arrives as text and is mapped onto InventoryItemType by name.
            itemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(obj, "itemType"));
            sellingPrice = CorgiJson.ParseInt(obj, "sellingPrice");
            // grade is optional and keeps its default EquipGrade value when the key is not a valid
            // string.
            if(CorgiJson.IsValidString(obj, "grade")) grade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), CorgiJson.ParseString(obj, "grade"));
            return base.Parse(obj);
        }
        
        public string name
        {
            get {
                // A missing entry returns the fixed placeholder text below instead of null.
                string str = stringTable.GetString(LangStringType.itemInfo, "name", code);
                if (str == null)
                {
                    return "john doh";
                }

                return str;
            }
        }
        
        public string desc
        {
            get {
                // Same lookup as name, but reads the "desc" entry.
                string str = stringTable.GetString(LangStringType.itemInfo, "desc", code);
                if (str == null)
                {
                    return "spec's default desc";
                }

                return str;
            }
        }
    }

}
