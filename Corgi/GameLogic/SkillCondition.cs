/*
 * Builds and evaluates skill activation conditions for combat. The factory looks up a condition
 * spec by code and picks a subclass by its condition type. Each subclass reads its parameters from
 * the spec in Load and answers CheckActive with an int. That int is either 0/1 as false/true, or a
 * count or scaled value for conditions that measure something, such as damaged-HP steps, stack
 * totals or crit percent. Most subclasses choose the unit to inspect through the shared GetUnit,
 * so one condition can test the owner, target, attacker or aggro target, and Load must run before
 * CheckActive because every check reads the loaded spec.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    public static class SkillConditionCompFactory
    {
        /// <summary>
        /// Reads the spec here only to choose a class; the returned component has no spec of its
        /// own yet, so the caller still has to call Load with the same code. It returns null both
        /// when the code has no spec and when the condition type has no branch below.
        /// </summary>
        public static SkillConditionComp Create(long code, IUnit caster)
        {
            SpecSkillConditionInfo spec = CorgiStaticData.Instance.GetData("skillConditionInfo", code) as SpecSkillConditionInfo;
            if (spec == null) return null;

            SkillConditionType conditionType = spec.skillConditionType;

            if (conditionType == SkillConditionType.CurHP)
            {
                CurHPSkillConditionComp comp = new CurHPSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.PerDamagedHP)
            {
                PerDamagedHPSkillConditionComp comp = new PerDamagedHPSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Aggro)
            {
                AggroSkillConditionComp comp = new AggroSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Initiative)
            {
                InitiativeSkillConditionComp comp = new InitiativeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Target)
            {
                TargetSkillConditionComp comp = new TargetSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Attacker)
            {
                AttackerSkillConditionComp comp = new AttackerSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Immune)
            {
                ImmuneSkillConditionComp comp = new ImmuneSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.ContinuousGroupType)
            {
                // ContinuousGroupType and its stackable variant share one class; the bool decides
                // whether a check stops at the first match with 1 or sums stack counts.
                ContinuousGroupTypeSkillConditionComp comp = new ContinuousGroupTypeSkillConditionComp(caster, false);
                return comp;
            }
            else if (conditionType == SkillConditionType.ContinuousGroupTypeStackable)
            {
                ContinuousGroupTypeSkillConditionComp comp = new ContinuousGroupTypeSkillConditionComp(caster, true);
                return comp;
            }
            else if (conditionType == SkillConditionType.Debuff)
            {
                // Debuff and DebuffStackable also share one class, differing only in the stackable
                // flag passed here.
                DebuffSkillConditionComp comp = new DebuffSkillConditionComp(caster, false);
                return comp;
            }
            else if (conditionType == SkillConditionType.DebuffStackable)
            {
                DebuffSkillConditionComp comp = new DebuffSkillConditionComp(caster, true);
                return comp;
            }
            else if (conditionType == SkillConditionType.CriticalChance)
            {
                CriticalChanceSkillConditionComp comp = new CriticalChanceSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.CurPower)
            {
                CurPowerSkillConditionComp comp = new CurPowerSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Mez)
            {
                MezSkillConditionComp comp = new MezSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.NoMez)
            {
                NoMezSkillConditionComp comp = new NoMezSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.ActiveSkillComp)
            {
                ActiveSkillTypeSkillConditionComp comp = new ActiveSkillTypeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.CheckEnemyAlive)
            {
                CheckEnemyAliveSkillConditionComp comp = new CheckEnemyAliveSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.CheckSkillOutput)
            {
                CheckSkillOutputSkillConditionComp comp = new CheckSkillOutputSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.SkillSchoolType)
            {
                SkillSchoolTypeSkillConditionComp comp = new SkillSchoolTypeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.Damage)
            {
                DamageSkillConditionComp comp = new DamageSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.SkillActor)
            {
                SkillActorTypeSkillConditionComp comp = new SkillActorTypeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.SkillActionType)
            {
                SkillActionTypeSkillConditionComp comp = new SkillActionTypeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.SkillCode)
            {
                SkillCodeSkillConditionComp comp = new SkillCodeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.TargetFriend)
            {
                TargetFriendSkillConditionComp comp = new TargetFriendSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.TargetRelationType)
            {
                TargetRelationTypeSkillConditionComp comp = new TargetRelationTypeSkillConditionComp(caster);
                return comp;
            }
            else if (conditionType == SkillConditionType.BaseSkillCode)
            {
                BaseSkillCodeSkillConditionComp comp = new BaseSkillCodeSkillConditionComp(caster);
                return comp;
            }
            else
            {
                // Condition types without a branch fall through to null, the same result as a
                // missing spec, so callers cannot tell the two cases apart.
                return null;
            }
        }
    }

    /// <summary>
    /// Base for every condition; both CheckActive overloads return -1 unless a subclass overrides
    /// them, which keeps the default apart from the 0 and 1 results subclasses give.
    /// </summary>
    [Serializable]
    public class SkillConditionComp : GameObject<SpecSkillConditionInfo>
    {
        /// <summary>
        /// The unit that owns this condition, fixed at construction, unlike the owner passed into
        /// each check; DebuffSkillConditionComp compares debuff casters against it.
        /// </summary>
        protected IUnit _caster;

        public SkillConditionComp(IUnit caster)
        {
            // A null caster raises an assert but is still stored, so later uses of _caster can see
            // null.
            if (caster == null) DebugUtils.Assert(false);
            _caster = caster;
        }

        /// <summary>
        /// Reads the loaded spec, so it is only meaningful after Load has succeeded.
        /// </summary>
        protected CriteriaType CriteriaType { get { return _spec.criteriaType; } }

        /// <summary>
        /// Subclasses call this first and return false right away when it fails, so their own
        /// parameter fields stay at their initial values for a missing code.
        /// </summary>
        public override bool Load(long code)
        {
            _spec = CorgiStaticData.Instance.GetData("skillConditionInfo", code) as SpecSkillConditionInfo;
            if (_spec == null) return false;
            return true;
        }

        /// <summary>
        /// Overload for checks made from a skill output, with owner, target and output all
        /// available.
        /// </summary>
        public virtual int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            return -1;
        }

        /// <summary>
        /// Overload for checks made against a Skill directly, with no target or output.
        /// </summary>
        public virtual int CheckActive(IUnit owner, Skill skill, CombatLogNode logNode)
        {
            return -1;
        }

        /// <summary>
        /// Maps the spec's criteria type to one of the passed units. It yields null for Attacker
        /// when output is null and for any criteria type not listed, and subclasses disagree on
        /// what null means: some return 0, others return 1.
        /// </summary>
        protected IUnit GetUnit(IUnit owner, IUnit target, ISkillOutput output)
        {
            IUnit unit = null;
            if (CriteriaType == CriteriaType.Caster)
            {
                unit = owner;
            }
            else if (CriteriaType == CriteriaType.Caster)
            {
                unit = _caster;
            }
            else if (CriteriaType == CriteriaType.Target)
            {
                unit = target;
            }
            else if (CriteriaType == CriteriaType.Attacker)
            {
                if (output != null)
                {
                    unit = output.Caster;
                }
            }
            else if (CriteriaType == CriteriaType.AggroTarget)
            {
                // AggroTarget reads from owner, so this branch needs a non-null owner.
                unit = owner.AggroTarget;
            }
            return unit;
        }

        /// <summary>
        /// Clears the caster reference after the base teardown so a destroyed condition holds no
        /// unit.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            _caster = null;
        }
    }

    [Serializable]
    public class CurHPSkillConditionComp : SkillConditionComp
    {
        private StatChangeType _changeType;
        private CompareType _compareType;
        public CurHPSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;

            // param0 chooses absolute HP or percent of MaxHP, param3 chooses the comparison
            // direction, and param1 is the threshold used by CheckActive.
            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            _compareType = (CompareType)CorgiSpecHelper.ParseEnum(typeof(CompareType), _spec.param3);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;
       
            if (_changeType == StatChangeType.Absolute)
            {
                // Both comparisons include the bound: CurHP 300 with Under and param1 300 returns
                // 1.
                if (_compareType == CompareType.Under && unit.CurHP <= _spec.param1) return 1;
                else if (_compareType == CompareType.Over && unit.CurHP >= _spec.param1) return 1;
                else return 0;
            }
            else if (_changeType == StatChangeType.Percent)
            {
                // The float casts avoid integer division. CurHP 450 of MaxHP 1000 gives 45, so
                // Under with param1 50 returns 1 and Over returns 0.
                float per = (float)unit.CurHP / (float)unit.MaxHP * 100.0f;
                if (_compareType == CompareType.Under && per <= _spec.param1) return 1;
                else if (_compareType == CompareType.Over && per >= _spec.param1) return 1;
                else return 0;
            }
            else return 0;
        }
    }

    [Serializable]
    public class PerDamagedHPSkillConditionComp : SkillConditionComp
    {
        private StatChangeType _changeType;
        public PerDamagedHPSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;

            // param0 sets absolute or percent mode; param1 is the step size divided into the lost
            // HP in CheckActive.
            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            // Without a resolvable unit this reports one step rather than zero.
            if (unit == null) return 1;
            int lost = unit.MaxHP - unit.CurHP;
            if (_changeType == StatChangeType.Absolute)
            {
                // Returns whole steps of lost HP, truncated: 250 HP lost with param1 100 gives
                // 2.5, which becomes 2.
                return (int)(lost / _spec.param1);
            }
            else if (_changeType == StatChangeType.Percent)
            {
                // Percentage mode divides the chosen unit's lost HP by its own MaxHP. With
                // 250 HP lost, MaxHP 1000 and param1 = 10, per is 25 and the result is 2.
                float per = (float)lost / (float)unit.MaxHP * 100.0f;
                return (int)(per / _spec.param1);
            }
            else return 0;
        }
    }

    [Serializable]
    public class ImmuneSkillConditionComp : SkillConditionComp
    {
        private ImmuneType _immuneType;
        public ImmuneSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;

            // The parsed immune type is stored here but not read by CheckActive, which tests the
            // buffs' own immune types instead.
            _immuneType = (ImmuneType)CorgiSpecHelper.ParseEnum(typeof(ImmuneType), _spec.param0);
            return true;
        }

        /// <summary>
        /// Order matters here. The CannotBeCrowdControlled passive check runs first and returns 1,
        /// so it takes precedence over both the elite check and the buff scan. A null unit returns
        /// 1.
        /// </summary>
        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 1;
            
            // GetPassiveComp fills this list with the unit's CannotBeCrowdControlled passives; any
            // entry at all is enough to return 1.
            List<PassiveSkillComp> passiveSkillCompsAll = new List<PassiveSkillComp>();
            unit.GetPassiveComp(SkillContinuousType.Passive, PassiveEffectType.CannotBeCrowdControlled, passiveSkillCompsAll);
            if (passiveSkillCompsAll.Count > 0)
            {
                return 1;
            }
            
            //엘리트 몬스터는 CrowdControl 계통 어빌리티에 무효화된다
            if (unit.IsElite)
            {
                passiveSkillCompsAll.Clear();
                return 1;
            }
            
            // Only the unit's buffs are scanned for Immune passives, not its debuffs; null entries
            // in BuffList are skipped.
            List<PassiveSkillComp> passiveSkillComps = new List<PassiveSkillComp>();
            foreach (SkillInst buff in unit.BuffList)
            {
                if (buff != null)
                {
                    buff.GetPassiveComp(PassiveEffectType.Immune, passiveSkillComps);
                }
            }
            // Every collected component is read as an ImmunePassiveComp, since only Immune
            // passives were requested.
            foreach (ImmunePassiveComp immuneSkillComp in passiveSkillComps)
            {
                // Only the SpecifiedEffectType and All immune types count; any other immune type
                // on a buff leaves the result at 0.
                if( immuneSkillComp.ImmuneType == ImmuneType.SpecifiedEffectType || immuneSkillComp.ImmuneType == ImmuneType.All)
                    return 1;
            }
            return 0;
        }
    }

    [Serializable]
    public class InitiativeSkillConditionComp : SkillConditionComp
    {
        private StatChangeType _changeType;
        public InitiativeSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;

            // Only the Absolute mode is handled in CheckActive; any other parsed change type makes
            // the check return 0.
            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            // A missing unit counts as meeting the condition.
            if (unit == null) return 1;

            if (_changeType == StatChangeType.Absolute)
            {
                // Inclusive upper bound: Initiative 5 with param1 5 returns 1.
                if (unit.Initiative <= _spec.param1) return 1;
                else return 0;
            }
            else return 0;
        }
    }

    [Serializable]
    public class ContinuousGroupTypeSkillConditionComp : SkillConditionComp
    {
        private bool _stackable;
        private ContinuousGroupType _groupType;
        public ContinuousGroupTypeSkillConditionComp(IUnit caster, bool stackable)
            : base(caster)
        {
            _stackable = stackable;
        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param0 names the continuous group whose buffs and debuffs are counted.
            _groupType = (ContinuousGroupType)CorgiSpecHelper.ParseEnum(typeof(ContinuousGroupType), _spec.param0);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            // Non-stackable mode returns 1 at the first matching buff or debuff. Stackable mode
            // sums StackCount across both lists, so a matching buff with 2 stacks and a matching
            // debuff with 3 give 5. No match returns 0 in either mode.
            int count = 0;
            foreach (var buffInst in unit.BuffList)
            {
                if (buffInst.GroupType == _groupType)
                {
                    count += buffInst.StackCount;
                    if (!_stackable) return 1;
                }
            }
            foreach (var debuffInst in unit.DebuffList)
            {
                if (debuffInst.GroupType == _groupType)
                {
                    count += debuffInst.StackCount;
                    if (!_stackable) return 1;
                }
            }
            return count;
        }
    }

    [Serializable]
    public class DebuffSkillConditionComp : SkillConditionComp
    {
        private bool _stackable;
        private SkillTargetType _targetType;
        /// <summary>
        /// Points added per matching debuff in stackable mode; param1 replaces it only when
        /// positive.
        /// </summary>
        private int _baseCount = 1;
        /// <summary>
        /// Cap on the stackable total; 0 means no cap, and only a positive param2 sets it.
        /// </summary>
        private int _maxCheckCount = 0;
        /// <summary>
        /// None matches debuffs of every school; param3 narrows the match to one school.
        /// </summary>
        private SkillSchoolType _schoolType = SkillSchoolType.None;
        public DebuffSkillConditionComp(IUnit caster, bool stackable)
            : base(caster)
        {
            _stackable = stackable;
        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // Each parameter is optional; an unset string or a non-positive number leaves the
            // field's default in place.
            if (_spec.param0 != null)
                _targetType = (SkillTargetType)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), _spec.param0);
            if (_spec.param1 > 0.0f)
                _baseCount = (int)_spec.param1;
            if (_spec.param3 != null)
                _schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param3);
            if (_spec.param2 > 0.0f)
                _maxCheckCount = (int)_spec.param2;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            int count = 0;
            foreach (var debuffInst in unit.DebuffList)
            {
                // Enemy counts every debuff on the unit, while Friend counts only debuffs whose
                // caster has the same UnitIndex as this condition's caster; any other target type
                // counts nothing.
                if (_targetType == SkillTargetType.Enemy || (_targetType == SkillTargetType.Friend && debuffInst.Caster.UnitIndex == _caster.UnitIndex))
                {
                    if (_schoolType == SkillSchoolType.None || _schoolType == debuffInst.SchoolType)
                    {
                        // Non-stackable mode answers 1 at the first match; stackable mode adds
                        // _baseCount per matching debuff.
                        if (!_stackable) return 1;
                        else count += _baseCount;
                    }
                }
            }
            // The cap applies only in stackable mode: baseCount 2 with 3 matches gives 6, and
            // maxCheckCount 5 lowers it to 5.
            if( _stackable && _maxCheckCount > 0 && count > _maxCheckCount)
            {
                count = _maxCheckCount;
            }
            return count;
        }
    }

    [Serializable]
    public class CriticalChanceSkillConditionComp : SkillConditionComp
    {
        private float _mod;
        public CriticalChanceSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param2 scales the crit percentage; a zero or unset value is treated as 1 so the
            // result is not wiped out.
            _mod = _spec.param2;
            if (_mod == 0.0f) _mod = 1.0f;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            // The crit probability is taken after CriticalChance enhancements and clamped at 1.0
            // before scaling.
            float crit = unit.ApplyEnhance(EnhanceType.CriticalChance, unit.CritProb);
            if (crit >= 1.0f) crit = 1.0f;
            // Crit 0.35 with mod 1 gives 35; crit 1.4 is first clamped, so it gives 100 times mod,
            // truncated to an int.
            int result = (int)(crit * _mod * 100.0f);
            return result;
        }
    }
    
    [Serializable]
    public class CurPowerSkillConditionComp : SkillConditionComp
    {
        private StatChangeType _changeType;
        private CompareType _compareType;
        public CurPowerSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;

            // Same parameter layout as the HP condition: param0 mode, param3 direction, param1
            // threshold.
            _changeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            _compareType = (CompareType)CorgiSpecHelper.ParseEnum(typeof(CompareType), _spec.param3);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            int curPower = unit.CurPower;
            if (_changeType == StatChangeType.Absolute)
            {
                if (_compareType == CompareType.Under && curPower <= _spec.param1) return 1;
                else if (_compareType == CompareType.Over && curPower >= _spec.param1) return 1;
                else return 0;
            }
            else if (_changeType == StatChangeType.Percent)
            {
                // Percent mode divides by MaxPower: 30 of 120 power gives 25.
                float per = (float)curPower / (float)unit.MaxPower * 100.0f;
                if (_compareType == CompareType.Under && per <= _spec.param1) return 1;
                else if (_compareType == CompareType.Over && per >= _spec.param1) return 1;
                else return 0;
            }
            // When the change type is neither Absolute nor Percent, this returns the raw current
            // power instead of 0.
            return curPower;
        }
    }

    [Serializable]
    public class MezSkillConditionComp : SkillConditionComp
    {
        public MezSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            // A unit counts as mezzed when GetPassiveComp reports a Sleep passive from its buffs,
            // then from its auras; the same list is reused for both lookups.
            List<PassiveSkillComp> passiveSkillComps = new List<PassiveSkillComp>();
            if (unit.GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.Sleep, passiveSkillComps)) return 1;
            if (unit.GetPassiveComp(SkillContinuousType.Aura, PassiveEffectType.Sleep, passiveSkillComps)) return 1;

            return 0;
        }
    }

    [Serializable]
    public class NoMezSkillConditionComp : SkillConditionComp
    {
        public NoMezSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            // A missing unit returns 0 here as it does in MezSkillConditionComp, so for a null
            // unit both conditions are 0 even though they are otherwise opposites.
            if (unit == null) return 0;

            // The inverse of MezSkillConditionComp: a Sleep passive from a buff or an aura makes
            // this return 0, and its absence makes it return 1.
            List<PassiveSkillComp> passiveSkillComps = new List<PassiveSkillComp>();
            if (unit.GetPassiveComp(SkillContinuousType.Buff, PassiveEffectType.Sleep, passiveSkillComps)) return 0;
            if (unit.GetPassiveComp(SkillContinuousType.Aura, PassiveEffectType.Sleep, passiveSkillComps)) return 0;

            return 1;
        }
    }

    [Serializable]
    public class CheckEnemyAliveSkillConditionComp : SkillConditionComp
    {
        private int _count;
        public CheckEnemyAliveSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param1 is the exact number of living opponents required, truncated to an int.
            _count = (int)_spec.param1;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;

            int aliveCount = 0;
            // A Character owner counts living monsters, and any other unit type counts living
            // characters, both from the DungeonManager singleton.
            if (unit.UnitType == UnitType.Character)
            {
                foreach (Monster monster in Singleton<DungeonManager>.Instance.MonsterList)
                {
                    if (monster.IsAlive()) aliveCount++;
                }
            }
            else
            {
                foreach (Character character in Singleton<DungeonManager>.Instance.CharList)
                {
                    if (character.IsAlive()) aliveCount++;
                }
            }
            // The comparison is exact equality: with _count 1 the condition fires only while
            // exactly one opponent is alive.
            if (aliveCount == _count) return 1;
            return 0;
        }
    }

    [Serializable]
    public class CheckSkillOutputSkillConditionComp : SkillConditionComp
    {
        private CriteriaType _targetType;
        private long _targetSkillCode;
        public CheckSkillOutputSkillConditionComp(IUnit caster)
            : base(caster)
        {
            // -1 marks criteria mode, where param0 names a criteria type instead of a skill code.
            _targetSkillCode = -1;
        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // A numeric param0 is taken as a skill code. Otherwise the check runs in criteria
            // mode, and the reset to -1 is needed because a failed TryParse writes 0 to the out
            // field.
            if (!long.TryParse(_spec.param0, out _targetSkillCode))
            {
                _targetSkillCode = -1;
                _targetType = (CriteriaType)CorgiSpecHelper.ParseEnum(typeof(CriteriaType), _spec.param0);
            }
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);
            // Only active skill outputs can satisfy this condition; any other output kind returns
            // 0.
            SkillOutputActive outputActive = output as SkillOutputActive;
            if (outputActive == null) return 0;
            // In criteria mode, the unit from GetUnit must share a UnitIndex with the output's
            // caster or target; other criteria types return 0.
            if (_targetSkillCode == -1)
            {
                if (_targetType == CriteriaType.Caster)
                {
                    if (unit.UnitIndex == outputActive.Caster.UnitIndex) return 1;
                }
                else if (_targetType == CriteriaType.Target)
                {
                    if (unit.UnitIndex == outputActive.Target.UnitIndex) return 1;
                }
            }
            else if (outputActive is SkillOutputActive)
            {

                // In skill-code mode, either the actor's own Code or its BaseSkillCode can match,
                // whether the actor is a Skill or a SkillInst.
                if (outputActive.SkillActor is Skill)
                {
                    Skill skill = outputActive.SkillActor as Skill;
                    if (skill.BaseSkillCode == _targetSkillCode || skill.Code == _targetSkillCode) return 1;
                }
                else if (outputActive.SkillActor is SkillInst)
                {
                    SkillInst skill = outputActive.SkillActor as SkillInst;
                    if (skill.BaseSkillCode == _targetSkillCode || skill.Code == _targetSkillCode) return 1;
                }
            }

            return 0;
        }
    }
    
    [Serializable]
    public class DamageSkillConditionComp : SkillConditionComp
    {
        StatChangeType _statChangeType;
        float _changeValue;
        public DamageSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param0 picks absolute or percent; param1 is the damage threshold, as an amount or as
            // a percent of the chosen unit's MaxHP.
            _statChangeType = (StatChangeType)CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param0);
            _changeValue = _spec.param1;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            //주의. 명시적으로 Skill타입 판별 직접 해야 함
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return 0;
            SkillOutputActive outputActive = output as SkillOutputActive;
            if (outputActive == null) return 0;
            // Outputs from skill components of any type other than Damage are rejected before the
            // amount is compared.
            if (outputActive.SkillComp.SkillType != SkillType.Damage) return 0;
            
                        
            if (_statChangeType == StatChangeType.Absolute)
            {
                if (outputActive.Amount >= _changeValue) return 1;
            }
            else if (_statChangeType == StatChangeType.Percent)
            {
                // Percent mode scales by the chosen unit's MaxHP: param1 10 with MaxHP 2000 needs
                // an Amount of at least 200.
                if (outputActive.Amount >= (_changeValue/100.0f)*unit.MaxHP) return 1;
            }
            return 0;
        }
    }

    [Serializable]
    public class SkillActorTypeSkillConditionComp : SkillConditionComp
    {
        private SkillActorType _actorType;
        public SkillActorTypeSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param0 decides whether a Skill or a SkillInst actor satisfies the condition.
            _actorType = (SkillActorType)CorgiSpecHelper.ParseEnum(typeof(SkillActorType), _spec.param0);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            // No unit is resolved here; only the runtime type of the output's SkillActor is
            // compared with the configured actor type.
            if (output == null) return 0;
            else
            {
                if (output.SkillActor is Skill && _actorType == SkillActorType.Skill) return 1;
                else if (output.SkillActor is SkillInst && _actorType == SkillActorType.SkillInst) return 1;
                else return 0;
            }
        }

        /// <summary>
        /// When given a Skill directly, any non-null skill matches the Skill actor type, and the
        /// SkillInst type never matches.
        /// </summary>
        public override int CheckActive(IUnit owner, Skill skill, CombatLogNode logNode)
        {
            if (skill == null) return 0;
            if (_actorType == SkillActorType.Skill)
            {
                return 1;
            }
            return 0;
        }
    }

    [Serializable]
    public class SkillActionTypeSkillConditionComp : SkillConditionComp
    {
        private ActionType _actionType;
        public SkillActionTypeSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param0 is the action type that the acting Skill must have.
            _actionType = (ActionType)CorgiSpecHelper.ParseEnum(typeof(ActionType), _spec.param0);
            return true;
        }

        /// <summary>
        /// Pulls a Skill out of either an active output's SkillActor or an action output's
        /// GetAction and hands it to the Skill overload. An actor that is not a Skill becomes null
        /// there and reaches the None rule; other output kinds return 0.
        /// </summary>
        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);

            if (output is SkillOutputActive)
            {

                SkillOutputActive outputActive = output as SkillOutputActive;

                if (outputActive == null) return 0;
                ISkillActor skill = outputActive.SkillActor;
                if (skill == null) return 0;
                Skill actionSkill = skill as Skill;
                return CheckActive(owner, actionSkill, logNode);


            }
            else if (output is SkillOutputAction)
            {
                SkillOutputAction outputAction = output as SkillOutputAction;

                if (outputAction == null) return 0;


                var action = outputAction.GetAction();

                Skill actionSkill = action as Skill;
                return CheckActive(owner, actionSkill, logNode);
            }

            return 0;
        }

        /// <summary>
        /// A null skill matches only ActionType.None, so a SkillInst actor with _actionType None
        /// returns 1. Otherwise the skill's ActionType must equal the configured one.
        /// </summary>
        public override int CheckActive(IUnit owner, Skill skill, CombatLogNode logNode)
        {
            if (skill == null)
            {
                if (_actionType == ActionType.None) return 1;
                return 0;
            }
            if (_actionType == skill.ActionType)
            {
                return 1;
            }
            return 0;
        }
    }

    [Serializable]
    public class SkillCodeSkillConditionComp : SkillConditionComp
    {
        /// <summary>
        /// Target code parsed from param0; an unset or non-numeric param0 leaves it at 0.
        /// </summary>
        private long _skillCode;
        /// <summary>
        /// False when param1 is negative, which inverts the result so the condition holds when the
        /// skill is absent.
        /// </summary>
        private bool _activeCondtion;

        /// <summary>
        /// Set only when param3 is exactly "baseSkillCode"; buffs and debuffs are then matched by
        /// BaseSkillCode instead of Code.
        /// </summary>
        private bool _isCheckBaseSkillCode;

        public SkillCodeSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            if (!string.IsNullOrEmpty(_spec.param0)) long.TryParse(_spec.param0, out _skillCode);
            if (!string.IsNullOrEmpty(_spec.param3) && _spec.param3.Equals("baseSkillCode"))
            {
                _isCheckBaseSkillCode = true;
            }
            else
            {
                _isCheckBaseSkillCode = false;
            }
            if (_spec.param1 < 0) _activeCondtion = false;
            else _activeCondtion = true;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            // ret1 is returned when a matching effect is found and ret2 when none is, or when
            // there is no unit; inverted mode swaps them to 0 and 1.
            int ret1 = 1;
            int ret2 = 0;
            if (!_activeCondtion)
            {
                ret1 = 0;
                ret2 = 1;
            }
            IUnit unit = GetUnit(owner, target, output);
            if (unit == null) return ret2;
            foreach (var buffInst in unit.BuffList)
            {
                if (!_isCheckBaseSkillCode)
                {
                    if (buffInst.Code == _skillCode) return ret1;
                }
                else
                {
                    if (buffInst.BaseSkillCode == _skillCode) return ret1;
                }
            }
            foreach (var debuffInst in unit.DebuffList)
            {
                if (!_isCheckBaseSkillCode)
                {
                    if (debuffInst.Code == _skillCode) return ret1;
                }
                else
                {
                    if (debuffInst.BaseSkillCode == _skillCode) return ret1;
                }
            }
            // Auras are always compared by Code, whatever the base-code flag says.
            foreach (var skillComp in unit.AuraList)
            {
                if (skillComp.Code == _skillCode) return ret1;
            }
            return ret2;
        }
    }

    [Serializable]
    public class BaseSkillCodeSkillConditionComp : SkillConditionComp
    {
        private long _baseSkillCode;
        private bool _activeCondtion;
        public BaseSkillCodeSkillConditionComp(IUnit caster)
            : base(caster)
        {

        }

        public override bool Load(long code)
        {
            bool ret = base.Load(code);
            if (!ret) return false;
            // param0 holds the base skill code; param1 below 0 inverts the result as in
            // SkillCodeSkillConditionComp.
            if (!string.IsNullOrEmpty(_spec.param0)) long.TryParse(_spec.param0, out _baseSkillCode);
            if (_spec.param1 < 0) _activeCondtion = false;
            else _activeCondtion = true;
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            int ret1 = 1;
            int ret2 = 0;
            if (!_activeCondtion)
            {
                ret1 = 0;
                ret2 = 1;
            }

            // The owner is used directly instead of GetUnit, and the test is against its current
            // action.
            IUnit unit = owner;
            if (unit == null) return ret2;
            Skill curSkill = unit.CurAction as Skill;
            // An owner with no current Skill action gives ret2, so inverted mode returns 1 in that
            // case.
            if (curSkill == null) return ret2;
            if (curSkill.BaseSkillCode == _baseSkillCode)
            {
                return ret1;
            }
            return ret2;
        }

        public override int CheckActive(IUnit owner, Skill skill, CombatLogNode logNode)
        {
            int ret1 = 1;
            int ret2 = 0;
            if (!_activeCondtion)
            {
                ret1 = 0;
                ret2 = 1;
            }

            // Compares the given skill's BaseSkillCode with the configured one, with the same swap
            // of results in inverted mode.
            if (skill.BaseSkillCode == _baseSkillCode)
            {
                return ret1;
            }
            return ret2;
        }
    }
}
