namespace Corgi.UI
{
    public partial class GamePhaseManager
    {
        /// <summary>
        /// One empty entry per SceneManagerType before None, so RegisterSceneManager can index the
        /// list by type. Scene managers register themselves again after every scene load.
        /// </summary>
        private void InitSceneManagerList()
        {
            sceneManagerList.Clear();

            for (int i = 0; i < (int)SceneManagerType.None; ++i)
                sceneManagerList.Add(null);
        }
    }
}
