/*
 * Action that makes the owner pass: it sets the owner's IsSkip, runs the base InvokeActive and
 * reports Over. It always loads spec code 2, whatever code is requested. It is allowed only while
 * the owner has the Skip action state.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class Skip : Skill
    {
        public Skip(IUnit owner)
            : base(owner)
        {
            _actionIndex = 0;
        }

        public override ActionType ActionType { get { return ActionType.Skip; } }

        public override bool Load(long code)
        {
            return base.Load(2);
        }

        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            _owner.IsSkip = true;

            base.InvokeActive(logNode);
            return ActionProgress.Over;
        }

        public override bool CanAction()
        {
            if (Owner.CheckUnitActionState(UnitActionState.Skip) == false)
                return false;

            return true;
        }
    }
}
