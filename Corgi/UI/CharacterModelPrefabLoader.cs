/*
 * Loads this loader's prefab paths through the shared ResourcePool and attaches an instance of
 * each under root. A static current slot lets only one loader of this type load at a time.
 * LoadStart waits until no other loader holds the slot, claims it and starts LoadStartResource,
 * which allocates each prefab and then marks the loader loaded. OnLoadComplete and OnLoadCancel
 * both release the slot, which lets the next waiting loader proceed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Art;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CharacterModelPrefabLoader : PrefabLoader
    {
        [SerializeField]
        private List<Vector3> anchorLocalPositionList = new List<Vector3>();

        /// <summary>
        /// Shared by all instances. It is cleared only by OnLoadComplete or OnLoadCancel of the
        /// loader that set it.
        /// </summary>
        protected static CharacterModelPrefabLoader current;
        protected override IEnumerator LoadStart()
        {
            if (isLoading)
                yield break;
            if (isLoaded)
            {
                OnLoadComplete();
                yield break;
            }

            while (current != null)
                yield return 0;

            // State is checked again because it may have changed while this coroutine waited for
            // the slot.
            if (isLoading)
                yield break;

            if (isLoaded)
            {
                OnLoadComplete();
                yield break;
            }

            current = this;

            // Stops running coroutines on this component before starting the resource load.
            StopAllCoroutines();
            StartCoroutine(LoadStartResource());
        }

        protected IEnumerator LoadStartResource()
        {
            // is it loading?
            if (isLoading)
                yield break;

            // was it loaded?
            if (isLoaded)
            {
                OnLoadComplete();
                yield break;
            }
            
            isLoading = true;

            _loadStartTimeStamp = CorgiTime.GetUtcNowMillisOffset();

            // You have to read all data from resource (server) to memory
            foreach (string prefabPath in prefabPathList)
            {
                if (prefabPath != null)
                {
                    // With _maxAssetCount at 1, a path that already produced an instance for this
                    // loader is skipped, so each path is instantiated at most once.
                    if (_assetCountDict.ContainsKey(prefabPath))
                    {
                        if (_assetCountDict[prefabPath] >= _maxAssetCount)
                            continue;
                    }

                    // load from resources
                    IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(prefabPath);
                    if (resStack != null)
                    {
                        // Polls once per frame until the stack reports IsDone.
                        while (!resStack.IsDone)
                            yield return 0;

                        // spawn new prefab
                        // instantiate
                        GameObject go = resStack.Alloc();
                        if (go != null)
                        {
                            // The count rises only when Alloc returns an object.
                            if (_assetCountDict.ContainsKey(prefabPath))
                                _assetCountDict[prefabPath]++;
                            else
                                _assetCountDict.Add(prefabPath, 1);

                            // set layer
                            if (!ignoreRootLayer)
                            {
                                CorgiArtTools.SetLayer(go, root.gameObject.layer, true);
                            }

                            // attach to root object
                            go.transform.parent = root;

                            // move, rotate, scale fit root object
                            ResourceObject resObject = go.GetComponent<ResourceObject>();
                            if (resObject != null)
                            {
                                resObject.ResetTransform();
                            }
                        }
                        else
                        {
                            Debug.LogError(CorgiString.Format("PrefabLoader::<failed to alloc prefab> : {0}", prefabPath));
                        }
                    }
                    // Yields one frame after each non-null path, which spreads instantiation over
                    // several frames.
                    yield return 0;
                }
                else
                {
                    Debug.LogError("PrefabLoader::<prefabPath is null>");
                }
            }
            
            // OnPreLoadComplete is empty here. The loader is then marked loaded, and
            // OnLoadComplete runs one frame later.
            OnPreLoadComplete();

            isLoaded = true;

            yield return 0;

            OnLoadComplete();
        }

        protected override void OnPreLoadComplete()
        {
        }

        protected override void OnLoadCancel()
        {
            StopAllCoroutines();
            
            if (current == this)
                current = null;

            base.OnLoadCancel();
        }

        protected override void OnLoadComplete()
        {
            StopAllCoroutines();

            if (current == this)
                current = null;

            base.OnLoadComplete();
        }

        int _modelIndex = 0;

        /// <summary>
        /// An index at or beyond anchorLocalPositionList.Count, or a missing root, leaves the root
        /// where it is.
        /// </summary>
        public void SetRootLocalPosition(int index){
            
            if(root != null && index < anchorLocalPositionList.Count){
                root.localPosition = anchorLocalPositionList[index];
            }
            
        }

        public void SetShadowVisible(bool visible) {
            // Adjusts only the first CharacterColorOverlay found on this object or its children.
            // If there is none, nothing changes.
            CharacterColorOverlay cCO = GetComponentInChildren<CharacterColorOverlay>();
            if(cCO != null) {
                cCO.SetShadowVisible(visible);
            }
        }

        Dictionary<string, int> _assetCountDict = new Dictionary<string, int>();
        int _maxAssetCount = 1;
    }
}
