/*
 * Wraps a CharacterItem as a combat unit. The constructor registers the stats it tracks, Load
 * builds its passive list and its ordered skill list from the spec and from the item's equipment,
 * set effects, soul stone, active passives and relic, and InitGameObject hooks its combat event
 * handlers. Most profile and stat getters read straight through to the CharacterItem, so that
 * reference must be set before they are used. Crit, bitter, counter, power-cost and debuff-resist
 * chances are derived from rating stats scaled by level and rolled against the dungeon's combat
 * random source. The item reference is not serialized, so OnDeserialization and OnDeserialized
 * restore it from the player's roster, from saved JSON for friends, or from a supplied item.
 */
using System;
using System.Collections.Generic;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class Character : Unit<SpecCharacterInfo>, System.Runtime.Serialization.IDeserializationCallback
    {
        /// <summary>
        /// Left out of serialization, so it is null right after deserializing until
        /// OnDeserialization or OnDeserialized sets it again; every getter that reads through it
        /// needs it set.
        /// </summary>
        [NonSerialized]
        private CharacterItem _charItem;

        /// <summary>
        /// Copied from the item at construction and serialized, so a friend's CharacterItem can be
        /// rebuilt from it in OnDeserialization.
        /// </summary>
        private JSONObject _savedData;

        /// <summary>
        /// Copied at construction so the friend flag survives serialization; the public IsFriend
        /// property reads the item instead, and that item may be null after deserializing.
        /// </summary>
        private bool _isFriend;

        private bool _isSubStoryMode;

        /// <summary>
        /// Set once the character has entered by a switch and never cleared in this class.
        /// </summary>
        private bool _isUsedSwitchGuildRaid;

        /// <summary>
        /// Both on-stage components are built in the constructor with this unit as both first
        /// arguments and are applied on each OnEnterStage while alive.
        /// </summary>
        private HealOnEnterStageSkillComp _onStageSkillComp0;
        private RestorePowerOnEnterStageSkillComp _onStageSkillComp1;

        /// <summary>
        /// Both follow-up attacks are created in Load from spec codes and registered with the event
        /// manager, but they are kept out of _skills, so GetAction cannot reach them.
        /// </summary>
        private Skill _bitterAttack;

        private Skill _counterAttack;

        /// <summary>
        /// Also kept out of _skills; GetAction returns it for the relic slot index.
        /// </summary>
        protected Skill _relicSkill;

        public Skill RelicSkill {
            get {
                return this._relicSkill;
            }
        }

        public CharacterItem CharacterItem {
            get {
                return this._charItem;
            }
        }

        public JSONObject SavedJsonData {
            get {
                return this._savedData;
            }
        }

        public bool IsSubStoryMode {
            get {
                return this._isSubStoryMode;
            }
            set {
                this._isSubStoryMode = value;
            }
        }

        public bool IsUsedSwitchGuildRaid {
            get {
                return this._isUsedSwitchGuildRaid;
            }
        }

        /// <summary>
        /// Level and the profile getters below read the CharacterItem directly and need it set.
        /// </summary>
        public int Level {
            get {
                return _charItem.Level;
            }
        }

        public bool IsFriend {
            get {
                return this._charItem.IsFriend;
            }
        }

        public int Exp {
            get {
                return _charItem.Exp;
            }
        }

        public int MaxExp {
            get {
                return _charItem.MaxExp;
            }
        }

        public int CurStamina {
            get {
                return _charItem.CurStamina;
            }
        }

        public int MaxStamina {
            get {
                return _charItem.MaxStamina;
            }
        }

        public string PassiveDesc {
            get {
                return _charItem.PassiveDesc;
            }
        }

        public override string Name {
            get {
                return _charItem.Name;
            }
        }

        public override string NameForLog {
            get {
                return _charItem.NameForLog;
            }
        }

        public override string Desc {
            get {
                return _charItem.Desc;
            }
        }

        public override string PortraitName {
            get {
                return _charItem.PortraitName;
            }
        }

        public CharacterType CharType {
            get {
                return _charItem.CharType;
            }
        }

        /// <summary>
        /// Turns a rating into a chance in three bands. Up to 4000 it is rating/10000. From 4000 to
        /// 11000 it is 0.4 plus the base-18 log of rating/4000, which meets 0.4 and 0.75 at the
        /// band edges. Above that it is capped at 0.75. At level 50 or below, the larger of that
        /// and the level-scaled ratio is used. Above 50, the result slides linearly to the ratio
        /// alone by level 80. Example: rating 2000 gives a base of 0.2. At level 65 the ratio is
        /// 2000/20166.7, about 0.099, and the factor is 0.5, so the chance is about 0.15.
        /// </summary>
        float CalcProb_ForSeason2(int charLevel, int statValue)
        {
            int DualDMG = statValue;
            float BaseChance;
            if(DualDMG <= 4000)
            {
                BaseChance = DualDMG / 10000f;
            }
            else if(4000 < DualDMG && DualDMG <= 11000)
            {
                // Example: rating 8000 gives 0.4 + log18(2), about 0.64.
                BaseChance = 0.4f + (float)Math.Log(DualDMG / 4000f, 18f);
            }
            else
            {
                BaseChance = 0.75f;
            }
            // Falls as level grows and rises toward 3 as the rating dominates. Example: level 50
            // with rating 2000 gives 2000/15666.7, about 0.128.
            float Modchance = DualDMG / (charLevel * 300f + DualDMG / 3f);
            if(charLevel <= 50)
            {
                return (float)Math.Max(BaseChance, Modchance);
            }
            // The factor is 1 at level 50, 0.5 at level 65 and clamps to 0 from level 80 on, so
            // high levels use Modchance alone.
            float every30modifier = (BaseChance - Modchance) * (float)Math.Max(1f - (float)((charLevel - 50f) / 30f), 0f);
            return Modchance + every30modifier;
        }

        public override float CritProb {
            get {
                var statCritRate = this.GetStat(StatType.CritRating);
                return CalcProb_ForSeason2(Level, statCritRate);
            }
        }

        public override float LuckProb {
            get {
                var statCritDMG = this.GetStat(StatType.LuckRating);
                return CalcProb_ForSeason2(Level, statCritDMG);
            }
        }

        /// <summary>
        /// Plain level-scaled ratio with no bands, used for bitter, counter, power-cost and
        /// debuff-resist chances. Example: rating 3000 at level 10 gives 3000/(3000+1000) = 0.75.
        /// </summary>
        public float GetStatProb(StatType statType) {
            var critstat = GetStat(statType);
			return critstat / (Level * 300f + (critstat / 3f));
        }

        /// <summary>
        /// Scales a stat by one tenth, so a stat of 250 returns 25.
        /// </summary>
        public float GetStatPercent(StatType statType) {
            var critstat = GetStat(statType);
			return (critstat * 0.1f);
        }

        public string ModelName {
            get {
                return _charItem.ModelName;
            }
        }

        public CharRoleType CharRoleType {
            get {
                return _charItem.CharRoleType;
            }
        }

        /// <summary>
        /// Reads slot 1 of _skills, which Load fills with the normal attack when the spec's
        /// normalAttack code is positive; SwitchAttack and SwitchSkills can replace it.
        /// </summary>
        public override Attack Attack {
            get {
                return this._skills[1] as Attack;
            }
        }

        Skill BitterAttack {
            get {
                return this._bitterAttack;
            }
        }

        Skill CounterAttack {
            get {
                return this._counterAttack;
            }
        }

        public CharacterGrade CharGrade {
            get {
                return this._charItem.CharacterGrade;
            }
        }

        /// <summary>
        /// Only records the item and registers stats; no skills exist until Load runs.
        /// </summary>
        public Character(CharacterItem item) {
            this._charItem = item;
            this._unitType = UnitType.Character;
            this._savedData = item.SavedData;
            this._isFriend = item.IsFriend;

            this._onStageSkillComp0 = new HealOnEnterStageSkillComp(this, this, null);
            this._onStageSkillComp1 = new RestorePowerOnEnterStageSkillComp(this, this, null);

            // Every stat type this unit reads is registered here before any stat lookup; the two
            // flags per stat are passed through to the base registration unchanged.
            RegisterStat(StatType.MaxHP, true, true);
            RegisterStat(StatType.CurHP, false, true);
            RegisterStat(StatType.CurPower, false, true);
            RegisterStat(StatType.AttackPower, true, true);
            RegisterStat(StatType.Armor, true, true);
            RegisterStat(StatType.PhysicResist, true, true);
            RegisterStat(StatType.CritResist, true, true);
            RegisterStat(StatType.CritRating, true, true);
            RegisterStat(StatType.CritModifier, true, false);
            RegisterStat(StatType.LuckRating, true, true);
            RegisterStat(StatType.PowerRegen, false, false);
            RegisterStat(StatType.MaxPower, false, false);
            RegisterStat(StatType.HPRegen, false, true);
            RegisterStat(StatType.Initiative, false, true);

            RegisterStat(StatType.SpellPower, false, true);
            RegisterStat(StatType.MagicCritProb, false, false);
            RegisterStat(StatType.BitterRating, false, true);
            RegisterStat(StatType.CounterRating, false, true);
            RegisterStat(StatType.MezResist, false, true);
            RegisterStat(StatType.ShieldHP, false, true);
            RegisterStat(StatType.SpellResist, false, true);
            RegisterStat(StatType.PhysicalPenetrate, false, true);
            RegisterStat(StatType.MagicalPenetrate, false, true);
            RegisterStat(StatType.MagicResistBreak, false, true);
            RegisterStat(StatType.PhysicCritProb, false, true);
            RegisterStat(StatType.MagicResistBlock, false, true);

            RegisterStat(StatType.CriticalResistRateBreak, false, true);
            RegisterStat(StatType.TrueDamage, false, true);
            RegisterStat(StatType.CriticalDamageReductionRate, false, true);

            RegisterStat(StatType.ChangeSkillCoolTimeBeforeUseUltimateSkillEnhanceRate, false, true);
            RegisterStat(StatType.AdditionalHealOfOthersByHealSkillEnhanceRate, false, true);            
            RegisterStat(StatType.PowerCostReductionRate, false, true);
            RegisterStat(StatType.DebuffResistance, false, true);
            RegisterStat(StatType.EvadeEnhance, false, true);

            RegisterStat(StatType.DecreaseUseStaminaRateOfMoonLightSweepEnhance, false, true);
            RegisterStat(StatType.IncreaseStatEnhance, false, true);
            RegisterStat(StatType.IncreaseDamageEnhance, false, true);
            RegisterStat(StatType.IncreaseHealEnhance, false, true);
            RegisterStat(StatType.DecreaseDamageEnhance, false, true);
        }

        /// <summary>
        /// Each handler registered here returns false on every path.
        /// </summary>
        protected override void InitGameObject() {
            base.InitGameObject();
            this._eventManager.Register(CombatEventType.OnEnterStage, new EventManager.OnEventDelegate(this.OnEnterStageInChar));
            this._eventManager.Register(CombatEventType.OnSwitchExit, new EventManager.OnEventDelegate(this.OnSwitchCharacterExit));
            this._eventManager.Register(CombatEventType.OnSwitchEnter, new EventManager.OnEventDelegate(this.OnSwitchCharacterEnter));
            this._eventManager.Register(CombatEventType.OnAttackHit, new EventManager.OnEventDelegate(this.OnAttackHit));
            this._eventManager.Register(CombatEventType.OnBeingHit, new EventManager.OnEventDelegate(this.OnBeingHit));
            this._eventManager.Register(CombatEventType.OnContinue, new EventManager.OnEventDelegate(this.OnContinue));
        }

        /// <summary>
        /// Rebuilds the passives and skills from scratch. Sources are added in this order: set and
        /// trinket set effects, jewel skills, equipment passives and luxury passives, soul stone
        /// level skills, and the item's active passives. Failure handling differs by source. A set
        /// or active passive that cannot be created aborts with false, while jewel, equipment and
        /// soul stone failures are skipped. An early false leaves the lists partly rebuilt.
        /// </summary>
        public override bool Load(long charCode) {
            // Cleared first so a second Load does not register passives twice.
            this._eventManager.ClearChild();
            this._passiveList.Clear();

            if (charCode <= 0) {
                return false;
            }

            var specInfo = Singleton<CorgiStaticData>.Instance.GetData("characterInfo", charCode) as SpecCharacterInfo;
            if (specInfo == null) {
                return false;
            }

            this._spec = specInfo;

            List<long> setSkillList = GetSetSkillList();
            
            foreach (long passiveCode in setSkillList) {
                if (passiveCode <= 0) {
                    continue;
                }

                var skill = SkillFactory.Create(passiveCode, this) as SkillPassive;
                if (skill == null) {
                    DebugUtils.Assert(false);
                    return false;
                }
                _passiveList.Add(skill);
                this._eventManager.RegisterChild(skill);
            }

            // Only the first JewelType.Count equipment slots are treated as jewels here; the loop
            // below visits every slot again for passive and luxury lists.
            for (var i = 0; i < (int)JewelType.Count; ++i) {
                
                var jewel = this._charItem.EquipList[i];
                if (jewel == null || jewel.EquipItem == null) {
                    continue;
                }

                long skillKey = jewel.EquipItem.JewelSkillCode;
                var skill = SkillFactory.Create(skillKey, this) as SkillPassive;
                if (skill == null) {
                    continue;
                }
                
                _passiveList.Add(skill);
                this._eventManager.RegisterChild(skill);
            }

            for(int i = 0; i < _charItem.EquipList.Length; i++)
            {
                if (_charItem.EquipList[i] == null) {
                    continue;
                }

                var equip = _charItem.EquipList[i];

                if (equip != null && equip.EquipItem != null) {
                    var item = equip.EquipItem;
                    if (item.PassiveSkills != null) {
                        foreach (long passiveCode in item.PassiveSkills) {
                            var skill = SkillFactory.Create(passiveCode, this) as SkillPassive;
                            if (skill == null) {
                                DebugUtils.Assert(false);
                                continue;
                            }

                            this._passiveList.Add(skill);
                            this._eventManager.RegisterChild(skill);
                        }
                    }

                    if (item.LuxuryPassiveList != null) {
                        foreach (long luxuryPassiveCode in item.LuxuryPassiveList) {
                            var skill = SkillFactory.Create(luxuryPassiveCode, this) as SkillPassive;
                            if (skill == null) {
                                DebugUtils.Assert(false);
                                continue;
                            }

                            this._passiveList.Add(skill);
                            this._eventManager.RegisterChild(skill);
                        }
                    }

                    if (item.EquipType == EquipType.SoulStone && item.LuxuryCode > 0) {
                        var soulStoneInfo = Singleton<CorgiStaticData>.Instance.GetData("soulStoneInfo", item.LuxuryCode) as SpecSoulStoneInfo;
                        if (soulStoneInfo != null) {

                            // Each required level reached unlocks the skill at the same index.
                            // Example: reqLevelList [1,5,10] with soul stone level 6 adds the
                            // first two skills.
                            for (int luxuryIndex = 0; luxuryIndex < soulStoneInfo.reqLevelList.Count; ++luxuryIndex) {
                                if (item.SoulStoneLevel >= soulStoneInfo.reqLevelList[luxuryIndex]) {
                                    var luxuryLevelSkillCode = soulStoneInfo.reqSkillList[luxuryIndex];
                                    var skill = SkillFactory.CreateBySoulStone(luxuryLevelSkillCode, this, this.CharacterItem.SoulStone) as SkillPassive;
                                    if (skill == null) {
                                        DebugUtils.Assert(false);
                                        continue;
                                    }

                                    this._passiveList.Add(skill);
                                    this._eventManager.RegisterChild(skill);
                                }
                            }
                        }
                    }
                }
            }

            foreach (long passiveCode in _charItem.ActivePassiveList) {
                var skill = SkillFactory.Create(passiveCode, this) as SkillPassive;
                if (skill == null) {
                    DebugUtils.Assert(false);
                    return false;
                }
                _passiveList.Add(skill);
                this._eventManager.RegisterChild(skill);
            }

            // From here _skills has fixed positions: Skip at 0, the normal attack at 1, then one
            // entry per action slot, then Hold. Null placeholders keep later positions stable when
            // a slot has no usable skill book.
            this._skills.Clear();
            var skillSkip = new Skip(this);
            if (skillSkip.InitObject(2) == false) {
                return false;
            }
            this._skills.Add(skillSkip);
            this._eventManager.RegisterChild(skillSkip);

            var normalAttack = _spec.normalAttack;
            if (normalAttack > 0) {
                var skill = new Attack(this);
                if (skill == null || skill.InitObject(normalAttack) == false) {
                    return false;
                }

                _skills.Add(skill);
                this._eventManager.RegisterChild(skill);
            }

            for (int i = 0; i < (int)UnitSkillIndex.Action1to3_Count; ++i) {
                
                var skillBook = this._charItem.GetSkillBook(i);
                if (skillBook == null) {
                    _skills.Add(null);
                    continue;
                }

                var skill = SkillFactory.Create(skillBook.Code, this, skillBook);
                if(skill != null) {
                    // Action slots start at index 2, right after Skip and Attack, so ActionIndex
                    // matches the list position when the normal attack was added.
                    skill.ActionIndex = i + 2;
                    _skills.Add(skill);
                    this._eventManager.RegisterChild(skill);
                } else {
                    _skills.Add(null);
                }
            }

            var skillHold = new Hold(this);
            if (skillHold.InitObject(1) == false) {
                return false;
            }
            // Hold is appended after the action slots but is not registered with the event
            // manager.
            this._skills.Add(skillHold);

            var bitterAttackCode = this._spec.bitterAttack;
            if (bitterAttackCode > 0) {
                var bitterAttack = new Attack(this);
                if (bitterAttack == null || bitterAttack.InitObject(bitterAttackCode) == false) {
                    return false;
                }

                this._eventManager.RegisterChild(bitterAttack);
                this._bitterAttack = bitterAttack;
            }

            var counterAttackCode = this._spec.counterAttack;
            if (this._spec.counterAttack > 0) {
                var counterAttack = new Attack(this);
                if (counterAttack == null || counterAttack.InitObject(counterAttackCode) == false) {
                    return false;
                }

                this._eventManager.RegisterChild(counterAttack);
                this._counterAttack = counterAttack;
            }

            if (this._charItem.RelicItem != null) {
                var relicSkill = this._charItem.RelicItem.RelicSkill;
                if (0 < relicSkill) {
                   // Failure to create the relic skill leaves it null without failing the load.
                   this._relicSkill = SkillFactory.Create(relicSkill, this, null, this._charItem.RelicItem);
                    if (null != this._relicSkill) {
                       this._relicSkill.ActionIndex = (int)UnitSkillIndex.RelicSkill;
                       this._eventManager.RegisterChild(this._relicSkill);
                   }
                }
            }

            return true;
        }

        /// <summary>
        /// The relic skill lives outside _skills, so its index is answered here before falling back
        /// to the list lookup.
        /// </summary>
        public override IAction GetAction(int actionIndex) {
            if (actionIndex == (int)UnitSkillIndex.RelicSkill) {
                return this._relicSkill;
            }
            return base.GetAction(actionIndex);
        }

        /// <summary>
        /// Passives are reset before the base state, since they sit in _passiveList rather than in
        /// _skills.
        /// </summary>
        public override bool InitState() {
            foreach (Skill skill in this._passiveList) {
                skill.InitState();
            }
            return base.InitState();
        }

        public override ActionProgress DoPreAction(CombatLogNode logNode) {
            return base.DoPreAction(logNode);
        }

        public override int GetOrigStat(StatType statType)
        {
            return this._charItem.GetOrigStat(statType);
        }

        public override int GetPlusStat(StatType statType)
        {
            return this._charItem.GetPlusStat(statType);
        }

        public override int GetEquipStat(StatType statType)
        {
            return this._charItem.GetEquipStat(statType);
        }

        /// <summary>
        /// Debuffs are cleared on every stage entry, even for a dead unit; heal and power restore
        /// apply only while alive.
        /// </summary>
        bool OnEnterStageInChar(IEventParam eventParam, CombatLogNode logNode) {
            this._debuffList.Clear();

            if (IsAlive()) {
                this._onStageSkillComp0.DoApply(this, null, logNode);
                this._onStageSkillComp1.DoApply(this, null, logNode);
            }

            return false;
        }

        /// <summary>
        /// Leaving by a switch empties HP, marks every buff and debuff Dead, and runs the
        /// continuous update so that update sees them as dead, then notifies the dungeon with true
        /// for the exit side.
        /// </summary>
        bool OnSwitchCharacterExit(IEventParam eventParam, CombatLogNode logNode) {
            this.UnitState = UnitState.Switch;
            ChangeHP(-CurHP);

            foreach (var buff in this._buffList) {
                if (buff != null) {
                    buff.State = SkillInstState.Dead;
                }
            }

            foreach (var debuff in this._debuffList) {
                if (debuff != null) {
                    debuff.State = SkillInstState.Dead;
                }
            }

            OnUpdateContinuous(logNode);

            DungeonManager.Instance.OnGuildRaidSwitchCharacter(this, logNode, true);

            return false;
        }

        bool OnSwitchCharacterEnter(IEventParam eventParam, CombatLogNode logNode) {
            // Records that a switch entry happened, recalculates stats, then notifies the dungeon
            // with false for the entry side.
            this._isUsedSwitchGuildRaid = true;

            OnUpdateStat(true);

            DungeonManager.Instance.OnGuildRaidSwitchCharacter(this, logNode, false);
            return false;
        }

        /// <summary>
        /// A living unit is reset and refilled: HP to MaxHP, and power to the PowerRegen stat value
        /// rather than to MaxPower.
        /// </summary>
        bool OnContinue(IEventParam eventParam, CombatLogNode logNode) {
            if (IsAlive()) {
                ResetTemp();
                ResetUnitState();
                this._curHP = GetStat(StatType.MaxHP);
                this._curPower = GetStat(StatType.PowerRegen);

                OnUpdateStat(true);
            } 

            return false;
        }

        /// <summary>
        /// Red wins over any Orange: the first pass checks every living monster's current target
        /// before the aggro lists are checked at all. Orange means this unit heads a living
        /// monster's aggro list, or sits second with aggro above a ratio of the leader's. Green is
        /// returned otherwise.
        /// </summary>
        public AggroState GetAggroState() {
            
            foreach (var monster in DungeonManager.Instance.MonsterList) {
                if (monster.IsAlive() == false) {
                    continue;
                }

                var aggroTarget = monster.AggroTarget;
                if (object.ReferenceEquals(aggroTarget, this)) {
                    return AggroState.Red;
                }
            }

            foreach (var monster in DungeonManager.Instance.MonsterList) {
                if (monster.IsAlive() == false) {
                    continue;
                }

                var aggroList = monster.AggroList;
                if (aggroList.Count <= 0) {
                    continue;
                }

                var first = aggroList[0];
                var target = first.Unit;
                if (object.ReferenceEquals(target, this)) {
                    return AggroState.Orange;
                }

                if (aggroList.Count >= 2) {

                    // The config value is read as a percent, so 80 becomes 0.8; zero or negative
                    // keeps 0.7. Example: leader 1000 with ratio 0.7 gives 700, so second place at
                    // 750 is Orange.
                    var minRatio = 0.7f;
                    var val = Singleton<CorgiStaticData>.Instance.GetConfig("aggroStateOrangeRatio");
                    if (val > 0) {
                        minRatio = val * 0.01f;
                    }

                    var minAggro = aggroList[0].Aggro * minRatio;

                    var agent = aggroList[1];
                    if (object.ReferenceEquals(agent.Unit, this)) {
                        if (agent.Aggro > minAggro) {
                            return AggroState.Orange;    
                        }
                    }
                }
            }

            return AggroState.Green;
        }

        /// <summary>
        /// Hits made by the bitter attack itself are skipped, so a bitter follow-up cannot trigger
        /// another bitter roll.
        /// </summary>
        bool OnAttackHit(IEventParam eventParam, CombatLogNode logNode) {
            if (this.BitterAttack == null) {
                return false;
            }

            var eventParamHit = eventParam as EventParamSkillOutput;
            if (eventParamHit.OutputActive.SkillActor == this.BitterAttack) {
                return false;
            }

            // The chance comes from the bitter rating through GetStatProb, then passes through the
            // unit's BitterChance enhancement before the roll.
            var prob = this.GetStatProb(StatType.BitterRating);
            prob = this.ApplyEnhance(EnhanceType.BitterChance, prob);

            var rand = DungeonManager.Instance.CombatRandom.Prob();
            if (rand < prob) {
                var logResult = new BitterLogNode(DungeonLogType.Bitter, this);
                logNode.AddResult(logResult);

                // A success fires the bitter attack twice with the original hit's action input,
                // both logged under the same node, then raises OnBitter.
                for (int i = 0; i < 2; ++i) {
                    this.BitterAttack.DoAction(logNode.ActionInput, logNode);
                }

                this.OnEvent(CombatEventType.OnBitter, EventParamNone.Instance, logNode);
            }

            return false;
        }

        /// <summary>
        /// Counters ignore hits from this unit's own counter attack and hits whose actor is a
        /// SkillInst, so only direct skill hits can be countered.
        /// </summary>
        bool OnBeingHit(IEventParam eventParam, CombatLogNode logNode) {
            if (this.CounterAttack == null) {
                return false;
            }

            var eventParamHit = eventParam as EventParamSkillOutput;
            if (eventParamHit.OutputActive.SkillActor == this.CounterAttack) {
                return false;
            }

            if (eventParamHit == null || eventParamHit.OutputActive.SkillActor is SkillInst) {
                return false;
            }

            var prob = this.GetStatProb(StatType.CounterRating);
            prob = this.ApplyEnhance(EnhanceType.CounterChance, prob);

            var rand = DungeonManager.Instance.CombatRandom.Prob();
            if (rand < prob) {
                // The counter targets the unit index of the actor in the incoming action, and its
                // result is logged under a new counter node attached to the current node.
                var target = new ActionInput(this, 0, logNode.ActionInput.Actor.UnitIndex, null);
                var logResult = new CounterLogNode(DungeonLogType.Counter, this, this.CounterAttack, target);
                this.CounterAttack.DoAction(target, logResult);
                logNode.AddResult(logResult);
                this.OnEvent(CombatEventType.OnCounter, EventParamNone.Instance, logNode);
            }

            return false;
        }

        /// <summary>
        /// With isForce set, the chance roll is skipped and the hit is always critical. Otherwise
        /// CritProb passes through this unit's CriticalChance enhancement and the target's
        /// IncomingCriticalChance enhancement before the roll. A crit multiplies the amount by 1
        /// plus CritModifier/100 after both modifier enhancements. Example: CritModifier 150 turns
        /// 100 into 250.
        /// </summary>
        public override bool ApplyCritical(SkillOutputActive output, bool isForce) {
            bool isCritical = false;
            if (isForce == false) {
                var prob = this.ApplyEnhance(EnhanceType.CriticalChance, this.CritProb);
                if (output != null && output.Target != null) {
                    prob = output.Target.ApplyEnhance(EnhanceType.IncomingCriticalChance, prob);
                }
                var rand = DungeonManager.Instance.CombatRandom.Prob();
                if (rand < prob) {
                    isCritical = true;
                }
            } else {
                isCritical = true;
            }
            
            var amount = output.Amount;

            if(isCritical) {
                var modifyValue = this.CritModifier / 100f;

                modifyValue = this.ApplyEnhance(EnhanceType.CritModifier, modifyValue);
                if (output != null && output.Target != null) {
                    modifyValue = output.Target.ApplyEnhance(EnhanceType.IncomingCritModifier, modifyValue);
                }
                var rate = 1f + modifyValue;
                amount = (output.Amount * rate);

                output.Amount = amount;
                output.IsCritical = true;
                return true;
            }
            return false;
        }

        public override int ApplyPowerCost(Skill skill)
        {
            // The reduction is truncated toward zero. Example: cost 15 with a 0.3 chance removes
            // 4, leaving 11.
            var cost = base.ApplyPowerCost(skill);

            var prob = this.GetStatProb(StatType.PowerCostReductionRate);
            if (prob > 0) {
                cost -= (int)(cost * prob);
            }

            return cost;
        }

        /// <summary>
        /// An extra debuff-resistance roll runs only when the base did not resist, the debuff comes
        /// from another unit, and the instance carries no IgnoreResistDebuff passive component.
        /// </summary>
        public override bool ApplyResist(IUnit caster, SkillInst inst) {
            bool isResisted = base.ApplyResist(caster, inst);
            if (isResisted == false) {

                if (this.Id != caster.Id && inst.BenefitType == SkillContinuousType.Debuff) {
                    var compList = new System.Collections.Generic.List<PassiveSkillComp>();
                    inst.GetPassiveComp(PassiveEffectType.IgnoreResistDebuff, compList);
                    if (compList.Count > 0) {
                        return isResisted;
                    }

                    var resistRate = this.GetStatProb(StatType.DebuffResistance);
                    if (resistRate > 0) {
		                var rand = DungeonManager.Instance.CombatRandom.Prob();
                        if (rand < resistRate) {
                            isResisted = true;
                        }
                    }
                }
            }

            return isResisted;
        }

        /// <summary>
        /// The new attack takes the UnitSkillIndex.Attack slot, and event registration moves from
        /// the old attack to the new one.
        /// </summary>
        public override void SwitchAttack(Attack attack) {
            var prevAttack = this.Attack;
            this._eventManager.UnRegisterChild(prevAttack);

            this._eventManager.RegisterChild(attack);
            this._skills[(int)UnitSkillIndex.Attack] = attack;
        }

        /// <summary>
        /// Every current skill is unregistered and the whole list is replaced, so the caller's list
        /// must already follow the slot layout that Load builds.
        /// </summary>
        public override void SwitchSkills(List<Skill> skillList) {
            var prevAttack = this.Attack;

            foreach (var skill in this._skills) {
                this._eventManager.UnRegisterChild(skill);
            }

            this._skills.Clear();
            this._skills.AddRange(skillList);

            foreach (var newSkill in this._skills) {
                this._eventManager.RegisterChild(newSkill);
            }
        }

        public override void OnUpdateContinuous(CombatLogNode logNode) {
            base.OnUpdateContinuous(logNode);
        }

        /// <summary>
        /// Returns 0 when the item reference is missing, as it can be after deserialization or
        /// OnDestroy.
        /// </summary>
        public override float GetGradePercent(StatType statType) {
            if (this._charItem == null) {
                return 0f;
            }

            return this._charItem.GetGradePercent(statType);
        }

        /// <summary>
        /// Each equipment set contributes its effects once, however many of its pieces are
        /// equipped, because set codes already seen are skipped. Trinket set effects are appended
        /// without that check.
        /// </summary>
        List<long> GetSetSkillList() {
            List<long> setList = new List<long>();
            List<long> skillList = new List<long>();

            foreach (var jewel in _charItem.EquipList) {
                if (jewel == null || jewel.EquipItem == null) {
                    continue;
                }

                var item = jewel.EquipItem;
                var set = item.EquipSet;
                if (set == null) {
                    continue;
                }
                if (setList.IndexOf(set.Code) != -1) {
                    continue;
                }

                setList.Add(set.Code);
                skillList.AddRange(set.GetSetEffectList());
            }

            if (_charItem.TrinketItem != null)
            {
                var item = _charItem.TrinketItem.EquipItem;
                if (item != null && item.TrinketSet != null)
                {
                    var set = item.TrinketSet;
                    skillList.AddRange(set.GetTrinketSetEffectList());
                }

            }
            return skillList;
        }

        /// <summary>
        /// A non-null argument replaces the current item. Skills are then rebound to it in
        /// sub-story mode. For a friend with saved data, the skills and the soul stone passives are
        /// rebound. Without an item, nothing is rebound.
        /// </summary>
        public void OnDeserialized(CharacterItem charItem) {

            if (charItem != null) {
                this._charItem = charItem;
            }

            if (this._isSubStoryMode && this._charItem != null) {
                foreach (var skill in this._skills) {
                    if (skill == null) {
                        continue;
                    }
                    skill.OnDeserialized(_charItem);
                }
            }

            if (this._isFriend && this._savedData != null && this._charItem != null) {
                foreach (var skill in this._skills) {
                    if (skill == null) {
                        continue;
                    }
                    skill.OnDeserialized(_charItem);
                }

                foreach (var passive in this._passiveList) {
                    if(passive.IsSoulStone == false) {
                        continue;
                    }
                    passive.OnDeserialized(_charItem);
                }
            }
        }

        /// <summary>
        /// Sub-story mode returns early and leaves the item null, since it is not serialized, so
        /// OnDeserialized must supply it. Otherwise the item is found by Code in the player's
        /// roster, or a friend's item is rebuilt from the saved JSON. It stays null if neither
        /// applies.
        /// </summary>
        public override void OnDeserialization(object sender) {
            base.OnDeserialization(sender);
            
            if (this._isSubStoryMode) {
                return;
            }

            this._charItem = null;
            if (this._isFriend == false) {
                foreach (var charItem in Singleton<Player>.Instance.CharList) {
                    if (Code == charItem.Code) {
                        this._charItem = charItem;
                        break;
                    }
                }

            }
            else if (this._savedData != null){
                this._charItem = new CharacterItem(true);
                this._charItem.InitObject(this._savedData);
            }
        }

        /// <summary>
        /// After this the item, saved data, components and event manager are all null, so getters
        /// and handlers must not run on the unit again.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();

            this._charItem = null;
            this._savedData = null;

            if (_onStageSkillComp0 != null) {
                _onStageSkillComp0.OnDestroy();
                _onStageSkillComp0 = null;
            }

            if (_onStageSkillComp1 != null) {
                _onStageSkillComp1.OnDestroy();
                _onStageSkillComp1 = null;
            }

            if (this._eventManager != null) {
                this._eventManager.ClearChild();
                this._eventManager.OnDestroy();
                this._eventManager = null;
            }

        }

        /// <summary>
        /// A passive already in the list is ignored, so repeated calls cannot register it twice.
        /// </summary>
        public virtual void AddSkillPassive(SkillPassive passiveSkill)
        {
            if (this._passiveList.Contains(passiveSkill) != false)
            {
                return;
            }

            this._passiveList.Add(passiveSkill);
            this._eventManager.RegisterChild(passiveSkill);
        }
    }
}
