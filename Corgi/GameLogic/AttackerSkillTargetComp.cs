/*
 * Targets whoever acted in the triggering input, preferring the caster behind the input's skill
 * actor over the plain actor.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class AttackerSkillTargetComp : SkillTargetComp
  {


    public AttackerSkillTargetComp()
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

      // Returns true even when the input or both fields are null and nothing was added.
      return true;
    }


  }
}
