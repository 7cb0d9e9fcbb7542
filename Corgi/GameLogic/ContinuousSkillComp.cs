/*
 * Skill component for buffs and debuffs that stay on a unit. Load reads the continuous spec and
 * builds one condition comp per activation condition code. DoApply and ApplyAura create a
 * SkillInst from this comp and pass it to ApplyContinuous, which checks immunity and resistance.
 * It then merges the instance into an existing one with the same code on the target, or adds it,
 * and fires the enter, max-stack and update events. DoCancel flags matching instances Dead, and
 * GetTotalEffectList walks event-triggered comps recursively to gather effect objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ContinuousSkillComp : SkillComp<SpecSkillContinuousInfo>
    {
        /// <summary>
        /// Instances added through RegisterRef and removed through UnRegisterRef; this comp only
        /// holds the references.
        /// </summary>
        private List<SkillInst> _skillInstList = new List<SkillInst>();

        public ContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
        }

        public override string Name { get { return _spec.name; } }
        public SkillContinuousType BenefitType { get { return _spec.benefitType; } }
        public override int CoolTime { get { return _spec.coolTime; } }
        public override SkillSchoolType SchoolType { get { return _spec.schoolType; } }
        public override SkillType SkillType { get { return _spec.type; } }

        public bool Visible { get { return _spec.visible; } }
        public bool IsUnique { get { return _spec.unique; } }

        public bool IsCheckBaseSkillCode { get { return _spec.checkBaseSkill; } }

        public override bool IsCombatLog
        {
            get
            {
                return _spec != null && _spec.combatLog;
            }
        }

        public override bool IsCombatMessage
        {
            get
            {
                return _spec != null && _spec.combatMessage;
            }
        }

        public List<SkillInst> SkillInstList { get { return _skillInstList; } }

        /// <summary>
        /// Built lazily on first read and then cached; effect codes with no static data entry are
        /// skipped, so the list can be shorter than effectCodes.
        /// </summary>
        public override List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();
                    foreach (var effectCode in _spec.effectCodes)
                    {
                        var effect = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                        if (effect != null)
                            _skillEffectObjectInfoList.Add(effect);
                    }
                }

                return _skillEffectObjectInfoList;
            }
        }

        public override bool Load(long code)
        {
            // A missing spec asserts and fails the load, leaving _spec null; IsCombatLog and
            // IsCombatMessage check for that, while the other spec-backed properties read _spec
            // directly.
            _spec = CorgiStaticData.Instance.GetData("skillContinuousInfo", code) as SpecSkillContinuousInfo;
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // The condition list is rebuilt only when the spec has condition codes; otherwise it
            // and the OR flag keep whatever they already held.
            if (_spec.activeConditionCodes.Count > 0)
            {
                _isConditionCheckType_OR = _spec.isActiveConditionCheckType_OR;
                _conditionCompList.Clear();
                foreach (var conditionCode in _spec.activeConditionCodes)
                {
                    var conditionComp = SkillConditionCompFactory.Create(conditionCode, _owner);
                    // A comp whose Load fails is stored as null rather than dropped, so the list
                    // keeps one slot per condition code, in spec order.
                    if (conditionComp != null && conditionComp.Load(conditionCode) == false)
                        conditionComp = null;

                    _conditionCompList.Add(conditionComp);
                }
            }

            return true;
        }

        public override bool DoApply(IUnit target, ActionInput input, CombatLogNode logNode)
        {
            // Each application builds a fresh instance, which ApplyContinuous may drop in favour
            // of one already on the target.
            SkillInst inst = CreateSkillInst(target);
            return ApplyContinuous(inst, target, input, logNode);
        }

        // 지속 
        public bool ApplyContinuous(SkillInst inst, IUnit target, ActionInput input, CombatLogNode logNode)
        {
            // bNewSkillInst tracks whether inst gets added to the target; bApplyResult tracks
            // whether anything changed (an add, a stack or a duration reset) and gates the enter
            // events.
            bool bNewSkillInst = true;
            bool bApplyResult = false;

            //면역(무효화)
            if (target.ApplyImmune(inst))
            {
                var result = new ImmuneLogNode(DungeonLogType.Immune, inst.SkillComp, target);
                logNode.AddResult(result);
                inst.OnEvent(CombatEventType.OnImmune, new EventParamSkillOutput(inst), result);
                return true;
            }

            //저항(확률) 
            if (target.ApplyResist(Owner, inst))
            {
                var result = new ResistLogNode(DungeonLogType.ResistContinuous, inst.SkillComp, target);
                logNode.AddResult(result);
                inst.OnEvent(CombatEventType.OnResist, new EventParamSkillOutput(inst), result);
                return true;
            }

            // Buffs and debuffs use separate lists but the same merge rules: the first instance
            // with a matching code takes the merge, and for a unique comp, instances cast by
            // another unit are skipped so that each caster keeps its own copy.
            if (inst.BenefitType == SkillContinuousType.Buff)
            {
                foreach (var instTemp in target.BuffList)
                {
                    if (instTemp.Code == inst.Code)
                    {
                        if (IsUnique && Owner.UnitIndex != instTemp.Caster.UnitIndex)
                            continue;

                        // Stackable and Coverable are independent, so an instance that is both
                        // gains stacks and has its duration reset; if it is neither, bApplyResult
                        // stays false and no enter events fire, but the log node is still added.
                        if (instTemp.Stackable)
                        {
                            instTemp.DoStack(inst.StackCount);
                            bApplyResult = true;
                        }

                        if (instTemp.Coverable)
                        {
                            instTemp.ResetDuration();
                            bApplyResult = true;
                        }

                        bNewSkillInst = false;
                        // From here on inst is the existing instance, so the enter, max-stack and
                        // update steps below act on it and not on the discarded new one.
                        inst = instTemp;
                        break;
                    }
                }

                if (bNewSkillInst)
                {
                    target.BuffList.Add(inst);
                    bApplyResult = true;
                }
            }
            else
            {
                foreach (var instTemp in target.DebuffList)
                {
                    if (instTemp.Code == inst.Code)
                    {
                        if (IsUnique && Owner.UnitIndex != instTemp.Caster.UnitIndex)
                            continue;

                        if (instTemp.Stackable)
                        {
                            instTemp.DoStack(inst.StackCount);
                            bApplyResult = true;
                        }

                        if (instTemp.Coverable)
                        {
                            instTemp.ResetDuration();
                            bApplyResult = true;
                        }

                        bNewSkillInst = false;
                        inst = instTemp;
                        break;
                    }
                }

                if (bNewSkillInst)
                {
                    target.DebuffList.Add(inst);
                    bApplyResult = true;
                }
            }

            // Only a newly added instance is registered with a channeling actor; a merged one is
            // not registered again.
            if (bNewSkillInst)
            {
                var activeSkill = Actor as SkillChanneling;
                if (activeSkill != null)
                    activeSkill.RegisterRef(inst);
            }

            ContinuousSkillCompLogNode continuousResult = new ContinuousSkillCompLogNode(DungeonLogType.Continuous, this, target);
            logNode.AddResult(continuousResult);

            if (bApplyResult)
            {
                // When the acting unit is not the target, the instance is set to the Instant state
                // before OnEnter runs.
                if (input != null && input.Actor != null && input.Actor.UnitIndex != target.UnitIndex)
                    inst.State = SkillInstState.Instant;
                inst.OnEnter(new EventParamSkillOutput(inst), continuousResult);
                inst.OnEvent(CombatEventType.OnEnter, new EventParamSkillOutput(inst), continuousResult);
            }

            // Checked on every application, not only after a stack, so an instance that starts at
            // max stack also fires OnMaxStack.
            if (inst.IsMaxStack)
            {
                inst.OnEvent(CombatEventType.OnMaxStack, new EventParamSkillOutput(inst), continuousResult);
            }

            target.OnUpdateContinuous(continuousResult);

            if (Caster == null)
                DebugUtils.Assert(false);

            return true;
        }

        // 오라 
        public bool ApplyAura(ActionInput input, CombatLogNode logNode)
        {
            // The aura is applied to the owner first; that instance is then spread to every other
            // gathered target through Owner.ApplyAura.
            SkillInst inst = CreateSkillInst(Owner);
            ApplyContinuous(inst, Owner, input, logNode);

            List<IUnit> list = new List<IUnit>();
            // If gathering targets fails, the owner keeps its own instance, no one else receives
            // the aura, and false is returned.
            if (GetTargetList(input, list) == false)
                return false;

            for (int i = 0; i < list.Count; ++i)
            {
                var target = list[i];
                if (target == null)
                    continue;

                // Skips the unit that holds the owner's instance, which is the owner, so it does
                // not receive the aura twice.
                if (target.UnitIndex == inst.Target.UnitIndex)
                    continue;

                Owner.ApplyAura(target, inst, logNode);
            }

            return true;
        }

        // 지속 해제 
        public override bool DoCancel(IUnit target, CombatLogNode logNode)
        {
            // Matches on both caster and actor by reference, so only instances from this same
            // casting source end; a matching code alone is not enough. Instances are flagged Dead
            // and left in the list, and then OnUpdateContinuous runs.
            if (BenefitType == SkillContinuousType.Buff)
            {
                foreach (var inst in target.BuffList)
                {
                    if (inst != null && object.ReferenceEquals(inst.Caster, Caster) &&
                        object.ReferenceEquals(inst.Actor, Actor))
                    {
                        inst.State = SkillInstState.Dead;
                    }
                }
            }
            else
            {
                foreach (var inst in target.DebuffList)
                {
                    if (inst != null && object.ReferenceEquals(inst.Caster, Caster) &&
                        object.ReferenceEquals(inst.Actor, Actor))
                    {
                        inst.State = SkillInstState.Dead;
                    }
                }
            }
            target.OnUpdateContinuous(logNode);
            return true;
        }

        public void RegisterRef(SkillInst inst)
        {
            _skillInstList.Add(inst);
        }

        public void UnRegisterRef(SkillInst inst)
        {
            _skillInstList.Remove(inst);
        }

        /// <summary>
        /// InitObject receives this comp's code, so the instance uses the same continuous spec;
        /// caster and actor are taken from the comp.
        /// </summary>
        public SkillInst CreateSkillInst(IUnit target)
        {
            SkillInst inst = new SkillInst(this.Caster, this.Actor, this, target);
            inst.InitObject(this.Code);
            return inst;
        }

        public override void GetTotalEffectList(List<long> compList, ref List<SpecSkillEffectObjectInfo> effectList)
        {
            // compList is shared across the recursion and acts as a visited set: each code is
            // added before its comp is expanded, so a code reached again, even through a cycle, is
            // skipped.
            base.GetTotalEffectList(compList, ref effectList);

            for (int i = 0; i < _spec.onEventCodes.Count; ++i)
            {
                var compCodeList = _spec.onEventCodes[i];
                // onEventNames runs in step with onEventCodes; the name decides whether the codes
                // build passive comps or regular skill comps.
                var compFunctionName = _spec.onEventNames[i];

                for (int j = 0; j < compCodeList.Count; ++j)
                {
                    if (compList.Contains(compCodeList[j]))
                        continue;

                    compList.Add(compCodeList[j]);

                    if (String.Compare("onPassive", compFunctionName) == 0)
                    {
                        // Comps built here serve only to collect effects; a code the factory
                        // cannot build is skipped but stays in compList.
                        var comp = SkillCompFactory.CreatePassiveSkillComp(Caster, null, compCodeList[j]);
                        if (comp == null)
                            continue;

                        comp.GetTotalEffectList(compList, ref effectList);
                    }
                    else
                    {
                        ISkillComp comp = null;
                        comp = SkillCompFactory.CreateSkillComp(Caster, Caster, null, compCodeList[j]);

                        if (comp == null)
                            continue;

                        comp.GetTotalEffectList(compList, ref effectList);
                    }
                }
            }
        }
    }
}
