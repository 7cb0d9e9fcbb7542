/*
 * Shows a result effect after a delay by moving it to its play position, restarting its animator
 * and enabling the front and back effects. Hiding moves it far out along Z, disables the effects
 * and freezes the animator. Play schedules ShowEffect by name with Invoke, so Stop cancels a
 * pending show as well as hiding the effect.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;

namespace Corgi.UI
{
	public class CombatResultAnimation : MonoBehaviour {

		public GameObject frontEffect;
		public GameObject backEffect;
		public Animator _animator;

		private Vector3 _hidePosition;

		public Vector3 _playPosition=Vector3.zero;
		public float _playSpeed = 1.0f;

		void Awake () {

			_hidePosition = new Vector3 (0.0f, 0.0f, 2000.0f);
		}

		public void Init()
		{
			SetEnable(false);
		}

		public void Play(float effectDelay)
		{
			// Reuses whatever _playPosition was last set.
			Invoke ("ShowEffect", effectDelay);
		}

		public void Play(float effectDelay,Vector3 v3Pos)
		{
			_playPosition = v3Pos;
			Invoke ("ShowEffect", effectDelay);
		}

		public void Stop()
		{
			CancelInvoke ("ShowEffect");
			SetEnable (false);
		}

		private void ShowEffect()
		{
			SetEnable (true);
		}

		private void SetEnable(bool enable)
		{
			if (enable == true)
			{
				transform.localPosition = _playPosition;

				if (_animator != null) {
					// Restarts layer 0 from normalized time 0 so each showing plays from the
					// beginning.
					_animator.Play (0, 0,0f);

					_animator.speed = _playSpeed;
				}

				if (frontEffect != null) {
					frontEffect.gameObject.SetActive (true);
				}

				if (backEffect != null) {
					backEffect.gameObject.SetActive (true);
				}
			}
			else
			{
				transform.localPosition = _hidePosition;

				if (frontEffect != null) {
					frontEffect.gameObject.SetActive (false);
				}

				if (backEffect != null) {
					backEffect.gameObject.SetActive (false);
				}

				if (_animator != null) {
					// Speed 0 freezes the animation while the effect is hidden.
					_animator.speed =0;
				}
			}
		}

	}
}
