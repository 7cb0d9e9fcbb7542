/*
 * Integer codes for twenty sub types, namely weapon kinds, armor and firearms. Common is zero, so
 * default(EquipSubType) and any unset field of this type hold Common.
 */
namespace Corgi
{
    public enum EquipSubType
    {

        Common = 0,
        Weapon = 1,
        Sword = 2,
        Knife = 3,
        Gun = 4,
        DualSword = 5,
        DoubleEdge = 6,
        Spear = 7,
        DualSpear = 8,
        TwoHandSword = 9,
        Hammer = 10,
        Stick = 11,
        Mace = 12,
        Crossbow = 13,
        Bow = 14,
        Armor = 15,
        Handgun = 16,
        Rifle = 17,
        AssaultRifle = 18,
        Shotgun = 19
    }
}
