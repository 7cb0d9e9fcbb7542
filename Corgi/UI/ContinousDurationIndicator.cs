/*
 * Shows the remaining turns of a continuous effect and makes a sprite pulse when one turn remains.
 * Setting Duration rewrites the text and picks the blink state: 1 starts blinking, any other
 * non-zero value stops it at once, and 0 stops it after 0.1 s.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;

namespace Corgi.UI
{
	public class ContinousDurationIndicator : MonoBehaviour
	{
		public UISprite blinkSprite;
		public UILabel durationLabel;
		public UISprite durationSprite;

		private int _duration;
		private bool _blinking;

		public int Duration
		{
			get
			{
				return _duration;
			}

			set
			{
				_duration = value;
				SetDuration();
			}
		}

		protected void Update()
		{
			if (_blinking && blinkSprite != null)
			{
				// The fraction of the current second, doubled, runs from 0 to 2. Alpha rises to
				// 0.6 at the half-second and falls back to 0, giving 0.3 at both 0.25 s and 0.75
				// s.
				float fTime = Time.unscaledTime - (int)Time.unscaledTime;
				fTime *= 2;
				if(fTime <= 1.0f)
				{
					blinkSprite.alpha = fTime * 0.6f;
				}
				else
				{
					blinkSprite.alpha = (2.0f - fTime) * 0.6f;
				}
			}
		}

		protected void SetDuration()
		{
			SetDurationText();

			if (_duration == 1)
			{
				// Cancels a pending delayed Clear so that a quick change from 0 to 1 is not
				// stopped by the earlier schedule.
				CancelInvoke("Clear");
				Blink();
			}
			else if (_duration != 0)
			{
				CancelInvoke("Clear");
				Clear();
			}
			else
			{
				Invoke("Clear", 0.1f);
			}
		}

		/// <summary>
		/// Virtual so that a subclass can format the count differently.
		/// </summary>
		protected virtual void SetDurationText()
		{
			if (_duration == 0)
			{
				if (durationLabel != null)
				{
					durationLabel.text = null;
				}
				if (durationSprite != null)
				{
					durationSprite.alpha = 0;
				}
			}
			else
			{
				if (durationLabel != null)
				{
					durationLabel.text = CorgiString.Format("{0}{1}", _duration, GameDataString.GetString("Turn"));
				}
				if (durationSprite != null)
				{
					durationSprite.alpha = 1;
				}
			}
		}

		/// <summary>
		/// Blinking starts only when a blink sprite is assigned.
		/// </summary>
		protected void Blink()
		{
			if (blinkSprite != null)
			{
				_blinking = true;
			}
		}

		/// <summary>
		/// The text is refreshed here only when a blink sprite is assigned.
		/// </summary>
		protected void Clear()
		{
			if (blinkSprite != null)
			{
				_blinking = false;
				blinkSprite.alpha = 0;
				SetDurationText();
			}
		}
	}
}
