/*
 * Generic base for inventory items backed by a static spec of type T. Subclasses set _itemType in
 * their constructors and override the display properties and Load(long). Load(JSONObject) parses
 * the shared save fields (code, id, lock flag, stack count, creation time), clears the new flag,
 * and then calls the virtual Load(long) so the subclass can attach its spec. Tooltip methods
 * return the display properties by default, and these return placeholder text until they are
 * overridden.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{

    public class InventoryItem<T> : GameObject<T>, IInventoryItem where T : IStaticSpecData, new()
    {
        protected InventoryItemType     _itemType;
        protected long                  _code;
        protected bool                  _locked;
        protected bool                  _new;
        /// <summary>
        /// The stack count defaults to 1 and is replaced only when the save data has a valid
        /// "stack" integer.
        /// </summary>
        protected int                   _curStack = 1;
        /// <summary>
        /// Creation time in DateTime ticks; it stays 0 when the save data has no "ct" field.
        /// </summary>
        protected long                  _ctTicks;

        public InventoryItem()
        {

        }

        long IInventoryItem.Code
        {
            get { return _code; }
        }
        
        bool IInventoryItem.InitObject(JSONObject json)
        {
            return InitObject(json);
        }
        
        public InventoryItemType ItemType
        {
            get {
                return _itemType;
            }
        }

        public int CurStack
        {
            get { return _curStack; }
            set { _curStack = value; }
        }

        public bool IsLocked
        {
            get
            {
                return _locked;
            }
        }

        public bool IsNew
        {
            get { return _new; }
            set { _new = value; }
        }

        public long Ct
        {
            get { return _ctTicks; }
        }

        public virtual string Name
        {
            get
            {
                return "default name";
            }
        }

        public virtual string IconName
        {
            get
            {
                return "defaultIcon";
            }
        }

        public virtual string Desc
        {
            get
            {
                return "defaultDesc";
            }
        }

        public virtual string Info
        {
            get
            {
                return _itemType.ToString();
            }
        }


        public virtual bool IsBetter(CharacterItem charInst, IInventoryItem item)
        {
            return false;
        }


        override public bool Load(JSONObject json)
        {
            _code = CorgiJson.ParseLong(json, "itemCode");

            // A negative parsed code falls back to reading "itemCode" as a string; int.Parse
            // throws on non-numeric text or on values outside the int range.
            if (_code < 0)
            {
                string code = CorgiJson.ParseString(json, "itemCode");
                _code = int.Parse(code);
            }

            _id = CorgiJson.ParseString(json, "itemId");
            if (CorgiJson.IsValidInt(json, "locked"))
            {
                int lv = CorgiJson.ParseInt(json, "locked");
                // Only the value 1 locks the item; any other valid integer unlocks it, and a
                // missing field leaves the lock state as it was.
                if (lv == 1)
                {
                    _locked = true;
                }
                else
                {
                    _locked = false;
                }
            }
            
            if (CorgiJson.IsValidInt(json, "stack"))
            {
                _curStack = CorgiJson.ParseInt(json, "stack");
            }

            if (CorgiJson.IsValid(json, "ct"))
            {
                string ct = CorgiJson.ParseString(json, "ct");
                // DateTime.Parse throws FormatException when the text is not a recognizable date.
                _ctTicks = DateTime.Parse(ct).Ticks;
            }

            _new = false;

            // Dispatches to the subclass's Load(long), and its result becomes the result of the
            // whole load.
            return Load(_code);
        }


        public bool CanFuse()
        {
            // Only Equip and Jewel items can be fused.
            if (_itemType != InventoryItemType.Equip && _itemType != InventoryItemType.Jewel)
            {
                return false;
            }

            return true;
        }


        public bool CanSell()
        {
            // Soul stones are the only item type that cannot be sold.
            if (_itemType == InventoryItemType.SoulStone)
            {
                return false;
            }

            return true;
        }

        public virtual string GetTooltipTitle()
        {
            return Name;
        }

        public virtual string GetTooltipInfo()
        {
            return Info;
        }

        public virtual string GetTooltipDesc()
        {
            return Desc;
        }

        public virtual string GetTooltipDesc(CharacterItem charInst)
        {
            return Desc;
        }
    }

}
