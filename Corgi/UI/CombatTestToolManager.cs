/*
 * Drives an in-combat test panel that lets a tester swap stages, backgrounds, characters, skills,
 * relics and monster state, then asks the combat scene to rebuild. Most edits go through one
 * shared input dialog: a click handler calls OpenCommonInputDialog, which records an InputType,
 * and OnSummit later reads that type to pick the handler that parses the typed value, applies it
 * (usually through DungeonManager) and then calls the matching reload or update method on the
 * current CombatSceneManager. Unit commands work the same way, with activeUnitIndex carrying the
 * chosen unit from the execute button to the submit handler. Unit popups label characters by index
 * 0 to 3 and monsters by index minus 4, and GetUnitIndex turns a label back into the combined
 * index. Test flags on CharacterTest and MonsterTest are flipped in bulk, and the play-mode toggle
 * also swaps this panel with the skill effect tool.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Corgi.UI
{
	public class CombatTestToolManager : PopupBase
	{
		/// <summary>
		/// The slot groups are used in arithmetic. OnSummit subtracts LoadSkill0, LoadRelic0 or
		/// LoadCharacter0 to get a slot, and the click handlers add a slot to them. Each group must
		/// therefore stay consecutive and in order; for example LoadRelic2 minus LoadRelic0 gives
		/// slot 2.
		/// </summary>
		enum InputType
		{
			/// <summary>
			/// None is the starting inputType. OnSummit has no case for None or Continous, so a
			/// submit with either does nothing.
			/// </summary>
			None,
			StageCode,
			BGName,
			Continous,
			LoadSkill0,
			LoadSkill1,
			LoadSkill2,
			LoadCharacter0,
			LoadCharacter1,
			LoadCharacter2,
			LoadCharacter3,
			AddContinous,
			RemoveContinous,
			ChangeMonsterModel,
			AnimateIdle,
			AnimateSpecial,
			AbyssFloor,
			LoadRelic0,
			LoadRelic1,
			LoadRelic2,
			LoadRelic3,
		}

		/// <summary>
		/// Names double as popup item text: Start adds them by ToString and OnClickExecuteButton
		/// parses the selected text back with ParseEnum. Start also splits by order, giving members
		/// up to RemoveContinous to both characters and monsters and the rest to monsters only, so
		/// a new member's position decides which units offer it.
		/// </summary>
		enum UnitCommandType
		{
			UnitCommand,
			AddContinous,
			RemoveContinous,
			ChangeModel,
			AnimateIdle,
			AnimateSpecial,
		}

		/// <summary>
		/// Holds the value recorded by the last OnClickActivePlayMode, which OnEnterStage checks.
		/// </summary>
		public bool IsTestPlayMode { get { return _isTestPlayMode; } }

		public UIPanel childPanel;
		public GameObject combatToolGroup;
		public GameObject groupCharSkills;
		public GameObject groupCharRelics;
		public SkillEffectToolManager skillEffectToolGroup;
		public InputDialogBase commonInputDialog;
		public FormationDialog formationEditorDialog;
		public UIPopupList unitPopupList;
		public UIPopupList unitCommandPopupList;
		public UIButton unitCommandExecuteButton;
		public UIPopupList monsterPhasePopupList;
		public UIButton monsterSetPhaseButton;
		public UIPopupList monsterSkillPopupList;
		public UIButton monsterSkillActionButton;
		public UIButton monsterDefendButton;
		public UIButton activeDeadButton;
		public UIButton activePowerCostButton;
		public UIButton activeCoolDownButton;
		public List<UIButton> characterChangeButtonList;

		/// <summary>
		/// Set by OpenCommonInputDialog and read by OnSummit to route a submit. The toggle buttons
		/// also read it to tell whether the open dialog belongs to the button pressed.
		/// </summary>
		InputType inputType;
		/// <summary>
		/// Compared with DungeonManager's current unit in OnEnterAction, so the unit list is
		/// rebuilt only when the acting unit changes.
		/// </summary>
		IUnit _previousActionUnit;
		bool _isTestPlayMode;
		/// <summary>
		/// Alpha that SetChildPanelAlpha() restores, cycled through 0.8, 0.5 and 0 by
		/// OnClickOpacityControlButton. Opening the formation editor sets the panel to 0 without
		/// changing this value, so closing the editor brings the chosen alpha back.
		/// </summary>
		float toolPanelAlpha = 0.8f;

		// For UnitCommand
		int activeUnitIndex = -1;
		/// <summary>
		/// activeUnitIndex above holds the combined unit index (characters 0 to 3, monsters from 4)
		/// that ExecuteUnitCommand chose for the submit handlers; -1 means none. The command lists
		/// are filled once in Start, and each begins with the UnitCommand placeholder, which
		/// OnSelectUnitCommand treats as nothing chosen. baseCommandItems holds only that
		/// placeholder and is shown when no unit is selected.
		/// </summary>
		List<string> baseCommandItems = new List<string>();
		List<string> characterCommandItems = new List<string>();
		List<string> monsterCommandItems = new List<string>();

		List<GameObject> groupCombatTestUIList = new List<GameObject>();

		protected override void Awake()
		{
			// The widget type is assigned before base.Awake, so any use of it during base
			// initialization already sees CombatTestTool.
			CorgiWidgetType = UIWidgetType.CombatTestTool;
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();

			// Monster controls stay hidden until ShowMonsterSkillList finds a MonsterTest as the
			// current unit.
			HideMonsterSkillList();

			baseCommandItems.Add(UnitCommandType.UnitCommand.ToString());
			// GetValues returns the members in value order, so the split below is by position.
			// UnitCommand, AddContinous and RemoveContinous go to both lists, while ChangeModel,
			// AnimateIdle and AnimateSpecial go to monsters only. UnitCommand therefore heads both
			// lists as well as baseCommandItems.
			foreach (UnitCommandType unitCommandType in System.Enum.GetValues(typeof(UnitCommandType)))
			{
				if (unitCommandType <= UnitCommandType.RemoveContinous)
				{
					characterCommandItems.Add(unitCommandType.ToString());
					monsterCommandItems.Add(unitCommandType.ToString());
				}
				else
				{
					monsterCommandItems.Add(unitCommandType.ToString());
				}
			}
		}

		private void Update()
		{
			// F6 works like the play-mode button, including the panel swap done by ToggleMode.
			if (Input.GetKeyUp(KeyCode.F6))
			{
				OnClickActivePlayMode();
			}

			// Update group visiblity.
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			// This runs every frame, so the skill slots and relic slots follow IsRelicMode without
			// any event. Outside a combat scene the groups keep their last state.
			if (sceneManager != null)
			{
				if (sceneManager.IsRelicMode)
				{
					if (groupCharSkills != null) { groupCharSkills.SetActive(false); }
					if (groupCharRelics != null) { groupCharRelics.SetActive(true); }
				}
				else
				{
					if (groupCharSkills != null) { groupCharSkills.SetActive(true); }
					if (groupCharRelics != null) { groupCharRelics.SetActive(false); }
				}
			}
		}

		public override void Open()
		{
			base.Open();

			// Reapplies the remembered alpha each time the popup opens.
			SetChildPanelAlpha();
		}

		/// <summary>
		/// Reapplies toolPanelAlpha. The overload below sets a value without storing it, which is
		/// how the formation editor hides the panel with 0.
		/// </summary>
		public void SetChildPanelAlpha()
		{
			SetChildPanelAlpha(toolPanelAlpha);
		}

		public void SetChildPanelAlpha(float alpha)
		{
			if (childPanel != null)
			{
				childPanel.alpha = alpha;
			}
		}

		/// <summary>
		/// Swaps which of the two tool groups is active; if either reference is missing nothing
		/// changes. The swap depends only on combatToolGroup's current state, so two calls restore
		/// the starting layout.
		/// </summary>
		public void ToggleMode()
		{
			if (combatToolGroup != null && skillEffectToolGroup != null)
			{
				if (combatToolGroup.activeSelf)
				{
					combatToolGroup.SetActive(false);
					skillEffectToolGroup.gameObject.SetActive(true);
				}
				else
				{
					combatToolGroup.SetActive(true);
					skillEffectToolGroup.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Dungeon codes share the input with stage codes (see OnLoadStageInfo). The DungeonManager
		/// change comes first, and the input dialog is closed only after it succeeds. The result
		/// then depends on the scene's LoadDungeonTest, and outside a combat scene the method
		/// returns false after the dungeon has already been changed.
		/// </summary>
		public bool LoadDungeon(long dungeonCode)
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (!dungeonManager.ChangeDungeon(dungeonCode))
			{
				return false;
			}

			commonInputDialog.Close();

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return false;
			}

			return sceneManager.LoadDungeonTest();
		}

		/// <summary>
		/// Uses the same order as LoadDungeon: change the stage data, close the dialog, then
		/// rebuild through LoadStageTest.
		/// </summary>
		public bool LoadStage(int stageCode)
		{
			DungeonManager dungeonManager = DungeonManager.Instance;

			if (!dungeonManager.ChangeStage(stageCode))
			{
				return false;
			}

			commonInputDialog.Close();

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return false;
			}

			return sceneManager.LoadStageTest();
		}

		/// <summary>
		/// Returns false outside a combat scene or when the scene manager reports the background
		/// could not be loaded. OnLoadDungeonBG turns that result into an error dialog.
		/// </summary>
		public bool LoadDungeonBG(string dungeonBGName)
		{
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return false;
			}

			return sceneManager.LoadDungeonBG(dungeonBGName);
		}

		/// <summary>
		/// The floor number is passed straight to the scene; a false result makes
		/// OnLoadAbyssDungeonBG show an error.
		/// </summary>
		public bool LoadAbyssDungeonBG(int i_nFloor)
		{
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return false;
			}

			return sceneManager.LoadAbyssDungeonBG(i_nFloor);
		}

		/// <summary>
		/// Rebuilds the unit popup from DungeonManager's CharList and MonsterList. All character
		/// buttons are hidden, then re-shown for each present character at its UnitIndex, so
		/// characterChangeButtonList needs an entry for every character index. The current unit's
		/// label becomes the popup value, or null if that unit is in neither list, and OnSelectUnit
		/// then refreshes the command list.
		/// </summary>
		public void RefreshUnitPopupList()
		{
			if (unitPopupList != null)
			{
				List<string> itemStrings = new List<string>();
				string selectedString = null;

				StringBuilder stringBuilder = new StringBuilder();

				DungeonManager dungeonManager = DungeonManager.Instance;
				if (dungeonManager != null)
				{
					foreach (UIButton characterChangeButton in characterChangeButtonList)
					{
						if (characterChangeButton != null)
						{
							characterChangeButton.gameObject.SetActive(false);
						}
					}

					// Characters
					foreach (IUnit unit in dungeonManager.CharList)
					{
						if (unit != null)
						{
							// Clears the builder for reuse. Each label is built once and read
							// twice, once for the item and once for a possible selection.
							stringBuilder.Remove(0, stringBuilder.Length);
							stringBuilder.AppendFormat("{0}Char{1}{2}", CorgiColor.BBC_COLOR_GREEN, unit.UnitIndex, CorgiColor.BBC_COLOR_END);

							itemStrings.Add(stringBuilder.ToString());
							characterChangeButtonList[unit.UnitIndex].gameObject.SetActive(true);

							if (unit == dungeonManager.GetCurUnit())
							{
								selectedString = stringBuilder.ToString();
							}
						}
					}
					// Monsters
					foreach (IUnit unit in dungeonManager.MonsterList)
					{
						if (unit != null)
						{
							stringBuilder.Remove(0, stringBuilder.Length);
							// Monsters come after the four character slots, so subtracting 4 gives
							// a zero-based monster number. A monster at index 5 reads Mon1, and
							// GetUnitIndex maps that label back to 5.
							stringBuilder.AppendFormat("{0}Mon{1}{2}", CorgiColor.BBC_COLOR_SCARLET, unit.UnitIndex - 4, CorgiColor.BBC_COLOR_END);

							itemStrings.Add(stringBuilder.ToString());

							if (unit == dungeonManager.GetCurUnit())
							{
								selectedString = stringBuilder.ToString();
							}
						}
					}

					// Also tells the formation editor how many monsters exist.
					if (formationEditorDialog != null)
					{
						formationEditorDialog.SetMonsterNumber(dungeonManager.MonsterList.Count);
					}
				}

				unitPopupList.items = itemStrings;
				unitPopupList.value = selectedString;

				// Runs even when the popup value is null, in which case the command list falls
				// back to baseCommandItems.
				OnSelectUnit();
			}
		}

		/// <summary>
		/// The target unit goes into activeUnitIndex before any dialog opens, because the
		/// AddContinous, RemoveContinous and ChangeMonsterModel submit handlers read it there
		/// rather than from the popup. The animate commands run at once, and the UnitCommand
		/// placeholder matches no case and only logs.
		/// </summary>
		void ExecuteUnitCommand(int unitIndex, UnitCommandType unitCommandType)
		{
			Debug.LogWarning("Execute : " + unitIndex + " / " + unitCommandType);
			this.activeUnitIndex = unitIndex;

			switch (unitCommandType)
			{
				case UnitCommandType.AddContinous:
					OpenCommonInputDialog(InputType.AddContinous, "Add a Continous", "Code", string.Empty);
					break;
				case UnitCommandType.RemoveContinous:
					OpenCommonInputDialog(InputType.RemoveContinous, "Remove a Continous", "Code", string.Empty);
					break;
				case UnitCommandType.ChangeModel:
					OpenCommonInputDialog(InputType.ChangeMonsterModel, "Change a monster model", "Code", string.Empty);
					break;
				case UnitCommandType.AnimateIdle:
				case UnitCommandType.AnimateSpecial:
					AnimateMonster(unitIndex, unitCommandType);
					break;
			}
		}

		/// <summary>
		/// unitIndex is the combined index, so 4 is subtracted to get the monster number the scene
		/// uses; for example 6 becomes monster 2. Only AnimateSpecial starts an animation, and
		/// AnimateIdle reaches here without an effect.
		/// </summary>
		void AnimateMonster(int unitIndex, UnitCommandType unitCommandType)
		{
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			Monster monster = sceneManager.GetMonsterUI(unitIndex - 4);
			if (monster != null && unitCommandType == UnitCommandType.AnimateSpecial)
			{
				monster.StartCurrentActionAnimation();
			}
		}

		/// <summary>
		/// Turns a popup label back into the combined unit index. The text is upper-cased, then the
		/// single character after CHAR or MON is parsed, and monsters get 4 added: Char2 gives 2
		/// and Mon1 gives 5. Only one digit is read, and a label with neither marker returns -1, as
		/// does null or empty input.
		/// </summary>
		int GetUnitIndex(string unitString)
		{
			if (string.IsNullOrEmpty(unitString))
			{
				return -1;
			}

			int unitIndex = -1;
			unitString = unitString.ToUpper();
			if (unitString.IndexOf("CHAR") != -1)
			{
				string unitIndexString = unitString.Substring(unitString.IndexOf("CHAR") + 4, 1);
				unitIndex = int.Parse(unitIndexString);
			}
			else if (unitString.IndexOf("MON") != -1)
			{
				string monsterIndexString = unitString.Substring(unitString.IndexOf("MON") + 3, 1);
				unitIndex = int.Parse(monsterIndexString) + 4;
			}

			return unitIndex;
		}

		/// <summary>
		/// Works only when the current unit is a MonsterTest; otherwise it returns and leaves the
		/// controls as they were. Phase items are numbered from 0 in list order as index_Code, and
		/// OnClickMonsterSetPhaseButton parses that index back.
		/// </summary>
		public void ShowMonsterSkillList()
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (dungeonManager == null)
			{
				return;
			}

			MonsterTest monsterTest = dungeonManager.GetCurUnit() as MonsterTest;
			if (monsterTest == null)
			{
				return;
			}

			List<string> monsterPhaseItemStrings = new List<string>();
			int index = 0;
			foreach (MonsterPatternPhase phase in monsterTest.GetPhaseList())
			{
				monsterPhaseItemStrings.Add(index + "_" + phase.Code);
				index++;
			}

			if (monsterPhasePopupList != null && monsterSetPhaseButton != null)
			{
				monsterPhasePopupList.gameObject.SetActive(true);
				monsterPhasePopupList.items = monsterPhaseItemStrings;
				// With no phases the value becomes placeholder text that has no underscore, so the
				// set-phase button ignores it.
				monsterPhasePopupList.value = monsterPhaseItemStrings.Count > 0 ? monsterPhaseItemStrings[0] : "MonsterPhase";
				monsterSetPhaseButton.gameObject.SetActive(true);
			}

			List<string> monsterSkillItemStrings = new List<string>();
			List<int> monsterSkillIndexList = new List<int>();
			// The skill indices offered are 0, then the indices from GetCurSkillList, then the
			// last index. Each item is ActionIndex_Code_Name, and Timeline-activated skills are
			// left out. The last item therefore comes from the last skill only when that skill is
			// not Timeline-activated, and OnClickMonsterDefendButton uses that last item.
			monsterSkillIndexList.Add(0);
			monsterSkillIndexList.AddRange(monsterTest.GetCurSkillList());
			monsterSkillIndexList.Add(monsterTest.Skills.Count - 1);
			foreach (int index2 in monsterSkillIndexList)
			{
				Skill skill = monsterTest.Skills[index2];
				if (skill != null && skill.ActivateType != ActionActivateType.Timeline)
				{
					monsterSkillItemStrings.Add(skill.ActionIndex + "_" + skill.Code + "_" + skill.Name);
				}
			}

			if (monsterSkillPopupList != null && monsterSkillActionButton != null && monsterDefendButton != null)
			{
				monsterSkillPopupList.gameObject.SetActive(true);
				monsterSkillPopupList.items = monsterSkillItemStrings;
				// An empty list gets the placeholder MonsterSkill, which has no underscore and is
				// ignored by the action button.
				monsterSkillPopupList.value = monsterSkillItemStrings.Count > 0 ? monsterSkillItemStrings[0] : "MonsterSkill";
				monsterSkillActionButton.gameObject.SetActive(true);
				monsterDefendButton.gameObject.SetActive(true);
			}
		}

		public void HideMonsterSkillList()
		{
			if (monsterPhasePopupList != null && monsterSetPhaseButton != null)
			{
				monsterPhasePopupList.gameObject.SetActive(false);
				monsterSetPhaseButton.gameObject.SetActive(false);
			}

			if (monsterSkillPopupList != null && monsterSkillActionButton != null && monsterDefendButton != null)
			{
				monsterSkillPopupList.gameObject.SetActive(false);
				monsterSkillActionButton.gameObject.SetActive(false);
				monsterDefendButton.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Runs a monster action by index through the scene's DoMonsterActionTest; outside a combat
		/// scene it only logs.
		/// </summary>
		public void ExecuteMonsterSkill(int actionIndex)
		{
			Debug.LogWarning("Action a monster Skill : " + actionIndex);

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.DoMonsterActionTest(actionIndex);
		}

		/// <summary>
		/// If DungeonManager rejects the phase, the method returns without a refresh. On success
		/// the skill list is rebuilt, because its middle entries come from the monster's
		/// GetCurSkillList.
		/// </summary>
		public void LoadMonsterPhase(int phaseIndex)
		{
			Debug.LogWarning("Change a monster phase: " + phaseIndex);

			DungeonManager dungeonManager = DungeonManager.Instance;

			if (!dungeonManager.ChangeMonsterPhase(phaseIndex))
			{
				return;
			}

			ShowMonsterSkillList();
		}

		/// <summary>
		/// Every dialog-based edit passes through here. The input type is stored first so the later
		/// OnSummit can route the value; with no dialog, nothing is stored.
		/// </summary>
		void OpenCommonInputDialog(InputType inputType, string title, string inputTitle, string defaultValue)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			this.inputType = inputType;
			commonInputDialog.Title = title;
			commonInputDialog.InputTitle = inputTitle;
			commonInputDialog.InputValue = defaultValue;
			commonInputDialog.InputFocus = true;

			commonInputDialog.Open();
		}

		/// <summary>
		/// The dialog closes before loading, so on failure the tester sees only the error dialog
		/// quoting the typed name.
		/// </summary>
		public void OnLoadDungeonBG()
		{
			if (commonInputDialog == null)
			{
				return;
			}

			string inputString = commonInputDialog.InputValue;

			commonInputDialog.Close();

			if (!LoadDungeonBG(inputString))
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				dialog.ShowDialog("Can't find a BG Resource. <bgName : " + inputString + ">", DialogType.OKOnly);
			}
		}

		public void OnLoadAbyssDungeonBG()
		{
			if (commonInputDialog == null)
			{
				return;
			}

			// Non-numeric input returns early and leaves the dialog open for correction.
			string inputString = commonInputDialog.InputValue;

			int floor;
			if (!int.TryParse(inputString, out floor))
			{
				return;
			}

			commonInputDialog.Close();

			if (!LoadAbyssDungeonBG(int.Parse(inputString)))
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				dialog.ShowDialog("Can't find a Abyss BG Resource. <bgName : " + inputString + ">", DialogType.OKOnly);
			}
		}

		/// <summary>
		/// Takes one numeric code and tries it as a stage first, then as a dungeon if LoadStage
		/// fails. A parse failure sets the code to -1 and shows a wrong-code dialog. The error
		/// dialog at the end appears only when both loads fail.
		/// </summary>
		public void OnLoadStageInfo()
		{
			if (commonInputDialog == null)
			{
				return;
			}

			int stageCode;
			try
			{
				stageCode = int.Parse(commonInputDialog.InputValue);
			}
			catch
			{
				stageCode = -1;
			}

			commonInputDialog.Close();

			if (stageCode == -1)
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				if (dialog != null)
				{
					dialog.ShowDialog("A wrong stage Code. <code : " + commonInputDialog.InputValue + ">", DialogType.OKOnly);
				}
			}

			bool ret = true;
			if (!LoadStage(stageCode))
			{
				ret = false;
			}

			// If LoadStage succeeded, ret is true and the short-circuit skips LoadDungeon, landing
			// in the else branch. If LoadStage failed, LoadDungeon runs and its result decides
			// ret.
			if (!ret && !LoadDungeon(stageCode))
			{
				ret = false;
			}
			else
			{
				ret = true;
			}

			if (!ret)
			{
				Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
				if (dialog != null)
				{
					dialog.ShowDialog("Can't load a stage/dungeon Info. <code : " + stageCode + ">", DialogType.OKOnly);
				}
			}
		}

		/// <summary>
		/// skillIndex is slot 0 to 2 from OnSummit. The input can be a numeric code or a skill
		/// name. A code of 0 or less, including a name with no match, returns silently and leaves
		/// the dialog open.
		/// </summary>
		void OnLoadSkill(int skillIndex)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			string inputString = commonInputDialog.InputValue;
			if (string.IsNullOrEmpty(inputString))
			{
				return;
			}

			// Check if it's a number value or a skill name.
			long skillCode;
			if (!long.TryParse(inputString, out skillCode))
			{
				skillCode = -1;

				// Leading spaces are trimmed before the name lookup, but trailing ones are kept.
				// Every match is logged, and the first non-null match supplies the code.
				string inputSkillName = inputString.TrimStart();
				List<SpecSkillInfo> skillInfoList = CorgiLogicHelper.FindSkillInfoWithSkillName(inputSkillName);
				if (skillInfoList != null)
				{
					foreach (SpecSkillInfo skillInfo in skillInfoList)
					{
						if (skillInfo != null)
						{
							Debug.LogWarning(skillInfo.Code + ". " + skillInfo.name);
							if (skillCode == -1)
							{
								skillCode = skillInfo.Code;
							}
						}
					}
				}
			}

			Debug.LogWarning("OnLoadSkill : " + skillCode);

			if (skillCode <= 0)
			{
				return;
			}

			DungeonManager dungeonManager = DungeonManager.Instance;

			Dialog dialogUI;
			// A failed change closes the dialog and shows an error naming the slot and code. On
			// success the scene rebuilds with LoadSkillTest and the skill effect tool is told an
			// action began; only then does the dialog close. Outside a combat scene the method
			// returns before closing it.
			if (!dungeonManager.ChangeSkill(skillIndex, skillCode))
			{
				dialogUI = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI != null)
				{
					dialogUI.ShowDialog("Failed to change a skill" + "\n" + "<slot : " + skillIndex + ">, <code : " + skillCode + ">", DialogType.OKOnly);
				}

				if (commonInputDialog != null)
				{
					commonInputDialog.Close();
				}

				return;
			}

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.LoadSkillTest();

			if (skillEffectToolGroup != null)
			{
				skillEffectToolGroup.OnEnterAction();
			}
			commonInputDialog.Close();

			Debug.LogWarning("Load a skill <" + skillCode + "> at slot [" + skillIndex + "]");
		}

		/// <summary>
		/// Mirrors OnLoadSkill for relic slots 0 to 3. The name fallback still searches skill
		/// names, and the change goes through ChangeRelic and LoadRelicTest.
		/// </summary>
		void OnLoadRelic(int skillIndex)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			string inputString = commonInputDialog.InputValue;
			if (string.IsNullOrEmpty(inputString))
			{
				return;
			}

			// Check if it's a number value or a skill name.
			long skillCode;
			if (!long.TryParse(inputString, out skillCode))
			{
				skillCode = -1;

				string inputSkillName = inputString.TrimStart();
				List<SpecSkillInfo> skillInfoList = CorgiLogicHelper.FindSkillInfoWithSkillName(inputSkillName);
				if (skillInfoList != null)
				{
					foreach (SpecSkillInfo skillInfo in skillInfoList)
					{
						if (skillInfo != null)
						{
							Debug.LogWarning(skillInfo.Code + ". " + skillInfo.name);
							if (skillCode == -1)
							{
								skillCode = skillInfo.Code;
							}
						}
					}
				}
			}

			Debug.LogWarning("OnLoadRelic : " + skillCode);

			if (skillCode <= 0)
			{
				return;
			}

			DungeonManager dungeonManager = DungeonManager.Instance;

			Dialog dialogUI;
			if (!dungeonManager.ChangeRelic(skillIndex, skillCode))
			{
				dialogUI = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI != null)
				{
					dialogUI.ShowDialog("Failed to change a relic" + "\n" + "<slot : " + skillIndex + ">, <code : " + skillCode + ">", DialogType.OKOnly);
				}

				if (commonInputDialog != null)
				{
					commonInputDialog.Close();
				}

				return;
			}

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.LoadRelicTest();

			if (skillEffectToolGroup != null)
			{
				skillEffectToolGroup.OnEnterAction();
			}
			commonInputDialog.Close();

			Debug.LogWarning("Load a relic <" + skillCode + "> at slot [" + skillIndex + "]");
		}

		/// <summary>
		/// Applies a continuous-effect code to the unit that ExecuteUnitCommand stored in
		/// activeUnitIndex. A non-numeric code shows an error, or logs it when no dialog UI exists,
		/// and keeps both the input dialog and the unit. On failure the dialog closes and
		/// activeUnitIndex goes back to -1. On success the dialog stays open and the unit is kept,
		/// so another submit applies to the same unit, and UpdateUnitStatus(false) refreshes the
		/// display.
		/// </summary>
		void OnAddContinous()
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (commonInputDialog == null || dungeonManager == null)
			{
				return;
			}

			long continousCode = -1;
			if (!long.TryParse(commonInputDialog.InputValue, out continousCode))
			{
				Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI != null)
				{
					dialogUI.ShowDialog("A wrong continuous code : " + commonInputDialog.InputValue, DialogType.OKOnly);
				}
				else
				{
					Debug.LogError("A wrong continuous code : " + commonInputDialog.InputValue);
				}
				return;
			}

			Debug.LogWarning("Add a Continous - unitIndex : " + activeUnitIndex + ", code : " + continousCode);

			Dialog dialogUI_1;
			if (!dungeonManager.AddContinuous(activeUnitIndex, continousCode))
			{
				dialogUI_1 = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI_1 != null)
				{
					dialogUI_1.ShowDialog("Failed to add a continous" + "\n" + "<unitIndex : " + activeUnitIndex + ">, <code : " + continousCode + ">", DialogType.OKOnly);
				}

				if (commonInputDialog != null)
				{
					commonInputDialog.Close();
				}

				activeUnitIndex = -1;
				return;
			}

			// 업데이트
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.UpdateUnitStatus(false);
		}

		/// <summary>
		/// Follows the same flow as OnAddContinous, but removes the code through RemoveContinuous.
		/// </summary>
		void OnRemoveContinous()
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (commonInputDialog == null || dungeonManager == null)
			{
				return;
			}

			long continousCode = -1;
			if (!long.TryParse(commonInputDialog.InputValue, out continousCode))
			{
				Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI != null)
				{
					dialogUI.ShowDialog("A wrong continuous code - OnRemoveContinous() : " + commonInputDialog.InputValue, DialogType.OKOnly);
				}
				else
				{
					Debug.LogError("A wrong continuous code - OnRemoveContinous() : " + commonInputDialog.InputValue);
				}
				return;
			}

			Debug.LogWarning("Remove a Continous - unitIndex : " + activeUnitIndex + ", code : " + continousCode);

			Dialog dialogUI_1;
			if (!dungeonManager.RemoveContinuous(activeUnitIndex, continousCode))
			{
				dialogUI_1 = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI_1 != null)
				{
					dialogUI_1.ShowDialog("Failed to remove a continous" + "\n" + "<unitIndex : " + activeUnitIndex + ">, <code : " + continousCode + ">", DialogType.OKOnly);
				}

				if (commonInputDialog != null)
				{
					commonInputDialog.Close();
				}

				activeUnitIndex = -1;
				return;
			}

			// 업데이트
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.UpdateUnitStatus(false);
		}

		/// <summary>
		/// The model code is read with int.Parse, so values beyond the int range fail the same way
		/// as text. Unlike the continuous handlers, activeUnitIndex is reset to -1 after both
		/// failure and success, unless the scene is not a combat scene, which returns first. The
		/// dialog closes only on failure.
		/// </summary>
		void OnChangeMonsterModel()
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (commonInputDialog == null || dungeonManager == null)
			{
				return;
			}

			long monsterModelCode = -1;
			try
			{
				monsterModelCode = int.Parse(commonInputDialog.InputValue);
			}
			catch
			{
				Debug.LogError("A wrong code for Monster Model. <input : " + commonInputDialog.InputValue + ">");
			}

			Debug.LogWarning("Change the monster model - unitIndex : " + activeUnitIndex + ", code : " + monsterModelCode);

			Dialog dialogUI_1;
			if (!dungeonManager.ChangeMonsterModel(activeUnitIndex, monsterModelCode))
			{
				dialogUI_1 = GamePhaseManager.Instance.GetDialogUI();
				if (dialogUI_1 != null)
				{
					dialogUI_1.ShowDialog("Failed to change the monster model" + "\n" + "<unitIndex : " + activeUnitIndex + ">, <code : " + monsterModelCode + ">", DialogType.OKOnly);
				}

				if (commonInputDialog != null)
				{
					commonInputDialog.Close();
				}
			}
			else
			{
				CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
				if (sceneManager == null)
				{
					return;
				}

				sceneManager.LoadMonsterModelTest();
			}

			activeUnitIndex = -1;
		}

		/// <summary>
		/// charIndex is slot 0 to 3. A non-numeric, zero or negative code, or a rejected
		/// ChangeCharacter, returns without a message and leaves the dialog open. Only a successful
		/// rebuild through LoadCharacterTest closes the dialog.
		/// </summary>
		void OnLoadCharacter(int charIndex)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			int charCode;
			try
			{
				charCode = int.Parse(commonInputDialog.InputValue);
			}
			catch
			{
				charCode = -1;
			}

			if (charCode <= 0)
			{
				return;
			}

			DungeonManager dungeonManager = DungeonManager.Instance;
			if (!dungeonManager.ChangeCharacter(charIndex, charCode))
			{
				return;
			}

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager == null)
			{
				return;
			}

			sceneManager.LoadCharacterTest();
			commonInputDialog.Close();

			Debug.LogWarning("Load a Character <" + charCode + "> at charSlot [" + charIndex + "]");
		}

		/// <summary>
		/// Submit callback of the shared dialog, routed by the stored inputType. Slot numbers come
		/// from the distance to the group's first member, so LoadSkill2 gives slot 2 and
		/// LoadCharacter3 gives slot 3.
		/// </summary>
		public void OnSummit()
		{
			Debug.LogWarning("OnSummit:: inputType : " + inputType + ", data : " + (commonInputDialog != null ? commonInputDialog.InputValue : "none"));

			switch (inputType)
			{
				case InputType.BGName:
					OnLoadDungeonBG();
					break;
				case InputType.StageCode:
					OnLoadStageInfo();
					break;
				case InputType.LoadSkill0:
				case InputType.LoadSkill1:
				case InputType.LoadSkill2:
					OnLoadSkill((int)inputType - (int)InputType.LoadSkill0);
					break;
				case InputType.LoadRelic0:
				case InputType.LoadRelic1:
				case InputType.LoadRelic2:
				case InputType.LoadRelic3:
					OnLoadRelic((int)inputType - (int)InputType.LoadRelic0);
					break;
				case InputType.LoadCharacter0:
				case InputType.LoadCharacter1:
				case InputType.LoadCharacter2:
				case InputType.LoadCharacter3:
					OnLoadCharacter((int)inputType - (int)InputType.LoadCharacter0);
					break;
				case InputType.AddContinous:
					OnAddContinous();
					break;
				case InputType.RemoveContinous:
					OnRemoveContinous();
					break;
				case InputType.ChangeMonsterModel:
					OnChangeMonsterModel();
					break;
				case InputType.AbyssFloor:
					OnLoadAbyssDungeonBG();
					break;
			}
		}

		/// <summary>
		/// Chooses the command list from the combined index: 0 to 3 gives characters, 4 to 10 gives
		/// monsters, and anything else, including -1 for no selection, gives the placeholder-only
		/// list. The first item becomes the value, so no real command is selected until the tester
		/// picks one.
		/// </summary>
		public void OnSelectUnit()
		{
			if (unitPopupList != null && unitCommandPopupList != null)
			{
				int unitIndex = GetUnitIndex(unitPopupList.value);
				if (unitIndex >= 0 && unitIndex <= 3)
				{
					unitCommandPopupList.items = characterCommandItems;
					unitCommandPopupList.value = characterCommandItems.Count > 0 ? characterCommandItems[0] : "UnitCommand";
				}
				else if (unitIndex >= 4 && unitIndex <= 10)
				{
					unitCommandPopupList.items = monsterCommandItems;
					unitCommandPopupList.value = monsterCommandItems.Count > 0 ? monsterCommandItems[0] : "UnitCommand";
				}
				else
				{
					unitCommandPopupList.items = baseCommandItems;
					unitCommandPopupList.value = baseCommandItems.Count > 0 ? baseCommandItems[0] : "UnitCommand";
				}
			}
		}

		/// <summary>
		/// In each list built in Start the first item is the UnitCommand placeholder. Choosing it
		/// disables the execute button, and any other item enables it.
		/// </summary>
		public void OnSelectUnitCommand()
		{
			if (unitCommandPopupList != null && unitCommandPopupList.items.Count > 0)
			{
				if (unitCommandPopupList.value == unitCommandPopupList.items[0])
				{
					unitCommandExecuteButton.isEnabled = false;
				}
				else
				{
					unitCommandExecuteButton.isEnabled = true;
				}
			}
		}

		public void OnSelectMonsterPhase()
		{
			Debug.LogWarning("OnSelectMonsterPhase()");
		}

		/// <summary>
		/// The command text, taken from the enum names in Start, is parsed back into the enum with
		/// ParseEnum.
		/// </summary>
		public void OnClickExecuteButton()
		{
			if (unitPopupList != null && unitCommandPopupList != null)
			{
				int unitIndex = GetUnitIndex(unitPopupList.value);
				UnitCommandType unitCommandType = (UnitCommandType)CorgiSpecHelper.ParseEnum(typeof(UnitCommandType), unitCommandPopupList.value);

				ExecuteUnitCommand(unitIndex, unitCommandType);
			}
		}

		/// <summary>
		/// Maps buttons 0 to 3 onto LoadCharacter0 to LoadCharacter3 by enum addition; a larger
		/// index would land on later members such as AddContinous.
		/// </summary>
		public void OnClickCharacterLoadButton(int charIndex)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			OpenCommonInputDialog(InputType.LoadCharacter0 + charIndex, "Load Character" + charIndex, "charCode", string.Empty);
		}

		/// <summary>
		/// Picks relic or skill input from the scene's IsRelicMode at click time. Skill buttons
		/// must stay within 0 to 2 and relic buttons within 0 to 3, since LoadSkill0 + 3 is already
		/// LoadCharacter0.
		/// </summary>
		public void OnClickSkillLoadButton(int buttonIndex)
		{
			if (commonInputDialog == null)
			{
				return;
			}

			bool isRelicMode = false;

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager != null && sceneManager.IsRelicMode)
			{
				isRelicMode = true;
			}

			if (isRelicMode)
			{
				OpenCommonInputDialog(InputType.LoadRelic0 + buttonIndex, "Load Relic" + buttonIndex, "RelicCode", string.Empty);
			}
			else
			{
				OpenCommonInputDialog(InputType.LoadSkill0 + buttonIndex, "Load Skill" + buttonIndex, "SkillCode", string.Empty);
			}
		}

		/// <summary>
		/// Cycles by the panel's current alpha: 0.8 or more goes to 0.5, from 0.5 up to 0.8 goes to
		/// 0, and anything lower goes back to 0.8. After the formation editor has forced 0, one
		/// click returns the panel to 0.8.
		/// </summary>
		public void OnClickOpacityControlButton()
		{
			if (childPanel == null) { return; }

			// GroupAlpha 를 조정한다.
			if (childPanel.alpha >= 0.8f)
			{
				toolPanelAlpha = 0.5f;
			}
			else if (childPanel.alpha >= 0.5f)
			{
				toolPanelAlpha = 0f;
			}
			else
			{
				toolPanelAlpha = 0.8f;
			}

			SetChildPanelAlpha();
		}

		/// <summary>
		/// Acts as a toggle. A second click while the dialog is open for a stage closes it, and if
		/// the dialog is open for another input, it is reopened as a stage prompt. The formation
		/// editor is closed first, so only one of the two dialogs stays open.
		/// </summary>
		public void OnClickStageButton()
		{
			if (formationEditorDialog != null && formationEditorDialog.IsOpen)
			{
				formationEditorDialog.Close();
			}

			if (commonInputDialog != null)
			{
				if (commonInputDialog.IsOpen && (inputType == InputType.StageCode))
				{
					commonInputDialog.Close();
				}
				else
				{
					OpenCommonInputDialog(InputType.StageCode, "Stage", "Code", string.Empty);
				}
			}
		}

		/// <summary>
		/// Uses the same toggle as the stage button. The input starts with the prefix dungeonbg_,
		/// so only the rest of the name has to be typed.
		/// </summary>
		public void OnClickDungeonBGButton()
		{
			if (formationEditorDialog != null && formationEditorDialog.IsOpen)
			{
				formationEditorDialog.Close();
			}

			if (commonInputDialog != null)
			{
				if (commonInputDialog.IsOpen && (inputType == InputType.BGName))
				{
					commonInputDialog.Close();
				}
				else
				{
					OpenCommonInputDialog(InputType.BGName, "DungeonBG", "BGName", "dungeonbg_");
				}
			}
		}

		/// <summary>
		/// Uses the same toggle for abyss backgrounds, starting at floor 1. OnLoadAbyssDungeonBG
		/// accepts only whole numbers.
		/// </summary>
		public void OnClickAbyssDungeonBGButton()
		{
			if (formationEditorDialog != null && formationEditorDialog.IsOpen)
			{
				formationEditorDialog.Close();
			}

			if (commonInputDialog != null)
			{
				if (commonInputDialog.IsOpen && inputType == InputType.AbyssFloor)
				{
					commonInputDialog.Close();
				}
				else
				{
					OpenCommonInputDialog(InputType.AbyssFloor, "AbyssDungeonBG", "Floor", "1");
				}
			}
		}

		/// <summary>
		/// Closes the shared input dialog, then toggles the formation editor. While the editor is
		/// open the tool panel is fully transparent, and closing it restores toolPanelAlpha.
		/// </summary>
		public void OnClickFormationButton()
		{
			if (commonInputDialog != null && commonInputDialog.IsOpen)
			{
				commonInputDialog.Close();
			}

			if (formationEditorDialog != null)
			{
				if (formationEditorDialog.IsOpen)
				{
					formationEditorDialog.Close();

					SetChildPanelAlpha();
				}
				else
				{
					formationEditorDialog.Open();

					SetChildPanelAlpha(0f);
				}
			}
		}

		public void OnClickFormationApplyButton()
		{
			ApplyFormation();
		}

		/// <summary>
		/// Passes the editor dialog to the combat scene; outside a combat scene nothing happens.
		/// </summary>
		public void ApplyFormation()
		{
			CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (combatSceneManager != null)
			{
				combatSceneManager.ApplyFormationEditor(formationEditorDialog);
			}
		}

		/// <summary>
		/// FormationEditor를 통한 색상 변경을 위해 추가함.
		/// </summary>
		public void ApplyEnvironmentColor(Color newColor)
		{
			CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (combatSceneManager != null)
			{
				combatSceneManager.ApplyEnvironmentColor(newColor);
			}
		}

		public void OnClickFormationUndoButton()
		{
			if (formationEditorDialog != null)
			{
				formationEditorDialog.Undo();
			}
		}

		/// <summary>
		/// Item text is ActionIndex_Code_Name, so the text before the first underscore is the
		/// action index; an item starting with 3_ runs action 3. The placeholder MonsterSkill has
		/// no underscore and is ignored.
		/// </summary>
		public void OnClickMonsterSkillActionButton()
		{
			if (monsterSkillPopupList == null)
			{
				return;
			}

			string skillString = monsterSkillPopupList.value;
			if (skillString != null && skillString.Trim() != null)
			{
				int splitIndex = skillString.IndexOf("_");
				if (splitIndex != -1)
				{
					int skillIndex = int.Parse(skillString.Substring(0, splitIndex));
					ExecuteMonsterSkill(skillIndex);
				}
			}
		}

		/// <summary>
		/// Ignores the selection and uses the last item, which ShowMonsterSkillList builds from the
		/// monster's last skill when that skill is not Timeline-activated.
		/// </summary>
		public void OnClickMonsterDefendButton()
		{
			if (monsterSkillPopupList == null)
			{
				return;
			}

			string skillString = monsterSkillPopupList.items[monsterSkillPopupList.items.Count - 1];
			if (skillString != null && skillString.Trim() != null)
			{
				int splitIndex = skillString.IndexOf("_");
				if (splitIndex != -1)
				{
					int skillIndex = int.Parse(skillString.Substring(0, splitIndex));
					ExecuteMonsterSkill(skillIndex);
				}
			}
		}

		/// <summary>
		/// Parses the phase number before the first underscore of index_Code, so an item starting
		/// with 2_ loads phase 2 and rebuilds the skill list.
		/// </summary>
		public void OnClickMonsterSetPhaseButton()
		{
			if (monsterSkillPopupList == null)
			{
				return;
			}

			string phaseString = monsterPhasePopupList.value;
			if (phaseString != null && phaseString.Trim() != null)
			{
				int splitIndex = phaseString.IndexOf("_");
				if (splitIndex != -1)
				{
					int phaseIndex = int.Parse(phaseString.Substring(0, splitIndex));
					LoadMonsterPhase(phaseIndex);
				}
			}
		}

		/// <summary>
		/// Called when a stage starts: rebuilds the unit list and passes the formation editor to
		/// the new scene. In test play mode each MonsterTest's flag is flipped, not set, so the
		/// result depends on each monster's current value.
		/// </summary>
		public void OnEnterStage()
		{
			RefreshUnitPopupList();

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (sceneManager != null)
			{
				sceneManager.SetFormationEditor(formationEditorDialog);
			}

			if (IsTestPlayMode)
			{
				foreach (Corgi.GameLogic.Monster monster in DungeonManager.Instance.MonsterList)
				{
					MonsterTest monsterTest = monster as MonsterTest;
					if (monsterTest != null)
					{
						monsterTest.IsTestPlayMode = !monsterTest.IsTestPlayMode;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the unit list and the skill effect tool only when the acting unit differs from
		/// the one seen last time, then remembers the new unit.
		/// </summary>
		public void OnEnterAction()
		{
			DungeonManager dungeonManager = DungeonManager.Instance;
			if (dungeonManager != null)
			{
				if (dungeonManager.GetCurUnit() != _previousActionUnit)
				{
					RefreshUnitPopupList();

					if (skillEffectToolGroup != null)
					{
						skillEffectToolGroup.OnEnterAction();
					}

					_previousActionUnit = dungeonManager.GetCurUnit();
				}
			}
		}

		/// <summary>
		/// Writes the combat state from GetManagerForSave through CorgiFile. OnClickLoad reads the
		/// same file name back into DungeonManager.
		/// </summary>
		public void OnClickSave()
		{
			string fileName = "savefile.txt";
			CombatManager combatManager = DungeonManager.Instance.GetManagerForSave();

			CorgiFile.Serialize<CombatManager>(fileName, combatManager);
		}

		public void OnClickLoad()
		{
			string fileName = "savefile.txt";

			CombatManager combatManager = CorgiFile.DeSerialize<CombatManager>(fileName);

			DungeonManager.Instance.SetManagerForLoad(combatManager);
		}

		// 캐릭터를 계속 죽어있도록 할 것인지 테스트.
		public void OnClickActiveDead()
		{
			// Each CharacterTest flips its own flag, and the label follows the last one visited;
			// with no CharacterTest the label reads Active Dead. Characters that started with
			// different values stay out of step.
			bool isActive = false;
			foreach (Corgi.GameLogic.Character character in DungeonManager.Instance.CharList)
			{
				CharacterTest character_test = character as CharacterTest;
				if (character_test != null)
				{
					character_test.IsTestActiveDead = !character_test.IsTestActiveDead;
					isActive = character_test.IsTestActiveDead;
				}
			}

			if (isActive)
			{
				activeDeadButton.GetComponentInChildren<UILabel>().text = "Disable Dead";
			}
			else
			{
				activeDeadButton.GetComponentInChildren<UILabel>().text = "Active Dead";
			}
		}

		public void OnClickActivePowerCost()
		{
			// Uses the same flip-and-label pattern as OnClickActiveDead, for the power cost flag.
			bool isActive = false;
			foreach (Corgi.GameLogic.Character character in DungeonManager.Instance.CharList)
			{
				CharacterTest character_test = character as CharacterTest;
				if (character_test != null)
				{
					character_test.IsTestActivePowerCost = !character_test.IsTestActivePowerCost;
					isActive = character_test.IsTestActivePowerCost;
				}
			}

			if (isActive)
			{
				activePowerCostButton.GetComponentInChildren<UILabel>().text = "Disable PowerCost";
			}
			else
			{
				activePowerCostButton.GetComponentInChildren<UILabel>().text = "Active PowerCost";
			}
		}

		public void OnClickActiveCoolDown()
		{
			// Uses the same flip-and-label pattern as OnClickActiveDead, for the cooldown flag.
			bool isActive = false;
			foreach (Corgi.GameLogic.Character character in DungeonManager.Instance.CharList)
			{
				CharacterTest character_test = character as CharacterTest;
				if (character_test != null)
				{
					character_test.IsTestActiveCoolDown = !character_test.IsTestActiveCoolDown;
					isActive = character_test.IsTestActiveCoolDown;
				}
			}

			if (isActive)
			{
				activeCoolDownButton.GetComponentInChildren<UILabel>().text = "Disable CoolDown";
			}
			else
			{
				activeCoolDownButton.GetComponentInChildren<UILabel>().text = "Active CoolDown";
			}
		}

		/// <summary>
		/// 모든 캐릭터를 전투 중 조작이 가능하도록 한다.
		/// </summary>
		public void OnClickActivePlayMode()
		{
			// Flips play mode on every CharacterTest and MonsterTest. _isTestPlayMode takes the
			// last character's new value, which OnEnterStage later checks. ToggleMode then swaps
			// the tool panel and the skill effect tool on every call, whichever way the flag went.
			bool isActive = false;
			foreach (Corgi.GameLogic.Character character in DungeonManager.Instance.CharList)
			{
				CharacterTest character_test = character as CharacterTest;
				if (character_test != null)
				{
					character_test.IsTestPlayMode = !character_test.IsTestPlayMode;
					isActive = character_test.IsTestPlayMode;
				}
			}

			foreach (Corgi.GameLogic.Monster monster in DungeonManager.Instance.MonsterList)
			{
				MonsterTest monster_test = monster as MonsterTest;
				if (monster_test != null)
				{
					monster_test.IsTestPlayMode = !monster_test.IsTestPlayMode;
				}
			}

			if (isActive)
			{
				Debug.Log("OnClickActivePlayMode : true");
			}
			else
			{
				Debug.Log("OnClickActivePlayMode : false");
			}

			_isTestPlayMode = isActive;

			ToggleMode();
		}
	}
}
