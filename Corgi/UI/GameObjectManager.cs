/*
 * Routes object creation and release through one serialized prefab pool on a singleton, so callers
 * reuse pooled GameObjects instead of creating them.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GameObjectManager : MonoSingleton<GameObjectManager>
    {

        [SerializeField]
        private PrefabPool m_prefabPool;

        public GameObject New(string name)
        {
            // Without an assigned pool, New returns null and Free ignores the object.
            if (null == m_prefabPool)
            {
                return null;
            }

            return m_prefabPool.New();
        }

        public void Free(GameObject go)
        {
            if (null == m_prefabPool)
            {
                return;
            }

            m_prefabPool.Store(go);
        }
    }
}
