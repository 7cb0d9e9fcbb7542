/*
 * Targets the caster of the skill itself, ignoring the action input entirely, and always reports
 * success.
 */
namespace Corgi.GameLogic
{
  using System.Collections.Generic;
  using UnityEngine;
  using Corgi.Spec;

  [System.Serializable]
  public class CasterSkillTargetComp : SkillTargetComp
  {


    public CasterSkillTargetComp()
    {

    }

    public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
    {
      AddTarget(skillComp, skillComp.Caster, targetList);

      return true;
    }


  }
}
