/*
 * Jewel inventory item backed by an "itemInfo" spec for its name, icon, description and selling
 * price. It is one of the two item types for which the base CanFuse returns true. Load(long) is
 * called by the base JSON load once the code has been parsed. It rejects codes of zero or less and
 * codes missing from the table with a debug assert and a false result.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class JewelItem : InventoryItem<SpecItemInfo>
    {

        public JewelItem()
        {
            _itemType = InventoryItemType.Jewel;        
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
                // The info string key is "jewel", the lowercased enum name.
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
            // Both the code and the spec are recorded, so Code is valid even when Load(long) is
            // called without JSON.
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
