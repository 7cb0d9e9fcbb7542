/*
 * Defines a combat action owned by a unit, covering its targeting, cost, cooldown and casting
 * state and the calls that run it. GetInputType reports the action's input needs through four ref
 * arguments. DoAction and DoPreAction each return an ActionProgress and take the CombatLogNode to
 * write into, and CancelCasting takes the same node. Through ISkillEffect it also exposes its
 * effect list.
 */
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public interface IAction : ISkillEffect
    {
        /// <summary>
        /// Owner has a setter, so the owning unit can be assigned after the action is created.
        /// </summary>
        IUnit           Owner { get; set; }
        ActionType      ActionType { get; }
        ActionState     ActionState { get; }
        ActionInput     ActionInput { get; }
        ActionActivateType ActivateType { get; }
        TargetRelationType TargetRelation { get; }
        TargetType         TargetType { get; }
        int             Aggro { get; }
        string          Name { get; }
        int             CurCoolTime { get; }
        int             ActionIndex { get; }
        int             CoolTime { get; }
        int             CastingTurn { get; }
        int             PowerCost { get; }
        bool            IsCasting { get; }
        bool            IsCombatLog { get; }
        bool            CanInterrupt { get; }
        bool            IsCombatMessage { get; }

        long GetCode();
        bool CanAction();
        bool IsCoolTime();
        bool ChangeCoolTime(int amount);
        /// <summary>
        /// Results come back through the ref parameters, so C# requires callers to initialize each
        /// variable before the call; the bool is returned separately.
        /// </summary>
        bool GetInputType(ref ActionActivateType activateType, 
                          ref TargetType targetType,
                          ref TargetRelationType targetRelation,
                          ref TargetAliveType targetAlive);

        ActionProgress DoAction(ActionInput input, CombatLogNode logNode);
        ActionProgress DoPreAction(CombatLogNode logNode);
        bool CancelCasting(CombatLogNode logNode);
    }

}
