/*
 * Variant that keeps the parent's Load and its -1 check but calls GotoWorldmapS2 instead. It
 * fetches the world map scene manager through the typed GetSceneManager and skips the call when
 * that returns null.
 */
namespace Corgi.UI
{
    /// <summary>
    /// 월드맵 실행 행동. ex) GotoWorldmapS2_DungeonId
    /// </summary>
    public class TutorialGotoWorldmapS2 : TutorialGotoWorldmap
    {
        public TutorialGotoWorldmapS2() : base()
        {
        }


        public override void Execute(TutorialPopupType popupType)
        {
            if (_guideMapIndex != -1)
            {
                NewWorldmapSceneManager worldMap = Singleton<GamePhaseManager>.Instance.GetSceneManager<NewWorldmapSceneManager>();
                if (worldMap != null)
                {
					worldMap.GotoWorldmapS2(_guideMapIndex);
                }
            }
        }
    }
}
