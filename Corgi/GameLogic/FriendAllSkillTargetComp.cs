/*
 * Targets every living unit on the skill owner's side: the character list for a character owner,
 * the monster list for any other owner type, with the owner included.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class FriendAllSkillTargetComp : SkillTargetComp
  {


    public FriendAllSkillTargetComp()
    {

    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (skillComp.Owner.UnitType == UnitType.Character)
      {
        foreach (var character in Singleton<DungeonManager>.Instance.CharList)
        {
          // Dead allies are skipped; the input is never read, so it may be null.
          if (character.IsAlive())
            AddTarget(skillComp, character, targetList);
        }
      }
      else
      {
        foreach (var mon in Singleton<DungeonManager>.Instance.MonsterList)
        {
          if (mon.IsAlive())
            AddTarget(skillComp, mon, targetList);
        }
      }

      return true;
    }


  }
}
