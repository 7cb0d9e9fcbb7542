using UnityEngine;
using System.Collections.Generic;


namespace Corgi
{
	/// <summary>
	/// CorgiARtTools ХЌЗЁНКДТ АдРгПЁМ­ ЛчПыЕЧДТ РЯЙнРћРЮ TOOL ЧдМіЕщРЬ РжДТ ХЌЗЁНК РдДЯДй.
	/// </summary>
	public static class CorgiArtTools
	{
		//=control methods.=============================================================================
		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ И№Еч RendererИІ АЁСЎПРДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">RendererИІ АЁСЎПУ ПРКъСЇЦЎ</param>
		/// <returns>RendererРЧ ИЎНКЦЎ</returns>
		public static List<Renderer> GetAllRenderers( GameObject go )
		{
			if( null == go )
				return null;

			List<Renderer> materialList = new List<Renderer>();
			// true includes inactive children, so hidden objects are covered.
			Renderer[] r = go.GetComponentsInChildren<Renderer>( true );
			ParticleSystem[] particleRenderer = go.GetComponentsInChildren<ParticleSystem>( true );
			foreach( Renderer renderer in r )
			{
				if( null != renderer )
				{
					// GetComponent returns the first Renderer on that object, which is this
					// renderer when the object has only one.
					materialList.Add( renderer.GetComponent<Renderer>() );
				}
			}

			// A ParticleSystemRenderer is itself a Renderer and is already gathered above, so
			// particle renderers can appear in the list twice.
			foreach( ParticleSystem particle in particleRenderer )
			{
				if( null != particle && null != particle.GetComponent<Renderer>() )
				{
					materialList.Add( particle.GetComponent<Renderer>() );
				}
			}
			return materialList;
		}


		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ И№Еч MaterialЕщРЛ АЁСЎПРДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">MaterialРЛ АЁСЎПУ ПРКъСЇЦЎ</param>
		/// <returns>MaterialРЧ ИЎНКЦЎ</returns>
		public static List<Material> GetAllRendererMaterials( GameObject go )
		{
			if( null == go )
			{
				return null;
			}

			List<Material> materialList = new List<Material>();
			Renderer[] r = go.GetComponentsInChildren<Renderer>( true );
			ParticleSystem[] particleRenderer = go.GetComponentsInChildren<ParticleSystem>( true );
			foreach( Renderer renderer in r )
			{
				if( null != renderer && null != renderer.material )
				{
					// Reading renderer.material creates a per-renderer copy on first access, so
					// later edits do not change the shared asset.
					materialList.Add( renderer.material );
				}
			}

			foreach( ParticleSystem particle in particleRenderer )
			{
				if( null != particle && null != particle.GetComponent<Renderer>() && null != particle.GetComponent<Renderer>().material )
				{
					materialList.Add( particle.GetComponent<Renderer>().material );
				}
			}
			return materialList;
		}



		/// <summary>
		/// Returns true only if at least one renderer was disabled. Returns false for a null object
		/// or one with no renderers.
		/// </summary>
		public static bool GetAllRenderersAndDisable( GameObject go )
		{
			if( null == go )
				return false;

			bool hasRenderers = false;
			List<Renderer> r = GetAllRenderers( go );
			foreach( Renderer renderer in r )
			{
				if( null != renderer )
				{
					renderer.enabled = false;
					hasRenderers = true;
				}
			}
			return hasRenderers;
		}
		//=control methods.=============================================================================


