/*
 * Represents one relic in the player's inventory. Load either reads a saved record (code, id,
 * level, stack) or builds a fresh relic from a code alone, and both look up the relic's static
 * spec by that code, failing when none exists. The spec then drives everything else: per-level
 * skill and use-count tables indexed by the current level, grade and type, and the character type
 * copied at load. Tooltip helpers turn the spec and localized skill text into display strings,
 * tinting text by grade with BBCode color tags.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class RelicItem : InventoryItem<SpecRelicInfo>
    {
        /// <summary>
        /// Raw record given to the JSON Load, kept as is; Load(long) leaves it untouched.
        /// </summary>
        private JSONObject _saveData;

        /// <summary>
        /// Copied from the spec's enableCharType on each successful load.
        /// </summary>
        public CharacterType characterType;

        private int level;
        private int stack;

        public JSONObject SaveData { get { return _saveData; } }
        public override string Name { get { return _spec.name; } }
        public override string IconName { get { return _spec.iconName; } }
        public int Level { get { return level; } set { level = value; } }
        public int Stack { get { return stack; } set { stack = value; } }

        /// <summary>
        /// Table value for the current level, stored one-based: with three entries, level 1 reads
        /// index 0 and level 3 reads index 2, while level 4 finds Count &lt; level and yields 0. A
        /// missing spec or table also yields 0.
        /// </summary>
        public long RelicSkill
        {
            get
            {
                if (_spec == null) return 0;
                if (_spec.relicSkillByLevels == null) return 0;
                if (_spec.relicSkillByLevels.Count < level) return 0;

                return _spec.relicSkillByLevels[level - 1];
            }
        }

        /// <summary>
        /// Value for the level after the current one, read at index level: with three entries,
        /// level 2 reads index 2, while level 3 finds Count &lt;= level and yields 0, so 0 also
        /// means there is no next level.
        /// </summary>
        public long RelicNextSkill
        {
            get
            {
                if (_spec == null) return 0;
                if (_spec.relicSkillByLevels == null) return 0;
                if (_spec.relicSkillByLevels.Count <= level) return 0;

                return _spec.relicSkillByLevels[level];
            }
        }

        /// <summary>
        /// Same lookup as RelicSkill, over the use-count table.
        /// </summary>
        public int UseCount
        {
            get
            {
                if (_spec == null) return 0;
                if (_spec.useCountByLevels == null) return 0;
                if (_spec.useCountByLevels.Count < level) return 0;

                return _spec.useCountByLevels[level - 1];
            }
        }

        /// <summary>
        /// Same lookup as RelicNextSkill, over the use-count table; 0 at the table's last level.
        /// </summary>
        public int NextUseCount
        {
            get
            {
                if (_spec == null) return 0;
                if (_spec.useCountByLevels == null) return 0;
                if (_spec.useCountByLevels.Count <= level) return 0;

                return _spec.useCountByLevels[level];
            }
        }

        public EquipGrade EquipGrade { get { return _spec.equipGrade; } }
        public RelicType RelicType { get { return _spec.relicType; } }

        public RelicItem()
        {
            _itemType = InventoryItemType.Relic;
        }

        public override bool InitState()
        {
            return true;
        }

        /// <summary>
        /// Code and id are stored before the spec check, so on a false return they already hold the
        /// new values while _spec keeps its previous one.
        /// </summary>
        public override bool Load(JSONObject json)
        {
            _saveData = json;

            _code = CorgiJson.ParseLong(json, "relicCode");
            _id = CorgiJson.ParseString(json, "relicId");

            SpecRelicInfo spec = Singleton<CorgiStaticData>.Instance.GetData("relicInfo", _code) as SpecRelicInfo;
            if (spec == null) return false;
            _spec = spec;


            level = CorgiJson.ParseInt(json, "level");
            stack = CorgiJson.ParseInt(json, "stack");

            characterType = _spec.enableCharType;

            return true;
        }

        /// <summary>
        /// Builds a new relic from a code alone at level 1 with stack 1; the id and saved record
        /// keep whatever they held.
        /// </summary>
        public override bool Load(long code)
        {
            _code = code;

            SpecRelicInfo spec = Singleton<CorgiStaticData>.Instance.GetData("relicInfo", _code) as SpecRelicInfo;
            if (spec == null) return false;

            _spec = spec;

            level = 1;
            stack = 1;

            characterType = _spec.enableCharType;

            return true;
        }

        public string GetTooltipTitle()
        {
            return GetGradeForLog(Name);
        }

        /// <summary>
        /// Fills [P0] and [P1] in the localized text of the given skill code. Only the first
        /// parameter entry is shown, with no per-level term. When the third entry is positive, '
        /// (+', that entry and ' AP)' follow for an attack-power stat, or ' SP)' otherwise. A
        /// parameter list without exactly three entries leaves its placeholder in the text.
        /// </summary>
        public string GetTooltipDesc(long relicSkillCode)
        {
            SpecLangSkillInfo langInfo = Singleton<CorgiStaticStringData>.Instance.GetSpec(LangStringType.skillInfo, "desc", relicSkillCode, -1) as SpecLangSkillInfo;
            if (langInfo == null)
            {
                return "Invalid Skill Desc";
            }

            string desc = langInfo.text;

            StringBuilder sb = new StringBuilder(50);
            if (langInfo.p0 != null && langInfo.p0.Count == 3)
            {
                int value = (int)langInfo.p0[0];
                sb.Append(value.ToString());

                if(langInfo.p0[2] > 0)
                {
                    sb.Append(" (+");
                    sb.Append(langInfo.p0[2]);

                    if(langInfo.statType0 == StatType.AttackPower)
                    {
                        sb.Append(" AP)");
                    }
                    else
                    {
                        sb.Append(" SP)");
                    }
                }

                desc = desc.Replace("[P0]", sb.ToString());
            }

            if (langInfo.p1 != null && langInfo.p1.Count == 3)
            {
                int value = (int)langInfo.p1[0];
                // A fresh builder keeps the [P0] text out of the [P1] value.
                sb = new StringBuilder(50);
                sb.Append(value.ToString());

                if (langInfo.p1[2] > 0)
                {
                    sb.Append(" (+");
                    sb.Append(langInfo.p1[2]);

                    if (langInfo.statType0 == StatType.AttackPower)
                    {
                        sb.Append(" AP)");
                    }
                    else
                    {
                        sb.Append(" SP)");
                    }
                }

                desc = desc.Replace("[P1]", sb.ToString());
            }

            return desc;
        }

        /// <summary>
        /// Shape is 'Type(Grade)', with both parts tinted by the relic's grade.
        /// </summary>
        public override string GetTooltipInfo()
        {
            string tool = GetGradeForLog(_spec.EquipTypeStr);
            tool = CorgiString.Format("{0}({1})", tool, GetGradeForLog(_spec.EquipGradeStr));
            return tool;
        }

        /// <summary>
        /// Wraps text in the BBCode color tag for the relic's grade; grades other than the five
        /// listed come back unchanged.
        /// </summary>
        private string GetGradeForLog(string inputStr)
        {
            string ouputStr = inputStr;

            if (this.EquipGrade == EquipGrade.Common)
            {
                ouputStr = CorgiColor.BBC_COLOR_WHITE + ouputStr + CorgiColor.BBC_COLOR_END;
            }
            else if (this.EquipGrade == EquipGrade.Rare)
            {
                ouputStr = CorgiColor.BBC_COLOR_GREEN + ouputStr + CorgiColor.BBC_COLOR_END;
            }
            else if (this.EquipGrade == EquipGrade.Epic)
            {
                ouputStr = CorgiColor.BBC_COLOR_BLUE + ouputStr + CorgiColor.BBC_COLOR_END;
            }
            else if (this.EquipGrade == EquipGrade.Fabled)
            {
                ouputStr = CorgiColor.BBC_COLOR_PURPLE + ouputStr + CorgiColor.BBC_COLOR_END;
            }
            else if (this.EquipGrade == EquipGrade.Legendary)
            {
                ouputStr = CorgiColor.BBC_COLOR_MUSTARD + ouputStr + CorgiColor.BBC_COLOR_END;
            }

            return ouputStr;
        }
    }
}
