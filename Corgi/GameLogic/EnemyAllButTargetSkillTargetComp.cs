/*
 * Targets every unit on the opposing side except the one chosen in the input. For a character
 * owner the opposing side is the monster list; for any other owner type it is the character list.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class EnemyAllButTargetSkillTargetComp : SkillTargetComp
  {

    public EnemyAllButTargetSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (skillComp.Owner.UnitType == UnitType.Character)
      {
        foreach (var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          // Dead units are not filtered out here; the only unit skipped is the one whose UnitIndex
          // equals the input's TargetIndex.
          if (mon.UnitIndex != input.TargetIndex)
          {
            AddTarget(skillComp, mon, targetList);
          }
        }
      }
      else
      {
        foreach (var character in Singleton<DungeonManager>.Instance.CharList)
        {
          if (character.UnitIndex != input.TargetIndex)
          {
            AddTarget(skillComp, character, targetList);
          }
        }
      }

      return true;
    }


  }
}
