using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 버튼의 반짝이 tween의 기본 코드.
    /// </summary>
    public abstract class ButtonTweener : MonoBehaviour
    {
        //시작할 scale
        protected Vector3 _scaleFrom = Vector3.one;

        //종료할 scale
        protected Vector3 _scaleTo   = Vector3.one * 1.3f;

        //tween의 총 시간
        protected float _tweenTime = 0.5f;

        //tween type (leantween에 정의되어 있음.)
        protected LeanTweenType _tweenType = LeanTweenType.easeInBack;

        //반복 횟수
        protected int _repeatCount = 2;

        //시작 딜레이
        protected float _startDelay = 0.5f;

        //재시작 딜레이
        protected float _restartDelay = 2f;

        protected void OnEnable()
        {
            // Resetting the scale here stops a tween cut off by a disable from leaving the button
            // enlarged.
            transform.localScale = _scaleFrom;
            StartNewTween(_startDelay);
        }

        protected void OnDestroy()
        {
            CancelInvoke();
        }

        /// <summary>
        /// 버튼의 반짝이 tween effect를 시작한다.
        /// </summary>
        public void StartTween()
        {
            StartNewTween(0f);
        }

        /// <summary>
        /// 버튼의 반짝이 tween effect를 멈춘다.
        /// </summary>
        public void StopTween()
        {
            LeanTween.cancel(gameObject);
            CancelInvoke();
            transform.localScale = Vector3.one;
        }

        protected void StartNewTween(float delay)
        {
            // Only one ExecuteTween is ever pending. The tween is scheduled only while the object
            // is active, and OnEnable schedules it again.
            CancelInvoke();
            if (gameObject.activeInHierarchy)
                Invoke("ExecuteTween", delay);
        }

        protected virtual void ExecuteTween()
        {
            // Ping-pong repeats count each leg, so _repeatCount * 2 gives whole grow-and-shrink
            // pulses. With the defaults this is 2 pulses of 1s, followed by a 2s pause.
            LeanTween.scale(gameObject, _scaleTo, _tweenTime).setEase(_tweenType).setLoopPingPong().setRepeat(_repeatCount * 2).setOnComplete(CompleteTween);
        }

        protected void CompleteTween()
        {
            StartNewTween(_restartDelay);
        }
    }
}
