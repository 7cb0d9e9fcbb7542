/*
 * Base behaviour for passive skills. Load reads a skillOnPassiveInfo spec by code and builds its
 * activation conditions. OnEnterPub gathers targets and calls the matching DoApply for each one.
 * DoApply either registers this passive as a child of its skill instance, when the target is the
 * instance's own target, or has that unit put it on the other target as an aura. Every aura
 * recipient is kept in _targetList, which OnExitPub walks to cancel through DoCancel. The virtual
 * Get/Check hooks are defaults that derived passives override to feed stat, enhance, duration,
 * targeting and immunity calculations, and SCT text is built from a key each subclass supplies.
 */
using Corgi.Spec;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /**
     * 패시브 스킬 컴포넌트 (강화 스킬1,강화 스킬2 등..)
     */
    [Serializable]
    public class PassiveSkillComp : SkillComp<SpecSkillOnPassiveInfo>
    {
        /// <summary>
        /// Skill instance this passive belongs to; DoApply compares targets against its Target to
        /// choose between child registration and aura.
        /// </summary>
        protected SkillInst _skillInst;

        protected SkillConditionComp _skillConditionComp = null;          // [optional]스킬 발동 조건

        /// <summary>
        /// Units currently holding this passive as an aura, filled by DoApply and shrunk by
        /// DoCancel. A target applied twice is added twice, and each DoCancel removes one entry.
        /// </summary>
        protected List<IUnit> _targetList = new List<IUnit>();          // 타겟 리스트

        public PassiveSkillComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
            _skillInst = skillInst;

            // Registered in the constructor, so every passive, whatever its subclass, answers
            // OnTurn; subclasses add their own handlers in InitGameObject.
            _eventManager.Register(CombatEventType.OnTurn, OnTurn);
        }

        public SkillInst SkillInst
        {

            get { return _skillInst; }

        }

        // 타입 정보
        public override SkillType SkillType
        {
            get { return _spec.type; }
        }

        public PassiveEffectType PassiveType
        {
            get { return _spec.effectType; }
        }

        public override SkillSchoolType SchoolType
        {
            get { return _spec.schoolType; }
        }


        ////////////////////////////////////////
        // 각종 스펙

        // 쿨타임
        public override int CoolTime
        {
            get { return _spec.coolTime; }
        }

        /**
         * 스태킹 여부
         */
        public bool Stackable
        {
            get { return _spec.stackable; }
        }

        /**
         * SCT 출력 여부
         */
        public bool SCTVisible
        {
            get { return _spec.sctVisible; }
        }

        /**
         * SCT 출력 긍정 여부
         */
        public bool SCTPositive
        {
            get { return _spec.sctPositive; }
        }

        /** 
         * 스택 수치 
         */
        public int StackCount
        {
            // A non-stackable passive counts as one stack, so values multiplied by StackCount stay
            // unchanged.
            get { if (this.Stackable) { return this.SkillInst.StackCount; } else { return 1; } }
        }

        /**
         * 베이스 스킬
         */
        public long BaseSkillCode
        {
            get
            {
                if (_skillInst != null)
                {
                    return _skillInst.BaseSkillCode;
                }
                // -1 is returned when there is no skill instance.
                return -1L;
            }
        }

        /// <summary>
        /// '강화 수치(절댓값)' 스펙 값 계산 (숙련도의 영향을 받음)
        /// </summary>
        public float BaseAbsolute
        {
            get
            {
                // Only the absolute value scales with level: baseAbsolute 10, levelModifier 2 and
                // level 3 give 16, which the owner's GetAmountValue then adjusts.
                float baseAbsolute = (float)(_spec.baseAbsolute + (_spec.levelModifier * _skillInst.Level));

                return _owner.GetAmountValue(this, baseAbsolute);
            }
        }

        /// <summary>
        /// '강화 수치(백분율)' 스펙 값 계산 (숙련도의 영향을 받음)
        /// </summary>
        public float BasePercent
        {
            get
            {
                float basePercent = (float)_spec.basePercent;

                return _owner.GetAmountValue(this, basePercent);
            }
        }

        /**
        * 이펙트 리스트 반환
        */
        public override List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                // Built on first access and cached; effect codes with no static data are skipped,
                // so the list can be shorter than effectCodes.
                if (_skillEffectObjectInfoList == null)
                {
                    _skillEffectObjectInfoList = new List<SpecSkillEffectObjectInfo>();
                    foreach (long effectCode in _spec.effectCodes)
                    {
                        SpecSkillEffectObjectInfo objectInfo = CorgiStaticData.Instance.GetSkillEffectObjectList(effectCode);
                        if (objectInfo == null)
                        {
                            continue;
                        }
                        _skillEffectObjectInfoList.Add(objectInfo);
                    }
                }
                return _skillEffectObjectInfoList;
            }
        }

       

        // 패시브 스킬 설정 로드
        public override bool Load(long code)
        {
            // Returns false when the code has no spec; derived Load overrides call this first and
            // stop on false.
            _spec = CorgiStaticData.Instance.GetData("skillOnPassiveInfo", code) as SpecSkillOnPassiveInfo;
            if (_spec == null)
            {
                return false;
            }

            // 사용 조건 설정
            if (_spec.activeConditionCodes.Count > 0)
            {
                // When the spec has no condition codes, the existing condition list and OR flag
                // are left as they are.
                _isConditionCheckType_OR = _spec.isActiveConditionCheckType_OR;
                _conditionCompList.Clear();
                foreach (long conditionCode in _spec.activeConditionCodes)
                {
                    SkillConditionComp conditionComp = SkillConditionCompFactory.Create(conditionCode, _owner);
                    if (conditionComp == null || !conditionComp.Load(conditionCode))
                    {
                        conditionComp = null;
                    }

                    // A condition that fails to create or load is still added as null, keeping
                    // positions aligned with activeConditionCodes, so the list can hold null
                    // entries.
                    _conditionCompList.Add(conditionComp);
                }
            }

            return true;
        }

        /// <summary>
        /// Default leaves all ref values untouched; overrides add their own contribution. The
        /// default return differs by hook: true here and in the duration, mez, cooldown, casting,
        /// action and power hooks, false in the amount, stat and immunity hooks.
        /// </summary>
        public virtual bool GetEnhanceValue(EnhanceType enhanceType, ref float absValue, ref float percentPlus, ref float percentMinus)
        {
            return true;
        }

        public virtual bool GetAmountValue(PassiveSkillComp passiveComp, ref float absValue, ref float percentPlus, ref float percentMinus)
        {
            return false;
        }

        public virtual bool GetStatValue(UnitStat unitStat, ref int absValue, ref float percentValue)
        {
            return false;
        }
        public virtual bool GetStatPostValue(UnitStat unitStat, ref int absValue)
        {
            return false;
        }

        public virtual bool CheckDisableEnhance(EnhanceType enhanceType)
        {
            return false;
        }

        public virtual bool GetDurationValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            return true;
        }

        public virtual bool GetMezValue(SkillInst inst, ref float absValue, ref float percentValue)
        {
            return true;
        }

        public virtual bool GetCooldownValue(Skill skill, ref float absValue, ref float percentValue)
        {
            return true;
        }

        public virtual bool GetCastingTurnValue(Skill skill, ref float absValue, ref float percentValue)
        {
            return true;
        }

        public virtual bool GetActionWasteValue(Skill skill, ref float absValue, ref float percentValue)
        {
            return true;
        }

        public virtual bool GetPowerCostValue(Skill skill, ref float absValue, ref float percentValue)
        {
            return true;
        }


        public virtual bool GetAvailableTarget(IAction action, IUnit caster, ref List<int> targetList)
        {
            return true;
        }


        public virtual bool CheckImmune(ActiveSkillComp inst)
        {
            return false;
        }
        public virtual bool CheckImmune(SkillInst inst)
        {
            return false;
        }




        /**
        * 발동 공용
        */
        public bool OnEnterPub(IEventParam eventParam, CombatLogNode logNode)
        {
            ActionInput input = null;
                // logNode is dereferenced directly, so it must not be null here.
                input = logNode.ActionInput;

            // 아웃풋 설정
            ISkillOutput skillOutput = eventParam.Output;

            // 타겟 설정
            List<IUnit> targetList = new List<IUnit>();
            // A failed target lookup only asserts; application still runs over whatever targets
            // were collected.
            if (!GetTargetList(input, targetList))
            {
                DebugUtils.Assert(false);
            }

            // 타겟에게 적용
            foreach (IUnit target in targetList)
            {
                if (target != null)
                {
                    // Events without an output use the output-less DoApply, so condition checks
                    // get no output to inspect.
                    if (skillOutput == null)
                    {
                        DoApply(target, input, logNode);
                    }
                    else
                    {
                        DoApply(target, input, skillOutput, logNode);
                    }
                }
                else
                {
                    DebugUtils.Assert(false);
                }
            }

            // Returns false whether or not any target was applied.
            return false;
        }

        /**
        * 해제 공용
        */
        public bool OnExitPub(IEventParam eventParam, CombatLogNode logNode)
        {
            ISkillOutput outputData = null;
            if (eventParam != null)
            {
                outputData = eventParam.Output;
            }
            List<IUnit> targetList = new List<IUnit>();
            // Works on a copy and walks it backwards because DoCancel removes entries from
            // _targetList during the loop.
            targetList.AddRange(_targetList);

            for (int i = targetList.Count - 1; i >= 0; i--)
            {
                IUnit target = targetList[i];
                // The owner is never put in _targetList by DoApply, so a null or owner entry only
                // asserts and is skipped.
                if (target != null && target.UnitIndex != Owner.UnitIndex)
                {
                    // The aura is cancelled whether or not the conditions still pass now.
                    _activeCount = this.CheckActive(target, outputData, logNode);
                    this.DoCancel(target, logNode);
                }
                else
                {
                    DebugUtils.Assert(false);
                }
            }
            return false;
        }

        private bool OnTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            // Nothing is logged while _lastOnTurn is still ahead of the dungeon's current turn.
            if (_lastOnTurn > DungeonManager.Instance.CurTurn)
            {
                return false;
            }

            if (_skillInst != null)
            {
                // The on-turn log entry names the instance's target, the unit carrying the
                // passive.
                PassiveOnTurnLogNode node = new PassiveOnTurnLogNode(DungeonLogType.MASTER, this, _skillInst.Target);
                logNode.AddResult(node);                
            }

            return false;
        }

        public override bool DoApply(IUnit target, ActionInput input, CombatLogNode logNode)
        {
            // _activeCount holds the CheckActive result; zero or less means the conditions fail,
            // and nothing is logged or applied.
            _activeCount = this.CheckActive(target, null, logNode);
            if (_activeCount <= 0)            //  사용조건이 허용되지 않음
            {
                return false;
            }

            // 메인 패시브 로그
            SkillOutputPassive skillOutput = this.CreateSkillOutput(target);
            skillOutput.Load(Code);
            PassiveSkillCompLogNode node = new PassiveSkillCompLogNode(DungeonLogType.MASTER, skillOutput);
            logNode.AddResult(node);

            // 태그된 경우 AddChildComp
            if (target.UnitIndex == _skillInst.Target.UnitIndex)
            {
                // The target is the unit holding the skill, so the passive attaches to its
                // instance instead of becoming an aura.
                _skillInst.RegisterChild(this);
            }
            // 일반 경우는 ApplyAura
            else
            {
                // Other targets receive the passive as an aura from the holding unit and are
                // tracked for later cancellation.
                this._skillInst.Target.ApplyAura(target, this, logNode);
                _targetList.Add(target);
            }

            return true;
        }

        public override bool DoApply(IUnit target, ActionInput input, ISkillOutput output, CombatLogNode logNode)
        {
            // Same flow as the other overload, but the event's output is passed to CheckActive.
            _activeCount = this.CheckActive(target, output, logNode);
            if (_activeCount <= 0)            //  사용조건이 허용되지 않음
            {
                return false;
            }

            // 메인 패시브 로그
            SkillOutputPassive skillOutput = this.CreateSkillOutput(target);
            skillOutput.Load(Code);
            PassiveSkillCompLogNode node = new PassiveSkillCompLogNode(DungeonLogType.MASTER, skillOutput);
            logNode.AddResult(node);

            // 태그된 경우 AddChildComp
            if (target.UnitIndex == _skillInst.Target.UnitIndex)
            {
                _skillInst.RegisterChild(this);
            }
            // 일반 경우는 ApplyAura
            else
            {
                this._skillInst.Target.ApplyAura(target, this, logNode);
                _targetList.Add(target);
            }

            return true;
        }

        public override bool DoCancel(IUnit target, CombatLogNode logNode)
        {
            Owner.CancelAura(target, this, logNode);
            // Removes only the first matching entry from _targetList.
            _targetList.Remove(target);
            return true;
        }

        /**
        * 출력 생성자
        */
        public SkillOutputPassive CreateSkillOutput(IUnit target)
        {
            // Output describes this passive hitting the given target; callers also call Load(Code)
            // on it before logging.
            SkillOutputPassive so = new SkillOutputPassive(_skillInst, this, target);
            so.InitObject(Code);
            return so;
        }


        // 서브 클래스에서 오버라이드 처리
        public virtual string GetSCTKey()
        {
            // A null key makes GetPassiveSCT return null, so subclasses that do not override show
            // no SCT.
            return null;
        }

        protected virtual string GetPassiveSCT(string key)
        {
            // No text when the spec hides SCT, the key is null, or the string table has no entry
            // for it.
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
                // Positive passives are wrapped in green, others in scarlet, each closed with the
                // end tag.
                sctStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_GREEN, sctStr, CorgiColor.BBC_COLOR_END);
            }
            else
            {
                sctStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_SCARLET, sctStr, CorgiColor.BBC_COLOR_END);
            }

            return sctStr;
        }

        public override string GetSCT()
        {
            return GetPassiveSCT(GetSCTKey());
        }

        public virtual string GetSCTOnTurn()
        {
            // Suffixes the base key, e.g. "Stat_AttackPower" becomes "Stat_AttackPower_OnTurn" for
            // the string lookup.
            string key = CorgiString.Format("{0}{1}", GetSCTKey(), "_OnTurn");
            return GetPassiveSCT(key);
        }

        public virtual string GetSCTOnEvent()
        {
            string key = CorgiString.Format("{0}{1}", GetSCTKey(), "_OnEvent");
            return GetPassiveSCT(key);
        }

    }
}
