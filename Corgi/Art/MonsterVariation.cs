using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;
using System;


namespace Corgi.Art {

	/// <summary>
	/// MonsterVariation 는 몬스터의 변형을 제어하는 클래스 입니다.
	/// </summary>
	public class MonsterVariation : IUnitColorOverlay {
		//=member variables.============================================================================
		/// <summary>
		/// EffectAnchorPreset 는 몬스터의 이펙트 앵커 입니다.
		/// 이펙트가 붙는 위치를 지정합니다.
		/// </summary>
		public List<EffectAnchorPosition> EffectAnchorPreset;
		/// <summary>
		/// Vector3.zero means "no resting position recorded yet"; see Shaking.
		/// </summary>
		private Vector3 _basePosition = Vector3.zero;
		[SerializeField]
		protected Color _rootColor = Color.white;
		/// <summary>
		/// monsterParts 는 몬스터의 파츠 정보입니다.
		/// Parts 를 이용해서 몬스터의 머리, 몸 등을 가진 변형이 가능합니다.
		/// </summary>
		[SerializeField]
		public List<MonsterParts> monsterParts = new List<MonsterParts>();
		/// <summary>
		/// The final scale is _modelScale × _formationScale; both default to 1.
		/// </summary>
		private float _modelScale = 1f;
		private float _formationScale = 1f;
		//=member variables.============================================================================


		//=properties.==================================================================================
		public SpecModelInfo ModelSpec
		{
			// The variation is applied first because it can change _modelScale, which SetScale
			// then uses.
			set
			{
				SetVariation( value );
				SetScale();
			}
		}

		public float FormationScale
		{
			set
			{ 
				_formationScale = value;
				SetScale();
			}
		}



		/// <summary>
		/// 현재 에니메이션 파라미터 정보를 가져옴.
		/// </summary>
		public string AnimationParametersInfo
		{
			get
			{
				// In edit mode a message is returned instead of parameter names.
				if( !Application.isPlaying )
				{
					return "Animator is not playing";
				}

				string s = null;
				var animator = GetComponent<Animator>();
				if (animator != null && animator.isActiveAndEnabled)
				{
					var parameters = animator.parameters;
					for (int i = 0; i < parameters.Length; ++i)
					{
						// Builds "0. name\n1. name" with no trailing newline. The result stays
						// null when there is no active Animator or no parameters.
						s = s + i + ". " + parameters[i].name;
						if (i < parameters.Length - 1)
						{
							s += "\n";
						}
					}
				}

				return s;
			}
		}
		//=properties.==================================================================================

		//=control methods.=============================================================================
		/// <summary>
		/// GetAnimationParameters 는 몬스터의 에니메이션 파라미터를 배열로 반환합니다.
		/// </summary>
		/// <returns></returns>
		public string[] GetAnimationParameters()
		{
			// Returns null, not an empty array, when not playing or when no enabled Animator is
			// found. Returns an empty array when the Animator has no parameters.
			if( Application.isPlaying == true )
			{
				List<string> animationParameters = new List<string>();
				Animator animator = this.GetComponent<Animator>();
				if( null != animator && animator.isActiveAndEnabled == true )
				{
					AnimatorControllerParameter[] parameters = animator.parameters;
					for (int i = 0; i < parameters.Length; ++i)
					{
						animationParameters.Add(parameters[i].name);
					}
					return animationParameters.ToArray();
				}
			}
			return null;
		}

		/// <summary>
		/// SetVariation 은 몬스터의 변형을 설정하는 함수 입니다.
		/// </summary>
		/// <param name="modelSpec"></param>
		protected virtual void SetVariation( SpecModelInfo modelSpec )
		{
			// This also hides ROOT, which deactivates this GameObject. A null spec leaves the
			// monster inactive.
			ShowAllParts( false );
			if( null == modelSpec )
			{
				return;
			}

			// 기본 파츠는 항상 보여준다.
			ShowParts( ROOT_PART_TAG, true );
			if( null != modelSpec.partName )
			{
				foreach( string partTag in modelSpec.partName )
				{
					if( null == partTag )
						continue;
					ShowParts( partTag, true );
				}
			}
			else
			{
				Debug.LogError( "modelSpec.partName == null : " + modelSpec.name );
			}


			//몹의 크기를 동적으로 설정.
			if( 0 < modelSpec.modelScale )
			{
				// A modelScale of zero or below keeps the previous scale.
				_modelScale = modelSpec.modelScale;
				SetScale();
			}

			// Rebuilt on every variation so later color and alpha calls reach this model's current
			// renderers.
			RefreshMaterialList();
		}

