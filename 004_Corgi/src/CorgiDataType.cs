namespace Corgi {
    public static class CorgiDataType {
        /// <summary>
        /// DungeonCombat and WorldCombat both map to Dungeon, and both multi-boss phases map to
        /// MultiBoss. Any phase not listed gives None.
        /// </summary>
        public static GuideSceneType ConvertGamePhaseToGuideSceneType(EGamePhase gamePhase) {
            switch (gamePhase) {
                case EGamePhase.WorldMap:
                    return GuideSceneType.WorldMap;
                case EGamePhase.AreaMap:
                    return GuideSceneType.AreaList;

                case EGamePhase.Login:
                    return GuideSceneType.Login;

                case EGamePhase.DungeonCombat:
                    return GuideSceneType.Dungeon;

                case EGamePhase.WorldCombat:
                    return GuideSceneType.Dungeon;
                case EGamePhase.MultiBossCombat:
                case EGamePhase.MultiBossRaid:
                    return GuideSceneType.MultiBoss;

                default:
                    return GuideSceneType.None;
            }
        }
    }
}
