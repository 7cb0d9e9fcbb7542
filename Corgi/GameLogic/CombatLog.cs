/*
 * Declares two combat-side contracts. The first is the set of UI callbacks a combat presenter
 * implements to show HP changes, log events, floating text, skill effects and tween completion.
 * The second is an event hook that returns a bool for each combat event it receives with its log
 * node.
 */
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public interface ICombatUIInterface
    {
        void UpdateUnitHP(int targetIndex, DungeonLogType logType, int amount, float nodeDelay);
        void OnUnitCombatLogEvent(int targetIndex, DungeonLogType logType, float nodeDelay);
        void OnGuildRaidActionLogEvent(DungeonLogType logType, long characterCode, string userId, string nickname, float nodeDelay);
        /// <summary>
        /// nodeDelay is passed by ref, so an implementation can push the running delay forward for
        /// later nodes of the same log; finalAmount defaults to 0 when omitted.
        /// </summary>
        void ShowSCT(List<SpecSkillEffectObjectInfo> effectList, int casterIndex, int targetIndex, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount = 0);
        /// <summary>
        /// Returns a float and also updates nodeDelay by ref; filterTypes is a params array, so
        /// callers may pass no filter at all.
        /// </summary>
        float ShowSkillEffect(List<SpecSkillEffectObjectInfo> effectObjectInfo, int casterIndex, int targetIndex, ref float nodeDelay, params EffectType[] filterTypes);
        float ShowSkillEffect(SpecSkillEffectObjectInfo effectObjectInfo, int casterIndex, int targetIndex, ref float nodeDelay, params EffectType[] filterTypes);
        void OnCompleteTween(float nodeDelay, int unitIndex, StatusEffectCode effectCode, IUnit owner);
        void SetOneLineExplanation(CombatLogNode logNode, float delay);        
        void AddLog(string logText);
    }

    public interface ICorgiEvent
    {
        bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode);
    }
}
