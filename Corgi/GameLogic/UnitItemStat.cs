/*
 * Computes one stat for a unit item. InitStat reloads the original stat, the enhancement level and
 * the equipment bonus from the owner. OnUpdateStat combines these into _charStat: the original
 * plus equipment, scaled by the grade percent, plus a configured amount per enhancement level.
 * GetStaticStat returns _charStat capped for the two regen types. UpdatedDir and OnUpdateStatPost
 * are virtual hooks that only do something in a subclass.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class UnitItemStat
    {
        private IUnitItem _owner = null;

        protected StatType _statType;

        protected int _charStat = 0;         // 기본 능력치 강화레벨을 적용한 스텟
        protected int _charMidStat = 0;
        protected int _charFinalStat = 0;
        protected int _charEnhance = 0;      // 캐릭터에 적용된 강화레벨

        protected int _equipStat = 0;        // 장비에 의해 추가된 스텟

        private bool _canCharEnhance = true;
        private bool _canEquipStat = true;

        /// <summary>
        /// A value of -1 means the per-level amount has not been read yet. A missing or
        /// non-positive config value is stored as 0, so the config is read only once.
        /// </summary>
        private int _statMod = -1;

        public UnitItemStat(StatType statType, IUnitItem unitItem, bool canCharEnhance, bool canEquipStat)
        {
            _statType = statType;
            _owner = unitItem;
            _canCharEnhance = canCharEnhance;
            _canEquipStat = canEquipStat;
        }

        public int Value
        {
            get { return _charStat; }
        }

        public StatType StatType
        {
            get { return _statType; }
        }

        // 0 : No Changed
        // 1 : Increased
        // -1 : Decreased
        public virtual int UpdatedDir()
        {
            return 0;
        }

        /// <summary>
        /// Only a subclass with a post pass fills _charFinalStat; here the result of the last
        /// OnUpdateStat is the final stat.
        /// </summary>
        public virtual int GetStat()
        {
            return _charStat;
        }

        public int GetStaticStat()
        {
            int result = _charStat;
            if (_statType == StatType.HPRegen)
            {
                // For example, a static HP_POINT of 1000 caps HP regen at 150.
                int maxRegen = (int)(_owner.GetStaticStat(StatType.HP_POINT) * 0.15);
                if (result > maxRegen)
                {
                    result = maxRegen;
                }
            }
            else if (_statType == StatType.SP_REGEN)
            {
                int maxRegen = (int)(30);
                if (result > maxRegen)
                {
                    result = maxRegen;
                }
            }
            return result;
        }

        public void InitStat()
        {
            _charStat = _owner.GetOrigStat(_statType);

            // When a flag is off, the matching field keeps its previous value, which starts at 0.
            if (_canCharEnhance)
            {
                _charEnhance = _owner.GetPlusStat(_statType);
            }

            if (_canEquipStat)
            {
                _equipStat = _owner.GetEquipStat(_statType);
            }

            // Seeds _charFinalStat only while it is not positive, so later calls leave an
            // established final stat alone.
            if (_charFinalStat <= 0 && _charStat > 0)
            {
                _charFinalStat = _charStat;
            }
        }

        public virtual void OnUpdateStat(bool isCombat)
        {
            // InitStat resets _charStat from the owner, so repeated calls do not stack the bonuses
            // below.
            InitStat();

            if (_statMod == -1)
            {
                string statKey = _statType.ToString();
                statKey = "charStatEnhance" + statKey + "_S2";
                _statMod = Singleton<CorgiStaticData>.Instance.GetConfig(statKey);
            }

            // S2 설정이 없을수도 있으니 체크
            if (_statMod <= 0)
                _statMod = 0;

            _charStat += _equipStat;
            // Example: original 100, equipment 20, grade 0.5, _statMod 5 and enhancement 3 give
            // (int)(120 * 1.5) + 5 * 3 = 195.
            _charStat = (int)(_charStat * (1.0f + _owner.GetGradePercent(_statType))) + _statMod * _charEnhance;

            if (_charFinalStat <= 0 && _charStat > 0)
            {
                _charFinalStat = _charStat;
            }
        }

        public virtual void OnUpdateStatPost(bool isCombat)
        {

        }

        public void OnDestroy()
        {
            _owner = null;
        }
    }
}
