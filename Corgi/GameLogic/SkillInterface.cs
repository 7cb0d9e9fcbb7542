/*
 * Defines the skill system's contracts. ISkillActor supplies the stats a skill reads. ISkillComp
 * is one skill component that selects targets, applies or cancels its effects and reacts to events
 * and turns. ISkillOutput carries the caster, actor, component and target of one application plus
 * an immunity flag. ISkillEffect exposes the effect list that IAction inherits, and
 * IResourceUpdateObserver receives resource changes as from and to values.
 */
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public interface IResourceUpdateObserver
    {
        /// <summary>
        /// Both the old and the new value are passed, so an observer derives the change itself:
        /// going from 40 to 55 means a change of +15.
        /// </summary>
        void OnResourceUpdate(ResourceType resType, int from, int to);
    }

    public interface ISkillActor
    {
        IUnit           Caster { get; }
        IUnit           Owner { get; }
        string          Name { get; }
        int             Level { get; }
        ActionType      ActionType { get; }

        /// <summary>
        /// GetStat accepts any StatType, while the named properties that follow give direct access
        /// to fixed stats.
        /// </summary>
        int             GetStat(StatType statType);
        int             CurHP { get; }
        int             MaxHP { get; }
        int             CurPower { get; }
        int             MaxPower { get; }

        int             HPRegen { get; }
        int             PowerRegen { get; }
        int             AttackPower { get; }
        int             Armor { get; }
        int             SpellPower { get; }
        int             SpellResist { get; }
        int             Initiative { get; }
        int             CritRating { get; }
        int             CritModifier { get; }
        int             LuckRating { get; }

        int             DodgeRating { get; }

        EventManager    GetEventManager();
        float           ApplyEnhance(EnhanceType enhanceType, SkillOutputActive output); //only passive
    }

    public interface ISkillComp
    {
        string          Name { get; }
        long            Code { get; }
        IUnit           Owner { get; }
        /// <summary>
        /// instance target
        /// </summary>
        IUnit           Caster { get; }
        ISkillActor     Actor { get; }
        int             CoolTime { get; }
        SkillSchoolType SchoolType { get; }
        SkillType       SkillType { get; }
        /// <summary>
        /// ActiveCount and IgnoreCoolTime have setters, so callers can change them on a live
        /// component.
        /// </summary>
        int             ActiveCount { get; set; }

        List<SpecSkillEffectObjectInfo> EffectList { get; }

        /// <summary>
        /// effectList is passed by ref, so an implementation may replace the list itself as well as
        /// add to it.
        /// </summary>
        void GetTotalEffectList(List<long> compList, ref List<SpecSkillEffectObjectInfo> effectList);

        List<SkillConditionComp> ConditionCompList { get; }

        TargetAliveType TargetAliveType { get; }
        bool            IgnoreCoolTime { get; set; }
        bool            IsCombatLog { get; }
        bool            IsCombatMessage { get; }
        /// <summary>
        /// The three DoApply overloads take the output alone, the target with its input, or target,
        /// input and output together; each returns a bool and writes to the given log node.
        /// </summary>
        bool            DoApply(ISkillOutput output, CombatLogNode logNode);
        bool            DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode);
        bool            DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode);
        /// <summary>
        /// The untargeted DoCancel returns nothing, while the overload with a target returns a
        /// bool.
        /// </summary>
        void            DoCancel(CombatLogNode logNode);
        bool            DoCancel(IUnit target, CombatLogNode logNode);

        /// <summary>
        /// Targets can be set either as a list or as a single type; GetTargetList then fills a list
        /// supplied by the caller and returns a bool instead of a new list.
        /// </summary>
        void            SetTargetList(List<SkillTargetType> targetList);
        void            SetTargetList(SkillTargetType targetType);
        bool            GetTargetList(ActionInput input, List<IUnit> targetList);
        bool            IsCoolTime();
        /// <summary>
        /// CheckActive returns an int rather than a bool, so implementations can report more than
        /// two outcomes.
        /// </summary>
        int             CheckActive(IUnit target, ISkillOutput output, CombatLogNode logNode);

        bool            OnEvent(IEventParam eventParam, CombatLogNode logNode);
        /// <summary>
        /// OnEvent exists with and without an explicit CombatEventType, and OnTurn takes the same
        /// parameters as the shorter form.
        /// </summary>
        bool            OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode);
        bool            OnTurn(IEventParam eventParam, CombatLogNode logNode);
        string          GetDesc();

        string          GetSCT();
        /// <summary>
        /// The JSONObject is passed by ref, so Serialize may replace the object as well as fill it.
        /// </summary>
        void            Serialize(ref JSONObject jsonObject);

        void            OnDestroy();
    }
    
    /// <summary>
    /// IAction inherits this interface, so an action exposes its effect list the same way a skill
    /// component does.
    /// </summary>
    public interface ISkillEffect
    {
        List<SpecSkillEffectObjectInfo> EffectList { get; }
    }
    
    public interface ISkillOutput
    {
        /// <summary>
        /// Skill이나 pSkill을 owning 하는 인스턴스
        /// </summary>
        IUnit           Caster { get; }
        /// <summary>
        /// Skill이나 pSkill에 sessing 되어 있는 사용중인 액티브 스킬
        /// </summary>
        ISkillActor     SkillActor { get; }
        /// <summary>
        /// 사용중인 스킬
        /// </summary>
        ISkillComp      SkillComp { get; }
        /// <summary>
        /// 적용 대상
        /// </summary>
        IUnit           Target { get; }

        /// <summary>
        /// IsImmune has no setter here, so only implementations decide its value.
        /// </summary>
        bool            IsImmune { get; }

    }
}
