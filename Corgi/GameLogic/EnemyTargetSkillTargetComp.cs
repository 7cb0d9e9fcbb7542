/*
 * Targets the unit chosen by index in the input, but only when the skill owner does not count it
 * as a friend.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class EnemyTargetSkillTargetComp : SkillTargetComp
  {

    public EnemyTargetSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (input != null)
      {
        IUnit target = Singleton<DungeonManager>.Instance.GetUnit(input.TargetIndex);
        if (!skillComp.Owner.IsFriend(target))
          AddTarget(skillComp, target, targetList);
      }

      // With a null input nothing is added, yet true is still returned.
      return true;
    }


  }
}
