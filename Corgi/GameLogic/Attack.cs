/*
 * Basic attack skill with action index 1, usable only when its owner is alive and the owner's
 * action state allows Attack.
 */
namespace Corgi.GameLogic
{
    [System.Serializable()]
    public class Attack : SkillActive
    {
        public Attack(IUnit owner) : base(owner) {
            _actionIndex = 1;
        }

        public override ActionType ActionType
        {
            get { return ActionType.Attack; }
        }

        public override bool CanAction()
        {
            if (!Owner.IsAlive()) {
                return false;
            }

            if ( !Owner.CheckUnitActionState(UnitActionState.Attack)) {
                return false;
            }

            return true;
        }
    }
}
