/*
 * Picks one unit when the passive enters, holds it in _target, and steers actions toward it.
 * OnEnter chooses that unit by the hold target type read from param0, then moves each of the
 * component's status effects from the previously held unit to the new one. OnExit, also registered
 * for duration over, cancels those effects on the held unit. GetAvailableTarget reads the same
 * _target and replaces an action's target list with that single unit. It does so only while the
 * unit is alive, not a friend of the caster, and the action type matches the optional filter from
 * param1.
 */
namespace Corgi.GameLogic
{
    using System.Collections.Generic;

    [System.Serializable]
    public class HoldTargetPassiveComp : PassiveSkillComp
    {
        #region field
        /// <summary>
        /// Set from param0 in Load; selects the selection rule in OnEnter.
        /// </summary>
        protected HoldTargetType _holdTargetType;
        /// <summary>
        /// None means GetAvailableTarget accepts any action type; it stays None when param1 is
        /// null.
        /// </summary>
        private ActionType _actionType = ActionType.None;

        /// <summary>
        /// 대상
        /// </summary>
        protected IUnit _target = null;
        #endregion


        #region public function
        public HoldTargetPassiveComp(IUnit caster, SkillInst skillInst) : base(caster, skillInst)
        {
        }

        public HoldTargetType HoldTargetType
        {
            get
            {
                return _holdTargetType;
            }
        }

