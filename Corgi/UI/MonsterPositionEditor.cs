/*
 * Keeps one formation slot's values as two parallel widget sets: labels hold the reference values
 * and inputs hold the edited ones, and Undo copies labels into inputs. Values live only as widget
 * text. Getters parse that text and fall back to -1 for position, brightness and scale and to 0
 * for touch positions, while setters write it back with ToString. The static current field names
 * the selected slot, which FormationDialog's keyboard edits reach through ModifyValue, ModifyScale
 * and the ModifyTouchPos methods.
 */
#region Using Directives

using UnityEngine;

using System;

#endregion

namespace Corgi.UI {
	public class MonsterPositionEditor : MonoBehaviour {
		#region Variables

		/// <summary>
		/// Shared by all instances: the slot that keyboard edits target. Only the IsSelected setter
		/// assigns it.
		/// </summary>
		public static MonsterPositionEditor	current;

		[SerializeField]
		protected UISprite					selectSprite			= null;
		public UILabel						posXLabel				= null;
		public UILabel						posYLabel				= null;
		public UILabel						posZLabel				= null;
		public UILabel						brightnessLabel			= null;
		public UILabel						scaleLabel				= null;

		public UIInput						posXInput				= null;
		public UIInput						posYInput				= null;
		public UIInput						posZInput				= null;
		public UIInput						brightnessInput			= null;
		public UIInput						scaleInput				= null;

		public UILabel						offsetYLabel			= null;
		public UIInput						offsetYInput			= null;

		// Monster touch area position.
		public UILabel						touchPosXLabel			= null;
		public UILabel						touchPosYLabel			= null;
		public UILabel						touchPosZLabel			= null;
		public UIInput						touchPosXInput			= null;
		public UIInput						touchPosYInput			= null;
		public UIInput						touchPosZInput			= null;

		private float						_posXInput				= 0.0f;
		private float						_posYInput				= 0.0f;
		private float						_posZInput				= 0.0f;
		private int							_brightnessInput		= 0;
		private int							_scaleInput				= 0;

		private float						_offsetYInput			= 0.0f;
		private bool						_isSelected				= false;

		#endregion


		#region Properties

		public bool IsSelected {
			get { return _isSelected; }
			// Selecting a slot that is not current deselects the old current through this same
			// setter, then replaces it. Deselecting leaves current unchanged, so callers also
			// check IsSelected.
			set {
				_isSelected				= value;

				if (selectSprite != null) {
					selectSprite.alpha		= (value == false) ? 0.0f : 1.0f;
				}
				
				if (value && current != this) {
					if (current != null) {
						current.IsSelected	= false;
					}

					current					= this;
				}
			}
		}

		public float PosX {
			get {
				// The bare catch turns any failure, such as unparsable text, into -1.
				try {
					return float.Parse(posXLabel.text);
				} catch {
					return -1.0f;
				}
			} set {
				posXLabel.text				= value.ToString();
			}
		}

		public float PosY {
			get {
				try {
					return float.Parse(posYLabel.text);
				} catch {
					return -1.0f;
				}
			} set {
				posYLabel.text				= value.ToString();
			}
		}

		public float PosZ {
			get {
				try {
					return float.Parse(posZLabel.text);
				} catch {
					return -1.0f;
				}
			} set {
				posZLabel.text				= value.ToString();
			}
		}

		public Vector3 PosVector {
			get { return new Vector3(PosX, PosY, PosZ); }
		}

		public int Brightness {
			get {
				try {
					return int.Parse(brightnessLabel.text);
				} catch {
					return -1;
				}
			} set {
				brightnessLabel.text		= value.ToString();
			}
		}

		public int Scale {
			get {
				try {
					return int.Parse(scaleLabel.text);
				} catch {
					return -1;
				}
			} set {
				scaleLabel.text				= value.ToString();
			}
		}

		public float PosXInput {
			get {
				try {
					return float.Parse(posXInput.value);
				} catch {
					return -1.0f;
				}
			} set {
				_posXInput					= value;
				posXInput.value				= value.ToString();
			}
		}

		public float PosYInput {
			get {
				try {
					return float.Parse(posYInput.value);
				} catch {
					return -1.0f;
				}
			} set {
				_posYInput					= value;
				posYInput.value				= value.ToString();
			}
		}

		public float PosZInput {
			get {
				try {
					return float.Parse(posZInput.value);
				} catch {
					return -1.0f;
				}
			} set {
				_posZInput					= value;
				posZInput.value				= value.ToString();
			}
		}

		public Vector3 PosInputVector {
			get { return new Vector3(PosXInput, PosYInput, PosZInput); }
		}

		public int BrightnessInput {
			get {
				try {
					return int.Parse(brightnessInput.value);
				} catch {
					return -1;
				}
			} set {
				_brightnessInput			= value;
				brightnessInput.value		= value.ToString();
			}
		}

		public int ScaleInput {
			get {
				try {
					return int.Parse(scaleInput.value);
				} catch {
					return -1;
				}
			} set {
				_scaleInput					= value;
				scaleInput.value			= value.ToString();
			}
		}

