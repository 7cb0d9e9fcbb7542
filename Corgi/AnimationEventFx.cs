/*
 * Receives animation events: it spawns effect prefabs by index and tracks them, can hide a tracked
 * effect, forwards parameters and creation notices through optional callbacks, and after a delay
 * tears down the tracked effects and its parent object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationEventFx : MonoBehaviour {

	public delegate void OnEventCreateFxCallback(int index);
	public OnEventCreateFxCallback onCreateFx;
	
	public delegate void OnEventSelfDestoryCallack(float time);
	public OnEventSelfDestoryCallack onSelfDestoryFx;

	public delegate void OnEventParamCallback(string param);
	public OnEventParamCallback onParam;

	public List<GameObject> prefabFxList = new List<GameObject>();
	List<GameObject> managedFxList = new List<GameObject>(); 

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Each spawned effect also destroys itself after 5 seconds. The index here selects a prefab,
	/// while OnEventDeActiveFx indexes managedFxList in spawn order.
	/// </summary>
	public void OnEventCreateFx(int index){
		GameObject go = Instantiate(prefabFxList[index]) as GameObject;
		Destroy(go, 5.0f);
		managedFxList.Add(go);
		if(onCreateFx != null){
			onCreateFx(index);
		}
	}

	public void OnEventParam(string param){
		if(onParam != null){
			onParam(param);
		}
	}


	public void OnEventDeActiveFx(int index){
		managedFxList[index].SetActive(false);
	}

	public void OnEventSelfDestoryParent(float time){
		// Cancelling first means a repeated event restarts the countdown instead of scheduling a
		// second teardown.
		CancelInvoke("SelfParentDestory");
		Invoke("SelfParentDestory", time);
		if(onSelfDestoryFx != null){
			onSelfDestoryFx(time);
		}
	}

	void SelfParentDestory(){
		foreach(GameObject go in managedFxList){
			if(go != null){
				DestroyImmediate(go);
			}
		}
		managedFxList.Clear();
		if(transform.parent != null){
			DestroyImmediate(transform.parent.gameObject);
		}else{
			DestroyImmediate(this.gameObject);
		}
	}

}
