/*
 * Implements the shared base for skills whose effect fires as a single active application, taking
 * every tuning value from a SpecSkillOnActiveInfo record that Load fetches by code. Load must run
 * before any spec-backed property is read, because those properties read _spec directly; Load also
 * builds the trigger feature list and the activation condition list. Subclasses override DoApply,
 * build a SkillOutputActive through CreateSkillOutput, and wrap their effect with ApplyPreFeature
 * and ApplyPostFeature so features can change the output. AttackPower and SpellPower can be
 * overridden for one activation, and InitState clears those overrides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActiveSkillComp : SkillComp<SpecSkillOnActiveInfo>
    {
        /// <summary>
        /// FeatureEffectList builds this list lazily from the spec's featureEffectCodes; null means
        /// it has not been built yet.
        /// </summary>
        protected List<SpecSkillEffectObjectInfo> _skillFeaturedEffectObjectInfoList = null; // 발동 이펙트 정보 리스트

        /// <summary>
        /// Load fills this with one comp per feature code whose feature spec and factory result
        /// both exist. The pre and post feature passes iterate it.
        /// </summary>
        protected List<SkillFeatureComp> _featureCompList = new List<SkillFeatureComp>();

        /// <summary>
        /// -1 means "not overridden", and the AttackPower getter then falls back to the actor's
        /// value. Any value of 0 or more, including 0, takes precedence. InitState sets it back to
        /// -1.
        /// </summary>
        protected int _attackPower = -1;
        protected int _spellPower = -1;

        public ActiveSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
        }

        public override SkillSchoolType SchoolType
        {
            get { return _spec.schoolType; }
        }

        public override SkillType SkillType
        {
            get { return _spec.type; }
        }

        public ActiveEffectType ActiveType
        {
            get { return _spec.effectType; }
        }

        public ActiveAmountType AmountType
        {
            get { return _spec.amountType; }
        }

        public float AggroRate
        {
            get { return _spec.aggroRate; }
        }

        public Int64 AmountAbsolute
        {
            // Grows linearly with the actor's level. For example, baseAbsolute 100 and
            // levelModifier 5 at level 3 give 100 + 15 = 115.
            get { return _spec.baseAbsolute + _spec.levelModifier * _actor.Level; }
        }

        public int AmountPercent
        {
            get { return _spec.basePercent; }
        }

        public float apFactor
        {
            get { return _spec.APamountFactor; }
        }

        public float spFactor
        {
            get { return _spec.SPamountFactor; }
        }

        public int AttackPower
        {
            // Setting -1 or any other negative value restores the fallback to Actor.AttackPower.
            get { return _attackPower >= 0 ? _attackPower : Actor.AttackPower; }
            set { _attackPower = value; }
        }

        public int SpellPower
        {
            get { return _spellPower >= 0 ? _spellPower : Actor.SpellPower; }
            set { _spellPower = value; }
        }

        public override int CoolTime
        {
            get { return _spec.coolTime; }
        }

        public bool Stackable
        {
            get { return _spec.stackable; }
        }

        public int StackCount
        {
            get 
            {
                // Only a SkillInst actor carries a stack count. Any other actor, or a spec marked
                // non-stackable, counts as one stack, so multiplying an amount by it leaves the
                // amount unchanged.
                SkillInst skillInst = Actor as SkillInst;
                if (skillInst == null)
                    return 1;

                if (Stackable == false)
                    return 1;
                else 
                    return skillInst.StackCount;
            }
        }

        // 트리거 기능
        public List<SkillFeatureComp> FeatureCompList
        {
            get { return _featureCompList; }
        }

        // 임이의 값
        public virtual float ActiveValue
        {
            get { return 0f; }
            set { }
        }

        public override bool IsCombatLog
        {
            // Returns false while _spec is still null before Load. The unguarded spec properties
            // would throw in that state.
            get { return _spec != null && _spec.combatLog; }
        }

        public override bool IsCombatMessage
        {
            get { return _spec != null && _spec.combatMessage; }
        }

        public override List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                // Built once on first access and cached, even if it ends up empty. Codes with no
                // static effect info are dropped, so the list can be shorter than effectCodes.
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();

                    foreach (var effectCode in _spec.effectCodes)
                    {
                        var info = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                        if (info != null)
                        {
                            _skillEffectObjectInfoList.Add(info);
                        }
                    }
                }

                return _skillEffectObjectInfoList;
            }
        }

        public List<SpecSkillEffectObjectInfo> FeatureEffectList
        {
            get
            {
                // Built the same lazy way as EffectList, but from featureEffectCodes and cached in
                // this class's own field.
                if (_skillFeaturedEffectObjectInfoList == null)
                {
                    _skillFeaturedEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();

                    foreach (var effectCode in _spec.featureEffectCodes)
                    {
                        var info = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                        if (info != null)
                        {
                            _skillFeaturedEffectObjectInfoList.Add(info);
                        }
                    }
                }

                return _skillFeaturedEffectObjectInfoList;
            }
        }

        public override bool Load(long code)
        {
            _spec = CorgiStaticData.Instance.GetData("skillOnActiveInfo", code) as SpecSkillOnActiveInfo;

            // A missing spec asserts and fails the load, and no features or conditions are built.
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            foreach (int featuredCode in _spec.featureCodes)
            {
                var spec = CorgiStaticData.Instance.GetData("skillFeatureInfo", featuredCode) as SpecSkillFeatureInfo;

                // Feature codes with no feature spec are skipped silently, as are codes the
                // factory returns null for.
                if(spec == null)
                    continue;

                SkillFeatureComp featureComp = SkillFeatureCompFactory.Create(featuredCode, this);
                if (featureComp != null)
                {
                    _featureCompList.Add(featureComp);
                }
            }

            // When there are no condition codes, the existing condition list and OR flag are left
            // untouched.
            if (_spec.activeConditionCodes.Count > 0)
            {
                _isConditionCheckType_OR = _spec.isActiveConditionCheckType_OR;

                _conditionCompList.Clear();

                foreach (var conditionCode in _spec.activeConditionCodes)
                {
                    // Conditions are bound to the owner, not to the caster.
                    var conditionComp = SkillConditionCompFactory.Create(conditionCode, _owner);
                    // A comp that fails to build or load is stored as null instead of being
                    // dropped. This keeps one slot per condition code, in spec order.
                    if (conditionComp == null || !conditionComp.Load(conditionCode))
                    {
                        conditionComp = null;
                    }

                    _conditionCompList.Add(conditionComp);
                }
            }

            return true;
        }

        public override bool InitState()
        {
            // Clears the power overrides before the base reset, so values set during a previous
            // activation do not carry over.
            _attackPower = -1;
            _spellPower = -1;

            return base.InitState();
        }

        protected bool GetVariation(SkillOutputActive output)
        {
            // Spreads the amount by plus or minus 10 percent. An amount of 200 is redrawn from the
            // dungeon's combat random source between 180 and 220. The method always returns true.
            float variationRate = 0.1f; // 정해지지 않은 상수;

            float amount = output.Amount;

            float minAmount = amount - amount * variationRate;
            float maxAmount = amount + amount * variationRate;

            output.Amount = DungeonManager.Instance.CombatRandom.Range(minAmount, maxAmount);

            return true;
        }

        /// <summary>
        /// Maps the spec's aggroTarget to the unit that aggro is credited to. Caster returns Caster
        /// and Target returns null. OriginCaster returns the SkillInst's target for debuff-effect
        /// actors and Caster otherwise. OriginUnit prefers the caster of the input's skill actor,
        /// then the input's actor.
        /// </summary>
        protected IUnit GetAggroTarget(ActionInput input)
        {
            if (_spec.aggroTarget == ActiveAggroTargetType.Caster)
                return Caster;
            if (_spec.aggroTarget == ActiveAggroTargetType.Target)
                return null;
            if (_spec.aggroTarget == ActiveAggroTargetType.OriginCaster)
            {
                if (Actor.ActionType == ActionType.DebuffEffect)
                {
                    // A debuff-effect actor that is not a SkillInst falls through to the final
                    // null.
                    SkillInst si = Actor as SkillInst;

                    if (si != null)
                        return si.Target;
                }
                else
                    return Caster;
            }
            if (_spec.aggroTarget == ActiveAggroTargetType.OriginUnit)
            {
                if (input != null && input.SkillActor != null)
                    return input.SkillActor.Caster;

                if (input != null && input.Actor != null)
                    return input.Actor;
            }
            return null;
        }

        public SkillOutputActive CreateSkillOutput(IUnit target)
        {
            // Sets Caster as the output's caster and stamps the output with this comp's Code
            // through InitObject.
            var output = new SkillOutputActive(Caster, Actor, this, target);
            output.InitObject(Code);
            return output;
        }

        protected void ApplyPreFeature(IUnit target, SkillOutputActive output, CombatLogNode logNode)
        {
            // Each feature whose CheckActive returns a positive value gets DoApplyPre. IsFeatured
            // is only ever set to true here, so one applied feature is enough, and a later feature
            // that fails does not clear it.
            foreach (SkillFeatureComp skillFeature in _featureCompList)
            {
                // 발동 피쳐인지 확인
                if (skillFeature.CheckActive(target, output, logNode) > 0)
                {
                    if (skillFeature.DoApplyPre(output, logNode))
                    {
                        output.IsFeatured = true;
                    }
                }
            }
        }

        protected void ApplyPostFeature(IUnit target, SkillOutputActive output, CombatLogNode logNode)
        {
            // Takes the feature list from output.ActiveSkillComp rather than from this comp, then
            // applies DoApplyPost under the same positive-check rule as the pre pass.
            foreach (SkillFeatureComp skillFeature in output.ActiveSkillComp.FeatureCompList)
            {
                // 발동 피쳐인지 확인
                if (skillFeature.CheckActive(target, output, logNode) > 0)
                {
                    if (skillFeature.DoApplyPost(output, logNode))
                    {
                        output.IsFeatured = true;
                    }
                }
            }
        }
    }
}
