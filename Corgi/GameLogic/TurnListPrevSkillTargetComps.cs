/*
 * Provides two skill target components that pick targets from the dungeon's turn list based on the
 * skill owner. One takes units of a different UnitType and the other takes units of the owner's
 * UnitType. Each finds the owner's entry by UnitIndex, then walks the whole list from the last
 * entry back to the first. It skips the owner's own slot and any unit whose CurTurn is not above
 * the dungeon's CurTurn. When isTargetAll is off, only the first match found from the end is
 * added; when it is on, every match is added. If the owner is not in the list, nothing is added,
 * and both methods return true either way.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class TurnListPrevEnemySkillTargetComp : SkillTargetComp
    {
        private bool _isTargetAll = false;
        
        public TurnListPrevEnemySkillTargetComp(bool isTargetAll)
        {
            _isTargetAll = isTargetAll;
        }
        
        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            bool isTargetAll = _isTargetAll;
            for (int ti = 0; ti < Singleton<DungeonManager>.Instance.TurnList.Count; ++ti)
            {
                IUnit turnUnit = Singleton<DungeonManager>.Instance.TurnList[ti];
                if (turnUnit.UnitIndex == skillComp.Owner.UnitIndex)
                {
                    // The scan starts at the last index, not at ti - 1, so entries after the owner
                    // are checked too. For example, with four entries and the owner at index 1,
                    // the order is 3, 2, 0.
                    int prevTurn = Singleton<DungeonManager>.Instance.TurnList.Count - 1;
                    for (int pi = prevTurn; pi >= 0; --pi)
                    {
                        if (ti == pi) continue;

                        IUnit prevUnit = Singleton<DungeonManager>.Instance.TurnList[pi];
                        if (prevUnit.UnitType == skillComp.Owner.UnitType) continue;
                        if (prevUnit.CurTurn <= Singleton<DungeonManager>.Instance.CurTurn) continue;

                        AddTarget(skillComp, prevUnit, targetList);
                        if (isTargetAll == false) break;
                    }
                    // Stops the outer loop once the owner's entry has been handled, so any later
                    // entry with the same UnitIndex is not scanned again.
                    break;
                }
            }
            return true;
        }
    }

    [Serializable]
    public class TurnListPrevFriendSkillTargetComp : SkillTargetComp
    {
        private bool _isTargetAll = false;
        
        public TurnListPrevFriendSkillTargetComp(bool isTargetAll)
        {
            _isTargetAll = isTargetAll;
        }
        
        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            bool isTargetAll = _isTargetAll;
            for (int ti = 0; ti < Singleton<DungeonManager>.Instance.TurnList.Count; ++ti)
            {
                IUnit turnUnit = Singleton<DungeonManager>.Instance.TurnList[ti];
                if (turnUnit.UnitIndex == skillComp.Owner.UnitIndex)
                {
                    int prevTurn = Singleton<DungeonManager>.Instance.TurnList.Count - 1;
                    for (int pi = prevTurn; pi >= 0; --pi)
                    {
                        if (ti == pi) continue;

                        IUnit prevUnit = Singleton<DungeonManager>.Instance.TurnList[pi];
                        // Same as the enemy variant except for this test, which keeps only units
                        // of the owner's own UnitType.
                        if (prevUnit.UnitType != skillComp.Owner.UnitType) continue;
                        if (prevUnit.CurTurn <= Singleton<DungeonManager>.Instance.CurTurn) continue;

                        AddTarget(skillComp, prevUnit, targetList);
                        if (isTargetAll == false) break;
                    }
                    break;
                }
            }
            return true;
        }
    }
}
