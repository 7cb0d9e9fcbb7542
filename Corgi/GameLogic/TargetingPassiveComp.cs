/*
 * Passive that edits the candidate targets of an action, chosen by spec param0. With
 * CheckFor_Hit_Me it removes every candidate carrying a taunted mez passive. With
 * CheckFor_You_Hit_Me it finds the first living monster linked to the attacking monster and lets
 * that monster's buffs and debuffs adjust the list. Any other condition returns false and leaves
 * the list unchanged.
 */
using Corgi.Spec;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /**
    * 타겟팅 강화 패시브
    */
    [Serializable]
    public class TargetingPassiveComp : PassiveSkillComp
    {
        private TargetingConditionType _targetingCondition;

        public TargetingPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _targetingCondition = (TargetingConditionType)CorgiSpecHelper.ParseEnum(typeof(TargetingConditionType), _spec.param0);

            return true;
        }

        public override bool GetAvailableTarget(IAction action, IUnit caster, ref List<int> targetList)
        {
            // 도발 무효
            if (_targetingCondition == TargetingConditionType.CheckFor_Hit_Me)
            {
                // Walks backwards so RemoveAt does not shift candidates not yet checked.
                for (int i = targetList.Count - 1; i >= 0; i--)
                {
                    IUnit target = DungeonManager.Instance.GetUnit(targetList[i]);
                    List<PassiveSkillComp> mezPassiveList = new List<PassiveSkillComp>();
                    target.GetPassiveComp(SkillContinuousType.Passive, PassiveEffectType.Mez, mezPassiveList);
                    
                    // Each mez passive is used as a MezPassiveComp; break after the first taunt so
                    // index i is removed only once.
                    foreach (MezPassiveComp mezPassive in mezPassiveList)
                    {
                        if(mezPassive == null)
                        {
                            continue;
                        }
                        else
                        {
                            if (mezPassive.MezType == MezType.TAUNTED)
                            {
                                targetList.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
                return true;
            }

            // 너를 쐈어
            if (_targetingCondition == TargetingConditionType.CheckFor_You_Hit_Me)
            {
                int attackerIndex = -1;
                Monster attacker = caster as Monster;
                if (attacker == null)
                {
                    // A caster that is not a Monster returns false with the list unchanged.
                    return false;
                }

                Monster victory = null;
                foreach(Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if(!monster.IsAlive())
                    {
                        continue;
                    }

                    // The first living monster whose code the attacker is linked to is chosen;
                    // later matches are ignored.
                    if (attacker.IsLinked(monster.GetCode()))
                    {
                        attackerIndex = monster.UnitIndex;
                        victory = monster;
                        break;
                    }    
                }

                if(victory == null)
                {
                    // Without a living linked monster the list is left unchanged and false is
                    // returned.
                    return false;
                }
                
                // Buffs and then debuffs of the linked monster may each rewrite targetList, with
                // that monster passed as the caster.
                foreach (SkillInst skillInst in victory.BuffList)
                {
                    if (skillInst != null)
                    {
                        skillInst.GetAvailableTarget(action, victory, ref targetList);
                    }
                }
                foreach (SkillInst skillInst in victory.DebuffList)
                {
                    if (skillInst != null)
                    {
                        skillInst.GetAvailableTarget(action, victory, ref targetList);
                    }
                }

                return true;
            }


            return false;
        }
    }
}
