using System.Collections.Generic;
using UnityEngine;

namespace Corgi.Art {
	/// <summary>
	/// EffectAnchorPosition 은 앵커 타입과 앵커 오브젝트를 담는 클래스 입니다.
	/// </summary>
	[System.Serializable]
	public class EffectAnchorPosition {
		/// <summary>
		/// anchorType 는 앵커 타입 입니다.
		/// </summary>
		[SerializeField]
		protected EffectAnchorType anchorType;

		/// <summary>
		/// anchorObject 는 앵커 오브젝트 입니다.
		/// </summary>
		[SerializeField]
		protected GameObject anchorObject;


		//=properties.==================================================================================
		public EffectAnchorType AnchorType 
		{ 
			get
			{ 
				return anchorType; 
			} 
		}

		/// <summary>
		/// Null when the inspector slot is left empty.
		/// </summary>
		public GameObject AnchorObject 
		{
			get
			{ 
				return anchorObject; 
			}
		}
		//=properties.==================================================================================
	}

	/// <summary>
	/// EffectAnchors 는 캐릭터들의 유틸리티 클래스 입니다.
	/// </summary>
	public class EffectAnchors : MonoBehaviour {
		/// <summary>
		/// EffectAnchorPreset 는 앵커들의 프리셋 목록 입니다.
		/// </summary>
		[SerializeField]
		protected List<EffectAnchorPosition> EffectAnchorPreset;


		//=control methods.=============================================================================
		public GameObject GetEffectAnchor( EffectAnchorType anchorType )
		{
			// Returns the first entry of the requested type. Returns null when no entry has that
			// type.
			foreach( EffectAnchorPosition anchorPosition in EffectAnchorPreset )
			{
				if( null != anchorPosition && anchorPosition.AnchorType == anchorType )
				{
					return anchorPosition.AnchorObject;
				}
			}
			return null;
		}
		//=control methods.=============================================================================
	}
}
