// Stand-in for NGUI's panels and scrolling: UIPanel, UIRoot, UIScrollView, UIDragScrollView, SpringPanel, UICenterOnChild.
// Scrolling moves the panel's transform and shifts its clip offset the other way, so the clip area stays put.
using System;
using UnityEngine;

/// <summary>A group of widgets with a common alpha and depth, optionally clipped to a region.</summary>
public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public delegate void OnClippingMoved(UIPanel panel);

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>Called whenever the clip offset moves (the panel scrolled).</summary>
	public OnClippingMoved onClipMove;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>The clip area before scrolling: centre x, y and size z, w in the panel's space.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value)
				return;
			mClipOffset = value;
			if (onClipMove != null)
				onClipMove(this);
		}
	}

	/// <summary>The clip area as scrolled: the base region moved by the clip offset.</summary>
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	/// <summary>The clip area as scrolled (older name); setting it sets the base region.</summary>
	public Vector4 clipRange
	{
		get { return finalClipRegion; }
		set { mClipRange = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}

	/// <summary>The visible area's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector4 c = finalClipRegion;
			if (mClipping == Clipping.None)
				c = new Vector4(0f, 0f, Screen.width, Screen.height);
			float x0 = c.x - 0.5f * c.z, y0 = c.y - 0.5f * c.w, x1 = x0 + c.z, y1 = y0 + c.w;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f), t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f) };
		}
	}

	/// <summary>Moves the content by rel in the panel's parent space, keeping the clip area where it is.</summary>
	internal void MoveContent(Vector3 rel)
	{
		Transform t = transform;
		t.localPosition += rel;
		clipOffset = new Vector2(mClipOffset.x - rel.x, mClipOffset.y - rel.y);
	}
}

/// <summary>The top of an NGUI hierarchy.</summary>
public class UIRoot : MonoBehaviour { }

/// <summary>Scrolls its panel's content (the widgets under it) within the panel's clip area.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;

	UIPanel mPanel;
	bool mPressed;
	bool mDragging;
	bool mBoundsValid;
	Vector3 mMin, mMax;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
				mPanel = gameObject.FindComponent(typeof(UIPanel)) as UIPanel;
			return mPanel;
		}
	}

	public bool isDragging { get { return mPressed && mDragging; } }

	public bool shouldMoveHorizontally
	{
		get { Vector4 c = ClipRegion(); return (mMax.x - mMin.x) > c.z + 0.001f; }
	}

	public bool shouldMoveVertically
	{
		get { Vector4 c = ClipRegion(); return (mMax.y - mMin.y) > c.w + 0.001f; }
	}

	/// <summary>Makes the next placement measure the content again.</summary>
	public void InvalidateBounds() { mBoundsValid = false; }

	Vector4 ClipRegion()
	{
		CalculateBounds();
		UIPanel p = panel;
		return p != null ? p.finalClipRegion : new Vector4(0f, 0f, Screen.width, Screen.height);
	}

	// The content's extent in the panel's own space: every active widget under the scroll view.
	void CalculateBounds()
	{
		if (mBoundsValid)
			return;
		mBoundsValid = true;
		bool any = false;
		mMin = mMax = Vector3.zero;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 v = transform.InverseTransformPoint(corner);
				if (!any)
				{
					mMin = mMax = v;
					any = true;
				}
				else
				{
					mMin = Vector3.Min(mMin, v);
					mMax = Vector3.Max(mMax, v);
				}
			}
		}
	}

	/// <summary>
	/// Scrolls to a place in the content: x 0 shows its left edge, 1 its right edge; y 0 its top, 1 its bottom
	/// (only along the scroll view's movement).
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null)
			return;
		mBoundsValid = false;
		CalculateBounds();
		Vector4 b = p.baseClipRegion;
		Vector2 offset = p.clipOffset;
		float ox0 = mMin.x - (b.x - 0.5f * b.z), ox1 = mMax.x - (b.x + 0.5f * b.z);
		float oy0 = mMax.y - (b.y + 0.5f * b.w), oy1 = mMin.y - (b.y - 0.5f * b.w);
		Vector2 target = offset;
		if (movement != Movement.Vertical)
			target.x = ox0 + (ox1 - ox0) * x;
		if (movement != Movement.Horizontal)
			target.y = oy0 + (oy1 - oy0) * y;
		Vector2 delta = target - offset;
		p.MoveContent(new Vector3(-delta.x, -delta.y, 0f));
	}

	/// <summary>Scrolls to where the content's pivot corner shows.</summary>
	public void ResetPosition()
	{
		if (!NGUITools.GetActive(this))
			return;
		mBoundsValid = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
	}

	/// <summary>Moves the content by rel (panel-parent space).</summary>
	public void MoveRelative(Vector3 relative)
	{
		UIPanel p = panel;
		if (p != null)
			p.MoveContent(relative);
	}

	/// <summary>A touch went down (true) or up (false) on the content.</summary>
	public void Press(bool pressed)
	{
		mPressed = pressed;
		if (!pressed && mDragging)
		{
			mDragging = false;
			if (onDragFinished != null)
				onDragFinished();
		}
	}

	/// <summary>The pressed touch moved: starts a drag (the touch's motion itself is not simulated).</summary>
	public void Drag()
	{
		if (!mPressed || mDragging)
			return;
		mDragging = true;
		if (onDragStarted != null)
			onDragStarted();
	}
}

