using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.UI;

namespace Host
{
	/// <summary>The combat scene's test tool, which the offline test dungeon opens.</summary>
	public static partial class SceneTable
	{
		/// <summary>
		/// The combat test tool (a registered widget, UIWidgetType.CombatTestTool, that CombatSceneManager
		/// opens in the offline test dungeon): its child panel holds the combat tool group (the unit and
		/// command lists with the execute button, a monster's phase and skill lists with their buttons,
		/// the switches, the stage, background, formation, opacity, save and load buttons, a load button
		/// for each hero, the skill and relic load buttons) and, hidden until the play mode swaps them, the
		/// skill effect tool group with its effect editor. Beside the panel: the shared input dialog,
		/// whose submit and OK go to OnSummit, and the formation editor with a position editor for each
		/// of the seven monster places, its page, apply and undo buttons.
		/// </summary>
		private static void CombatTestTool()
		{
			CombatTestToolManager tool = Holder<CombatTestToolManager>(null, "CombatTestTool");
			GameObject panel = Part<UIPanel>(tool, "childPanel").gameObject;
			GameObject group = tool.combatToolGroup = Child(panel, "combatToolGroup");
			tool.unitPopupList = Popup(group, "unitPopupList", tool.OnSelectUnit);
			tool.unitCommandPopupList = Popup(group, "unitCommandPopupList", tool.OnSelectUnitCommand);
			tool.unitCommandExecuteButton = Button(group, "unitCommandExecuteButton", tool.OnClickExecuteButton);
			tool.monsterPhasePopupList = Popup(group, "monsterPhasePopupList", tool.OnSelectMonsterPhase);
			tool.monsterSetPhaseButton = Button(group, "monsterSetPhaseButton", tool.OnClickMonsterSetPhaseButton);
			tool.monsterSkillPopupList = Popup(group, "monsterSkillPopupList", null);
			tool.monsterSkillActionButton = Button(group, "monsterSkillActionButton", tool.OnClickMonsterSkillActionButton);
			tool.monsterDefendButton = Button(group, "monsterDefendButton", tool.OnClickMonsterDefendButton);
			tool.activeDeadButton = Button(group, "activeDeadButton", tool.OnClickActiveDead);
			tool.activePowerCostButton = Button(group, "activePowerCostButton", tool.OnClickActivePowerCost);
			tool.activeCoolDownButton = Button(group, "activeCoolDownButton", tool.OnClickActiveCoolDown);
			Button(group, "PlayModeButton", tool.OnClickActivePlayMode);
			Button(group, "StageButton", tool.OnClickStageButton);
			Button(group, "DungeonBGButton", tool.OnClickDungeonBGButton);
			Button(group, "AbyssDungeonBGButton", tool.OnClickAbyssDungeonBGButton);
			Button(group, "FormationButton", tool.OnClickFormationButton);
			Button(group, "OpacityButton", tool.OnClickOpacityControlButton);
			Button(group, "SaveButton", tool.OnClickSave);
			Button(group, "LoadButton", tool.OnClickLoad);
			tool.characterChangeButtonList = new List<UIButton>();
			for (int i = 0; i < 4; i++)
			{
				int index = i;
				tool.characterChangeButtonList.Add(Button(group, "CharacterLoadButton" + i, () => tool.OnClickCharacterLoadButton(index)));
			}
			tool.groupCharSkills = Child(group, "groupCharSkills");
			tool.groupCharRelics = Child(group, "groupCharRelics");
			for (int i = 0; i < 4; i++)
			{
				int index = i;
				if (i < 3)
					Button(tool.groupCharSkills, "SkillLoadButton" + i, () => tool.OnClickSkillLoadButton(index));
				Button(tool.groupCharRelics, "RelicLoadButton" + i, () => tool.OnClickSkillLoadButton(index));
			}

			// The skill effect tool: the current unit (its list is off) and its skills; load opens the editor.
			SkillEffectToolManager effects = tool.skillEffectToolGroup = Holder<SkillEffectToolManager>(panel, "skillEffectToolGroup");
			effects.unitPopupList = Popup(effects.gameObject, "unitPopupList", null);
			effects.unitSkillPopupList = Popup(effects.gameObject, "unitSkillPopupList", null);
			Button(effects.gameObject, "LoadButton", effects.OnClickLoadButton);
			SkillEffectEditorDialog editor = effects.skillEffectEditorDialog = Holder<SkillEffectEditorDialog>(effects.gameObject, "skillEffectEditorDialog");
			Wire(editor, "prevEffectButton", Button(editor.gameObject, "prevEffectButton", editor.OnClickPrevEffectButton));
			Wire(editor, "nextEffectButton", Button(editor.gameObject, "nextEffectButton", editor.OnClickNextEffectButton));
			Button(editor.gameObject, "ApplyButton", editor.Apply);
			Button(editor.gameObject, "UndoButton", editor.Undo);
			effects.gameObject.SetActive(false);

			InputDialogBase input = tool.commonInputDialog = Holder<InputDialogBase>(tool.gameObject, "commonInputDialog");
			input.DialogInput = Holder<UIInput>(input.gameObject, "DialogInput");
			input.DialogInput.onSubmit.Add(new EventDelegate(tool.OnSummit));
			Button(input.gameObject, "OKButton", tool.OnSummit);

			FormationDialog formation = tool.formationEditorDialog = Holder<FormationDialog>(tool.gameObject, "formationEditorDialog");
			List<MonsterPositionEditor> editors = new List<MonsterPositionEditor>();
			for (int i = 0; i < 7; i++)
				editors.Add(Holder<MonsterPositionEditor>(formation.gameObject, "MonsterPositionEditor" + i));
			Wire(formation, "monPositionEditorList", editors);
			Wire(formation, "prevPageButton", Button(formation.gameObject, "prevPageButton", formation.OnClickPrevPageButton));
			Wire(formation, "nextPageButton", Button(formation.gameObject, "nextPageButton", formation.OnClickNextPageButton));
			Button(formation.gameObject, "ApplyButton", tool.OnClickFormationApplyButton);
			Button(formation.gameObject, "UndoButton", tool.OnClickFormationUndoButton);
		}

		/// <summary>A drop-down list whose choice runs the handler and shows on its label.</summary>
		private static UIPopupList Popup(GameObject parent, string name, EventDelegate.Callback onChange)
		{
			UIPopupList list = Holder<UIPopupList>(parent, name);
			if (onChange != null)
				list.onChange.Add(new EventDelegate(onChange));
			list.onChange.Add(new EventDelegate(Holder<UILabel>(list.gameObject, "Label").SetCurrentSelection));
			return list;
		}

		/// <summary>A button whose click runs the handler.</summary>
		private static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick)
		{
			UIButton button = Holder<UIButton>(parent, name);
			button.onClick.Add(new EventDelegate(onClick));
			return button;
		}
	}
}
