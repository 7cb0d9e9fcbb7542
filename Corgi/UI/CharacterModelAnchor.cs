/*
 * Hosts one character model under an anchor transform and manages its life cycle.
 * AttachCharacterModel detaches any previous model and starts a coroutine that waits for the
 * pooled prefab, parents it under the anchor, then records the model name. Once the name is
 * recorded, position, shadow, parts and the cached Animator are applied. IsCharacterModelAttached
 * only turns true after that point, so callers can poll it to know loading has finished. Release
 * returns every pooled child to ResourcePool. The class also records which camera types are
 * attached to this anchor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Corgi.GameLogic;
using Corgi.Art;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CharacterModelAnchor : MonoBehaviour {
		#region 인스펙터에 연결되는 멤버들
		[SerializeField] protected Transform _anchor = null;
		#endregion
		
		#region 인스턴스 멤버들
		/// <summary>
		/// Set only after a load completes. Null means no model is attached, and the name lookups
		/// for position, parts and animator all key off this value.
		/// </summary>
		protected string _modelName = null;

		protected bool _shadowVisible = false;
		
		/// <summary>
		/// Serialized, so entries can be preset in the inspector. AttachCamera adds a type at most
		/// once.
		/// </summary>
		[SerializeField]
		private List<CharacterModelCameraType> _characterModelCameraTypeList = new List<CharacterModelCameraType>();
		
		protected int _positionIndex = 0;
		
		/// <summary>
		/// Caches the model's Animator without keeping it alive; GetCharacterAnimator refreshes it
		/// when the target is gone.
		/// </summary>
		protected WeakReference _characterAnimatorRef = null;
		#endregion
		

		#region 캐릭터 모델 관련 publc 메서드들
		public bool IsCharacterModelAttached(string modelName) {
			// True only when a load has finished and its name equals the argument. A null or empty
			// stored name always gives false.
			return !(string.IsNullOrEmpty(_modelName) || _modelName != modelName);
		}

		#region override 메서드
		private void OnDestroy() {
			Release();
		}
		#endregion
		
		private void Release() {
			_characterAnimatorRef = null;

			if(_anchor != null) {
				// Passing true includes inactive children, so hidden pooled objects are returned
				// too.
				ResourceObject[] resObjList = _anchor.GetComponentsInChildren<ResourceObject>(true);
				
				if(resObjList != null) {
					for(int i=0; i<resObjList.Length; ++i) {
						// The try block is per object, so one failing release is logged as a
						// warning and the loop continues with the rest.
						try {
							var vResObj = resObjList[i];
							
							if(vResObj != null) {
								ResourcePool.instance.Release(vResObj.gameObject);
							}
						} catch(Exception e) {
							Debug.LogWarning("An exception is ocurred in CharacterModelAnchor.Release()");
							Debug.LogWarning(">>> " + e);
						}
					}
				}
			}
		}
		#endregion
		
		#region 캐릭터 카메라 관련 인터페이스들
		
		public bool IsAnyCameraAttached() {
			return _characterModelCameraTypeList.Count > 0;
		}
		
		public bool IsCameraAttached(CharacterModelCameraType cameraType) {
			return _characterModelCameraTypeList.Contains(cameraType);
		}
		
		public void AttachCamera(CharacterModelCameraType cameraType, Camera camera) {
			if(camera == null) return;
			
			if(!_characterModelCameraTypeList.Contains(cameraType)) {
				_characterModelCameraTypeList.Add(cameraType);
				
				// Aligns the camera's local X with this anchor's, but only when the type is newly
				// added.
				camera.transform.SetLocalPositionX(transform.localPosition.x);
			}
		}
		
		public void DetachCamera(CharacterModelCameraType cameraType) {
			if(_characterModelCameraTypeList.Contains(cameraType)) {
				_characterModelCameraTypeList.Remove(cameraType);
			}
		}
		#endregion
		
		#region 캐릭터 모델 관련 인터페이스들
		public void AttachCharacterModel(string modelName) {
			if(string.IsNullOrEmpty(modelName)) return;
			
			// Asking for the model that is already attached does nothing.
			if(_modelName != modelName) {
				if(!string.IsNullOrEmpty(_modelName)) {
					DetachCharacterModel();	
				}
				
				// The string form matches the string-based StartCoroutine, so any load still in
				// progress is cancelled before a new one begins.
				StopCoroutine("CrtAttachCharacterModel");
				
				// An inactive object cannot run coroutines, so nothing loads and _modelName is
				// unchanged; a later call with the same name tries again.
				if(gameObject.activeInHierarchy) {
					StartCoroutine("CrtAttachCharacterModel", modelName);
				}
			}
		}
		
		public void DetachCharacterModel() {
			StopCoroutine("CrtAttachCharacterModel");

			Release();

			_modelName = null;
		}
		
		public IEnumerator CrtAttachCharacterModel(string modelName) {
			if(string.IsNullOrEmpty(modelName))	yield break;
			
			long startTimeStamp = CorgiTime.GetUtcNowMillisOffset();

			string prefabPath = Singleton<CharacterModelLoadManager>.Instance.GetModelPrefabPath(modelName);
			if(prefabPath != null) {
				var resStack = ResourcePool.instance.GetResourcesStack(prefabPath);
				if(resStack != null) {
					// Checks once per frame until the pooled resource stack reports it has
					// finished loading.
					while(!resStack.IsDone) {
						yield return 0;
					}
					
					var go = resStack.Alloc();
					if(go != null) {
						go.DestroyMeshColliders();

						// Parenting under the anchor lets Release find the object and lets the
						// anchor's position and scale apply to it.
						go.transform.parent = _anchor;
						
						var resObject = go.GetComponent<ResourceObject>();
						if(resObject != null) {
							resObject.ResetTransform();
						}
					} else {
						Debug.LogError(CorgiString.Format("CrtAttachCharacterModel()::<failed to alloc prefab> : {0}", prefabPath));
						yield break;
					}
				}
			} else {
				Debug.LogError("CrtAttachCharacterModel()::<prefabPath is null>");
				yield break;
			}
			
			// The name is recorded only after the object is in place. Position, shadow and parts
			// that follow all look up by this name.
			_modelName = modelName;
			SetModelLocalPosition();
			ApplyShadowVisible();
			SetParts();

			if(_anchor != null) {
				_characterAnimatorRef = new WeakReference(_anchor.GetComponentInChildren<Animator>());
			}

			long duration = CorgiTime.GetUtcNowMillisOffset() - startTimeStamp;
		}
		#endregion
		
		#region Anchor 관련 인터페이스들
		public void SetAnchorLocalPosition(int index) {
			// The index is stored so that a model loaded later is placed with the same index.
			_positionIndex = index;
			SetModelLocalPosition();
		}
		
		private void SetModelLocalPosition() {
			if(_anchor != null) {
				var localPos = Vector3.zero;
				var localScale = Vector3.one;
				
				var charModelInfo = CorgiLogicHelper.GetCharacterModelInfo(_modelName);
				// With no model info, the anchor's transform is left as it was.
				if(charModelInfo != null) {
					// Index 3 uses the combat position and scale, 1 uses shop, 2 uses upgrade, and
					// 0 or any other value uses main. For example, index 5 falls to main. Every
					// case except combat resets scale to one.
					switch(_positionIndex) {
						case 3:
							localPos = CorgiTools.ConvertToVector(charModelInfo.combat);
							localScale = CorgiTools.ConvertToVector(charModelInfo.combatScale);
							break;
						case 1:
							localPos = CorgiTools.ConvertToVector(charModelInfo.shop);
							break;
						case 2:
							localPos = CorgiTools.ConvertToVector(charModelInfo.upgrade);
							break;
						case 0:
						default:
							localPos = CorgiTools.ConvertToVector(charModelInfo.main);
							break;
					}
					
					_anchor.localPosition = localPos;
					_anchor.localScale = localScale;
				}
			}
		}
		#endregion
		
		#region 기본 애니메이션 관련 인터페이스들
		public Animator GetCharacterAnimator(string modelName) {
			if(_modelName != modelName)	return null;
			
			var animator = _characterAnimatorRef != null ? _characterAnimatorRef.Target as Animator : null;
			// Under Unity's null comparison, an Animator that has been destroyed equals null, so a
			// replaced model's Animator is looked up again and re-cached.
			if(animator == null) {
				animator = _anchor.GetComponentInChildren<Animator>();
				_characterAnimatorRef = new WeakReference(animator);
			}
			
			return animator;
		}
		#endregion
		
		#region Shadow 관련 인터페이스들
		/// <summary>
		/// 캐릭터 모델의 그림자 보이기 유무
		/// </summary>
		public void SetShadowVisible(bool visible) {
			// The flag is stored so that a model finishing its load later gets the same setting
			// through ApplyShadowVisible.
			_shadowVisible = visible;
			
			ApplyShadowVisible();
		}
		
		private void ApplyShadowVisible() {
			if(_anchor != null) {
				var charOverlay = _anchor.GetComponentInChildren<CharacterColorOverlay>();
				if(charOverlay != null) {
					charOverlay.SetShadowVisible(_shadowVisible);
				}
			}
		}
		#endregion
		
		#region 캐릭터 Part 관련 인터페이스들
		public void SetParts() {
			// Looks up the part spec by the current model name and hands it to the model's colour
			// overlay. Nothing happens if either one is missing.
			var specModelInfo = CorgiLogicHelper.GetSpecModelInfo(_modelName);
			if(specModelInfo != null) {
				var charOverlay = _anchor.GetComponentInChildren<CharacterColorOverlay>();
				if(charOverlay != null) {
					charOverlay.SetParts(specModelInfo);
				}
			}
		}
		#endregion
	}
}
