/*
 * Scroll inventory item whose name, icon and description come from its "itemInfo" spec, which
 * Load(long) attaches after checking that the code is positive and present in the table. Info is
 * not overridden, so the base returns the plain enum name "Scroll".
 */
using UnityEngine;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class ScrollItem : InventoryItem<SpecItemInfo>
    {
        public ScrollItem()
        {
            _itemType = InventoryItemType.Scroll;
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
            // Only the spec is stored; _code comes from the base JSON Load that runs before this
            // call.
            _spec = spec;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }
    }

}