		public float TouchPosX {
			get {
				float val					= 0.0f;
				// TryParse leaves val at 0 on failure, so unparsable touch text reads as 0 rather
				// than -1.
				float.TryParse(touchPosXLabel.text, out val);

				return val;
			} set {
				touchPosXLabel.text			= value.ToString();
			}
		}

		public float TouchPosY {
			get {
				float val					= 0.0f;
				float.TryParse(touchPosYLabel.text, out val);

				return val;
			} set {
				touchPosYLabel.text			= value.ToString();
			}
		}

		public float TouchPosZ {
			get {
				float val					= 0.0f;
				float.TryParse(touchPosZLabel.text, out val);

				return val;
			} set {
				touchPosZLabel.text			= value.ToString();
			}
		}

		public float TouchPosXInput {
			get {
				float val					= 0.0f;
				float.TryParse(touchPosXInput.value, out val);

				return val;
			} set {
				touchPosXInput.value		= value.ToString();
			}
		}

		public float TouchPosYInput {
			get {
				float val					= 0.0f;
				float.TryParse(touchPosYInput.value, out val);

				return val;
			} set {
				touchPosYInput.value		= value.ToString();
			}
		}

		public float TouchPosZInput {
			get {
				float val					= 0.0f;
				float.TryParse(touchPosZInput.value, out val);

				return val;
			} set {
				touchPosZInput.value		= value.ToString();
			}
		}

		#endregion


		#region Method

		/// <summary>
		/// Only the three position axes have an input. Any other Axis value gives null, which makes
		/// ModifyValue return false.
		/// </summary>
		public UIInput GetInputUI(Axis axis) {
			switch (axis) {
				case Axis.X:
					return posXInput;
				case Axis.Y:
					return posYInput;
				case Axis.Z:
					return posZInput;
				default:
					return null;
			}
		}

		/// <summary>
		/// Formats the edited input values, not the label values, as "[x, y, z]"; CopyToClipBoard
		/// joins these per slot.
		/// </summary>
		public string GetPositionData() {
			string value				= CorgiString.Format("[{0}, {1}, {2}]", PosXInput, PosYInput, PosZInput);
			return value;
		}

		public string GetTouchPositionData() {
			string value				= CorgiString.Format("[{0}, {1}, {2}]", TouchPosXInput, TouchPosYInput, TouchPosZInput);
			return value;
		}

		/// <summary>
		/// Copies each label value into its input. An unparsable position, brightness or scale
		/// label puts -1 in the input, and a touch label puts 0.
		/// </summary>
		public void Undo() {
			PosXInput					= PosX;
			PosYInput					= PosY;
			PosZInput					= PosZ;
			BrightnessInput				= Brightness;
			ScaleInput					= Scale;

			TouchPosXInput				= TouchPosX;
			TouchPosYInput				= TouchPosY;
			TouchPosZInput				= TouchPosZ;
		}

		/// <summary>
		/// Adds the step to the axis input's text and writes it back with two decimals, so "1.5"
		/// plus 0.01 becomes "1.51". Unparsable text returns false and leaves the input unchanged.
		/// </summary>
		public bool ModifyValue(Axis axis, float valInc) {
			Debug.LogWarning("Axis." + axis + " / " + valInc);

			UIInput inputUI		= GetInputUI(axis);
			if (inputUI != null) {
				float val		= 0.0f;
				string inputVal	= inputUI.value;

				try {
					val	= float.Parse(inputVal);
				} catch {
					return false;
				}

				val += valInc;

				inputUI.value	= CorgiString.Format("{0:f2}", val);

				return true;
			}

			return false;
		}

		public bool ModifyScale(float valInc) {
			Debug.LogWarning("ModifyScale : " + valInc);

			// The float step is truncated toward zero, and the result is kept at 1 or more: scale
			// 1 with a step of -1 stays 1.
			int val				= ScaleInput + (int)valInc;
			ScaleInput			= Math.Max(val, 1);

			return true;
		}

		public bool ModifyTouchPosX(float valInc) {
			float val			= TouchPosXInput + valInc;
			// Rounds to two decimals, which keeps repeated steps from drifting: 0.123 plus 0.01
			// gives 0.133, stored as 0.13.
			val					= Mathf.Round(val * 100.0f) / 100.0f;

			Debug.LogWarning("OffsetY." + valInc + " / " + TouchPosXInput + " / " + val);

			TouchPosXInput		= val;

			return true;
		}

		public bool ModifyTouchPosY(float valInc) {
			float val			= TouchPosYInput + valInc;
			val					= Mathf.Round(val * 100.0f) / 100.0f;

			Debug.LogWarning("OffsetY." + valInc + " / " + TouchPosYInput + " / " + val);

			TouchPosYInput		= val;

			return true;
		}

		public bool ModifyTouchPosZ(float valInc) {
			float val			= TouchPosZInput + valInc;
			val					= Mathf.Round(val * 100.0f) / 100.0f;

			Debug.LogWarning("OffsetY." + valInc + " / " + TouchPosZInput + " / " + val);

			TouchPosZInput		= val;

			return true;
		}
		#endregion


		#region Event Handlers

		/// <summary>
		/// Clicking a slot selects it and makes it current, so keyboard edits then apply to it.
		/// </summary>
		private void OnClick() {
			IsSelected				= true;
		}

		#endregion
	}
}
