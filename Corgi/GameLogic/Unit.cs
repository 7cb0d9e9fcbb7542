/*
 * Models one combat participant in a dungeon battle: its HP and power pools, registered stats,
 * buff and debuff skill instances, auras received from other units, state flags and per-stage
 * battle records. The dungeon manager drives it through registered combat events (enter dungeon,
 * stage and combat, turn, action, death, revive) and, on each turn, through DoPreAction followed
 * by DoAction. OnEvent passes every event to buffs, debuffs, received auras and received aura
 * instances. OnUpdateContinuous then prunes expired instances and rebuilds the mez-derived
 * UnitState and UnitActionState flags. Damage, heal, duration, cooldown and power-cost values are
 * adjusted by folding modifiers from the buff and debuff lists, and in most methods from received
 * auras too.
 */
namespace Corgi.GameLogic {
    using Corgi.Spec;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Generic unit over a static spec type T. Many members are virtual and return fixed
    /// placeholders here (false, 0, null or fixed strings), so concrete unit classes supply the
    /// real values. Two separate flag sets are kept: UnitState holds conditions such as Dead, Stun
    /// or Silence, and UnitActionState holds what the unit may still do. OnUpdateUnitState derives
    /// the second set from the first.
    /// </summary>
    [Serializable]
    public class Unit<T> : GameObject<T>, IUnitItem, IUnit where T: StaticSpecData, new()
    {
        // Fields
        protected CorgiResetObject<PassiveSkillComp> _auraList = new CorgiResetObject<PassiveSkillComp>();
        /// <summary>
        /// Same cache as _auraList, but for whole skill instances applied as auras.
        /// GetAuraContinuousList(null) fills it, and OnEvent forwards events to every entry.
        /// </summary>
        protected CorgiResetObject<SkillInst> _auraContinuousList = new CorgiResetObject<SkillInst>();
        /// <summary>
        /// Auras this unit emits, keyed by the receiving unit. ApplyAura and CancelAura maintain
        /// it. The receiver reads its own entry when it calls GetAuraList(this) on every unit in
        /// the turn list.
        /// </summary>
        protected Dictionary<IUnit, List<PassiveSkillComp>> _auraMap = new Dictionary<IUnit, List<PassiveSkillComp>>();
        /// <summary>
        /// Emitted aura instances keyed by receiving unit; the instance counterpart of _auraMap,
        /// read by other units through GetAuraContinuousList(this).
        /// </summary>
        protected Dictionary<IUnit, List<SkillInst>> _auraContinuousMap = new Dictionary<IUnit, List<SkillInst>>();
        /// <summary>
        /// Instances registered through RegisterRef, with no duplicates. OnCasterTurn sends
        /// OnCasterTurn to the live ones and removes the null or dead ones. OnUpdateContinuous
        /// fires a second OnExit for a pruned buff or debuff only when it is also in this list.
        /// </summary>
        protected List<SkillInst> _skillInstList = new List<SkillInst>();
        /// <summary>
        /// Active buff instances. Nearly every modifier method folds values from this list. Only
        /// OnUpdateContinuous removes entries, and only those no longer live.
        /// </summary>
        protected List<SkillInst> _buffList = new List<SkillInst>();
        /// <summary>
        /// Active debuff instances. They are handled in parallel with _buffList and removed only by
        /// OnUpdateContinuous.
        /// </summary>
        protected List<SkillInst> _debuffList = new List<SkillInst>();
        /// <summary>
        /// Cached Stat and StatMultiplier passive components taken from buffs, debuffs and auras.
        /// GetPassiveStatComp builds it and ClearBaseStat resets it. OnUpdateStat hands it to every
        /// UnitStat.
        /// </summary>
        protected CorgiResetObject<PassiveSkillComp> _passiveSkillCompList = new CorgiResetObject<PassiveSkillComp>();
        protected IUnit _aggroTarget;
        /// <summary>
        /// Current aggro entries. Before a monster acts, DoAction copies each one as a new
        /// UnitAggro into _savedAggroList.
        /// </summary>
        protected List<UnitAggro> _aggroList = new List<UnitAggro>();
        protected List<UnitAggro> _savedAggroList = new List<UnitAggro>();
        protected List<Skill> _passiveList = new List<Skill>();
        /// <summary>
        /// Action slots indexed by GetAction. A null slot is skipped by the loops in InitState and
        /// OnEnterDungeon.
        /// </summary>
        protected List<Skill> _skills = new List<Skill>();
        /// <summary>
        /// OnUpdateContinuous runs its body only when a LockStackBlock on this stack reports
        /// success, and it frees the stack at the end.
        /// </summary>
        private LockStack _lockStack = new LockStack();
        /// <summary>
        /// Routes combat events to the private handlers registered in InitGameObject. OnEvent calls
        /// it between two OnUpdateContinuous passes.
        /// </summary>
        protected EventManager _eventManager = new EventManager();
        protected UnitType _unitType;
        /// <summary>
        /// Bit flags. The public UnitState setter ORs values in. Only ResetUnitState, ResetHP,
        /// OnUpdateContinuous and the field itself replace the whole value.
        /// </summary>
        protected UnitState _unitState;
        /// <summary>
        /// Derived flags rebuilt by OnUpdateUnitState from _unitState. DoAction and DoPreAction
        /// need at least one of Skip, Hold, Attack or Skill to be set.
        /// </summary>
        protected UnitActionState _unitActionState;
        /// <summary>
        /// The action that is running or still casting. It stays set across turns while the action
        /// is not back in ActionState.Ready, so DoPreAction can continue a cast.
        /// </summary>
        protected IAction _curAction;
        /// <summary>
        /// This unit's own turn counter. It is copied from the dungeon manager on dungeon, stage,
        /// continue and revive, and OnAction increments it. OnEnterCombat refills HP and power only
        /// when it equals 1.
        /// </summary>
        protected int _curTurn;
        protected int _curStage;
        protected bool _isHold;
        protected bool _isSkip;
        /// <summary>
        /// Luck cycle: 0 means no luck, 1 means the luck roll succeeded this turn (IsLucky), and 2
        /// means the lucky bonus action is in progress (WasLucky). DoPreAction sets 1, the end of
        /// an action turns 1 into 2, and OnAction and OnEnterStage set it back to 0.
        /// </summary>
        protected int _luckState;
        /// <summary>
        /// Registered stats. Only RegisterStat adds entries, and every reader returns 0 or null for
        /// a stat that was never registered.
        /// </summary>
        protected Dictionary<StatType, UnitStat> _statMap = new Dictionary<StatType, UnitStat>();
        /// <summary>
        /// Status codes added from outside through ApplyStatusEffect. OnUpdateOuterStatus reports
        /// only the first entry, and ResetUnitState clears the list.
        /// </summary>
        protected List<long> _outerStatusList = new List<long>();
        protected string _statusStr;
        /// <summary>
        /// OnTurn does nothing while this value is at or above the dungeon manager's current turn.
        /// </summary>
        private int _lastDurationTurn;
        private int _lastOnTurn;
        /// <summary>
        /// Stays -1 until it is assigned. AddTarget puts this value into target lists.
        /// </summary>
        protected int _unitIndex = -1;
        /// <summary>
        /// Set at the end of an action when luck state 1 has just become 2 and the unit is not
        /// skipping. While set, CanCoolTimeDecrease lets a skipping unit still decrease cooldowns.
        /// The next non-lucky DoPreAction clears it.
        /// </summary>
        private bool _shouldDecreaseCoolTime;
        /// <summary>
        /// Stored HP. The CurHP getter clamps it down to MaxHP when read. IsAlive and IsNearDeath
        /// read the raw field.
        /// </summary>
        protected int _curHP;
        protected int _curPower;
        /// <summary>
        /// Combat totals that grow only while _curStage is 0 or more. Each addition is also written
        /// into the battle record for the current stage when that record exists.
        /// </summary>
        private int _accDamage;
        private int _highDamage;
        private int _accHeal;
        private int _deathCount;
        private int _hitDamage;
        /// <summary>
        /// One record per stage entered, appended by OnEnterStage. Records are indexed by
        /// _curStage, so an entry is written only when the list already has more than _curStage
        /// items.
        /// </summary>
        protected List<UnitBattleRecordInfo> _battleRecord = new List<UnitBattleRecordInfo>();
        string IUnit.Id =>
            _id;

        public List<Skill> PassiveList =>
            _passiveList;

        public List<UnitBattleRecordInfo> BattleRecords =>
            _battleRecord;

        public IUnit AggroTarget
        {
            get =>
                _aggroTarget;

            set =>
                _aggroTarget = value;
        }

        public List<UnitAggro> AggroList =>
            _aggroList;

        public List<UnitAggro> SavedAggroList =>
            _savedAggroList;

        /// <summary>
        /// Reports false while any buff, debuff or received aura contributes a Stealth passive
        /// component.
        /// </summary>
        public bool CanAggroTarget()
        {
            List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
            // SkillContinuousType.All scans buffs and debuffs. GetPassiveComp then adds matching
            // received auras on top.
            GetPassiveComp(SkillContinuousType.All, PassiveEffectType.Stealth, passiveList);
            if (passiveList.Count > 0)
            {
                return false;
            }
            return true;
        }

        public virtual bool IsTest =>
            false;

        public virtual bool IsTestPlayMode
        {
            get =>
                false;
            set
            {
            }
        }

        public virtual bool IsTestActiveDead
        {
            get =>
                false;
            set
            {
            }
        }

        public virtual bool IsTestActivePowerCost
        {
            get =>
                false;
            set
            {
            }
        }

        public virtual bool IsTestActiveCoolDown
        {
            get =>
                false;
            set
            {
            }
        }

        public virtual string Name =>
            "john doh";

        public virtual string NameForLog =>
            Name;

        public virtual string Desc =>
            "Invalid Character Desc";

        public virtual string PortraitName =>
            "john doh portrait";

        public virtual int UnitGrade =>
            1;

        public virtual string StatusString =>
            _statusStr;

        /// <summary>
        /// The getter also writes: if MaxHP has dropped below the stored HP, for example after a
        /// MaxHP buff ends, the stored value is lowered. With _curHP 120 and MaxHP 100, both the
        /// field and the result become 100.
        /// </summary>
        public virtual int CurHP
        {
            get
            {
                if (_curHP > MaxHP)
                {
                    _curHP = MaxHP;
                }
                return _curHP;
            }
        }

        public virtual int MaxHP =>
            GetStat(StatType.MaxHP);

        /// <summary>
        /// Clamps stored power down to MaxPower on read, in the same way as CurHP.
        /// </summary>
        public virtual int CurPower
        {
            get
            {
                if (_curPower > MaxPower)
                {
                    _curPower = MaxPower;
                }
                return _curPower;
            }
        }

        public virtual int MaxPower =>
            GetStat(StatType.MaxPower);

        public virtual int HPRegen =>
            GetStat(StatType.HPRegen);

        public virtual int PowerRegen =>
            GetStat(StatType.PowerRegen);

        public virtual int AttackPower =>
            GetStat(StatType.AttackPower);

        public virtual int Armor =>
            GetStat(StatType.Armor);

        public virtual int SpellPower =>
            GetStat(StatType.SpellPower);

        public virtual int SpellResist =>
            GetStat(StatType.SpellResist);

        public virtual int Initiative =>
            GetStat(StatType.Initiative);

        public virtual int CritRating =>
            GetStat(StatType.CritRating);

        /// <summary>
        /// The rating is in ten-thousandths, so a CritRating of 2500 gives 0.25.
        /// </summary>
        public virtual float CritProb =>
            (GetStat(StatType.CritRating) / 10000f);

        public virtual int CritModifier =>
            GetStat(StatType.CritModifier);

        public virtual int LuckRating =>
            GetStat(StatType.LuckRating);

        /// <summary>
        /// Same scale as CritProb. A LuckRating of 1500 gives 0.15, which DoPreAction uses as the
        /// base luck chance.
        /// </summary>
        public virtual float LuckProb =>
            (GetStat(StatType.LuckRating) / 10000f);

