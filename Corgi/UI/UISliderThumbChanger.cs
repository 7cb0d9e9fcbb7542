/*
 * Swaps a slider thumb's sprite between its starting sprite name and a configured zero-value name
 * each time the slider value changes. Awake hooks the change callback first, then finds the
 * thumb's sprite and records its current name. If the thumb, its sprite or the zero-value sprite
 * in the atlas is missing, Awake logs an error and returns early, so the default name is not
 * recorded.
 */
using UnityEngine;

namespace Corgi.UI
{	
	[RequireComponent(typeof(UISlider))]
	public class UISliderThumbChanger : MonoBehaviour 
	{
		[SerializeField]	string			m_strZeroValueSpriteName;

							UISlider		m_uiSlider;
							UISprite		m_uiThumbSprite;
							string			m_strDefaultSpriteName;


		#region MonoBehaviour
		void Awake()
		{
			m_uiSlider = GetComponent<UISlider>();
			if ( null != m_uiSlider )
			{
				m_uiSlider.onChange.Add( new EventDelegate( OnChangedUISlider ) );

				if ( null == m_uiSlider.thumb )
				{
					Debug.LogError( "Can not find Thumb", this );
					return;
				}

				m_uiThumbSprite		= m_uiSlider.thumb.GetComponent<UISprite>();

				if ( null == m_uiThumbSprite )
				{
					Debug.LogError( "Can not find Thumb UISprite", this );
					return;
				}

				if (m_uiThumbSprite.atlas.GetSprite( m_strZeroValueSpriteName ) == null)
				{
					Debug.LogError( "Can not find ZeroValueSpriteName : " + m_strZeroValueSpriteName, this );
					return;
				}

				m_strDefaultSpriteName	= m_uiThumbSprite.spriteName;
			}
		}
		#endregion // MonoBehaviour

		#region
		private void OnChangedUISlider()
		{
			// Any value above zero restores the default sprite; a value of exactly zero or below
			// uses the zero-value sprite.
			bool isValid = (m_uiSlider.value > 0);

			if (isValid)
			{
				m_uiThumbSprite.spriteName = m_strDefaultSpriteName;
			} 
			else if (!isValid)
			{
				m_uiThumbSprite.spriteName = m_strZeroValueSpriteName;
			}
		}
		#endregion
	}
}
