/*
 * Tracks one slot in the combat turn-order strip: the id it shows, its current and previous order
 * index, and the portrait it drives. Set assigns an id and order and raises the Action flag. Move
 * then tweens the portrait to a target position, copies order into previous order and lowers the
 * flag, so IsOrderChanged and IsMovingBack compare the values from before and after that pair of
 * calls. The first Move after Clear snaps the portrait into place instead of animating it.
 * SetCombatOrderPortrait and SetCombatOrderTurn choose between a unit portrait and a turn-number
 * marker, and that choice changes how Move animates.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
namespace Corgi.UI
{
    using System;
    using UnityEngine;

    [Serializable]
    public class CombatOrderUnit
    {
        /// <summary>
        /// Duration in seconds of the single straight tween, and of the sideways leg of the
        /// slide-down path.
        /// </summary>
        private const float UNIT_MOVE_TIME = 0.3f;
        [SerializeField]
        private CombatOrderPortrait _combatOrderPortrait;
        private int _order;
        private int _previousOrder;
        private string _id;
        /// <summary>
        /// Pending-change flag: raised by the Order setter and ShowDeadEffect, lowered by Move and
        /// Clear.
        /// </summary>
        private bool _action;
        /// <summary>
        /// Stays false until the first Move after construction or Clear, and that Move places the
        /// portrait directly instead of tweening.
        /// </summary>
        private bool _init;
        private bool _isTurnUnit;

        public CombatOrderPortrait CombatOrderPortrait { get { return _combatOrderPortrait; } }
        public string Id { get { return _id; } }
        /// <summary>
        /// The setter raises the Action flag even when the new value equals the old one.
        /// </summary>
        public int Order { get { return _order; } set { _order = value; _action = true; } }
        public int PreviousOrder { get { return _previousOrder; } }
        public bool Action { get { return _action; } }
        /// <summary>
        /// True when there is no portrait or the portrait does not report IsDying.
        /// </summary>
        public bool CanInvalidate { get { return _combatOrderPortrait == null || !_combatOrderPortrait.IsDying; } }
        public bool IsTurnUnit { get { return _isTurnUnit; } }
        public bool IsDead { get { return _combatOrderPortrait != null && _combatOrderPortrait.IsDead; } }

        public void Clear()
        {
            if (_combatOrderPortrait != null) 
            {
                _combatOrderPortrait.Clear();
                _combatOrderPortrait.ShowTurnIndicator(false);
                _combatOrderPortrait.transform.localPosition = Vector3.zero;
            }
            // With -1 here, a later Set with order 0 still counts as changed until Move copies the
            // order across.
            _previousOrder = -1;
            _order = 0;
            _id = null;
            _action = false;
            _init = false;
        }

        /// <summary>
        /// Only records the id and order; nothing moves until Move is called.
        /// </summary>
        public void Set(string id, int order)
        {
            _id = id;
            Order = order;
        }

        public void Move(Vector3 targetPosition, int slideDownIndex, int slideDownCount, bool slideDown, Action onCompleteCallback)
        {
            if (_combatOrderPortrait != null) {
                if (_init) {
                    // Turn markers and non-slide moves use one tween whose delay grows with
                    // slideDownCount, so a count of 3 waits 0.3 s.
                    if (slideDown == false || _isTurnUnit) {
                        LeanTween.moveLocal(_combatOrderPortrait.gameObject, targetPosition, UNIT_MOVE_TIME)
                            .setOnComplete(onCompleteCallback)
                            .setDelay(0.1f * slideDownCount)
                            .setEase(LeanTweenType.easeOutCubic);
                    } else {
                        // Three legs: drop 80 below the target Y, slide to the target X, then rise
                        // to the target Y. With slideDownIndex 2 the drop starts at 0.2 s, the
                        // slide at 0.3 s and the rise at 0.6 s. Only the last leg fires the
                        // callback.
                        LeanTween.moveLocalY(_combatOrderPortrait.gameObject, targetPosition.y - 80, 0.2f)
                            .setEase(LeanTweenType.easeOutCubic)
                            .setDelay(0.1f * slideDownIndex);
                        LeanTween.moveLocalX(_combatOrderPortrait.gameObject, targetPosition.x, UNIT_MOVE_TIME)
                            .setEase(LeanTweenType.easeOutCubic)
                            .setDelay(0.1f * (slideDownIndex + 1));
                        LeanTween.moveLocalY(_combatOrderPortrait.gameObject, targetPosition.y, 0.2f)
                            .setEase(LeanTweenType.easeOutCubic)
                            .setDelay(0.1f * (slideDownIndex + 1) + UNIT_MOVE_TIME)
                            .setOnComplete(onCompleteCallback);
                    }
                } else {
                    _init = true;
                    _combatOrderPortrait.transform.localPosition = targetPosition;
                }
            }
            // The order is copied even when there is no portrait, so change tracking still
            // advances.
            _previousOrder = _order;
            _action = false;
        }

        public void ShowDeadEffect()
        {
            if (_combatOrderPortrait != null)
            {
                // The Action flag is raised only when there is a portrait to show the effect on.
                _action = true;
                _combatOrderPortrait.Dead();
            }
        }

        public void SetCombatOrderPortrait(string portraitName, UnitType unitType, bool turnOver, bool isFriend, bool canAction)
        {
            if (_combatOrderPortrait == null)
            {
                return;
            }

            // Revives a reused portrait so it no longer shows the dead state before its new
            // content is applied.
            if (_combatOrderPortrait.IsDead)
            {
                _combatOrderPortrait.Alive();
            }
            _combatOrderPortrait.PortraitName = portraitName;
            _combatOrderPortrait.SetTurnText(null);
            _combatOrderPortrait.SetUnitTypeSprite(unitType);
            _combatOrderPortrait.ShowTurnOverSprite(turnOver);
            _combatOrderPortrait.ShowTurnListFrameSprite(false);
            _combatOrderPortrait.ShowFriendIcon(isFriend);
            _combatOrderPortrait.ShowAbnormalStatusSprite(!canAction);
            _isTurnUnit = false;
        }

        public void SetCombatOrderTurn(int turn)
        {
            if (_combatOrderPortrait == null)
            {
                return;
            }
            // The turn marker has no portrait image, and setting _isTurnUnit makes Move use the
            // single straight tween for it.
            _combatOrderPortrait.PortraitName = CorgiConst.NULL_SPRITE;
            _combatOrderPortrait.SetTurnText(turn.ToString());
            _combatOrderPortrait.SetUnitTypeSprite(UnitType.ATTACKER);
            _combatOrderPortrait.ShowTurnOverSprite(false);
            _combatOrderPortrait.ShowTurnListFrameSprite(true);
            _combatOrderPortrait.ShowFriendIcon(false);
            _combatOrderPortrait.ShowAbnormalStatusSprite(false);
            _isTurnUnit = true;
        }

        public bool IsOrderChanged()
        {
            return _order != _previousOrder;
        }

        public bool IsMovingBack()
        {
            // Also true when the order is unchanged: going from 2 to 5 gives true, and from 5 to 2
            // gives false.
            return _order >= _previousOrder;
        }
    }
}
