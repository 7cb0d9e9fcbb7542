/*
 * Drives the character model shown by one camera type of the current CharacterModelSet. Setting
 * ModelName asks the set to show the model, then Animation or SpecialAnimation schedules
 * UpdateCharacterAnimation for the next frame. That coroutine waits until the anchor reports the
 * model attached. It then either restarts the Animator, optionally firing the special trigger, or
 * freezes it at a configured frame before disabling the camera and clearing the model. Clicks fire
 * the special animation and a voice line that changes on every fourth tap. An environment colour
 * tints the child background texture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CharacterModelController : MonoBehaviour {
		#region public 변수들
		[SerializeField] protected CharacterModelCameraType camType;
		
		[SerializeField] protected bool _animation = true;

		public bool playAnimationOnHit = true;
		public bool playVoiceOnHit = true;
		#endregion
		
		/// <summary>
		/// When true, UpdateCharacterAnimation fires the special trigger one frame after restarting
		/// the Animator.
		/// </summary>
		protected bool _specialAnimation = false;

		protected string _modelName = null;
		/// <summary>
		/// Counts taps since the last reset; PlayCharacterVoice reads and resets it.
		/// </summary>
		protected int _touchStackCounter = 0;
		
		protected HSBColor _environmentColor = HSBColor.white;
		protected bool _enabled = true;
		
		/// <summary>
		/// UpdateCharacterAnimation only acts while this is true and clears it when it finishes.
		/// </summary>
		protected bool _forceUpdate = false;
		
		private const float HIT_DISTANCE = 50.0f;

		#region public 속성들
		public string ModelName {
			get {
				return _modelName;
			}
			set {
				CharacterModelSet modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();

				// Without a model set the name is not stored, so the getter keeps returning the
				// previous one.
				if(modelSet != null) {
					_modelName = value;

					modelSet.SetModel(camType, _modelName);
					
					// Re-applying the current flag sets _forceUpdate and restarts the coroutine
					// for the new model.
					Animation = _animation;
				}
			}
		}
		
		public bool Animation {
			set {
				_forceUpdate = true;
				_animation = value;
				_specialAnimation = false;
				
				SetAnimation();
			}
		}
		
		public bool SpecialAnimation {
			set {
				_forceUpdate = true;
				// Like Animation, this assigns _animation, but it also marks the run as special.
				_animation = value;
				_specialAnimation = true;
				
				SetAnimation();
			}
		}
		
		public CharacterModelCameraType CameraType {
			get {
				return camType;
			}
		}
		
		public bool Enabled {
			get {
				return _enabled;
			}
			set {
				
				_enabled = value;
				
				CharacterModelSet modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
				if(modelSet != null) {
					modelSet.EnableCamera(camType, _enabled);
				}
			}
		}

		/// <summary>
		/// 강제로 다음 프레임때 업데이트 시키는 용도.
		/// </summary>
		public bool ForceUpdate {
			set {
				_forceUpdate = value;
			}
		}
		#endregion

		#region environment color
		public void SetEnvironmentColor(List<int> environmentColor) {
			// Expects exactly four entries: hue on 0-360, then saturation, brightness and alpha on
			// 0-100. Any other count is ignored.
			if(environmentColor == null || environmentColor.Count != 4)	return;
			
			SetEnvironmentColor(environmentColor[0], environmentColor[1], environmentColor[2], environmentColor[3]);
		}

		private void SetEnvironmentColor(int hue, int saturation, int brightness, int alpha) {
			HSBColor environmentColor = HSBColor.white;
			// For example, 180, 50, 100, 100 becomes h 0.5, s 0.5, b 1, a 1.
			environmentColor.h = hue / 360.0f;
			environmentColor.s = saturation / 100.0f;
			environmentColor.b =  brightness / 100.0f;
			environmentColor.a =  alpha / 100.0f;
			
			// A colour equal to the stored one is skipped, including the initial white.
			if(!_environmentColor.Equals(environmentColor)) {
				_environmentColor = environmentColor;
				
				ApplyEnvironmentColor(environmentColor);
			}
		}

		private void ApplyEnvironmentColor(HSBColor environmentColor) {
			// The applied tint is blended halfway toward white.
			environmentColor = HSBColor.Lerp(environmentColor, HSBColor.white, 0.5f);
			
			if(gameObject != null && gameObject.activeInHierarchy) {
				// Only the first UITexture found under this object is tinted.
				UITexture sceneBg = gameObject.GetComponentInChildren<UITexture>();
				
				if(sceneBg != null) {
					sceneBg.color = environmentColor.ToColor();
				}
			}
		}
		#endregion
		
		#region click 이벤트 관련
		public void OnClickCharacterModel() {
			PlayCharacterModel(playAnimationOnHit, playVoiceOnHit);
		}
		
		public void PlayCharacterModel(bool playAnimation, bool playVoice) {
			if(playAnimation) {
				PlaySpecialAnimation();
			}

			if(playVoice) {
				PlayCharacterVoice();
			}
		}
		#endregion
		
		#region 애니메이션 조작 관련 함수
		protected void SetAnimation() {
			// Stopping and starting by name means several calls in one frame leave only the last
			// run. On an inactive object nothing restarts and _forceUpdate stays set.
			StopCoroutine("UpdateCharacterAnimation");
			
			if(gameObject.activeInHierarchy) {
				StartCoroutine("UpdateCharacterAnimation");
			}
		}
		#endregion

		#region 코루틴
		private IEnumerator UpdateCharacterAnimation() {
			// Defers all work by one frame.
			yield return 0;
			
			CharacterModelSet characterModelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
			if(characterModelSet != null) {
				if(_animation) {
					if(_forceUpdate) {
						if(characterModelSet != null) {
							characterModelSet.SetModel(camType, _modelName);
						}

						var characterAnchor = characterModelSet.GetCharacterModelAnchor(camType);
						if(characterAnchor != null) {
							// Checks each frame until the anchor has finished loading this exact
							// model.
							while(!characterAnchor.IsCharacterModelAttached(_modelName)) {
								yield return 0;
							}
							
							var charAnimator = characterAnchor.GetCharacterAnimator(_modelName);
							if(charAnimator != null) {
								// A state hash of 0 restarts the current state on layer 0 at
								// normalized time 0.
								charAnimator.Play(0, 0, 0f);
								charAnimator.speed = 1f;
							}
							
							yield return 0;

							if(_specialAnimation) {
								PlaySpecialAnimation();
							}

							yield return 0;
							yield return 0;

							if(charAnimator != null) {
								charAnimator.speed = 1f;
							}
						}
					}
					
					// Only reached when the branch runs to the end; a run stopped earlier leaves
					// the flag set.
					_forceUpdate = false;
				} else {
					if(_forceUpdate) {
						var characterAnchor = characterModelSet.GetCharacterModelAnchor(camType);
						if(characterAnchor != null) {
							while(!characterAnchor.IsCharacterModelAttached(_modelName)) {
								yield return 0;
							}
							
							var charAnimator = characterAnchor.GetCharacterAnimator(_modelName);
							if(charAnimator != null) {
								// Rebind resets the Animator. The loop then waits frame by frame
								// until the current state reports a positive length.
								charAnimator.Rebind();
								
								AnimatorStateInfo animStateInfo;
								do {
									yield return 0;

									animStateInfo = charAnimator.GetCurrentAnimatorStateInfo(0);
								} while(animStateInfo.length <= 0);

								float stopTimeMinute = 0f;
								var charModelInfo = CorgiLogicHelper.GetCharacterModelInfo(_modelName);
								if(charModelInfo != null) {
									// For example, a combatStopFrame of 30 gives 0.5. With no
									// model info the value is 0.
									stopTimeMinute = charModelInfo.combatStopFrame / 60f;
								}

								charAnimator.speed = 1f;
								charAnimator.Play(0, 0, 0f);
								
								yield return 0;

								// Advances the restarted animation by that many seconds, then zero
								// speed holds the pose.
								charAnimator.Update(stopTimeMinute);
								charAnimator.speed = 0f;
							}

							yield return 0;
							yield return 0;

							// After two more frames the camera is disabled and the model is
							// cleared from the set.
							if(characterModelSet != null) {
								characterModelSet.EnableCamera(camType, false);
								characterModelSet.SetModel(camType, null);
							}
						}
					}
					
					_forceUpdate = false;
				}
			}
		}

		public void PlaySpecialAnimation() {
			if(_animation) {
				CharacterModelSet characterModelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
				if(characterModelSet != null) {
					CharacterModelAnchor charAnchor = characterModelSet.GetCharacterModelAnchor(camType);
					if(charAnchor != null) {
						var charAnimator = charAnchor.GetCharacterAnimator(_modelName);
						if(charAnimator != null) {
							// The trigger is not set again while the parameter already reads true,
							// so rapid taps do not queue extra plays.
							if(!charAnimator.GetBool("SpecialAnimation")) {
								charAnimator.SetTrigger("SpecialAnimation");
							}
						}
					}
				}
			}
		}
		#endregion
		
		#region AddCharacter 관련 인터페이스
		public void SetCharacterModel(CharacterItem charItem) {
			if(charItem != null) {
				ModelName = charItem.ModelName;
			}
			
			// Only this overload resets the tap count; the Friend overload keeps it.
			_touchStackCounter = 0;
		}
		
		public void SetCharacterModel(Friend friend) {
			if(friend != null) {
				ModelName = friend.ModelName;
			}
		}
		#endregion
		
		#region 사운드 관련 
		private void PlayCharacterVoice() {
			// Taps 1 to 3 play the Touch voice, and tap 4 plays TouchRepeat and resets the count,
			// so tap 5 is Touch again.
			++_touchStackCounter;
			if(_touchStackCounter >= 4) {
				_touchStackCounter = 0;
				
				SoundHelper.PlayCharacterVoice(ModelName, CharacterVoiceType.TouchRepeat);
			} else {
				SoundHelper.PlayCharacterVoice(ModelName, CharacterVoiceType.Touch);
			}
		}
		#endregion
	}

	/// <summary>
	/// Serializable pairing of a camera type with its Camera. IsCameraEnabled reads false and
	/// ignores writes when no camera is assigned.
	/// </summary>
	[System.Serializable]
	public class CharacterCameraInfo {
		[SerializeField] protected CharacterModelCameraType _cameraType;
		[SerializeField] protected Camera _camera = null;

		public CharacterModelCameraType CameraType {
			get {
				return _cameraType;
			}
		}

		public Camera Camera {
			get {
				return _camera;
			}
		}

		public bool IsCameraEnabled {
			get {
				return _camera != null && _camera.enabled;
			}

			set {
				if(_camera != null) {
					_camera.enabled = value;
				}
			}
		}
	}
}
