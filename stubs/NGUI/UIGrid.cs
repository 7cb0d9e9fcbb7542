// Stand-in for NGUI's layout components: UIGrid (fixed cells), UITable (cells sized to their content) and UIWrapContent
// (a few children reused along a long scrolled list).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells of a fixed size, in rows or columns.</summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }

	public Arrangement arrangement = Arrangement.Horizontal;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	/// <summary>Cells per row (per column when vertical); 0: all on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;

	bool mReposition;

	/// <summary>Set to lay the children out on the next frame.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (mReposition)
			Reposition();
	}

	/// <summary>The children that take a cell, in layout order.</summary>
	public List<Transform> GetChildList()
	{
		return ChildList(transform, hideInactive);
	}

	/// <summary>A layout's children in order, the inactive ones left out when hideInactive is set.</summary>
	internal static List<Transform> ChildList(Transform parent, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
				list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	/// <summary>Lays the other children out as if t were not there; true when t was one of them.</summary>
	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (!list.Remove(t))
			return false;
		ResetPosition(list);
		return true;
	}

	/// <summary>Lays the children out now.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		ResetPosition(GetChildList());
		if (onReposition != null)
			onReposition();
	}

	void ResetPosition(List<Transform> list)
	{
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Vertical
				? new Vector3(cellWidth * y, -cellHeight * x, z)
				: new Vector3(cellWidth * x, -cellHeight * y, z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
		if (pivot == UIWidget.Pivot.TopLeft || list.Count == 0)
			return;
		// Shift so the pivot of the laid-out block sits at the grid's origin.
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float width = (arrangement == Arrangement.Vertical ? maxY : maxX) * cellWidth;
		float height = (arrangement == Arrangement.Vertical ? maxX : maxY) * cellHeight;
		float fx = width * po.x;
		float fy = -height * (1f - po.y);
		foreach (Transform t in list)
		{
			Vector3 p = t.localPosition;
			p.x -= fx;
			p.y -= fy;
			t.localPosition = p;
		}
	}
}

/// <summary>Lays its children out in rows and columns sized to the widgets each child holds.</summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction { Down, Up }

	/// <summary>Cells per row; 0: one row.</summary>
	public int columns;
	public Direction direction = Direction.Down;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	bool mReposition;

	/// <summary>Set to lay the children out on the next frame.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void LateUpdate()
	{
		if (mReposition)
			Reposition();
	}

	public List<Transform> GetChildList()
	{
		return UIGrid.ChildList(transform, hideInactive);
	}

	/// <summary>Lays the children out now: each cell as wide as its column's widest child and as high as its row's highest.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int n = list.Count;
		int cols = columns > 0 ? columns : Math.Max(n, 1);
		int rows = (n + cols - 1) / cols;
		Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[Math.Max(rows, 1)];
		for (int i = 0; i < n; i++)
		{
			NGUIMath.WidgetExtent(list[i], list[i], out mins[i], out maxs[i]);
			colWidth[i % cols] = Math.Max(colWidth[i % cols], maxs[i].x - mins[i].x);
			rowHeight[i / cols] = Math.Max(rowHeight[i / cols], maxs[i].y - mins[i].y);
		}
		float xOffset = 0f, yOffset = 0f;
		for (int i = 0; i < n; i++)
		{
			int col = i % cols;
			Transform t = list[i];
			Vector3 p = t.localPosition;
			// The child's content starts at the cell's left edge, its top at the row's top (bottom when going up).
			p.x = xOffset + padding.x - mins[i].x;
			if (direction == Direction.Down)
				p.y = -(yOffset + padding.y) - maxs[i].y;
			else
				p.y = yOffset + padding.y - mins[i].y;
			t.localPosition = p;
			xOffset += colWidth[col] + padding.x * 2f;
			if (col == cols - 1)
			{
				xOffset = 0f;
				yOffset += rowHeight[i / cols] + padding.y * 2f;
			}
		}
		if (onReposition != null)
			onReposition();
	}
}

