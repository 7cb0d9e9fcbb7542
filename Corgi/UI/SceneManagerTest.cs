/*
 * Test scene manager whose Awake tears down any loading screen through the scene loader and forces
 * the game phase to Login.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SceneManagerTest : SceneManager
    {
        protected override void Awake()
        {
            base.Awake();

            GameSceneLoader gs = FindObjectOfType<GameSceneLoader>();
            if (null != gs)
            {
                gs.RequestDestoryLoading();
            }

            _gamePhaseManager.GamePhase = EGamePhase.Login;
        }

        
    }

}
