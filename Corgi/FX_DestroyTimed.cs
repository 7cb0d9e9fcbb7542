/*
 * Destroys its own game object destroyTime seconds after Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class FX_DestroyTimed : MonoBehaviour
{

	public virtual void Start ()
	{
		GameObject.Destroy(gameObject, destroyTime);
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
	public float destroyTime = 5;
}
