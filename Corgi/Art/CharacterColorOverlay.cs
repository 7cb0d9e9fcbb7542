using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using UnityEngine;


namespace Corgi.Art {

	/// <summary>
	/// CharacterColorOverlay 는 캐릭터의 색을 바꾸는 클래스 입니다.
	/// </summary>
	public class CharacterColorOverlay : IUnitColorOverlay {

		/// <summary>
		/// characterParts 는 캐릭터의 파츠들 입니다.
		/// Parts 를 이용해서 캐릭터 생성시에 시약에 따른 염색체에 따라 변형이 가능합니다.
		/// </summary>
		[SerializeField]
		List<CharacterParts> characterParts = new List<CharacterParts>();

		/// <summary>
		/// shadowList 는 캐릭터의 그림자 목록 입니다.
		/// </summary>
		[SerializeField]
		List<GameObject> shadowList = new List<GameObject>();


		/// <summary>
		/// _actualRootColor 는 보정된 캐릭터의 색상 입니다.
		/// </summary>
		protected Color _actualRootColor = Color.white;


		//=control methods.=============================================================================
		/// <summary>
		/// SetShadowVisible 는 그림자를 보이게 하거나 숨깁니다.
		/// </summary>
		/// <param name="visible"></param>
		public void SetShadowVisible( bool visible )
		{
			// Null entries are skipped, so empty inspector slots in the shadow list are allowed.
			for( int i = 0; i < shadowList.Count; i++ )
			{
				GameObject shadow = shadowList[i];
				if( null != shadow )
				{
					shadow.SetActive( visible );
				}
			}
		}

		/// <summary>
		/// SetOverlayColor 는 캐릭터의 색상을 설정합니다.
		/// </summary>
		public override void SetOverlayColor( Color color )
		{
			base.SetOverlayColor( color );
			// The material cache is filled only on the first call while it is empty. Renderers
			// added to the hierarchy later are not tinted until the list is cleared.
			if( 0 == MaterialListCount )
			{ 
				// This collects renderer.material, which gives each renderer its own material
				// instance. The tint therefore stays on this character.
				_materialList = CorgiArtTools.GetAllRendererMaterials( gameObject );
			}

			foreach( Material mat in _materialList ) 
			{
				if( null != mat )
				{
					// This assigns the whole overlay color, alpha included, so any alpha from
					// SetOverlayAlpha is replaced. Call SetOverlayAlpha after this to keep a fade.
					mat.color = _overlayColor;
				}
			}
		}

		public override void SetOverlayAlpha(float alpha)
		{
			base.SetOverlayAlpha(alpha);
			if (0 == MaterialListCount)
			{
				_materialList = CorgiArtTools.GetAllRendererMaterials(gameObject);
			}

			foreach (Material mat in _materialList)
			{
				if (null != mat)
				{
					// Each material keeps its own RGB; only alpha is replaced.
					var prevColor = mat.color;
					prevColor.a = _overlayAlpha;
					mat.color = prevColor;
				}
			}
		}

		/// <summary>
		/// PlaySpecialAnimation 는 캐릭터의 특별 애니메이션을 재생합니다.
		/// </summary>
		public void PlaySpecialAnimation()
		{

		}

		/// <summary>
		/// SetParts 는 캐릭터의 파츠를 설정합니다.
		/// </summary>
		/// <param name="modelSpec"></param>
		public void SetParts( SpecCharacterModelInfo modelSpec )
		{
			// Every part is hidden first, so only the parts listed in the spec end up visible. A
			// null spec leaves the character with no parts shown.
			ShowAllParts( false );
			if( null == modelSpec )
			{
				return;
			}
			if( null != modelSpec.partName )
			{
				foreach( string partTag in modelSpec.partName )
				{
					// Tags that match no part are ignored by ShowParts without a log.
					if( null == partTag )
						continue;
					ShowParts( partTag, true );
				}
			}
			else
			{
				Debug.LogError( "modelSpec.partName == null : " + modelSpec.model );
			}
		}
		//=control methods.=============================================================================


		//=protected methods.===========================================================================
		/// <summary>
		/// ShowAllParts 는 모든 파츠를 보이게 하거나 숨깁니다.
		/// </summary>
		/// <param name="visible"></param>
		protected void ShowAllParts( bool visible )
		{
			foreach( CharacterParts parts in characterParts )
			{
				if( null == parts )
					continue;
				ShowParts( parts.partTag, visible );
			}
		}




		/// <summary>
		/// ShowParts 는 파츠를 보이게 하거나 숨깁니다.
		/// </summary>
		/// <param name="partsTag"></param>
		/// <param name="visible"></param>
		protected void ShowParts( string partsTag, bool visible )
		{
			CharacterParts parts = GetParts( partsTag );
			if( null != parts )
			{
				parts.SetVisible( visible );
			}
		}

		/// <summary>
		/// GetParts 는 파츠를 가져옵니다.
		/// </summary>
		/// <param name="partsTag"></param>
		/// <returns></returns>
		protected CharacterParts GetParts( string partsTag )
		{
			if( string.IsNullOrEmpty( partsTag ) )
			{
				return null;
			}

			foreach( CharacterParts parts in characterParts )
			{
				if( null == parts )
					continue;
				// Matching ignores case and surrounding spaces, so " head" finds "HEAD". With
				// duplicate tags, the first entry wins.
				if( !string.IsNullOrEmpty( parts.partTag ) && parts.partTag.ToUpper().Trim() == partsTag.ToUpper().Trim() )
				{
					return parts;
				}
			}
			return null;
		}
		//=protected methods.===========================================================================
	}
}