/// <summary>Forwards presses and drags on its object to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView Target
	{
		get
		{
			if (scrollView == null)
				scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			return scrollView;
		}
	}

	void OnPress(bool pressed)
	{
		if (enabled && Target != null)
			Target.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && Target != null)
			Target.Drag();
	}
}

/// <summary>Moves a panel's content towards a target position over the frames, then reports that it arrived.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	/// <summary>Starts (or redirects) the spring on the panel's object.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.FindComponent(typeof(SpringPanel)) as SpringPanel;
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		UIPanel panel = gameObject.FindComponent(typeof(UIPanel)) as UIPanel;
		Vector3 before = transform.localPosition;
		float f = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 after = Vector3.Lerp(before, target, f);
		bool arrived = (after - target).sqrMagnitude < 0.0001f;
		if (arrived)
			after = target;
		if (panel != null)
			panel.MoveContent(after - before);
		else
			transform.localPosition = after;
		if (arrived)
		{
			enabled = false;
			OnFinished done = onFinished;
			if (done != null)
				done();
		}
	}
}

/// <summary>Centres the scroll view on the child of this object (a grid or table) nearest to the view's centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;
	/// <summary>Called with the new centred object when centring moves to a later child.</summary>
	public OnCenterCallback onNextPage;
	/// <summary>Called with the new centred object when centring moves to an earlier child.</summary>
	public OnCenterCallback onPrevPage;

	UIScrollView mScrollView;
	GameObject mCenteredObject;
	bool mStarted;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		mStarted = true;
		Recenter();
	}

	void OnEnable()
	{
		if (mStarted)
			Recenter();
	}

	void OnDragFinished()
	{
		if (enabled)
			Recenter();
	}

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView != null)
				mScrollView.onDragFinished += OnDragFinished;
		}
		return mScrollView != null && mScrollView.panel != null;
	}

	Vector3 PanelCenter()
	{
		Vector4 c = mScrollView.panel.finalClipRegion;
		return new Vector3(c.x, c.y, 0f);
	}

	/// <summary>Centres on the child nearest to the view's centre.</summary>
	public void Recenter()
	{
		if (!FindScrollView())
			return;
		Transform panelTrans = mScrollView.panel.cachedTransform;
		Vector3 center = PanelCenter();
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy)
				continue;
			Vector3 d = panelTrans.InverseTransformPoint(child.position) - center;
			d.z = 0f;
			if (d.sqrMagnitude < min)
			{
				min = d.sqrMagnitude;
				closest = child;
			}
		}
		CenterOn(closest);
	}

	/// <summary>Springs the scroll view so target sits at the view's centre.</summary>
	public void CenterOn(Transform target)
	{
		GameObject previous = mCenteredObject;
		if (target == null || !FindScrollView())
		{
			mCenteredObject = null;
		}
		else
		{
			UIPanel panel = mScrollView.panel;
			Transform panelTrans = panel.cachedTransform;
			Vector3 offset = panelTrans.InverseTransformPoint(target.position) - PanelCenter();
			offset.z = 0f;
			if (mScrollView.movement == UIScrollView.Movement.Horizontal)
				offset.y = 0f;
			else if (mScrollView.movement == UIScrollView.Movement.Vertical)
				offset.x = 0f;
			mCenteredObject = target.gameObject;
			SpringPanel sp = SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, springStrength);
			sp.onFinished = onFinished;
		}
		if (onCenter != null)
			onCenter(mCenteredObject);
		if (previous != null && mCenteredObject != null && previous != mCenteredObject && previous.transform.parent == transform)
		{
			if (mCenteredObject.transform.GetSiblingIndex() > previous.transform.GetSiblingIndex())
			{
				if (onNextPage != null)
					onNextPage(mCenteredObject);
			}
			else if (onPrevPage != null)
			{
				onPrevPage(mCenteredObject);
			}
		}
	}
}