		/// <summary>
		/// 최종적으로 적용할 몹 크기.
		/// </summary>
		protected void SetScale()
		{
			// This scales the parent, not this object, so the monster must have a parent
			// transform. Example: 1.5 × 0.8 gives a uniform scale of 1.2.
			gameObject.transform.parent.localScale = Vector3.one * _modelScale * _formationScale;
		}

		//Material 의 컬러 지정
		public override void SetMaterialColor( Color color )
		{
			// A no-op until RefreshMaterialList has run.
			if( 0 == MaterialListCount )
				return;

			foreach( Material mat in _materialList )
			{
				if( null != mat )
				{
					mat.color = color;
				}
			}
		}

		/// <summary>
		/// SetOverlayColor 은 몬스터의 오버레이 색상을 설정하는 함수 입니다.
		/// </summary>
		/// <param name="overlayColor"></param>
		public override void SetOverlayColor( Color overlayColor )
		{
			base.SetOverlayColor( overlayColor );
			if( 0 == MaterialListCount )
				return;

			Color color;
			// This uses the same white-means-untinted rule as ModelParts.SetOverlayColor, with
			// _rootColor as the base color.
			if( _rootColor == Color.white )
			{
				color = overlayColor;
			}
			else if( overlayColor == Color.white )
			{
				color = _rootColor;
			}
			else
			{
				color = Color.Lerp( overlayColor, _rootColor, 0.5f );
			}

			// 기본 파츠 컬러 설정
			foreach( Material mat in _materialList ) 
			{
				// Where a part's material is also in this list, the part loop below runs later and
				// its blend is what remains.
				if( null != mat )
				{
					mat.color = color;
				}
			}

			// 서브 파츠 컬러 설정
			foreach( MonsterParts parts in monsterParts )
			{
				if( null == parts )
					continue;
				// This is an exact, case-sensitive comparison, unlike GetParts. A part tagged
				// "root" is still colored here.
				if( parts.partTag != ROOT_PART_TAG )
				{
					parts.SetOverlayColor( overlayColor );
				}
			}
		}

		public override void SetOverlayAlpha(float alpha)
		{
			base.SetOverlayAlpha(alpha);
			if (0 == MaterialListCount)
				return;

			foreach (Material mat in _materialList)
			{
				if (null != mat)
				{
					// Only alpha is replaced; RGB from the last color call stays. Part material
					// lists are not touched here.
					var prevColor = mat.color;
					prevColor.a = _overlayAlpha;
					mat.color = prevColor;
				}
			}
		}
		//=control methods.=============================================================================


		//=protected methods.===========================================================================
		/// <summary>
		/// ShowParts 은 파츠를 보여주는 함수 입니다.
		/// </summary>
		/// <param name="partsTag"></param>
		/// <param name="visible"></param>
		protected void ShowParts( string partsTag, bool visible )
		{
			// Only the exact string "ROOT" takes this branch. Deactivating this GameObject hides
			// everything under it and stops coroutines started by this component.
			if( partsTag == ROOT_PART_TAG )
			{
				gameObject.SetActive( visible );
			}
			else
			{
				MonsterParts parts = GetParts( partsTag );
				if( null != parts )
				{
					parts.SetVisible( visible );
				}
			}
		}


		/// <summary>
		/// ShowAllParts 은 모든 파츠를 보여주는 함수 입니다.
		/// </summary>
		/// <param name="visible"></param>
		protected void ShowAllParts( bool visible )
		{
			foreach( MonsterParts parts in monsterParts )
			{
				if( null == parts )
					continue;
				ShowParts( parts.partTag, visible );
			}

			// ROOT is not an entry in monsterParts, so it is toggled separately.
			ShowParts( ROOT_PART_TAG, visible );
		}


		/// <summary>
		/// GetParts 은 파츠를 가져오는 함수 입니다.
		/// </summary>
		/// <param name="partsTag"></param>
		/// <returns></returns>
		protected MonsterParts GetParts( string partsTag )
		{
			if( string.IsNullOrEmpty( partsTag ) )
			{
				return null;
			}

			foreach( MonsterParts parts in monsterParts )
			{
				if( null == parts )
					continue;
				// Ignores case and surrounding spaces, so the first matching entry wins.
				if( !string.IsNullOrEmpty( parts.partTag ) && parts.partTag.ToUpper().Trim() == partsTag.ToUpper().Trim() )
				{
					return parts;
				}
			}
			return null;
		}

