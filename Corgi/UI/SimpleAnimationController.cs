/*
 * Starts every legacy Animation state, or else the Animator, at a set fraction of its length and a
 * set speed, on each enable.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	public class SimpleAnimationController : MonoBehaviour
	{
		public float speed = 1.0f;
		public float time = 0.0f;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>
		/// Set once an Animation or Animator was found, so Start skips a second run after OnEnable.
		/// </summary>
		protected bool initialized = false;
		

		void Start()
		{
			if(!initialized)
				StartAnimation();
		}

		void OnEnable()
		{
			StartAnimation();
		}

		void StartAnimation()
		{
			var animation = this.GetComponent<Animation>();
			if(animation!=null)
			{
				foreach(AnimationState state in animation)
				{
					if(state==null)
						continue;

					// time is a fraction of the clip: 0.5 on a 2 second state gives 1 second.
					state.time = state.length * time;
					state.speed = speed;

					// WrapMode.Default leaves each state's own wrap mode unchanged.
					if(wrapMode != WrapMode.Default)
						state.wrapMode = wrapMode;
				}

				initialized = true;
			}
			else
			{
				var animator = this.GetComponent<Animator>();
				if(animator!=null)
				{
					// Plays state hash 0 on layer 0 at normalized time `time`.
					animator.Play(0, 0, time);
					animator.speed = speed;

					initialized = true;
				}
			}
		}
	}
}
