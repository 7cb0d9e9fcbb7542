using UnityEngine;

namespace Corgi.UI
{
	/// <summary>
	/// Shows the long-press effect at the pointer. The camera is found by the effect's layer and
	/// looked up again if missing.
	/// </summary>
	public class LongKeyEffect : MonoSingleton<LongKeyEffect>
	{
		[SerializeField]
		protected GameObject _longKeyEffectGO = null;
		[SerializeField]
		protected Animator _longKeyEffectAnimator = null;

		private Camera _effectCam;

		public override void Init()
		{
			GetEffectCamera();

			// Stop
			StopLongKeyEffect();
		}

		public virtual void PlayLongKeyEffect(float duration)
		{
			if(_longKeyEffectGO == null || _longKeyEffectAnimator == null)
				return;

			// 이펙트 카메라를 가지고 있지 않은 경우 카메라 찾기.
			if(_effectCam == null)
			{
				GetEffectCamera();
			}

			// 이펙트 카메라가 있을 경우만 진행
			if(_effectCam != null)
			{
				// The speed is 1.15 / duration; for example, 0.5 seconds at timeScale 1 gives 2.3.
				// A duration or time scale of 0 makes the speed infinite.
				duration *= Time.timeScale;

				// 현재 터치 위치에 이펙트 위치 셋
				Vector3 mousePos = _effectCam.ViewportToWorldPoint(_effectCam.ScreenToViewportPoint(Input.mousePosition));
				_longKeyEffectGO.transform.localScale = Vector3.one;
				_longKeyEffectGO.transform.position = mousePos;

				// 애니메이션이 지정 시간 후 끝나도록 속도 조절
				_longKeyEffectAnimator.speed = 1.15f / duration;

				// 이펙트 Active
				_longKeyEffectGO.SetActive(true);
			}
		}

		public virtual void StopLongKeyEffect()
		{
			_longKeyEffectGO.SetActive(false);
		}
		

		/// <summary>
		/// 이펙트 카메라 찾기
		/// </summary>
		private void GetEffectCamera()
		{
			if(_longKeyEffectGO != null)
			{
				_effectCam = NGUITools.FindCameraForLayer(_longKeyEffectGO.layer);
			}
		}
	}
}
