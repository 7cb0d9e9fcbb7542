/*
 * Sets the inspector's normalized start time, speed and optional wrap mode on each legacy
 * Animation clip, or else replays the Animator's layer 0 from that time. It runs on every enable,
 * and from Start only if no earlier call found a component.
 */
using UnityEngine;

namespace Corgi.Art {
	/// <summary>
	/// ArtSimpleAnimationController 는 간단한 애니메이션 컨트롤러입니다.
	/// </summary>
	public class ArtSimpleAnimationController : MonoBehaviour {
		protected bool initialized = false;
		// 재생 비율 [0~1]
		public float time = 0;
		public WrapMode wrapMode = WrapMode.Default;
		public float speed = 1f;


		void Start()
		{
			if( false == this.initialized ) 
			{
				StartAnimation();
			}
		}


		void OnEnable()
		{
			StartAnimation();
		}


		void StartAnimation()
		{
			Animation anim = this.GetComponent<Animation>();
			if( null != anim )
			{
				foreach( AnimationState state in anim )
				{
					if( null != state )
					{
						// The normalized time scales by clip length, so 0.5 on a 2-second clip
						// starts at 1 second.
						state.time = state.length * this.time;
						state.speed = this.speed;

						// Default leaves each clip's own wrap mode untouched.
						if ( WrapMode.Default != this.wrapMode ) 
						{
							state.wrapMode = this.wrapMode;
						}
					}
				}

				this.initialized = true;
			}
			else
			{
				Animator animator = this.GetComponent<Animator>();
				if( null != animator )
				{
					animator.Play( 0 , 0 , time );
					animator.speed = this.speed;
					this.initialized = true;
				}
			}
		}
	}
}
