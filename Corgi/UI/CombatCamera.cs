/*
 * Moves the combat camera rig and plays stage transitions. The action-camera object swings about
 * the Y axis around a focal point through LeanTween value tweens whose callback applies per-frame
 * increments, and it is sent back to its local origin by move and rotate tweens. Stage clips play
 * on each non-null Animation in stageAnimationList, and the returned coroutines, which the caller
 * starts, end once none of them is playing. _prevTargetAngle and _prevTargetAngleValue carry
 * rotation state between the coroutines and the tween callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class CombatCamera : MonoBehaviour
	{
		[SerializeField]
		private Animation idleAnimation;
		[SerializeField]
		private GameObject _characterActionCameraTarget;
		[SerializeField]
		private GameObject _skillEffectCameraTarget;

		/// <summary>
		/// Absolute angle in degrees the rig was last swung to; the next swing tweens only the
		/// difference from it.
		/// </summary>
		private float _prevTargetAngle = 0.0f;
		/// <summary>
		/// Last value reported by the running tween, so RotateCharacterActionCamera can turn by the
		/// change since the previous callback.
		/// </summary>
		private float _prevTargetAngleValue = 0.0f;

		[SerializeField]
		private List<Animation> stageAnimationList = new List<Animation>();

		/// <summary>
		/// Pivot for the swing; only its z is assigned in this class, so x and y stay at zero.
		/// </summary>
		private Vector3 _actionCameraFocalPoint = Vector3.zero;

		private void Start()
		{
			if (_characterActionCameraTarget == null)
			{
				_characterActionCameraTarget = this.gameObject;
			}

			if (_skillEffectCameraTarget == null)
			{
				_skillEffectCameraTarget = this.gameObject;
			}
		}

		public GameObject GetSkillEffectCameraTarget()
		{
			return _skillEffectCameraTarget;
		}

		public void SetActionCameraFocalPoint(List<float> monsterZDepthList)
		{
			if (monsterZDepthList == null)
				return;

			// A null or empty list leaves the focal point as it was; otherwise z becomes the
			// smallest depth, e.g. [5, 2.5, 7] gives 2.5.
			if (monsterZDepthList.Count > 0)
			{
				float minZDepth = monsterZDepthList[0];
				for (int i = 0; i < monsterZDepthList.Count; i++)
				{
					minZDepth = Mathf.Min(minZDepth, monsterZDepthList[i]);
				}
				Debug.LogWarning("SetActionCameraFocalPoint::focalPoint: " + _actionCameraFocalPoint + " / " + minZDepth);
				_actionCameraFocalPoint.z = minZDepth;
			}
		}

		// 캐릭터 런처 액션카메라
		public IEnumerator SetCharacterActionCamera(int _currentUnitIndex)
		{
			if (_characterActionCameraTarget == null)
			{
				yield break;
			}

			// Waits for tweens on both targets, so a swing does not start on top of a running
			// swing or reset.
			while (LeanTween.isTweening(_skillEffectCameraTarget) || LeanTween.isTweening(_characterActionCameraTarget))
			{
				yield return 0;
			}

			float rotateTime = 0.5f;

			// Index 1 gives 1.8 and index 2 gives -1.2; index 0 (4.8) clamps to 3.8 and index 4
			// (-7.2) clamps to -4.2.
			float targetAngle = _currentUnitIndex * -3f + 4.8f;
			targetAngle = Mathf.Min(Mathf.Max(targetAngle, -4.2f), 3.8f); // -4.2f ~ 3.8f

			_prevTargetAngleValue = 0;

			// Tweens the relative turn: going from a previous angle of 1.8 to -1.2, the value runs
			// from 0 to -3 and the rig turns -3 degrees in total.
			LeanTween.value(_characterActionCameraTarget, RotateCharacterActionCamera, 0, targetAngle - _prevTargetAngle, rotateTime).setEase(LeanTweenType.easeInOutCubic);

			if (LeanTween.isTweening(_characterActionCameraTarget))
			{
				yield return 0;
			}

			// Stored after only a single yielded frame, not after the tween ends, so the next call
			// measures from this target angle.
			_prevTargetAngle = targetAngle;
		}

		private void RotateCharacterActionCamera(float targetAngleValue)
		{
			if (_characterActionCameraTarget != null)
			{
				// RotateAround is cumulative, so only the increment is applied, e.g. values 0.4
				// then 1.0 turn 0.4 and then 0.6 degrees.
				_characterActionCameraTarget.transform.RotateAround(_actionCameraFocalPoint, Vector3.up, targetAngleValue - _prevTargetAngleValue);
				_prevTargetAngleValue = targetAngleValue;
			}
		}

		public IEnumerator InitCharacterActionCamera(float duration)
		{
			if (_characterActionCameraTarget == null)
			{
				yield break;
			}

			while (LeanTween.isTweening(_characterActionCameraTarget))
			{
				yield return 0;
			}

			// Zeroing both fields makes the next SetCharacterActionCamera measure its swing from
			// angle 0, matching the reset rotation.
			_prevTargetAngleValue = 0.0f;
			_prevTargetAngle = 0.0f;
			if (_characterActionCameraTarget != null)
			{
				LeanTween.moveLocal(_characterActionCameraTarget, new Vector3(0, 0, 0), duration);
				LeanTween.rotateLocal(_characterActionCameraTarget, new Vector3(0, 0, 0), duration);
			}
			
			if (LeanTween.isTweening(_characterActionCameraTarget))
			{
				yield return 0;
			}
		}

		public void PlayStageStartAnimation()
		{
			foreach (Animation ani in stageAnimationList)
			{
				if (ani != null)
				{
					// Clips already playing are left alone, so a repeated call doesn't restart
					// them.
					if (ani.IsPlaying("_stage_start_in_animation") == false)
					{
						SetAnimationSpeed(ani, 0.8f);
						ani.Play("_stage_start_in_animation");
					}
				}
			}
		}

		public void PlayStageFadeOutAndIn()
		{
		}

		private IEnumerator CrtPlayStageFadeOutAndIn()
		{
			yield return 0;
		}

		public IEnumerator PlayStageFadeOut()
		{
			foreach (Animation ani in stageAnimationList)
			{
				if (ani != null)
				{
					SetAnimationSpeed(ani, 1.6f);
					ani.Play("_stage_out_animation");
				}
			}

			// Each pass ORs isPlaying over the non-null components and then yields, so the
			// coroutine ends one frame after the last clip stops, or after one frame when nothing
			// is playing.
			bool animationPlaying = true;

			while (animationPlaying)
			{
				animationPlaying = false;
				foreach (Animation ani in stageAnimationList)
				{
					if (ani != null)
					{
						animationPlaying = animationPlaying || ani.isPlaying;
					}
				}

				yield return 0;
			}

			Debug.LogWarning("stageFadeOut over!!");
		}

		public IEnumerator PlayStageFadeIn()
		{
			foreach (Animation ani in stageAnimationList)
			{
				if (ani != null)
				{
					SetAnimationSpeed(ani, 1.6f);
					ani.Play("_stage_in_animation");
				}
			}

			bool animationPlaying = true;

			while (animationPlaying)
			{
				animationPlaying = false;
				foreach (Animation ani in stageAnimationList)
				{
					if (ani != null)
					{
						animationPlaying = animationPlaying || ani.isPlaying;
					}
				}

				yield return 0;
			}

			Debug.LogWarning("stageFadeIn over!!");
		}

		/// <summary>
		/// Sets the speed on every state of the component, not only on the clip about to play.
		/// </summary>
		private void SetAnimationSpeed(Animation animation, float speed)
		{
			if (animation != null)
			{
				foreach(AnimationState state in animation)
				{
					if (state != null)
					{
						state.speed = speed;
					}
				}
			}
		}

		// 감옥 전용
		public void PlayAbyssStageFadeOutAndIn()
		{
			StartCoroutine(CrtPlayAbyssStageFadeOutAndIn());
		}

		public IEnumerator CrtPlayAbyssStageFadeOutAndIn()
		{
			yield return 0;
		}

		public IEnumerator PlayAbyssStageFadeOut()
		{
			foreach (Animation ani in stageAnimationList)
			{
				if (ani != null)
				{
					SetAnimationSpeed(ani, 1f);
					// Once lets the clip stop at its end, so isPlaying turns false and the wait
					// loop below can finish.
					ani.wrapMode = WrapMode.Once;
					ani.Play("_abyss_stage_in_ani");
				}
			}

			bool animationPlaying = true;

			while (animationPlaying)
			{
				animationPlaying = false;
				foreach (Animation ani in stageAnimationList)
				{
					if (ani != null)
					{
						animationPlaying = animationPlaying || ani.isPlaying;
					}
				}

				yield return 0;
			}

			Debug.LogWarning("stageFadeIn over!!");
		}

		public IEnumerator PlayAbyssStageFadeIn()
		{
			foreach (Animation ani in stageAnimationList)
			{
				if (ani != null)
				{
					SetAnimationSpeed(ani, 1f);
					ani.wrapMode = WrapMode.Once;
					ani.Play("_abyss_stage_out_ani");
				}
			}

			bool animationPlaying = true;

			while (animationPlaying)
			{
				animationPlaying = false;
				foreach (Animation ani in stageAnimationList)
				{
					if (ani != null)
					{
						animationPlaying = animationPlaying || ani.isPlaying;
					}
				}

				yield return 0;
			}

			Debug.LogWarning("stageFadeOut over!!");
		}

	}

}
