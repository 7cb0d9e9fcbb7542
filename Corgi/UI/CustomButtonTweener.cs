/*
 * Exposes the base tween settings as inspector fields and copies them into the base's protected
 * fields in Awake, before the base OnEnable reads them.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CustomButtonTweener : ButtonTweener
    {
        public Vector3 scaleFrom = Vector3.one;
        public Vector3 scaleTo = Vector3.one * 1.3f;
        public float tweenTime = 0.5f;
        public LeanTweenType tweenType = LeanTweenType.easeInBack;
        public int repeatCount = 2;
        public float startDelay = 0.5f;
        public float restartDelay = 2f;

        void Awake()
        {
            UpdateParams();
        }

        /// <summary>
        /// Call again after changing the public fields. The new values apply from the next tween
        /// start, and scaleFrom applies only on the next enable.
        /// </summary>
        public void UpdateParams()
        {
            _scaleFrom = scaleFrom;
            _scaleTo = scaleTo;

            _tweenTime = tweenTime;

            _tweenType = tweenType;

            _repeatCount = repeatCount;

            _startDelay = startDelay;

            _restartDelay = restartDelay;
        }
    }
}