		//=extension methods.===========================================================================
		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ SortingLayerИІ МГСЄЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">SortingLayerИІ МГСЄЧв ПРКъСЇЦЎ</param>
		/// <param name="sortingLayer">SortingLayer</param>
		public static void SetSortingLayer( GameObject go, CorgiSortingLayer sortingLayer )
		{
			// The enum name must match a sorting layer name defined in the project.
			SetSortingLayer( go, sortingLayer.ToString() );
		}


		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ SortingLayerИІ МГСЄЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">SortingLayerИІ МГСЄЧв ПРКъСЇЦЎ</param>
		/// <param name="sortingLayerName">SortingLayerРЧ РЬИЇ</param>
		public static void SetSortingLayer( GameObject go, string sortingLayerName )
		{
			if( null == go )
				return;

			List<Renderer> r = GetAllRenderers( go );
			// Never null here, because go was checked above.
			if( r.Count == 0 )
			{
				return;
			}
			foreach( Renderer renderer in r )
			{
				if( null != renderer )
				{
					renderer.sortingLayerName = sortingLayerName;
				}
			}
		}


		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ LayerИІ МГСЄЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">LayerИІ МГСЄЧв ПРКъСЇЦЎ</param>
		/// <param name="corgiLayer">Corgi Layer</param>
		/// <param name="applyToChildren">РкНФ ПРКъСЇЦЎЕЕ ЧиДч ЗЙРЬОюИІ РћПыЧвСі ПЉКЮ</param>
		public static void SetLayer( this GameObject go, CorgiLayer corgiLayer, bool applyToChildren = true )
		{
			// The enum value is used directly as the layer index, which Unity limits to 0–31.
			SetLayer( go, (int)corgiLayer, applyToChildren );
		}


		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ LayerИІ МГСЄЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">Layer МГСЄЧв ПРКъСЇЦЎ</param>
		/// <param name="layerIndex">Layer ЙјШЃ</param>
		/// <param name="isIncludeChildren">РкНФ ПРКъСЇЦЎЕЕ ЧиДч ЗЙРЬОюИІ РћПыЧвСі ПЉКЮ</param>
		public static void SetLayer( this GameObject go, int layerIndex, bool isIncludeChildren = true )
		{
			if( null == go )
				return;

			go.layer = layerIndex;
			if( isIncludeChildren )
			{
				// Enumerating a Transform also yields inactive children, so the whole subtree is
				// set depth-first.
				foreach( Transform child in go.transform )
				{
					SetLayer( child.gameObject, layerIndex, isIncludeChildren );
				}
			}
		}


		/// <summary>
		/// АдРг ПРКъСЇЦЎРЧ LayerИІ ЙнШЏЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">LayerИІ ЙнШЏЧв ПРКъСЇЦЎ</param>
		/// <returns></returns>
		public static CorgiLayer GetLayer( GameObject go )
		{
			// A null object yields CorgiLayer.None.
			return ( null != go ) ? (CorgiLayer)go.layer : CorgiLayer.NullLayer;
		}


		/// <summary>
		/// LayerАЁ МГСЄЕШ KameraИІ УЃДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="corgiLayer">ЧиДч LayerИІ ЙоОЦ ЧиДч Layer ФЋИоЖѓ ЙнШЏ.</param>
		/// <returns></returns>
		public static Camera FindCameraForLayer( CorgiLayer corgiLayer )
		{
			return NGUITools.FindCameraForLayer( (int)corgiLayer );
		}

		/// <summary>
		/// ЙоРК АдРг ПРКъСЇЦЎРЧ И№Еч РкНФ ПРКъСЇЦЎСїАЂ ШАМКШ­/КёШАМКШ­ МГСЄЧЯДТ ЧдМі РдДЯДй.
		/// </summary>
		/// <param name="go">РкНФ ФСЦМГЭИІ ШАМКШ­/КёШАМКШ­ НУХАДТ ПРКъСЇЦЎ</param>
		/// <param name="active">ШАМКШ­ПЉКЮ</param>
		public static void SetActiveAllChildren( GameObject go, bool active )
		{
			if( null == go )
				return;

			// The result includes go itself, so go is switched along with its children.
			foreach( Transform trans in go.GetComponentsInChildren<Transform>( true ) )
			{
				if( null != trans &&  null != trans.gameObject )
				{
					trans.gameObject.SetActive( active );
				}
			}
		}


		public static Color HexToColor( string hex )
		{
			byte a = 255;
			// Expects "RRGGBB" or "RRGGBBAA" with no leading '#'; alpha is read only when the
			// length is 8. Fewer than 6 characters or non-hex digits throw. Example: "FF8000"
			// gives (1, 0.502, 0, 1).
			byte r = byte.Parse( hex.Substring( 0, 2 ), System.Globalization.NumberStyles.HexNumber );
			byte g = byte.Parse( hex.Substring( 2, 2 ), System.Globalization.NumberStyles.HexNumber );
			byte b = byte.Parse( hex.Substring( 4, 2 ), System.Globalization.NumberStyles.HexNumber );
			if( hex.Length == 8 )
			{
				a = byte.Parse( hex.Substring( 6, 2 ), System.Globalization.NumberStyles.HexNumber );
			}

			// Color32 converts to Color by dividing each byte by 255.
			return new Color32( r, g, b, a );
		}

		//=extension methods.===========================================================================
	}
}