/// <summary>
/// Keeps a few children covering a long list in a scroll view: children that scroll out past one end move to the other,
/// and onInitializeItem tells the list which entry (realIndex) a child now shows. Horizontal lists run rightwards with
/// realIndex = x / itemSize; vertical lists run downwards with realIndex = y / itemSize (0, -1, -2, ...). minIndex and
/// maxIndex bound realIndex (equal: no bound).
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	/// <summary>While set, the next WrapContent initializes every child, moved or not.</summary>
	public bool mFirstTime = true;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null)
			mScroll.panel.onClipMove = OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel)
	{
		WrapContent();
	}

	/// <summary>Orders the children by their place along the scroll direction and lays them out from the start.</summary>
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView())
			return;
		CollectChildren();
		if (mHorizontal)
			NGUIMath.StableSort(mChildren, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else
			NGUIMath.StableSort(mChildren, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
		mFirstTime = true;
		WrapContent();
	}

	/// <summary>Orders the children by name and lays them out from the start.</summary>
	public void SortAlphabetically()
	{
		if (!CacheScrollView())
			return;
		CollectChildren();
		NGUIMath.StableSort(mChildren, (a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
		mFirstTime = true;
		WrapContent();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; i++)
			mChildren.Add(mTrans.GetChild(i));
	}

	protected bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.gameObject.FindComponent(typeof(UIScrollView)) as UIScrollView : null;
		if (mScroll == null)
			return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal)
			mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical)
			mHorizontal = false;
		else
			return false;
		return true;
	}

	/// <summary>Puts child i at i * itemSize along the scroll direction.</summary>
	public void ResetChildPositions()
	{
		if (mTrans == null && !CacheScrollView())
			return;
		if (mChildren.Count == 0)
			CollectChildren();
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			if (t == null)
				continue;
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	bool InRange(int realIndex)
	{
		return minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex);
	}

	/// <summary>Moves children that scrolled out past one end to the other and initializes the ones that moved.</summary>
	public void WrapContent()
	{
		if (mPanel == null && !CacheScrollView())
			return;
		if (mChildren.Count == 0)
			CollectChildren();
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; i++)
			corners[i] = mTrans.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		float ext2 = extents * 2f;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			if (t == null)
				continue;
			float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
			Vector3 shift = mHorizontal ? new Vector3(ext2, 0f, 0f) : new Vector3(0f, ext2, 0f);
			bool moved = false;
			if (distance < -extents)
			{
				if (InRange(RealIndex(t.localPosition + shift)))
				{
					t.localPosition += shift;
					moved = true;
				}
			}
			else if (distance > extents)
			{
				if (InRange(RealIndex(t.localPosition - shift)))
				{
					t.localPosition -= shift;
					moved = true;
				}
			}
			if (moved || mFirstTime)
			{
				int realIndex = RealIndex(t.localPosition);
				if (InRange(realIndex))
					UpdateItem(t, i, realIndex);
			}
			if (cullContent)
			{
				float d = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
				float min = (mHorizontal ? corners[0].x : corners[0].y) - itemSize - (mHorizontal ? center.x : center.y);
				float max = (mHorizontal ? corners[2].x : corners[2].y) + itemSize - (mHorizontal ? center.x : center.y);
				if (!UICamera.IsPressed(t.gameObject))
					NGUITools.SetActive(t.gameObject, d > min && d < max, false);
			}
		}
		mFirstTime = false;
	}

	int RealIndex(Vector3 localPosition)
	{
		return mHorizontal ? Mathf.RoundToInt(localPosition.x / itemSize) : Mathf.RoundToInt(localPosition.y / itemSize);
	}

	protected virtual void UpdateItem(Transform item, int index, int realIndex)
	{
		if (onInitializeItem != null)
			onInitializeItem(item.gameObject, index, realIndex);
	}
}
