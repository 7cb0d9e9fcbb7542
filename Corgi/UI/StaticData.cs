namespace Corgi.UI
{
    /// <summary>
    /// Names of the spec tables, as CorgiStaticData keys them.
    /// </summary>
    public static class StaticData
    {
        public const string tierDungeonInfo = "tierDungeonInfo";
        public const string achievementInfo = "achievementInfo";
    }
}
