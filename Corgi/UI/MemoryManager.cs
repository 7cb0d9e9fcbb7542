/*
 * Pools GameObject clones by source prefab. New finds the pool registered for a prefab, or creates
 * a MultiPrefabPool component on one shared GenericPrefabPoolObject, and takes a clone from it.
 * Free returns an instance to its pool through the PrefabObject component on that instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class MemoryManager : Singleton<MemoryManager> {
		private GameObject genericPrefabPoolObject;
		
		private int prefabPoolIndex;
		private Dictionary<GameObject, PrefabPool> prefabPoolDictionary = new Dictionary<GameObject, PrefabPool>();
		
		public GameObject New(GameObject prefab) {
			if(prefab == null) {
				UnityEngine.Debug.LogError("A prefab is null.");
				return null;
			}
			
			GameObject clone = null;
			PrefabPool pool = prefabPoolDictionary.ContainsKey(prefab) ? prefabPoolDictionary[prefab] : null;
			if(pool == null) {
				 // The pool made here is not added to the dictionary by this method. Registration
				 // happens only through AddPrefabPool.
				 pool = CreatePrefabPool(prefab);
			}
			
			if(pool != null) {
				clone = pool.New();
			} else {
				UnityEngine.Debug.LogError(CorgiString.Format("A prefabPool is null. <prefab : {0}>", prefab.name.ToString()));
			}
			return clone;
		}
		
		public void Free(GameObject obj) {
			Free(obj, 0);
		}
		
		
		/// <summary>
		/// Objects without a PrefabObject component are ignored. The delay is passed on to
		/// PrefabObject.Free.
		/// </summary>
		public void Free(GameObject obj, float time) {
			PrefabObject p = obj.GetComponent< PrefabObject >();
			if(p != null) {
				p.Free(time);
			}
		}
		
		public void Free(PrefabObject prefabObj) {
			if(prefabObj != null) {
				// An object whose source prefab has no registered pool is left as it is.
				PrefabPool pool = prefabPoolDictionary.ContainsKey(prefabObj.prefabSrcObject) ? prefabPoolDictionary[prefabObj.prefabSrcObject] : null;
				if(pool != null) {
					pool.Store(prefabObj.gameObject);
				}
			}
		}
		
		/// <summary>
		/// A prefab that is already registered is not added again, and the passed pool's own id is
		/// returned unchanged. New ids start at 1 and are not reused after removal.
		/// </summary>
		public int AddPrefabPool(PrefabPool pool) {
			if(prefabPoolDictionary.ContainsKey(pool.Prefab)) {
				return pool.prefabPoolId;
			}
			
			prefabPoolDictionary.Add(pool.Prefab, pool);
			prefabPoolIndex ++;
			pool.prefabPoolId = prefabPoolIndex;
			return pool.prefabPoolId;
		}
		
		public PrefabPool CreatePrefabPool(GameObject prefabObj) {
			// Created on first need and then shared, so every generic pool is a component on this
			// single object.
			if(genericPrefabPoolObject == null) {
				genericPrefabPoolObject = new GameObject();
				genericPrefabPoolObject.name = "GenericPrefabPoolObject";
			}
			if(genericPrefabPoolObject != null) {
				MultiPrefabPool pool = genericPrefabPoolObject.AddComponent< MultiPrefabPool >();
				pool.Set(prefabObj, 2, 2);
				return pool;
			}
			return null;
		}
		
		public void RemovePrefabPool(PrefabPool pool) {			
			if(pool == null || pool.Prefab == null || prefabPoolDictionary == null) {
				return;
			}
			prefabPoolDictionary.Remove(pool.Prefab);
		}
		
		public void ClearPrefabPool() {
			// Drops only the registrations; pool components already added stay on their
			// GameObjects.
			prefabPoolDictionary.Clear();			
		}
		
		public bool HasPrefabPool(GameObject prefab) {
			return prefabPoolDictionary.ContainsKey(prefab);
		}
	}
}
