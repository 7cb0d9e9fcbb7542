/*
 * Gives the target one chance to survive when the passive's duration runs out. The OnDurationOver
 * handler acts only if the target's HP is exactly 0. It then restores HP from the base absolute
 * and percent values, records a passive-used node under the current log node, and ends itself
 * through DoOver.
 */
namespace Corgi.GameLogic
{
    [System.Serializable]
    public class SaveFromDeathPassiveComp : PassiveSkillComp
    {
        #region field
        private StatChangeType _changeType = StatChangeType.None;
        private int _amount = 0;
        #endregion


        #region public function
        public SaveFromDeathPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();
            _eventManager.Register(CombatEventType.OnDurationOver, OnDead);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }
            _changeType = (StatChangeType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(StatChangeType), _spec.param1);
            _amount = (int)_spec.param2;

            return true;
        }

        #endregion


        #region private function
        /// <summary>
        /// Each part of the heal is truncated to int separately. For example, BaseAbsolute 100 and
        /// BasePercent 20 with MaxHP 1500 give 100 + (int)(20 * 15) = 400 HP. The check is for
        /// exactly 0, so any other HP value passes through unchanged.
        /// </summary>
        private bool OnDead(IEventParam eventParam, CombatLogNode logNode)
        {
            if(SkillInst.Target.CurHP == 0)
            {
                int heal = 0;
                heal += (int)BaseAbsolute;
                heal += (int)(BasePercent * (SkillInst.Target.MaxHP / 100f));

                SkillInst.Target.ResetHP(heal);

                PassiveOnEventLogNode node = new PassiveOnEventLogNode(DungeonLogType.ON_PASSIVE_USED, this, _skillInst.Target);
                logNode.AddResult(node);

                DoOver();

                return true;
            }

            // When the target is not at 0 HP, nothing is healed or logged and DoOver is not
            // called.
            return false;                
        }
        #endregion
    }
}
