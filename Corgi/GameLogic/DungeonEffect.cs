namespace Corgi.GameLogic
{
    /// <summary>
    /// Codes of the skillEffectObjectInfo rows played on a unit hit by a character's normal attack,
    /// by the character's weapon.
    /// </summary>
    public enum DungeonEffect : long
    {
        EquipSword_Attacked = 900001,
        EquipStaff_Attacked = 900002,
        EquipSpear_Attacked = 900003,
        EquipGun_Attacked = 900004,
        EquipBow_Attacked = 900005,
        EquipAxe_Attacked = 900006
    }
}
