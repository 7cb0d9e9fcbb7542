/*
 * Fortune equipment inventory item that reads its display name, icon, description and selling
 * price from the "itemInfo" spec for its code. Load(long) validates the code, fetches the spec and
 * records both the code and the spec. The base JSON Load reaches Load(long) after parsing the save
 * fields, and a failed lookup asserts in debug and returns false.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class FortuneEquipItem : InventoryItem<SpecItemInfo>
    {
        public FortuneEquipItem()
        {
            _itemType = InventoryItemType.FortuneEquip;
        }
        
        public override string Name
        {
            get 
            {
                return _spec.name;
            }
        }

        public override string IconName
        {
            get
            {
                return _spec.iconName;
            }
        }

        public override string Desc
        {
            get 
            {
                return _spec.desc;
            }
        }

        public override string Info
        {
            get
            {
                // This info lookup passes the enum name unchanged, "FortuneEquip", rather than a
                // lowercased key.
                return Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.itemInfo, 
                    _itemType.ToString());
            }
        }

        public int SellingPrice
        {
            get
            {
                return _spec.sellingPrice;
            }
        }

        override public bool InitState()
        {
            return true;
        }

        override public bool Load(long code)
        {
            if (code <= 0)
            {
                DebugUtils.Assert(false);
                return false;
            }
            SpecItemInfo spec = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", code);
            if (spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }
            // Storing the code here means Code is correct even when Load(long) is called directly
            // instead of through the JSON load.
            _code = code;
            _spec = spec;
            return true;
        }
    }

}
