/*
 * Summon inventory item backed by an "itemInfo" spec for its name, icon, description and selling
 * price. Load(long) validates the code, fetches the spec, and records both the code and the spec.
 * A non-positive code or missing table entry triggers a debug assert and a false result.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class SummonItem : InventoryItem<SpecItemInfo>
    {

        public SummonItem()
        {
            _itemType = InventoryItemType.Summons;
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
                // The enum value is Summons, so the lowercased info key is "summons".
                return Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.itemInfo, 
                    _itemType.ToString().ToLower());
            }
        }

        public int SellingPrice
        {
            get
            {
                return _spec.sellingPrice;
            }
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
            // Storing the code here keeps Code correct even when Load(long) is called directly.
            _code = code;
            _spec = spec;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }

    }

}
