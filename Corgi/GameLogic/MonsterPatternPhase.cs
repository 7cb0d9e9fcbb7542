/*
 * Chooses a monster's next action and its target for one pattern phase, using a
 * SpecUnitPatternPhaseInfo row loaded by code. GetNextAction first picks an action index. It takes
 * either the first active-skill entry that passes the turn, condition, cooldown and probability
 * checks, or a forced index, and otherwise falls back to action 0. It then resolves a target unit
 * index from that entry's target pattern, using the owner's aggro list, the dungeon's monster list
 * and the action's available targets. OnActivePatternPhase must run when the phase starts, because
 * first-turn gating is counted from the turn it records. OnEvent forwards combat events to a
 * per-phase EventManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Monster AI 스크립트 경우의 수 하나.
    /// SpecUnitPatternPhaseInfo 데이터
    /// </summary>
    [System.Serializable]
    public class MonsterPatternPhase : GameObject<SpecUnitPatternPhaseInfo>
    {
        /// <summary>
        /// Set once by the constructor and cleared in OnDestroy. Its action table, aggro list,
        /// links and unit index drive every choice GetNextAction makes.
        /// </summary>
        private Monster _owner; // GC 무시. 몬스터의 Pattern을 통해 참조되기 때문에...
        /// <summary>
        /// Receives every event passed to OnEvent. OnDestroy tears it down and sets it to null.
        /// </summary>
        protected EventManager _eventManager = new EventManager();
        /// <summary>
        /// The turn this phase became active, set by OnActivePatternPhase. Until that runs it stays
        /// 1, so first-turn checks count from dungeon turn 1.
        /// </summary>
        private int _startTurn = 1; // Phase 시작 턴.

        public MonsterPatternPhase(Monster monster)
        {
            _owner = monster;
        }

        /// <summary>
        /// Returns the spec's own list, not a copy, so a caller that changes it changes the loaded
        /// spec row.
        /// </summary>
        public List<int> PassiveList
        {
            get { return _spec.passiveSkill; }
        }

        public List<int> ActiveSkills
        {
            get { return _spec.activeSkill; }
        }

        /// <summary>
        /// Reads the "unitPatternPhaseInfo" table. Every other member reads _spec, so a false
        /// result leaves the phase unusable.
        /// </summary>
        public override bool Load(long code)
        {
            _spec = (SpecUnitPatternPhaseInfo) CorgiStaticData.Instance.GetData("unitPatternPhaseInfo", code);
            if (_spec == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A forceIndex of -1 means normal selection, and any other value forces that action index.
        /// Returns null when no action can be used or an aggro-based pattern finds no aggro target.
        /// Otherwise it returns the chosen action index with a target index, which is -1 for
        /// non-Targeting actions.
        /// </summary>
        public ActionInput GetNextAction(int forceIndex)
        {
            Monster monster = _owner;
            IAction action = null;
            int actionIndex = -1;
            PatternType targetPattern = PatternType.Aggro;
            PatternConType patternCon = PatternConType.None;

            int firstTurn = -1;
            int probability = 0;
            // active list에서 조건 맞춰서 우선 순위 정해진 대로 skill 할당.
            if (forceIndex == -1)
            {
                // The spec holds parallel lists indexed by i: skill, target pattern, condition,
                // first turn and probability. List order is priority, and the first entry that
                // passes every check wins.
                for (int i = 0; i < _spec.activeSkill.Count; i++)
                {
                    actionIndex = _spec.activeSkill[i];
                    targetPattern = _spec.activeSkillTargetPattern[i];
                    patternCon = _spec.activeSkillCondition[i];
                    action = monster.GetAction((int) actionIndex);
                    // The phase-relative turn is CurTurn - _startTurn + 1. For example, with a
                    // start at turn 5 and CurTurn 6 the relative turn is 2, so an entry with
                    // firstTurn 3 is skipped until turn 7.
                    firstTurn = _spec.activeSkillFirstTurn[i];
                    probability = _spec.activeSkillProb[i];

                    // An index the monster has no action for only asserts, and the loop moves on
                    // to the next entry.
                    if (action == null)
                    {
                        DebugUtils.Assert(action != null);
                        continue;
                    }

                    // 최초 사용 턴 미만이면 사용 불가
                    if (DungeonManager.Instance.CurTurn - _startTurn + 1 < firstTurn)
                    {
                        action = null;
                        continue;
                    }

                    // 예외 조건 체크.
                    if (CheckActionCondition(monster, patternCon) == false)
                    {
                        action = null;
                        continue;
                    }

                    // An action that is cooling down, or whose CanAction returns false, is
                    // skipped.
                    if (action.IsCoolTime() || action.CanAction() == false)
                    {
                        action = null;
                        continue;
                    }

                    // The probability roll comes last, so it is made only for entries that passed
                    // every other check. A failed roll falls through to the next entry.
                    if (DungeonManager.Instance.CombatRandom.CalcPercent(probability) == false)
                    {
                        action = null;
                        continue;
                    }

                    // If no entry reaches this break, action ends up null, and the fallback below
                    // overwrites the locals left over from the last entry.
                    break;
                }
            }
            else
            {
                //강제 지정 스킬이 있으면, 그것으로
                //단발 스킬 사용이 끝난 상황에서 기존 pattern으로 이어서 가야 한다.
                //active list의 skill만 이동된다.
                for (int i = 0; i < _spec.activeSkill.Count; i++)
                {
                    // The forced index is looked up in the active list only to borrow its target
                    // pattern and condition. None of the first-turn, condition, cooldown or
                    // probability checks apply on this path.
                    actionIndex = _spec.activeSkill[i];
                    targetPattern = _spec.activeSkillTargetPattern[i];
                    patternCon = _spec.activeSkillCondition[i];
                    action = monster.GetAction((int) actionIndex);
                    if(actionIndex == forceIndex)
                        break;
                    else
                        action = null;
                }

                if (action == null)
                {
                    //패턴에서 강제 지정된 skill이 active skill list에 없을 경우.
                    actionIndex = (int) forceIndex;
                    // A forced index that is not in the active list is used as is, with aggro
                    // targeting and no condition.
                    action = monster.GetAction((int) actionIndex);
                    targetPattern = PatternType.Aggro;
                    patternCon = PatternConType.None;
                }
            }

            // Both a failed normal selection and a forced index with no matching action reach this
            // fallback. If action 0 is missing or cannot act, no action is produced.
            if (action == null)
            {
                // 맞는게 하나도 없을 경우 0번(평타) 스킬.
                action = monster.GetAction(0);
                actionIndex = 0;
                targetPattern = PatternType.Aggro;
                patternCon = PatternConType.None;
                if (action == null)
                {
                    return null;
                }
                if (action.CanAction() == false)
                {
                    return null;
                }
            }

            TargetType targetType = TargetType.Targeting;
            int targetIndex = -1;

            List<int> targets = new List<int>();
            // Fills targets with candidate unit indexes for the action. Only the Targeting type
            // chooses a target here. Any other type returns with targetIndex still -1.
            targetType = _owner.GetAvailableTargets(actionIndex, ref targets);
            if (targetType == TargetType.Targeting)
            {
                // 자기자신.
                if (targetPattern == PatternType.Self)
                {
                    targetIndex = monster.UnitIndex;
                }
                else
                {
                    if (targetPattern == PatternType.Aggro)
                    {
                        // 당시에 가장 어그로 높은 적.
                        if (monster.AggroList.Count <= 0)
                        {
                            DebugUtils.Assert(false);
                        }
                        // An empty aggro list only asserts, and a null AggroTarget yields no
                        // action.
                        IUnit target = monster.AggroTarget;
                        if (target == null)
                        {
                            return null;
                        }

                        // If the top-aggro unit is not a valid target, AggroList is walked in
                        // order and the first valid unit is taken. If none is valid, AggroTarget
                        // is kept even though it is not among the targets.
                        if (targets.Exists(x => x == target.UnitIndex) == false)
                        {
                            // 적중에 가장 어그로 높은 애를 찾는다.
                            foreach (UnitAggro aggro in monster.AggroList)
                            {
                                IUnit curTarget = aggro.Unit;
                                if (targets.Exists(x => x == curTarget.UnitIndex) == true)
                                {
                                    target = curTarget;
                                    break;
                                }
                            }
                        }
                        targetIndex = target.UnitIndex;
                    }
                    else if (targetPattern == PatternType.Random)
                    {
                        // 랜덤 하게 선택됨.
                        if (targets.Count <= 0)
                        {
                            DebugUtils.Assert(false);
                            return null;
                        }
                        // Range(0, targets.Count) picks a position in the candidate list, and the
                        // unit index stored there becomes the target.
                        int rIndex = DungeonManager.Instance.CombatRandom.Range(0, targets.Count);
                        targetIndex = targets[rIndex];
                    }
                    else if (targetPattern == PatternType.RandomButAggro)
                    {
                        // 랜덤 대상인데 가장 우선순위(어그로)가 높으면 대상 변경
                        if (targets.Count <= 0)
                        {
                            DebugUtils.Assert(false);
                            return null;
                        }

                        // The aggro target is removed from the candidates and a random one is
                        // picked from the rest. For example, targets [3, 5] with aggro target 3
                        // gives 5, while targets [3] gives 3. The break right after Remove stops
                        // the foreach from continuing over the changed list.
                        IUnit oldTarget = monster.AggroTarget;
                        if (oldTarget == null)
                        {
                            return null;
                        }

                        foreach (int target in targets)
                        {
                            if(oldTarget.UnitIndex == target)
                            {
                                // 랜덤 대상 리스트에서 어그로 우선순위(oldTarget)을 제외 한다.
                                targets.Remove(target);
                                break;
                            }
                        }

                        if (targets.Count > 0)
                        {
                            // 제외 했는데 타겟이 더 있을 경우 랜덤 함.
                            int rIndex = DungeonManager.Instance.CombatRandom.Range(0, targets.Count);
                            targetIndex = targets[rIndex];
                        }
                        else if (oldTarget != null)
                        {
                            // 제외 한 결과 타겟이 없을 경우에는 우선순위(oldTarget) 선택 됨.
                            targetIndex = oldTarget.UnitIndex;
                        }

                    }
                    else if (targetPattern == PatternType.LowestAggro)
                    {
                        // 어그로 수치 합산 해서 가장 어그로가 높은 대상
                        if (targets.Count <= 0)
                        {
                            DebugUtils.Assert(false);
                            return null;
                        }

                        // Every match overwrites targetIndex, so the valid target that appears
                        // latest in AggroList wins. If nothing matches, targetIndex stays -1.
                        for (int i = 0; i < monster.AggroList.Count; i++)
                        {
                            foreach (int target in targets)
                            {
                                if(target == monster.AggroList[i].Unit.UnitIndex )
                                {
                                    targetIndex = target;
                                }
                            }
                        }
                    }
                    else if (targetPattern == PatternType.LowestHP)
                    {
                        // 체력이 가장 낮은 놈
                        if (monster.AggroList.Count <= 0)
                        {
                            DebugUtils.Assert(false);
                            return null;
                        }
                        // Picks the lowest CurHP/MaxHP ratio among the targets, and the strict
                        // less-than keeps the first unit on ties. For example, 30/100 = 0.3
                        // against 50/200 = 0.25 picks the second unit. The guard above checks the
                        // aggro list, not the targets.
                        IUnit minUnit = null;
                        float minHpRate = 0f;
                        foreach (int target in targets)
                        {
                            IUnit unit = DungeonManager.Instance.GetUnit(target);
                            float hpRate = (float)unit.CurHP / (float)unit.MaxHP;
                            if (minUnit == null || hpRate < minHpRate)
                            {
                                minUnit = unit;
                                minHpRate = hpRate;
                            }
                        }
                        if (minUnit != null)
                        {
                            targetIndex = minUnit.UnitIndex;
                        }
                    }
                    else if (targetPattern == PatternType.TargetLink)
                    {
                        // 연관 성있는 몬스터 타겟.
                        foreach (Monster linkedMonster in DungeonManager.Instance.MonsterList)
                        {
                            // Takes the first living monster in MonsterList that the owner is
                            // linked to. If there is none, the owner targets itself.
                            if (linkedMonster.IsAlive() == false)
                            {
                                continue;
                            }
                            if (_owner.IsLinked(linkedMonster.GetCode()) == true)
                            {
                                targetIndex = linkedMonster.UnitIndex;
                                break;
                            }
                        }
                        if (targetIndex < 0)
                        {
                            // 연관 몬스터가 없으면 Self..
                            targetIndex = _owner.UnitIndex;
                        }
                    }
                    else if (targetPattern == PatternType.LinkedAggro)
                    {
                        // 연관 성있는 몬스터 어그로 타겟.
                        foreach (Monster linkedMonster in DungeonManager.Instance.MonsterList)
                        {
                            // Takes the aggro target of the first living linked monster that has
                            // one. If that unit is not a candidate, or none was found and
                            // targetIndex is -1, the first candidate is used. Only when there are
                            // no candidates and no linked aggro target does the owner's own aggro
                            // target apply.
                            if (linkedMonster.IsAlive() == false)
                            {
                                continue;
                            }
                            if (_owner.IsLinked(linkedMonster.GetCode()) == true && linkedMonster.AggroTarget != null)
                            {
                                targetIndex = linkedMonster.AggroTarget.UnitIndex;
                                break;
                            }
                        }
                        if(targets.Exists(x => x == targetIndex) == false && targets.Count > 0)
                        {
                            // 어그로 타겟이 대상에 없는 경우 첫 번째 대상
                            targetIndex = targets[0];
                        }
                        if (targetIndex < 0)
                        {
                            // 대상이 없으면 자신의 어그로 타겟...
                            IUnit target = _owner.AggroTarget;
                            if (target == null)
                            {
                                return null;
                            }
                            targetIndex = target.UnitIndex;
                        }
                    }
                }

            }
            else
            {
                //현재 Type에서는 Ally target 대상 없음.
                return new ActionInput(monster, actionIndex, targetIndex);
            }

            // 지정 선택 skill일 경우 대상이 지정
            return new ActionInput(monster, actionIndex, targetIndex);
        }


        /// <summary>
        /// Returns whether an active-skill entry's condition holds. For the two link conditions,
        /// unit is ignored and _owner is used.
        /// </summary>
        private bool CheckActionCondition(IUnit unit, PatternConType patternConType)
        {
            if (patternConType == PatternConType.None)
            {
                return true;
            }
            else if (patternConType == PatternConType.LiveAlone)
            {
                // 몬스터 그룹 전원 사망
                foreach (Monster linkedMonster in DungeonManager.Instance.MonsterList)
                {
                    // LiveAlone fails as soon as any other living monster linked to the owner
                    // exists.
                    if (linkedMonster != null
                        && linkedMonster != _owner
                        && _owner.IsLinked(linkedMonster.GetCode()) == true)
                    {
                        if (linkedMonster.IsAlive() == true)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else if (patternConType == PatternConType.HpLow)
            {
                //HP가 0.5 이하일 경우
                float CurHPRate = (float)unit.CurHP / (float)unit.MaxHP;
                // For example, 40/100 = 0.4 passes, while 60/100 = 0.6 fails.
                if (CurHPRate <= 0.5)
                {
                    return true;
                }
                return false;
            }
            else if (patternConType == PatternConType.LiveLink)
            {
                foreach (Monster linkedMonster in DungeonManager.Instance.MonsterList)
                {
                    // LiveLink passes when at least one living monster in the list is linked to
                    // the owner.
                    if (linkedMonster != null
                        && linkedMonster.IsAlive() == true
                        && _owner.IsLinked(linkedMonster.GetCode()) == true)
                    {
                        // 예외 체크 return false가 되도록 
                        return true;
                    }
                }
                return false;
            }
            // Any other condition type passes.
            return true;
        }

        public virtual void OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            _eventManager.OnEvent(eventType, eventParam, logNode);
        }

        /// <summary>
        /// Records the later of the owner's turn and the dungeon turn. For example, owner turn 7
        /// and dungeon turn 5 gives a start of 7.
        /// </summary>
        public void OnActivePatternPhase()
        {
            if (_owner.CurTurn > DungeonManager.Instance.CurTurn)
            {
                _startTurn = _owner.CurTurn;
            }
            else
            {
                _startTurn = DungeonManager.Instance.CurTurn;
            }
        }

        /// <summary>
        /// Returns whether the skill's action index appears in this phase's active or passive list.
        /// Which list is checked follows the skill's activate type, and any other type returns
        /// false.
        /// </summary>
        public bool IsActive(Skill skill)
        {
            if(skill.ActivateType == ActionActivateType.Active)
            {
                foreach (int actionIndex in _spec.activeSkill)
                {
                    if (skill.ActionIndex == actionIndex)
                        return true;
                }
            }
            else if(skill.ActivateType == ActionActivateType.Passive)
            {
                foreach (int actionIndex in _spec.passiveSkill)
                {
                    if (skill.ActionIndex == actionIndex)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After this call, _owner and _eventManager are null, so GetNextAction and OnEvent must
        /// not be called. The null check means the event manager is torn down at most once.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            _owner = null;
            if (_eventManager != null)
            {
                _eventManager.OnDestroy();
                _eventManager = null;
            }
        }
    }
}
