/*
 * Shows a fill level by setting a sprite's width to a fraction of the width it had in Awake, with
 * the sprite's minimum width as the floor. The overload that takes a thumb also places it at the
 * bar's right edge, or hides it if there is no sprite.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class UISliceSpriteBar : MonoBehaviour
	{
		private UISprite	_sprite;
		private int			_originWidth;
		private float		_fillRatio;


		public float	fillAmount	{ get{ return _fillRatio; } }


		void Awake()
		{
			_sprite = GetComponent<UISprite>();

			if ( null != _sprite )
				_originWidth = _sprite.width;
		}


		/// <returns> Set width value. -1 if failed. </returns>
		public int	SetFillRatio( float fillRatio )
		{
			if ( null == _sprite )
				return -1;

			_fillRatio = fillRatio;

			// The ratio is not clamped. With an original width of 200, a ratio of 0.25 gives 50
			// and 1.5 gives 300; the int cast truncates.
			int width = (int)(_originWidth * fillRatio);
			if ( width < _sprite.minWidth )
				width = _sprite.minWidth;

			_sprite.SetDimensions(width, _sprite.height);

			return width;
		}
		public void	SetFillRatio( float fillRatio, Transform thumb )
		{
			int width = SetFillRatio(fillRatio);

			if ( null != thumb && null != _sprite )
			{
				if ( -1 == width )
				{
					thumb.gameObject.SetActive(false);
				}
				else
				{
					// The x position is the sprite's local x plus the new width.
					float xPos = _sprite.transform.localPosition.x + width;
					thumb.gameObject.SetActive(true);
					thumb.SetLocalPositionX(xPos);
				}
			}
		}
	}
}
