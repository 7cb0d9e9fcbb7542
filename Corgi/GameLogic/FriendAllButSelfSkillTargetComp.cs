/*
 * Targets every living unit on the owner's own side except the owner, comparing UnitIndex values;
 * a character owner draws from the character list and any other owner from the monster list.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class FriendAllButSelfSkillTargetComp : SkillTargetComp
  {

    public FriendAllButSelfSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {

      if(skillComp.Owner.UnitType == UnitType.Character)
      {
        foreach (var character in Singleton<DungeonManager>.Instance.CharList)
        {
          // Because exclusion is by index rather than by reference, any ally that shares the
          // owner's UnitIndex is skipped too.
          if(character.IsAlive() && character.UnitIndex != skillComp.Owner.UnitIndex)
            AddTarget(skillComp, character, targetList);
        }
      }
      else
      {
        foreach (var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          if(mon.IsAlive() && mon.UnitIndex != skillComp.Owner.UnitIndex)
            AddTarget(skillComp, mon, targetList);
        }
      }

      return true;
    }


  }
}
