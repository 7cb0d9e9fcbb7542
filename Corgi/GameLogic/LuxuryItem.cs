/*
 * Luxury inventory item backed by an "itemInfo" spec for its name, icon, description and selling
 * price. It also has a tooltip that describes its effect for a given equipment slot. Load(long)
 * records both the code and the spec. The slot tooltip then reads the "luxuryInfo" table and the
 * luxuryInfo language strings keyed by that code, so it needs a successful load first.
 */
using UnityEngine;
using System;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{
    public class LuxuryItem : InventoryItem<SpecItemInfo>
    {

        public LuxuryItem()
        {
            _itemType = InventoryItemType.Luxury;        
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
            // The code is kept here because GetTooltipDesc(EquipType) uses it for the luxuryInfo
            // lookups.
            _code = code;
            _spec = spec;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Returns the slot-specific effect text for this luxury item, followed by a newline.
        /// </summary>
        public string GetTooltipDesc(EquipType equipType)
        {
            string desc = string.Empty;
            // The luxuryInfo spec only gates the text: when there is no entry for _code, desc
            // stays empty and the result is just a newline.
            SpecLuxuryInfo specLuxury = (SpecLuxuryInfo)Singleton<CorgiStaticData>.Instance.GetData(
                    "luxuryInfo", _code);

            if (specLuxury != null)
            {
                // Each supported slot maps to a lowercase key, for example EquipType.Weapon reads
                // the luxuryInfo string "weapon" for _code with -1 as the last argument; any other
                // slot value leaves desc empty.
                if (equipType == EquipType.Weapon)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "weapon",
                        _code,
                        -1);
                }
                else if (equipType == EquipType.Armor)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "armor",
                        _code,
                        -1);
                }
                else if (equipType == EquipType.Cloak)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "cloak",
                        _code,
                        -1);
                }
                else if (equipType == EquipType.Helmet)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "helmet",
                        _code,
                        -1);
                }
                else if (equipType == EquipType.Glove)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "glove",
                        _code,
                        -1);
                }
                else if (equipType == EquipType.Boots)
                {
                    desc = Singleton<CorgiStaticStringData>.Instance.GetString(
                        LangStringType.luxuryInfo,
                        "boots",
                        _code,
                        -1);
                }
            }
            // The newline is always appended, so a found armor text T returns T plus "\n" and an
            // unmatched case returns "\n".
            desc += "\n";

            return desc;
        }
    }
}
