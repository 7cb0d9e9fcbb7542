using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Marks a pooled clone with the prefab it came from. Free gives it back to MemoryManager's
    /// pool for that prefab, at once or after a delay.
    /// </summary>
    public class PrefabObject : MonoBehaviour
    {
        [HideInInspector]
        public GameObject prefabSrcObject;

        public void Free(float time)
        {
            if (time > 0)
                Invoke("FreeNow", time);
            else
                FreeNow();
        }

        void FreeNow()
        {
            Singleton<MemoryManager>.Instance.Free(this);
        }
    }
}
