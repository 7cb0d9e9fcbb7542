using System;
using System.Collections.Generic;
using UnityEngine;


namespace Corgi.Art {
	/// <summary>
	/// ModelParts 는 캐릭터의 파츠 정보를 담는 클래스 입니다.
	/// </summary>
	[Serializable]
	public class ModelParts {
		/// <summary>
		/// partTag 는 파츠의 태그 입니다.
		/// </summary>
		[SerializeField]
		public string partTag;

		/// <summary>
		/// partObjects 는 파츠의 오브젝트 입니다.
		/// </summary>
		[SerializeField]
		public GameObject[] partObjects;


		/// <summary>
		/// _visible 는 파츠의 보이는 여부 입니다.
		/// </summary>
		[SerializeField]
		bool _visible = true;

		/// <summary>
		/// partColor 는 기본 파츠의 색상 입니다.
		/// </summary>
		[SerializeField]
		Color partColor = Color.white;

		/// <summary>
		/// _actualPartColor 는 보정된 파츠의 색상 입니다.
		/// </summary>
		Color _actualPartColor = Color.white;


		/// <summary>
		/// _materialList 는 파츠의 재료 목록 입니다.
		/// </summary>
		protected List<Material> _materialList = new List<Material>();


		//=control methods.=============================================================================
		/// <summary>
		/// SetVisible 는 보여질지 결정하는 함수 입니다.
		/// </summary>
		/// <param name="visible">보이는 여부를 판단하는 플래그</param>
		public void SetVisible( bool visible )
		{
			// This toggles whole GameObjects, not renderers, so components on the part objects are
			// switched off along with the visuals.
			foreach( GameObject partObject in partObjects )
			{
				if( null != partObject )
				{
					partObject.SetActive( visible );
				}
			}
		}

		/// <summary>
		/// GetColor 는 기본 파츠의 색상을 가져오는 함수 입니다.
		/// </summary>
		/// <returns></returns>
		public Color GetColor()
		{
			return partColor;
		}

		/// <summary>
		/// SetColor 는 기본 파츠의 색상을 설정하는 함수 입니다.
		/// </summary>
		public void SetColor()
		{
			// Does nothing until RefreshMaterialList has filled the list.
			foreach( Material m in _materialList )
			{
				if( null != m )
				{
					m.color = partColor;
				}
			}
		}

		/// <summary>
		/// SetOverlayColor 는 오버레이 색상을 설정하는 함수 입니다.
		/// </summary>
		/// <param name="overlayColor"></param>
		public void SetOverlayColor( Color overlayColor )
		{
			Color color;
			// White means "no tint". If either color is white, the other is used as is; otherwise
			// the two are averaged. Example: overlay (1,0,0,1) with part (0,0,1,1) gives
			// (0.5,0,0.5,1).
			if( partColor == Color.white )
			{
				color = overlayColor;
			}
			else if( overlayColor == Color.white )
			{
				color = partColor;
			}
			else
			{
				color = Color.Lerp( overlayColor, partColor, 0.5f );
			}

			foreach( Material m in _materialList )
			{
				if( null != m )
				{
					m.color = color;
				}
			}
		}

		/// <summary>
		/// RefreshMaterialList 는 파츠의 재료 목록을 갱신하는 함수 입니다.
		/// </summary>
		public void RefreshMaterialList()
		{
			// Clearing first keeps repeated refreshes from stacking duplicate materials.
			_materialList.Clear();
			GetAllPartsMaterials();
		}

		/// <summary>
		/// GetAllPartsMaterials 는 파츠의 모든 재료를 가져오는 함수 입니다.
		/// </summary>
		void GetAllPartsMaterials()
		{
			foreach( GameObject partObject in partObjects )
			{
				if( null != partObject )
				{
					// Inactive children are included, so hidden parts are tinted too.
					List<Material> materialList = CorgiArtTools.GetAllRendererMaterials( partObject );
					_materialList.AddRange( materialList );
				}
			}
		}

		/// <summary>
		/// ClearAllPartsMaterials 는 파츠의 모든 재료 목록을 초기화하는 함수 입니다.
		/// </summary>
		public void ClearAllPartsMaterials()
		{
			if( null != _materialList )
			{
				_materialList.Clear();
				// Only for teardown: the list is left null, and the color and refresh methods here
				// do not recreate it.
				_materialList = null;
			}
		}
		//=control methods.=============================================================================
	}
}
