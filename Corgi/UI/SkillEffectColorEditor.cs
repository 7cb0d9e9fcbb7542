/*
 * Edits one color as an original and a new value, each shown as text and as a swatch whose alpha
 * appears as a fill amount. The new color is typed as 8 hex digits. OnSummit parses it through
 * UpdateColor and, on success, passes it to OnSummitNewColor. Undo resets the new value to the
 * original and reports it through the same callback.
 */
#region Using Directives

using UnityEngine;

#endregion

namespace Corgi.UI {
	public class SkillEffectColorEditor : MonoBehaviour {
		#region Delegates

		public delegate void OnSummitCallback(Color newColor);

		#endregion

		#region References

		public OnSummitCallback OnSummitNewColor;

		public UILabel			origLabel				= null;
		public UIInput			newInput				= null;
		public UISprite			origColorSample			= null;
		public UISprite			origColorAlpha			= null;
		public UISprite			newColorSample			= null;
		public UISprite			newColorAlpha			= null;

		#endregion

		
		#region Variables

		private Color			_origColor				= new Color();
		private Color			_newColor				= new Color();

		#endregion

		
		#region Properties

		public Color OriginalValue {
			get { return _origColor; }
			set {
				_origColor							= value;

				if (origLabel != null) {
					origLabel.text					= _origColor.ToHexString();
				}
			}
		}

		public Color NewValue {
			get { return _newColor; }
			// The input text and swatches refresh only when newInput is assigned; otherwise only
			// the stored color changes.
			set {
				_newColor							= value;

				if (newInput != null) {
					newInput.value					= _newColor.ToHexString();
					ApplyColor();
				}
			}
		}

		#endregion

		
		#region Method
		
		public void Undo() {
			// ApplyColor runs again here so the swatches update even without newInput, where the
			// NewValue setter skips it.
			NewValue								= OriginalValue;
			ApplyColor();

			if (OnSummitNewColor != null) {
				OnSummitNewColor(NewValue);
			}
		}

		public void OnSummit() {
			if (UpdateColor()) {
				if (OnSummitNewColor != null) {
					OnSummitNewColor(NewValue);
				}
			}
		}

		public bool UpdateColor() {
			string vals									= (newInput != null) ? newInput.value : null;

			// Needs exactly 8 characters read as RRGGBBAA. A non-hex pair leaves the color as it
			// was and returns false. "FF800080" gives r 1, g and a 128/255, b 0.
			if (vals == null || vals.Length != 8) {
				return false;
			}

			Color parsed								= _newColor;
			try {
				parsed.r								= System.Convert.ToInt32(vals.Substring(0, 2), 16) / 255.0f;
				parsed.g								= System.Convert.ToInt32(vals.Substring(2, 2), 16) / 255.0f;
				parsed.b								= System.Convert.ToInt32(vals.Substring(4, 2), 16) / 255.0f;
				parsed.a								= System.Convert.ToInt32(vals.Substring(6, 2), 16) / 255.0f;
			} catch (System.FormatException) {
				return false;
			} catch (System.ArgumentException) {
				return false;
			}
			_newColor									= parsed;

			ApplyColor();

			return true;
		}
		#endregion
		/// <summary>
		/// Each swatch shows its color fully opaque, and the separate alpha sprite shows alpha as
		/// fill: alpha 0.5 fills half. Alpha is restored afterwards, so the stored colors keep it.
		/// </summary>
		private void ApplyColor() {
			if (origColorSample != null && origColorAlpha != null) {
				float alpha								= _origColor.a;
				_origColor.a							= 1;
				origColorSample.color					= _origColor;
				origColorAlpha.fillAmount				= alpha;
				_origColor.a							= alpha;
			}

			if (newColorSample != null && newColorAlpha != null) {
				float alpha								= _newColor.a;
				_newColor.a								= 1;
				newColorSample.color					= _newColor;
				newColorAlpha.fillAmount				= alpha;
				_newColor.a								= alpha;
			}
		}
	}
}
