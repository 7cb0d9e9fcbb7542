/*
 * Pools GameObject clones of one loaded asset, with subclasses that differ only in where that
 * asset comes from: Resources (sync or async), asset bundles read through WWW, LoadFromFile or
 * LoadFromMemory, or a lookup in SkillEffectManager. Each loader ends by calling OnSetResource or
 * OnError, and either one makes IsDone true; Alloc returns null until then. Alloc pops an idle
 * instance or clones a new one tagged with ResourceObject, and Release pushes it back. m_listPool
 * keeps every clone ever created and m_stack only the idle ones, and Dispose and ClearStack
 * destroy instances through these two collections.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic
{
    public abstract class IResourcesStack : IDisposable
    {
        // Delegate
        public delegate void OnAllocComplete(GameObject i_goInstance);
        public delegate void OnReleaseComplete(GameObject i_goInstance);

        /// <summary>
        /// Raised after an instance is marked allocated in Alloc, and after it is pushed back in
        /// Release.
        /// </summary>
        public event OnAllocComplete   EventAllocComplete   = null;
        public event OnReleaseComplete EventReleaseComplete = null;

        // Members
        private Stack<ResourceObject>  m_stack     = new Stack<ResourceObject>();
        /// <summary>
        /// Every clone made by OnCreateInstance, idle or handed out; ClearStack removes entries,
        /// and Dispose destroys them all.
        /// </summary>
        private List<GameObject> m_listPool = new List<GameObject>();

	private string m_strResourcePath = string.Empty;
        public string strResourcePath { get { return m_strResourcePath; } }

        /// <summary>
        /// Any non-empty value makes HasError true, and Alloc then refuses to hand out instances.
        /// </summary>
        private string m_strError = null;

        private bool m_isLoaded = false;

        private UnityEngine.Object m_Resource    = null; // Resources.Load 구조에서는 WeakReference 를 사용할 수 없습니다.
        /// <summary>
        /// GetResource, and so OnCreateInstance, reads the asset only through this. m_Resource
        /// keeps a strong reference, so the target stays reachable until OnDispose clears both.
        /// </summary>
        private WeakReference m_cWeakReference = null;


        public IResourcesStack(string i_strResourcePath)
        {
            m_strResourcePath = i_strResourcePath;
        }


        public bool IsDone { get { return m_isLoaded; } }
        public bool HasError { get { return !string.IsNullOrEmpty(m_strError); } }

        /// <summary>
        /// True when every created clone is idle. For example, 3 created and 3 on the stack gives
        /// true; with none created, 0 == 0 also gives true.
        /// </summary>
        public bool IsUnused { get { return m_stack.Count == m_listPool.Count; } }
        public int TotalObjectCount { get { return m_listPool.Count; } }

        public virtual float GetProgress()
        {
            return 0.0f;
        }


        /// <summary>
        /// Idle instances are destroyed first, then every clone in m_listPool, which includes
        /// instances still handed out. OnDispose then unloads the asset.
        /// </summary>
        public virtual void Dispose()
        {
            if(null == m_stack)
                return;

            // m_stack
	    while(m_stack.Count > 0)
	    {
		var cInstance = m_stack.Pop();
		if(null != cInstance)
		{
		    // An empty catch lets the loop go on to the remaining instances if one Destroy call
		    // throws.
		    try
		    {
		        GameObject.Destroy(cInstance.gameObject);
		    }
		    catch 
		    {
		    }
		}
	    }
            m_stack.Clear();

            // m_listPool
            foreach(var itr in m_listPool)
            {
		try
		{
		    GameObject.Destroy(itr);
		}
		catch 
		{
		}
	    }
            m_listPool.Clear();

	    OnDispose();
        }

        /// <summary>
        /// Destroys only idle instances and drops them from m_listPool. Handed-out instances stay
        /// counted, and the asset stays loaded, so Alloc can still create new clones.
        /// </summary>
        public void ClearStack()
        {
            if(null == m_stack)
                return;


	    while(m_stack.Count > 0)
	    {
		var cInstance = m_stack.Pop();
		if(null != cInstance)
		{
		    m_listPool.Remove(cInstance.gameObject);
		    try
		    {
		        GameObject.Destroy(cInstance.gameObject);
		    }
		    catch 
		    {
		    }
		}
	    }
            m_stack.Clear();
        }

        protected virtual void OnDispose()
        {
	    try
	    {		    
		// For sound-folder paths this returns from the whole method, so m_Resource and the weak
		// reference below are not cleared.
		if (m_strResourcePath.Contains(CorgiConst.SOUND_FOLDER)) return;
                // Resources.UnloadAsset accepts only individual assets and not GameObjects or
                // Components, so those are left for Unity to unload.
                if (!(m_Resource is GameObject) && !(m_Resource is Component))
                    Resources.UnloadAsset(m_Resource);
	    }
	    catch(System.Exception e)
	    {
		throw new Exception("ResourceStack.OnDispose() : " + e.Message);
	    }

            m_Resource = null;
            m_cWeakReference = null;
        }


        /// <summary>
        /// 프리팹을 할당합니다.
        /// </summary>
        public virtual GameObject Alloc()
        {
            // Async loaders set IsDone only when their coroutine ends, so callers must wait for
            // IsDone before allocating.
            if(!IsDone)
            {
                return null;
            }

            if(HasError)
            {
                return null;
            }

            // An empty stack yields null, which sends control to creating a new clone.
            ResourceObject cInstance = (m_stack.Count <= 0) ? null : m_stack.Pop();
            if(null == cInstance)
            {
                ResourceObject cResourceObject = OnCreateInstance();
                if(null == cResourceObject)
                {
                    return null;
                }

                // The new instance is pushed and popped at once, so it becomes cInstance and the
                // stack ends unchanged.
                m_stack.Push(cResourceObject);
                cInstance = m_stack.Pop();
            }

            if(null == cInstance)
            {
                UnityEngine.Debug.LogError(CorgiString.Format("[ResourceStack] Alloc Failed : {0}", strResourcePath));
                return null;
            }

            // Stack 에 남은 오브젝트가 Alloc 이 되어있는경우 배제하고 다시 Alloc 처리합니다.
            if(cInstance.IsAlloced)
            {
                UnityEngine.Debug.LogError(CorgiString.Format("[ResourceStack] Aready Alloced : {0}", strResourcePath), cInstance);
                return Alloc();
            }
            
            // The instance is set before the event fires, so handlers already see it as allocated.
            cInstance.IsAlloced = true;
            if(null != EventAllocComplete)
            {
                EventAllocComplete(cInstance.gameObject);
            }

            return cInstance.gameObject;
        }

        /// <summary>
        /// Returns null when Alloc fails or when the clone has no T. In the second case the
        /// instance stays allocated.
        /// </summary>
        public T Alloc<T>() where T : Component
        {
            GameObject cAlloc = Alloc();
            if(null == cAlloc)
                return null;
            return cAlloc.GetComponent<T>();
        }

        /// <summary>
        /// Null before any load, when the weak target has been collected, or when the asset is not
        /// a T.
        /// </summary>
        public T GetResource<T>() where T : UnityEngine.Object
        {
            if(null == m_cWeakReference)
                return null;
            return m_cWeakReference.Target as T;
        }

        public UnityEngine.Object GetResource()
        {
            return GetResource<UnityEngine.Object>();
        }


        /// <summary>
        /// 프리팹을 회수합니다.
        /// </summary>
        public virtual void Release(GameObject i_go)
        {
            // A GameObject without a ResourceObject ends up as Release(null) and is ignored.
            if(null == i_go)
                return;
            ResourceObject cResourceObject = i_go.GetComponent<ResourceObject>();    
            Release(cResourceObject);
        }
        public void Release(ResourceObject roInstance)
        {
            if(null == roInstance)
            {
                return;
            }

            // This guard keeps an instance from being pushed twice, which would let two Alloc
            // calls return the same object.
            if(!roInstance.IsAlloced)
            {
                UnityEngine.Debug.LogWarning(CorgiString.Format("[ResourceStack] Aready Release : {0}", strResourcePath), roInstance);
                return;
            }

            m_stack.Push(roInstance);
            roInstance.IsAlloced = false;

            if(null != EventReleaseComplete)
            {
                EventReleaseComplete(roInstance.gameObject);
            }
        }

        /// <summary>
        /// 스택에 관리하는 객체 개수를 늘립니다.
        /// </summary>
        public void Reserve(int i_nSize)
        {
            int nRemainder = i_nSize - m_stack.Count;
            if(nRemainder <= 0)
            {
                return;
            }

            for(int i=0; i<nRemainder; i++)
            {
                ResourceObject cResourceObject = OnCreateInstance();
                if(null != cResourceObject)
                {
		    // Release ignores instances that aren't flagged allocated, so each new clone is
		    // flagged first and then released. This also fires EventReleaseComplete for each one.
		    cResourceObject.IsAlloced = true;
                    Release(cResourceObject.gameObject);
                }
            }
        }

	/// <summary>
	/// Returns null when the asset isn't loaded yet or isn't a GameObject. The clone is added to
	/// m_listPool before ResourceObject tags it with the path.
	/// </summary>
	private ResourceObject OnCreateInstance()
	{
	    var cResource = GetResource<UnityEngine.Object>();
	    if(null == cResource)
	    {
		return null;
	    }

	    var cResourceObj = GameObject.Instantiate(cResource) as GameObject;
	    if(null == cResourceObj)
	    {
		return null;
	    }

	    m_listPool.Add(cResourceObj);

	    return ResourceObject.Add(cResourceObj, strResourcePath);

	}

        protected void OnError(string i_strError)
        {
	    m_strError = i_strError;
	    UnityEngine.Debug.LogError(CorgiString.Format("[ResourcesStack] Error : {0} - {1}", m_strError, m_strResourcePath));
	    // Setting the loaded flag makes IsDone true, so code waiting on IsDone stops; HasError
	    // then keeps Alloc returning null.
	    m_isLoaded = true;
        }

        protected void OnSetResource(UnityEngine.Object i_resource)
        {        
	    // A second call only logs; the new asset still replaces the old one.
	    if(m_Resource != null)
		    UnityEngine.Debug.LogError(string.Format("OnSetResource error "));
	    m_Resource       = i_resource;
	    m_cWeakReference = new WeakReference(i_resource);

	    m_isLoaded       = true;
        }
    }


    // Resources.Load()
    internal class SyncResourcesStack : IResourcesStack
    {
        /// <summary>
        /// The extension is removed because Resources.Load takes paths without extensions.
        /// </summary>
        public SyncResourcesStack(string i_strResourcePath) : base(ResourceHelper.RemoveExtension(i_strResourcePath))
        {
            UnityEngine.Object go = Resources.Load(strResourcePath);
            if(null == go)
            {
                // OnSetResource(null) still runs after this, so both the error and a null asset
                // are recorded.
                OnError("null==resource");
            }

            OnSetResource(go);
        }
    }

    // Resources.LoadAsync()
    public class AsyncResourcesStack : IResourcesStack
    {
        public AsyncResourcesStack(string i_strResourcePath) : base(ResourceHelper.RemoveExtension(i_strResourcePath))
        {
            // The constructor returns right away; IsDone stays false until the coroutine run by
            // StaticCoroutine finishes.
            OnLoad();
        }
        private void OnLoad()
        {
	    StaticCoroutine.DoCoroutine(OnCrtLoad());
        }
        private IEnumerator OnCrtLoad()
        {
            ResourceRequest cResourceRequest = Resources.LoadAsync(strResourcePath);
            if(null == cResourceRequest)
            {
                OnError("null==cResourceRequest");
            }

            // Polls once per frame until Unity finishes the request.
            while(!cResourceRequest.isDone)
                yield return 0;

	    OnSetResource(cResourceRequest.asset);
        }

    }

    // AssetBundle (Resource)
    internal class AssetbundleResourcesStack : IResourcesStack
    {
        private WWW m_cWWW = null;
        private string m_strExt = string.Empty;

        public AssetbundleResourcesStack(string i_strResourcePath) : base(i_strResourcePath)
        {
            // ".prefab" is added only when the path has no extension; otherwise the path is used
            // as given.
            if(string.IsNullOrEmpty(ResourceHelper.GetExtension(i_strResourcePath)))
                m_strExt = ".prefab";

            OnLoad();
        }

        private void OnEditorLoad()
        {
        }

        private void OnLoad()
        {
            StaticCoroutine.DoCoroutine(OnCrtLoad());
        }

        private IEnumerator OnCrtLoad()
        {
            UnityEngine.Object resource = null;

            string strPath = CorgiString.Format("file:///{0}/{1}/{2}{3}", UnityEngine.Application.persistentDataPath, "assetbundles", strResourcePath.ToLower(), m_strExt);
            strPath = strPath.Replace(" ", "%20");

            m_cWWW = new WWW(strPath);
            while(!m_cWWW.isDone)
                yield return 0;

            // 결과 처리
            if(string.IsNullOrEmpty(m_cWWW.error) && null != m_cWWW.assetBundle)
            {
                // Only the first asset in the bundle is used. An empty bundle leaves resource null
                // without an error.
                UnityEngine.Object[] resources = m_cWWW.assetBundle.LoadAllAssets();
                if(null != resources)
                {
                    if(resources.Length > 0)
                        resource = resources[0];
                    else
                        resource = null;
                }

		ResourceHelper.ShaderRestore(resource);

                // AssetBundle 파일은 메모리에 안 올려두어도 된다.
                m_cWWW.assetBundle.Unload(false);
            }
            else
            {
                OnError("WWW Error : " + m_cWWW.error);
            }
            // Called on both paths, so IsDone becomes true even after OnError.
            OnSetResource(resource);

            m_cWWW.Dispose();
        }
    }

    internal class EffectResourcesStack : IResourcesStack
    {
        public EffectResourcesStack(string i_strResourcePath) : base(i_strResourcePath)
        {

            // The asset is looked up in SkillEffectManager by path instead of being loaded from
            // disk.
            UnityEngine.Object go = MonoSingleton<Corgi.UI.SkillEffectManager>.instance.Find(strResourcePath);
            if(null == go)
            {
                OnError("null==resource");
            }

            OnSetResource(go);
        }
    }


    internal class StreamingAssetResourcesStack : IResourcesStack
    {
        private WWW m_cWWW = null;
        private string m_strExt = string.Empty;

        public StreamingAssetResourcesStack(string i_strResourcePath) : base(i_strResourcePath)
        {
            if(string.IsNullOrEmpty(ResourceHelper.GetExtension(i_strResourcePath)))
                m_strExt = ".prefab";

            OnLoad();
        }

        private void OnEditorLoad()
	{
	}

        private void OnLoad()
        {
            // Only OnCrtLoadAsssetBundle is started here.
            StaticCoroutine.DoCoroutine(OnCrtLoadAsssetBundle());
        }

        private IEnumerator OnCrtLoadAsssetBundle()
        {
            UnityEngine.Object resource = null;

            string strPath = string.Format("{0}/{1}{2}", UnityEngine.Application.streamingAssetsPath, strResourcePath.ToLower(), m_strExt);
            strPath = strPath.Replace(" ", "%20");

            m_cWWW = new WWW(strPath);
            while (!m_cWWW.isDone)
                yield return 0;

            // 결과 처리
            if (string.IsNullOrEmpty(m_cWWW.error) && null != m_cWWW.assetBundle)
            {
                UnityEngine.Object[] resources = m_cWWW.assetBundle.LoadAllAssets();

                if (resources.Length > 0)
                {
                    resource = resources[0];
                    ResourceHelper.ShaderRestore(resource);
                }
                else
                {
                    Debug.LogError("There is no asset : " + strPath);
                }

                // AssetBundle 파일은 메모리에 안 올려두어도 된다.
                m_cWWW.assetBundle.Unload(false);
            }
            else
            {
                Debug.LogError("WWW Error : " + m_cWWW.error);
            }

            OnSetResource(resource);

            m_cWWW.Dispose();
        }

        private IEnumerator OnCrtLoad()
        {
            UnityEngine.Object resource = null;

            string strPath = string.Format("{0}/{1}{2}", UnityEngine.Application.streamingAssetsPath, strResourcePath.ToLower(), m_strExt);
            strPath = strPath.Replace(" ", "%20");

            m_cWWW = new WWW(strPath);
            while(!m_cWWW.isDone)
                yield return 0;

            // 결과 처리
            if(string.IsNullOrEmpty(m_cWWW.error))
            {
                UnityEngine.Object[] resources = m_cWWW.assetBundle.LoadAllAssets();
                if(resources.Length > 0)
		    resource = resources[0];
		else
		    resource = null;
		    
		ResourceHelper.ShaderRestore(resource);


                // AssetBundle 파일은 메모리에 안 올려두어도 된다.
                m_cWWW.assetBundle.Unload(false);
            }
            else
            {
                OnError("WWW Error : " + m_cWWW.error);
            }

            OnSetResource(resource);

            m_cWWW.Dispose();
        }

    }

    // Application.streamingAssetsPath 에서 파일을 로드합니다.
    internal class CreateFromFileResourcesStack : IResourcesStack
    {
        private string m_strExt = string.Empty;
        public CreateFromFileResourcesStack(string i_strResourcePath) : base(i_strResourcePath)
        {
            if(string.IsNullOrEmpty(ResourceHelper.GetExtension(i_strResourcePath)))
                m_strExt = ".prefab";

            OnLoad();

        }
        private void OnEditorLoad()
        {

        }
        private void OnLoad()
        {
            // Loads synchronously from streamingAssetsPath, so IsDone is already set when the
            // constructor returns.
            string assetBundlePath = CorgiString.Format("{0}/{1}{2}", UnityEngine.Application.streamingAssetsPath, strResourcePath.ToLower(), m_strExt);
            AssetBundle assetbundle = AssetBundle.LoadFromFile(assetBundlePath);
            if(null == assetbundle)
            {
                OnError("null==assetbundle : " + assetBundlePath);
                // This returns without OnSetResource, but OnError has already set IsDone.
                return;
            }
            UnityEngine.Object resource = null;
            UnityEngine.Object[] resources = assetbundle.LoadAllAssets();
            if(resources.Length > 0)
		resource = resources[0];
	    else
		    resource = null;
            if(null == resource)
            {
                OnError("Can not find Asset : " + assetBundlePath);
            }
            OnSetResource(resource);

	    // Runs after OnSetResource; the load is synchronous, so no Alloc can clone the asset in
	    // between.
	    ResourceHelper.ShaderRestore(resource);

            // AssetBundle 파일은 메모리에 안 올려두어도 된다.
            assetbundle.Unload(false);
        }
    }

    // Application.persistentDataPath 에서 파일을 로드합니다.
    internal class CreateFromMemoryResourcesStack : IResourcesStack
    {
        private string m_strExt = string.Empty;
        public CreateFromMemoryResourcesStack(string i_strResourcePath) : base(i_strResourcePath)
        {
            if(string.IsNullOrEmpty(ResourceHelper.GetExtension(i_strResourcePath)))
                m_strExt = ".prefab";

            OnLoad();
        }
        private void OnEditorLoad()
        {

        }
        private void OnLoad()
        {
	    try
	    {
		    string assetBundlePath = CorgiString.Format("{0}/{1}{2}", UnityEngine.Application.persistentDataPath,
                                                                        strResourcePath.ToLower(), m_strExt);
		    byte[] byteTexture = null;
		    // The whole file is read into memory for LoadFromMemory. A missing file throws, and
		    // the catch below turns that into OnError.
		    using (FileStream file = new FileStream(assetBundlePath, FileMode.Open))
		    {
		        byteTexture = new byte[file.Length];
		        file.Read(byteTexture, 0, (int)file.Length);

		        file.Close();
		        file.Dispose();
		    }

		    AssetBundle assetbundle = AssetBundle.LoadFromMemory(byteTexture);
		    if(null == assetbundle)
	            {
		        throw new Exception("null==assetbundle : " + assetBundlePath);
		    }

		    UnityEngine.Object resource = null;
		    UnityEngine.Object[] resources = assetbundle.LoadAllAssets();
		    if (resources.Length > 0)
		    {
		        resource = resources[0];
		        // The first asset is set before the null check; a null asset then goes through the
		        // throw below to OnError.
		        OnSetResource(resource);

		        if (null == resource)
		        {
                            throw new Exception("Can not find Asset : " + assetBundlePath);
		        }

                        ResourceHelper.ShaderRestore(resource);
		    }
		    else
		    {
                        throw new Exception("Can not find Asset : " + assetBundlePath);
		    }

		    // AssetBundle 파일은 메모리에 안 올려두어도 된다.
		    assetbundle.Unload(false);
		}
	    catch(System.Exception e)
	    {
		OnError(e.Message);
	    }
        }
        /// <summary>
        /// Uses the same path rule as OnLoad, so callers can check for the file before building
        /// this loader. It checks only that the file exists.
        /// </summary>
        public static bool IsExistsFile(string i_strResourcePath)
        {
            string strExt = string.Empty;
            if(string.IsNullOrEmpty(ResourceHelper.GetExtension(i_strResourcePath)))
                strExt = ".prefab";

            string assetBundlePath = CorgiString.Format("{0}/{1}{2}", UnityEngine.Application.persistentDataPath, i_strResourcePath.ToLower(), strExt);
            
            return File.Exists(assetBundlePath);
        }
    }
}
