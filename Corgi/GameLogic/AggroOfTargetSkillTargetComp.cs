/*
 * Targets the unit that the input's chosen monster currently has aggro on, looked up by index
 * through the dungeon manager.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class AggroOfTargetSkillTargetComp : SkillTargetComp
  {

    public AggroOfTargetSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (input == null)
        return false;
      // A negative index means no target was chosen, so the unit lookup is skipped.
      if (input.TargetIndex < 0)
        return false;

      IUnit target = Singleton<DungeonManager>.Instance.GetUnit(input.TargetIndex);

      // Treat only monster's aggro
      if (target == null || target.UnitType != UnitType.Monster)
        return false;

      Monster monster = target as Monster;
      if (monster == null)
        return false;

      IUnit aggroOfTarget = monster.AggroTarget;
      if (aggroOfTarget == null)
        return false;
        
      // True is returned only here, after exactly one unit has been handed to AddTarget.
      AddTarget(skillComp, aggroOfTarget, targetList);

      return true;
    }


  }
}
