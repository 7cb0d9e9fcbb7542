/*
 * Targets the unit that acted in the input, taking the skill actor's caster when a skill actor is
 * present and the bare actor otherwise.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class LatestAttackerSkillTargetComp : SkillTargetComp
  {


    public LatestAttackerSkillTargetComp()
    {

    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      if (input != null && input.SkillActor != null)
      {
        AddTarget(skillComp, input.SkillActor.Caster, targetList);
      }
      else if (input != null && input.Actor != null)
      {
        AddTarget(skillComp, input.Actor, targetList);
      }

      // True is returned even when nothing was added.
      return true;
    }


  }
}
