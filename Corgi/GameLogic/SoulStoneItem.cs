/*
 * Soul stone inventory item with a level and an optional bound trinket, backed by a
 * "soulStoneInfo" spec that lists required levels and skill codes in parallel. Load(JSONObject)
 * keeps the raw save object and reads the level and trinket before the base load attaches the
 * spec. LoadSoulStone instead sets the level directly and loads only the spec, leaving save data
 * and trinket untouched. The tooltip treats entry 0 of the skill list as the main skill, with
 * numbers scaled by level, and lists the other entries as level unlocks, highlighted once CurLevel
 * reaches them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{

    public class SoulStoneItem : InventoryItem<SpecSoulStoneInfo>
    {
        private JSONObject _saveData;

        private string _bindTrinket;

        private int _curLevel;

        public SoulStoneItem()
        {
            _itemType = InventoryItemType.SoulStone;
        }

        public JSONObject SaveData
        {
            get
            {
                return _saveData;
            }
        }

        public override string Name
        {
            get
            {
                return _spec.name;
            }
        }

        public override string Desc
        {
            get
            {
                return _spec.desc;
            }
        }

        public override string IconName
        {
            get
            {
                return _spec.iconName;
            }
        }

        public override string Info
        {
            get
            {
                return Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.itemInfo, _itemType.ToString());
            }
        }

        public string BindTrinket
        {
            get
            {
                return _bindTrinket;
            }
        }

        public int CurLevel
        {
            get
            {
                return _curLevel;
            }
        }

        public List<int> RequireLevelList
        {
            get
            {
                return _spec.reqLevelList;
            }
        }

        public List<long> RequireSkillList
        {
            get
            {
                return _spec.reqSkillList;
            }
        }

        override public bool Load(JSONObject json)
        {
            // The JSON object reference is stored as is and exposed through SaveData.
            _saveData = json;
            if (CorgiJson.IsValidInt(json, "level"))
            {
                _curLevel = CorgiJson.ParseInt(json, "level");
            }

            if (CorgiJson.IsValidString(json, "trinket"))
            {
                _bindTrinket = CorgiJson.ParseString(json, "trinket");
            }        

            return base.Load(json);
        }

        override public bool Load(long code)
        {
            if (code <= 0)
            {
                DebugUtils.Assert(false);
                return false;
            }
            SpecSoulStoneInfo spec = (SpecSoulStoneInfo)Singleton<CorgiStaticData>.Instance.GetData("soulStoneInfo", code);
            if (spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }
            // The code is stored so Code reports it even after LoadSoulStone, which bypasses the
            // JSON path.
            _code = code;
            _spec = spec;
            return true;
        }

        public bool LoadSoulStone(long code, int level)
        {
            // The level is set before loading, so it is kept even when Load fails and returns
            // false.
            _curLevel = level;
            return Load(code);
        }

        override public bool InitState()
        {
            return true;
        }

        public string GetTooltipDesc(int passiveSkillIndex, int level)
        {
            // passiveSkillIndex must be within reqSkillList; otherwise the List indexer throws
            // ArgumentOutOfRangeException.
            long skillCode = _spec.reqSkillList[passiveSkillIndex];
            SpecLangSkillInfo specLangSkill = (SpecLangSkillInfo)Singleton<CorgiStaticStringData>.Instance
                .GetSpec(LangStringType.skillInfo, "desc", skillCode, -1);

            if (specLangSkill == null)
            {
                return "Invalid Skill Desc";
            }
            string text = specLangSkill.text;
            StringBuilder sb = new StringBuilder(50);
            // A parameter list is used only when it holds exactly three values: base, per-level
            // increase, and a bonus shown in brackets. Example: p0 = [10, 5, 20] at level 3 gives
            // 10 + 5 * 3 = 25, so [P0] becomes "25 (+20 AP)" when statType0 is AttackPower and "25
            // (+20 SP)" otherwise.
            if (specLangSkill.p0 != null && specLangSkill.p0.Count == 3)
            {
                // The cast to int drops any fractional part of the computed value.
                int p0 = (int)(specLangSkill.p0[0] + specLangSkill.p0[1] * level);

                sb.Append(p0);
                if (specLangSkill.p0[2] > 0)
                {
                    sb.Append(" (+");
                    sb.Append(specLangSkill.p0[2]);
                    if (specLangSkill.statType0 == StatType.AttackPower)
                    {
                        sb.Append(" AP)");
                    }
                    else
                    {
                        sb.Append(" SP)");
                    }
                }
                text = text.Replace("[P0]", sb.ToString());
            }

            if (specLangSkill.p1 != null && specLangSkill.p1.Count == 3)
            {
                int p1 = (int)(specLangSkill.p1[0] + specLangSkill.p1[1] * level);
                // A fresh builder keeps the [P1] text from including the [P0] text.
                sb = new StringBuilder(50);
                sb.Append(p1);
                if (specLangSkill.p1[2] > 0)
                {
                    sb.Append(" (+");
                    sb.Append(specLangSkill.p1[2]);
                    if (specLangSkill.statType0 == StatType.AttackPower)
                    {
                        sb.Append(" AP)");
                    }
                    else
                    {
                        sb.Append(" SP)");
                    }
                }
                text = text.Replace("[P1]", sb.ToString());
            }

            return text;
        }

        public string GetTooltipDesc()
        {
            string info = string.Empty;
            List<int> levelList = RequireLevelList;
            List<long> skillList = RequireSkillList;
            // Entry 0 is the stone's main skill, described at the current level, so the skill list
            // must hold at least one entry.
            info = GetTooltipDesc(0, CurLevel);
            info += "\n";
            info += "\n";
            for (int i = 1; i < skillList.Count; i++)
            {
                long skillCode = skillList[i];
                SpecSkillInfo spec = CorgiLogicHelper.GetSpecSkillInfo(skillCode);
                // Entries whose skill spec cannot be found are skipped and add no text.
                if (spec == null)
                {
                    continue;
                }

                // The required level comes from the parallel list at the same index, so
                // reqLevelList must be at least as long as reqSkillList.
                int level = RequireLevelList[i];

                string frontText = GameDataString.GetString("soulStoneLvFront");
                string lvFront = CorgiString.Format(frontText, level);
                // Example: with CurLevel 5 and required levels [0, 3, 7], entry 1 is yellow and
                // entry 2 is light grey.
                if (CurLevel >= level)
                {
                    info += CorgiString.Format("{0}{1} {2}",
                        CorgiColor.BBC_COLOR_YELLOW, lvFront,  spec.desc);
                }
                else
                {
                    info += CorgiString.Format("{0}{1} {2}",
                        CorgiColor.BBC_COLOR_LIGHT_GREY, lvFront, spec.desc);
                }

                info += "\n";
                info += "\n";
            }

            return info;
        }
    }

}
