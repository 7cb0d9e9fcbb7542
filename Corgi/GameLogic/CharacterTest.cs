/*
 * Represents a character that reports itself as a test unit and exposes four test flags that can
 * be set independently. It can also swap one of its skills or its relic skill while running. Each
 * swap builds the new skill through SkillFactory, removes the old skill from the event manager and
 * registers the new one, so the skill slot and the event registrations stay matched.
 */
using System;
using ProtoBuf;
using Corgi.Spec;
using Corgi.Protocol;
namespace Corgi.GameLogic
{
	[Serializable]
    public class CharacterTest : Character
    {
        public CharacterTest(CharacterItem item) 
            : base(item)
        {
        }
        
        public override bool IsTest { get { return true; } }
        
        private bool _isTestActiveDead;
        public override bool IsTestActiveDead { get {return this._isTestActiveDead; } set {this._isTestActiveDead = value; } }
        
        private bool _isTestActivePowerCost;
        public override bool IsTestActivePowerCost { get {return this._isTestActivePowerCost; } set {this._isTestActivePowerCost = value; } }
    
        private bool _isTestActiveCoolDown;
        public override bool IsTestActiveCoolDown { get {return this._isTestActiveCoolDown; } set {this._isTestActiveCoolDown = value; } }
        
        private bool _isTestPlayMode;
        public override bool IsTestPlayMode { get {return this._isTestPlayMode; } set {this._isTestPlayMode = value; } }

        /// <summary>
        /// Only slots 2 and 3 can be replaced: index 1 or 4 returns false and changes nothing. If
        /// the character has no book for the code, a new SkillBook is loaded with arguments 1 and
        /// 0. A failure there, or a null from SkillFactory, returns false and keeps the current
        /// skill in place.
        /// </summary>
        public bool ChangeSkill(int index, long code)
        {
            if (index < 2 || index >= 4) 
                return false;

            var book = this.CharacterItem.FindSkillBook(code);
            if (book == null)
            {
                book = new SkillBook();
                if (book.Load(code, 1, 0) == false)
                    return false;
            }

            var skill = SkillFactory.Create(code, this, book, null);
            if (skill == null)
                return false;

            // The old skill is unregistered before the slot is overwritten, so it stops receiving
            // events that would otherwise still reach it.
            if(_skills[index] != null)
                this._eventManager.UnRegisterChild(_skills[index]);

            skill.ActionIndex = index;
            _skills[index] = skill;
            this._eventManager.RegisterChild(skill);

            return true;
        }

        /// <summary>
        /// Fails when the character has no relic item. The skill is built with no book and with the
        /// relic item, then stored at the RelicSkill index.
        /// </summary>
        public bool ChangeRelic(long code)
        {
            var relic = this.CharacterItem.RelicItem;
            if (relic == null)
                return false;

            // RelicSkill 생성
            var skill = SkillFactory.Create(code, this, null, relic);
            if (skill == null)
                return false;

            if(this._relicSkill != null)
                this._eventManager.UnRegisterChild(_relicSkill);
            
            skill.ActionIndex = (int)UnitSkillIndex.RelicSkill;
            this._relicSkill = skill;
            this._eventManager.RegisterChild(skill);

            return true;
        }
    }
}
