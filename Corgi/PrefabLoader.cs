/*
 * Instantiates a list of prefabs and allocates pooled objects by path under a root transform,
 * spreading the work over frames in a coroutine, then fires completion callbacks. LoadPrefab
 * starts Load, which waits startDelay and hands off to LoadStart; LoadStart sets isLoading,
 * creates each entry and finally sets isLoaded and calls OnLoadComplete. The two progress counters
 * let a load that was stopped by disabling pick up where it left off when re-enabled. Subclasses
 * hook in through OnPreLoadComplete, OnLoadCancel and OnLoadComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Corgi.GameLogic;

namespace Corgi
{
	public class PrefabLoader : MonoBehaviour
	{
		public List<GameObject> prefabList = new List<GameObject>();
		public List<string> prefabPathList = new List<string>();

		public float startDelay = 0.0f;
		public bool ignoreRootLayer = false;
		/// <summary>
		/// Parent for every created object; Awake falls back to this transform when unset.
		/// </summary>
		public Transform root = null;

		public List<EventDelegate> LoadCompleteEvents = new List<EventDelegate>();
		public delegate void LoadCompleteCallback(PrefabLoader prefabLoader);
		public LoadCompleteCallback OnLoadCompleteCallback = null;

		[HideInInspector]
		public bool isLoading = false;
		[HideInInspector]
		public bool isLoaded = false;

		protected string _prefabName = null;
		protected long _loadStartTimeStamp = 0;
		/// <summary>
		/// Count of list entries already handled, so a resumed LoadStart skips them. If the load
		/// stopped after the second of three prefabs, this is 2 and indices 0 and 1 are skipped.
		/// </summary>
		protected int _loadedPrefabCount = 0;
		protected int _loadedPathCount = 0;
		

		//===========================================
		//public properties
		//===========================================
		public string PrefabName { get { return _prefabName; }}

		//===========================================
		//unity functions
		//===========================================
		protected virtual void Awake()
		{
			if(root==null)
				root = this.transform;

			// Drops any prefab whose name matches an existing child of root, so it is not
			// instantiated again. The break is needed because the list is changed during the
			// foreach.
			for (int i = 0; i < root.childCount; ++i)
			{
				foreach(var prefabGo in prefabList)
				{
					if(prefabGo.name==root.GetChild(i).name)
					{
						prefabList.Remove(prefabGo);
						break;
					}
				}
			}
		}

		void Start()
		{
			LoadPrefab();
		}

		void OnEnable()
		{
			// OnEnable runs before Start on the first enable, so both can start a Load; Load's
			// checks and StopAllCoroutines keep a single LoadStart.
			LoadPrefab();
		}

		void OnDisable()
		{
			// Stopping halts LoadStart mid-list; the counters and isLoaded are kept so OnEnable
			// resumes rather than restarts.
			StopAllCoroutines();
			
			if(isLoading)
				OnLoadCancel();
		}

		void OnDestroy()
		{
			// Disposes the pool stack for each path this loader allocated from when the loader
			// goes away.
			foreach(var prefabPath in prefabPathList)
			{
				if(prefabPath==null)
					continue;

				if(ResourcePool.instance.HasResourcesStack(prefabPath))
				{
					var resStack = ResourcePool.instance.GetResourcesStack(prefabPath);
					if(resStack != null)
						resStack.Dispose();
				}
			}
		}

		//===========================================
		//public and protected functions
		//===========================================
		void LoadPrefab()
		{
			if(!isLoading && !isLoaded)
			{
				StartCoroutine("Load");
			}
			else if(isLoaded)
			{
				_loadStartTimeStamp = CorgiTime.GetUtcNowMillisOffset();
				OnLoadComplete();
			}
		}

		protected IEnumerator Load()
		{
			if(isLoading || isLoaded)
				yield break;

			yield return new WaitForSeconds(startDelay);
			
			if(!isLoading && !isLoaded)
			{
				// Cancels any other Load still waiting on its delay, so only one LoadStart runs.
				StopAllCoroutines();
				StartCoroutine(LoadStart());
			}
		}

		protected virtual IEnumerator LoadStart()
		{
			if(isLoading)
				yield break;

			if(isLoaded)
			{
				OnLoadComplete();
				yield break;
			}

			isLoading = true;
			_loadStartTimeStamp = CorgiTime.GetUtcNowMillisOffset();

			int prefabIndex = 0;
			foreach(var prefabGo in prefabList)
			{
				if(prefabIndex++ < _loadedPrefabCount)
					continue;

				if(prefabGo!=null)
				{
					// Yields one frame per prefab to spread instantiation cost.
					yield return 0;

					if(_prefabName==null)
						_prefabName = prefabGo.name;

					//find gameobject
					var go = Object.Instantiate(prefabGo) as GameObject;
					_loadedPrefabCount = prefabIndex;
				
					if(go!=null)
					{
						if(!ignoreRootLayer)
							CorgiArtTools.SetLayer(go, root.gameObject.layer, true);

						go.transform.parent = root;
						go.transform.localRotation = prefabGo.transform.localRotation;
						go.transform.localScale = prefabGo.transform.localScale;
						go.transform.localPosition = prefabGo.transform.localPosition;
						
						if(go.GetComponent<PrefabLoader>()!=null)
						{
							// A nested PrefabLoader must finish its own load before this one moves
							// on.
							while(!go.GetComponent<PrefabLoader>().isLoaded)
								yield return 0;
						}

						Corgi.UI.ICorgiRegistableWidget widget = go.GetComponent<Corgi.UI.ICorgiRegistableWidget>();
						if(widget != null)
						{
							widget.OnPreLoadComplete();
						}
					}
					else
					{
						Debug.LogError( CorgiString.Format("PrefabLoader::<failed to load prefab> : {0}", prefabGo.name) );
					}
				}
				else
				{
					Debug.LogError("PrefabLoader::<prefabGo is null>");
				}
			}

			int pathIndex = 0;
			foreach(var prefabPath in prefabPathList)
			{
				if(pathIndex++ < _loadedPathCount)
					continue;

				if(prefabPath!=null)
				{
					IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(prefabPath);
					if(resStack != null)
					{
						// Waits each frame until the pool stack reports its resource ready before
						// allocating.
						while(!resStack.IsDone)
							yield return 0;

						var go = resStack.Alloc();
						_loadedPathCount = pathIndex;
						if(go!=null)
						{
							if(!ignoreRootLayer)
								CorgiArtTools.SetLayer(go, root.gameObject.layer, true);

							go.transform.parent = root;

							ResourceObject resObject = go.GetComponent<ResourceObject>();
							if(resObject!=null)
								resObject.ResetTransform();
						}
						else
						{
							Debug.LogError( CorgiString.Format("PrefabLoader::<failed to alloc prefab> : {0}", prefabPath) );
						}
					}

					yield return 0;
				}
				else
				{
					Debug.LogError("PrefabLoader::<prefabPath is null>");
				}
			}

			OnPreLoadComplete();

			// isLoaded is set before the extra frame so callbacks and parent loaders waiting on it
			// see the finished state.
			isLoaded = true;
			yield return 0;

			OnLoadComplete();
		}

		protected virtual void OnPreLoadComplete()
		{

		}

		protected virtual void OnLoadCancel()
		{
			isLoading = false;
		}

		protected virtual void OnLoadComplete()
		{
			// Clears isLoading both after a fresh load and when LoadPrefab re-fires completion.
			isLoading = false;

			long duration = CorgiTime.GetUtcNowMillisOffset() - _loadStartTimeStamp;

			if(OnLoadCompleteCallback != null)
				OnLoadCompleteCallback(this);

			foreach(var eventDelegate in LoadCompleteEvents)
			{
				if(eventDelegate != null)
					eventDelegate.Execute();
			}
		}
	}
}
