using UnityEngine;
using System.Collections.Generic;
using Corgi;

namespace Corgi.Art{
	
	/// <summary>
	/// 유닛의 염색체 반영을 위한 클래스.
	/// </summary>
	public abstract class IUnitColorOverlay : MonoBehaviour 
	{
		/// <summary>
		/// 루트 파츠 이름.
		/// </summary>
		protected const string ROOT_PART_TAG = "ROOT";

		/// <summary>
		/// Null until a subclass fills it. Reads go through MaterialListCount, which treats null as
		/// empty.
		/// </summary>
		protected List<Material> _materialList;

		public int MaterialListCount
		{
			get
			{
				if( null == _materialList )
				{
					return 0;
				}
				else
				{
					return _materialList.Count;
				}
			}
		}

		//=member variables.============================================================================
		protected Color _overlayColor = Color.white;
		/// <summary>
		/// 1 is opaque. The value is only stored here; subclasses apply it to materials.
		/// </summary>
		protected float _overlayAlpha = 1f;
		//=member variables.============================================================================


		
		//=control methods.=============================================================================
		/// <summary>
		/// GetOverlayColor 는 오버레이 색상을 반환하는 함수 입니다.
		/// </summary>
		/// <returns></returns>
		public Color GetOverlayColor()
		{
			return _overlayColor;
		}

		/// <summary>
		/// SetOverlayColor 는 오버레이 색상을 설정하는 함수 입니다.
		/// </summary>
		/// <param name="color"></param>
		public virtual void SetOverlayColor( Color color )
		{
			// Only stores the color. Overrides must call this so GetOverlayColor stays in step.
			this._overlayColor = color;
		}

		/// <summary>
		/// SetOverlayAlpha 는 오버레이 알파를 설정하는 함수 입니다.
		/// </summary>
		/// <param name="alpha"></param>
		public virtual void SetOverlayAlpha(float alpha)
		{
			this._overlayAlpha = alpha;
		}

		/// <summary>
		/// SetMaterialColor 는 머터리얼의 색상을 설정하는 함수 입니다.
		/// </summary>
		/// <param name="color"></param>
		public virtual void SetMaterialColor( Color color )
		{

		}

		/// <summary>
		/// OnClear 은 객체가 파괴되기 전에 정리 작업을 수행하는 함수 입니다.
		/// </summary>
		protected void OnClear()
		{
			// After this, MaterialListCount reads 0.
			if( null != _materialList )
			{
				_materialList.Clear();
				_materialList = null;
			}
		}

		/// <summary>
		/// OnDestroy 은 객체가 파괴될 때 호출되는 함수 입니다.
		/// </summary>
		protected virtual void OnDestroy()
		{
			// Overrides must call base.OnDestroy, or the material list is not released.
			OnClear();
		}
		//=control methods.=============================================================================
	}
}
