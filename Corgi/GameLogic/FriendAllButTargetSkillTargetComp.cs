/*
 * Targets every living unit on the owner's side except the one whose UnitIndex equals the input's
 * TargetIndex, so the owner itself stays included unless it is that target.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class FriendAllButTargetSkillTargetComp : SkillTargetComp
  {
    public FriendAllButTargetSkillTargetComp()
    {
    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if(skillComp.Owner.UnitType == UnitType.Character)
      {
        foreach (var character in Singleton<DungeonManager>.Instance.CharList)
        {
          // The input must be non-null here, since TargetIndex is read without a check.
          if(character.IsAlive() && character.UnitIndex != input.TargetIndex)
            AddTarget(skillComp, character, targetList);
        }
      }
      else
      {
        foreach (var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          if(mon.IsAlive() && mon.UnitIndex != input.TargetIndex)
            AddTarget(skillComp, mon, targetList);
        }
      }

      return true;
    }
  }
}
