/*
 * Holds one continuous effect on one target and runs its life from creation to removal. Load turns
 * the row's onEvent lists into comps: "onPassive" entries go to _passiveCompList, and every other
 * entry is bound to the named event on this instance's private EventManager. InitState then sets
 * the state, stacks and duration, which needs the row that Load read. OnEnter makes the instance
 * live and applies its passives, OnEvent counts down the duration and forwards every event, and
 * OnExit undoes what OnEnter did. Passives that land on the target return through RegisterChild
 * into _passiveList, and every aggregation method at the end reads that list.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A live buff, debuff or aura on one target, made by a ContinuousSkillComp from a
    /// skillContinuousInfo row. It acts for its caster (stats come from the caster) and is itself the
    /// output that its events carry. Its onEvent entries become comps: "onPassive" ones are passive
    /// comps applied on entry, the others fire on the named event. The duration runs down on each
    /// turn of the caster; a spent duration, a spent stack or an ending State ends it, and the
    /// target drops it in OnUpdateContinuous.
    /// </summary>
    [Serializable]
    public class SkillInst : GameObject<SpecSkillContinuousInfo>, ISkillActor, ISkillOutput, ICorgiEvent
    {
        /// <summary>
        /// Every stat property, GetStat, ApplyEnhance and ApplyDuration read the caster, never the
        /// target.
        /// </summary>
        private IUnit _caster;
        /// <summary>
        /// May be null; Level then reports 1 and BaseSkillCode reports -1.
        /// </summary>
        private ISkillActor _actor;
        /// <summary>
        /// May be null, so OnEnter and OnExit check it before registering or unregistering.
        /// </summary>
        private ContinuousSkillComp _skillComp;
        private IUnit _target;

        private SkillInstState _state;
        private int _duration;
        /// <summary>
        /// The combat turn of the last duration decrement or of entry. It stops a second
        /// OnCasterTurn in the same combat turn from spending another turn.
        /// </summary>
        private int _lastDurationTurn;
        /// <summary>
        /// Dropping to 0 makes IsLive false, whatever the duration.
        /// </summary>
        private int _stackCount;

        /// <summary>
        /// Every "onPassive" comp of the row; the ones that landed on the target are PassiveList.
        /// </summary>
        private List<PassiveSkillComp> _passiveCompList = new List<PassiveSkillComp>();
        /// <summary>
        /// Filled only by RegisterChild and emptied by OnExit and OnDestroy.
        /// </summary>
        private List<PassiveSkillComp> _passiveList = new List<PassiveSkillComp>();
        /// <summary>
        /// Same index as _eventTypeList, so OnDeserialization can pair each comp with its event
        /// again.
        /// </summary>
        private List<ISkillComp> _eventCompList = new List<ISkillComp>();
        private List<CombatEventType> _eventTypeList = new List<CombatEventType>();
        private EventManager _eventManager = new EventManager();

        public SkillInst(IUnit caster, ISkillActor actor, ContinuousSkillComp comp, IUnit target)
        {
            _caster = caster;
            _actor = actor;
            _skillComp = comp;
            _target = target;
        }

        #region Spec
        public string Name { get { return _spec.name; } }
        public string Desc { get { return CorgiStaticStringData.Instance.GetString(LangStringType.skillContinuousInfo, "desc", Code); } }
        public string IconName { get { return _spec.iconName; } }
        public int Level { get { return _actor == null ? 1 : _actor.Level; } }

        /// <summary>
        /// -1 when the instance was not made by a Skill.
        /// </summary>
        public long BaseSkillCode
        {
            get
            {
                Skill skill = _actor as Skill;
                return skill == null ? -1L : skill.BaseSkillCode;
            }
        }

        /// <summary>
        /// The last two digits of a code longer than three digits, else the whole code, as
        /// SkillComp.UniqueSkillCode.
        /// </summary>
        public long UniqueSkillCode
        {
            get
            {
                // Worked example: code 30417 gives "17" and so 17; code 250 has three digits and
                // stays 250.
                string strcode = Code.ToString();
                if (strcode.Length > 3)
                    strcode = strcode.Substring(strcode.Length - 2);

                long value = -1;
                long.TryParse(strcode, out value);
                return value;
            }
        }

        public SkillContinuousType BenefitType { get { return _spec.benefitType; } }
        public SkillSchoolType SchoolType { get { return _spec.schoolType; } }
        public ContinuousGroupType GroupType { get { return _spec.groupType; } }
        public bool Visible { get { return _spec.visible; } }
        public int VisiblePriority { get { return _spec.visiblePriority; } }
        public bool IsDispel { get { return _spec.isDispel; } }
        public bool Coverable { get { return _spec.coverable; } }
        public bool Stackable { get { return _spec.stackable; } }
        public int StackSpend { get { return _spec.stackSpend; } }
        #endregion

        #region Actors
        public IUnit Caster { get { return _caster; } }
        /// <summary>
        /// Owner is the caster, not the unit that carries the instance.
        /// </summary>
        public IUnit Owner { get { return _caster; } }
        public IUnit Target { get { return _target; } }
        public ISkillActor Actor { get { return _actor; } }
        public ISkillActor SkillActor { get { return _actor; } }
        public ContinuousSkillComp SkillComp { get { return _skillComp; } }
        ISkillComp ISkillOutput.SkillComp { get { return _skillComp; } }
        public bool IsImmune { get { return false; } }
        public List<PassiveSkillComp> PassiveList { get { return _passiveList; } }

        public ActionType ActionType
        {
            // Any benefit type other than Buff counts as a debuff here.
            get { return BenefitType == SkillContinuousType.Buff ? ActionType.Buff : ActionType.Debuff; }
        }

        public int GetStat(StatType statType) { return _caster.GetStat(statType); }
        public int CurHP { get { return _caster.CurHP; } }
        public int MaxHP { get { return _caster.MaxHP; } }
        public int CurPower { get { return _caster.CurPower; } }
        public int MaxPower { get { return _caster.MaxPower; } }
        public int HPRegen { get { return _caster.HPRegen; } }
        public int PowerRegen { get { return _caster.PowerRegen; } }
        public int AttackPower { get { return _caster.AttackPower; } }
        public int Armor { get { return _caster.Armor; } }
        public int SpellPower { get { return _caster.SpellPower; } }
        public int SpellResist { get { return _caster.SpellResist; } }
        public int Initiative { get { return _caster.Initiative; } }
        public int CritRating { get { return _caster.CritRating; } }
        public int CritModifier { get { return _caster.CritModifier; } }
        public int LuckRating { get { return _caster.LuckRating; } }
        /// <summary>
        /// Unlike the stats above, dodge goes through GetStat, which also reads the caster.
        /// </summary>
        public int DodgeRating { get { return GetStat(StatType.Dodge); } }

        public EventManager GetEventManager()
        {
            return _eventManager;
        }

        public float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output)
        {
            return _caster.ApplyEnhance(enhanceType, output);
        }
        #endregion

        #region State
        public SkillInstState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Remaining turns of the caster; a row with no duration (0) never runs out.
        /// </summary>
        public int Duration { get { return _duration; } }
        public int StackCount { get { return _stackCount; } }
        /// <summary>
        /// A maxStack of 0 or less means no limit, so this is never true for such a row.
        /// </summary>
        public bool IsMaxStack { get { return _spec.maxStack > 0 && _stackCount >= _spec.maxStack; } }

        public bool IsDurationOver()
        {
            // ResetDurationOver sets _duration to 0, but that ends the instance only when the row
            // has a duration.
            return _spec.duration > 0 && _duration <= 0;
        }

        public bool IsLive()
        {
            // Any state other than these three, such as Dead, ends the instance even with turns
            // and stacks left.
            if (_state != SkillInstState.Ready && _state != SkillInstState.Live && _state != SkillInstState.Instant)
                return false;

            return !IsDurationOver() && _stackCount > 0;
        }

        /// <summary>
        /// Full duration again, after the caster's duration modifiers.
        /// </summary>
        public void ResetDuration()
        {
            // The caster's modifiers apply, not the target's, so one row can last a different
            // number of turns for different casters.
            _duration = _caster.ApplyDuration(this, _spec.duration);
        }

        public void ResetDurationOver()
        {
            _duration = 0;
        }

        /// <summary>
        /// Adds stacks (a negative delta spends them), up to the row's maximum.
        /// </summary>
        public void DoStack(int delta)
        {
            // With maxStack 5, four stacks plus 3 become 7 and clamp to 5; two stacks minus 3
            // become -1 and clamp to 0, which ends the instance.
            _stackCount += delta;
            if (_spec.maxStack > 0 && _stackCount > _spec.maxStack)
                _stackCount = _spec.maxStack;
            if (_stackCount < 0)
                _stackCount = 0;
        }
        #endregion

        #region GameObject
        public override bool Load(long code)
        {
            // A missing row asserts and fails the load, leaving no comps built.
            _spec = CorgiStaticData.Instance.GetData("skillContinuousInfo", code) as SpecSkillContinuousInfo;
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            for (int i = 0; i < _spec.onEventCodes.Count; ++i)
            {
                List<long> codeList = _spec.onEventCodes[i];
                // An entry without a matching target list gets an empty one.
                List<SkillTargetType> targetList = (i < _spec.onEventTargets.Count) ? _spec.onEventTargets[i] : new List<SkillTargetType>();
                string eventName = _spec.onEventNames[i];

                // A case-sensitive match, so only the exact name "onPassive" makes passive comps.
                if (String.Compare("onPassive", eventName) == 0)
                {
                    foreach (long compCode in codeList)
                    {
                        // The passive is only created here; it does nothing until OnEnter calls
                        // OnEnterPub.
                        PassiveSkillComp passiveComp = SkillCompFactory.CreatePassiveSkillComp(_caster, this, compCode);
                        if (passiveComp == null)
                            continue;

                        passiveComp.SetTargetList(targetList);
                        _passiveCompList.Add(passiveComp);
                    }
                    continue;
                }

                CombatEventType eventType;
                // A name that does not parse asserts and drops every comp code of that entry.
                if (!Enum.TryParse(CorgiSpecHelper.ConvertEnumString(eventName), out eventType))
                {
                    DebugUtils.Assert(false);
                    continue;
                }

                foreach (long compCode in codeList)
                {
                    // This instance is passed as the actor, so the comp reads the caster's stats
                    // through it.
                    ISkillComp comp = SkillCompFactory.CreateSkillComp(_caster, _caster, this, compCode);
                    if (comp == null)
                        continue;

                    comp.SetTargetList(targetList);
                    // One comp per code and per entry: a code listed under two events becomes two
                    // separate comps.
                    _eventCompList.Add(comp);
                    _eventTypeList.Add(eventType);
                    _eventManager.Register(eventType, comp.OnEvent);
                }
            }

            return true;
        }

        public override bool InitState()
        {
            _state = SkillInstState.Ready;
            // An initStack of 0 or less still starts with one stack, so a new instance is live.
            _stackCount = _spec.initStack > 0 ? _spec.initStack : 1;
            ResetDuration();
            return true;
        }

        /// <summary>
        /// Same row, caster and actor on another target, with the stacks and the turns left.
        /// </summary>
        public SkillInst Clone(IUnit newTarget)
        {
            // The row is loaded again, so the copy builds its own comps and shares none with this
            // one.
            SkillInst inst = new SkillInst(_caster, _actor, _skillComp, newTarget);
            if (!inst.InitObject(Code))
                return null;

            // Copied after init so they replace the starting stacks and full duration it set.
            inst._stackCount = _stackCount;
            inst._duration = _duration;
            return inst;
        }

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            // Rebinds each comp to its recorded event, using the paired lists.
            for (int i = 0; i < _eventCompList.Count; ++i)
                _eventManager.Register(_eventTypeList[i], _eventCompList[i].OnEvent);
        }

        public override void OnDestroy()
        {
            // Destroys every comp made by Load, whether or not it ever landed on the target.
            foreach (var comp in _passiveCompList)
                comp.OnDestroy();
            foreach (var comp in _eventCompList)
                comp.OnDestroy();

            _passiveCompList.Clear();
            _passiveList.Clear();
            _eventCompList.Clear();
            _eventTypeList.Clear();
            _eventManager.OnDestroy();
        }
        #endregion

        #region Events
        /// <summary>
        /// The instance lands: the caster ticks it, its comp knows it, and its passives apply
        /// (on the target itself they become children, elsewhere auras).
        /// </summary>
        public void OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // An Instant state stays Instant; only Ready moves to Live.
            if (_state == SkillInstState.Ready)
                _state = SkillInstState.Live;
            // Stamping the current turn means an OnCasterTurn later in this same combat turn
            // spends nothing.
            _lastDurationTurn = DungeonManager.Instance.CurTurn;

            // Paired with UnRegisterRef in OnExit; both registrations must be undone there.
            _caster.RegisterRef(this);
            if (_skillComp != null)
                _skillComp.RegisterRef(this);

            foreach (var passiveComp in _passiveCompList)
                passiveComp.OnEnterPub(eventParam, logNode);

            // OnEnter comps fire after the passives are applied, so they already see them.
            _eventManager.OnEvent(CombatEventType.OnEnter, eventParam, logNode);
        }

        /// <summary>
        /// The instance has ended (its target has already sent the end events through OnEvent):
        /// auras it spread are taken back, and the caster and comp let go of it.
        /// </summary>
        public void OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            foreach (var passiveComp in _passiveCompList)
                passiveComp.OnExitPub(eventParam, logNode);

            // Unregistering and clearing stops the aggregation methods from counting these
            // passives after the instance ends.
            foreach (var passiveComp in _passiveList)
                _eventManager.UnRegisterChild(passiveComp);
            _passiveList.Clear();

            _caster.UnRegisterRef(this);
            if (_skillComp != null)
                _skillComp.UnRegisterRef(this);
        }

        /// <summary>
        /// Each turn of the caster takes one turn off the duration, once per combat turn (a turn
        /// started again, as after a refused action, spends nothing); every event goes on to the
        /// passives on the target and the comps bound to it.
        /// </summary>
        public bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            // Worked example: a 3-turn duration drops to 2, 1, 0 over caster turns in combat turns
            // 5, 6 and 7; a second OnCasterTurn in turn 6 spends nothing. The > 0 test keeps the
            // count from going negative.
            if (eventType == CombatEventType.OnCasterTurn && _duration > 0 && _lastDurationTurn < DungeonManager.Instance.CurTurn)
            {
                _lastDurationTurn = DungeonManager.Instance.CurTurn;
                --_duration;
            }

            // The return value is whatever the instance's EventManager reports for this event.
            return _eventManager.OnEvent(eventType, eventParam, logNode);
        }

        public void RegisterChild(PassiveSkillComp passiveComp)
        {
            // A passive that lands twice is kept once, so it is not counted or registered twice.
            if (_passiveList.Contains(passiveComp))
                return;

            _passiveList.Add(passiveComp);
            _eventManager.RegisterChild(passiveComp);
        }
        #endregion

        #region Passive aggregation
        /// <summary>
        /// Appends the passives of the type to passiveList (which may be null when only the answer
        /// is wanted).
        /// </summary>
        public bool GetPassiveComp(PassiveEffectType passiveType, List<PassiveSkillComp> passiveList)
        {
            // True when any passive matches, even when passiveList is null.
            bool ret = false;
            foreach (var passiveComp in _passiveList)
            {
                if (passiveComp == null || passiveComp.PassiveType != passiveType)
                    continue;

                if (passiveList != null)
                    passiveList.Add(passiveComp);
                ret = true;
            }
            return ret;
        }

        public void GetEnhanceValue(EnhanceType enhanceType, SkillOutputActive output, ref float amount, ref float retChance, ref float statChance)
        {
            // With no output there is no target, so CheckActive gets null.
            IUnit target = (output == null) ? null : output.Target;
            foreach (var passiveComp in _passiveList)
            {
                if (passiveComp != null && passiveComp.CheckActive(target, output, null) > 0)
                    passiveComp.GetEnhanceValue(enhanceType, ref amount, ref retChance, ref statChance);
            }
        }

        public bool CheckDisableEnhance(EnhanceType enhanceType, SkillOutputActive output)
        {
            IUnit target = (output == null) ? null : output.Target;
            foreach (var passiveComp in _passiveList)
            {
                if (passiveComp != null && passiveComp.CheckActive(target, output, null) > 0 && passiveComp.CheckDisableEnhance(enhanceType))
                    return true;
            }
            return false;
        }

        public void GetAmountValue(PassiveSkillComp skillComp, ref float amount, ref float retChance, ref float statChance)
        {
            foreach (var passiveComp in _passiveList)
            {
                // Activity is checked with no target, output or third argument.
                if (passiveComp != null && passiveComp.CheckActive(null, null, null) > 0)
                    passiveComp.GetAmountValue(skillComp, ref amount, ref retChance, ref statChance);
            }
        }

        public void GetDurationValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            foreach (var passiveComp in _passiveList)
            {
                // Duration, mez, power cost and target passives skip CheckActive, so every one of
                // them contributes.
                if (passiveComp != null)
                    passiveComp.GetDurationValue(inst, ref absValue, ref percentValue);
            }
        }

        public void GetMezValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            foreach (var passiveComp in _passiveList)
            {
                if (passiveComp != null)
                    passiveComp.GetMezValue(inst, ref absValue, ref percentValue);
            }
        }

        public void GetCooldownValue(Skill skill, ref float amount, ref float retPercent, ref float statPercent)
        {
            foreach (var passiveComp in _passiveList)
            {
                // Cooldown checks activity against the skill and reads the Cooldown enhance
                // through GetEnhanceValue.
                if (passiveComp != null && passiveComp.CheckActive(skill, null) > 0)
                    passiveComp.GetEnhanceValue(EnhanceType.Cooldown, ref amount, ref retPercent, ref statPercent);
            }
        }

        public void GetPowerCostValue(Skill skill, ref float absValue, ref float percentValue)
        {
            foreach (var passiveComp in _passiveList)
            {
                if (passiveComp != null)
                    passiveComp.GetPowerCostValue(skill, ref absValue, ref percentValue);
            }
        }

        public void GetAvailableTarget(IAction action, IUnit caster, ref List<int> targetList)
        {
            foreach (var passiveComp in _passiveList)
            {
                // Each passive gets the list after the previous ones have changed it, so their
                // order matters.
                if (passiveComp != null)
                    passiveComp.GetAvailableTarget(action, caster, ref targetList);
            }
        }
        #endregion
    }
}
