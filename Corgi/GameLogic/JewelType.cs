namespace Corgi.GameLogic
{
    /// <summary>
    /// The equip slots that hold a jewel, in EquipList order; Count is their number.
    /// </summary>
    public enum JewelType
    {
        Weapon,
        Armor,
        Cloak,
        Trinket,
        Helmet,
        Glove,
        Boots,
        Count
    }
}
