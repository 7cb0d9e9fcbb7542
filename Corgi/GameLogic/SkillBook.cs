/*
 * Models one skill book owned by a character, or a sample built only from a code and level. Both
 * load paths store the raw fields, fetch the skill spec by item code and then call LoadExpTable.
 * LoadExpTable uses the matching scroll's max level and experience table to turn the stored total
 * experience into progress within the current level. Most read-only properties forward to the
 * spec, so they need a successful load first. Blank books are placeholder slots whose lock state
 * follows the owning character's level, and tooltip helpers render name, type, grade and
 * level-scaled description text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class SkillBook
    {
        private JSONObject _saveData;

        private bool _isNew = false;
        private string _skillBookId;
        private string _userId;
        private string _characterId;
        private long _itemBaseCode;
        private long _itemCode;
        /// <summary>
        /// Total experience stacked over all levels, as saved; _curExp holds the part within the
        /// current level.
        /// </summary>
        private int _exp;
        private int _level;
        private int _curExp;
        /// <summary>
        /// Experience span of the current level after LoadExpTable; 0 past the table's end.
        /// </summary>
        private int _maxExp;
        private int _maxLevel;
        private int _premium;
        private SpecSkillInfo _spec;

        #region FIELD_ACCESSOR
        public JSONObject SaveData { get { return _saveData; } }
        public long Code { get { return _itemCode; } }
        /// <summary>
        /// A blank book reports level 0 whatever level it was saved with.
        /// </summary>
        public int Level { get { return IsBlank ? 0 : _level; } }
        public int CurExp { get { return _curExp; } set { _curExp = value; } }
        public int StackedExp { get { return _exp; } }
        public int MaxExp { get { return _maxExp; } }
        public int MaxLevel { get { return _maxLevel; } }
        public string Id { get { return _skillBookId; } }
        public string CharacterId { get { return _characterId; } }
        public string Name { get { return _spec.name; } }
        public string GradeName { get { return _spec.GradeStr; } }
        public SkillType SkillType { get { return _spec.skillType; } }
        public SkillSchoolType School { get { return _spec.school; } }
        public string IconName { get { return GetIconName(0); } }
		public long BaseSkillCode { get { return _spec.baseSkillCode; } }
        public int SkillGrade { get { return _spec.skillLevel; } }
        public int CoolTime { get { return _spec.coolTime; } }
        public int PowerCost { get { return _spec.powerCost; } }
        public bool ActionWaste { get { return _spec.actionWaste; } }
        public List<CharacterType> EnableCharacter { get { return _spec.enableChar; } }
        /// <summary>
        /// Uses Level, which is 0 for blank books, while IsLevelMax compares the raw saved level
        /// using &gt;=.
        /// </summary>
        public bool IsMaxLevel { get { if (Level == MaxLevel) return true; return false; } }
        /// <summary>
        /// Only Master-grade books count as able to awaken; an Awaken-grade book is IsAwake
        /// instead.
        /// </summary>
        public bool IsPossibleAwake { get { if (_spec.skillLevel == (int)SkillGradeType.Master) return true; return false; } }
        public bool IsAwake { get { if (_spec.skillLevel == (int)SkillGradeType.Awaken) return true; return false; } }
        public bool IsGradeMax { get { if (_spec.skillLevel >= (int)SkillGradeType.Master) return true; return false; } }
        public bool IsExpMax { get { if (_maxExp <= _curExp) return true; return false; } }
        public bool IsLevelMax { get { if (_level >= _maxLevel) return true; return false; } }
        public bool IsBlank { get { return (_spec.activateType == ActionActivateType.Blank5 || _spec.activateType == ActionActivateType.Blank10) ? true : false; } }
        /// <summary>
        /// Passes owner level 0, so a blank book with no matching player character counts as
        /// locked.
        /// </summary>
        public bool IsLocked { get { return CheckLockCondtion(0) ? true : false; } }
        public int Premium { get { return _premium; } }
        public bool IsNew { get { return _isNew; } set { _isNew = value; } }
        #endregion

        public SkillBook() { }

        /// <summary>
        /// Loads a saved record. premium is overwritten only when the key is present, so a reload
        /// without it keeps the previous value. Returns false when no skill spec exists for
        /// itemCode, after the other fields have already been replaced.
        /// </summary>
        public bool Load(JSONObject json)
        {
            _saveData = json;

            _skillBookId = CorgiJson.ParseString(json, "skillBookId");
            _userId = CorgiJson.ParseString(json, "userId");
            _characterId = CorgiJson.ParseString(json, "characterId");
            _itemBaseCode = CorgiJson.ParseLong(json, "itemBaseCode");
            _itemCode = CorgiJson.ParseLong(json, "itemCode");
            _exp = CorgiJson.ParseInt(json, "exp");
            _level = CorgiJson.ParseInt(json, "level");
            if (CorgiJson.IsValid(json, "premium")) _premium = CorgiJson.ParseInt(json, "premium");

            SpecSkillInfo data = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", _itemCode) as SpecSkillInfo;
            if (data == null) return false;

            _spec = data;
            LoadExpTable();

            return true;
        }

        /// <summary>
        /// Turns cumulative thresholds into per-level figures. The entry at the current level gives
        /// the top, and the entry one level below is subtracted from both values. For level 3, with
        /// thresholds of 120 at level 2 and 300 at level 3 and 150 stacked, MaxExp becomes 180 and
        /// CurExp 30. Levels 0 and 1 keep the raw values, and a missing lower entry leaves them
        /// cumulative. Without scroll data nothing changes, max level included.
        /// </summary>
        public void LoadExpTable()
        {
            SpecSkillScrollInfo sbScrollData = CorgiLogicHelper.GetSpecSkillScrollInfo(_itemCode);
            if (sbScrollData == null) return;

            _maxLevel = sbScrollData.maxSkillLevel;
            string skillExpTable = sbScrollData.skillExpTable;

            SpecSkillExpInfo sbExpMaxInfo = CorgiLogicHelper.GetSkillBookExpInfo(skillExpTable, _level);
            if (sbExpMaxInfo != null)
            {
                _maxExp = sbExpMaxInfo.exp;
                _curExp = _exp;

                if (_level <= 1) return;
            }
            else
            {
                // Past the table's end, as at max level, nothing is left to fill: 0 of 0, as on a
                // new book, not the values of the level loaded before.
                _maxExp = 0;
                _curExp = 0;
                return;
            }

            SpecSkillExpInfo sbExpMinInfo = CorgiLogicHelper.GetSkillBookExpInfo(skillExpTable, _level - 1);
            if (sbExpMinInfo != null)
            {
                _maxExp -= sbExpMinInfo.exp;
                _curExp -= sbExpMinInfo.exp;
            }
        }

        /// <summary>
        /// Returns the cost on the exp-table entry for the current level, or -1 when the scroll
        /// data or that entry is missing.
        /// </summary>
        public int GetEnhanceCost()
        {
            SpecSkillScrollInfo sbScrollData = CorgiLogicHelper.GetSpecSkillScrollInfo(_itemCode);
            if (sbScrollData == null) return -1;

            string skillExpTable = sbScrollData.skillExpTable;

            SpecSkillExpInfo sbExpMaxInfo = CorgiLogicHelper.GetSkillBookExpInfo(skillExpTable, _level);
            if (sbExpMaxInfo == null) return -1;

            return sbExpMaxInfo.cost;
        }

        //for Sample
        public bool Load(long code, int level, int premium)
        {
            // Sample load from a code and level. Ids, character and stacked experience keep their
            // current values, so LoadExpTable works from whatever _exp holds.
            _itemCode = code;
            
            _level = level;
            _premium = premium;

            SpecSkillInfo data = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", code) as SpecSkillInfo;
            if (data == null) return false;

            _spec = data;
            LoadExpTable();

            return true;
        }
        
        //for Sample
        public bool LoadSampleExp(long code, int stackedExp, int curExp, int premium)
        {
            // Derives the level from total experience, loads at that level, then sets CurExp
            // directly. This order is needed because LoadExpTable inside Load recomputes _curExp.
            int level = CorgiLogicHelper.GetSampleSkillLevelByExp(code, stackedExp);
            if (Load(code, level, premium) == false) return false;

            _curExp = curExp;

            return true;
        }

        /// <summary>
        /// An unlocked blank book shows the shared unlocked-blank icon; a locked blank book and any
        /// other book show the spec's icon.
        /// </summary>
        public string GetIconName(int ownerCharacterLevel)
        {
            if (IsBlank && !CheckLockCondtion(ownerCharacterLevel))
            {
                return CorgiConst.ICON_UNLOCKED_BLANK_SKILL;
            }
            else
            {
                return _spec.iconName;
            }
        }

        /// <summary>
        /// True only for a blank book below its unlock level: 5 for Blank5, 10 for Blank10. The
        /// level of the player's character with _characterId is used when that character is found,
        /// and ownerCharacterLevel only otherwise. For example, a Blank10 book with no character
        /// and owner level 7 is locked, while with 12 it is not.
        /// </summary>
        public bool CheckLockCondtion(int ownerCharacterLevel)
        {
            if (IsBlank)
            {
                CharacterItem character = Singleton<Player>.Instance.GetCharacter(_characterId);
                if (character != null)
                {
                    if (_spec.activateType == ActionActivateType.Blank5 && character.Level < 5)
                    {
                        return true;
                    }
                    if (_spec.activateType == ActionActivateType.Blank10 && character.Level < 10)
                    {
                        return true;
                    }
                }
                else
                {
                    if (_spec.activateType == ActionActivateType.Blank5 && ownerCharacterLevel < 5)
                    {
                        return true;
                    }
                    if (_spec.activateType == ActionActivateType.Blank10 && ownerCharacterLevel < 10)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public string GetTooltipTitle()
        {
            // Name colored by grade, with ' Lv. n' appended only when the saved level is above 0.
            return GameDataString.GetNameByGrade(SkillGrade, Name) + (_level > 0 ? " Lv. " + _level.ToString() : string.Empty);
        }

        public string GetTooltipInfo()
        {
            string tool = string.Empty;
            // Both the type and school strings, each followed by two spaces, need a set skill type
            // and school. Otherwise the localized 'Passive' text stands alone.
            if (_spec.skillType != SkillType.None && _spec.school != SkillSchoolType.None)
            {
                tool += _spec.SkillTypeStr + "  ";
                tool += _spec.SchoolStr + "  ";
            }
            else
            {
                tool += GameDataString.GetString("Passive");
            }

            return tool;
        }

        public string GetTooltipGradeName()
        {
            // Negative grades give an empty string.
            if (SkillGrade < 0) return string.Empty;

            return GameDataString.GetNameByGrade(SkillGrade, _spec.GradeStr);
        }

        /// <summary>
        /// Fills [P0] and [P1] in the localized description for this book's code. Each value is the
        /// first parameter plus the second times Level, truncated to int: with 10 and 2 at level 3
        /// it shows 16, and a blank book shows only the base. A positive third parameter appends '
        /// (+', that value, then ' AP)' for attack power or ' SP)' otherwise.
        /// </summary>
        public string GetTooltipDesc()
        {
            SpecLangSkillInfo langInfo = Singleton<CorgiStaticStringData>.Instance.GetSpec(LangStringType.skillInfo, "desc", Code, -1) as SpecLangSkillInfo;
            if (langInfo == null)
            {
                return "Invalid Skill Desc";
            }

            string desc = langInfo.text;

            StringBuilder sb = new StringBuilder(50);
            if (langInfo.p0 != null && langInfo.p0.Count == 3)
            {
                int value = (int)(langInfo.p0[0] + langInfo.p0[1] * Level);
                sb.Append(value.ToString());

                if (langInfo.p0[2] > 0)
                {
                    sb.Append(" (+");
                    sb.Append(langInfo.p0[2]);

                    if (langInfo.statType0 == StatType.AttackPower)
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
                int value = (int)(langInfo.p1[0] + langInfo.p1[1] * Level);
                // A fresh builder keeps the [P0] text out of the [P1] value.
                sb = new StringBuilder(50);
                sb.Append(value.ToString());

                if(langInfo.p1[2] > 0)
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
        /// Lists up to four non-None character names, each followed by two spaces and tinted
        /// mustard. None entries are skipped without counting toward the four, and a null list
        /// gives null.
        /// </summary>
        private string GetEnableCharacter()
        {
            if (_spec.enableChar != null)
            {
                string enableChar = string.Empty;
                int count = 0;
                foreach (CharacterType type in _spec.enableChar)
                {
                    if (count >= 4) break;
                    if (type == CharacterType.None) continue;

                    enableChar += CharacterItem.GetCharName(type) + "  ";
                    count++;
                }

                return CorgiColor.BBC_COLOR_MUSTARD + enableChar + CorgiColor.BBC_COLOR_END;
            }

            return null;
        }
    }
}
