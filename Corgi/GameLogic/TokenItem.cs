/*
 * Token inventory item that reads its name, icon, description and selling price from the
 * "itemInfo" spec for its code. The base JSON Load reaches Load(long) after parsing the save
 * fields. That method asserts in debug and returns false for a code of zero or less or a code with
 * no table entry.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class TokenItem : InventoryItem<SpecItemInfo>
    {

        public TokenItem()
        {
            _itemType = InventoryItemType.Token;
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
                // The info text key is "token", the lowercased enum name.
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
            // Only the spec is assigned; _code keeps the value the base JSON Load parsed.
            _spec = spec;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }
    }

}
