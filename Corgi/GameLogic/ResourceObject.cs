/*
 * Tags a GameObject with the resource path it was loaded from and a snapshot of its local
 * transform, so ResourcePool can send it back to the right stack. Add attaches this tag once and
 * records the snapshot, and ResetTransform puts that snapshot back on the object. Release, either
 * at once or after a delay, passes the object to ResourcePool, which looks up its stack by the
 * stored path.
 */
using UnityEngine;
using Corgi;

namespace Corgi.GameLogic
{
	public class ResourceObject : MonoBehaviour 
	{
		private bool m_isAlloced = false;
		private string m_strResourcePath = string.Empty;
		public string strResourcePath { get { return m_strResourcePath; } }

        private Vector3 m_v3OrigLocalPosition = Vector3.zero;
        private Vector3 m_v3OrigLocalScale = Vector3.zero;
        private Quaternion m_v3OrigLocalRotation = Quaternion.identity;

		public bool IsAlloced
		{
			set{ m_isAlloced = value; }
			get{ return m_isAlloced; }
		}

        /// <summary>
        /// Returns null if the object already has the component, so the path and transform snapshot
        /// are only captured on the first call.
        /// </summary>
        public static ResourceObject Add(GameObject i_goResource, string i_strResourcePath)
        {
            if (null == i_goResource.GetComponent<ResourceObject>())
            {
                ResourceObject res = i_goResource.AddComponent<ResourceObject>();
                res.m_strResourcePath = i_strResourcePath;
                res.m_v3OrigLocalPosition = i_goResource.transform.localPosition;
                res.m_v3OrigLocalScale = i_goResource.transform.localScale;
                res.m_v3OrigLocalRotation = i_goResource.transform.localRotation;
                return res;
            }

            return null;
        }

        public void ResetTransform()
        {
            transform.localPosition = m_v3OrigLocalPosition;
            transform.localScale = m_v3OrigLocalScale;
            transform.localRotation = m_v3OrigLocalRotation;
        }

        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        void OnDestroy()
        {

        }

        public void Release(float delay)
        {
            // A delay of zero or less releases at once. Invoke finds ReleaseNow by its name as a
            // string, so renaming that method breaks delayed release.
            if (delay - float.Epsilon <= 0f)
            {
                ReleaseNow();
            }
            else if (gameObject != null)
            {
                Invoke("ReleaseNow", delay);
            }
        }

        private void ReleaseNow()
        {
            ResourcePool.instance.Release( this );
        }
	}
}
