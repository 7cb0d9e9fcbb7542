/*
 * Maps a game phase to the scene type the guide uses. WorldMap and Dungeon both give WorldMap,
 * Login gives Login, and the four combat phases give Combat.
 */
namespace Corgi {
    public static class CorgiDataType {
        public static GuideSceneType ConvertGamePhaseToGuideSceneType(EGamePhase gamePhase) {
            switch (gamePhase) {
                case EGamePhase.WorldMap:
                    return GuideSceneType.WorldMap;
                case EGamePhase.Dungeon:
                    return GuideSceneType.WorldMap;

                case EGamePhase.Login:
                    return GuideSceneType.Login;

                case EGamePhase.Combat:
                    return GuideSceneType.Combat;

                case EGamePhase.WorldCombat:
                    return GuideSceneType.Combat;
                case EGamePhase.MultiBossCombat:
                case EGamePhase.MultiBossRaid:
                    return GuideSceneType.Combat;

                // Any phase not listed above gives GuideSceneType.None.
                default:
                    return GuideSceneType.None;
            }
        }
    }
}