		/// <summary>
		/// RefreshMaterialList 은 파츠의 머터리얼 목록을 새로고침하는 함수 입니다.
		/// </summary>
		public void RefreshMaterialList()
		{
			if( 0 != MaterialListCount )
			{
				this._materialList.Clear();
			}
			// The list is replaced with a fresh one; inactive children are included.
			this._materialList = CorgiArtTools.GetAllRendererMaterials( gameObject );
			foreach( MonsterParts parts in monsterParts )
			{
				if( null == parts )
					continue;
				if( parts.partTag != ROOT_PART_TAG )
				{
					parts.RefreshMaterialList();
				}
			}
		}
		//=protected methods.===========================================================================





		/// <summary>
		/// ResetBasePosition 은 몬스터의 위치를 초기화하는 함수 입니다.
		/// </summary>
		public void ResetBasePosition()
		{
			_basePosition = Vector3.zero;
		}

		/// <summary>
		/// Shaking 은 몬스터의 흔들림 효과를 시작하는 함수 입니다.
		/// </summary>
		public virtual void Shaking()
		{
			// The first shake after ResetBasePosition records the resting position. Each later
			// shake offsets from that point, so offsets do not add up.
			if( _basePosition == Vector3.zero )
			{
				_basePosition = gameObject.transform.position;
			}
			Vector3 shakePosition = _basePosition;
			// The int overload of Range excludes the maximum. The x offset falls in [-0.1, 0.0999]
			// world units and y in [-0.03, 0.0299].
			shakePosition.x += UnityEngine.Random.Range( -1000, 1000 ) / 10000.0f;
			shakePosition.y += UnityEngine.Random.Range( -300, 300 ) / 10000.0f;
			gameObject.transform.position = shakePosition;
		}

		/// <summary>
		/// ShakeOver 은 몬스터의 흔들림 효과를 멈추는 함수 입니다.
		/// </summary>
		public virtual void ShakeOver()
		{
			// Snaps back to the recorded position. If the monster moves for real, call
			// ResetBasePosition, or the next shake starts from the old spot.
			gameObject.transform.position = _basePosition;
		}

		/// <summary>
		/// ShowMonsterDeathEffect 은 몬스터의 죽음 효과를 보여주는 함수 입니다.
		/// </summary>
		public void ShowMonsterDeathEffect()
		{
			// The coroutine stops if this GameObject is deactivated or destroyed before the effect
			// is placed.
			StartCoroutine( DeadEffectCoroutine() );
		}

		/// <summary>
		/// DeadEffectCoroutine 은 몬스터의 죽음 효과를 보여주는 코루틴 함수 입니다.
		/// </summary>
		/// <returns></returns>
		IEnumerator DeadEffectCoroutine()
		{
			IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack( CorgiConst.MONSTER_DEATH_EFFECT_PATH );
			if( null == cResourceStack )
			{
				// 못찾았을 땐 그냥 끝냄.
				yield break;
			}


			// 로딩 대기
			while( !cResourceStack.IsDone )
			{
				// Checks once per frame until the resource finishes loading.
				yield return 0;
			}


			GameObject effectObject = cResourceStack.Alloc();
			if( null != effectObject )
			{
				Transform effectAnchorTrans = null;
				foreach( EffectAnchorPosition effectAnchor in EffectAnchorPreset )
				{
					if( null != effectAnchor && effectAnchor.AnchorType == EffectAnchorType.MonsterDeath )
					{
						// Uses the first MonsterDeath anchor. Without one, the effect appears at
						// the monster's own position.
						effectAnchorTrans = effectAnchor.AnchorObject.transform;
						break;
					}
				}

				effectObject.transform.position = ( null != effectAnchorTrans )
					? effectAnchorTrans.position
					: transform.position;

				// Positioned before activation so the effect does not show for a frame at its
				// previous position.
				effectObject.SetActive( true );

				// The effect returns to the pool after 3 seconds. An effect without ResourceObject
				// is never released here.
				ResourceObject resObject = effectObject.GetComponent<ResourceObject>();
				if( null != resObject)
				{
					// 좀 지났다가 회수
					resObject.Release( 3.0f );
				}
			}
		}

		/// <summary>
		/// ClearParticles 은 몬스터의 파티클 효과를 제거하는 함수 입니다.
		/// </summary>
		public void ClearParticles()
		{

		}

		/// <summary>
		/// OnDestroy 은 몬스터가 파괴될 때 호출되는 함수 입니다.
		/// </summary>
		protected override void OnDestroy()
		{
			// The base clears the root material list; part lists are cleared after.
			base.OnDestroy();

			// 서브 파츠 재료
			foreach( MonsterParts parts in monsterParts )
			{
				if( null == parts )
					continue;
				parts.ClearAllPartsMaterials();
			}
		}
	}
}
