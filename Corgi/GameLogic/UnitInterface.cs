using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Every unit is also an IUnitItem, so the layered stat getters are available on any unit.
    /// </summary>
    public interface IUnit : IUnitItem
    {
        bool IsTest { get; }
        bool IsTestPlayMode { get; }
        
        string Id { get; }
        UnitType UnitType { get; }
        UnitState UnitState { get; set; }

        bool IsFriend(IUnit other);

        string Name { get; }
        string NameForLog { get; }
        string Desc { get; }
        string PortraitName { get; }

        int UnitGrade { get; }
        string StatusString { get; }

        float UnitBaseDelay { get; }

        int CurHP { get; }
        int MaxHP { get; }
        int CurPower { get; }
        int MaxPower { get; }

        int HPRegen { get; }
        int PowerRegen { get; }

        int AttackPower { get; }

        int Armor { get; }
        int SpellPower { get; }
        int SpellResist { get; }
        int Initiative { get; }

        int CritRating { get; }
        float CritProb { get; }
        int CritModifier { get; }

        int LuckRating { get; }
        float LuckProb { get; }

        bool IsHold { get; }
        /// <summary>
        /// Only IsSkip and UnitState can be set by callers; the other flags are read-only here.
        /// </summary>
        bool IsSkip { get; set; }
        bool IsElite { get; }
        bool IsCasting { get; }
        bool IsChanneling { get; }

        bool CanCoolTimeDecrease { get; }
        void ResetUnitState();

        bool CheckUnitState(UnitState unitState);
        bool CheckUnitActionState(UnitActionState unitActionState);

        int             CurTurn { get; }
        IAction         CurAction { get; }
        List<SkillInst> BuffList { get; }
        List<SkillInst> DebuffList { get; }
        List<PassiveSkillComp> AuraList { get; }
        List<SkillInst> AuraContinuousList { get; }

        /// <summary>
        /// AggroTarget can be assigned directly, alongside the SetAggro, UpdateAggro and
        /// ChangeAggro methods.
        /// </summary>
        IUnit AggroTarget { get; set; }
        List<UnitAggro> AggroList { get; }

        bool CanAggroTarget();

        int ChangeHP(int hp);
        int ResetHP(int hp);
        int ChangePower(int power);

        #region For Check in Guild raid
        /// <summary>
        /// This interface offers only Add methods for these raid figures and declares no reset.
        /// </summary>
        int AccDamage { get; }
        int AccHeal { get; }
        int HighDamage { get; }
        int DeathCount { get; }
        int HitDamage { get; }
        
        int LastOnTurn { get; }
        void AddAccDamage(int damage);
        void AddAccHeal(int heal);
        void AddDeathCount();
        void AddHitDamage(int damage);
        #endregion

        long GetCode();
        bool IsLucky();
        bool WasLucky();

        Attack              Attack { get; }
        List<Skill>         Skills { get; }

        IAction GetAction(int actionIndex);

        /// <summary>
        /// targetList is passed by ref, so the callee may replace the list, while the TargetType
        /// comes back as the result.
        /// </summary>
        TargetType      GetAvailableTargets(int actionIndex, ref List<int> targetList);
        /// <summary>
        /// Whether percent is a fraction or 0 to 100 is decided by the implementation, not by this
        /// interface.
        /// </summary>
        bool            IsNearDeath(float percent);
        bool            IsAlive();
        bool            IsAvailable();

        List<PassiveSkillComp> GetAuraList(IUnit target);
        List<SkillInst> GetAuraContinuousList(IUnit target);
        void ResetTemp();

        ActionProgress DoAction(ActionInput actionInput, CombatLogNode logNode);
        ActionProgress DoPreAction(CombatLogNode logNode);
        bool InterruptCasting(SkillOutputActive output, CombatLogNode logNode);
        bool CancelCasting(CombatLogNode logNode);

        /// <summary>
        /// Aggro, DoT 등의 aggro 값을 갱신하는 함수
        /// </summary>
        bool UpdateAggro(IUnit unit, int aggro, SkillOutputActive output, CombatLogNode logNode);
        bool ChangeAggro(IUnit caster, float rate, CombatLogNode logNode);
        bool SetAggro(IUnit unit, int aggro, CombatLogNode logNode);
        /// <summary>
        /// 면역 apply. active에 붙은 효과
        /// </summary>
        bool ApplyImmune(SkillOutputActive output);

        /// <summary>
        /// 면역 apply. Continuous에 붙은 효과에 대한 DoApply 확률 보정
        /// </summary>
        bool ApplyImmune(SkillInst inst);

        /// <summary>
        /// 저항 판정
        /// </summary>
        bool ApplyResist(IUnit caster, SkillInst inst);
        /// <summary>
        /// Differs from ApplyCooldown(Skill) below: this form takes an explicit amount and returns
        /// bool instead of an int.
        /// </summary>
        bool ApplyCooldown(IUnit caster, IAction action, int amount);
        /// <summary>
        /// 오라 효과를 apply, SkillInst 버전
        /// </summary>
        bool ApplyAura(IUnit target, SkillInst inst, CombatLogNode logNode);
        /// <summary>
        /// 오라 효과를 cancel, SkillInst 버전
        /// </summary>
        bool CancelAura(IUnit target, SkillInst inst, CombatLogNode logNode);

        /// <summary>
        /// 오라 효과를 apply, PassiveSkillComp 버전
        /// aura skill를 검색하여 호출하는 버전
        /// </summary>
        bool ApplyAura(IUnit target, PassiveSkillComp passive, CombatLogNode logNode);
        /// <summary>
        /// 오라 효과를 cancel, PassiveSkillComp 버전
        /// </summary>
        bool CancelAura(IUnit target, PassiveSkillComp passive, CombatLogNode logNode);

        /// <summary>
        /// ISkillActor declares only the output form, noted there as passive only.
        /// </summary>
        float ApplyEnhance(EnhanceType enhanceType, float inValue);
        float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output);
        float ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output, float inValue);
        float GetAmountValue(PassiveSkillComp skillComp, float inValue);

        /// <summary>
        /// duration을 보정
        /// </summary>
        int ApplyDuration(SkillInst inInst, int inValue);

        /// <summary>
        /// mezType interupt 확률을 보정
        /// </summary>
        int ApplyMezGrade(SkillInst inInst, int inValue);

        int ApplyCooldown(Skill skill);
        int ApplyPowerCost(Skill skill);
        /// <summary>
        /// critical 판정
        /// </summary>
        bool ApplyCritical(SkillOutputActive output, bool isForce);
        /// <summary>
        /// 몬스터 난이도 증감에 따른 보정치
        /// </summary>
        bool ApplyDefence(SkillOutputActive output, IUnit caster);
        /// <summary>
        /// 몬스터 난이도 증감에 따른 보정치
        /// </summary>
        bool ApplyInitial(SkillOutputActive output);

        /// <summary>
        /// Unlike ICorgiEvent.OnEvent, this returns void, so a unit cannot report whether it
        /// handled the event.
        /// </summary>
        void OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode);
        void OnUpdateStat(bool isCombat);
        void OnUpdateContinuous(CombatLogNode logNode);
        void OnUpdateAggro(CombatLogNode logNode);

        /// <summary>
        /// The caller supplies passiveList; the bool is returned separately.
        /// </summary>
        bool GetPassiveComp(SkillContinuousType continuousType, PassiveEffectType passiveType, List<PassiveSkillComp> passiveList);

        //회복 제한 패시브 찾기, 회복률 패시브 찾기 (강화 관련 패시브와 무관)
        List<PassiveSkillComp> GetPassiveStatComp();
        
        void ApplyTempStat(StatType statType, int newValue);
        /// <summary>
        /// Instance 제작시에만 호출, 
        /// </summary>
        void SwitchAttack(Attack attack);

        /// <summary>
        /// Instance 제작시에만 호출
        /// </summary>
        void SwitchSkills(List<Skill> skillList);
        
        /// <summary>
        /// statusList is passed by ref, so the callee may replace the list.
        /// </summary>
        void OnUpdateStatus(ref List<long> statusList);
        void ApplyStatusEffect(long code);
        void CancelStatusEffect(long code);

        void RegisterRef(SkillInst inst);
        void UnRegisterRef(SkillInst inst);
    }
    
    /// <summary>
    /// GetStat is the formula result; the other getters each give one source of a stat.
    /// </summary>
    public interface IUnitItem
    {
        int UnitIndex { get; }

        int GetOrigStat(StatType statType);  // original value setted in spec
        int GetPlusStat(StatType statType);  // levelup and add point value for user unit
        int GetEquipStat(StatType statType); // value setted by item equipment
        int GetStaticStat(StatType statType); // value setted by weekly rank
        int GetStat(StatType statType);      // result of formula
        float GetGradePercent(StatType statType);
    }
}