        /// <summary>
        /// OnDurationOver is routed to OnExit as well, so both expiry and exit cancel the held
        /// unit's status effects.
        /// </summary>
        protected override void InitGameObject()
        {
            base.InitGameObject();
            _eventManager.Register(CombatEventType.OnEnter, OnEnter);
            _eventManager.Register(CombatEventType.OnExit, OnExit);
            _eventManager.Register(CombatEventType.OnDurationOver, OnExit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            _holdTargetType = (HoldTargetType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(HoldTargetType), _spec.param0);
            if(_spec.param1 != null)
            {
                _actionType = (ActionType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(ActionType), _spec.param1);
            }

            return true;
        }
        #endregion


        #region private function
        /// <summary>
        /// Always returns false. An early false return leaves _target unchanged and moves no
        /// effects. A rule that finds no candidate also keeps the previous _target, and the effect
        /// step below then cancels and reapplies on that same unit.
        /// </summary>
        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // Captured before any rule runs, so the effect step can cancel effects on the previous
            // holder once _target changes.
            var oldTarget = _target;
            if (_holdTargetType == HoldTargetType.Target)
            {
                // Holds the unit at the TargetIndex of the parent action's input; fails when the
                // parent log node is not an ActionLogNode or has no input.
                ActionLogNode actionLogNode = (logNode.Parent as ActionLogNode);
                if (actionLogNode == null)
                {
                    return false;
                }

                var actionInput = actionLogNode.ActionInput;
                if (actionInput == null)
                {
                    return false;
                }

                IUnit killer = DungeonManager.Instance.GetUnit(actionInput.TargetIndex);
                if (killer == null)
                {
                    return false;
                }

                _target = killer;
            }
            else if (_holdTargetType == HoldTargetType.DamagedTarget)
            {
                if (logNode.Parent == null)
                {
                    return false;
                }

                // Holds the caster of the damage component logged two levels up; fails when that
                // grandparent is not a DamageSkillCompLogNode.
                DamageSkillCompLogNode compLogNode = (logNode.Parent.Parent as DamageSkillCompLogNode);
                if (compLogNode == null)
                {
                    return false;
                }

                _target = compLogNode.SkillComp.Caster;
            }
            else if(_holdTargetType == HoldTargetType.RandomEnemy)
            {
                // A monster owner draws from the living characters, and an owner of any other type
                // draws from the living monsters.
                List<IUnit> availableAll = new List<IUnit>();

                // Only living units are drawn: GetAvailableTarget refuses a dead held target.
                if(Owner.UnitType == UnitType.Monster)
                {
                    foreach(var target in DungeonManager.Instance.CharList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        availableAll.Add(target);
                    }
                }
                else
                {
                    foreach (var target in DungeonManager.Instance.MonsterList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        availableAll.Add(target);
                    }
                }

                if (availableAll.Count > 0)
                {
                    int randIndex = DungeonManager.Instance.CombatRandom.Range(0, availableAll.Count);
                    _target = availableAll[randIndex];
                }
            }
            else if(_holdTargetType == HoldTargetType.LowestAggro)
            {
                // Walks AggroList from its last entry and holds the first living, non-null unit
                // found; if there is none, _target keeps its previous value.
                for (int i = Owner.AggroList.Count - 1; i >= 0; --i)
                {
                    UnitAggro aggro = Owner.AggroList[i];
                    IUnit unit = aggro.Unit;

                    if (unit == null || !unit.IsAlive())
                    {
                        continue;
                    }

                    _target = unit;
                    break;
                }
            }
            else if(_holdTargetType == HoldTargetType.Caster)
            {
                // Holds the caster of Actor; fails if Actor is null.
                if(Actor == null)
                {
                    return false;
                }

                _target = Actor.Caster;
            }
            else if(_holdTargetType == HoldTargetType.LinkedTarget)
            {
                // Only monster owners use this rule. It holds the first living monster in
                // MonsterList whose code the caster monster reports as linked.
                if(Owner.UnitType != UnitType.Monster)
                {
                    return false;
                }

                Monster monster = Actor.Caster as Monster;
                Monster linkTarget = null;

                foreach (var unit in DungeonManager.Instance.MonsterList)
                {
                    if (!unit.IsAlive())
                    {
                        continue;
                    }

                    if (monster.IsLinked(unit.GetCode()))
                    {
                        linkTarget = unit;
                        break;
                    }
                }
                if (linkTarget != null)
                {
                    _target = linkTarget;
                }
            }
            else if(_holdTargetType == HoldTargetType.HighestHP)
            {
                // Candidates come from the owner's own side: living monsters for a monster owner,
                // living characters for a character owner, and none otherwise. The unit with the
                // highest CurHP / MaxHP ratio wins, and the strict comparison keeps the earlier
                // unit on a tie. For example, 300/1000 = 0.3 loses to 50/100 = 0.5.
                IUnit worstTarget = null;
                List<IUnit> targets = new List<IUnit>();

                if (Owner.UnitType == UnitType.Monster)
                {
                    foreach (var target in DungeonManager.Instance.MonsterList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        targets.Add(target);
                    }
                }
                else if(Owner.UnitType == UnitType.Character)
                {
                    foreach(var target in DungeonManager.Instance.CharList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        targets.Add(target);
                    }
                }

                if (targets.Count > 0)
                {
                    foreach (var unit in targets)
                    {
                        if (worstTarget == null)
                        {
                            worstTarget = unit;
                        }
                        else
                        {
                            float prevHpRatio = (float)worstTarget.CurHP / worstTarget.MaxHP;
                            float curHpRatio = (float)unit.CurHP / unit.MaxHP;

                            if(curHpRatio > prevHpRatio)
                            {
                                worstTarget = unit;
                            }
                        }
                    }
                }
                if (worstTarget != null)
                {
                    _target = worstTarget;
                }
            }
            else if (_holdTargetType == HoldTargetType.LowestHP)
            {
                // Same candidates as HighestHP, but the lowest ratio wins, again keeping the
                // earlier unit on a tie. For example, 80/100 = 0.8 loses to 200/1000 = 0.2.
                IUnit worstTarget = null;
                List<IUnit> targets = new List<IUnit>();

                if (Owner.UnitType == UnitType.Monster)
                {
                    foreach (var target in DungeonManager.Instance.MonsterList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        targets.Add(target);
                    }
                }
                else if (Owner.UnitType == UnitType.Character)
                {
                    foreach (var target in DungeonManager.Instance.CharList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        targets.Add(target);
                    }
                }

                if (targets.Count > 0)
                {
                    foreach (var unit in targets)
                    {
                        if (worstTarget == null)
                        {
                            worstTarget = unit;
                        }
                        else
                        {
                            float prevHpRatio = (float)worstTarget.CurHP / worstTarget.MaxHP;
                            float curHpRatio = (float)unit.CurHP / unit.MaxHP;

                            if (curHpRatio < prevHpRatio)
                            {
                                worstTarget = unit;
                            }
                        }
                    }
                }

                if (worstTarget != null)
                {
                    _target = worstTarget;
                }
            }
            else if (_holdTargetType == HoldTargetType.RandomFriend)
            {
                // Draws from the owner's own side. Unlike the HP rules, an owner of any
                // non-monster type uses CharList here.
                List<IUnit> availableAll = new List<IUnit>();

                if (Owner.UnitType == UnitType.Monster)
                {
                    foreach (var target in DungeonManager.Instance.MonsterList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        availableAll.Add(target);
                    }
                }
                else
                {
                    foreach (var target in DungeonManager.Instance.CharList)
                    {
                        if (!target.IsAlive())
                        {
                            continue;
                        }
                        availableAll.Add(target);
                    }
                }

                if (availableAll.Count > 0)
                {
                    int randIndex = DungeonManager.Instance.CombatRandom.Range(0, availableAll.Count);
                    _target = availableAll[randIndex];
                }
            }
            else if(_holdTargetType == HoldTargetType.Self)
            {
                _target = Owner;
            }

            // Only effects of EffectType.Status are moved. When the old and new holders are the
            // same unit, each effect is cancelled and then applied again on it.
            if (_target != null)
            {
                foreach (var effect in EffectList)
                {
                    if (effect == null || effect.EffectType != EffectType.Status)
                    {
                        continue;
                    }
                    if(oldTarget != null)
                    {
                        oldTarget.CancelStatusEffect(effect.Code);
                    }
                    _target.ApplyStatusEffect(effect.Code);
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels the status effects on the held unit but leaves _target set, so
        /// GetAvailableTarget can still return that unit afterwards while it passes its other
        /// checks.
        /// </summary>
        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            if(_target != null)
            {
                foreach (var effect in EffectList)
                {
                    if (effect == null || effect.EffectType != EffectType.Status)
                    {
                        continue;
                    }
                    _target.CancelStatusEffect(effect.Code);
                }
            }

            return false;
        }

        /// <summary>
        /// Each refusal returns false and leaves targetList untouched. On success it replaces the
        /// whole list with the held unit's index and returns true. The refusals are: no held unit
        /// or no action, the unit is a friend of the caster, the unit is dead, or the action type
        /// does not match a non-None filter.
        /// </summary>
        public override bool GetAvailableTarget(IAction action, IUnit caster, ref List<int> targetList)
        {
            if(_target == null || action == null)
            {
                return false;
            }

            if (_target.IsFriend(caster))
            {
                return false;
            }

            if(!_target.IsAlive())
            {
                return false;
            }

            if(_actionType != ActionType.None && _actionType != action.ActionType)
            {
                return false;
            }
            targetList.Clear();
            targetList.Add(_target.UnitIndex);
            return true;
        }
        #endregion
    }
}
