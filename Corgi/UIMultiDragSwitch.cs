using UnityEngine;

public class UIMultiDragSwitch : MonoBehaviour {

	UIDragScrollView[] _drag;
	// Use this for initialization
	void Start () {
		// Collects every UIDragScrollView on this same object.
		_drag = GetComponents<UIDragScrollView>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDragStart()
	{

	}
}