        /// <summary>
        /// Sums the current Amount of every Barrier passive found on buffs and of every received
        /// aura of that type. With no barrier at all the result is 0.
        /// </summary>
        public virtual int BarrierAmount
        {
            get
            {
                List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
                GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.Barrier, passiveList);
                if (passiveList.Count == 0)
                {
                    return 0;
                }
                int barrierAmount = 0;
                using (List<PassiveSkillComp>.Enumerator enumerator = passiveList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PassiveSkillComp passiveComp = enumerator.Current;
                        // Each collected component is treated as a BarrierPassiveComp.
                        BarrierPassiveComp barrierComp = passiveComp as BarrierPassiveComp;
                        barrierAmount += barrierComp.Amount;
                    }
                }
                return barrierAmount;
            }
        }

        /// <summary>
        /// Same collection as BarrierAmount, but sums each barrier's MaxAmount.
        /// </summary>
        public virtual int BarrierMaxAmount
        {
            get
            {
                List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
                GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.Barrier, passiveList);
                if (passiveList.Count == 0)
                {
                    return 0;
                }
                int barrierAmount = 0;
                using (List<PassiveSkillComp>.Enumerator enumerator = passiveList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PassiveSkillComp passiveComp = enumerator.Current;
                        BarrierPassiveComp barrierComp = passiveComp as BarrierPassiveComp;
                        barrierAmount += barrierComp.MaxAmount;
                    }
                }
                return barrierAmount;
            }
        }

        /// <summary>
        /// Applies an HP change and returns the size of the change actually counted, always as a
        /// magnitude. Damage is passed as a negative diff and healing as a positive one.
        /// </summary>
        public int ChangeHP(int diff)
        {
            // A zero change is treated as a caller error: it asserts and returns 0 without
            // touching HP.
            if (diff == 0)
            {
                DebugUtils.Assert(false);
                return diff;
            }
            if (diff < 0)
            {
                // Damage is floored at 0 HP, but the full magnitude is returned. With diff -30 at
                // 20 HP, HP becomes 0 and the result is 30, not 20.
                int diffInvert = diff * -1;
                // Damaging a unit that already has no HP asserts and returns the magnitude without
                // changing anything.
                if (_curHP <= 0)
                {
                    DebugUtils.Assert(false);
                    return diffInvert;
                }
                int newTotal = _curHP - diffInvert;
                if (newTotal <= 0)
                {
                    _curHP = 0;
                }
                else
                {
                    _curHP = newTotal;
                }
                return diffInvert;
            }
            // Healing a unit with no HP does nothing and returns the stored HP, which is 0 or
            // less.
            if (_curHP <= 0)
            {
                return _curHP;
            }
            _curHP += diff;
            if (_curHP > MaxHP)
            {
                // Overheal is cut off, and only the part that fit is returned. At 80 HP with MaxHP
                // 100, a heal of 50 gives 130, clamped to 100, and returns 50 - 30 = 20.
                int overDiff = diff - (_curHP - MaxHP);
                _curHP = MaxHP;
                return overDiff;
            }
            return diff;
        }

        /// <summary>
        /// Sets HP directly, with no clamp to MaxHP. If the result is positive while Dead is set,
        /// the whole flag set is replaced by Ready, so other flags are dropped too.
        /// </summary>
        public int ResetHP(int hp)
        {
            _curHP = hp;
            if ((_curHP > 0) && CheckUnitState(UnitState.Dead))
            {
                _unitState = UnitState.Ready;
            }
            return _curHP;
        }

        /// <summary>
        /// Power counterpart of ChangeHP. Drains floor at 0 and return the magnitude. Gains clamp
        /// at MaxPower but return the full requested diff, not the part that fit.
        /// </summary>
        public int ChangePower(int diff)
        {
            if (diff == 0)
            {
                DebugUtils.Assert(false);
                return diff;
            }
            if (diff < 0)
            {
                int diffInvert = diff * -1;
                // Draining an empty pool returns the negative diff unchanged, so the sign of the
                // result tells the caller that nothing was taken.
                if (_curPower <= 0)
                {
                    return diff;
                }
                int newTotal = _curPower - diffInvert;
                if (newTotal <= 0)
                {
                    _curPower = 0;
                }
                else
                {
                    _curPower = newTotal;
                }
                return diffInvert;
            }
            _curPower += diff;
            if (_curPower > MaxPower)
            {
                _curPower = MaxPower;
            }
            return diff;
        }

        public int AccDamage =>
            _accDamage;

        public int AccHeal =>
            _accHeal;

        public int HighDamage =>
            _highDamage;

        public int DeathCount =>
            _deathCount;

        public int HitDamage =>
            _hitDamage;

        public int LastOnTurn =>
            _lastOnTurn;

        /// <summary>
        /// Adds to total damage and also tracks the largest single value. Values before any stage
        /// (_curStage below 0) are ignored.
        /// </summary>
        public void AddAccDamage(int damage)
        {
            if (_curStage >= 0)
            {
                _accDamage += damage;
                if (_highDamage < damage)
                {
                    _highDamage = damage;
                }
                // Copies the damage into the record for the current stage, but only if the record
                // list is non-null and already has an entry for that index.
                int curStageIndex = _curStage;
                if ((_battleRecord != null) && (_battleRecord.Count > curStageIndex))
                {
                    _battleRecord[curStageIndex].AddAccDamage(damage);
                }
            }
        }

        /// <summary>
        /// Adds healing done to the running total and to the current stage's record, with the same
        /// stage and bounds guards as AddAccDamage.
        /// </summary>
        public void AddAccHeal(int heal)
        {
            if (_curStage >= 0)
            {
                _accHeal += heal;
                int curStageIndex = _curStage;
                if ((_battleRecord != null) && (_battleRecord.Count > curStageIndex))
                {
                    _battleRecord[curStageIndex].AddAccHeal(heal);
                }
            }
        }

        /// <summary>
        /// Adds damage taken to the running total and to the current stage's record, under the same
        /// guards.
        /// </summary>
        public void AddHitDamage(int damage)
        {
            if (_curStage >= 0)
            {
                _hitDamage += damage;
                int curStageIndex = _curStage;
                if ((_battleRecord != null) && (_battleRecord.Count > curStageIndex))
                {
                    _battleRecord[curStageIndex].AddHitDamage(damage);
                }
            }
        }

        /// <summary>
        /// Counts a death for the unit and for the current stage. OnDead calls it before checking
        /// whether the unit survived, so a death prevented by salvation is counted too.
        /// </summary>
        public void AddDeathCount()
        {
            if (_curStage >= 0)
            {
                _deathCount++;
                int curStageIndex = _curStage;
                if ((_battleRecord != null) && (_battleRecord.Count > curStageIndex))
                {
                    _battleRecord[curStageIndex].AddDeathCount();
                }
            }
        }

        public int CurTurn =>
            _curTurn;

        public int UnitIndex
        {
            get =>
                _unitIndex;

            set =>
                _unitIndex = value;
        }

        public IAction CurAction =>
            _curAction;

        /// <summary>
        /// True only during the turn in which the luck roll succeeded, before the action ends.
        /// </summary>
        public bool IsLucky() =>
            (_luckState == 1);

        /// <summary>
        /// True while the lucky bonus action runs. DoPreAction then raises OnTurnLucky instead of
        /// the normal turn events.
        /// </summary>
        public bool WasLucky() =>
            (_luckState == 2);

        public void ResetCritModifier()
        {
        }

        public bool IsHold =>
            _isHold;

        public bool IsSkip
        {
            get =>
                _isSkip;

            set =>
                _isSkip = value;
        }

        public virtual bool IsElite =>
            false;

        /// <summary>
        /// Delegates to the current action. Having no current action means not casting.
        /// </summary>
        public bool IsCasting
        {
            get
            {
                if (_curAction == null)
                {
                    return false;
                }
                return _curAction.IsCasting;
            }
        }

        /// <summary>
        /// Only a SkillChanneling action counts. Such an action is also casting, so a channel makes
        /// both IsChanneling and IsCasting true.
        /// </summary>
        public bool IsChanneling
        {
            get
            {
                if (_curAction == null)
                {
                    return false;
                }
                if (!(_curAction is SkillChanneling))
                {
                    return false;
                }
                return _curAction.IsCasting;
            }
        }

        public bool CanCoolTimeDecrease
        {
            get
            {
                // Cooldowns do not tick while holding, during the lucky bonus action (luck state
                // 2), or while skipping. Skipping is allowed through when _shouldDecreaseCoolTime
                // is set or the unit is a test unit. For example, a skipping unit with the flag
                // set and no hold can decrease.
                if (this.IsHold || (this.IsSkip && !this._shouldDecreaseCoolTime && !this.IsTest) || (this._luckState == 2))
                {
                    return false;
                }
                return true;
            }
        }

        public virtual float UnitBaseDelay =>
            0f;

        public long GetCode() =>
            this.Code;

        public virtual Attack Attack =>
            null;

        public List<Skill> Skills =>
            _skills;

        public UnitType UnitType =>
            this._unitType;

        /// <summary>
        /// Assigning this property only adds flags. With Stun set, assigning Silence gives Stun |
        /// Silence. To clear flags, use ResetUnitState or OnUpdateContinuous.
        /// </summary>
        public UnitState UnitState
        {
            get =>
                this._unitState;
            set =>
                this._unitState |= value;
        }

        /// <summary>
        /// Write-only, and it also ORs flags in rather than replacing them.
        /// </summary>
        private UnitActionState UnitActionState
        {
            set
            {
                _unitActionState |= value;
            }
        }

        /// <summary>
        /// Serves two kinds of caller. With a target, it returns the auras this unit emits onto
        /// that target, or null if there are none. With null, it returns the auras this unit
        /// receives, built from every unit's emitted lists.
        /// </summary>
        public List<PassiveSkillComp> GetAuraList(IUnit target)
        {
            if (target != null)
            {
                if (_auraMap.ContainsKey(target))
                {
                    return _auraMap[target];
                }
                return null;
            }
            // A unit flagged Dead gets its existing cache back without a rebuild.
            if (!IsAvailable())
            {
                return (List<PassiveSkillComp>)_auraList;
            }
            if (_auraList.IsUpdate())
            {
                // A non-empty cache is returned as is, even when IsUpdate reports true, and
                // OnUpdate is not called in that case.
                if (_auraList.GetValue().Count != 0)
                {
                    return (List<PassiveSkillComp>)_auraList;
                }
                // Walks the dungeon's turn list, this unit included, and appends each unit's
                // emitted auras for this unit. Units that emit nothing for it return null and are
                // skipped.
                using (List<IUnit>.Enumerator enumerator = Singleton<DungeonManager>.Instance.TurnList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IUnit unit = enumerator.Current;
                        List<PassiveSkillComp> childList = unit.GetAuraList(this);
                        if (childList != null)
                        {
                            _auraList.GetValue().AddRange(childList);
                        }
                    }
                }
                // Records the rebuild so that later reads skip the turn-list scan until ResetTemp
                // resets the cache.
                _auraList.OnUpdate();
            }
            return (List<PassiveSkillComp>)_auraList;
        }

        /// <summary>
        /// Instance counterpart of GetAuraList. It follows the same two modes, Dead shortcut,
        /// empty-list rule and turn-list rebuild, using _auraContinuousMap and _auraContinuousList.
        /// </summary>
        public List<SkillInst> GetAuraContinuousList(IUnit target)
        {
            if (target != null)
            {
                if (_auraContinuousMap.ContainsKey(target))
                {
                    return _auraContinuousMap[target];
                }
                return null;
            }
            if (!IsAvailable())
            {
                return (List<SkillInst>)_auraContinuousList;
            }
            if (_auraContinuousList.IsUpdate())
            {
                if (_auraContinuousList.GetValue().Count != 0)
                {
                    return (List<SkillInst>)_auraContinuousList;
                }
                using (List<IUnit>.Enumerator enumerator = Singleton<DungeonManager>.Instance.TurnList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IUnit unit = enumerator.Current;
                        List<SkillInst> childList = unit.GetAuraContinuousList(this);
                        if (childList != null)
                        {
                            _auraContinuousList.GetValue().AddRange(childList);
                        }
                    }
                }
                _auraContinuousList.OnUpdate();
            }
            return (List<SkillInst>)_auraContinuousList;
        }

        /// <summary>
        /// Replaces every state flag with Ready, restores the full action set and drops all
        /// externally applied status codes.
        /// </summary>
        public void ResetUnitState()
        {
            _unitState = UnitState.Ready;
            OnUpdateUnitState();
            _outerStatusList.Clear();
        }

        /// <summary>
        /// True only when every bit of the argument is set. Passing a combination requires all of
        /// its flags.
        /// </summary>
        public bool CheckUnitState(UnitState unitState) =>
            ((_unitState & unitState) == unitState);

        public bool CheckUnitActionState(UnitActionState unitActionState) =>
            ((_unitActionState & unitActionState) == unitActionState);

        /// <summary>
        /// Rebuilds the allowed actions from the state flags. It starts from Skip, Hold, Attack,
        /// Skill and Passive and removes what each condition forbids. For example, DisableAttack
        /// together with MezPacify leaves Skip, Hold and Passive.
        /// </summary>
        private void OnUpdateUnitState()
        {
            _unitActionState = UnitActionState.Skip | UnitActionState.Hold | UnitActionState.Attack | UnitActionState.Skill | UnitActionState.Passive;
            if (CheckUnitState(UnitState.DisableAttack))
            {
                RemoveActionState(UnitActionState.Attack);
            }
            if (CheckUnitState(UnitState.MezPacify))
            {
                RemoveActionState(UnitActionState.Skill);
            }
            // Stun, chaos and fear each remove every active option but keep Passive.
            if (CheckUnitState(UnitState.Stun))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
            }
            if (CheckUnitState(UnitState.MezChaos))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
            }
            if (CheckUnitState(UnitState.MezFear))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
            }
            // Confuse and Silence also remove Passive.
            if (CheckUnitState(UnitState.Confuse))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
                RemoveActionState(UnitActionState.Passive);
            }
            if (CheckUnitState(UnitState.Silence))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
                RemoveActionState(UnitActionState.Passive);
            }
            if (CheckUnitState(UnitState.Dead))
            {
                RemoveActionState(UnitActionState.Skip);
                RemoveActionState(UnitActionState.Hold);
                RemoveActionState(UnitActionState.Attack);
                RemoveActionState(UnitActionState.Skill);
                RemoveActionState(UnitActionState.Passive);
                // Dead removes everything and adds Unavailable, so the set becomes Unavailable
                // alone.
                this._unitActionState |= UnitActionState.Unavailable;
            }
        }

        private void RemoveActionState(UnitActionState state)
        {
            // (a ^ s) & a keeps the bits of a that are not in s, which equals a & ~s. With a =
            // 1011 and s = 0010, a ^ s is 1001, and ANDing with a gives 1001. Removing a bit that
            // is not set leaves a unchanged.
            _unitActionState = (_unitActionState ^ state) & _unitActionState;
        }

        public List<SkillInst> BuffList =>
            _buffList;

        public List<SkillInst> DebuffList =>
            _debuffList;

        /// <summary>
        /// Each read goes through GetAuraList(null), which may rebuild the cache from the turn
        /// list.
        /// </summary>
        public List<PassiveSkillComp> AuraList =>
            GetAuraList(null);

        public List<SkillInst> AuraContinuousList =>
            GetAuraContinuousList(null);

        /// <summary>
        /// Wires the lifecycle events to their handlers. OnCasterTurn is not registered here;
        /// DoPreAction calls it directly. Every handler returns false.
        /// </summary>
        protected override void InitGameObject()
        {
            base.InitGameObject();
            _eventManager.Register(CombatEventType.OnEnterDungeon, new EventManager.OnEventDelegate(OnEnterDungeon));
            _eventManager.Register(CombatEventType.OnFinishDungeon, new EventManager.OnEventDelegate(OnFinishDungeon));
            _eventManager.Register(CombatEventType.OnEnterStage, new EventManager.OnEventDelegate(OnEnterStage));
            _eventManager.Register(CombatEventType.OnEnterCombat, new EventManager.OnEventDelegate(OnEnterCombat));
            _eventManager.Register(CombatEventType.OnContinue, new EventManager.OnEventDelegate(OnContinue));
            _eventManager.Register(CombatEventType.OnTurn, new EventManager.OnEventDelegate(OnTurn));
            _eventManager.Register(CombatEventType.OnDead, new EventManager.OnEventDelegate(OnDead));
            _eventManager.Register(CombatEventType.OnRevive, new EventManager.OnEventDelegate(OnRevive));
            _eventManager.Register(CombatEventType.OnAction, new EventManager.OnEventDelegate(OnAction));
        }

        /// <summary>
        /// Puts the unit back to its starting condition. It resets each skill and stat, recomputes
        /// stats outside combat, refills HP and power to their maximums, and drops all buffs,
        /// debuffs and the hold flag.
        /// </summary>
        public override bool InitState()
        {
            _curAction = null;
            using (List<Skill>.Enumerator enumerator = _skills.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Skill skill = enumerator.Current;
                    if (skill != null)
                    {
                        skill.InitState();
                    }
                }
            }
            using (Dictionary<StatType, UnitStat>.Enumerator enumerator2 = _statMap.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    KeyValuePair<StatType, UnitStat> base2 = enumerator2.Current;
                    UnitStat stat = base2.Value;
                    stat.InitStat();
                }
            }
            // Stats are recomputed before HP and power are read from them, so the refill uses the
            // freshly computed maximums.
            OnUpdateStat(false);
            _curHP = GetStat(StatType.MaxHP);
            _curPower = GetStat(StatType.MaxPower);
            _buffList.Clear();
            _debuffList.Clear();
            _isHold = false;
            return true;
        }

        /// <summary>
        /// Syncs the turn counter with the dungeon manager and passes OnEnterDungeon to each
        /// non-null skill, always with EventParamNone.
        /// </summary>
        private bool OnEnterDungeon(IEventParam eventParam, CombatLogNode logNode)
        {
            _curTurn = Singleton<DungeonManager>.Instance.CurTurn;
            using (List<Skill>.Enumerator enumerator = _skills.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Skill skill = enumerator.Current;
                    if (skill != null)
                    {
                        skill.OnEvent(CombatEventType.OnEnterDungeon, EventParamNone.Instance, logNode);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the full InitState reset when a dungeon ends, so HP, power, skills and stats are
        /// restored for the next run.
        /// </summary>
        private bool OnFinishDungeon(IEventParam eventParam, CombatLogNode logNode)
        {
            InitState();
            _buffList.Clear();
            _debuffList.Clear();
            return false;
        }

        /// <summary>
        /// Syncs turn and stage from the dungeon manager, clears hold and luck, and appends one
        /// fresh battle record, which the Add* methods then index by the stage number.
        /// </summary>
        private bool OnEnterStage(IEventParam eventParam, CombatLogNode logNode)
        {
            _curTurn = Singleton<DungeonManager>.Instance.CurTurn;
            _curStage = Singleton<DungeonManager>.Instance.CurStage;
            _isHold = false;
            _luckState = 0;
            if (_battleRecord != null)
            {
                _battleRecord.Add(new UnitBattleRecordInfo());
            }
            return false;
        }

        /// <summary>
        /// Runs once an action turn ends: it recomputes combat stats, clears luck and advances the
        /// unit's own turn counter.
        /// </summary>
        private bool OnAction(IEventParam eventParam, CombatLogNode logNode)
        {
            OnUpdateStat(true);
            _luckState = 0;
            _curTurn++;
            return false;
        }

        /// <summary>
        /// Clears temporary state and all state flags, then resyncs the turn counter.
        /// </summary>
        private bool OnContinue(IEventParam eventParam, CombatLogNode logNode)
        {
            ResetTemp();
            ResetUnitState();
            _curTurn = Singleton<DungeonManager>.Instance.CurTurn;
            return false;
        }

        /// <summary>
        /// Only living units are reset. HP and power are refilled only when the unit's turn counter
        /// is 1; later combats keep the current pools.
        /// </summary>
        private bool OnEnterCombat(IEventParam eventParam, CombatLogNode logNode)
        {
            if (IsAlive())
            {
                ResetTemp();
                ResetUnitState();
                if (_curTurn == 1)
                {
                    _curHP = GetStat(StatType.MaxHP);
                    _curPower = GetStat(StatType.MaxPower);
                }
                OnUpdateStat(true);
            }
            return false;
        }

        /// <summary>
        /// Units are friends when they have the same UnitType; a unit is also its own friend.
        /// </summary>
        public bool IsFriend(IUnit other) =>
            (this.UnitType == other.UnitType);

        public void ChangeTurn(int turn)
        {
            _curTurn = turn;
        }

        /// <summary>
        /// Maps an action index to a skill slot. A negative index, an index past the skill list, or
        /// index 7 or above for a Character gives null.
        /// </summary>
        public virtual IAction GetAction(int actionIndex)
        {
            if (actionIndex < 0)
            {
                return null;
            }
            if ((this.UnitType == UnitType.Character) && (actionIndex >= 7))
            {
                return null;
            }
            if (actionIndex >= _skills.Count)
            {
                return null;
            }
            return _skills[actionIndex];
        }

        /// <summary>
        /// Fills targetList with candidate indices for the action in the given slot and returns its
        /// TargetType. For Self, Protector and Targeting actions the list is replaced by a new one.
        /// For anything else the list is left alone and None is returned.
        /// </summary>
        public TargetType GetAvailableTargets(int actionIndex, ref List<int> targetList)
        {
            ActionActivateType actiovateType = default(ActionActivateType);
            TargetType targetType = TargetType.None;
            TargetRelationType relationType = default(TargetRelationType);
            TargetAliveType aliveType = TargetAliveType.None;
            IAction action = GetAction(actionIndex);
            if (action == null)
            {
                return TargetType.None;
            }
            // The action reports its activation type, target type, side relation and alive filter.
            // If it declines, there are no targets.
            if (!action.GetInputType(ref actiovateType, ref targetType, ref relationType, ref aliveType))
            {
                return TargetType.None;
            }
            if (targetType == TargetType.Self)
            {
                targetList = new List<int>();
                // Self targets are fixed codes chosen by side. A Character with relation Friend
                // gets only 0xb, with Enemy only 0x15, and with any other relation both. A Monster
                // mirrors this.
                if (((this.UnitType == UnitType.Character) && (relationType != TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Monster) && (relationType != TargetRelationType.Friend)))
                {
                    targetList.Add(0xb);
                }
                if (((this.UnitType == UnitType.Monster) && (relationType != TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Character) && (relationType != TargetRelationType.Friend)))
                {
                    targetList.Add(0x15);
                }
                return targetType;
            }
            // Protector targets follow the same side rule as Self, using the fixed codes 12 and
            // 0x16.
            if (targetType == TargetType.Protector)
            {
                targetList = new List<int>();
                if (((this.UnitType == UnitType.Character) && (relationType != TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Monster) && (relationType != TargetRelationType.Friend)))
                {
                    targetList.Add(12);
                }
                if (((this.UnitType == UnitType.Monster) && (relationType != TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Character) && (relationType != TargetRelationType.Friend)))
                {
                    targetList.Add(0x16);
                }
                return targetType;
            }
            if (targetType == TargetType.Targeting)
            {
                targetList = new List<int>();
                // Relation Enemy for a Character, or Friend for a Monster, selects from the
                // monster list. All selects from both lists. Each candidate is still filtered by
                // the alive rule in AddTarget.
                if (((this.UnitType == UnitType.Character) && (relationType == TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Monster) && (relationType == TargetRelationType.Friend)) || (relationType == TargetRelationType.All))
                {
                    for (int i = 0; i < Singleton<DungeonManager>.Instance.MonsterList.Count; i++)
                    {
                        IUnit unit = Singleton<DungeonManager>.Instance.MonsterList[i];
                        AddTarget(aliveType, unit, targetList);
                    }
                }
                if (((this.UnitType == UnitType.Monster) && (relationType == TargetRelationType.Enemy)) || ((this.UnitType == UnitType.Character) && (relationType == TargetRelationType.Friend)) || (relationType == TargetRelationType.All))
                {
                    for (int j = 0; j < Singleton<DungeonManager>.Instance.CharList.Count; j++)
                    {
                        IUnit unit = Singleton<DungeonManager>.Instance.CharList[j];
                        AddTarget(aliveType, unit, targetList);
                    }
                }
                // Relation Self adds only this unit, through the same alive filter.
                if (relationType == TargetRelationType.Self)
                {
                    AddTarget(aliveType, this, targetList);
                }
                // For enemy targeting, each buff and debuff instance may then edit the list in
                // place, in buff-then-debuff order.
                if ((relationType == TargetRelationType.Enemy) && (targetType == TargetType.Targeting))
                {
                    using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            SkillInst skillInst = enumerator.Current;
                            if (skillInst != null)
                            {
                                skillInst.GetAvailableTarget(action, this, ref targetList);
                            }
                        }
                    }
                    using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            SkillInst skillInst = enumerator2.Current;
                            if (skillInst != null)
                            {
                                skillInst.GetAvailableTarget(action, this, ref targetList);
                            }
                        }
                    }
                }
                return targetType;
            }
            return TargetType.None;
        }

        /// <summary>
        /// Applies the alive filter. All accepts units with HP or with the Dead flag, so a unit at
        /// 0 HP without the flag is left out. Alive and None accept only units with HP. Dead
        /// accepts any unit at 0 HP or below, whatever its flags.
        /// </summary>
        private void AddTarget(TargetAliveType targetAlive, IUnit unit, List<int> targetList)
        {
            if (((targetAlive == TargetAliveType.All) && (unit.IsAlive() || !unit.IsAvailable())) || (((targetAlive == TargetAliveType.Alive) || (targetAlive == TargetAliveType.None)) && unit.IsAlive()))
            {
                targetList.Add(unit.UnitIndex);
            }
            else if ((targetAlive == TargetAliveType.Dead) && !unit.IsAlive())
            {
                targetList.Add(unit.UnitIndex);
            }
        }

        /// <summary>
        /// Performs one chosen action for this unit and returns how its turn proceeds. Over ends
        /// the turn, Doing continues it, Hold defers it, and Error rejects the input without
        /// spending power.
        /// </summary>
        public ActionProgress DoAction(ActionInput actionInput, CombatLogNode logNode)
        {
            // A null input is a pass: the unit's action turn ends through OnAction and
            // OnCasterPhaseOver.
            if (actionInput == null)
            {
                OnEvent(CombatEventType.OnAction, EventParamNone.Instance, logNode);
                OnEvent(CombatEventType.OnCasterPhaseOver, EventParamNone.Instance, logNode);
                return ActionProgress.Over;
            }
            // Index 6 bypasses this check. Any other action needs at least one of Skip, Hold,
            // Attack or Skill to still be allowed.
            if ((actionInput.ActionIndex != 6) && !CheckUnitActionState(UnitActionState.Skip) && !CheckUnitActionState(UnitActionState.Hold) && !CheckUnitActionState(UnitActionState.Attack) && !CheckUnitActionState(UnitActionState.Skill))
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }
            IAction action = GetAction(actionInput.ActionIndex);
            if (action == null)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }
            // A slot still on cooldown, or one costing more power than the unit has, is rejected
            // with an assert.
            if (action.IsCoolTime())
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }
            if (action.PowerCost > this._curPower)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }
            // The cost is read before the action runs. It is deducted afterwards only if the
            // action did not fail and is not a passive, and the pool floors at 0.
            int actionPowerCost = action.PowerCost;
            _curAction = action;
            ActionProgress progress = ActionProgress.Error;
            ActionLogNode parentLog = new ActionLogNode(DungeonLogType.DoAction, this, action, actionInput);
            // Monsters snapshot their aggro table as new UnitAggro copies before acting, so the
            // list from before the action is kept in _savedAggroList.
            if (this.UnitType == UnitType.Monster)
            {
                _savedAggroList.Clear();
                for (int i = 0; i < _aggroList.Count; i++)
                {
                    UnitAggro unitAggro = _aggroList[i];
                    UnitAggro aggro = new UnitAggro(unitAggro.Aggro, unitAggro.Unit);
                    _savedAggroList.Add(aggro);
                }
            }
            progress = action.DoAction(actionInput, parentLog);
            if ((progress != ActionProgress.Error) && (action.ActivateType != ActionActivateType.Passive))
            {
                _curPower -= actionPowerCost;
                if (_curPower < 0)
                {
                    _curPower = 0;
                }
            }
            // An action that has returned to Ready is released. One still casting stays in
            // _curAction so the next DoPreAction can continue it.
            if (action.ActionState == ActionState.Ready)
            {
                _curAction = null;
            }
            // A unit that became Dead during its own action always ends its turn.
            if (!IsAvailable())
            {
                progress = ActionProgress.Over;
            }
            // Hold defers the rest of the turn. Entering hold twice in a row asserts, and the
            // caster phase ends here.
            if (progress == ActionProgress.Hold)
            {
                DebugUtils.Assert(!_isHold);
                _isHold = true;
                OnEvent(CombatEventType.OnCasterPhaseOver, EventParamNone.Instance, parentLog);
            }
            // If the action took away every active option, for example by applying a mez to the
            // caster, a Doing result is turned into Over.
            if ((progress == ActionProgress.Doing) && (actionInput.ActionIndex != 6) && !CheckUnitActionState(UnitActionState.Skip) && !CheckUnitActionState(UnitActionState.Hold) && !CheckUnitActionState(UnitActionState.Attack) && !CheckUnitActionState(UnitActionState.Skill))
            {
                progress = ActionProgress.Over;
            }
            // On Over the end-of-turn events fire, unless the luck roll succeeded this turn. In
            // that case luck moves to 2 and no end events fire, so the unit gets a bonus action.
            if (progress == ActionProgress.Over)
            {
                if (_luckState != 1)
                {
                    OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, parentLog);
                    OnEvent(CombatEventType.OnCasterPhaseOver, EventParamNone.Instance, parentLog);
                    OnEvent(CombatEventType.OnAction, EventParamNone.Instance, parentLog);
                    OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, parentLog);
                }
                else
                {
                    _luckState = 2;
                }
                // When the bonus action later ends, luck is 2, so the events fire and OnAction
                // sets luck back to 0, which then clears hold here. The branch below runs only
                // right after 1 became 2.
                if (_luckState == 0)
                {
                    _isHold = false;
                }
                else if ((_luckState == 2) && !_isSkip)
                {
                    _shouldDecreaseCoolTime = true;
                }
            }
            else if (progress == ActionProgress.Doing)
            {
                OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, parentLog);
            }
            // Temporary stats last for one action. Afterwards the dungeon manager advances the
            // phase, updates aggro and records this action's log as the latest node.
            ResetTempStat();
            Singleton<DungeonManager>.Instance.OnPhaseSwitch(parentLog);
            Singleton<DungeonManager>.Instance.OnUpdateAggro(parentLog);
            Singleton<DungeonManager>.Instance.DungeonResult.LastLog = parentLog;
            Singleton<DungeonManager>.Instance.DungeonResult.AddNode(parentLog);
            // Characters also report the end of each skill action to the dungeon manager.
            if (((action != null) && (this.UnitType == UnitType.Character)) && (action is Skill))
            {
                Singleton<DungeonManager>.Instance.OnSkillActionOver(this, action);
            }
            return progress;
        }

        /// <summary>
        /// Runs the start of this unit's turn, before DoAction: turn events, cooldown and duration
        /// ticks, the luck roll and continuation of a running cast. It also logs the unit's current
        /// status codes.
        /// </summary>
        public virtual ActionProgress DoPreAction(CombatLogNode logNode)
        {
            // A Dead unit ends its turn at once, with no events and no log.
            if (CheckUnitState(UnitState.Dead))
            {
                return ActionProgress.Over;
            }
            // A normal turn raises OnTurn for regen and instance updates, except when continuing a
            // hold. It then ticks the registered instances through OnCasterTurn. A bonus lucky
            // action raises only OnTurnLucky.
            if (!WasLucky())
            {
                if (!_isHold)
                {
                    OnEvent(CombatEventType.OnTurn, EventParamNone.Instance, logNode);
                }
                OnCasterTurn(EventParamNone.Instance, logNode);
                _shouldDecreaseCoolTime = false;
            }
            else
            {
                OnEvent(CombatEventType.OnTurnLucky, EventParamNone.Instance, logNode);
            }
            // Skip lasts only for a single turn. It is cleared here unless the unit is continuing
            // a hold.
            if (!_isHold)
            {
                _isSkip = false;
            }
            ActionProgress progress = ActionProgress.Doing;
            bool isMezZero = false;
            // With no active option left, the turn is over at once and the log marks it as a mez
            // turn.
            if (!CheckUnitActionState(UnitActionState.Skip) && !CheckUnitActionState(UnitActionState.Hold) && !CheckUnitActionState(UnitActionState.Attack) && !CheckUnitActionState(UnitActionState.Skill))
            {
                progress = ActionProgress.Over;
                isMezZero = true;
            }
            else
            {
                // Luck is rolled only on a fresh turn of a living unit that is not holding.
                if (((this._luckState == 0) && !this._isHold) && this.IsAlive())
                {
                    // The chance is LuckProb put through enhancements. With LuckRating 1500 and no
                    // modifiers, this is 0.15 * 1 + 0 = 0.15, and a roll of 0.10 makes the unit
                    // lucky. A disabled LuckChance enhancement gives 0, so the unit cannot become
                    // lucky.
                    float luckProb = this.ApplyEnhance(EnhanceType.LuckChance, this.LuckProb);
                    bool out_luckProb = false;
                    float luckCheck = Singleton<DungeonManager>.Instance.CombatRandom.Prob();
                    if (luckCheck < luckProb)
                    {
                        out_luckProb = true;
                    }
                    if (out_luckProb)
                    {
                        this._luckState = 1;
                        LuckLogNode metaLog = new LuckLogNode(DungeonLogType.Luck, this);
                        logNode.AddResult(metaLog);
                        this.OnEvent(CombatEventType.OnLuck, EventParamNone.Instance, metaLog);
                    }
                }
                // A cast that is still running takes its next step here, and its result becomes
                // the pre-action result.
                if ((this._curAction != null) && this._curAction.IsCasting)
                {
                    progress = this._curAction.DoPreAction(logNode);
                }
            }
            // The pre-action log stores the status codes built now, including the cast, channel
            // and mez codes.
            List<long> statusList = new List<long>();
            OnUpdateStatus(ref statusList);
            PreActionLogNode actionLog = new PreActionLogNode(DungeonLogType.PreAction, this, _curAction, statusList, isMezZero);
            logNode.AddResult(actionLog);
            if (progress == ActionProgress.Over)
            {
                // Same end-of-turn handling as in DoAction. The lucky branch here also fires
                // OnCasterTurnOver, which DoAction's lucky branch does not.
                if (_luckState != 1)
                {
                    OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, actionLog);
                    OnEvent(CombatEventType.OnCasterPhaseOver, EventParamNone.Instance, actionLog);
                    OnEvent(CombatEventType.OnAction, EventParamNone.Instance, actionLog);
                    OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, actionLog);
                }
                else
                {
                    _luckState = 2;
                    OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, actionLog);
                }
                if (_luckState == 0)
                {
                    _isHold = false;
                }
                // A cast that finished during its continuation is released.
                if ((_curAction != null) && (_curAction.ActionState == ActionState.Ready))
                {
                    _curAction = null;
                }
            }
            else if (progress == ActionProgress.Doing)
            {
                OnEvent(CombatEventType.OnCasterTurnOver, EventParamNone.Instance, actionLog);
            }
            // Temporary stats are cleared and the phase advances against the caller's log node,
            // not the pre-action log.
            ResetTempStat();
            Singleton<DungeonManager>.Instance.OnPhaseSwitch(logNode);
            return progress;
        }

        /// <summary>
        /// The base unit keeps no aggro table, so every aggro change reports false.
        /// </summary>
        public virtual bool UpdateAggro(IUnit unit, int aggro, SkillOutputActive output, CombatLogNode logNode) =>
            false;

        public virtual bool SetAggro(IUnit unit, int aggro, CombatLogNode logNode) =>
            false;

        public virtual bool ResetAggro(IUnit unit, CombatLogNode logNode) =>
            false;

        /// <summary>
        /// Interrupts this unit's cast on behalf of another unit's skill output. Immunity blocks
        /// the interrupt and is marked on the output. The action itself must agree to cancel before
        /// the interrupt is logged and OnCancelCasting fires.
        /// </summary>
        public virtual bool InterruptCasting(SkillOutputActive output, CombatLogNode logNode)
        {
            if (_curAction == null)
            {
                return false;
            }
            if (ApplyImmune(output))
            {
                output.IsImmune = true;
                return false;
            }
            if (!_curAction.CancelCasting(logNode))
            {
                return false;
            }
            InterruptSkillCompLogNode act = new InterruptSkillCompLogNode(DungeonLogType.Interrupt, output, _curAction);
            logNode.AddResult(act);
            OnEvent(CombatEventType.OnCancelCasting, new EventParamAction(_curAction, null), act);
            _curAction = null;
            return true;
        }

        /// <summary>
        /// Cancels this unit's own cast without an immunity check. It is used, for example, when a
        /// new mez forbids skills. It logs a CancelCasting node instead of an Interrupt node.
        /// </summary>
        public virtual bool CancelCasting(CombatLogNode logNode)
        {
            if (_curAction == null)
            {
                return false;
            }
            if (!_curAction.CancelCasting(logNode))
            {
                return false;
            }
            CancelCastingLogNode act = new CancelCastingLogNode(DungeonLogType.CancelCasting, this, _curAction);
            logNode.AddResult(act);
            OnEvent(CombatEventType.OnCancelCasting, new EventParamAction(_curAction, null), act);
            _curAction = null;
            return true;
        }

        public virtual bool ChangeAggro(IUnit caster, float rate, CombatLogNode logNode) =>
            true;

        /// <summary>
        /// Changes the cool time of every skill by the given amount, except the skill instance
        /// passed as action, which is matched by reference. It always reports true.
        /// </summary>
        public virtual bool ApplyCooldown(IUnit caster, IAction action, int amount)
        {
            using (List<Skill>.Enumerator enumerator = _skills.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Skill skill = enumerator.Current;
                    if (!object.ReferenceEquals(action, skill))
                    {
                        skill.ChangeCoolTime(amount);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Result = inValue * percent + flat, where percent and flat come from GetEnhanceValue.
        /// With inValue 0.15, percent 1.2 and flat 0.05, the result is 0.23. If the enhancement is
        /// disabled the result is 0, not the input.
        /// </summary>
        public virtual float ApplyEnhance(EnhanceType enhanceType, float inValue)
        {
            float absValue = 0f;
            float percentValue = 0f;
            if (CheckDisableEnhance(enhanceType, null))
            {
                return 0f;
            }
            GetEnhanceValue(enhanceType, null, ref absValue, ref percentValue);
            float outValue = (inValue * percentValue) + absValue;
            return outValue;
        }

        /// <summary>
        /// Uses the same formula, but the modifiers are gathered against the given output. The new
        /// value is returned and not written into the output.
        /// </summary>
        public virtual float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output, float inValue)
        {
            float absValue = 0f;
            float percentValue = 0f;
            if (CheckDisableEnhance(enhanceType, null))
            {
                return 0f;
            }
            GetEnhanceValue(enhanceType, output, ref absValue, ref percentValue);
            float outValue = (inValue * percentValue) + absValue;
            return outValue;
        }

        /// <summary>
        /// Rewrites output.Amount in place and also returns it. If the enhancement is disabled, or
        /// the final amount is zero or less, the output is zeroed.
        /// </summary>
        public virtual float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output)
        {
            float absValue = 0f;
            float percentValue = 0f;
            if (CheckDisableEnhance(enhanceType, output))
            {
                output.SetZero();
                return 0f;
            }
            GetEnhanceValue(enhanceType, output, ref absValue, ref percentValue);
            // For Characters, direct and indirect amounts gain the caster's stat probability for
            // the skill's school as extra percent. Only positive values count. With percent 1.0, a
            // school probability of 0.1 and amount 200, the amount becomes 220 before the flat
            // part.
            if (this.UnitType == UnitType.Character)
            {
                if ((enhanceType == EnhanceType.AmountDirect) || (enhanceType == EnhanceType.AmountIndirect))
                {
                    Character chr = this as Character;
                    float schoolChance = 0f;
                    SkillSchoolType schoolType = output.SkillComp.SchoolType;
                    switch (schoolType)
                    {
                        case SkillSchoolType.Str:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierStr);
                            break;

                        case SkillSchoolType.Int:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierInt);
                            break;

                        case SkillSchoolType.Dex:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierDex);
                            break;

                        case SkillSchoolType.Spr:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierSpr);
                            break;

                        case SkillSchoolType.Vit:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierVit);
                            break;

                        case SkillSchoolType.Luk:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierLuk);
                            break;

                        case SkillSchoolType.Gut:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierGut);
                            break;

                        case SkillSchoolType.Unique:
                            schoolChance = chr.GetStatProb(StatType.AttackModifierUnique);
                            break;
                    }
                    if (schoolChance > 0f)
                    {
                        percentValue += schoolChance;
                    }
                }
            }
            // Character heals add one percent per point of the AttackModifierHeal equipment stat.
            // A value of 15 adds 0.15 to the multiplier.
            if ((this.UnitType == UnitType.Character) && (enhanceType == EnhanceType.HealAmount))
            {
                int grade = GetEquipStat(StatType.AttackModifierHeal);
                percentValue += grade * 0.01f;
            }
            output.Amount *= percentValue;
            output.Amount += absValue;
            if (output.Amount <= 0f)
            {
                output.SetZero();
            }
            return output.Amount;
        }

        /// <summary>
        /// Folds the modifiers for one enhancement type into a flat amount and a multiplier. Buffs,
        /// debuffs and the received auras that are active against the output's target all add to
        /// the same accumulators. The multiplier is retChance * statChance, both starting at 1, and
        /// the flat amount starts at 0. It always returns true.
        /// </summary>
        public bool GetEnhanceValue(EnhanceType enhanceType, SkillOutputActive output, ref float absValue, ref float percentValue)
        {
            float enhanceAmount = 0f;
            float totalChance = 1f;
            float retChance = 1f;
            float statChance = 1f;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetEnhanceValue(enhanceType, output, ref enhanceAmount, ref retChance, ref statChance);
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetEnhanceValue(enhanceType, output, ref enhanceAmount, ref retChance, ref statChance);
                    }
                }
            }
            // Without an output, auras are checked for activity against a null target.
            IUnit target = null;
            if (output != null)
            {
                target = output.Target;
            }
            using (List<PassiveSkillComp>.Enumerator enumerator3 = AuraList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    PassiveSkillComp aura = enumerator3.Current;
                    if ((aura != null) && (aura.CheckActive(target, output, null) > 0))
                    {
                        aura.GetEnhanceValue(enhanceType, ref enhanceAmount, ref retChance, ref statChance);
                    }
                }
            }
            totalChance = retChance * statChance;
            absValue = enhanceAmount;
            percentValue = totalChance;
            return true;
        }

        /// <summary>
        /// True as soon as any buff, debuff or active received aura disables this enhancement type.
        /// Buffs are checked first and the search stops at the first hit.
        /// </summary>
        public bool CheckDisableEnhance(EnhanceType enhanceType, SkillOutputActive output)
        {
            IUnit target;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    if ((skillInst != null) && skillInst.CheckDisableEnhance(enhanceType, output))
                    {
                        return true;
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if ((skillInst != null) && skillInst.CheckDisableEnhance(enhanceType, output))
                    {
                        return true;
                    }
                }
            }
            target = null;
            if (output != null)
            {
                target = output.Target;
            }
            List<PassiveSkillComp>.Enumerator enumerator3 = AuraList.GetEnumerator();
            while (enumerator3.MoveNext())
            {
                PassiveSkillComp aura = enumerator3.Current;
                if (((aura != null) && (aura.CheckActive(target, output, null) > 0)) && aura.CheckDisableEnhance(enhanceType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same fold as GetEnhanceValue, keyed by a passive component instead of an
        /// enhancement type. Auras are checked for activity with no context. The result is inValue
        /// * retChance * statChance + flat amount.
        /// </summary>
        public float GetAmountValue(PassiveSkillComp skillComp, float inValue)
        {
            float amountValue = 0f;
            float percentValue = 1f;
            float retChance = 1f;
            float statChance = 1f;
            for (int i = 0; i < _buffList.Count; i++)
            {
                SkillInst skillInst = _buffList[i];
                if (skillInst != null)
                {
                    skillInst.GetAmountValue(skillComp, ref amountValue, ref retChance, ref statChance);
                }
            }
            for (int i = 0; i < _debuffList.Count; i++)
            {
                SkillInst skillInst = _debuffList[i];
                if (skillInst != null)
                {
                    skillInst.GetAmountValue(skillComp, ref amountValue, ref retChance, ref statChance);
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator = AuraList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PassiveSkillComp aura = enumerator.Current;
                    if ((aura != null) && (aura.CheckActive(null, null, null) > 0))
                    {
                        aura.GetAmountValue(skillComp, ref amountValue, ref retChance, ref statChance);
                    }
                }
            }
            percentValue = retChance * statChance;
            float outValue = (inValue * percentValue) + amountValue;
            return outValue;
        }

        /// <summary>
        /// Adjusts a new instance's duration using only buffs and debuffs. Flat values add up.
        /// Positive percents add to one multiplier, and zero or negative percents multiply into
        /// another. The result is truncated toward zero.
        /// </summary>
        public virtual int ApplyDuration(SkillInst inInst, int inValue)
        {
            float outValueAmount = 0f;
            float outValuePercent = 1f;
            float retChance = 1f;
            float statChance = 1f;
            float curValue = 0f;
            float curPercent = 0f;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    curValue = 0f;
                    curPercent = 0f;
                    if (skillInst != null)
                    {
                        skillInst.GetDurationValue(inInst, ref curValue, ref curPercent);
                        outValueAmount += curValue;
                        // Worked case: base 3 turns, a buff giving +50% and a debuff giving -20%
                        // with +1 flat. This yields 1.5 * 0.8 = 1.2, and 3 * 1.2 + 1 = 4.6, which
                        // becomes 4.
                        if (curPercent > 0f)
                        {
                            retChance += curPercent / 100f;
                        }
                        else
                        {
                            statChance *= 1f + (curPercent / 100f);
                        }
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    curValue = 0f;
                    curPercent = 0f;
                    if (skillInst != null)
                    {
                        skillInst.GetDurationValue(inInst, ref curValue, ref curPercent);
                        outValueAmount += curValue;
                        if (curPercent > 0f)
                        {
                            retChance += curPercent / 100f;
                        }
                        else
                        {
                            statChance *= 1f + (curPercent / 100f);
                        }
                    }
                }
            }
            outValuePercent = retChance * statChance;
            int outValue = (int)((inValue * outValuePercent) + outValueAmount);
            return outValue;
        }

        /// <summary>
        /// Folds mez grade changes from buffs and debuffs with the same positive-adds,
        /// negative-multiplies rule as ApplyDuration. ApplyResist calls it on the caster.
        /// </summary>
        public virtual int ApplyMezGrade(SkillInst inInst, int inValue)
        {
            float outValueAmount = 0f;
            float outValuePercent = 1f;
            float retChance = 1f;
            float statChance = 1f;
            float curValue = 0f;
            float curPercent = 0f;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    curValue = 0f;
                    curPercent = 0f;
                    if (skillInst != null)
                    {
                        skillInst.GetMezValue(inInst, ref curValue, ref curPercent);
                        outValueAmount += curValue;
                        if (curPercent > 0f)
                        {
                            retChance += curPercent / 100f;
                        }
                        else
                        {
                            statChance *= 1f + (curPercent / 100f);
                        }
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    curValue = 0f;
                    curPercent = 0f;
                    if (skillInst != null)
                    {
                        skillInst.GetMezValue(inInst, ref curValue, ref curPercent);
                        outValueAmount += curValue;
                        if (curPercent > 0f)
                        {
                            retChance += curPercent / 100f;
                        }
                        else
                        {
                            statChance *= 1f + (curPercent / 100f);
                        }
                    }
                }
            }
            outValuePercent = retChance * statChance;
            int outValue = (int)((inValue * outValuePercent) + outValueAmount);
            return outValue;
        }

        /// <summary>
        /// Computes the effective cooldown from the skill's original value. Buffs, debuffs and the
        /// received auras active for this skill fold into flat, ret and stat accumulators. The
        /// result, (orig * ret * stat) + flat, is truncated to an int.
        /// </summary>
        public virtual int ApplyCooldown(Skill skill)
        {
            int inValue = skill.CooldownOrig;
            float outRetAmount = 0f;
            float outRetPercent = 1f;
            float outStatPercent = 1f;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetCooldownValue(skill, ref outRetAmount, ref outRetPercent, ref outStatPercent);
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetCooldownValue(skill, ref outRetAmount, ref outRetPercent, ref outStatPercent);
                    }
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator3 = AuraList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    PassiveSkillComp aura = enumerator3.Current;
                    if ((aura != null) && (aura.CheckActive(skill, null) > 0))
                    {
                        aura.GetEnhanceValue(EnhanceType.Cooldown, ref outRetAmount, ref outRetPercent, ref outStatPercent);
                    }
                }
            }
            float amountValue = outRetPercent * outStatPercent;
            int outValue = (int)((inValue * amountValue) + outRetAmount);
            return outValue;
        }

        /// <summary>
        /// Computes the effective power cost in two stages, each as (value + flat) * (100 +
        /// percent) / 100: buffs first, then debuffs on the result. Original 40 with buffs of -10
        /// and -20% gives 30 * 0.8 = 24. Debuffs of +5 and +50% then give 29 * 1.5 = 43.5, so the
        /// cost is 43.
        /// </summary>
        public virtual int ApplyPowerCost(Skill skill)
        {
            int inValue = skill.PowerCostOrig;
            float outValueAmount = 0f;
            float outValuePercent = 0f;
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetPowerCostValue(skill, ref outValueAmount, ref outValuePercent);
                    }
                }
            }
            float outValue = (inValue + outValueAmount) * ((100f + outValuePercent) / 100f);
            outValueAmount = 0f;
            outValuePercent = 0f;
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetPowerCostValue(skill, ref outValueAmount, ref outValuePercent);
                    }
                }
            }
            outValue = (outValue + outValueAmount) * ((100f + outValuePercent) / 100f);
            return (int)outValue;
        }

        /// <summary>
        /// This base version only asserts and returns true, without changing the output.
        /// </summary>
        public virtual bool ApplyCritical(SkillOutputActive output, bool isForce)
        {
            DebugUtils.Assert(false);
            return true;
        }

        /// <summary>
        /// Reduces physical damage by armor and magical damage by spell resist, both on the curve
        /// amount * (1 - v / (v + 1000)). Returns false, leaving the amount unchanged, for non-active components or
        /// when defence is ignored.
        /// </summary>
        public virtual bool ApplyDefence(SkillOutputActive output, IUnit caster)
        {
            float inValue = output.Amount;
            float outValue = output.Amount;
            ActiveSkillComp activeComp = output.SkillComp as ActiveSkillComp;
            if (activeComp == null)
            {
                return false;
            }
            if (output.IsIgnoreDefence)
            {
                return false;
            }
            if (activeComp.AmountType == ActiveAmountType.Physical)
            {
                int defence = this.Armor;
                // Armor goes through ApplyEnhance first. If that enhancement is disabled, the
                // armor becomes 0 and no reduction applies.
                defence = (int)this.ApplyEnhance(EnhanceType.Armor, (float)defence);
                // A Character caster ignores a share of the armor. With armor 500 and IgnorDefence
                // 0.2, the armor drops to 400. The factor is then 1 - 400/1400 ≈ 0.714, so 280
                // damage becomes 200.
                if (caster.UnitType == UnitType.Character)
                {
                    Character chr = caster as Character;
                    float chance = chr.GetStatProb(StatType.IgnorDefence);
                    if (chance > 0f)
                    {
                        defence -= (int)(defence * chance);
                    }
                }
                outValue = inValue * (1f - (((float)defence) / ((float)(defence + 0x3e8))));
            }
            else if (activeComp.AmountType == ActiveAmountType.Magical)
            {
                // Magical damage is scaled by SpellResist on the same curve.
                int resist = this.SpellResist;
                resist = (int)this.ApplyEnhance(EnhanceType.SpellResist, (float)resist);
                if (caster.UnitType == UnitType.Character)
                {
                    Character chr = caster as Character;
                    float chance = chr.GetStatProb(StatType.IgnorResist);
                    if (chance > 0f)
                    {
                        resist -= (int)(resist * chance);
                    }
                }
                outValue = inValue * (1f - (((float)resist) / ((float)(resist + 0x3e8))));
            }
            output.Amount = outValue;
            return true;
        }

        /// <summary>
        /// Reduces incoming amounts for a unit that is clearly faster than the caster. The
        /// reduction applies only when the target's initiative is at least the caster's plus
        /// max(15, 10% of the target's), and it is capped at 20%.
        /// </summary>
        public virtual bool ApplyInitial(SkillOutputActive output)
        {
            float inValue = output.Amount;
            float outValue = output.Amount;
            if (output.IgnoreInitial)
            {
                return false;
            }
            int casterInitial = output.Caster.Initiative;
            int targetInitial = this.Initiative;
            // The threshold is 15 until the target's initiative passes 150, after which it is 10%
            // of that initiative.
            float delta = ((0.1 * targetInitial) <= 15.0) ? 15f : (0.1f * targetInitial);
            float evasion = 0f;
            if (targetInitial >= (casterInitial + delta))
            {
                // Caster 100 and target 140: the threshold is 15, and 140 ≥ 115, so evasion is 0.5
                // * 40 / 140 ≈ 0.143 and 100 becomes about 85.7. Caster 100 and target 300 would
                // give 0.333, which is capped at 0.2.
                evasion = (0.5f * (targetInitial - casterInitial)) / ((float)targetInitial);
                if (evasion > 0.2)
                {
                    evasion = 0.2f;
                }
            }
            outValue = inValue * (1f - evasion);
            output.Amount = outValue;
            return true;
        }

        /// <summary>
        /// Checks whether an incoming active skill output is blocked. Non-active outputs are never
        /// blocked. A unit without HP blocks everything, unless the output ignores immunity.
        /// Otherwise the first passive component on a buff or debuff that reports immunity blocks
        /// it.
        /// </summary>
        public virtual bool ApplyImmune(SkillOutputActive output)
        {
            List<PassiveSkillComp> immunePassiveList = new List<PassiveSkillComp>();
            ActiveSkillComp activeComp = output.SkillComp as ActiveSkillComp;
            if (activeComp == null)
            {
                return false;
            }
            if (!this.IsAlive())
            {
                return true;
            }
            if (output.IgnoreImmune)
            {
                return false;
            }
            // Every passive component of every buff and debuff is collected, not only Immune ones.
            // Received auras are not included.
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst inst = enumerator.Current;
                    if (inst != null)
                    {
                        immunePassiveList.AddRange(inst.PassiveList);
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst inst2 = enumerator2.Current;
                    if (inst2 != null)
                    {
                        immunePassiveList.AddRange(inst2.PassiveList);
                    }
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator3 = immunePassiveList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    PassiveSkillComp passiveComp = enumerator3.Current;
                    if (passiveComp.CheckImmune(activeComp))
                    {
                        SkillInst skillInst = passiveComp.SkillInst;
                        // A successful block spends stacks from the instance that granted it,
                        // through DoStack with the negated StackSpend.
                        skillInst?.DoStack(skillInst.StackSpend * -1);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether a new skill instance is blocked from landing. A unit without HP blocks it
        /// unless the instance carries ImmuneDebuffWhenDeath. Any ImmuneBreak effect lets it
        /// through. Confuse blocks every instance. Otherwise Immune passives on buffs and debuffs
        /// decide, and a successful block spends stacks.
        /// </summary>
        public virtual bool ApplyImmune(SkillInst inst)
        {
            if (!this.IsAlive() && !inst.GetPassiveComp(PassiveEffectType.ImmuneDebuffWhenDeath, null))
            {
                return true;
            }
            List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
            // ImmuneBreak is looked up on buffs, debuffs and received auras, and it overrides both
            // Confuse and the Immune passives checked below.
            GetPassiveComp(SkillContinuousType.All, PassiveEffectType.ImmuneBreak, passiveList);
            if (passiveList.Count > 0)
            {
                return false;
            }
            if (CheckUnitState(UnitState.Confuse))
            {
                return true;
            }
            List<PassiveSkillComp> immunePassiveList = new List<PassiveSkillComp>();
            using (List<SkillInst>.Enumerator enumerator2 = _buffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetPassiveComp(PassiveEffectType.Immune, immunePassiveList);
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator3 = _debuffList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    SkillInst skillInst = enumerator3.Current;
                    if (skillInst != null)
                    {
                        skillInst.GetPassiveComp(PassiveEffectType.Immune, immunePassiveList);
                    }
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator4 = immunePassiveList.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    // Components gathered as Immune are treated as ImmunePassiveComp.
                    ImmunePassiveComp passiveComp = (ImmunePassiveComp)enumerator4.Current;
                    if (passiveComp.CheckImmune(inst))
                    {
                        SkillInst skillInst = passiveComp.SkillInst;
                        skillInst?.DoStack(skillInst.StackSpend * -1);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rolls whether this unit shrugs off a debuff's mez effects, returning true on the first
        /// mez component it resists. Buffs are never resisted, and a debuff without mez components
        /// is never resisted.
        /// </summary>
        public virtual bool ApplyResist(IUnit caster, SkillInst inst)
        {
            if (inst.BenefitType == SkillContinuousType.Debuff)
            {
                List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
                passiveList.Clear();
                inst.GetPassiveComp(PassiveEffectType.Mez, passiveList);
                for (int i = passiveList.Count - 1; i >= 0; i--)
                {
                    MezPassiveComp mezComp = passiveList[i] as MezPassiveComp;
                    if (mezComp != null)
                    {
                        if (mezComp.MezType == MezType.Fear)
                        {
                            passiveList.RemoveAt(i);
                        }
                        // The grade is the component's base grade adjusted by the caster's buffs
                        // and debuffs, then clamped to 0..4 to stay inside the table rows.
                        int mezGrade = caster.ApplyMezGrade(inst, mezComp.MezGrade);
                        if (mezGrade < 0)
                        {
                            mezGrade = 0;
                        }
                        else if (mezGrade > 4)
                        {
                            mezGrade = 4;
                        }
                        float retChance = 0f;
                        // Row is the mez grade and column is this unit's UnitGrade. For example,
                        // grade 2 against UnitGrade 2 reads 0.3.
                        float[,] resistChance = new float[,] { { 1f, 1f, 1f, 1f, 1f, 1f }, { 1f, 1f, 0.15f, 0f, 0f, 0f }, { 1f, 1f, 0.3f, 0.15f, 0f, 0f }, { 1f, 1f, 0.5f, 0.3f, 0.15f, 0f }, { 1f, 1f, 1f, 0.5f, 0.3f, 0f } };
                        retChance = resistChance[mezGrade, this.UnitGrade];
                        int gradeDifference = (int)((mezComp.MezGrade > 0) ? 1 : 0);
                        int gradeDefence = (int)((this.UnitGrade > 0) ? 1 : 0);
                        // A target at least 20 initiative faster lowers the chance by (casterInit
                        // / targetInit - 1), but only when both the base mez grade and UnitGrade
                        // are above 0. With 100 against 150 the chance falls by about 0.333, so
                        // 0.3 becomes about -0.033.
                        if ((caster.Initiative + 20) <= this.Initiative)
                        {
                            retChance += ((((float)caster.Initiative) / ((float)this.Initiative)) - 1f) * gradeDifference * gradeDefence;
                        }
                        // The roll is compared with the chance: a roll above it means the mez is
                        // resisted.
                        float mezCheck = Singleton<DungeonManager>.Instance.CombatRandom.Prob();
                        if (mezCheck > retChance)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares raw stored HP with MaxHP. At 30 of 120 HP the ratio is 0.25, so
        /// IsNearDeath(0.3) is true.
        /// </summary>
        public bool IsNearDeath(float percent)
        {
            float currentPercent = ((float)_curHP) / ((float)MaxHP);
            if (currentPercent <= percent)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Alive means HP is above zero. It is a separate test from IsAvailable, which looks only
        /// at the Dead flag, and the two differ between the moment HP reaches zero and OnDead
        /// setting the flag.
        /// </summary>
        public bool IsAlive() =>
            (_curHP > 0);

        public bool IsAvailable() =>
            !CheckUnitState(UnitState.Dead);

        /// <summary>
        /// Searches buffs, debuffs and the instances behind received auras for an instance with the
        /// given code.
        /// </summary>
        public bool HaveContinuous(long continuousCode)
        {
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    if ((skillInst != null) && (skillInst.Code == continuousCode))
                    {
                        return true;
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    if ((skillInst != null) && (skillInst.Code == continuousCode))
                    {
                        return true;
                    }
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator3 = AuraList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    PassiveSkillComp passiveSkill = enumerator3.Current;
                    if (passiveSkill != null)
                    {
                        SkillInst skillInst = passiveSkill.SkillInst;
                        if ((skillInst != null) && (skillInst.Code == continuousCode))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Start-of-turn upkeep. It regenerates HP and power, except during a lucky bonus action,
        /// and then prunes expired instances.
        /// </summary>
        private bool OnTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            if (_lastDurationTurn >= Singleton<DungeonManager>.Instance.CurTurn)
            {
                return false;
            }
            if (!IsAlive())
            {
                return false;
            }
            _lastOnTurn = Singleton<DungeonManager>.Instance.CurTurn;
            // OnHealedMaxHP fires whenever HP is at its maximum after regen, including when it was
            // already full.
            if ((_luckState != 2) && IsAlive())
            {
                ChangeHP(HPRegen);
                ChangePower(PowerRegen);
                if (CurHP == MaxHP)
                {
                    OnEvent(CombatEventType.OnHealedMaxHP, eventParam, logNode);
                }
            }
            OnUpdateContinuous(logNode);
            return false;
        }

        /// <summary>
        /// Handles a death event. If the unit's HP is still above zero when this runs, the death is
        /// treated as salvaged and only OnDeadSalvation fires. Otherwise the unit is marked Dead
        /// and its instances are killed, except where ImmuneDebuffWhenDeath applies.
        /// </summary>
        private bool OnDead(IEventParam eventParam, CombatLogNode logNode)
        {
            this.AddDeathCount();
            if (this.IsAlive())
            {
                this.OnEvent(CombatEventType.OnDeadSalvation, new EventParamUnit(this), logNode);
                return false;
            }
            this.OnEvent(CombatEventType.OnDeadCompletely, new EventParamUnit(this), logNode);
            List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
            // Any ImmuneDebuffWhenDeath effect on buffs, debuffs or received auras keeps the unit
            // from being flagged Dead.
            if (!this.GetPassiveComp(SkillContinuousType.All, PassiveEffectType.ImmuneDebuffWhenDeath, passiveList))
            {
                this.UnitState = UnitState.Dead;
            }
            // Each instance is checked on its own, with the list cleared each time. Instances
            // without the protective effect are marked Dead so that OnUpdateContinuous prunes
            // them.
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    passiveList.Clear();
                    if (skillInst != null)
                    {
                        if (!skillInst.GetPassiveComp(PassiveEffectType.ImmuneDebuffWhenDeath, passiveList))
                        {
                            skillInst.State = SkillInstState.Dead;
                        }
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = _debuffList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst skillInst = enumerator2.Current;
                    passiveList.Clear();
                    if (skillInst != null)
                    {
                        if (!skillInst.GetPassiveComp(PassiveEffectType.ImmuneDebuffWhenDeath, passiveList))
                        {
                            skillInst.State = SkillInstState.Dead;
                        }
                    }
                }
            }
            OnUpdateContinuous(logNode);
            DieLogNode dieLog = new DieLogNode(DungeonLogType.Die, this);
            logNode.AddResult(dieLog);
            // The dungeon manager is told last, after the pruning and the death log.
            Singleton<DungeonManager>.Instance.OnDead(this, dieLog);
            return false;
        }

        /// <summary>
        /// Brings a unit back into combat.
        /// </summary>
        private bool OnRevive(IEventParam eventParam, CombatLogNode logNode)
        {
            _curTurn = Singleton<DungeonManager>.Instance.CurTurn;
            // OnEnterCombat does its reset only if HP is already above zero, so HP must be
            // restored before this event, for example by ResetHP, which also clears Dead.
            OnEnterCombat(eventParam, logNode);
            OnUpdateContinuous(logNode);
            // Ready is ORed in through the property setter, so this adds a flag rather than
            // clearing any.
            UnitState = UnitState.Ready;
            Singleton<DungeonManager>.Instance.OnRevive(this);
            return false;
        }

        /// <summary>
        /// Forces the aura caches and the stat-component cache to rebuild on their next read, then
        /// recomputes combat stats.
        /// </summary>
        public override void ResetTemp()
        {
            _auraList.OnReset();
            _auraContinuousList.OnReset();
            ClearBaseStat();
            OnUpdateStat(true);
        }

        /// <summary>
        /// Rebuilds the stat-component list, lets each component clear its temporary data, and then
        /// resets the list again so the next reader gathers it afresh.
        /// </summary>
        public void ClearBaseStat()
        {
            _passiveSkillCompList.OnReset();
            List<PassiveSkillComp> passiveStatComp = GetPassiveStatComp();
            for (int j = 0; j < passiveStatComp.Count; j++)
            {
                PassiveSkillComp passiveComp = passiveStatComp[j];
                if (passiveComp != null)
                {
                    passiveComp.ResetTemp();
                }
            }
            _passiveSkillCompList.OnReset();
        }

        /// <summary>
        /// Two passes over the stats. Every stat's OnUpdateStatPost runs only after every stat's
        /// OnUpdateStat has finished, so the post step never sees another stat's stale first-pass
        /// value.
        /// </summary>
        public void OnUpdateStat(bool isCombat = true)
        {
            List<PassiveSkillComp> passiveStatComp = GetPassiveStatComp();
            using (Dictionary<StatType, UnitStat>.Enumerator enumerator = _statMap.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<StatType, UnitStat> base2 = enumerator.Current;
                    UnitStat stat = base2.Value;
                    stat.OnUpdateStat(isCombat, passiveStatComp);
                }
            }
            using (Dictionary<StatType, UnitStat>.Enumerator enumerator2 = _statMap.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    KeyValuePair<StatType, UnitStat> base3 = enumerator2.Current;
                    UnitStat stat = base3.Value;
                    stat.OnUpdateStatPost(isCombat, passiveStatComp);
                }
            }
        }

        /// <summary>
        /// Removes every instance that is no longer live, then rebuilds the state and action flags
        /// from the mez effects that remain. It also cancels a cast the unit may no longer
        /// continue. The whole body is skipped unless the lock stack is acquired.
        /// </summary>
        public virtual void OnUpdateContinuous(CombatLogNode logNode)
        {
            LockStackBlock lockStackBlock = new LockStackBlock(this._lockStack);
            if (lockStackBlock.IsSuccess())
            {
                SkillInst inst;
                // Exit events run over array snapshots, so handlers can change the real lists
                // without breaking iteration. A run-out duration raises OnDurationOver, and any
                // other end raises OnBreak.
                SkillInst[] tempBuffList = this._buffList.ToArray();
                for (int tempIndex = 0; tempIndex < tempBuffList.Length; tempIndex++)
                {
                    inst = tempBuffList[tempIndex];
                    if ((inst != null) && !inst.IsLive())
                    {
                        IEventParam param = new EventParamSkillOutput(inst);
                        if (inst.IsDurationOver())
                        {
                            inst.OnEvent(CombatEventType.OnDurationOver, param, logNode);
                        }
                        else
                        {
                            inst.OnEvent(CombatEventType.OnBreak, param, logNode);
                        }
                        inst.OnEvent(CombatEventType.OnExit, param, logNode);
                        inst.OnExit(param, logNode);
                    }
                }
                SkillInst inst2;
                SkillInst[] tempDebuffList = this._debuffList.ToArray();
                for (int tempIndex = 0; tempIndex < tempDebuffList.Length; tempIndex++)
                {
                    inst2 = tempDebuffList[tempIndex];
                    if ((inst2 != null) && !inst2.IsLive())
                    {
                        IEventParam param = new EventParamSkillOutput(inst2);
                        if (inst2.IsDurationOver())
                        {
                            inst2.OnEvent(CombatEventType.OnDurationOver, param, logNode);
                        }
                        else
                        {
                            inst2.OnEvent(CombatEventType.OnBreak, param, logNode);
                        }
                        inst2.OnEvent(CombatEventType.OnExit, param, logNode);
                        inst2.OnExit(param, logNode);
                    }
                }
                // Removal walks backwards so RemoveAt does not shift unvisited entries. Instances
                // registered in _skillInstList receive OnExit a second time here.
                for (int i = this._buffList.Count - 1; i >= 0; i--)
                {
                    inst = this._buffList[i];
                    if ((inst != null) && !inst.IsLive())
                    {
                        this._buffList.RemoveAt(i);
                        if (this._skillInstList.Contains(inst))
                        {
                            IEventParam param = new EventParamSkillOutput(inst);
                            inst.OnEvent(CombatEventType.OnExit, param, logNode);
                            inst.OnExit(param, logNode);
                        }
                        RemoveContinuousLogNode act = new RemoveContinuousLogNode(DungeonLogType.BuffRemove, inst);
                        logNode.AddResult(act);
                    }
                }
                for (int j = this._debuffList.Count - 1; j >= 0; j--)
                {
                    inst2 = this._debuffList[j];
                    if ((inst2 != null) && !inst2.IsLive())
                    {
                        this._debuffList.RemoveAt(j);
                        if (this._skillInstList.Contains(inst2))
                        {
                            IEventParam param = new EventParamSkillOutput(inst2);
                            inst2.OnEvent(CombatEventType.OnExit, param, logNode);
                            inst2.OnExit(param, logNode);
                        }
                        RemoveContinuousLogNode act = new RemoveContinuousLogNode(DungeonLogType.DebuffRemove, inst2);
                        logNode.AddResult(act);
                    }
                }
                // Unless Dead, all state flags are replaced by Ready and then rebuilt. Removed mez
                // therefore disappears, and mez that remains is set again below.
                if (!this.CheckUnitState(UnitState.Dead))
                {
                    this._unitState = UnitState.Ready;
                }
                // Mez passives from buffs and from debuffs are gathered. Each call also appends
                // the received auras of the Mez type.
                List<PassiveSkillComp> passiveList = new List<PassiveSkillComp>();
                this.GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.Mez, passiveList);
                this.GetPassiveComp(SkillContinuousType.Debuff, PassiveEffectType.Mez, passiveList);
                for (int i = 0; i < passiveList.Count; i++)
                {
                    MezPassiveComp mezComp = (MezPassiveComp)passiveList[i];
                    if (mezComp == null)
                    {
                        DebugUtils.Assert(false);
                        continue;
                    }
                    switch (mezComp.MezType)
                    {
                        case MezType.Silence:
                            this.UnitState = UnitState.Silence;
                            break;

                        case MezType.Confuse:
                            this.UnitState = UnitState.Confuse;
                            break;

                        case MezType.Chaos:
                            this.UnitState = UnitState.MezChaos;
                            break;

                        case MezType.Fear:
                            this.UnitState = UnitState.MezFear;
                            break;

                        case MezType.Stun:
                            this.UnitState = UnitState.Stun;
                            break;

                        case MezType.Pacify:
                            this.UnitState = UnitState.MezPacify;
                            break;

                        case MezType.DisableAttack:
                            this.UnitState = UnitState.DisableAttack;
                            break;

                        case MezType.RemoveMez:
                            this.UnitState = UnitState.MezRemove;
                            break;

                        default:
                            DebugUtils.Assert(false);
                            break;
                    }
                }
                // Stats are recomputed before the action flags, and a cast is cancelled if the
                // rebuilt flags no longer allow skills.
                this.OnUpdateStat(true);
                this.OnUpdateUnitState();
                if (!this.CheckUnitActionState(UnitActionState.Skill) && this.IsCasting)
                {
                    this.CancelCasting(logNode);
                }
                this.ResetCritModifier();
                this._lockStack.Free();
            }
        }

        public virtual void OnUpdateAggro(CombatLogNode logNode)
        {
        }

        /// <summary>
        /// Delivers one combat event to everything on this unit. It goes to buffs and debuffs (via
        /// snapshots), received auras, received aura instances, and then the unit's own handlers.
        /// The event log is attached to the caller's node only if it recorded something.
        /// </summary>
        public virtual void OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            Skill skill;
            SkillCompLogNode skillLog = logNode as SkillCompLogNode;
            ISkillActor actor = null;
            if (skillLog != null)
            {
                actor = skillLog.SkillActor;
            }
            // Events caused by a relic skill of type Etc skip the turn, caster, luck, continue and
            // phase events on this unit.
            if ((actor != null) && (actor.ActionType == ActionType.Etc))
            {
                skill = actor as Skill;
                if (skill.IsRelic)
                {
                    if (eventType == CombatEventType.OnTurn)
                    {
                        return;
                    }
                    if (eventType == CombatEventType.OnCasterTurn)
                    {
                        return;
                    }
                    if (eventType == CombatEventType.OnCasterTurnOver)
                    {
                        return;
                    }
                    if (eventType == CombatEventType.OnLuck)
                    {
                        return;
                    }
                    if (eventType == CombatEventType.OnContinue)
                    {
                        return;
                    }
                    if (eventType == CombatEventType.OnCasterPhaseOver)
                    {
                        return;
                    }
                }
            }
            // The parent is set before handlers run, so nested logs can reach the caller's node
            // even if this log is later discarded.
            EventLogNode eventLog = new EventLogNode(DungeonLogType.OnEvent, eventType, this, actor);
            eventLog.Parent = logNode;
            SkillInst inst;
            SkillInst[] tempBuffList = _buffList.ToArray();
            for (int tempIndex = 0; tempIndex < tempBuffList.Length; tempIndex++)
            {
                inst = tempBuffList[tempIndex];
                if (inst != null)
                {
                    inst.OnEvent(eventType, eventParam, eventLog);
                }
            }
            SkillInst inst2;
            SkillInst[] tempDebuffList = _debuffList.ToArray();
            for (int tempIndex = 0; tempIndex < tempDebuffList.Length; tempIndex++)
            {
                inst2 = tempDebuffList[tempIndex];
                if (inst2 != null)
                {
                    inst2.OnEvent(eventType, eventParam, eventLog);
                }
            }
            using (List<PassiveSkillComp>.Enumerator enumerator = AuraList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PassiveSkillComp aura = enumerator.Current;
                    if (aura != null)
                    {
                        aura.OnEvent(eventType, eventParam, eventLog);
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator2 = AuraContinuousList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SkillInst auraCont = enumerator2.Current;
                    if (auraCont != null)
                    {
                        auraCont.OnEvent(eventType, eventParam, eventLog);
                    }
                }
            }
            // Pruning runs before and after the unit's own handlers, so handlers see only live
            // instances and anything they expire is removed before returning.
            OnUpdateContinuous(eventLog);
            _eventManager.OnEvent(eventType, eventParam, eventLog);
            OnUpdateContinuous(eventLog);
            if (eventLog.IsValid() && (logNode != null))
            {
                logNode.AddResult(eventLog);
                if (Singleton<DungeonManager>.Instance.DungeonResult != null)
                {
                    Singleton<DungeonManager>.Instance.DungeonResult.LastLog = eventLog;
                }
            }
            else if (Singleton<DungeonManager>.Instance.DungeonResult != null)
            {
                // When nothing was logged, the dungeon's last-log pointer is cleared.
                Singleton<DungeonManager>.Instance.DungeonResult.LastLog = null;
            }
        }

        /// <summary>
        /// Sends OnCasterTurn to each registered live instance and removes the null or dead ones.
        /// </summary>
        private bool OnCasterTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            // Iterating backwards keeps RemoveAt safe. The bounds check covers the list shrinking
            // while an instance handles the event.
            for (int i = _skillInstList.Count - 1; i >= 0; i--)
            {
                if ((i < 0) || (i >= _skillInstList.Count))
                {
                    DebugUtils.Assert(false);
                }
                else
                {
                    SkillInst skillInst = _skillInstList[i];
                    if ((skillInst != null) && skillInst.IsLive())
                    {
                        skillInst.OnEvent(CombatEventType.OnCasterTurn, eventParam, logNode);
                    }
                    else
                    {
                        _skillInstList.RemoveAt(i);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends matching passive components to the caller's list without clearing it, and
        /// returns true if anything was appended. Received auras of the requested type are always
        /// appended, whatever continuousType is, and their activity is not checked.
        /// </summary>
        public bool GetPassiveComp(SkillContinuousType continuousType, PassiveEffectType passiveType, List<PassiveSkillComp> passiveList)
        {
            bool retVal = false;
            if (continuousType == SkillContinuousType.Buff)
            {
                SkillInst skillInst;
                SkillInst[] tempBuffList = _buffList.ToArray();
                for (int tempIndex = 0; tempIndex < tempBuffList.Length; tempIndex++)
                {
                    skillInst = tempBuffList[tempIndex];
                    if ((skillInst != null) && skillInst.GetPassiveComp(passiveType, passiveList))
                    {
                        retVal = true;
                    }
                }
            }
            else if (continuousType == SkillContinuousType.Debuff)
            {
                SkillInst skillInst;
                SkillInst[] tempDebuffList = _debuffList.ToArray();
                for (int tempIndex = 0; tempIndex < tempDebuffList.Length; tempIndex++)
                {
                    skillInst = tempDebuffList[tempIndex];
                    if ((skillInst != null) && skillInst.GetPassiveComp(passiveType, passiveList))
                    {
                        retVal = true;
                    }
                }
            }
            else if (continuousType == SkillContinuousType.All)
            {
                SkillInst skillInst;
                SkillInst[] arrayBuff = _buffList.ToArray();
                for (int i = 0; i < arrayBuff.Length; i++)
                {
                    skillInst = arrayBuff[i];
                    if ((skillInst != null) && skillInst.GetPassiveComp(passiveType, passiveList))
                    {
                        retVal = true;
                    }
                }
                SkillInst skillInst2;
                SkillInst[] arrayDebuff = _debuffList.ToArray();
                for (int j = 0; j < arrayDebuff.Length; j++)
                {
                    skillInst2 = arrayDebuff[j];
                    if ((skillInst2 != null) && skillInst2.GetPassiveComp(passiveType, passiveList))
                    {
                        retVal = true;
                    }
                }
            }
            else
            {
                // An unknown continuous type asserts and returns false before auras are
                // considered.
                DebugUtils.Assert(false);
                return false;
            }
            using (List<PassiveSkillComp>.Enumerator enumerator = AuraList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PassiveSkillComp aura = enumerator.Current;
                    if ((aura != null) && (aura.PassiveType == passiveType))
                    {
                        passiveList.Add(aura);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gathers Stat and StatMultiplier components once and reuses them until ClearBaseStat or
        /// ResetTemp resets the cache.
        /// </summary>
        public List<PassiveSkillComp> GetPassiveStatComp()
        {
            if (_passiveSkillCompList.IsUpdate())
            {
                GetPassiveComp(SkillContinuousType.All, PassiveEffectType.Stat, (List<PassiveSkillComp>)_passiveSkillCompList);
                GetPassiveComp(SkillContinuousType.All, PassiveEffectType.StatMultiplier, (List<PassiveSkillComp>)_passiveSkillCompList);
                _passiveSkillCompList.OnUpdate();
            }
            return (List<PassiveSkillComp>)_passiveSkillCompList;
        }

        public virtual int GetOrigStat(StatType statType) =>
            0;

        public virtual int GetPlusStat(StatType statType) =>
            0;

        public virtual int GetEquipStat(StatType statType) =>
            0;

        /// <summary>
        /// Returns 0 for a stat that was never registered, so derived values such as MaxHP read 0
        /// for it.
        /// </summary>
        public int GetStat(StatType statType)
        {
            if (_statMap.ContainsKey(statType))
            {
                int returnStat = _statMap[statType].GetStat();
                return returnStat;
            }
            return 0;
        }

        public int GetStaticStat(StatType statType)
        {
            if (_statMap.ContainsKey(statType))
            {
                return _statMap[statType].GetStaticStat();
            }
            return 0;
        }

        public UnitStat GetStatComp(StatType statType)
        {
            if (_statMap.ContainsKey(statType))
            {
                return _statMap[statType];
            }
            return null;
        }

        public virtual float GetGradePercent(StatType statType) =>
            0f;

        /// <summary>
        /// The first registration of a stat type wins. Later calls with other flags are ignored.
        /// </summary>
        protected void RegisterStat(StatType statType, bool canCharEnhance = false, bool canEquipStat = false)
        {
            if (!_statMap.ContainsKey(statType))
            {
                UnitStat stat = new UnitStat(statType, this, canCharEnhance, canEquipStat);
                _statMap.Add(statType, stat);
            }
        }

        /// <summary>
        /// Sets a temporary value on a registered stat and ignores unregistered types. DoAction and
        /// DoPreAction clear all temporary values when they finish.
        /// </summary>
        public void ApplyTempStat(StatType statType, int newValue)
        {
            if (_statMap.ContainsKey(statType))
            {
                _statMap[statType].ApplyTempStat(newValue);
            }
        }

        public void ResetTempStat()
        {
            using (Dictionary<StatType, UnitStat>.ValueCollection.Enumerator enumerator = _statMap.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UnitStat stat = enumerator.Current;
                    stat.ResetTempStat();
                }
            }
        }

        /// <summary>
        /// Adds an aura instance to the target's list once, creating the list on first use. Only a
        /// new addition makes the target prune and rebuild its state. It always reports true.
        /// </summary>
        public bool ApplyAura(IUnit target, SkillInst inst, CombatLogNode logNode)
        {
            if (!_auraContinuousMap.ContainsKey(target))
            {
                _auraContinuousMap.Add(target, new List<SkillInst>());
            }
            if (!_auraContinuousMap[target].Contains(inst))
            {
                _auraContinuousMap[target].Add(inst);
                target.OnUpdateContinuous(logNode);
            }
            return true;
        }

        /// <summary>
        /// Passive-component counterpart of the instance ApplyAura, with the same once-only rule
        /// and target refresh.
        /// </summary>
        public bool ApplyAura(IUnit target, PassiveSkillComp passive, CombatLogNode logNode)
        {
            if (!_auraMap.ContainsKey(target))
            {
                _auraMap.Add(target, new List<PassiveSkillComp>());
            }
            if (!_auraMap[target].Contains(passive))
            {
                _auraMap[target].Add(passive);
                target.OnUpdateContinuous(logNode);
            }
            return true;
        }

        /// <summary>
        /// Removes an aura instance from the target's list. It returns false and does nothing when
        /// the target has no list or the instance is not in it.
        /// </summary>
        public bool CancelAura(IUnit target, SkillInst inst, CombatLogNode logNode)
        {
            if (!_auraContinuousMap.ContainsKey(target))
            {
                return false;
            }
            if (_auraContinuousMap[target].Contains(inst))
            {
                _auraContinuousMap[target].Remove(inst);
                target.OnUpdateContinuous(logNode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passive-component counterpart of the instance CancelAura.
        /// </summary>
        public bool CancelAura(IUnit target, PassiveSkillComp passive, CombatLogNode logNode)
        {
            if (!_auraMap.ContainsKey(target))
            {
                return false;
            }
            if (_auraMap[target].Contains(passive))
            {
                _auraMap[target].Remove(passive);
                target.OnUpdateContinuous(logNode);
                return true;
            }
            return false;
        }

        public virtual void SwitchAttack(Attack attack)
        {
        }

        public virtual void SwitchSkills(List<Skill> skillList)
        {
        }

        /// <summary>
        /// Rebuilds the status codes from scratch. Inner codes come first, then at most one outer
        /// code, and the status string is cleared unless one of the named mez states sets it again.
        /// </summary>
        public void OnUpdateStatus(ref List<long> statusList)
        {
            _statusStr = null;
            statusList.Clear();
            OnUpdateInnerStatus(ref statusList);
            OnUpdateOuterStatus(ref statusList);
        }

        /// <summary>
        /// Adds the code of every ApplyEffectByDirectEvent effect on buffs and debuffs, then fixed
        /// codes for channeling and casting. A channel adds both codes.
        /// </summary>
        private void OnUpdateInnerStatus(ref List<long> statusList)
        {
            using (List<SkillInst>.Enumerator enumerator = _buffList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SkillInst skillInst = enumerator.Current;
                    List<SpecSkillEffectObjectInfo> effectList = skillInst.SkillComp.EffectList;
                    using (List<SpecSkillEffectObjectInfo>.Enumerator enumerator2 = effectList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            SpecSkillEffectObjectInfo effect = enumerator2.Current;
                            if (effect.EffectType == EffectType.ApplyEffectByDirectEvent)
                            {
                                statusList.Add(effect.Code);
                            }
                        }
                    }
                }
            }
            using (List<SkillInst>.Enumerator enumerator3 = _debuffList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    SkillInst skillInst = enumerator3.Current;
                    List<SpecSkillEffectObjectInfo> effectList = skillInst.SkillComp.EffectList;
                    using (List<SpecSkillEffectObjectInfo>.Enumerator enumerator4 = effectList.GetEnumerator())
                    {
                        while (enumerator4.MoveNext())
                        {
                            SpecSkillEffectObjectInfo effect = enumerator4.Current;
                            if (effect.EffectType == EffectType.ApplyEffectByDirectEvent)
                            {
                                statusList.Add(effect.Code);
                            }
                        }
                    }
                }
            }
            if (IsChanneling)
            {
                statusList.Add(111L);
            }
            if (IsCasting)
            {
                statusList.Add(101L);
            }
            // Only the first matching mez adds a code, in this order: Silence, Confuse, Chaos,
            // Fear, Stun, Pacify, DisableAttack, MezRemove. Only Silence, Confuse, Chaos and Stun
            // also set a localized status string.
            if (CheckUnitState(UnitState.Silence))
            {
                statusList.Add(201L);
                string key = "Mez_" + StatusEffectCode.Silence;
                _statusStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.combat, key);
            }
            else if (CheckUnitState(UnitState.Confuse))
            {
                statusList.Add(211L);
                string key = "Mez_" + StatusEffectCode.Confuse;
                _statusStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.combat, key);
            }
            else if (CheckUnitState(UnitState.MezChaos))
            {
                statusList.Add(221L);
                string key = "Mez_" + StatusEffectCode.CodeMezChaos;
                _statusStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.combat, key);
            }
            else if (CheckUnitState(UnitState.MezFear))
            {
                statusList.Add(231L);
            }
            else if (CheckUnitState(UnitState.Stun))
            {
                statusList.Add(241L);
                string key = "Mez_" + StatusEffectCode.Stun;
                _statusStr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.combat, key);
            }
            else if (CheckUnitState(UnitState.MezPacify))
            {
                statusList.Add(251L);
            }
            else if (CheckUnitState(UnitState.DisableAttack))
            {
                statusList.Add(261L);
            }
            else if (CheckUnitState(UnitState.MezRemove))
            {
                statusList.Add(271L);
            }
        }

        /// <summary>
        /// Only the oldest externally applied code is reported.
        /// </summary>
        private void OnUpdateOuterStatus(ref List<long> statusList)
        {
            if (_outerStatusList.Count > 0)
            {
                statusList.Add(_outerStatusList[0]);
            }
        }

        /// <summary>
        /// Duplicate codes are kept, so applying a code twice needs two cancels.
        /// </summary>
        public void ApplyStatusEffect(long code)
        {
            _outerStatusList.Add(code);
        }

        /// <summary>
        /// Removes one occurrence of the code. A code that is not in the list is ignored.
        /// </summary>
        public void CancelStatusEffect(long code)
        {
            _outerStatusList.Remove(code);
        }

        /// <summary>
        /// Registers an instance for OnCasterTurn ticking, ignoring duplicates.
        /// </summary>
        public void RegisterRef(SkillInst inst)
        {
            if (!_skillInstList.Contains(inst))
            {
                _skillInstList.Add(inst);
            }
        }

        public void UnRegisterRef(SkillInst inst)
        {
            _skillInstList.Remove(inst);
        }

        /// <summary>
        /// Releases stats, passives and aggro entries and clears the lists. The saved aggro and
        /// battle record lists are then set to null; the record-adding methods check for that null.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            this._curAction = null;
            this._statusStr = null;
            using (Dictionary<StatType, UnitStat>.ValueCollection.Enumerator enumerator = this._statMap.Values.GetEnumerator())
            {
                UnitStat stat;
                while (enumerator.MoveNext())
                {
                    stat = enumerator.Current;
                    stat?.OnDestroy();
                }
            }
            this._statMap.Clear();
            using (List<Skill>.Enumerator enumerator2 = this._passiveList.GetEnumerator())
            {
                Skill passive;
                while (enumerator2.MoveNext())
                {
                    passive = enumerator2.Current;
                    passive?.OnDestroy();
                }
            }
            this._passiveList.Clear();
            this._outerStatusList.Clear();
            this._aggroTarget = null;
            using (List<UnitAggro>.Enumerator enumerator3 = this._aggroList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    UnitAggro ag = enumerator3.Current;
                    ag.OnDestroy();
                }
            }
            this._aggroList.Clear();
            this._aggroTarget = null;
            using (List<UnitAggro>.Enumerator enumerator4 = this._savedAggroList.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    UnitAggro ag = enumerator4.Current;
                    ag.OnDestroy();
                }
            }
            this._savedAggroList.Clear();
            this._savedAggroList = null;
            this._battleRecord.Clear();
            this._battleRecord = null;
        }
    }
}
