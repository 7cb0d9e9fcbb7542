/*
 * Targets the unit that the skill's owning monster currently holds aggro on; an owner that is not
 * a monster gets no target.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using Corgi.Spec;

  [System.Serializable]
  public class AggroSkillTargetComp : SkillTargetComp
  {

    public AggroSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (skillComp.Owner == null || skillComp.Owner.UnitType != UnitType.Monster)
        return false;

      Monster actor = skillComp.Owner as Monster;
      IUnit target = actor.AggroTarget;
      // Returns false with the list untouched when the monster has no aggro target.
      if (target == null)
        return false;

      AddTarget(skillComp, target, targetList);

      return true;
    }


  }
}
