using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    /// <summary>
    /// Keeps inactive clones of one prefab under this object. New hands a clone out (making more
    /// when none is left) and Store takes it back. Every clone carries a PrefabObject naming its
    /// prefab, so it can find its way back.
    /// </summary>
    public class PrefabPool : MonoBehaviour
    {
        [SerializeField]
        protected GameObject prefab;
        [SerializeField]
        protected int growCount = 1;

        [HideInInspector]
        public int prefabPoolId;

        protected Stack<GameObject> _storedList = new Stack<GameObject>();

        public GameObject Prefab { get { return prefab; } }

        public void Create(int count)
        {
            if (prefab == null)
                return;

            for (int i = 0; i < count; ++i)
            {
                Store(CreateClone());
            }
        }

        public GameObject New()
        {
            if (prefab == null)
                return null;

            if (_storedList.Count == 0)
                Create(Mathf.Max(1, growCount));

            GameObject clone = _storedList.Pop();
            clone.SetActive(true);
            return clone;
        }

        public void Store(GameObject go)
        {
            if (go == null)
                return;

            go.SetActive(false);
            go.transform.parent = transform;

            if (!_storedList.Contains(go))
                _storedList.Push(go);
        }

        protected GameObject CreateClone()
        {
            GameObject clone = Instantiate(prefab) as GameObject;

            PrefabObject prefabObject = clone.GetComponent<PrefabObject>();
            if (prefabObject == null)
                prefabObject = clone.AddComponent<PrefabObject>();

            prefabObject.prefabSrcObject = prefab;
            return clone;
        }
    }
}
