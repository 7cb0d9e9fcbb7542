/*
 * Holds one character's skill books as loaded from server records. Load replaces the whole list,
 * while the Update methods add one book or reload one in place by id. Lookups scan the list in
 * order and return the first match by id, item code or base skill code.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class SkillBookInventory
    {
        public string characterId;

        private List<SkillBook> _skillBookList = new List<SkillBook>();

        public List<SkillBook> SkillBookList { get { return _skillBookList; } }
        
        public SkillBookInventory() { }

        /// <summary>
        /// Clears the list before loading. The first record that fails to load stops the pass and
        /// returns false, keeping the books loaded before it.
        /// </summary>
        public bool Load(JSONObject json)
        {
            characterId = CorgiJson.ParseString(json, "characterId");
            _skillBookList.Clear();

            foreach (JSONObject j in CorgiJson.ParseArray(json, "skillBook"))
            {
                SkillBook skillBook = new SkillBook();
                if (skillBook.Load(j) == false) return false;

                _skillBookList.Add(skillBook);
            }

            return true;
        }
        
        /// <summary>
        /// Returns the added book, or null without touching the list when its record fails to load.
        /// </summary>
        public SkillBook UpdateAddSkillBook(JSONObject json)
        {
            SkillBook newSkillBook = new SkillBook();

            if (newSkillBook.Load(json) == false) return null;

            _skillBookList.Add(newSkillBook);

            return newSkillBook;
        }

        /// <summary>
        /// Reloads the existing object, so references held elsewhere see the new values; null when
        /// the id is unknown or the reload fails.
        /// </summary>
        public SkillBook UpdateChangeSkillBook(JSONObject json)
        {
            string skillBookId = CorgiJson.ParseString(json, "skillBookId");

            SkillBook updateSkillBook = GetSkillBook(skillBookId);
            if (updateSkillBook == null) return null;

            bool ret = updateSkillBook.Load(json);

            if (ret == false) return null;

            return updateSkillBook;
        }

        public SkillBook GetSkillBook(string id)
        {
            foreach (var iterator in _skillBookList)
            {
                if (iterator.Id == id) return iterator;
            }
            return null;
        }

        public SkillBook GetSkillBook(long code)
        {
            foreach (var iterator in _skillBookList)
            {
                if (iterator.Code == code) return iterator;
            }
            return null;
        }

        public SkillBook GetSkillBookByBaseSkill(long baseCode)
        {
            foreach (var iterator in _skillBookList)
            {
                if (iterator.BaseSkillCode == baseCode) return iterator;
            }
            return null;
        }

        /// <summary>
        /// Counts books whose grade number is at or above the given grade's number.
        /// </summary>
        public int GetLearnSkillCount(SkillGradeType skillGrade)
        {
            int count = 0;
            foreach (var iterator in _skillBookList)
            {
                if (iterator.SkillGrade >= (int)skillGrade)
                    count++;
            }
            return count;
        }
    }
}
