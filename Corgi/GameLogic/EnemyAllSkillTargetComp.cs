/*
 * Targets every unit on the opposing side with no filtering: all monsters when the owner is a
 * character, otherwise all characters.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class EnemyAllSkillTargetComp : SkillTargetComp
  {

    public EnemyAllSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (skillComp.Owner.UnitType == UnitType.Character)
      {
        // Each listed unit goes to AddTarget whether or not it is alive; the input is never read.
        foreach (var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          AddTarget(skillComp, mon, targetList);
        }
      }
      else
      {
        foreach (var character in Singleton<DungeonManager>.Instance.CharList)
        {
          AddTarget(skillComp, character, targetList);
        }
      }

      return true;
    }


  }
}
