/*
 * Drives a keyboard-controlled formation editor for the combat test tool. A fixed list of
 * MonsterPositionEditor slots is paged four at a time. SetMonsterNumber sets how many slots are in
 * use, and SetPage shows that page's slots and selects its first one. Each frame, Update reads
 * keys and nudges the static MonsterPositionEditor.current, then pushes the formation to the
 * registered CombatTestToolManager when _invalidateFormation is set. Environment color comes from
 * a SkillEffectColorEditor whose submit callback forwards to the same manager, and CopyToClipBoard
 * writes all slot values as one tab-separated line.
 */
#region Using Directives

using UnityEngine;

using System;
using System.Collections.Generic;

#endregion

namespace Corgi.UI {
	public class FormationDialog : DialogBase {
		#region Constants

		/// <summary>
		/// Slots per page. SetPage multiplies the 1-based page number by it to find the first slot
		/// index, and SetMonsterNumber divides by it to count pages.
		/// </summary>
		private const int					FORMATION_EDITOR_COUNT_PER_PAGE = 4;

		#endregion

		#region SerializeFields

		[SerializeField]
		private SkillEffectColorEditor		environmentColorEditor;
		[SerializeField]
		protected UIButton					prevPageButton			= null;
		[SerializeField]
		protected UIButton					nextPageButton			= null;
		[SerializeField]
		protected UILabel					pageLabel				= null;

		#endregion


		#region Variables

		/// <summary>
		/// Dirty flag set by edits and by Undo. Update consumes it at its end, so the formation is
		/// applied at most once per frame however many changes came in.
		/// </summary>
		private bool						_invalidateFormation	= false;
		/// <summary>
		/// Slots at or past this index stay hidden and become empty columns in CopyToClipBoard.
		/// </summary>
		private int							_monsterNumber			= 0;
		/// <summary>
		/// 1-based page number; SetMonsterNumber clamps it to at least 1.
		/// </summary>
		private int							_currentPage			= 1;
		private int							_maxPage				= 1;
		/// <summary>
		/// Holds either Input.GetKey (repeats while held) or Input.GetKeyDown (once per press),
		/// chosen each frame by Update from the modifier keys.
		/// </summary>
		private KeyCheck					KeyCheckDelegate;

		#endregion


		#region Properties

		/// <summary>
		/// Slots in formation order. The list index is the monster index used for paging and for
		/// column order on copy, and null entries are skipped.
		/// </summary>
		[SerializeField]
		private List<MonsterPositionEditor>	monPositionEditorList	= new List<MonsterPositionEditor>();
		private TextEditor					textEditor				= new TextEditor();

		#endregion


		#region Implementation

		/// <summary>
		/// With this wiring, a color submitted in the color editor goes straight to
		/// ApplyEnvironmentColor and on to the test tool.
		/// </summary>
		protected override void Awake() {
			base.Awake();

			if (environmentColorEditor != null)
				environmentColorEditor.OnSummitNewColor = ApplyEnvironmentColor;
		}

		public override void Close() {
			base.Close();

			CombatTestToolManager testManager = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatTestTool) as CombatTestToolManager;
			if(testManager != null)
				testManager.SetChildPanelAlpha();
		}

		/// <summary>
		/// Returns null past the end of the list, which is how SelectNextMonsterPositionEditor
		/// detects the last slot.
		/// </summary>
		public MonsterPositionEditor GetMonsterPositionEditor(int index) {
			if (index < monPositionEditorList.Count)
				return monPositionEditorList[index];
			else
				return null;
		}

		public void SetMonsterNumber(int number) {
			_monsterNumber	= number;
			// Pages are rounded up: 10 monsters give 2.5, so 3 pages; 0 monsters give 0 pages.
			_maxPage		= Mathf.CeilToInt((float)number / (float)FORMATION_EDITOR_COUNT_PER_PAGE);
			// Keeps the page valid when the count shrinks: page 3 with 5 monsters (2 pages) drops
			// to page 2. The Max keeps the bound at 1 even with 0 pages.
			_currentPage	= Mathf.Clamp(_currentPage, 1, Mathf.Max(_maxPage, 1));

			SetPage();
		}

