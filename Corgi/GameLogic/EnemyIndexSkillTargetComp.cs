/*
 * Targets the opposing unit at a fixed index given at construction, searching the monster list for
 * a character owner and the character list otherwise.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class EnemyIndexSkillTargetComp : SkillTargetComp
  {
    /// <summary>
    /// Stored zero-based, so constructing with 1 matches the unit whose UnitIndex is 0.
    /// </summary>
    private int _unitIndex;

    public EnemyIndexSkillTargetComp(int unitIndex)
    {
      _unitIndex = unitIndex - 1; // +1 인덱스를 맞추기 위함
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if(skillComp.Owner.UnitType == UnitType.Character)
      {
        // Every unit with a matching index is added, and none if no index matches, yet true is
        // still returned.
        foreach(var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          if(mon.UnitIndex == _unitIndex)
          {
            AddTarget(skillComp, mon, targetList);
          }
        }
      }
      else
      {
        foreach(var character in Singleton<DungeonManager>.Instance.CharList)
        {
          if(character.UnitIndex == _unitIndex)
          {
            AddTarget(skillComp, character, targetList);
          }
        }
      }

      return true;
    }


  }
}
