/*
 * Places one hidden copy of the effect prefab at each listed point, parented to this object,
 * during Awake. Each enable then waits delayPerSpawn seconds, switches every copy off and back on,
 * and, if meshCollision is set, drops each copy onto the first collider found by a downward ray
 * from maxCollisionHeight. The copies are created once and reused on every later enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Corgi
{
    public class FX_Spawner_single : MonoBehaviour
    {

        /// <summary>
        /// 特效
        /// </summary>
        public Transform effect;

        /// <summary>
        /// 物体碰撞
        /// </summary>
        public bool meshCollision = false;

        //碰撞偏移值
        public float collisionOffsetY = 0;

        /// <summary>
        /// Spawn的尺寸
        /// </summary>
        public float gizmoSize = 1f;

        /// <summary>
        /// 位置
        /// </summary>
        public List<Transform> Point = new List<Transform>();

        //延迟时间Spawn
        public float delayPerSpawn = 1;
        //最大觉高度
        public float maxCollisionHeight = 10;

        //定点特效
        private List<Transform> effectLoaded = new List<Transform>();


        void Awake()
        {

            //如果坐标为空就返回
            if (null == Point)
            {
                return;
            }

            // Null points are skipped, so effectLoaded can hold fewer entries than Point and its
            // indices need not match those of Point.
            for (int i = 0; i < Point.Count; i++)
            {
                //如果坐标为空
                if (null == Point[i])
                {
                    continue;
                }

                GameObject go = CreatePrefab(effect.gameObject, Vector3.zero, Quaternion.identity);

                //创建特效
                if (go != null)
                {
                    Transform trans = go.transform;

                    if (trans != null)
                    {
                        //创建特效，把它放置好，使隐藏
                        trans.gameObject.SetActive(false);
                        // As children, the copies move with this object after they are placed.
                        trans.parent = transform;
                        trans.position = Point[i].position;
                        trans.rotation = Point[i].rotation;
                        effectLoaded.Add(trans);
                    }
                }
            }
        }

        void OnEnable()
        {
            //使它生成
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(Play());
            }

        }

        IEnumerator Play()
        {
            yield return new WaitForSeconds(delayPerSpawn);

            //进行位置调整
            if (null == effectLoaded)
            {
                yield break;
            }

            //先全部设置为，不激活
            for (int i = 0; i < effectLoaded.Count; i++)
            {

                // Turning every copy off before turning it on again makes each one go through
                // activation anew on every enable, even if it was still active.
                effectLoaded[i].gameObject.SetActive(false);

            }

            //循环全部位置
            for (int i = 0; i < effectLoaded.Count; i++)
            {

                //当前特效
                Transform cachedEffect = effectLoaded[i];

                //未激活的特效。激活
                cachedEffect.gameObject.SetActive(true);

                //碰撞
                if (meshCollision)
                {


                    //碰撞最高值
                    Vector3 tempv = cachedEffect.position;
                    // The ray starts at this fixed world height above the copy's x and z, so
                    // colliders above maxCollisionHeight are not hit; without a hit the copy is
                    // left at that height.
                    tempv.y = maxCollisionHeight;


                    RaycastHit hit;
                    if (Physics.Raycast(tempv, Vector3.down, out hit, float.PositiveInfinity))
                    {
                        // With ground at y 2 and collisionOffsetY 0.1, the copy ends at y 2.1.
                        tempv.y = hit.point.y + collisionOffsetY;
                    }

                    cachedEffect.position = tempv;
                }
            }
        }

        GameObject CreatePrefab(GameObject fxPrefab, Vector3 newPos, Quaternion quaternion)
        {
            GameObject go = null;
            go = (GameObject)Instantiate(fxPrefab);
            if (go != null)
            {
                go.transform.localPosition = newPos;
                go.transform.localRotation = quaternion;
            }
            return go;
        }

        void DestroyPrefab(GameObject go, float destroyDelay)
        {
            Destroy(go, destroyDelay);
        }

        /// <summary>
        /// Draws a wire sphere of radius gizmoSize at this object in the Scene view.
        /// </summary>
        void OnDrawGizmos()
        {
            Gizmos.DrawWireSphere(transform.position, gizmoSize);
        }
    }

}
