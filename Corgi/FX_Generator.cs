/*
 * Spawns createThis[selected] at moveThis's position, raised by MupP along world up, thisManyTimes
 * times spread evenly over overThisTime seconds, then stops.
 */
using System;
using UnityEngine;

[Serializable]
public class FX_Generator : MonoBehaviour
{

	public virtual void Start ()
	{
		// Gap between spawns; with the defaults, 1.0 / 3 gives about 0.333 seconds.
		trigger = overThisTime / thisManyTimes;
	}

	public virtual void Update ()
	{
		timeCounter += Time.deltaTime;
		if(timeCounter <= trigger || effectCounter >= thisManyTimes)
		{
			return;
		}
		
		GameObject effect = ((GameObject) UnityEngine.Object.Instantiate(createThis[selected], moveThis.transform.position + Vector3.up * MupP, moveThis.transform.rotation));
		effectCounter++;
		
		// Subtracting instead of zeroing keeps the overshoot, so spawn spacing does not drift with
		// frame length.
		timeCounter -= trigger;
	}

	public virtual void Main ()
	{
	}
	public GameObject moveThis;
	public GameObject[] createThis;
	public int selected = 0;
	public float MupP = 0;
	public int thisManyTimes = 3;
	public float overThisTime = 1.0f;
	private float timeCounter;
	private int effectCounter;
	private float trigger;
}
