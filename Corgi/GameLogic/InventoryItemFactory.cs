/*
 * Picks one of seventeen item classes from the given InventoryItemType, lets its constructor stamp
 * the type, and passes the server record to that instance's InitObject. On success the loaded
 * instance is returned through the IInventoryItem interface. Material is the one type handled by
 * lookup rather than construction: its code is resolved through the "itemInfo" table to a concrete
 * type, and Create then calls itself with that type. The factory keeps no state, so calls are
 * independent and may come in any order.
 */
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Builds the concrete item class for a type and loads it from a server record. When InitObject
    /// fails, a branch asserts and returns null, so callers must check the result.
    /// </summary>
    public static class InventoryItemFactory
    {
        /// <summary>
        /// itemType is a value parameter, so the Material branch can overwrite it without affecting
        /// the caller. Every branch returns, on success or failure, so a call tries exactly one
        /// class (or, for Material, one lookup and then one class).
        /// </summary>
        public static IInventoryItem Create(InventoryItemType itemType, JSONObject json)
        {
            // Skill scrolls take their spec from "skillScrollInfo", so a code that only exists in
            // "itemInfo" is not enough for this branch.
            if (itemType == InventoryItemType.Skill)
            {
                SkillItem item = new SkillItem();
                // The typed local lets the concrete instance be returned as IInventoryItem without
                // a cast, and the instance is dropped rather than returned when initialisation
                // reports failure.
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Equip)
            {
                // Equip and Jewel (587) are the only types whose items get true from CanFuse.
                EquipItem item = new EquipItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Dust)
            {
                DustItem item = new DustItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Scroll)
            {
                ScrollItem item = new ScrollItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Token)
            {
                TokenItem item = new TokenItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Essence)
            {
                EssenceItem item = new EssenceItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Enhancer)
            {
                EnhancerItem item = new EnhancerItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Summons)
            {
                SummonItem item = new SummonItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Jewel)
            {
                JewelItem item = new JewelItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Luxury)
            {
                LuxuryItem item = new LuxuryItem();
                // A LuxuryItem's per-slot tooltip looks up "luxuryInfo" by the item's _code, which
                // its own Load sets from the code it is given.
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Boost)
            {
                BoostItem item = new BoostItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Stamina)
            {
                StaminaItem item = new StaminaItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.FortuneCoin)
            {
                FortuneCoinItem item = new FortuneCoinItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Relic)
            {
                RelicItem item = new RelicItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.FortuneEquip)
            {
                FortuneEquipItem item = new FortuneEquipItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.SoulStone)
            {
                // Items created here are never sellable, because CanSell rejects the SoulStone
                // type.
                SoulStoneItem item = new SoulStoneItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.SoulPiece)
            {
                SoulPieceItem item = new SoulPieceItem();
                if (!item.InitObject(json))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return item;
            }
            else if (itemType == InventoryItemType.Material)
            {
                // Material has no class of its own. The real type is taken from the item's
                // "itemInfo" row, and the record is built again under that type.
                long itemCode = CorgiJson.ParseLong(json, "itemCode");
                // Unlike the other branches, failures here return null without asserting. A
                // negative code is not retried as a string the way the base load does.
                if (itemCode < 0)
                {
                    // Any negative ParseLong result ends here as null, while a code of zero goes
                    // on to the table lookup.
                    return null;
                }

                // The lookup uses the same table the itemInfo-backed classes read, so the row
                // found here is the one the chosen class will load again.
                SpecItemInfo specItemInfo = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", itemCode);

                if (specItemInfo == null)
                {
                    return null;
                }

                // The row's own itemType chooses the class; for example, a Material record whose
                // row says Jewel comes back as a JewelItem built by the Jewel branch.
                itemType = specItemInfo.itemType;
                // The record is passed on unchanged, so the chosen class reads the same itemCode.
                return InventoryItemFactory.Create(itemType, json);
            }
            
            // A type without a branch asserts and yields null.
            DebugUtils.Assert(false);
            // Reached only for types with no branch above, since every branch returns before this
            // point.
            return null;
        }

    }

}
