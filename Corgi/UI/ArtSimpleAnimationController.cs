/*
 * Starts every legacy Animation clip, or else the Animator's default state, at a normalized offset
 * and speed each time the object is enabled.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class ArtSimpleAnimationController : MonoBehaviour
    {

        public float time;

        public float speed = 1.0f;

        public WrapMode wrapMode;

        /// <summary>
        /// Records whether OnEnable found an Animation or Animator component, so Start retries only
        /// when it did not.
        /// </summary>
        protected bool initialized = false;

        /// <summary>
        /// OnEnable runs before Start, so Start starts the animation only if that first attempt
        /// found no component.
        /// </summary>
        void Start ()
        {
            if (!initialized)
                StartAnimation ();
        }

        void OnEnable ()
        {
            StartAnimation ();
        }

        void StartAnimation ()
        {
            var anim = GetComponent<Animation> ();
            if (anim != null)
            {
                foreach (AnimationState state in anim)
                {
                    if (state != null)
                    {
                        // time is a fraction of clip length; for example, 0.5 on a 2-second clip
                        // starts at 1 second.
                        state.time = state.length * time;
                        state.speed = speed;
                        // A wrapMode of 0 (Default) keeps each clip's own wrap setting.
                        if (wrapMode != 0)
                            state.wrapMode = wrapMode;
                    }
                }
                initialized = true;
            }
            else
            {
                var animator = GetComponent<Animator> ();
                if (animator != null)
                {
                    // Plays state hash 0 on layer 0 at normalized time `time`.
                    animator.Play (0,0, time);
                    animator.speed = speed;
                    initialized = true;
                }
            }
        }
    }
}
