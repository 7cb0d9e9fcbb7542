/*
 * Copies the passive components of continuous skills aimed at the target and lends the owner half
 * of their stat and enhance effects for a limited number of turns. On enter it walks the skill
 * components of the grandparent continuous log node and skips those with no target components or
 * with any self target. For each remaining component it builds a skill instance on the target and
 * stores that instance's passives, keyed by Code, with this instance's Duration. Each finished
 * turn counts every duration down by one. Entries are never removed, so the stat and enhance
 * queries skip those at zero or below.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ClonePassiveTargetSkillPassiveComp : PassiveSkillComp
    {
        /// <summary>
        /// Cloned passives, at most one per Code.
        /// </summary>
        private List<PassiveSkillComp> _clonedPassiveCompList = new List<PassiveSkillComp>();
        /// <summary>
        /// Remaining turns per cloned passive Code. Every code in the list has an entry here, so
        /// the indexer lookups below find their key.
        /// </summary>
        private Dictionary<long, long> _clonedPassiveDurations = new Dictionary<long, long>();

        public ClonePassiveTargetSkillPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, OnEnter);
            _eventManager.Register(CombatEventType.OnFinishTurn, OnFinishTurn);
        }

        public override bool GetStatValue(UnitStat unitStat, ref int absValue, ref float percentValue)
        {
            if (unitStat == null)
                return false;

            // Cloned values are totalled separately so that only they are halved, not whatever the
            // caller passed in.
            int tAbsValue = 0;
            float tPercentValue = 0.0f;

            for (int i = 0; i < _clonedPassiveCompList.Count; ++i)
            {
                PassiveSkillComp passiveComp = _clonedPassiveCompList[i];
                if (passiveComp == null)
                    continue;
                // Expired clones, at zero turns or below, contribute nothing.
                if(_clonedPassiveDurations[passiveComp.Code]<=0)
                    continue;
                // Only Stat passives that are StatPassiveComp instances add stat values; other
                // kinds are ignored here.
                if(passiveComp.PassiveType == PassiveEffectType.Stat)
                {
                    StatPassiveComp statComp = passiveComp as StatPassiveComp;
                    if(statComp != null)
                    statComp.GetStatValue(unitStat, ref tAbsValue, ref tPercentValue);
                    continue;
                }
            }

            // Half of each total is added, with the flat part truncated toward zero by the int
            // cast, so a total of 15 adds 7.
            absValue += (int)(tAbsValue * 0.5f);
            percentValue += (tPercentValue * 0.5f);

            return true;
        }

        /// <summary>
        /// Post values are halved the same way, with the same expiry and Stat filter.
        /// </summary>
        public override bool GetStatPostValue(UnitStat unitStat, ref int absValue)
        {
            int tAbsValue = 0;

            foreach (PassiveSkillComp passiveComp in _clonedPassiveCompList)
            {
                if (_clonedPassiveDurations[passiveComp.Code] <= 0)
                    continue;
                if (passiveComp.PassiveType == PassiveEffectType.Stat)
                {
                    StatPassiveComp statComp = passiveComp as StatPassiveComp;
                    if (statComp != null)
                        statComp.GetStatPostValue(unitStat, ref tAbsValue);
                    continue;
                }
            }

            absValue += (int)(tAbsValue*0.5f);

            return true;
        }

        /// <summary>
        /// Unlike the stat queries, this one skips Stat passives, and every other live clone adds
        /// its enhance values.
        /// </summary>
        public override bool GetEnhanceValue(EnhanceType enhanceType, ref float absValue, ref float percentPlus, ref float percentMinus)
        {
            float tAbsValue = 0.0f;
            float tPercentPlus = 0.0f;
            float tPercentMinus = 0.0f;

            foreach (PassiveSkillComp passiveComp in _clonedPassiveCompList)
            {
                if (_clonedPassiveDurations[passiveComp.Code] <= 0)
                    continue;

                if (passiveComp.PassiveType == PassiveEffectType.Stat)
                    continue;

                passiveComp.GetEnhanceValue(enhanceType, ref tAbsValue, ref tPercentPlus, ref tPercentMinus);
            }

            // Example: cloned totals of 10 flat and 0.4 plus add 5 and 0.2 to the caller's values.
            tAbsValue *= 0.5f;
            tPercentPlus *= 0.5f;
            tPercentMinus *= 0.5f;

            absValue += tAbsValue;
            percentPlus += tPercentPlus;
            percentMinus += tPercentMinus;

            // The base class result, computed on the already updated totals, decides the return
            // value.
            return base.GetEnhanceValue(enhanceType, ref absValue, ref percentPlus, ref percentMinus);
        }

        /// <summary>
        /// Linear search by Code; true means a clone with that Code is already held.
        /// </summary>
        private bool CheckClonedPassive(PassiveSkillComp addPassiveComp)
        {
            foreach (PassiveSkillComp passiveComp in _clonedPassiveCompList)
            {
                if(passiveComp.Code == addPassiveComp.Code)
                {
                    return true;
                }
            }

            return false;
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // The log node two levels up must be a continuous skill component node; otherwise the
            // enter is ignored.
            ContinuousSkillCompLogNode continuousLogNode = logNode.Parent.Parent as ContinuousSkillCompLogNode;
            if (continuousLogNode == null)
                return false;

            SkillActive skillActive = continuousLogNode.SkillActor as SkillActive;
            if(skillActive != null)
            {
                foreach (ISkillComp it in skillActive.SkillCompList)
                {
                    ContinuousSkillComp continuousComp = it as ContinuousSkillComp;
                    if (continuousComp == null)
                        continue;
                    List<SkillTargetComp> targetComps = continuousComp.GetSkillTargetCompList();
                    if (targetComps.Count == 0)
                        continue;
                    // A continuous component with any self target is not cloned.
                    bool isSelfTarget = false;
                    foreach(SkillTargetComp itor in targetComps)
                    {
                        if (itor is SelfSkillTargetComp)
                        {
                            isSelfTarget = true;
                            break;
                        }
                    }
                    if (isSelfTarget)
                        continue;

                    // The instance is built for this instance's target, and its passives are what
                    // get cloned.
                    SkillInst skillInst = continuousComp.CreateSkillInst(_skillInst.Target);

                    foreach(PassiveSkillComp addPassiveComp in skillInst.PassiveList)
                    {
                        // A known Code only refreshes its duration to this instance's Duration,
                        // and the component already held is kept.
                        if(CheckClonedPassive(addPassiveComp))
                        {
                            _clonedPassiveDurations[addPassiveComp.Code] = _skillInst.Duration;
                        }
                        else
                        {
                            _clonedPassiveCompList.Add(addPassiveComp);

                            // Add throws on an existing key, so the key is checked before adding.
                            if(_clonedPassiveDurations.ContainsKey(addPassiveComp.Code))
                            {
                                _clonedPassiveDurations[addPassiveComp.Code] = _skillInst.Duration;
                            }
                            else
                            {
                                _clonedPassiveDurations.Add(addPassiveComp.Code, _skillInst.Duration);
                            }
                        }
                        // A log entry is added for every passive seen, whether refreshed or new.
                        PassiveSkillCompLogNode log = new PassiveSkillCompLogNode(DungeonLogType.ClonePassiveSkill, addPassiveComp, _skillInst.Target);
                        logNode.AddResult(log);
                    }
                }
            }

            return false;
        }

        private bool OnFinishTurn(IEventParam eventParam, CombatLogNode logNode)
        {
            // The keys are copied first so the values can be changed without altering the
            // dictionary while its keys are enumerated.
            List<long> codeList = new List<long>(_clonedPassiveDurations.Keys);
            foreach (long it in codeList)
            {
                // Counts go below zero and stay in the dictionary; only an enter that clones the
                // same Code refreshes them.
                _clonedPassiveDurations[it]--;
            }

            return false;
        }
    }
}
