/*
 * Keeps one resource stack per resource path and routes allocation, release and disposal to it. A
 * stack is created on first request, with its loader chosen by load type, and is subscribed so
 * that allocated instances are activated and released instances are handed to the ResourceGarage.
 * Release calls find the stack by the path stored on each object's ResourceObject, so that path
 * must equal the dictionary key. Dispose removes stacks whose key contains a given text and leaves
 * any that are still loading.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using UnityEngine;
using Corgi;

namespace Corgi.GameLogic
{
public class ResourcePool : Singleton<ResourcePool>
{
    /// <summary>
    /// Fetched lazily from the MonoSingleton the first time a released instance needs storing.
    /// </summary>
    private ResourceGarage m_resourceGarage;
    public ResourceGarage GetResourceGarage()
    {
		if( m_resourceGarage == null)
        {
            m_resourceGarage = MonoSingleton<ResourceGarage>.instance;
        }

        return m_resourceGarage;
    }

    public static ResourcePool instance { get { return Singleton<ResourcePool>.Instance; } }

    public delegate void CallbackProgress(float i_fProgress);
    public static event CallbackProgress HandleProgress;

    public enum eLoadType
    {
        E_ASYNC_LOAD,
        E_SYNC_LOAD,
        E_ASSETBUNDLE_LOAD,
        E_EFFECT_LOAD,
        E_STREAMING_ASSET_LOAD,
        E_CREATE_FROM_FILE_LOAD,
        E_CREATE_FROM_MEMORY_LOAD,
        E_CONDITION_STREAMING_ASSET_LOAD,
		E_CONDITION_SYNC_LOAD,
    }
    /// <summary>
    /// Used by the one-argument GetResourcesStack. The condition type uses an in-memory bundle file
    /// when one exists and falls back to a synchronous load otherwise.
    /// </summary>
    private eLoadType m_eDefaultLoadType = eLoadType.E_CONDITION_SYNC_LOAD;
    public eLoadType DefaultLoadType { get { return m_eDefaultLoadType; } }

    /// <summary>
    /// Keys are resource paths without the ".prefab" suffix when they come through the one-argument
    /// lookup.
    /// </summary>
    private Dictionary<string, IResourcesStack> m_dicResourcesStack = new Dictionary<string, IResourcesStack>();

    // # ################# ################# # 
    //              H E L P E R   
    // # ################# ################# #
    public bool HasResourcesStack(string i_strResourcePath)
    {
        if ( string.IsNullOrEmpty(i_strResourcePath) || m_dicResourcesStack == null )
        {
            return false;
        }
        // Strips the suffix so "ui/panel.prefab" and "ui/panel" test the same key.
        i_strResourcePath = i_strResourcePath.Replace(".prefab", string.Empty);
        return m_dicResourcesStack.ContainsKey(i_strResourcePath);
    }

    public IResourcesStack GetResourcesStack(string i_strResourcePath)
    {
        // The two-argument overload does not strip the suffix, so its callers must pass paths that
        // are already stripped to reach the same entry.
        return GetResourcesStack(i_strResourcePath.Replace(".prefab", string.Empty), m_eDefaultLoadType);
    }

    public IResourcesStack GetResourcesStack(string i_strResourcePath, eLoadType i_eLoadType)
    {
        if (string.IsNullOrEmpty(i_strResourcePath))
        {
            return null;
        }

        // An existing stack is returned as it is, even if the requested load type differs from the
        // one it was created with.
        if (m_dicResourcesStack.ContainsKey(i_strResourcePath))
        {
            return m_dicResourcesStack[i_strResourcePath];
        }

        // Creating a stack also registers it in the dictionary, so the next call with this path
        // takes the branch above.
        IResourcesStack HResourceStack = OnCreateResourceStatck(i_strResourcePath, i_eLoadType);

        return HResourceStack;
    }

    private IResourcesStack OnCreateResourceStatck(string i_strResourcePath, eLoadType i_eLoadType)
    {
        IResourcesStack HResourceStack = null;

        switch (i_eLoadType)
        {
            case eLoadType.E_ASYNC_LOAD:
                HResourceStack = new AsyncResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_SYNC_LOAD:
                HResourceStack = new SyncResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_ASSETBUNDLE_LOAD:
                HResourceStack = new AssetbundleResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_EFFECT_LOAD:
                HResourceStack = new EffectResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_STREAMING_ASSET_LOAD:
                HResourceStack = new StreamingAssetResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_CREATE_FROM_FILE_LOAD:
                HResourceStack = new CreateFromFileResourcesStack(i_strResourcePath);
                break;

            case eLoadType.E_CREATE_FROM_MEMORY_LOAD:
                HResourceStack = new CreateFromMemoryResourcesStack(i_strResourcePath);
                break;

            // Both condition types check whether the file exists for the in-memory loader and fall
            // back to another loader when it does not.
            case eLoadType.E_CONDITION_STREAMING_ASSET_LOAD:
                if (CreateFromMemoryResourcesStack.IsExistsFile(i_strResourcePath) == true)
                {
                    HResourceStack = new CreateFromMemoryResourcesStack(i_strResourcePath);
                }
                else
                {
                    HResourceStack = new StreamingAssetResourcesStack(i_strResourcePath);
                }
                break;

            case eLoadType.E_CONDITION_SYNC_LOAD:
                if (CreateFromMemoryResourcesStack.IsExistsFile(i_strResourcePath) == true)
                {
                    HResourceStack = new CreateFromMemoryResourcesStack(i_strResourcePath);
                }
                else
                {
                    HResourceStack = new SyncResourcesStack(i_strResourcePath);
                }
                break;
        }

        // Every load type has a case above. A new eLoadType value needs one too, because these
        // subscriptions dereference the result.
        HResourceStack.EventAllocComplete += OnAllocComplete;
        HResourceStack.EventReleaseComplete += OnReleaseComplete;

        m_dicResourcesStack.Add(i_strResourcePath, HResourceStack);

        return HResourceStack;
    }

    public void Release(GameObject i_obj)
    {
        if ( null == i_obj )
        {
            return;
        }

        ResourceObject res = i_obj.GetComponent<ResourceObject>();
        Release(res);
    }

    public void Release(ResourceObject res)
    {
        if (res == null)
        {
            Debug.LogError("[ResourcePool]Not ResourceObject", res);
            return;
        }

        // The key is the path recorded by ResourceObject.Add, so an object tagged with a path that
        // never went through this pool is logged and ignored.
        if (m_dicResourcesStack.ContainsKey(res.strResourcePath) == false)
        {

            Debug.LogError("[ResourcePool]Can Not Find ResourceStack : " + res.strResourcePath, res);
            return;
        }

        IResourcesStack HResourceStack = m_dicResourcesStack[res.strResourcePath];

        if (HResourceStack != null)
        {
            HResourceStack.Release(res);
        }
    }

    public bool ReleaseAll()
    {
        // FindObjectsOfTypeAll also returns inactive objects. A tagged object whose path has no
        // stack only produces the error logged by Release, and the method returns true regardless.
        ResourceObject[] resObjs = Resources.FindObjectsOfTypeAll<ResourceObject>();
        if (resObjs != null)
        {
            foreach (var resObj in resObjs)
            {
                instance.Release(resObj);
            }
        }

        return true;
    }

    public void Dispose(GameObject i_obj)
    {
        if ( null == i_obj )
        {
            return;
        }

        ResourceObject res = i_obj.GetComponent<ResourceObject>();
        Dispose(res);
    }

    public void Dispose(ResourceObject res)
    {
        if (null == res)
        {
            Debug.LogError("[ResourcePool.Dispose] Not ResourceObject", res);
            return;
        }

        if (m_dicResourcesStack.ContainsKey(res.strResourcePath) == false)
        {
            Debug.LogError("[ResourcePool.Dispose] Can Not Find ResourceStack : " + res.strResourcePath, res);
            return;
        }

        // Disposes by the object's path used as a substring, so for "ui/btn" every stack whose key
        // contains it, such as "ui/btn" and "ui/btn_big", is disposed.
        Dispose(res.strResourcePath);
    }

    public bool Dispose(string i_strContainKey, bool safeDispose = false)
    {
        bool bDispose = true;

        try
        {
            List<string> strDestroyKeyCache = new List<string>();
            foreach ( var item in m_dicResourcesStack)
            {
                var strStakKey = item.Key;

                // Matching is by substring: passing "ui/" selects both "ui/panel" and "ui/icon".
                if (string.IsNullOrEmpty(strStakKey) || strStakKey.Contains(i_strContainKey) == false)
                {
                    continue;
                }

                IResourcesStack HResourceStack = item.Value;

                if (HResourceStack != null)
                {
                    // In safe mode, stacks that still have objects in use are skipped without
                    // affecting the result.
                    if (safeDispose && !HResourceStack.IsUnused)
                        continue;

                    // A stack that is still loading is kept and makes the call return false, but
                    // the other matching stacks are still disposed.
                    if (HResourceStack.IsDone == false)
                    {
                        Debug.LogWarning("[ResourcePool.Dispose] : Still not finished loading!!!! : " + strStakKey);
                        bDispose = false;
                    }
                    else
                    {
                        HResourceStack.Dispose();
                        strDestroyKeyCache.Add(strStakKey);
                        HResourceStack = null;
                    }
                }
            }

            // Keys are removed after the loop because a Dictionary cannot be changed while it is
            // being enumerated.
            for(int i = 0; i < strDestroyKeyCache.Count; ++i)
            {
                var destKey = strDestroyKeyCache[i];

                if(!string.IsNullOrEmpty(destKey))
                {
                    if(m_dicResourcesStack.ContainsKey(destKey))
                    {
                        m_dicResourcesStack.Remove(destKey);
                    }
                }
            }
        }
        catch
        {

        }

        return bDispose;
    }

    public void SafeDispose()
    {
        DisposeAll(true);
    }

    public void DisposeAll(bool safeDispose = false)
    {
        List<string> strDestroyKeyCache = new List<string>();
        foreach ( KeyValuePair<string, IResourcesStack> item in m_dicResourcesStack )
        {
            var strStakKey = item.Key;
            IResourcesStack HResourceStack = item.Value;

            // Stacks that are still loading are skipped silently. Unlike Dispose(string), nothing
            // reports them.
            if ( null != HResourceStack && HResourceStack.IsDone )
            {
                // In safe mode, a stack with objects in use is cleared with ClearStack and kept in
                // the dictionary instead of being disposed.
                if ( safeDispose && !HResourceStack.IsUnused )
                {
                    HResourceStack.ClearStack();
                }
                else
                {
                    HResourceStack.Dispose();
                    HResourceStack = null;
                    strDestroyKeyCache.Add(strStakKey);
                }
            }
        }

        for(int i = 0; i < strDestroyKeyCache.Count; ++i)
        {
            var destKey = strDestroyKeyCache[i];

            if(!string.IsNullOrEmpty(destKey))
            {
                if(m_dicResourcesStack.ContainsKey(destKey))
                {
                    m_dicResourcesStack.Remove(destKey);
                }
            }
        }
    }

    private void OnAllocComplete(GameObject i_goInstance)
    {
        if ( !i_goInstance.activeSelf )
        {
            i_goInstance.SetActive(true);
        }
    }

    /// <summary>
    /// Released instances go to the garage when one is available. If there is none, the instance is
    /// left as it is.
    /// </summary>
    private void OnReleaseComplete(GameObject i_goInstance)
    {
        if ( null == i_goInstance )
        {
            return;
        }

        if ( GetResourceGarage() != null )
        {
            GetResourceGarage().Store(i_goInstance);
        }
    }

    public List<string> GetInfoLogs()
    {
        List<string> aCacheString = new List<string>();

        return aCacheString;
    }
}
}
