/*
 * Base for strategies that append skill targets to a list the caller supplies. Subclasses override
 * GetTargetsList and pass each candidate through AddTarget, which applies the skill component's
 * TargetAliveType filter.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillTargetComp
    {
        public SkillTargetComp()
        {
        }

        public virtual bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            return false;
        }

        /// <summary>
        /// A unit is appended only if it passes the TargetAliveType filter. Alive requires
        /// IsAvailable, Dead requires IsAvailable to be false, and All accepts a unit that is alive
        /// or unavailable. Any other value adds nothing.
        /// </summary>
        protected void AddTarget(ISkillComp skillComp,IUnit unit, List<IUnit> targetList)
        {
            if (skillComp.TargetAliveType == TargetAliveType.Alive)
            {
                if (unit.IsAvailable())
                {
                    targetList.Add(unit);                  
                }               
            }
            else if(skillComp.TargetAliveType == TargetAliveType.Dead)
            {
                if (!unit.IsAvailable())
                {
                    targetList.Add(unit);
                }
            }
            else if (skillComp.TargetAliveType == TargetAliveType.All)
            {
                if (unit.IsAlive() || !unit.IsAvailable())
                {
                    targetList.Add(unit);
                }
            }            
        }       

        public virtual void OnDestroy()
        {           
        }       
    }
}
