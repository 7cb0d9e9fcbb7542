/*
 * Four grade values; None, zero, is what default(EquipGrade) yields.
 */
namespace Corgi
{
    public enum EquipGrade
    {

        None = 0,
        DanA = 1,
        HwangA = 2,
        HongA = 3
    }
}
