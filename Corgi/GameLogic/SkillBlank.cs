/*
 * Skill that can never act: CanAction is false, IsBlank is true, and InvokeActive returns Error.
 * SkillFactory uses it for the PassiveTiming and PassiveCasting activate types.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillBlank : Skill
    {
        public SkillBlank(IUnit owner, SkillBook skillBook = null)
            : base(owner, skillBook)
        { }

        public override bool IsBlank
        {
            get { return true; }
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();
        }

        public override bool CanAction()
        {
            return false;
        }

        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            return ActionProgress.Error;
        }
    }
}
