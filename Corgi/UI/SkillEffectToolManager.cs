/*
 * A tool that lists the current dungeon's units and the current unit's skills in popup lists, then
 * opens the skill effect editor for a chosen skill. Refresh rebuilds both lists from
 * DungeonManager when the object is enabled and when OnEnterAction is called. Each skill entry
 * reads code_name. The load button parses the code before the first underscore and looks it up
 * among the current unit's skills, then among every character's relic skill. Both lists depend on
 * DungeonManager.Instance and its current unit, so they come out empty when no dungeon is running.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SkillEffectToolManager : MonoBehaviour
    {
        public UIPopupList unitPopupList;
        public UIPopupList unitSkillPopupList;
        public SkillEffectEditorDialog skillEffectEditorDialog;

        void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            RefreshUnitPopupList();
            RefreshUnitSkillList();
        }

        void RefreshUnitPopupList()
        {
            if (unitPopupList != null)
            {
                List<string> unitStrings = new List<string>();
                // One builder is cleared and reused for every entry.
                System.Text.StringBuilder tmpStringBuilder = new System.Text.StringBuilder();

                string selectedUnitString = null;

                var dungeonMgr = DungeonManager.Instance;
                if (dungeonMgr != null)
                {
                    foreach (var ally in dungeonMgr.CharList)
                    {
                        if (ally != null)
                        {
                            tmpStringBuilder.Remove(0, tmpStringBuilder.Length);
                            // Ally entries read Char followed by the unit index, wrapped in green
                            // colour tags.
                            tmpStringBuilder.AppendFormat("{0}Char{1}{2}", CorgiColor.BBC_COLOR_GREEN, ally.UnitIndex, CorgiColor.BBC_COLOR_END);
                            unitStrings.Add(tmpStringBuilder.ToString());

                            // The entry matching the dungeon's current unit becomes the popup's
                            // selected value.
                            if (ally == dungeonMgr.GetCurUnit())
                            {
                                selectedUnitString = tmpStringBuilder.ToString();
                            }
                        }
                    }

                    foreach (var enemy in dungeonMgr.MonsterList)
                    {
                        if (enemy != null)
                        {
                            tmpStringBuilder.Remove(0, tmpStringBuilder.Length);
                            // Monster indices are shown minus 4, so UnitIndex 5 appears as Mon1.
                            tmpStringBuilder.AppendFormat("{0}Mon{1}{2}", CorgiColor.BBC_COLOR_SCARLET, enemy.UnitIndex - 4, CorgiColor.BBC_COLOR_END);
                            unitStrings.Add(tmpStringBuilder.ToString());

                            if (enemy == dungeonMgr.GetCurUnit())
                            {
                                selectedUnitString = tmpStringBuilder.ToString();
                            }
                        }
                    }
                }

                unitPopupList.items = unitStrings;
                // The value is null when the current unit is in neither list.
                unitPopupList.value = selectedUnitString;

                // The component is disabled after filling, so the list reflects the dungeon's
                // current unit rather than being used to pick one.
                unitPopupList.enabled = false;
            }
        }

        void RefreshUnitSkillList()
        {
            DungeonManager dungeonMgr = DungeonManager.Instance;
            if (dungeonMgr == null)
            {
                return;
            }

            IUnit selectedUnit = dungeonMgr.GetCurUnit();
            if (selectedUnit == null)
            {
                return;
            }

            // The list stays empty, and gets no selection, when the unit has no qualifying skills.
            List<string> skillStrings = new List<string>();

            foreach (var skill in selectedUnit.Skills)
            {
                // Empty slots, conditional skills and skills with code 2 or below are left out of the list.
                if (skill != null && skill.ActivateType != ActionActivateType.CONDITION
                    && skill.Code > 2)
                {
                    skillStrings.Add(skill.Code + "_" + skill.Name);
                }
            }

            // A character also gets its relic skill, labelled with the relic's name instead of a
            // skill name.
            if (selectedUnit is Corgi.GameLogic.Character)
            {
                var charUnit = selectedUnit as Corgi.GameLogic.Character;
                if (charUnit != null
                    && charUnit.RelicSkill != null)
                {
                    skillStrings.Add(charUnit.RelicSkill.Code + "_" + charUnit.RelicSkill.Relic.Name);
                }
            }

            if (unitSkillPopupList != null)
            {
                unitSkillPopupList.items = skillStrings;
                // The first entry is preselected, or null when there are none.
                unitSkillPopupList.value = skillStrings.Count > 0 ? skillStrings[0] : null;
            }
        }

        void LoadUnitSkill(long skillCode)
        {
            Debug.LogWarning("LoadUnitSkill : " + skillCode);
            DungeonManager dungeonMgr = DungeonManager.Instance;
            if (dungeonMgr == null)
            {
                return;
            }

            IUnit selectedUnit = dungeonMgr.GetCurUnit();
            if (selectedUnit == null)
            {
                return;
            }

            // Only the first matching skill opens the editor.
            foreach (var skill in selectedUnit.Skills)
            {
                if (skill != null
                    && skill.Code == skillCode)
                {
                    if (skillEffectEditorDialog != null)
                    {
                        skillEffectEditorDialog.EffectList = skill.GetTotalEffectList();
                        skillEffectEditorDialog.Open();
                    }
                    break;
                }
            }

            // The relic search runs even after a match above, and it covers every character, not
            // only the current unit.
            foreach (var unit in dungeonMgr.CharList)
            {
                if (unit.RelicSkill != null
                    && unit.RelicSkill.Code == skillCode)
                {
                    if (skillEffectEditorDialog != null)
                    {
                        skillEffectEditorDialog.EffectList = unit.RelicSkill.GetTotalEffectList();
                        skillEffectEditorDialog.Open();
                    }
                    break;
                }
            }
        }

        public void OnEnterAction()
        {
            Refresh();
        }

        public void OnClickLoadButton()
        {
            if (unitSkillPopupList == null)
            {
                return;
            }

            string selectedSkillString = unitSkillPopupList.value;

            if (selectedSkillString != null
                && selectedSkillString.Trim() != null)
            {
                // For an entry such as 1234_Name, the text before the first underscore, 1234, is
                // parsed as the code. long.Parse throws if that prefix is not a number.
                int capturePosition = selectedSkillString.IndexOf("_");
                if (capturePosition != -1)
                {
                    long skillCode = long.Parse(selectedSkillString.Substring(0, capturePosition));
                    LoadUnitSkill(skillCode);
                }
            }
        }
    }
}
