/*
 * Routes NGUI press and drag events on this object to two scroll views, letting only one axis own
 * a gesture. A press or release is forwarded to each axis's scroll view unless the other axis
 * already owns the gesture. On drag, a diagonal delta is reduced to one axis, and that axis's view
 * is dragged. Releasing clears both locks.
 */
using System;
using UnityEngine;

public class UIAxisDragScrollView : MonoBehaviour
{
    /// <summary>
    /// Minimum absolute delta per axis, applied only while that axis is locked; zero or less
    /// disables it. With x = 5, a delta.x of 3 while dragging X returns early.
    /// </summary>
    public Vector2 deltaOffset = Vector2.zero;

    public UIScrollView scrollViewX;

    public UIScrollView scrollViewY;

    private Transform mTrans;

    private UIScrollView mScrollX;

    private UIScrollView mScrollY;

    private bool mStarted;

    /// <summary>
    /// Set by the first horizontal drag step and cleared on release; while true, the Y view gets no
    /// press or drag.
    /// </summary>
    public bool isDraggingX;

    public bool isDraggingY;

    public UIAxisDragScrollView()
    {
    }

    private void OnEnable()
    {
        this.mTrans = base.transform;
    }

    private void OnPress(bool pressed)
    {
        if (this.scrollViewX && base.enabled && NGUITools.GetActive(base.gameObject) && !this.isDraggingY)
        {
            if (!pressed)
            {
                this.isDraggingX = false;
            }
            this.scrollViewX.Press(pressed);
        }
        if (this.scrollViewY && base.enabled && NGUITools.GetActive(base.gameObject) && !this.isDraggingX)
        {
            if (!pressed)
            {
                this.isDraggingY = false;
            }
            this.scrollViewY.Press(pressed);
        }
        // Clears both locks even when neither branch above ran.
        if (!pressed)
        {
            this.isDraggingX = false;
            this.isDraggingY = false;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (this.isDraggingX && this.deltaOffset.x > 0f)
        {
            if (Math.Abs(delta.x) < this.deltaOffset.x)
            {
                return;
            }
        }
        if (this.isDraggingY && this.deltaOffset.y > 0f)
        {
            if (Math.Abs(delta.y) < this.deltaOffset.y)
            {
                return;
            }
        }
        // Delta (4, -3) with no lock: 4 > 3, so y becomes 0 and X locks. Equal magnitudes fall to
        // Y.
        if (delta.x != 0f && delta.y != 0f)
        {
            if (this.isDraggingX)
            {
                delta.y = 0f;
            }
            else if (this.isDraggingY)
            {
                delta.x = 0f;
            }
            else if (Math.Abs(delta.x) > Math.Abs(delta.y))
            {
                delta.y = 0f;
            }
            else
            {
                delta.x = 0f;
            }
        }
        if (delta.y != 0f && !this.isDraggingX)
        {
            if (this.scrollViewY && NGUITools.GetActive(this))
            {
                this.scrollViewY.Drag();
            }
            this.isDraggingY = true;
        }
        if (delta.x != 0f && !this.isDraggingY)
        {
            if (this.scrollViewX && NGUITools.GetActive(this))
            {
                this.scrollViewX.Drag();
            }
            this.isDraggingX = true;
        }
        // Sent on every step that passes the threshold checks, even when no scroll view is
        // assigned.
        base.gameObject.SendMessage("OnDragging", SendMessageOptions.DontRequireReceiver);
    }

    private void Start()
    {
        this.mStarted = true;
    }
}
