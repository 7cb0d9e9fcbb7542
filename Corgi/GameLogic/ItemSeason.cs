namespace Corgi.GameLogic
{
    /// <summary>
    /// Equip item season, as the spec's seasonType and the item's "season" (1 or 2).
    /// </summary>
    public enum ItemSeason
    {
        Season1 = 1,
        Season2 = 2
    }
}
