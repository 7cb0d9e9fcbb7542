/*
 * Drives the combat turn-order strip, a fixed list of slot units that are claimed by unit id and
 * each hold a portrait or the turn marker plus an order. Start records each slot portrait's local
 * position as the on-screen position for that order index, and Clear is ignored until Start has
 * run. Callers set orders through SetCombatOrderPortrait and SetCombatOrderTurn, then call
 * Invalidate. Its coroutine waits for acting units to allow it, moves each to the position of its
 * new order and clears slots that no longer act.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Corgi.UI;

namespace Corgi.UI
{
/// <summary>
/// 전투순서 리스트
/// </summary>
public class CombatOrderList : MonoBehaviour
{    
    private const float TIME_MOVE_PORTRAIT = 0.5f;
    /// <summary>
    /// Fixed id that lets the turn marker occupy one slot like a unit and be found again by id.
    /// </summary>
    private const string TURN_INDICATOR_ID = "TURN_INDICATOR_ID";

    /// <summary>
    /// 첫번째 유닛 위치 표시
    /// </summary>
    public UISprite firstUnitIndicator;
    public List<CombatOrderUnit> combatOrderUnitList = new List<CombatOrderUnit>();

    private int positionMoveCount = 0;
    private bool _isStartDone = false;
    /// <summary>
    /// Local positions indexed by order, filled once in Start from the slot portraits.
    /// </summary>
    private List<Vector3> positionList = new List<Vector3>();

    private void Start()
    {
        _isStartDone = true;

        for(int i = 0; i < combatOrderUnitList.Count; ++i)
        {
            UnitPortraitSprite portrait = GetUnitPortrait(i);

            if(portrait != null)
            {
                // Slots without a portrait add no entry, so later positions shift down one index.
                positionList.Add(portrait.transform.localPosition);
            }
        }

        Clear();
    }

    public void Clear()
    {
        if(_isStartDone == false)
        {
            return;
        }

        if (firstUnitIndicator != null)
        {
            firstUnitIndicator.alpha = 0f;
        }

        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            if (unit != null)
            {
                unit.Clear();
            }
        }
    }

    public CombatOrderUnit GetEmptyCombatOrderUnit()
    {
        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            // A null Id marks a free slot.
            if (unit != null && unit.Id == null)
            {
                return unit;
            }
        }
		
        return null;
    }

    public CombatOrderUnit GetCombatOrderUnitById(string id)
    {
        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            if (unit != null && unit.Id == id)
            {
                return unit;
            }
        }

        return null;
    }

    public CombatOrderUnit GetCombatOrderUnit(int index)
    {   
        if (index >= combatOrderUnitList.Count)
        {
            return null;
        }
        
        return combatOrderUnitList[index];
    }

    public CombatOrderPortrait GetUnitPortraitById(string id)
    {
        CombatOrderUnit unit = GetCombatOrderUnitById(id);

        return unit == null ? null : unit.CombatOrderPortrait;
    }

    public CombatOrderPortrait GetUnitPortrait(int index)
    {
        CombatOrderUnit unit = GetCombatOrderUnit(index);

        return unit == null ? null : unit.CombatOrderPortrait;
    }

    public void SetCombatOrderPortrait(string id, int order, string portraitName, UnitType unitType, bool turnOver, bool isFriend, bool canAction)
    {   
        // Orders up to the slot count are accepted. For example, with 6 slots orders 0 through 6
        // pass and 7 is ignored.
        if (order >= combatOrderUnitList.Count + 1)
        {
            return;
        }

        if (order == 0 && firstUnitIndicator != null)
        {
            firstUnitIndicator.alpha = 1f;
        }

        // 이미 등록되어 있는 ID인 경우
        CombatOrderUnit unit = GetCombatOrderUnitById(id);

        if (unit == null)
        {
            // A new id takes the first free slot, and when all slots are taken the call is
            // silently dropped.
            unit = GetEmptyCombatOrderUnit();

            if (unit != null)
            {
                unit.Set(id, order);                
                unit.SetCombatOrderPortrait(portraitName, unitType, turnOver, isFriend, canAction);
            }
        }
        else
        {
            unit.Order = order;                        
            unit.SetCombatOrderPortrait(portraitName, unitType, turnOver, isFriend, canAction);            
        }
    }

    public void SetCombatOrderTurn(int order, int turn)
    {
        if (order >= combatOrderUnitList.Count + 1)
        {
            return;
        }

        if (order == 0 && firstUnitIndicator != null)
        {
            firstUnitIndicator.alpha = 1f;
        }

        // 이미 등록되어 있는 ID인 경우
        CombatOrderUnit unit = GetCombatOrderUnitById(TURN_INDICATOR_ID);

        if (unit == null)
        {
            unit = GetEmptyCombatOrderUnit();

            if (unit != null)
            {
                unit.Set(TURN_INDICATOR_ID, order);                
                unit.SetCombatOrderTurn(turn);
            }
        }
        else
        {
            unit.Order = order;
            unit.SetCombatOrderTurn(turn);
        }
    }

    public bool ShowDeadEffect(string id)
    {
        CombatOrderUnit unit = GetCombatOrderUnitById(id);

        // Returns true only the first time for a living unit, so the effect is not replayed on a
        // unit already marked dead.
        if (unit != null && unit.IsDead == false)
        {
            unit.ShowDeadEffect();
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Returns the highest previous order among acting, non-turn units that moved to an earlier
    /// order, or 0 if there are none. For example, a unit going from 4 to 1 gives 4.
    /// </summary>
    private int GetMaxOrderMovingFoward()
    {
        int maxOrder = 0;

        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            if (unit != null && unit.Action && unit.PreviousOrder > unit.Order && unit.IsTurnUnit == false)
            {
                maxOrder = Math.Max(maxOrder, unit.PreviousOrder);
            }
        }

        return maxOrder;
    }

    public void Invalidate()
    {
        // Stopping by name first keeps only one invalidation running. StartCoroutine is skipped
        // while the object is inactive in the hierarchy because Unity cannot run coroutines there.
        StopCoroutine("InvalidateCoroutine");

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("InvalidateCoroutine");
        }
    }

    private IEnumerator InvalidateCoroutine()
    {

        bool canInvalidateNow;

        // wait until move to first portrait complete
        do
        {
            canInvalidateNow = true;
            foreach (CombatOrderUnit unit in combatOrderUnitList)
            {
                if (unit != null && unit.Action == true)
                {
                    canInvalidateNow = canInvalidateNow && unit.CanInvalidate;
                }
            }
            // Yields at least one frame even when every acting unit is ready.
            yield return 0;
        } while (canInvalidateNow == false);

        int activeCount = 0;
        int slideDownCount = 0;
        bool hasChange = false;
        int maxOrderMovingFoward = GetMaxOrderMovingFoward(); ;

        // check order is changed and calculate parameters
        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            if (unit != null && unit.Action == true)
            {
                ++activeCount;

                if (unit.IsOrderChanged())
                {
                    hasChange = true;
                }				

                // move currnet up or move skipped down order
                if (unit.Order > unit.PreviousOrder || (unit.Order == unit.PreviousOrder && unit.PreviousOrder < maxOrderMovingFoward))
                {
                    ++slideDownCount;
                }
            }
        }

        // return when there is no change
        if (hasChange == false && activeCount > 0)
        {            
            // Without an order change nothing moves, and inactive units are not cleared while any unit is active.
            yield break;
        }

        int slideDownIndex = -1;

        // set & move to the new position
        foreach (CombatOrderUnit unit in combatOrderUnitList)
        {
            if (unit != null)
            {
                if (unit.Action == false)
                {
                    unit.Clear();
                }
                else
                {
                    // A unit whose order has no recorded position is left where it is.
                    if (positionList.Count > unit.Order)
                    {
                        Vector3 targetPosition = positionList[unit.Order];

                        // move currnet to down or move skipped to down or move skipped to first, slide down order
                        bool slideDown = (unit.Order > unit.PreviousOrder || (unit.Order == unit.PreviousOrder && unit.PreviousOrder <= maxOrderMovingFoward));

                        if (slideDown)
                        {
                            // Sliding units get slideDownIndex values 0, 1, 2 and so on in list
                            // order.
                            ++slideDownIndex;
                        }

                        unit.Move(targetPosition, slideDownIndex, slideDownCount, slideDown, CheckMoveCount);
                    }
                }
            }
        }

        // all is inactive
        if (activeCount == 0)
        {
            // With no acting units, every slot is cleared and the first-unit indicator is hidden.
            Clear();
        }
    }

    /// <summary>
    /// Handed to each Move call. It decrements the shared counter and logs once it reaches zero.
    /// </summary>
    public void CheckMoveCount()
    {
        --positionMoveCount;

        if (positionMoveCount == 0)
        {
            UnityEngine.Debug.LogWarning("Portrait Move Complete!!");
        }
    }

    /// <summary>
    /// 이쪽 차례 초상화 Indicator를 보여준다.
    /// </summary>
    public void ShowTurnIndicator(string id, bool visible)
    {
        // Unknown ids are ignored.
        CombatOrderPortrait unit = GetUnitPortraitById(id);

        if (unit != null)
        {
            unit.ShowTurnIndicator(visible);
        }
    }
    
    void test()
    {
    }
}
}
