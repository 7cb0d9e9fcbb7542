/*
 * Holds the animation-event callbacks for a title door. A finished close marks the door closed and
 * plays the idle clip; a finished open disables the Animator and hides the object.
 */
using UnityEngine;

public class TitleDoor : MonoBehaviour 
{
	public bool isClosed = false;
	Animator _animator;
	
	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	//애니메이션에서 호출
	public void OnFinishedCloseDoor()
	{
		isClosed = true;
		_animator.Play("ui_dooropening_idle");
	}

	public void OnFinishedOpenDoor()
	{
		_animator.enabled = false;
		gameObject.SetActive(false);
	}
}
