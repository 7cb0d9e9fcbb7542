/*
 * In Awake, moves the object to the offset's x and y, in local or world space, keeping its current
 * world z.
 */
using UnityEngine;

public class UISetStartingPosition : MonoBehaviour 
{
	public bool isLocal = false;
	public Vector2 v2PosOffset = Vector2.zero;

	void Awake()
	{
		float zPos = transform.position.z;

		if(isLocal)
			transform.localPosition = new Vector3(v2PosOffset.x, v2PosOffset.y, zPos);
		else
			transform.position = new Vector3(v2PosOffset.x, v2PosOffset.y, zPos);
	}
}
