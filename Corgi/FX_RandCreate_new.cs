/*
 * Spawns bursts of randomly picked effect prefabs around this object and destroys each copy after
 * _destroyTime. Each enable resets the drift offset and starts OffsetSpawnAround, which launches
 * _OffsetCreateCount SpawnAround coroutines, moving the offset by _Offset_RndVal between launches.
 * Each burst then creates _createCount jittered copies, and the bursts overlap because each runs
 * as its own coroutine.
 */
using UnityEngine;
using System.Collections;

namespace Corgi
{
	/// <summary>
	/// 特效循环特效特效挂载脚本
	/// </summary>
	public class FX_RandCreate_new : MonoBehaviour
	{
		//特效数组
		public GameObject[] Fx_toCreate;

		//每次生成次数
		public int _createCount = 1;
		//生成模型间隔时间浮动比率
		public float _ratioTime_a = 10f;
		//生成模型间隔时间
		public float _creat_Interval = 1f;
		//生成模型偏移
		public Vector3 _creat_OffsetVal = Vector3.zero;



		//偏移生成次数
		public int _OffsetCreateCount = 10;
		//偏移间隔时间浮动比率
		public float _ratioTime_b = 10f;
		//偏移生成时间间隔
		public float _Offset_Interval = 1f;
		//偏移随机值
		public Vector3 _Offset_RndVal = Vector3.zero;
		//缓动移动值
		private Vector3 currentOffset = Vector3.zero;
		//旋转随机
		public Vector3 rndRotVal = Vector3.zero;
		//销毁时间
		public float _destroyTime = 1f;

		private void OnEnable()
		{
			currentOffset = Vector3.zero;
			//生成特效
			if (gameObject.activeInHierarchy) {
				StartCoroutine (OffsetSpawnAround ());
			}
		}

		IEnumerator SpawnAround(Vector3 offset)
		{
			yield return 0;
			//循环次数
			for(int i=0; i<_createCount; i++)
			{
				if(Fx_toCreate != null)
				{
					//设置特效位置
					Vector3 newPos = Vector3.zero;
					newPos.x = transform.position.x + offset.x + Random.Range(-_creat_OffsetVal.x,_creat_OffsetVal.x);
					newPos.y = transform.position.y + offset.y + Random.Range(-_creat_OffsetVal.y,_creat_OffsetVal.y);
					newPos.z = transform.position.z + offset.z + Random.Range(-_creat_OffsetVal.z,_creat_OffsetVal.z);
					//设置特效角度
					Vector3 newRot = Vector3.zero;
					// Half of rndRotVal is the reach each way, so an x of 20 tilts a copy up to 10
					// degrees around x.
					newRot.x =  transform.eulerAngles.x + Random.Range(-rndRotVal.x ,rndRotVal.x) * 0.5f;
					newRot.y =  transform.eulerAngles.y + Random.Range(-rndRotVal.y, rndRotVal.y) * 0.5f;
					newRot.z =  transform.eulerAngles.z + Random.Range(-rndRotVal.z, rndRotVal.z) * 0.5f;

					//从特效数组取一个特效
					GameObject Fx_prefabs = Fx_toCreate[Random.Range(0,Fx_toCreate.Length)];

					//构建特效 
					GameObject creatfx = CreatePrefab(Fx_prefabs.gameObject,newPos,Quaternion.Euler(newRot));

					//销毁特效              
					DestroyPrefab(creatfx,_destroyTime);
				}
					
				// The interval is changed in place and carries over between iterations and
				// enables: with interval 1 and _ratioTime_a 10 the change lies in [-0.1, 0.1], so
				// the next wait is 0.9 to 1.1 seconds.
				_creat_Interval += Random.Range(-_creat_Interval ,_creat_Interval) * _ratioTime_a * 0.01f;
				yield return new WaitForSeconds(_creat_Interval);

			}
		}

		//偏移生成次数
		IEnumerator OffsetSpawnAround()
		{
			yield return 0;
			for(int i = 0; i<_OffsetCreateCount; i++)
			{
				// offset is a Vector3 value, so each burst keeps the offset it started with while
				// currentOffset moves on; with _Offset_RndVal (1,0,0) the bursts sit at x offsets
				// 0, 1, 2 and so on.
				StartCoroutine(SpawnAround(currentOffset));
				currentOffset += _Offset_RndVal;
				_Offset_Interval +=Random.Range(-_Offset_Interval ,_Offset_Interval) * _ratioTime_b * 0.01f;
				yield return new WaitForSeconds(_Offset_Interval);
			}
		}

		//构建特效
		GameObject CreatePrefab(GameObject fxPrefab, Vector3 newPos, Quaternion quaternion)
		{
			GameObject go = null;              
			go = (GameObject)Instantiate(fxPrefab);
			if(go != null){
				//激活物体
				go.SetActive(true);
				// The copy has no parent, so its local pose is its world pose.
				go.transform.localPosition = newPos;
				go.transform.localRotation = quaternion;
			}
			return go;
		}

		//销毁特效              
		void DestroyPrefab(GameObject go, float destroyDelay)
		{
			GameObject.Destroy(go,destroyDelay);
		}
	}
}
