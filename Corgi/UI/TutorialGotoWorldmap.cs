/*
 * Tutorial step that moves the world map to a guide map index read from the optional param0.
 * Execute acts only while the current scene manager is a NewWorldmapSceneManager and otherwise
 * does nothing.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 월드맵 실행 행동. ex) GotoWorldmap_DungeonId
    /// </summary>
    public class TutorialGotoWorldmap : TutorialCommand
    {
        /// <summary>
        /// -1 means no index was given. An empty param0 leaves it at -1, and Execute then skips the
        /// move.
        /// </summary>
        protected long _guideMapIndex = -1;

        public TutorialGotoWorldmap()
        {
        }

        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param0))
            {
                // Non-numeric text such as "a3" fails the whole Load, while "7" sets the index to
                // 7.
                if (!long.TryParse(_spec.param0, out _guideMapIndex))
                {
                    return false;
                }
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            if(_guideMapIndex != -1)
            {
                NewWorldmapSceneManager worldMap = null;
                SceneManager sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager();
                if (sceneManager is NewWorldmapSceneManager)
                {
                    worldMap = sceneManager as NewWorldmapSceneManager;
                    if (null != worldMap)
                    {
                        worldMap.GotoWorldmap(_guideMapIndex);
                    }
                }
            }
        }
    }
}
