using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// A pool set up from code (MemoryManager puts several on one shared object, one per prefab).
    /// </summary>
    public class MultiPrefabPool : PrefabPool
    {
        public void Set(GameObject prefabObj, int initCount, int grow)
        {
            prefab = prefabObj;
            growCount = grow;
            Create(initCount);
        }
    }
}
