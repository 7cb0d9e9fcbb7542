/*
 * Skill scroll inventory item whose spec comes from the "skillScrollInfo" table. The spec gives
 * the taught skill's base code, type, school, grade, experience table and the character types
 * allowed to use it. Load(JSONObject) reads the creation time and premium value and then hands off
 * to the base load, which calls Load(long) to attach the spec. CheckSkillLearnStatus compares the
 * scroll with a character's matching skill book and stores the result in SkillLearnStatusType, and
 * the tooltip methods format grade-coloured names and descriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Corgi.Spec;
using Corgi;

namespace Corgi.GameLogic
{

    public class SkillItem : InventoryItem<SpecSkillScrollInfo>
    {
        /// <summary>
        /// Creation time as a DateTime, kept in addition to the base's tick value read from the
        /// same "ct" field.
        /// </summary>
        private DateTime        _ct;
        /// <summary>
        /// Premium value from the save data; it stays 0 for a new instance when the field is absent
        /// and is compared with the skill book's premium in CheckSkillLearnStatus.
        /// </summary>
        private int             _premium;

        public SkillItem(): base()
        {
            _itemType = InventoryItemType.Skill;            
        }
       
        public override string Name
        {
            get 
            {
                return _spec.name;
            }
        }

        public override string IconName
        {
            get
            {
                return _spec.iconName;
            }
        }

        public override string Desc
        {
            get 
            {
                return _spec.desc;
            }
        }

        public int Premium
        {
            get
            {
                return _premium;
            }
        }

        public long BaseSkillCode
        {
            get
            {
                return _spec.baseSkillCode;
            }
        }

        public SkillType SkillType
        {
            get
            {
                return _spec.skillType;
            }
        }

        public SkillSchoolType SchoolType
        {
            get
            {
                return _spec.school;
            }
        }

        public int SkillGrade
        {
            get
            {
                return _spec.skillGrade;
            }
        }

        public string ExpTable
        {
            get
            {
                return _spec.skillExpTable;
            }
        }

        public SkillLearnStatusType SkillLearnStatusType { get; set; }

        public int SellingPrice
        {
            get
            {
                return _spec.sellingPrice;
            }
        }

        public List<CharacterType> EnableCharList
        {
            get
            {
                return _spec.enableChar;
            }
        }

        public bool CanEquip(CharacterItem character)
        {
            if (character == null)
            {
                return false;
            }

            // Returns true on the first entry that is CharacterType.All or equals the character's
            // type; an empty list lets no character equip.
            foreach (CharacterType charType in _spec.enableChar)
            {
                if (charType == CharacterType.All || charType == character.CharType)
                {
                    return true;
                }
            }

            return false;
        }
        
        override public bool Load(JSONObject json)
        {
            if (CorgiJson.IsValid(json, "ct"))
            {
                string str = CorgiJson.ParseString(json, "ct");
                _ct = DateTime.Parse(str);
            }
            else
            {
                // Without a "ct" field the time is reset to DateTime.MinValue rather than keeping
                // an earlier value.
                _ct = default(DateTime);
            }
            if (CorgiJson.IsValid(json, "premium"))
            {
                _premium = CorgiJson.ParseInt(json, "premium");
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

            SpecSkillScrollInfo spec = (SpecSkillScrollInfo)Singleton<CorgiStaticData>.Instance.GetData("skillScrollInfo", code);
            if (spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }
            // Only the spec is stored; _code comes from the base JSON Load that runs before this
            // call.
            _spec = spec;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }


        public override string GetTooltipTitle()
        {
            return GameDataString.GetNameByGrade(SkillGrade, Name);
        }

        public override string GetTooltipInfo()
        {
            // Skill type text and school text, each followed by two spaces, including after the
            // school.
            string info = _spec.SkillTypeStr + "  ";

            info += _spec.SchoolStr + "  ";

            return info;
        }

        public string GetTooltipGradeName()
        {
            return GameDataString.GetNameByGrade(SkillGrade, _spec.GradeStr);
        }

        public override string GetTooltipDesc()
        {
            // A header built from the "TooltipSkillScrollDesc" template with the name and grade
            // text, then a blank line, then the spec description.
            string info = CorgiString.Format(GameDataString.GetString("TooltipSkillScrollDesc"),
                Name, _spec.GradeStr);

            string desc = Desc;
            info += "\n\n";
            info += desc;
            return info; ;
        }

        public void CheckSkillLearnStatus(CharacterItem charItem)
        {
            // charItem must be non-null; the book is found by the scroll's base skill code.
            SkillBook book = charItem.FindSkillBookByBaseSkill(BaseSkillCode);
            if (book != null)
            {
                // Example: book grade 3 and scroll grade 2 with equal premium gives HighLevel;
                // equal grades and equal premium give LowerLevel; a higher scroll grade or a
                // premium mismatch gives SameLevel.
                if (SkillGrade < book.SkillGrade && Premium == book.Premium)
                {
                    SkillLearnStatusType = SkillLearnStatusType.HighLevel;
                }
                else if (SkillGrade == book.SkillGrade && Premium == book.Premium)
                {
                    SkillLearnStatusType = SkillLearnStatusType.LowerLevel;
                }
                else
                {
                    SkillLearnStatusType = SkillLearnStatusType.SameLevel;
                }

                // A book with premium 1 overrides the grade comparison and always yields
                // LowerLevel.
                if (book.Premium == 1)
                {
                    SkillLearnStatusType = SkillLearnStatusType.LowerLevel;
                }
            }
            else
            {
                SkillLearnStatusType = SkillLearnStatusType.NotLearn;
            }
        }
    }

}
