/*
 * Selects which character value a label shows; None is zero, so a default value selects nothing.
 */
namespace Corgi.UI
{
    public enum LabelCharacterInfoType
    {
        None = 0,
        LV,
        ALV,
        CS,
        HP,
        PowerRegen,
    }
}
