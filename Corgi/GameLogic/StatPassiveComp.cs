/*
 * Stat-changing passive: spec param0 names the stat, param1 how it changes, and param2 a per-stack
 * percentage for the power-based modes. GetStatValue adds the level-scaled absolute and percent
 * bonuses times the stack count, caching them between calls until ResetTemp. GetStatPostValue then
 * adds a share of the owner's attack or spell power for the percent-of-power modes. OnEnter turns
 * an AtkOrSpell stat into whichever power is higher at that moment.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    /**
     * 스텟 강화 패시브
     */
    [Serializable]
    public class StatPassiveComp : PassiveSkillComp
    {
        private StatType _statType;
        private StatChangeType _statChangeType;
        /// <summary>
        /// -1 marks a value not yet computed; ResetTemp restores it so the next GetStatValue
        /// recomputes.
        /// </summary>
        private float _baseAbsolute = -1.0f;
        private float _basePercent = -1.0f;


        public StatPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public StatType StatType
        {
            get { return _statType; }
        }

        public StatChangeType StatChangeType
        {
            get { return _statChangeType; }
        }

        public int StatValue
        {
            // param2 is truncated to int before stacking, e.g. 5 with 3 stacks gives 15.
            get { return (int)_spec.param2 * this.StackCount; }
        }

        public override void ResetTemp()
        {
            _baseAbsolute = -1.0f;
            _basePercent = -1.0f;
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, this.OnEnter);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _statType = (StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), _spec.param0);
            _statChangeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param1);

            return true;
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // AtkPow, SpellPow로 타입 변경
            if(_statType == StatType.AtkOrSpell)
            {
                // Ties go to AttackPower. The choice is written into _statType, so later stat
                // checks and the SCT key use the resolved stat.
                if(_owner.AttackPower >= _owner.SpellPower)
                {
                    this._statType = StatType.AttackPower;
                }
                else
                {
                    this._statType = StatType.SpellPower;
                }
            }

            return false;
        }

        public override bool GetStatValue(UnitStat unitStat, ref int absValue, ref float percentValue)
        {
            if (unitStat == null)
            {
                return false;
            }

            if (!unitStat.IsMyStat(_statType))
            {
                return false;
            }

            // AttackPowerPercent adds nothing in this pass; its value comes from GetStatPostValue.
            // SpellPowerPercent is not excluded here and still adds the base values.
            if (this.StatChangeType == StatChangeType.AttackPowerPercent)
            {
                return true;
            }

            // -1 checks reuse the cached values, so BaseAbsolute and BasePercent are evaluated
            // once until ResetTemp.
            if (_baseAbsolute == -1.0f) _baseAbsolute = this.BaseAbsolute;
            if (_basePercent == -1.0f) _basePercent = this.BasePercent;

            // The int cast applies before multiplying, so 2.7 with 3 stacks gives 2 × 3 = 6.
            absValue += (int)_baseAbsolute * this.StackCount;
            percentValue += this._basePercent * this.StackCount;
            return true;
        }

        public override bool GetStatPostValue(UnitStat unitStat, ref int absValue)
        {
            if (!unitStat.IsMyStat(_statType))
            {
                return false;
            }

            if(this.StatChangeType == StatChangeType.AttackPowerPercent)
            {
                // Percentage of the owner's current power, e.g. attack power 200 and StatValue 15
                // add 30.
                absValue += (int)((float)unitStat.Owner.GetStat(StatType.AttackPower) * StatValue / 100.0f);
            }
            else if(this.StatChangeType == StatChangeType.SpellPowerPercent)
            {
                absValue += (int)((float)unitStat.Owner.GetStat(StatType.SpellPower) * StatValue / 100.0f);
            }

            return true;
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

            if (this.SCTPositive)
            {
                // A "+" or "-" is appended after the text, inside the colour tags.
                sctStr = CorgiString.Format("{0}{1}{2}{3}", CorgiColor.BBC_COLOR_GREEN, sctStr, "+", CorgiColor.BBC_COLOR_END);
            }
            else
            {
                sctStr = CorgiString.Format("{0}{1}{2}{3}", CorgiColor.BBC_COLOR_SCARLET, sctStr, "-", CorgiColor.BBC_COLOR_END);
            }

            return sctStr;
        }

        public override string GetSCTKey()
        {
            // Uses the current _statType, so after OnEnter resolution the key names AttackPower or
            // SpellPower.
            string key = CorgiString.Format("Stat_{0}", _statType);
            return key;
        }
    }
}
