/*
 * On enter, passes -99 to ChangeCoolTime for each non-null skill of the skill instance's target.
 * On exit, marks the owner Dead and hands it to DungeonManager.OnDeadSalvation with the current
 * log node. Only OnEnter and OnExit are registered here, with no duration-over handler.
 */
namespace Corgi.GameLogic
{
    [System.Serializable]
    public class SalvationPassiveComp : PassiveSkillComp
    {
        #region public function
        public SalvationPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();
            _eventManager.Register(CombatEventType.OnEnter, OnEnter);
            _eventManager.Register(CombatEventType.OnExit, OnExit);
        }

        public override bool Load(long code)
        {
            if(!base.Load( code))
            {
                return false;
            }

            return true;
        }
        #endregion


        #region private function
        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // Returns false without touching any skill when the instance, its target or the
            // target's skill list is missing.
            if (SkillInst == null || SkillInst.Target == null || SkillInst.Target.Skills == null)
            {
                return false;
            }

            foreach (var skill in SkillInst.Target.Skills)
            {
                if (skill == null)
                {
                    continue;
                }
                skill.ChangeCoolTime(-99);
            }

            return false;
        }

        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            // The state is set before the manager call, so OnDeadSalvation already sees the owner
            // as Dead.
            _owner.UnitState = UnitState.Dead;
            DungeonManager.Instance.OnDeadSalvation(_owner, logNode);

            return false;
        }

        #endregion
    }
}
