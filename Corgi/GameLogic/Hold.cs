/*
 * Hold action with index 5. Its Load ignores the given code and always loads code 1, and its
 * active step ends at once.
 */
using UnityEngine;

namespace Corgi.GameLogic
{
    [System.Serializable()]
    public class Hold : Skill
    {
        public Hold(IUnit owner) : base(owner) {
            _actionIndex = 5;       // Action.Hold
        }

        public override ActionType ActionType {
            get { return ActionType.Hold; }
        }

        public override bool Load(long code) {
            return base.Load(1);
        }

        public override bool CanAction()
        {
            if (!Owner.IsAlive())
            {
                return false;
            }

            // Refused when the owner is already holding, when WasLucky returns true, or when the
            // owner's state blocks Skill.
            if (Owner.IsHold || Owner.WasLucky() || !Owner.CheckUnitActionState(UnitActionState.Skill)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the base step but ignores its result, always reporting Over so the action finishes
        /// in one step.
        /// </summary>
        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            base.InvokeActive(logNode);

            return ActionProgress.Over;
        }
    }
}
