using UnityEngine;

public class DebugDontDestory : MonoBehaviour
{
	private bool _isActive;
	
	// Use this for initialization
	void Awake ()
	{
		// The object is destroyed on wake, whatever _isActive holds.
		Destroy(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		if(_isActive == false)
		{
			Destroy(gameObject);
		}
	}
}
