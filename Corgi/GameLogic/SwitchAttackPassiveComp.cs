/*
 * Temporarily replaces the owner's attack. Load builds an Attack from spec param2. OnEnter swaps
 * it in and remembers the previous attack in _savedAttack, and both OnBreak and OnExit put that
 * attack back. A null _savedAttack means there is nothing to restore.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    /**
    * 공격 스킬 전환 패시브
    * @brief 네이밍 주의
    */
    [Serializable]
    public class SwitchAttackPassiveComp : PassiveSkillComp
    {
        long _attackCode = 0;
        Attack _cachedAttack = null;
        Attack _savedAttack = null;

        public SwitchAttackPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {

        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, this.OnEnter);
            _eventManager.Register(CombatEventType.OnBreak, this.OnExit);
            _eventManager.Register(CombatEventType.OnExit, this.OnExit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            // 전환할 공격 스킬을 미리 생성해 둔다.
            _attackCode = (long)_spec.param2;
            Attack attack = new Attack(this.Owner);
            // Load fails when the replacement attack cannot be initialised from the code.
            if (attack == null || !attack.InitObject(_attackCode))
            {
                return false;
            }

            _cachedAttack = attack;

            return true;
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {

            // 스킬 스위치
            Attack attack = Owner.Attack; // 현재 공격스킬
            // With no current attack nothing is switched and _savedAttack stays null, so the later
            // exit does nothing.
            if (attack == null)
            {
                return false; // 공격스킬 없으면 -_-
            }

            Owner.SwitchAttack(_cachedAttack);
            _savedAttack = attack;

            return false;
        }

        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {

            // 스킬 스위치
            if (_savedAttack == null)
            {
                return false;
            }

            Owner.SwitchAttack(_savedAttack);
            // Cleared after restoring so that whichever of OnBreak or OnExit comes second does
            // nothing.
            _savedAttack = null;
            return false;
        }

        protected override string GetPassiveSCT(string key)
        {
            if (!this.SCTVisible || key == null)
            {
                return null;
            }

            string sctStr = CorgiStaticStringData.Instance.GetString(LangStringType.SCT, key);
            if (sctStr == null)
            {
                return null;
            }

            // The actor's name follows the text, and the result is always green whatever
            // SCTPositive says.
            sctStr = CorgiString.Format("{0}{1}{2}", sctStr, " - ", _skillInst.SkillActor.Name);

            sctStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_GREEN, sctStr, CorgiColor.BBC_COLOR_END);

            return sctStr;
        }

        public override string GetSCTKey()
        {
            return "SwitchAttack";
        }
    }
}
