/*
 * Extends the item stat for a combat unit with passive-skill passes and a temporary override.
 * OnUpdateStat runs the base calculation and, in combat, adds flat and percent bonuses from the
 * owner's passive skills. It also adds percent bonuses from the matching PVP equipment stats, and
 * stores the result in _charMidStat. OnUpdateStatPost must run afterward: it adds the passives'
 * post values to make _charFinalStat and records whether that value ends up above or below
 * _charStat. GetStat reads _charFinalStat, or the temporary value while one is set, then applies
 * the regen caps and a bonus to character HP.
 */
using System;
using System.Collections.Generic;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class UnitStat : UnitItemStat
    {
        private IUnit _owner = null;
        private int _updatedDir = 0;     // 0: Not Changed, 1: Increased, -1: Decreased
        /// <summary>
        /// A value of -1 means no override. Any value of 0 or more set through ApplyTempStat
        /// replaces _charFinalStat in GetStat until ResetTempStat is called.
        /// </summary>
        protected int _tempStat = -1;

		public UnitStat(StatType statType, IUnit unit, bool canCharEnhance, bool canEquipStat) : base(statType, unit, canCharEnhance, canEquipStat)
        {
            _owner = unit;
        }

        public IUnit Owner
        {
            get { return _owner; }
        }

        public override int GetStat()
        {
            int result = _charFinalStat;
            if (_tempStat >= 0)
            {
                result = _tempStat;
            }

            if (_statType == StatType.HPRegen)
            {
                // This cap uses the unit's live MaxHP, whereas the base GetStaticStat uses the
                // static HP_POINT stat.
                int maxRegen = (int)(_owner.MaxHP * 0.15);       // 체젠 캡 HP 15%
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
			else if (_statType == StatType.HP_POINT && _owner.UnitType == UnitType.Character)
			{
				// Character HP gains a share of the smaller of two values: 15% of the HP result
				// and the equipment HP regen. For example, HP 1000 gives 150; with equipment regen
				// 200 the result is 1000 + 45, and with 100 it is 1000 + 30.
				int charHpRegen = (int)(result * 0.15);
				int maxHpRegen = _owner.GetEquipStat(StatType.HPRegen);

				float addtionalRatio = 0.3f;
				// The config value is a percent, so 50 becomes 0.5. Zero or a negative value keeps
				// the default of 0.3.
				int globalRatio = Singleton<CorgiStaticData>.Instance.GetConfig("addtionalMaxHpRatioByHpRegen");
				if (globalRatio > 0) {
					addtionalRatio = globalRatio * 0.01f;
				}
				
				int addtionalHpRegen = (int)(maxHpRegen * addtionalRatio);

				if (maxHpRegen > charHpRegen)
				{
					return result + (int)(charHpRegen * addtionalRatio);
				}
				else
				{
					return result + addtionalHpRegen;
				}
			}

            return result;
        }

        public override int UpdatedDir()
        {
            return _updatedDir;
        }

        public bool IsMyStat(StatType statType)
        {
            if (_statType == statType) return true;
            
            // StatType.All matches only the ten types listed here.
            if (statType == StatType.All)
            {
                switch (_statType)
                {
                    case StatType.HP_POINT:
                    case StatType.HPRegen:
                    case StatType.ATK_POINT:
                    case StatType.ATK_POWER:
                    case StatType.DEF_POINT:
					case StatType.DEF_RATE:
					case StatType.DODGE_RATE:
                    case StatType.ACC_POINT:
                    case StatType.MDEF_POINT:
                    case StatType.SP_REGEN:
                        return true;

                    default:
                        return false;
                }
            }
            return false;
        }

        public override void OnUpdateStat(bool isCombat)
        {
            // Out of combat, or without an owner, passives are skipped, but the PVP equipment
            // bonus below still applies.
            if (isCombat && _owner != null)
            {
                OnUpdateStat(isCombat, _owner.GetPassiveStatComp());
            }
            else
            {
                OnUpdateStat(isCombat, null);
                return;
            }
        }

        public void OnUpdateStat(bool isCombat, List<PassiveSkillComp> passiveList)
        {
            base.OnUpdateStat(isCombat);

            int addValue = 0;
            float addRatio = 0.0f;
            if (passiveList != null)
            {
                for (int i = 0; i < passiveList.Count; i++)
                {
                    if (passiveList[i] != null)
                    {
                        passiveList[i].GetStatValue(this, ref addValue, ref addRatio);
                    }
                }
            }

            // 장비 리저전플레이 추가스텟
			if (_statType == StatType.HP_POINT) {
				// pvp hp
				int equipStat = Owner.GetEquipStat (StatType.PVP_HP);
				// Each point of the PVP equipment stat adds 0.1 to addRatio, which counts as 0.1
				// percent in the formula below.
				addRatio += (float)(equipStat * 0.1f);
			} else if (_statType == StatType.MATK_POINT) {
				// pvp 마법공격
				int equipStat = Owner.GetEquipStat (StatType.PVP_MATK_POINT);
				addRatio += (float)(equipStat * 0.1f);
			} else if (_statType == StatType.SP_REGEN) {
				// pvp sp 리젠
				int equipStat = Owner.GetEquipStat (StatType.PVP_SP_REGEN);
				addRatio += (float)(equipStat * 0.1f);
			}

            // Example: _charStat 200, addValue 20 and addRatio 10 give (int)(220 * 1.1) = 242.
            _charMidStat = (int)((_charStat + addValue) * ((100.0f + addRatio) / 100.0f));
        }

        public override void OnUpdateStatPost(bool isCombat)
        {
            if (isCombat && _owner != null)
            {
                OnUpdateStatPost(isCombat, _owner.GetPassiveStatComp());
            }
            else
            {
                OnUpdateStatPost(isCombat, null);
                return;
            }
        }

        public void OnUpdateStatPost(bool isCombat, List<PassiveSkillComp> passiveList)
        {
			int addValue = 0;
			// addRatio never changes here, so the multiplier stays at 1 and the final stat is
			// _charMidStat plus the summed post values.
			float addRatio = 0.0f;
			if (passiveList != null) {
				foreach (var passive in passiveList) {
					if (passive != null) {
						passive.GetStatPostValue(this, ref addValue);
					}
				}
			}

            _charFinalStat = (int)((_charMidStat + addValue) * ((100.0f + addRatio) / 100.0f));

            // The direction compares the final stat with _charStat, the total before passives and
            // the PVP bonus.
            _updatedDir = 0;
            if (_charFinalStat > _charStat)
            {
                _updatedDir = 1;
            }
            else if (_charFinalStat < _charStat)
            {
                _updatedDir = -1;
            }
        }

        public void ApplyTempStat(int newValue)
        {
            _tempStat = newValue;
        }

        public void ResetTempStat()
        {
            _tempStat = -1;
        }
    }
}
