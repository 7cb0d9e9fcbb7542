/*
 * Holds an inspector-assigned SceneManager so that UnifiedSceneManager can reach the manager of
 * whichever scene object it activates.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SceneObject : MonoBehaviour
    {
        [SerializeField]
        private SceneManager _sceneManager;
        
        public SceneManager SceneManager
        {
            get { return _sceneManager; }
        }
    }
}
