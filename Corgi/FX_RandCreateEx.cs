/*
 * Pooled variant of wave spawning. Start, and every later re-enable, runs OffsetSpawnAround. That
 * coroutine resets the offset to groupOffset and launches groupCount SpawnAround coroutines
 * groupCreateDelay seconds apart, adding groupOffsetAdd after each group. Each SpawnAround takes
 * unitCount objects from MemoryManager, places them with random jitter within ±rndVal, optionally
 * schedules their return after unitDestroyDelay, and sets a sorting layer from their z. Awake
 * registers a pool for fxPrefab, pre-created with unitCount objects, unless one already exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi;

namespace Corgi
{
    public class FX_RandCreateEx : MonoBehaviour
    {
        public GameObject fxPrefab;

        int _count;
        public int groupCount = 10;
        public float groupCreateDelay = 1.0f;
        public int unitCount = 10;
        public float unitCreateDelay = 1.0f;
        public float unitDestroyDelay = 0;

        public Vector3 groupOffset = Vector3.zero;
        public Vector3 groupOffsetAdd = Vector3.zero;

        public Vector3 rndVal = Vector3.zero;

        private Vector3 _currentOffset = Vector3.zero;

        /// <summary>
        /// The first OnEnable runs before Start, so this flag stops that call from starting a
        /// second run alongside Start's. Only later re-enables restart spawning here.
        /// </summary>
        private bool _started;

        // Use this for initialization
        void Awake()
        {
            if (!Singleton<global::Corgi.UI.MemoryManager>.Instance.HasPrefabPool(fxPrefab))
            {
                var pool = Singleton<global::Corgi.UI.MemoryManager>.Instance.CreatePrefabPool(fxPrefab);
                pool.Create(unitCount);
                Singleton<global::Corgi.UI.MemoryManager>.Instance.AddPrefabPool(pool);
            }
        }

        // Use this for initialization
        void Start()
        {
            _started = true;
            StartCoroutine(OffsetSpawnAround());
        }

        private void OnEnable()
        {
            if (_started)
            {
                StartCoroutine(OffsetSpawnAround());
            }
        }

        // Use this for initialization
        IEnumerator OffsetSpawnAround()
        {
            yield return 0;

            // Resetting here makes every run begin at groupOffset instead of where the previous
            // run stopped.
            _currentOffset = groupOffset;

            for (int i = 0; i < groupCount; i++)
            {
                // The current offset is copied into the coroutine, so changing it afterwards does
                // not move groups already running.
                StartCoroutine(SpawnAround(_currentOffset));

                _currentOffset += groupOffsetAdd;

                yield return new WaitForSeconds(groupCreateDelay);
            }
        }

        IEnumerator SpawnAround(Vector3 offset)
        {
            CorgiSortingLayer layerName = CorgiSortingLayer.SL_Level0;

            for (int i = 0; i < unitCount; i++)
            {
                GameObject go = null;

                if (fxPrefab != null)
                {
                    _count++;

                    Vector3 newPos = Vector3.zero;
                    // Example: position x 5, offset x 1 and rndVal.x 2 give an x between 4 and 8.
                    newPos.x = transform.position.x + offset.x + Random.Range(-rndVal.x, rndVal.x);
                    newPos.y = transform.position.y + offset.y + Random.Range(-rndVal.y, rndVal.y);
                    newPos.z = transform.position.z + offset.z + Random.Range(-rndVal.z, rndVal.z);

                    //利用物件池
                    go = Singleton<global::Corgi.UI.MemoryManager>.Instance.New(fxPrefab);

                    if (go != null)
                    {
                        go.SetActive(true);
                        go.transform.localPosition = newPos;
                        go.transform.localScale = transform.localScale;
                        // The shared counter keeps names unique across groups, for example
                        // fxPrefab's name followed by _1, then _2.
                        go.name = string.Format("{0}_{1}", fxPrefab.name, _count);

                        //判斷刪除
                        if (unitDestroyDelay > 0)
                        {
                            Singleton<global::Corgi.UI.MemoryManager>.Instance.Free(go, unitDestroyDelay);
                        }

                        // Thresholds are lower than in FX_RandCreate. For example, z 15 gives
                        // SL_Level1, 10 gives SL_Level2 and 5 gives SL_Level3.
                        if (newPos.z >= 20f)
                        {
                            layerName = CorgiSortingLayer.SL_Level0;
                        }
                        else if (newPos.z >= 13f)
                        {
                            layerName = CorgiSortingLayer.SL_Level1;
                        }
                        else if (newPos.z >= 9f)
                        {
                            layerName = CorgiSortingLayer.SL_Level2;
                        }
                        else
                        {
                            layerName = CorgiSortingLayer.SL_Level3;
                        }
                    }
                }

                //因為使用物件池, 必須等待畫面刷新才能取得對應 SortingOrder 6
                yield return 0;

                // go stays null when fxPrefab is missing or the pool returns nothing, and then no
                // layer is set.
                if (go != null)
                {
                    CorgiArtTools.SetSortingLayer(go, layerName);
                }

                // The delay still runs for units that produced no object, so a group's total
                // duration stays fixed.
                yield return new WaitForSeconds(unitCreateDelay);
            }
        }
    }
}
