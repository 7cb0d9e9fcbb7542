/*
 * Skill effect with no model of its own: instead of placing anything, its duration phase fires an
 * animation trigger on the casting monster and then runs the shared duration phase to its end.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
        public class AnimationTriggerSkillEffectObject : SkillEffectObject
        {
                protected override bool SetTransform()
                {
                        // this skillEffectObject don't have any model
                        // so, TransformInfo will not be setted.
                        return true;
                }
                
                protected override System.Collections.IEnumerator DurationPhase()
                {
                        if (_caster != null)
                        {
                                // Only Monster casters receive the trigger, with the spec's
                                // EffectName as the trigger name; any other caster goes straight
                                // to the base phase.
                                Monster monster = _caster as Monster;
                                if (monster != null)
                                {
                                        monster.AnimationTrigger(_spec.EffectName);
                                }
                        }
                        // This coroutine ends only after the base duration phase has finished.
                        yield return StartCoroutine(base.DurationPhase());
                }
        }
}