		/// <summary>
		/// Only an active slot can be selected, so slots hidden by SetPage are skipped. Setting
		/// IsSelected makes the slot current and deselects the previous one.
		/// </summary>
		private bool SelectMonsterPositionEditor(int index) {
			MonsterPositionEditor monEditor = GetMonsterPositionEditor(index);
			if (monEditor != null && monEditor.gameObject.activeSelf) {
				monEditor.IsSelected = true;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Tab moves the selection from the first selected slot to the next index. It falls back to
		/// index 0 when the next slot is missing or hidden, and does nothing when no slot is
		/// selected.
		/// </summary>
		private void SelectNextMonsterPositionEditor() {
			for (int i = 0; i < monPositionEditorList.Count; ++i) {
				MonsterPositionEditor monPosEditor = GetMonsterPositionEditor(i);
				if (monPosEditor != null && monPosEditor.IsSelected) {
					if (!SelectMonsterPositionEditor(i+1)) {
						SelectMonsterPositionEditor(0);
					}
					break;
				}
			}
		}

		public void OnClickNextPageButton() {
			_currentPage = Mathf.Min(_currentPage + 1, _maxPage);

			SetPage();
		}

		public void OnClickPrevPageButton() {
			_currentPage = Mathf.Max(_currentPage - 1, 1);

			SetPage();
		}

		/// <summary>
		/// Navigation controls appear only with more than one page. Every slot is then shown or
		/// hidden, and the first shown slot is selected, so keyboard edits start on that page's
		/// first monster.
		/// </summary>
		public void SetPage() {
			if (_maxPage <= 1) {
				if (prevPageButton != null) {
					prevPageButton.gameObject.SetActive(false);
				}

				if (nextPageButton != null) {
					nextPageButton.gameObject.SetActive(false);
				}

                if (pageLabel != null) {
                    pageLabel.gameObject.SetActive(false);
                }
			} else {
				if (prevPageButton != null) {
					prevPageButton.gameObject.SetActive(true);
				}

				if (nextPageButton != null) {
					nextPageButton.gameObject.SetActive(true);
				}

                if (pageLabel != null) {
                    pageLabel.gameObject.SetActive(true);
                    pageLabel.text                      = CorgiString.Format("{0}/{1}", _currentPage, _maxPage);
                }
			}

			// Half-open slot range for this page: page 3 gives 8 to 12, and with 10 monsters only
			// slots 8 and 9 pass the _monsterNumber check.
			int fromIndex			= (_currentPage - 1) * FORMATION_EDITOR_COUNT_PER_PAGE;
			int toIndex				= fromIndex + FORMATION_EDITOR_COUNT_PER_PAGE;
			int monEditCount		= 0;

			for (int count = 0; count < monPositionEditorList.Count; ++count) {
				MonsterPositionEditor monEditor = GetMonsterPositionEditor(count);
				if (monEditor != null) {
					bool isInRange		= (count >= fromIndex && count < toIndex && count < _monsterNumber);
					if (isInRange) {
						monEditor.gameObject.SetActive(true);
						monEditor.IsSelected = (monEditCount == 0 ? true : false);
						monEditCount++;
					} else {
						monEditor.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Reverts every slot and the environment color to their original values, then flags the
		/// formation so the next Update reapplies it.
		/// </summary>
		public void Undo() {
			for (int i = 0; i < monPositionEditorList.Count; ++i) {
				if (monPositionEditorList[i] != null) {
					monPositionEditorList[i].Undo();
				}
			}

			if (environmentColorEditor != null) {
				environmentColorEditor.Undo();
			}

			_invalidateFormation = true;
		}

		#region MonoBehaviour Methods

		void Update() {
			if (IsOpen) {
				// && binds tighter than ||, so this matches Home alone or Left Ctrl+C. Both
				// branches return early, so no value edit happens in the same frame.
				if (Input.GetKeyDown(KeyCode.Home) || Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.C)) {
					CopyToClipBoard();

					return;
				} else if (Input.GetKeyDown(KeyCode.Tab)) {
					SelectNextMonsterPositionEditor();

					return;
				}

				// Left Ctrl raises the step to 0.05 and still repeats while held. Left Shift keeps
				// 0.01 but steps once per press, and it wins when both are held.
				float valInc					= 0.01f;	// Default.
				if (Input.GetKey(KeyCode.LeftShift)) {
					KeyCheckDelegate			= Input.GetKeyDown;
				} else if (Input.GetKey(KeyCode.LeftControl)) {
					valInc						*= 5;
					KeyCheckDelegate			= Input.GetKey;
				} else {
					KeyCheckDelegate			= Input.GetKey;
				}

				// The else-if chain applies at most one edit per frame, and earlier keys win when
				// several are down.
				if (KeyCheckDelegate(KeyCode.LeftArrow)) {
					ModifyValue(Axis.X, -valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.RightArrow)) {
					ModifyValue(Axis.X, valInc);	// Positive value.
				} else if (KeyCheckDelegate(KeyCode.DownArrow)) {
					ModifyValue(Axis.Y, -valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.UpArrow)) {
					ModifyValue(Axis.Y, valInc);	// Positive value.
				} else if (KeyCheckDelegate(KeyCode.PageDown)) {
					ModifyValue(Axis.Z, -valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.PageUp)) {
					ModifyValue(Axis.Z, valInc);	// Positive value.
				} else if (KeyCheckDelegate(KeyCode.LeftBracket) || KeyCheckDelegate(KeyCode.LeftParen)) {
					ModifyScale(-valInc * 100);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.RightBracket) || KeyCheckDelegate(KeyCode.RightParen)) {
					ModifyScale(valInc * 100);		// Positive value.
				} else if (KeyCheckDelegate(KeyCode.O)) {
					ModifyTouchPosX(-valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.P)) {
					ModifyTouchPosX(valInc);		// Positive value.
				} else if (KeyCheckDelegate(KeyCode.K)) {
					ModifyTouchPosY(-valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.L)) {
					ModifyTouchPosY(valInc);	// Positive value.
				} else if (KeyCheckDelegate(KeyCode.Comma)) {
					ModifyTouchPosZ(-valInc);	// Negative value.
				} else if (KeyCheckDelegate(KeyCode.Period)) {
					ModifyTouchPosZ(valInc);	// Positive value.
				}
			}

			// This sits outside the IsOpen check, so a pending Undo is still applied on a frame
			// when the dialog is closed.
			if (_invalidateFormation) {
				ApplyFormation();

				_invalidateFormation			= false;
			}
		}

		private bool ModifyValue(Axis axis, float valInc) {
			// Edits go to the static current editor, not to the list, and only while it is still
			// selected. The touch-position and scale methods below follow the same pattern.
			MonsterPositionEditor monEditor		= MonsterPositionEditor.current;
			if (monEditor != null && monEditor.IsSelected) {
				monEditor.ModifyValue(axis, valInc);
				_invalidateFormation			= true;

				return true;
			}

			return false;
		}

		private bool ModifyScale(float valInc) {
			MonsterPositionEditor monEditor		= MonsterPositionEditor.current;
			if (monEditor != null && monEditor.IsSelected) {
				monEditor.ModifyScale(valInc);
				_invalidateFormation			= true;

				return true;
			}

			return false;
		}

		private bool ModifyTouchPosX(float valInc) {
			MonsterPositionEditor monEditor		= MonsterPositionEditor.current;
			if (monEditor != null && monEditor.IsSelected) {
				monEditor.ModifyTouchPosX(valInc);
				_invalidateFormation			= true;

				return true;
			}

			return false;
		}

		private bool ModifyTouchPosY(float valInc) {
			MonsterPositionEditor monEditor		= MonsterPositionEditor.current;
			if (monEditor != null && monEditor.IsSelected) {
				monEditor.ModifyTouchPosY(valInc);
				_invalidateFormation			= true;

				return true;
			}

			return false;
		}

		private bool ModifyTouchPosZ(float valInc) {
			MonsterPositionEditor monEditor		= MonsterPositionEditor.current;
			if (monEditor != null && monEditor.IsSelected) {
				monEditor.ModifyTouchPosZ(valInc);
				_invalidateFormation			= true;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts the new environment color to integer HSB in the units SetEnvironmentColor
		/// takes: hue in degrees and the rest in percent, so h 0.5 gives 180. Returns null without
		/// a color editor.
		/// </summary>
		private string GetEnvironmentColor() {
			if (environmentColorEditor != null) {
				HSBColor hsb = HSBColor.FromColor(environmentColorEditor.NewValue);
				int hue		= (int)Mathf.Round(hsb.h * 360);
				int s		= (int)Mathf.Round(hsb.s * 100);
				int b		= (int)Mathf.Round(hsb.b * 100);
				int a		= (int)Mathf.Round(hsb.a * 100);
				string value = CorgiString.Format("[{0}, {1}, {2}, {3}]", hue, s, b, a);

				return value;
			}

			return null;
		}
		
		/// <summary>
		/// The line holds the used-slot count, each slot's edited position, bracketed brightness
		/// and scale lists, then each slot's touch position. Unused slots add an empty tab-ended
		/// column to both position groups, so columns stay aligned with the list.
		/// </summary>
		public void CopyToClipBoard() {
			string value = null;

			Debug.LogWarning("CopyToClipBoard");

			int monsterCount			= 0;
			string brightness			= null;
			string scale				= null;
			string touchPos				= null;

			for (int i = 0; i < monPositionEditorList.Count; ++i) {
				MonsterPositionEditor monEditor	= monPositionEditorList[i];
				if (monEditor != null) {
					if (i < _monsterNumber) {
						monsterCount++;
						value					= CorgiString.Format("{0}{1}\t", value, monEditor.GetPositionData());
						if (brightness == null)
							brightness			= monEditor.BrightnessInput.ToString();
						else
							brightness			= CorgiString.Format("{0}, {1}", brightness, monEditor.BrightnessInput);

						if (scale == null)
							scale				= monEditor.ScaleInput.ToString();
						else
							scale				= CorgiString.Format("{0}, {1}", scale, monEditor.ScaleInput);

						touchPos				= CorgiString.Format("{0}{1}\t", touchPos, monEditor.GetTouchPositionData());
					} else {
						value					= CorgiString.Format("{0}\t", value);
						touchPos				= CorgiString.Format("{0}\t", touchPos);
					}

				}
			}
			
			// Stays null when the list has no non-null editor, and then nothing is copied.
			if (value != null) {
				value					= CorgiString.Format("{0}\t{1}[{2}]\t[{3}]\t{4}", monsterCount, value, brightness, scale, touchPos);

				textEditor.text			= value;
				// OnFocus selects the text so that Copy puts it on the system clipboard.
				textEditor.OnFocus();
				textEditor.Copy();

				SystemMessage sysConfirm = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage) as SystemMessage;
				if (sysConfirm != null) {
					sysConfirm.ShowMessage("Monster formation data is copied to clipboard.", 1.0f);
				}
			}
		}

		#endregion


		public void ApplyFormation() {
			CombatTestToolManager testManager = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatTestTool) as CombatTestToolManager;
			if(testManager != null)
				testManager.ApplyFormation();
		}

		public void ApplyEnvironmentColor(Color newColor) {
			CombatTestToolManager testManager = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.CombatTestTool) as CombatTestToolManager;
			if(testManager != null)
				testManager.ApplyEnvironmentColor(newColor);
		}

		/// <summary>
		/// Accepts only a 4-item list ordered hue, saturation, brightness, alpha; any other list is
		/// ignored.
		/// </summary>
		public void SetEnvironmentColor(List<int> environmentColor) {
			if (environmentColor == null || environmentColor.Count != 4)
				return;

			SetEnvironmentColor(environmentColor[0], environmentColor[1], environmentColor[2], environmentColor[3]);
		}

		/// <summary>
		/// Inverse of GetEnvironmentColor: hue 180 becomes 0.5 and saturation 50 becomes 0.5.
		/// Setting both the original and the new value makes this the color Undo returns to.
		/// </summary>
		public void SetEnvironmentColor(int hue, int saturation, int brightness, int alpha) {
			if (environmentColorEditor != null) {
				HSBColor hsb	= new HSBColor();
				hsb.h			= (float)hue / 360;
				hsb.s			= (float)saturation / 100;
				hsb.b			= (float)brightness / 100;
				hsb.a			= (float)alpha / 100;
				environmentColorEditor.OriginalValue	= HSBColor.ToColor(hsb);
				environmentColorEditor.NewValue			= HSBColor.ToColor(hsb);
			}
		}

		/// <summary>
		/// Has the same shape as Input.GetKey and Input.GetKeyDown, so Update can swap between
		/// them.
		/// </summary>
		private delegate bool	KeyCheck(KeyCode code);
		#endregion
	}
}
