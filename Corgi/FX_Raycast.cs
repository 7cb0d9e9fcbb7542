/*
 * Moves moveThis to where a main-camera ray through the mouse hits a collider, spawns the selected
 * prefab there while the left button is held, and cycles the selection with the arrow keys,
 * showing its index in writeThis.
 */
using System;
using UnityEngine;

[Serializable]
public class FX_Raycast : MonoBehaviour
{

	public virtual void Start ()
	{
		writeThis.text = selected.ToString();
	}

	public virtual void Update ()
	{
		// Both cooldowns tick down every frame; spawning or changing selection waits until they
		// reach zero.
		if(creatInterval > 0)
		{
			creatInterval -= Time.deltaTime;
		}
		
		if(nextFpb > 0)
		{
			nextFpb -= Time.deltaTime;
		}
		
		Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(cameraRay, out hit))
		{
			moveThis.transform.position       = hit.point + (Vector3.up * MupP);
			
			
			if(Input.GetMouseButton(0) && !(creatInterval > 0))
			{
				GameObject effect = ((GameObject) UnityEngine.Object.Instantiate(createThis[selected], moveThis.transform.position, moveThis.transform.rotation));
				
				// Limits held-button spawning to one effect per 0.4 seconds.
				creatInterval = 0.4f;
			}
		}
		if(Input.GetKeyDown(KeyCode.UpArrow) && !(nextFpb > 0))
		{
			selected ++;
			// Wraps around; with three prefabs, 2 goes to 0.
			if(selected > createThis.Length-1) selected = 0;
			
			writeThis.text = selected.ToString();
			nextFpb = 0.1f;
		}
		if(Input.GetKeyDown(KeyCode.DownArrow) && !(nextFpb > 0))
		{
			selected --;
			if(selected < 0) selected = createThis.Length-1;
			
			writeThis.text = selected.ToString();
			nextFpb = 0.1f;
		}
	}

	public virtual void Main ()
	{
	}
	public GameObject moveThis;
	public RaycastHit hit;
	public GameObject[] createThis;
	public int selected = 0;
	public GUIText writeThis;
	public float MupP = 0;
	private float creatInterval = 0;
	private float nextFpb = 0;
}
