/*
 * When it enters, marks every other instance of the same continuous skill dead and has each one's
 * target update its continuous skills, leaving this instance as the only active one.
 */
using Corgi.Spec;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /**
     * Unique 스킬 패시브
     * @brief 고유 지속형 패시브는 자신이 On 이라면 다른 제너럴 Unique패시브를 Off한다.
     */
    [Serializable]
    public class UniquePassiveComp : PassiveSkillComp
    {
        public UniquePassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
            
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, this.OnEnter);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            return true;
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            ContinuousSkillComp continuousSkillComp = _skillInst.SkillComp as ContinuousSkillComp;
            if(continuousSkillComp == null)
            {
                return false;
            }

            List<SkillInst> skillInstCloneList = new List<SkillInst>();
            // Works on a copy because marking instances dead and updating their targets can change
            // the skill's instance list during the loop.
            skillInstCloneList.AddRange(continuousSkillComp.SkillInstList);
            
            foreach (SkillInst skillInst in skillInstCloneList)
            {   
                // Null entries and this passive's own instance are skipped.
                if(skillInst == null || ReferenceEquals(skillInst, this._skillInst))
                {
                    continue;
                }

                // The instance is marked dead first so its target's continuous update sees the new
                // state.
                skillInst.State = SkillInstState.Dead;
                skillInst.Target.OnUpdateContinuous(logNode);
            }

            


            
            return false;
        }
    }
}
