/*
 * Spawns copies of a prefab in waves around this object. Start runs OffsetSpawnAround, which
 * launches iOffsetCreateCount SpawnAround coroutines fOffsetTimeInverval seconds apart, shifting a
 * shared offset by vOffsetVal after each wave. Each SpawnAround instantiates iCreateCount copies
 * at the offset plus random jitter within ±rndVal, one every fTimeInverval seconds, and sorts each
 * copy into a layer by its depth. Awake registers a MemoryManager pool for the prefab, pre-created
 * with iOffsetCreateCount objects, unless one already exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi;

public class FX_RandCreate : MonoBehaviour
{
    public GameObject Fx_toCreate;
    /// <summary>
    /// The counter is shared by all running waves, so generated names stay unique across them.
    /// </summary>
    private int count;
    public int iCreateCount = 10;
    public float fTimeInverval = 1.0f;
    public Vector3 rndVal = Vector3.zero;

    public int iOffsetCreateCount = 10;
    public float fOffsetTimeInverval = 1.0f;
    public float fOffsetDestroyInverval = 2.0f;
    public Vector3 vOffsetVal = Vector3.zero;
    /// <summary>
    /// This starts at zero and is advanced once per wave without being reset.
    /// </summary>
    private Vector3 currentOffset = Vector3.zero;

    // Use this for initialization
    void Awake()
    {
        if (!Singleton<global::Corgi.UI.MemoryManager>.Instance.HasPrefabPool(Fx_toCreate))
        {
            var pool = Singleton<global::Corgi.UI.MemoryManager>.Instance.CreatePrefabPool(Fx_toCreate);
            pool.Create(iOffsetCreateCount);
            Singleton<global::Corgi.UI.MemoryManager>.Instance.AddPrefabPool(pool);
        }
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(OffsetSpawnAround());
    }

    IEnumerator SpawnAround(Vector3 offset)
    {
        CorgiSortingLayer layerName = CorgiSortingLayer.SL_Level0;

        yield return 0;

        for (int i = 0; i < iCreateCount; i++)
        {
            GameObject go = null;
            if (Fx_toCreate != null)
            {
                count++;
                Vector3 newPos = Vector3.zero;
                // Example: position x 0, offset x 2 and rndVal.x 1 give an x between 1 and 3.
                newPos.x = transform.position.x + offset.x + Random.Range(-rndVal.x, rndVal.x);
                newPos.y = transform.position.y + offset.y + Random.Range(-rndVal.y, rndVal.y);
                newPos.z = transform.position.z + offset.z + Random.Range(-rndVal.z, rndVal.z);

                go = GameObject.Instantiate(Fx_toCreate, newPos, Quaternion.identity) as GameObject;
                go.transform.localScale = transform.localScale;
                go.name = ("Effect_" + count);

                // A larger z maps to a lower level: z 32 gives SL_Level0, 27 gives SL_Level1, 22
                // gives SL_Level2 and 10 gives SL_Level3.
                if (newPos.z >= 30f)
                {
                    layerName = CorgiSortingLayer.SL_Level0;
                }
                else if (newPos.z >= 25f)
                {
                    layerName = CorgiSortingLayer.SL_Level1;
                }
                else if (newPos.z >= 20f)
                {
                    layerName = CorgiSortingLayer.SL_Level2;
                }
                else
                {
                    layerName = CorgiSortingLayer.SL_Level3;
                }
            }
            
            // The layer is applied only after this wait, so a new copy keeps its prefab's sorting
            // for fTimeInverval seconds.
            yield return new WaitForSeconds(fTimeInverval);

            if(go != null)
            {
                CorgiArtTools.SetSortingLayer(go, layerName);
            }
        }
    }

    // Use this for initialization
    IEnumerator OffsetSpawnAround()
    {
        yield return 0;
        for (int i = 0; i < iOffsetCreateCount; i++)
        {
            // The offset is passed by value, so each wave keeps the offset it had at launch even
            // after it advances.
            StartCoroutine(SpawnAround(currentOffset));

            currentOffset += vOffsetVal;

            yield return new WaitForSeconds(fOffsetTimeInverval);
        }
    }
}
