namespace Corgi.GameLogic
{
    /// <summary>
    /// Taunt: a monster holding the instance turns on the instance's caster, who gets the aggro of
    /// the monster's current top.
    /// </summary>
    [System.Serializable]
    public class TauntPassiveComp : PassiveSkillComp
    {
        public TauntPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, this.OnEnter);
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            Monster monster = _skillInst.Target as Monster;
            if (monster == null || monster.AggroList.Count == 0)
            {
                return false;
            }

            return monster.DoTaunt(_skillInst.Caster, logNode);
        }
    }
}
