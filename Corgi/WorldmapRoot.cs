/*
 * Builds a world map from a list of prefabs after an optional delay, then sets isLoaded, which
 * WorldmapBuilder polls. Any child that is itself a WorldmapRoot is waited on before the next
 * prefab is built, so nested maps finish from the inside out. After building, sprite renderers
 * with no sprite are removed and animation culling is set for the children.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Corgi.GameLogic;

public class WorldmapRoot : MonoBehaviour
{
	public float startDelay = 0f;
	public Transform root;

	[HideInInspector]
	public bool isLoaded = false;
	public bool forceStartLoad = false;

	public List<GameObject> prefabList = new List<GameObject>();

	void Awake()
	{
		isLoaded = false;
	}

	IEnumerator Start()
	{
		// Outside play mode this only adds one frame of waiting; the same steps run afterwards.
		if (!Application.isPlaying)
		{
			yield return null;
		}

		yield return new WaitForSeconds(startDelay);
		
		foreach (GameObject prefabGo in prefabList)
		{
			GameObject go = (GameObject)Instantiate(prefabGo);
			go.name = prefabGo.name;
			// Local rotation, scale and position are copied after parenting, so each piece keeps
			// its prefab layout relative to root.
			go.transform.parent = root;
			go.transform.localRotation = prefabGo.transform.localRotation;
			go.transform.localScale = prefabGo.transform.localScale;
			go.transform.localPosition = prefabGo.transform.localPosition;
			
			if(go.GetComponent<WorldmapRoot>() != null)
			{
				while(go.GetComponent<WorldmapRoot>().isLoaded == false)
				{
					yield return true;
				}
			}

			Debug.Log("Load WorldmapRoot : " + prefabGo.name);
			yield return new WaitForSeconds(0);
		}

		SpriteRenderer[] spriteRenders = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

		foreach(SpriteRenderer spr in spriteRenders)
		{
			if(spr.sprite == null)
			{
				GameObject.Destroy(spr);
			}
		}

		// Culling
		var animationList = this.gameObject.GetComponentsInChildren<Animation>();
		foreach (Animation ani in animationList)
		{
			ani.cullingType = AnimationCullingType.BasedOnRenderers;
		}

		var animatorList = this.gameObject.GetComponentsInChildren<Animator>();
		foreach (Animator ani in animatorList)
		{
			ani.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
		}


		isLoaded = true;

		yield return null;

	}

	/// <summary>
	/// Builds the same prefabs with no waiting and does not set isLoaded. Each nested WorldmapRoot
	/// gets its own transform as root and runs ForcedLoad through Invoke.
	/// </summary>
	void ForcedLoad()
	{
		foreach (GameObject prefabGo in prefabList)
		{
			GameObject go = (GameObject)Instantiate(prefabGo);

			go.name = prefabGo.name;
			go.transform.parent = root;
			go.transform.localRotation = prefabGo.transform.localRotation;
			go.transform.localScale = prefabGo.transform.localScale;
			go.transform.localPosition = prefabGo.transform.localPosition;

			if(go.GetComponent<WorldmapRoot>() != null)
			{
				go.GetComponent<WorldmapRoot>().root = go.transform;
				go.GetComponent<WorldmapRoot>().Invoke("ForcedLoad", 0);
			}

			Debug.Log("Load WorldmapRoot : " + prefabGo.name);
		}
	}

	public void OnAnimationEvent()
	{

	}

}
