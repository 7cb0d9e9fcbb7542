namespace Corgi.GameLogic
{
    /// <summary>
    /// A shield on the instance's target. On entry it holds BaseAbsolute per stack plus BasePercent
    /// of the target's MaxHP; the final damage of each hit on a unit holding it is absorbed from it, and the instance ends
    /// when the shield is used up.
    /// </summary>
    [System.Serializable]
    public class BarrierPassiveComp : PassiveSkillComp
    {
        private int _amount;
        private int _maxAmount;

        public BarrierPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public int Amount
        {
            get { return _amount; }
        }

        public int MaxAmount
        {
            get { return _maxAmount; }
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, this.OnEnter);
            _eventManager.Register(CombatEventType.OnBeingHitAlways, this.OnAbsorb);
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            _maxAmount = (int)(BaseAbsolute * StackCount + BasePercent * (_skillInst.Target.MaxHP / 100f));
            _amount = _maxAmount;
            return false;
        }

        private bool OnAbsorb(IEventParam eventParam, CombatLogNode logNode)
        {
            EventParamSkillOutput outputParam = eventParam as EventParamSkillOutput;
            if (outputParam == null || outputParam.OutputActive == null || _amount <= 0)
            {
                return false;
            }

            _amount -= outputParam.OutputActive.Absorb(_amount, 1.0f);

            if (_amount <= 0)
            {
                _amount = 0;
                _skillInst.State = SkillInstState.Dead;
            }

            return true;
        }
    }
}
