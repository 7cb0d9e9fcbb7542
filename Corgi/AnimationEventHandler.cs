/*
 * Turns off the object's Animator when an animation event calls OnAnimationEventStop, which stops
 * further animation updates.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour 
{
	Animator _animator;
	
	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public void OnAnimationEventStop()
	{
		if (_animator != null)
			_animator.enabled = false;
	}
}
