/*
 * Represents one usable skill of a combat unit. The skill is built from a SpecSkillInfo spec and
 * backed by a skill book, relic item or soul stone, which sets its level and is relinked after
 * deserialization. Load turns the spec's codes into activation conditions, active comps and
 * passive continuous comps. CanAction gates use, and DoAction starts the skill: either at once
 * through InvokeAction, or by entering a multi-turn cast that DoPreAction counts down until it
 * completes. Combat events arrive through OnEvent, which runs the skill's own EventManager
 * handlers first (cooldown tick, resets, cast cancels) and then forwards to each non-null comp.
 * Owner aura passives adjust action waste, casting length and repeat counts at use time, and stats
 * and costs are delegated to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Fields marked NonSerialized, the effect cache and the three backing items, come back null
    /// after deserialization. OnDeserialization and OnDeserialized reattach the items, and
    /// EffectList rebuilds its cache on its next read.
    /// </summary>
    [Serializable]
    public class Skill : GameObject<SpecSkillInfo>, IAction, IDeserializationCallback, ISkillActor, ICorgiEvent, ISkillEffect
    {
        /// <summary>
        /// Lazy cache behind EffectList; it stays null until the first read and is cleared in
        /// OnDestroy.
        /// </summary>
        [NonSerialized]
        protected List<SpecSkillEffectObjectInfo> _skillEffectObjectInfoList;
        /// <summary>
        /// Active comps built by Load from onEventCodes, one entry per code group; a group with
        /// several codes becomes a single SkillCompArray. InvokeAction(true) applies them.
        /// </summary>
        protected List<ISkillComp> _skillCompList = new List<ISkillComp>();
        /// <summary>
        /// Continuous comps built from onPassiveEventCodes. OnEnterCombat applies them once per
        /// combat, and InvokeAction(false) applies them as auras.
        /// </summary>
        protected List<ISkillComp> _skillPassiveCompList = new List<ISkillComp>();

        /// <summary>
        /// Slot index assigned by the caller, -1 until then; InvokeAction spends relic uses only
        /// when it equals 6.
        /// </summary>
        protected int _actionIndex = -1;
        /// <summary>
        /// Casting turns still to go; above zero means IsCasting. DoAction sets it, DoPreAction
        /// counts it down, and completion or a cancel sets it to zero.
        /// </summary>
        protected int _castingTurn = 0;
        /// <summary>
        /// Holds the waste decision made in DoAction; GetActionProgress reads it.
        /// </summary>
        protected bool _actionWaste = true;
        protected IUnit _owner = null;

        [NonSerialized]
        protected SkillBook _skillBook;
        [NonSerialized]
        protected RelicItem _relicItem;
        [NonSerialized]
        protected SoulStoneItem _soulStoneItem;
        /// <summary>
        /// DoAction refuses to start unless this is Ready; it is Casting while a multi-turn cast is
        /// pending.
        /// </summary>
        protected ActionState _actionState = ActionState.Ready;
        /// <summary>
        /// Input kept while casting so DoPreAction and OnOtherDead can check the target; InitState
        /// and CancelCasting set it back to null.
        /// </summary>
        protected ActionInput _actionInput;
        /// <summary>
        /// Turns left on cooldown, where 0 means usable. ApplyCoolTime sets it, OnTurn lowers it by
        /// one per turn, and ChangeCoolTime adjusts it with a floor of 0.
        /// </summary>
        protected int _curCoolTime;
        /// <summary>
        /// Remaining relic uses, starting from the relic's UseCount; InvokeAction lowers it and
        /// floors it at 0.
        /// </summary>
        protected int _curRelicUseCount;
        protected bool _ignoreCoolTime = false;
        /// <summary>
        /// One entry per activeConditionCode. An entry is null when the factory returns null or its
        /// Load fails, and CanAction skips null entries.
        /// </summary>
        protected List<SkillConditionComp> _conditionCompList = new List<SkillConditionComp>();
        /// <summary>
        /// Per-skill event dispatch; InitGameObject registers its handlers.
        /// </summary>
        protected EventManager _eventManager = new EventManager();
        /// <summary>
        /// Turn number OnTurn last handled, so the cooldown drops at most once per turn even if
        /// OnTurn arrives more than once.
        /// </summary>
        private int _lastOnTurn = 0;

        /// <summary>
        /// Set once OnEnterCombat has applied the passive comps, so they are not reapplied;
        /// InitState clears it.
        /// </summary>
        protected bool _isActive = false;

        protected bool _isRelic = false;
        protected bool _isSoulStone = false;

        /// <summary>
        /// The skill takes its _id from the book when one is given. Reset clears both item flags,
        /// so this path yields a plain skill-book skill.
        /// </summary>
        public Skill(IUnit owner, SkillBook skillBook = null)
        {
            if(skillBook != null)
            {
                _id = skillBook.Id;
            }
            
            Reset();
            _owner = owner;
            _skillBook = skillBook;
        }

        /// <summary>
        /// Marks the skill as a relic and starts its use counter from the relic's UseCount.
        /// </summary>
        public Skill(IUnit owner, RelicItem relicItem)
        {
            if(relicItem != null)
            {
                _id = relicItem.Id;
            }

            Reset();
            _owner = owner;
            _relicItem = relicItem;
            _curRelicUseCount = relicItem.UseCount;
            
            _isRelic = true;
        }

        /// <summary>
        /// Marks the skill as a soul-stone skill; Level then reads the stone's CurLevel.
        /// </summary>
        public Skill(IUnit owner, SoulStoneItem soulStoneItem)
        {
            if(soulStoneItem != null)
            {
                _id = soulStoneItem.Id;
            }

            Reset();
            _owner = owner;
            _soulStoneItem = soulStoneItem;
            
            _isSoulStone = true;
        }
        //
        // ISkillActor
        //
        IUnit ISkillActor.Caster
        {
            // Caster and Owner both resolve to the same owning unit.
            get { return _owner; }
        }

        IUnit ISkillActor.Owner
        {
            get { return _owner; }
        }

        string ISkillActor.Name
        {
            get { return _spec.name; }
        }

        ActionType ISkillActor.ActionType
        {
            get { return ActionType; }
        }

        // ISkillActor ~

        public IUnit Owner
        {
            // Replacing the owner changes the unit used by every delegated stat, cost, cooldown
            // and event call below.
            get { return _owner; }
            set { _owner = value; }
        }

        public EventManager GetEventManager()
        {
            return _eventManager;
        }


        public bool IsRelic
        {
            get { return _isRelic;}
        }

        public bool IsSoulStone
        {
            get { return _isSoulStone; }
        }

        public string Name
        {
            get { return _spec.name; }
        }

        public int Level
        {
            get
            {
                // Level comes from whichever item backs the skill, checked relic first, then soul
                // stone, then skill book. A missing item yields level 1, for example a skill whose
                // NonSerialized book has not been relinked yet.
                if (IsRelic)
                {
                    if(_relicItem == null)
                    { 
                        return 1;
                    }
                    return _relicItem.Level;
                }
                else if (IsSoulStone)
                {
                    if (_soulStoneItem == null)
                    {
                        return 1;
                    }
                    return _soulStoneItem.CurLevel;
                }
                else
                {
                    if (_skillBook == null)
                        return 1;
                    return _skillBook.Level;
                }
            }
        }

        public SkillBook SkillBook
        {
            get { return _skillBook; }
        }

        public RelicItem Relic
        {
            get { return _relicItem; }
        }

        public List<ISkillComp> SkillCompList
        {
            get { return _skillCompList; }
        }

        public virtual ActionType ActionType
        {
            get { return ActionType.Skill; }
        }

        public virtual SkillType SkillType
        {
            get { return _spec.skillType; }
        }

        public ActionState ActionState
        {
            get { return _actionState; }
        }

        public ActionInput ActionInput
        {
            get { return _actionInput; }
        }

        public ActionActivateType ActivateType
        {
            get { return _spec.activateType; }
        }
        
        public TargetType TargetType
        {
            get { return _spec.targetType; }
        }

        public TargetRelationType TargetRelation
        {
            get { return _spec.targetRelation; }
        }

        public TargetAliveType TargetAlive
        {
            get { return _spec.targetAlive; }
        }

        public SkillSchoolType SchoolType
        {
            get { return _spec.school; }
        }

        public bool ActionWaste
        {
            get
            {
                // Starts from the spec flag, and the owner's ChangeActionWaste auras add into
                // variable; only the sign of the sum matters. Example: passives giving -1 and +0.5
                // sum to -0.5, so the action is not wasted, while a zero sum keeps the spec value.
                // This getter counts every returned passive, whereas DoAction counts only those
                // whose CheckActive is above zero.
                bool waste = _spec.actionWaste;

                float variable = 0f;
                float constant = 0f;
                List<PassiveSkillComp> comps = new List<PassiveSkillComp>();

                _owner.GetPassiveComp(SkillContinuousType.SKILL_AURA, PassiveEffectType.ChangeActionWaste, comps);
                if (comps.Count > 0)
                {
                    foreach (var comp in comps)
                    {
                        comp.GetActionWasteValue(this, ref variable, ref constant);
                    }

                    if(variable > 0f)
                    {
                        waste = true;
                    }
                    else if(variable < 0f)
                    {
                        waste = false;
                    }
                }

                return waste;
            }
        }

        public int Aggro
        {
            get { return _spec.aggro; }
        }

        //
        // IAction ~
        //
        public long GetCode()
        {
            return Code;
        }

        public long BaseSkillCode
        {
            get { return _spec.baseSkillCode; }
        }

        public int CurCoolTime
        {
            get { return _curCoolTime; }
        }

        public int CurRelicUseCount
        {
            get { return _curRelicUseCount; }
        }

        public int ActionIndex
        {
            get { return _actionIndex; }
            set { _actionIndex = value; }
        }

        public int CoolTime
        {
            // Effective cooldown after the owner's modifiers; CooldownOrig is the raw spec value.
            get { return _owner.ApplyCooldown(this); ; }
        }

        public int CooldownOrig
        {
            get { return _spec.coolTime; }
        }

        public int CastingTurn
        {
            get { return _spec.castingTurn; }
        }

        public bool CanInterrupt
        {
            get { return _spec.canInterrupt; }
        }

        public int PowerCost
        {
            get
            {
                // Relic skills cost nothing; other skills get their spec cost run through the
                // owner's modifiers.
                if (IsRelic)
                {
                    return 0;
                }

                return _owner.ApplyPowerCost(this);
            }
        }
        public int PowerCostOrig
        {
            get
            {
                return _spec.powerCost;
            }
        }

        public bool IsCasting
        {
            get { return (_castingTurn > 0); }
        }

        public bool IsCombatLog
        {
            get { return _spec.combatLog; }
        }

        public bool IsCombatMessage
        {
            get { return _spec.combatMessage; }
        }

        public List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                // The effect list is built once from the spec's effectCodes, and codes with no
                // static data are skipped. Because the cache is NonSerialized, it is rebuilt after
                // deserialization.
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();
                    foreach (var effectCode in _spec.effectCodes)
                    {
                        var effectData = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                        if (effectData != null)
                        {
                            _skillEffectObjectInfoList.Add(effectData);
                        }
                    }
                }

                return _skillEffectObjectInfoList;
            }
        }

        public int CurHP
        {
            // The stat properties below read the owner's stats; the skill holds none of its own.
            get { return GetStat(StatType.CurHP); }
        }

        public int MaxHP
        {
            get { return GetStat(StatType.MaxHP); }
        }

        public int CurPower
        {
            get { return GetStat(StatType.CurPower); }
        }

        public int MaxPower
        {
            get { return GetStat(StatType.MaxPower); }
        }

        public int HPRegen
        {
            get { return GetStat(StatType.HPRegen); }
        }

        public int PowerRegen
        {
            get { return GetStat(StatType.PowerRegen); }
        }

        public int AttackPower
        {
            get { return GetStat(StatType.AttackPower); }
        }

        public int Armor
        {
            get { return GetStat(StatType.Armor); }
        }

        public int SpellPower
        {
            get { return GetStat(StatType.SpellPower); }
        }

        public int SpellResist
        {
            get { return GetStat(StatType.SpellResist); }
        }

        public int Initiative
        {
            get { return GetStat(StatType.Initiative); }
        }

        public int CritRating
        {
            get { return GetStat(StatType.CritRating); }
        }

        public int CritModifier
        {
            get { return GetStat(StatType.CritModifier); }
        }

        public int LuckRating
        {
            get { return GetStat(StatType.LuckRating); }
        }

        public int DodgeRating
        {
            get { return GetStat(StatType.Dodge); }
        }

        public virtual bool IsBlank
        {
            // Only skills backed by a skill book can be blank; relic and soul-stone skills report
            // false.
            get { return _skillBook != null && _skillBook.IsBlank; }
        }

        private void Reset()
        {
            // Clears both item flags; the relic and soul-stone constructors set their flag after
            // calling it.
            _isRelic = false;
            _isSoulStone = false;
        }

        protected override void InitGameObject()
        {
            // Registers the handlers that OnEvent reaches through _eventManager. Without them the
            // skill would not tick its cooldown, reset on dungeon entry, apply passives on combat
            // entry or cancel casts.
            base.InitGameObject();
            _eventManager.Register( CombatEventType.OnTurn, OnTurn);
            _eventManager.Register(CombatEventType.OnEnterDungeon, OnEnterDungeon);
            _eventManager.Register(CombatEventType.OnEnterCombat, OnEnterCombat);
            _eventManager.Register(CombatEventType.OnFinishStage, OnFinishStage);
            _eventManager.Register(CombatEventType.OnOtherDead, OnOtherDead);
        }

        public virtual string IconName
        {
            get
            {
                return _spec.iconName;
            }
        }

        public string Desc
        {
            get
            {
                // A missing language entry yields a fixed fallback text instead of null.
                SpecLangSkillInfo spec = (SpecLangSkillInfo)CorgiStaticStringData.Instance.GetSpec(LangStringType.skillInfo, "desc", Code, -1);
                if (spec == null)
                    return "Invalid Skill Desc";
                var desc = spec.text;

                // Each placeholder needs exactly three coefficients, used as base + perLevel*Level
                // + ratio*stat. With p0 = [10, 5, 1], Level 2 and AttackPower 30, this gives 10 +
                // 10 + 30 = 50, which replaces every "[P0]". Any stat type other than AttackPower
                // uses SpellPower.
                if (spec.p0 != null && spec.p0.Count== 3)
                {
                    int statValue = 0;
                    if(spec.statType0 == StatType.AttackPower)
                    {
                        statValue = Owner.AttackPower;
                    }
                    else
                    {
                        statValue = Owner.SpellPower;
                    }

                    int p0 = (int)(spec.p0[0] + spec.p0[1] * Level + spec.p0[2] * statValue);
                    desc = desc.Replace("[P0]", p0.ToString());
                }

                if(spec.p1 != null && spec.p1.Count == 3)
                {
                    int statValue = 0;
                    if (spec.statType1 == StatType.AttackPower)
                    {
                        statValue = Owner.AttackPower;
                    }
                    else
                    {
                        statValue = Owner.SpellPower;
                    }
                    int p1 = (int)(spec.p1[0] + spec.p1[1] * Level + spec.p1[2] * statValue);
                    desc = desc.Replace("[P1]", p1.ToString());
                }

                return desc;
            }
        }

        public string ShortDesc
        {
            get
            {
                // Same substitution as Desc, applied to the shortDesc string.
                SpecLangSkillInfo spec = (SpecLangSkillInfo)CorgiStaticStringData.Instance.GetSpec(LangStringType.skillInfo, "shortDesc", Code, -1);
                if (spec == null)
                    return "Invalid Skill Desc";
                var desc = spec.text;

                if (spec.p0 != null && spec.p0.Count == 3)
                {
                    int statValue = 0;
                    if (spec.statType0 == StatType.AttackPower)
                    {
                        statValue = Owner.AttackPower;
                    }
                    else
                    {
                        statValue = Owner.SpellPower;
                    }

                    int p0 = (int)(spec.p0[0] + spec.p0[1] * Level + spec.p0[2] * statValue);
                    desc = desc.Replace("[P0]", p0.ToString());
                }

                if (spec.p1 != null && spec.p1.Count == 3)
                {
                    int statValue = 0;
                    if (spec.statType1 == StatType.AttackPower)
                    {
                        statValue = Owner.AttackPower;
                    }
                    else
                    {
                        statValue = Owner.SpellPower;
                    }

                    int p1 = (int)(spec.p1[0] + spec.p1[1] * Level + spec.p1[2] * statValue);
                    desc = desc.Replace("[P1]", p1.ToString());
                }

                return desc;
            }
        }


        public override bool Load(JSONObject json)
        {
            // An absent skillId fails with an assert. Otherwise skillCode goes through Load(long),
            // which rejects codes at or below zero.
            _id = CorgiJson.ParseString(json, "skillId");
            if (_id == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            long code = CorgiJson.ParseLong(json, "skillCode");

            return Load(code);
        }

        public override bool Load(long code)
        {
            if(code <= 0)
            {
                return false;
            }

            // A code not found in skillInfo leaves _spec unchanged and returns false.
            SpecSkillInfo spec = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", code);
            if (spec == null)
                return false;
            _spec = spec;


            // Conditions and comps are created with the current owner, so the owner must be set
            // first, as the constructors do. Load appends to the lists without clearing them, so a
            // second Load adds its comps again.
            if (_spec.activeConditionCodes.Count > 0)
            {
                foreach (var conditionCode in _spec.activeConditionCodes)
                {
                    var cond = SkillConditionCompFactory.Create(conditionCode, _owner);
                    if (cond != null)
                    {
                        if (cond.Load(conditionCode) == false)
                        {
                            cond = null;
                        }
                    }
                    _conditionCompList.Add(cond);
                }
            }

            // onEventCodes[i] pairs with onEventTargets[i], so the two lists need equal length.
            // Example: [[101], [0], [201, 202]] gives a plain comp for 101, nothing for the 0
            // entry, and one SkillCompArray holding 201 and 202.
            for (int i = 0; i < _spec.onEventCodes.Count; ++i)
            {
                List<long> eventCodeList = _spec.onEventCodes[i];
                List<SkillTargetType> targetList = _spec.onEventTargets[i];
                if (eventCodeList.Count == 1)
                {
                    long eventCode = eventCodeList[0];
                    if (eventCode <= 0)
                        continue;
                    ISkillComp comp = SkillCompFactory.CreateSkillComp(Owner, Owner, this, eventCode);
                    if (comp != null)
                    {
                        comp.SetTargetList(targetList);
                        _skillCompList.Add(comp);
                    }
                }
                else
                {
                    // The array and each of its children get the same target list. Codes at or
                    // below zero are skipped, so a group made only of such codes still adds an
                    // empty array.
                    SkillCompArray compArray = new SkillCompArray(Owner, Owner, this);
                    if (compArray == null)
                        continue;
                    compArray.SetTargetList(targetList);
                    
                   for(int j = 0; j < eventCodeList.Count; j++)
                    {
                        long eventCode = eventCodeList[j];
                        if (eventCode <= 0)
                            continue;

                        ISkillComp comp = SkillCompFactory.CreateSkillComp(Owner, Owner, this, eventCode);
                        if(comp != null)
                        {
                            comp.SetTargetList(targetList);
                            compArray.AddSkillComp(comp);
                        }
                    }

                    _skillCompList.Add(compArray);
                }

            }


            // onPassiveEventCodes[i] pairs with onPassiveEventTargets[i]. Each positive code
            // becomes a continuous comp; codes at or below zero are skipped.
            for (int i = 0; i < _spec.onPassiveEventCodes.Count; ++i)
            {
                int eventCode = _spec.onPassiveEventCodes[i];
                List<SkillTargetType> targetList = _spec.onPassiveEventTargets[i];
                if (eventCode > 0)
                {
                    ISkillComp comp = SkillCompFactory.CreateContinuousSkillComp(Owner, Owner, this, eventCode);

                    if (comp != null)
                    {
                        comp.SetTargetList(targetList);
                        _skillPassiveCompList.Add(comp);
                    }
                }
            }

            return true;
        }

        public override bool InitState()
        {
            // Resets per-run state only; comps and conditions built by Load stay in place.
            _curCoolTime = 0;
            _castingTurn = 0;

            _actionState = ActionState.Ready;
            _actionInput = null;
            _ignoreCoolTime = false;
            _actionWaste = true;

            _isActive = false;

            return true;

        }

        public int GetStat(StatType statType)
        {
            return _owner.GetStat(statType);
        }

        public float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output)
        {
            return _owner.ApplyEnhance(enhanceType, output);
        }

        public bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            // Order matters: the skill's own handlers (cooldown tick, resets, cancels) run before
            // any comp sees the event, then active comps, then passive comps.
            _eventManager.OnEvent(eventType, eventParam, logNode);

            foreach(var comp in _skillCompList)
            {
                if (comp == null)
                    continue;

                comp.OnEvent(eventType, eventParam, logNode);
            }

            foreach (var comp in _skillPassiveCompList)
            {
                if (comp == null)
                    continue;

                comp.OnEvent(eventType, eventParam, logNode);
            }

            return true;
        }

        private bool OnEnterCombat(IEventParam eventParam, CombatLogNode logNode)
        {
            // Passives apply only once until InitState, which runs on dungeon entry, clears
            // _isActive.
            if (_isActive == true)
                return false;

            foreach (var comp in _skillPassiveCompList)
            {
                if (comp.IsCoolTime())
                    continue;
                
                // CheckActive returns how many times to apply; for example 2 calls DoApply twice,
                // and 0 or less skips the comp.
                int count = comp.CheckActive(null, null, logNode);
                if (count > 0)
                {
                    for (int i = 0; i < count; ++i)
                    {
                        comp.DoApply(null, logNode);
                    }
                }

            }
            
            _isActive = true;

            return false;
        }

        private bool OnFinishStage(IEventParam eventParam, CombatLogNode logNode)
        {
            // CancelCasting only cancels interruptible casts, so a non-interruptible cast survives
            // the end of a stage.
            CancelCasting(logNode);
            return false;
        }

        public virtual ActionProgress DoPreAction(CombatLogNode logNode)
        {
            // Example: DoAction leaves a 2-turn cast. The first call lowers it to 1, raises
            // ACTIVE_CURRENT and returns Over; the second call lowers it to 0 and completes the
            // cast.
            if(ActionState == ActionState.Casting)
            {
                DebugUtils.Assert(_castingTurn > 0);
                _castingTurn--;

                // Only inputs whose TargetIndex is above zero are checked here. On a dead target
                // the method adds a cancel log node and returns Doing without invoking the skill.
                if (_actionInput.TargetIndex > 0)
                {
                    // 타겟이 죽었으면 취소
                    if (_actionInput.CheckTargetAlive() == false)
                    {
                        var alive = new CancelCastingLogNode(DungeonLogType.CancelCasting, _owner, this);
                        logNode.AddResult(alive);

                        _castingTurn = 0;
                        _actionState = ActionState.Ready;
                        return ActionProgress.Doing;
                    }
                }
            }

            // Completion depends only on _castingTurn, so this branch also runs when the state is
            // Ready and _castingTurn is 0. The completion node becomes the parent log for
            // everything InvokeActive records.
            if (_castingTurn <= 0)
            {
                var complete = new CompleteCastingLogNode(DungeonLogType.CompleteCasting, _owner, this, _actionInput);
                logNode.AddResult(complete);
                var result = InvokeActive(complete);

                _actionState = ActionState.Ready;
                _castingTurn = 0;

                return result;
            }

            // Still casting: the owner is told the active skill is current, and the turn returns
            // Over.
            if (ActionType == ActionType.ACTIVE || ActionType == ActionType.Skill)
            {
                if (ActivateType == ActionActivateType.Active|| ActivateType == ActionActivateType.ACTIVE_COMBO)
                {
                    Owner.OnEvent(CombatEventType.ACTIVE_CURRENT, new EventParamAction(this, null), logNode);
                }
            }

            return ActionProgress.Over;
        }

        protected void ApplyCoolTime()
        {
            // When _ignoreCoolTime is set, the cooldown becomes 0 instead of the owner-adjusted
            // CoolTime.
            if(_ignoreCoolTime == false)
            {
                _curCoolTime = CoolTime;
            }
            else
            {
                _curCoolTime = 0;
            }
        }

        public virtual ActionProgress DoAction(ActionInput input, CombatLogNode logNode)
        {
            // Passive skills and skills that are not Ready are rejected with an assert. The
            // cooldown starts as soon as the action begins, before any cast.
            if (ActivateType == ActionActivateType.Passive)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }

            if (ActionState != ActionState.Ready)
            {
                DebugUtils.Assert(false);
                return ActionProgress.Error;
            }

            IUnit targetUnit = null;

            if (input.TargetIndex >= 0)
            {
		        targetUnit = DungeonManager.Instance.GetUnit(input.TargetIndex);
            }

            ApplyCoolTime();

            // Same sign rule as the ActionWaste getter, except that passives whose CheckActive is
            // 0 or less are ignored; the result is stored for GetActionProgress.
            _actionWaste = _spec.actionWaste;
            float variable = 0f;
            float constant = 0f;
            List<PassiveSkillComp> comps = new List<PassiveSkillComp>();

            _owner.GetPassiveComp(SkillContinuousType.SKILL_AURA, PassiveEffectType.ChangeActionWaste, comps);
            if (comps.Count > 0)
            {
                foreach (var comp in comps)
                {
                    if (comp == null)
                    {
                        continue;
                    }

                    if (comp.CheckActive(this, null) <= 0)
                    {
                        continue;
                    }

                    comp.GetActionWasteValue(this, ref variable, ref constant);
                }

                if (variable > 0f)
                {
                    _actionWaste = true;
                }
                else if (variable < 0f)
                {
                    _actionWaste = false;
                }
            }

            // The base casting length is the spec's castingTurn, adjusted below by
            // ChangeCastingTurn auras.
            int castingTurn = CastingTurn;

            variable = 0f;
            constant = 0f;
            comps.Clear();

            _owner.GetPassiveComp(SkillContinuousType.SKILL_AURA, PassiveEffectType.ChangeCastingTurn, comps);
            if (comps.Count > 0)
            {
                foreach (var comp in comps)
                {
                    if (comp == null)
                    {
                        continue;
                    }

                    if (comp.CheckActive(this, null) <= 0)
                    {
                        continue;
                    }

                    comp.GetCastingTurnValue(this, ref variable, ref constant);
                }

                // Only the variable sum is added, truncated to int. A spec length of 2 with a sum
                // of -3 gives -1, clamped to 0, so the skill fires at once; a sum of 1.7 adds 1.
                if (variable > 0f || variable < 0f)
                {
                    castingTurn += (int)variable;
                }

                if(castingTurn < 0)
                {
                    castingTurn = 0;
                }
            }

            // ApplyCoolTime runs a second time here, re-reading CoolTime at cast start. The input
            // is kept for DoPreAction, and the owner receives OnStartCasting.
            if (castingTurn > 0)
            {
                _actionState = ActionState.Casting;
                _castingTurn = castingTurn;
                _actionInput = input;
                ApplyCoolTime();

                _owner.OnEvent(CombatEventType.OnStartCasting, new EventParamAction(this, null), logNode);
                return GetActionProgress();
            }

            // No cast needed: the skill applies immediately in this call.
            ActionProgress result =  InvokeActive(logNode);

            return result;
        }

        protected ActionProgress InvokeAction(bool isActive, CombatLogNode logNode)
        {
            // The input is recovered from the log node when it is an ActionLogNode; otherwise it
            // stays null, which stops extra repeats and goes into event params as null.
            _ignoreCoolTime = false;
            IUnit unit = Owner;
            ActionLogNode actionLogNode = logNode as ActionLogNode;
            ActionInput input = null;
            if(actionLogNode != null)
            {
                input = actionLogNode.ActionInput;
            }

            // Additional-comp auras are read once and apply to every active comp in this call.
            List<PassiveSkillComp> comps = new List<PassiveSkillComp>();
            unit.GetPassiveComp(SkillContinuousType.SKILL_AURA, PassiveEffectType.AdditionalSkillComp, comps);

            List<ISkillComp> targetCompList = null;
            if (isActive)
            {
                targetCompList = _skillCompList;
            }
            else
            {
                targetCompList = _skillPassiveCompList;
            }

            CombatLogNode targetNode = logNode;
            foreach (var comp in targetCompList)
            {
                if (comp.IsCoolTime())
                    continue;

		        AdditionalSkillCompPassiveComp additionalSkillComp = null;
                if (isActive)
                {
                    int count = 1;

                    // count is reset on each matching passive, so the last
                    // AdditionalSkillCompPassiveComp in comps decides it. additionalSkillComp ends
                    // as the cast of the last element, null if that element is another type.
                    // Example: Count 2 with a repeatCount of 1 gives 1 + 2 = 3 applications.
                    if(comps.Count > 0)
                    {
                        foreach (var passiveComp in comps)
                        {
                            additionalSkillComp = passiveComp as AdditionalSkillCompPassiveComp;
                            if (additionalSkillComp == null)
                            {
                                continue;
                            }
                            
                            int repeatCount = additionalSkillComp.CheckActiveCount(comp, logNode);
                            count = 1;
                            count = count + (int)(additionalSkillComp.Count * repeatCount);
                        }
                    }
                    

                    targetNode = logNode;
                    // Each repeat logs under the previous repeat's last child, so repeats nest.
                    // With an additional comp, the loop stops early when there is no input or
                    // GetNextTarget returns false.
                    for (int i = 0; i < count; ++i)
                    {
                        comp.DoApply(null, targetNode);

                        if (additionalSkillComp != null)
                        {
                            if (input == null || additionalSkillComp.GetNextTarget(input) == false)
                                break;
                        }

                        if (targetNode.LastChild != null)
                        {
                            targetNode = targetNode.LastChild;
                        }
                    }
                }
                else
                {
		            // In the passive path, only ContinuousSkillComp entries do anything; they
		            // apply their aura with the recovered input.
		            ContinuousSkillComp continuousSkillComp = comp as ContinuousSkillComp;
                    if (continuousSkillComp != null)
                    {
                        continuousSkillComp.ApplyAura(input, logNode);
                    }
                }

                // ChangeCoolTime clamps at 0, so -99 clears any remaining cooldown of up to 99
                // turns.
                if (comp.IgnoreCoolTime)
                {
                    ChangeCoolTime(-99);
                }

            }
            
            // Follow-up events go to the owner on targetNode, the log node reached by the last
            // applied comp's repeats, or logNode if none ran. Which event fires depends on
            // ActionType, and relic skills raise OnRelic instead of OnSkill.
            if (isActive)
            {
                if (ActivateType != ActionActivateType.Passive)
                {
                    if (ActionType == ActionType.ACTIVE)
                    {
                        Owner.OnEvent(CombatEventType.ACTIVE_SUCCESS, new EventParamAction(this, input), targetNode);
                    }
                    else if (ActionType == ActionType.Skill)
                    {
                        if (IsRelic)
                        {
                            Owner.OnEvent(CombatEventType.OnRelic, new EventParamAction(this, input), targetNode);
                        }
                        else
                        {
                            Owner.OnEvent(CombatEventType.OnSkill, new EventParamAction(this, input), targetNode);
                        }

                        if (this.SkillType == SkillType.MELEE_ATTACK)
                        {
                            Owner.OnEvent(CombatEventType.COMBO_MELEE_SUCCESS, new EventParamAction(this, input), targetNode);
                        }

                        if (this.SkillType == SkillType.RANGED_ATTACK)
                        {
                            Owner.OnEvent(CombatEventType.COMBO_RANGED_SUCCESS, new EventParamAction(this, input), targetNode);
                        }
                    }
                    else if (ActionType == ActionType.Attack)
                    {
                        Owner.OnEvent(CombatEventType.OnAttack, new EventParamAction(this, input), targetNode);
                    }
                    else if (ActionType == ActionType.SUPPORT)
                    {
                        Owner.OnEvent(CombatEventType.SUPPORT_SUCCESS, new EventParamAction(this, input), targetNode);
                    }

                    if (ActionType == ActionType.ACTIVE || ActionType == ActionType.Skill)
                    {
                        if (ActivateType == ActionActivateType.Active || ActivateType == ActionActivateType.ACTIVE_COMBO)
                        {
                            Owner.OnEvent(CombatEventType.ACTIVE_CURRENT, new EventParamAction(this, input), targetNode);
                        }
                    }
                }

                // 유물스킬 아티팩트 여부
                if (isActive)
                {
                    // Relic uses are spent only when the action index is 6, the owner is not in
                    // test mode and the relic's UseCount is below RELIC_USE_INFINITE. The counter
                    // never goes below 0.
                    if (this._actionIndex == 6)
                    {
                        if (IsRelic && _owner.IsTest == false)
                        {
                            if (_relicItem.UseCount < CorgiConst.RELIC_USE_INFINITE)
                            {
                                _curRelicUseCount = _curRelicUseCount - 1;
                            }

                            if (_curRelicUseCount < 0)
                                _curRelicUseCount = 0;
                        }
                    }
                }

            }

            // The progress result uses the _actionWaste value that DoAction stored.
            return GetActionProgress();
        }

        /// <summary>
        /// DoAction and DoPreAction go through this virtual, so a subclass can change the active
        /// path without touching InvokeAction.
        /// </summary>
        protected virtual ActionProgress InvokeActive(CombatLogNode logNode)
        {
            return InvokeAction(true, logNode);
        }

        protected virtual ActionProgress InvokePassive(CombatLogNode logNode)
        {
            return InvokeAction(false, logNode);
        }

        public virtual bool CancelCasting(CombatLogNode logNode)
        {
            // Returns false and changes nothing when no cast is pending or the spec forbids
            // interrupting. Otherwise it drops the input and returns to Ready; the cooldown
            // already applied is kept.
            if (_castingTurn <= 0)
                return false;


            if (CanInterrupt == false)
            {
                return false;
            }
           
            _actionInput = null;
            _castingTurn = 0;
            _actionState = ActionState.Ready;

            return true;
        }

        protected ActionProgress GetActionProgress()
        {
            // The checks run in order: test mode outside play mode returns Doing first. Wasting
            // the action, a pending cast, a SkillChanneling skill or an owner in the WAIT state
            // each return Over; anything else returns Doing.
            if(_owner.IsTest && _owner.IsTestPlayMode == false)
            {
                return ActionProgress.Doing;
            }
            else if (_actionWaste)
            {
                return ActionProgress.Over;
            }
            else if (IsCasting || this is SkillChanneling)
            {
                return ActionProgress.Over;
            }
            else if (_owner.CheckUnitState(UnitState.WAIT))
            {
                return ActionProgress.Over;
            }
            return ActionProgress.Doing;
        }

        public virtual bool GetInputType(ref ActionActivateType activateType, ref TargetType targetType, ref TargetRelationType targetRelation, ref TargetAliveType targetAlive)
        {
            // Copies the four spec targeting values and always reports success.
            activateType = ActivateType;
            targetType = TargetType;
            targetRelation = TargetRelation;
            targetAlive = TargetAlive;
            
            return true;
        }

        private bool OnTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            // Example: at CurTurn 5 the first call lowers the cooldown, and any further call
            // during turn 5 returns here.
            if (_lastOnTurn >= DungeonManager.Instance.CurTurn)
                return false;

            _lastOnTurn = DungeonManager.Instance.CurTurn;

            // The cooldown only ticks while the owner allows it, and it stops at 0.
            if(_curCoolTime > 0 && Owner.CanCoolTimeDecrease)
            {
                _curCoolTime--;
            }

            return false;
        }

        private bool OnEnterDungeon(IEventParam eventParam, CombatLogNode logNode)
        {
            // Entering a dungeon clears cooldown, casting and the passive-applied flag.
            InitState();
            return false;
        }

        public virtual bool CanAction()
        {
            // A dead owner may still act with RANGED_ATTACK or MID_CASTLOCK_INTERRUPT skills.
            // Cooldown is not checked here; IsCoolTime covers it.
            if (_owner.IsAlive() == false
                && SkillType != SkillType.RANGED_ATTACK
                && SkillType != SkillType.MID_CASTLOCK_INTERRUPT)
            {
                return false;
            }

            // Relic skills are refused while the owner has RELIC_ONLY set, and non-relic skills
            // need the owner's Skill action state.
            if (IsRelic && _owner.CheckUnitState(UnitState.RELIC_ONLY))
            {
                return false;
            }

            if (IsRelic == false && Owner.CheckUnitActionState(UnitActionState.Skill) == false)
            {
                return false;
            }

            // Relic PowerCost is 0, so relics fail here only if CurPower is negative.
            if(Owner.CurPower < PowerCost)
            {
                return false;
            }

            // Every non-null condition must report a count above zero.
            foreach (var cond in _conditionCompList)
            {
                if (cond != null)
                {
                    if (cond.CheckActive(_owner, null, null, null) <= 0)
                        return false;
                }
            }

            return true;
        }

        public bool IsLackOfPower()
        {
            // Same power test as CanAction, exposed on its own.
            return Owner.CurPower < PowerCost ? (true) : (false);
        }

        public bool IsCoolTime()
        {
            // A skill is on cooldown while any turns remain.
            return (_curCoolTime > 0);
        }

        public bool ChangeCoolTime(int amount)
        {
            // Negative amounts shorten the cooldown with a floor of 0; for example 3 + (-99) gives
            // 0.
            _curCoolTime += amount;
            if (_curCoolTime < 0)
                _curCoolTime = 0;
            return true;
        }

        public List<SpecSkillEffectObjectInfo> GetTotalEffectList()
        {
            // The result starts with the spec's own effects. Each comp then appends through
            // GetTotalEffectList, sharing the same effectList of codes across all calls.
            List<SpecSkillEffectObjectInfo> totalEffectList = new List<SpecSkillEffectObjectInfo>();
            List<long> effectList = new List<long>();

            totalEffectList.AddRange(EffectList);

            if (_skillCompList != null)
            {
                for (int i = 0; i < _skillCompList.Count; ++i)
                {
                    var comp = _skillCompList[i];
                    if (comp != null)
                    {
                        comp.GetTotalEffectList(effectList, ref totalEffectList);
                    }
                }
            }

            if (_skillPassiveCompList != null)
            {
                for (int i = 0; i < _skillPassiveCompList.Count; ++i)
                {
                    var comp = _skillPassiveCompList[i];
                    if (comp != null)
                    {
                        comp.GetTotalEffectList(effectList, ref totalEffectList);
                    }
                }
            }

            return totalEffectList;
        }

        public static string ConvertToDesc(string inputStr, int level)
        {
            // Example at level 3: "Deals {10+Level*2} damage" becomes "Deals {10+3*2} damage",
            // then the pieces "Deals ", "10+3*2", " damage". The middle piece goes to
            // CorgiMath.Eval, its result is truncated to int and the pieces are joined again. Null
            // input returns null.
            var charArrayStart = new[] { '{' };
            var charArrayEnd = new[] { '}' };
            if (inputStr == null)
            {
                return null;
            }
            // "Level" is replaced everywhere in the string, including plain text outside the
            // braces.
            string skillDesc = inputStr.Replace("Level", level.ToString());
            var strArray1 = skillDesc.Split(charArrayStart);
            List<string> strList = new List<string>();
            foreach (var str1 in strArray1)
            {
                var strArray2 = str1.Split(charArrayEnd);
                strList.AddRange(strArray2);
            }
            //first element is not a formula
            for (int i = 0; i < strList.Count; i++)
            {
                // Odd-indexed pieces are taken as formula text between braces, which relies on
                // balanced, unnested braces; for example "a}b" splits into "a" and "b", and "b"
                // would be evaluated.
                if (i % 2 == 1)
                {
                    string s = strList[i];
                    s = s.Trim();
                    int res = (int)CorgiMath.Eval(s);
                    strList[i] = res.ToString();
                }
            }
            return String.Join(string.Empty, strList.ToArray());
        }

        private bool OnOtherDead(IEventParam eventParam, CombatLogNode logNode)
        {
            // Cancels a pending cast when the unit that died is the stored target, subject to
            // CancelCasting's rules. Nothing happens when no input is kept or its target index is
            // below 0.
            if (_actionInput == null)
                return false;

            if (_actionInput.TargetIndex < 0)
                return false;

		    EventParamUnit eventParamUnit = eventParam as EventParamUnit;
            if (eventParamUnit == null)
                return false;

            IUnit targetUnit = eventParamUnit.Unit;
            if(targetUnit == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            if (targetUnit.UnitIndex == _actionInput.TargetIndex)
            {
                CancelCasting(logNode);
                return false;
            }

            return false;
        }

        public void OnDeserialized(CharacterItem characterItem)
        {
            // A book that is already linked is kept. Otherwise the first book in
            // characterItem.Skills with the same Code is linked.
            if (_skillBook != null)
            {
                return;
            }

            foreach (var skillBook in characterItem.Skills)
            {
                if(skillBook.Code == Code)
                {
                    _skillBook = skillBook;
                    break;
                }
            }


            // Soul-stone skills take the character item's soul stone directly.
            if (IsSoulStone)
            {
                _soulStoneItem = characterItem.SoulStone;
            }
        }

        public override void OnDeserialization(object sender)
        {
            // Relinks the NonSerialized backing items from the player's data after base
            // deserialization.
            base.OnDeserialization(sender);

            // Characters in sub-story mode return before any relinking.
            if ((_owner.UnitType == UnitType.Character)
                && ((Character)_owner).IsSubStoryMode)
            {
                return;
            }


            // All three links are cleared before the search, so a skill with no match ends up with
            // no backing item and reports level 1.
            _skillBook = null;
            _relicItem = null;
            _soulStoneItem = null;

            if (_owner.UnitType == UnitType.Character)
            {
                foreach (var charItem in Player.Instance.CharList)
                {
                    if (charItem.Code != _owner.GetCode())
                        continue;


                    // A matching character with neither skills nor a relic ends the whole search.
                    if (charItem.Skills == null && charItem.RelicItem == null)
                    {
                        break;
                    }

                    // Non-relic skills with a BaseSkillCode of -1 skip this character.
                    if (IsRelic == false)
                    {
                        if(BaseSkillCode == -1)
                        {
                            continue;
                        }
                    }

                    if (IsRelic)
                    {
                        // Relic skills take the character's relic.
                        if (_relicItem == null)
                            _relicItem = charItem.RelicItem;
                    }
                    else if(IsSoulStone)
                    {
                        if(_soulStoneItem == null)
                        {
                            // Soul-stone skills look the item up in the player's inventory by Id
                            // and keep it only when its type is Skill.
                            IInventoryItem  item = Player.Instance.FindItem(Id);
                            if(item != null && item.ItemType == InventoryItemType.Skill)
                            {
                                _soulStoneItem = item as SoulStoneItem;
                            }
                        }
                    }
                    else
                    {
                        // Books on the owning character are matched by Code alone.
                        foreach (var skillBook in charItem.Skills)
                        {
                            if (skillBook != null && skillBook.Code == Code)
                            {
                                _skillBook = skillBook;
                                break;
                            }
                        }


                        // The fallback searches every character and needs both Code and Id to
                        // match.
                        bool isFind = false;
                        if (_skillBook == null)
                        {
                            foreach(var chara in Player.Instance.CharList)
                            {
                                foreach (var book in chara.Skills)
                                {
                                    if (book != null && book.Code == Code && book.Id == Id)
                                    {
                                        _skillBook = book;
                                        isFind = true;
                                        break;
                                    }
                                }

                                if (isFind == true)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void OnDestroy()
        {
            // Releases comps, conditions and the event manager after the base teardown.
            // _eventManager is null afterwards, so the skill cannot dispatch events once
            // destroyed.
            base.OnDestroy();
            if (_skillEffectObjectInfoList != null)
            {
                _skillEffectObjectInfoList.Clear();
            }
            foreach (var comp in _skillCompList)
            {
                if (comp == null)
                    continue;

                comp.OnDestroy();
            }

            foreach (var comp in _skillPassiveCompList)
            {
                if (comp == null)
                    continue;

                comp.OnDestroy();
            }
            _skillCompList.Clear();
            _skillPassiveCompList.Clear();

            _owner = null;
            _skillBook = null;
            _relicItem = null;
            _soulStoneItem = null;

            foreach (var cond in _conditionCompList)
            {
                if (cond != null)
                {
                    cond.OnDestroy();
                }
            }
            _conditionCompList.Clear();

            if (_eventManager != null)
            {
                _eventManager.OnDestroy();
                _eventManager = null;
            }

        }
    }
}
