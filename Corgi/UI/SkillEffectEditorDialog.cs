/*
 * Edits a list of skill effect records one at a time: the current record's fields are copied into
 * editor widgets, and Apply writes the edited values back into that record. Assigning EffectList
 * resets the index to zero, and every index change runs SetDialog, which refreshes the title, the
 * field editors and the prev/next buttons. Each widget keeps the record's value in a label and the
 * editable value in an input or popup. Undo copies labels back into inputs without touching the
 * record. Only the fields for the record's EffectType are loaded, saved or shown.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class SkillEffectEditorDialog : DialogBase
	{
		[SerializeField]
		private UILabel skillTitleLabel;

		[SerializeField]
		private SkillEffectNumberEditor startDelayEditor;

		[SerializeField]
		private SkillEffectNumberEditor fadeInEditor;

		[SerializeField]
		private SkillEffectNumberEditor durationEditor;

		[SerializeField]
		private SkillEffectNumberEditor fadeOutEditor;

		[SerializeField]
		private SkillEffectNumberEditor endDelayEditor;

		[SerializeField]
		private SkillEffectNumberEditor nodeDelayEditor;

		[SerializeField]
		private SkillEffectNumberEditor scaleEditor;

		[SerializeField]
		private SkillEffectVectorEditor offsetEditor;

		[SerializeField]
		private SkillEffectPopupListEditor anchorEditor;

		[SerializeField]
		private SkillEffectNumberEditor hitDelayEditor;
		
		[SerializeField]
		private SkillEffectPopupListEditor orbitCurveXEditor;

		[SerializeField]
		private SkillEffectPopupListEditor orbitCurveYEditor;

		[SerializeField]
		private SkillEffectPopupListEditor orbitCurveZEditor;

		[SerializeField]
		private SkillEffectPopupListEditor cameraTypeEditor;

		[SerializeField]
		private SkillEffectPopupListEditor cameraEaseFuncEditor;

		[SerializeField]
		private SkillEffectPopupListEditor cameraRollbackEditor;

		[SerializeField]
		private SkillEffectNumberEditor cameraEffectStrEditor;

		[SerializeField]
		private SkillEffectNumberEditor aniSpeedRatioEditor;

		[SerializeField]
		private SkillEffectNumberEditor gameSpeedEditor;

		[SerializeField]
		private SkillEffectColorEditor colorEditor;

		[SerializeField]
		private UIButton prevEffectButton;

		[SerializeField]
		private UIButton nextEffectButton;
		
		/// <summary>
		/// Each entry pairs an EffectType with a GameObject; SetSkillEffectParams shows only the
		/// groups whose type matches the current record and hides the rest.
		/// </summary>
		[SerializeField]
		private List<SkillEffectEditorGroup> skillEffectEditorGroupList = new List<SkillEffectEditorGroup>();

		private List<SpecSkillEffectObjectInfo> _effectList;

		private int _effectIndex;

		/// <summary>
		/// Filled once in Start. The same list object is then given to the three orbit curve popups
		/// and the camera ease popup.
		/// </summary>
		private List<string> leanTweenTypeList = new List<string>();

		/// <summary>
		/// A null assignment is ignored, so the previous list and index stay in place.
		/// </summary>
		public List<SpecSkillEffectObjectInfo> EffectList
		{
			get
			{
				return this._effectList;
			}
			set
			{
				if(value != null)
				{
					this._effectList = value;
					// Going through the property rather than the field clamps the index and
					// refreshes the whole dialog for the new list.
					this.EffectIndex = 0;
				}
			}
		}

		public int EffectIndex
		{
			get
			{
				return this._effectIndex;
			}
			set
			{
				// Clamps to [0, Count - 1], so extra prev/next clicks past either end do nothing.
				// Example: Count 3, value 5 gives Min(5, 2) = 2. For an empty list, Min gives -1
				// and Max lifts it to 0, which the later Count checks then skip.
				this._effectIndex = Mathf.Max(0, Mathf.Min(value, this._effectList.Count - 1));

				this.SetDialog();
			}
		}

		protected override void Start ()
		{
			base.Start ();

			// Builds the ease-name list from every LeanTweenType except the three skipped below.
			// The names come from ToString, so they are the same strings that the load step writes
			// into the popups.
			foreach(LeanTweenType ltType in System.Enum.GetValues(typeof(LeanTweenType)))
			{
				switch(ltType)
				{
				case LeanTweenType.once:
				case LeanTweenType.animationCurve:
				case LeanTweenType.notUsed:
					continue;
				}

				leanTweenTypeList.Add(ltType.ToString());
			}

			if(this.anchorEditor != null)
			{
				this.anchorEditor.PopupItems = System.Enum.GetNames(typeof(EffectAnchorType));
			}

			if(this.orbitCurveXEditor != null)
			{
				this.orbitCurveXEditor.PopupItemList = leanTweenTypeList;
			}

			if(this.orbitCurveYEditor != null)
			{
				this.orbitCurveYEditor.PopupItemList = leanTweenTypeList;
			}

			if(this.orbitCurveZEditor != null)
			{
				this.orbitCurveZEditor.PopupItemList = leanTweenTypeList;
			}

			if(this.cameraTypeEditor != null)
			{
				this.cameraTypeEditor.PopupItems = System.Enum.GetNames(typeof(CameraEffectType));
			}

			if(this.cameraEaseFuncEditor != null)
			{
				this.cameraEaseFuncEditor.PopupItemList = leanTweenTypeList;
			}

			if(this.cameraRollbackEditor != null)
			{
				// Apply parses these two strings with bool.Parse, so they must stay parseable as
				// booleans.
				this.cameraRollbackEditor.PopupItems = new string[]{"true", "false"};
			}
		}

		/// <summary>
		/// Runs on every index change. The three steps are independent, and each one checks its own
		/// widgets.
		/// </summary>
		private void SetDialog()
		{
			this.Title = "Skill Effect Editor";

			this.SetSkillTitleLabel();
			this.SetSkillEffectParams();
			this.SetPrevNextEffectButton();
		}

		private void SetSkillTitleLabel()
		{
			// Guards the empty-list case, where the clamped index is 0 and Count is 0.
			if(this._effectIndex >= this._effectList.Count)
			{
				return;
			}

			SpecSkillEffectObjectInfo info = this._effectList[this._effectIndex];
			if(info != null && this.skillTitleLabel != null)
			{
				StringBuilder sb = new StringBuilder();

				// Builds the title from BBCode colour tags around each field, giving "code / name
				// / type" on the first line and the effect name on the second.
				sb.AppendFormat("{0}{1}{2}", CorgiColor.BBC_COLOR_LIGHT_GREY, info.Code, CorgiColor.BBC_COLOR_END);
				sb.AppendFormat(" / {0}{1}{2} / ", CorgiColor.BBC_COLOR_SCARLET, info.Name, CorgiColor.BBC_COLOR_END);
				sb.AppendFormat("{0}{1}{2}\n ", CorgiColor.BBC_COLOR_GREEN, info.EffectType, CorgiColor.BBC_COLOR_END);
				sb.AppendFormat("{0}{1}{2}", CorgiColor.BBC_COLOR_WHITE, info.EffectName, CorgiColor.BBC_COLOR_END);

				this.skillTitleLabel.text = sb.ToString();
			}
		}

		private void SetSkillEffectParams()
		{
			if(this._effectIndex >= this._effectList.Count)
			{
				return;
			}

			SpecSkillEffectObjectInfo info = this._effectList[this._effectIndex];
			if(info != null)
			{
				// Toggles group visibility before any values are loaded, so a record whose type
				// has no matching group leaves every group hidden.
				foreach(SkillEffectEditorGroup group in this.skillEffectEditorGroupList)
				{
					if(group != null)
					{
						group.SetActive(info.EffectType);
					}
				}

				Vector3 offsets;

				if(this.startDelayEditor != null)
				{
					// Writes the same value to the label and to the input. After loading, NewValue
					// equals OriginalValue, and Undo only has an effect once the input is edited.
					this.startDelayEditor.OriginalValue = this.startDelayEditor.NewValue = (float)info.StartDelay;
				}

				if(this.fadeInEditor != null)
				{
					this.fadeInEditor.OriginalValue = this.fadeInEditor.NewValue = (float)info.FadeIn;
				}

				if(this.durationEditor != null)
				{
					this.durationEditor.OriginalValue = this.durationEditor.NewValue = (float)info.Duration;
				}

				if(this.fadeOutEditor != null)
				{
					this.fadeOutEditor.OriginalValue = this.fadeOutEditor.NewValue = (float)info.FadeOut;
				}

				if(this.endDelayEditor != null)
				{
					this.endDelayEditor.OriginalValue = this.endDelayEditor.NewValue = (float)info.EndDelay;
				}

				if(this.nodeDelayEditor != null)
				{
					this.nodeDelayEditor.OriginalValue = this.nodeDelayEditor.NewValue = (float)info.NodeDelay;
				}

				if(this.scaleEditor != null)
				{
					this.scaleEditor.OriginalValue = this.scaleEditor.NewValue = (float)info.Scale;
				}

				if(this.offsetEditor != null)
				{
					// The stored offset is converted to a Vector3, and each axis is written to
					// both the stored and the editable position of the vector editor.
					offsets	= CorgiTools.ConvertToVector(info.Offset);

					this.offsetEditor.PosX = this.offsetEditor.PosXInput = offsets.x;
					this.offsetEditor.PosY = this.offsetEditor.PosYInput = offsets.y;
					this.offsetEditor.PosZ = this.offsetEditor.PosZInput = offsets.z;
				}
				if(this.anchorEditor != null)
				{
					this.anchorEditor.OriginalValue = this.anchorEditor.NewValue = info.Anchor.ToString();
				}

				// Loads type-specific fields. The cast through "as" can give null if the record's
				// class does not match its EffectType, and that case is then skipped silently.
				switch(info.EffectType)
				{
				case EffectType.Attacked:

					SpecAttackedSkillEffectObjectInfo attackedInfo = info as SpecAttackedSkillEffectObjectInfo;
					if(attackedInfo != null && this.hitDelayEditor != null)
					{
						this.hitDelayEditor.OriginalValue = this.hitDelayEditor.NewValue = (float)attackedInfo.HitDelay;
					}
					break;
				case EffectType.ProjectileAndStop:
				case EffectType.Projectile:
				case EffectType.PointToPoint:
					SpecProjectileSkillEffectObjectInfo projInfo = info as SpecProjectileSkillEffectObjectInfo;
					if(projInfo != null)
					{
						if(this.orbitCurveXEditor != null)
						{
							this.orbitCurveXEditor.OriginalValue = this.orbitCurveXEditor.NewValue = projInfo.OrbitCurveX.ToString();
						}

						if(this.orbitCurveYEditor != null)
						{
							this.orbitCurveYEditor.OriginalValue = this.orbitCurveYEditor.NewValue = projInfo.OrbitCurveY.ToString();
						}

						if(this.orbitCurveZEditor != null)
						{
							this.orbitCurveZEditor.OriginalValue = this.orbitCurveZEditor.NewValue = projInfo.OrbitCurveZ.ToString();
						}
					}
					break;
				case EffectType.Status:
					SpecStatusSkillEffectObjectInfo statInfo = info as SpecStatusSkillEffectObjectInfo;
					if(statInfo != null && this.aniSpeedRatioEditor != null)
					{
						this.aniSpeedRatioEditor.OriginalValue = this.aniSpeedRatioEditor.NewValue = (float)statInfo.AnimationSpeedRatio;
					}
					break;
				case EffectType.GameSpeed:
					SpecGameSpeedSkillEffectObjectInfo gameSpeoInfo = info as SpecGameSpeedSkillEffectObjectInfo;
					if(gameSpeoInfo != null && this.gameSpeedEditor != null)
					{
						this.gameSpeedEditor.OriginalValue = this.gameSpeedEditor.NewValue = (float)gameSpeoInfo.GameSpeed;
					}
					break;
				case EffectType.CameraShake:
					SpecCameraSkillEffectObjectInfo cameraInfo = info as SpecCameraSkillEffectObjectInfo;
					if(cameraInfo != null)
					{
						if(this.cameraTypeEditor != null)
						{
							this.cameraTypeEditor.OriginalValue = this.cameraTypeEditor.NewValue = cameraInfo.CameraEffectType.ToString();
						}

						if(this.cameraEaseFuncEditor != null)
						{
							this.cameraEaseFuncEditor.OriginalValue = this.cameraEaseFuncEditor.NewValue = cameraInfo.EaseFunc.ToString();
						}

						if(this.cameraRollbackEditor != null)
						{
							this.cameraRollbackEditor.OriginalValue = this.cameraRollbackEditor.NewValue = cameraInfo.RollBack.ToString();
						}

						if(this.cameraEffectStrEditor != null)
						{
							this.cameraEffectStrEditor.OriginalValue = this.cameraEffectStrEditor.NewValue = cameraInfo.EffectStrength;
						}
					}
					break;
				case EffectType.Flash:
					if(this.colorEditor != null)
					{
						// The colour is converted twice, so the original and the new colour are
						// filled from separate conversions of the same stored list.
						this.colorEditor.OriginalValue = CorgiTools.ConvertToColor(info.Color);
						this.colorEditor.NewValue = CorgiTools.ConvertToColor(info.Color);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Example with Count 3: index 0 disables prev only, index 2 disables next only, and index
		/// 1 enables both. A list of zero or one record disables both buttons.
		/// </summary>
		private void SetPrevNextEffectButton()
		{
			if(this.prevEffectButton == null || this.nextEffectButton == null)
			{
				return;
			}

			if(this._effectList.Count <= 1)
			{
				this.prevEffectButton.isEnabled = false;
				this.nextEffectButton.isEnabled = false;
			}
			else if(this._effectIndex == 0)
			{
				this.prevEffectButton.isEnabled = false;
				this.nextEffectButton.isEnabled = true;
			}
			else if(this._effectIndex == this._effectList.Count - 1)
			{
				this.prevEffectButton.isEnabled = true;
				this.nextEffectButton.isEnabled = false;
			}
			else
			{
				this.prevEffectButton.isEnabled = true;
				this.nextEffectButton.isEnabled = true;
			}
		}

		/// <summary>
		/// Reads each editor's NewValue into the current record. Number editors give -1 when their
		/// input text does not parse as a float, and that -1 is then stored.
		/// </summary>
		public void Apply()
		{
			if(this._effectList == null || this._effectIndex >= this._effectList.Count)
			{
				return;
			}

			SpecSkillEffectObjectInfo info = this._effectList[this._effectIndex];
			if(info != null)
			{
				if(this.startDelayEditor != null)
				{
					info.StartDelay = this.startDelayEditor.NewValue;
				}

				if(this.fadeInEditor != null)
				{
					info.FadeIn = this.fadeInEditor.NewValue;
				}

				if(this.durationEditor != null)
				{
					info.Duration = this.durationEditor.NewValue;
				}

				if(this.fadeOutEditor != null)
				{
					info.FadeOut = this.fadeOutEditor.NewValue;
				}

				if(this.endDelayEditor != null)
				{
					info.EndDelay = this.endDelayEditor.NewValue;
				}

				if(this.nodeDelayEditor != null)
				{
					info.NodeDelay = this.nodeDelayEditor.NewValue;
				}

				if(this.scaleEditor != null)
				{
					info.Scale = this.scaleEditor.NewValue;
				}

				if(this.offsetEditor != null)
				{
					// Reads the editable input vector, not the stored position, and converts it
					// back into the list form kept in the record.
					info.Offset = CorgiTools.ConvertToList(this.offsetEditor.PosInputVector);
				}

				if(this.anchorEditor != null)
				{
					try
					{
						// If the popup text is not a valid EffectAnchorType name, the catch stores
						// None instead of letting the exception escape.
						info.Anchor = (EffectAnchorType)CorgiSpecHelper.ParseEnum(typeof(EffectAnchorType), this.anchorEditor.NewValue);
					}
					catch
					{
						info.Anchor = EffectAnchorType.None;
					}
				}

				// Saves only the fields that belong to the record's EffectType. Values left in
				// hidden editors for other types are not written.
				switch(info.EffectType)
				{
				case EffectType.Attacked:
					SpecAttackedSkillEffectObjectInfo attackedInfo = info as SpecAttackedSkillEffectObjectInfo;
					if(attackedInfo != null && this.hitDelayEditor != null)
					{
						attackedInfo.HitDelay = this.hitDelayEditor.NewValue;
					}
					break;
				case EffectType.ProjectileAndStop:
				case EffectType.Projectile:
				case EffectType.PointToPoint:
					SpecProjectileSkillEffectObjectInfo projInfo = info as SpecProjectileSkillEffectObjectInfo;
					if(projInfo != null)
					{
						if(this.orbitCurveXEditor != null)
						{
							projInfo.OrbitCurveX = this.orbitCurveXEditor.NewValue;
						}

						if(this.orbitCurveYEditor != null)
						{
							projInfo.OrbitCurveY = this.orbitCurveYEditor.NewValue;
						}

						if(this.orbitCurveZEditor != null)
						{
							projInfo.OrbitCurveZ = this.orbitCurveZEditor.NewValue;
						}
					}
					break;
				case EffectType.Status:
					SpecStatusSkillEffectObjectInfo statInfo = info as SpecStatusSkillEffectObjectInfo;
					if(statInfo != null && this.aniSpeedRatioEditor != null)
					{
						statInfo.AnimationSpeedRatio = this.aniSpeedRatioEditor.NewValue;
					}
					break;
				case EffectType.GameSpeed:
					SpecGameSpeedSkillEffectObjectInfo gameSpeoInfo = info as SpecGameSpeedSkillEffectObjectInfo;
					if(gameSpeoInfo != null && this.gameSpeedEditor != null)
					{
						gameSpeoInfo.GameSpeed = this.gameSpeedEditor.NewValue;
					}
					break;
				case EffectType.CameraShake:
					SpecCameraSkillEffectObjectInfo cameraInfo = info as SpecCameraSkillEffectObjectInfo;
					if(cameraInfo != null)
					{
						if(this.cameraTypeEditor != null)
						{
							try
							{
								cameraInfo.CameraEffectType = (CameraEffectType)CorgiSpecHelper.ParseEnum(typeof(CameraEffectType), this.cameraTypeEditor.NewValue);
							}
							catch
							{
								// Any failure to parse the camera type name falls back to Loop.
								cameraInfo.CameraEffectType = CameraEffectType.Loop;
							}
						}

						if(this.cameraEaseFuncEditor != null)
						{
							cameraInfo.EaseFunc = this.cameraEaseFuncEditor.NewValue;
						}

						if(this.cameraRollbackEditor != null)
						{
							try
							{
								// bool.Parse accepts the "true"/"false" items set in Start. Any
								// other text, including null, is caught and stored as false.
								cameraInfo.RollBack = bool.Parse(this.cameraRollbackEditor.NewValue);
							}
							catch
							{
								cameraInfo.RollBack = false;
							}

						}

						if(this.cameraEffectStrEditor != null)
						{
							cameraInfo.EffectStrength = this.cameraEffectStrEditor.NewValue;
						}
					}
					break;
				case EffectType.Flash:
					if(this.colorEditor != null)
					{
						info.Color = CorgiTools.ConvertToList(this.colorEditor.NewValue);
					}
					break;
				}

				// Reloads the record, so every label now shows the applied value and a later Undo
				// returns to it rather than to the value before Apply.
				this.SetSkillEffectParams();
			}
		}

		/// <summary>
		/// Resets every editor, including those in hidden groups, from its label. The record is
		/// left as it is until Apply runs again.
		/// </summary>
		public void Undo()
		{
			if(this.startDelayEditor != null)
			{
				this.startDelayEditor.Undo();
			}

			if(this.fadeInEditor != null)
			{
				this.fadeInEditor.Undo();
			}

			if(this.durationEditor != null)
			{
				this.durationEditor.Undo();
			}

			if(this.fadeOutEditor != null)
			{
				this.fadeOutEditor.Undo();
			}

			if(this.endDelayEditor != null)
			{
				this.endDelayEditor.Undo();
			}

			if(this.nodeDelayEditor != null)
			{
				this.nodeDelayEditor.Undo();
			}

			if(this.scaleEditor != null)
			{
				this.scaleEditor.Undo();
			}

			if(this.offsetEditor != null)
			{
				this.offsetEditor.Undo();
			}

			if(this.anchorEditor != null)
			{
				this.anchorEditor.Undo();
			}

			if(this.hitDelayEditor != null)
			{
				this.hitDelayEditor.Undo();
			}

			if(this.orbitCurveXEditor != null)
			{
				this.orbitCurveXEditor.Undo();
			}

			if(this.orbitCurveYEditor != null)
			{
				this.orbitCurveYEditor.Undo();
			}

			if(this.orbitCurveZEditor != null)
			{
				this.orbitCurveZEditor.Undo();
			}

			if(this.aniSpeedRatioEditor != null)
			{
				this.aniSpeedRatioEditor.Undo();
			}

			if(this.gameSpeedEditor != null)
			{
				this.gameSpeedEditor.Undo();
			}

			if(this.colorEditor != null)
			{
				this.colorEditor.Undo();
			}

			if(this.cameraTypeEditor != null)
			{
				this.cameraTypeEditor.Undo();
			}

			if(this.cameraEaseFuncEditor != null)
			{
				this.cameraEaseFuncEditor.Undo();
			}

			if(this.cameraRollbackEditor != null)
			{
				this.cameraRollbackEditor.Undo();
			}

			if(this.cameraEffectStrEditor != null)
			{
				this.cameraEffectStrEditor.Undo();
			}
		}

		public void OnClickPrevEffectButton()
		{
			// The property setter clamps the index and refreshes the dialog, so the buttons need
			// no bounds check of their own.
			--this.EffectIndex;
		}

		public void OnClickNextEffectButton()
		{
			++this.EffectIndex;
		}

		[System.Serializable]
		public class SkillEffectEditorGroup
		{
			public EffectType effectType;
			public GameObject effectEditorGroup;

			public void SetActive(EffectType activeEffectType)
			{
				// Shows the group when its type equals the active type and hides it otherwise.
				this.SetActive(this.effectType == activeEffectType);
			}

			public void SetActive(bool isActive)
			{
				if(this.effectEditorGroup != null)
				{
					this.effectEditorGroup.SetActive(isActive);
				}
			}
		}
	}

	/// <summary>
	/// Edits one float: the label holds the loaded value and the input holds the edited value, and
	/// both are stored as text.
	/// </summary>
	public class SkillEffectNumberEditor : MonoBehaviour
	{
		public UILabel origLabel;

		public UIInput newInput;

		public float OriginalValue
		{
			get
			{
				try
				{
					// Parses the label text back to a float. A missing label or unparseable text
					// is caught and gives -1.
					return float.Parse(this.origLabel.text);
				}
				catch
				{
					// This -1 also means that Undo with an unreadable label sets the input to
					// "-1".
					return -1f;
				}
			}
			set
			{
				if(this.origLabel != null)
				{
					this.origLabel.text = value.ToString();
				}
			}
		}

		public float NewValue
		{
			get
			{
				try
				{
					return float.Parse(this.newInput.value);
				}
				catch
				{
					return -1f;
				}
			}
			set
			{
				if(this.newInput != null)
				{
					// Stored with float.ToString. For example, 0.5f becomes "0.5", which NewValue
					// parses back to 0.5.
					this.newInput.value = value.ToString();
				}
			}
		}

		public void Undo()
		{
			// Copies the parsed label value into the input. For example, a label of "2.5" puts
			// "2.5" back in the input, whatever was typed there.
			this.NewValue = this.OriginalValue;
		}
	}

	/// <summary>
	/// Text-choice editor: the label keeps the loaded choice and the popup holds the current
	/// selection. Both give null when their component is missing.
	/// </summary>
	public class SkillEffectPopupListEditor : MonoBehaviour
	{
		public UILabel origLabel;

		public UIPopupList popupList;

		public string OriginalValue
		{
			get
			{
				return this.origLabel != null ? this.origLabel.text : null;
			}
			set
			{
				if(this.origLabel != null)
				{
					this.origLabel.text = value;
				}
			}
		}

		public string NewValue
		{
			get
			{
				return this.popupList != null ? this.popupList.value : null;
			}
			set
			{
				if(this.popupList != null)
				{
					this.popupList.value = value;
				}
			}
		}

		/// <summary>
		/// Hands the given list to the popup as its item list, without making a copy here.
		/// </summary>
		public List<string> PopupItemList
		{
			set
			{
				if(this.popupList != null)
				{
					this.popupList.items = value;
				}
			}
		}

		public string[] PopupItems
		{
			set
			{
				if(this.popupList != null)
				{
					// Copies the array into a fresh List, because the popup's items take a list
					// rather than an array.
					List<string> items = new List<string>();
					foreach(string item in value)
					{
						items.Add(item);
					}
					this.popupList.items = items;
				}
			}
		}

		public void Undo()
		{
			// Restores the popup selection to the label text, which can be null if the label is
			// missing.
			this.NewValue = this.OriginalValue;
		}
	}

	/// <summary>
	/// Same original/new pattern as the number editor, but for free text, with no parsing and null
	/// returned when a component is missing.
	/// </summary>
	public class SkillEffectStringEditor : MonoBehaviour
	{
		public UILabel origLabel;

		public UIInput newInput;

		public string OriginalValue
		{
			get
			{
				return this.origLabel != null ? this.origLabel.text : null;
			}
			set
			{
				if(this.origLabel != null)
				{
					this.origLabel.text = value;
				}
			}
		}

		public string NewValue
		{
			get
			{
				return this.newInput != null ? this.newInput.value : null;
			}
			set
			{
				if(this.newInput != null)
				{
					this.newInput.value = value;
				}
			}
		}

		public void Undo()
		{
			// Puts the label text back into the input unchanged.
			this.NewValue = this.OriginalValue;
		}
	}
}
