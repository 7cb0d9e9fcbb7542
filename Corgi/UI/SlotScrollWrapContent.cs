/*
 * Recycles a fixed set of SlotGroup children inside an NGUI scroll view so they stand in for a
 * longer list of ItemCount groups. Init caches the panel and scroll view, lays the children out in
 * a row or column itemSize apart, runs WrapContent once and hooks it to the panel's clip movement.
 * On each move, a group that drifts more than half the children's span from the panel center jumps
 * to the other end, and its Index shifts by the child count within 0 to ItemCount - 1. Groups well
 * outside the clip area can also be deactivated.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;
namespace Corgi.UI
{
    public class SlotScrollWrapContent : MonoBehaviour
    {
        protected int _itemCount = 0;
        /// <summary>
        /// Spacing in local units between consecutive groups, also used as the culling margin.
        /// </summary>
        public int itemSize = 100;
        protected Transform mTrans;
        protected UIPanel mPanel;
        protected UIScrollView mScroll;
        protected bool mHorizontal = false;


        protected BetterList<SlotGroup> slotGroupList = new BetterList<SlotGroup>();

        public bool cullContent = true;

        public static int SortSlotGroup(SlotGroup a, SlotGroup b)
        {
            // Nulls sort after non-null groups, two nulls compare equal, and all other pairs are
            // ordered by Index.
            if (a == null || b == null) return (a == null ? 1 : 0) - (b == null ? 1 : 0);
            return a.Index.CompareTo(b.Index);
        }
        public int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }

        protected virtual void Start()
        {
        }

        public void Init()
        {
            // Start is empty, so nothing wraps until Init is called; onClipMove then reruns
            // WrapContent on every scroll.
            SortBasedOnScrollMovement();
            WrapContent();
            if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
        }

        protected virtual void OnMove(UIPanel panel)
        {
            WrapContent();
        }

        public void SortBasedOnScrollMovement()
        {
            // Stops before any layout if no scroll view is found or its movement is neither
            // horizontal nor vertical.
            if (!CacheScrollView()) return;
            CacheSlotGroup();		//slotgroup cache
            ResetChildPositions();
        }

        protected bool CacheSlotGroup()
        {
            if (mTrans == null) return false;

            bool ret = true;

            slotGroupList.Clear();

            // One entry per child in child order; a child without a SlotGroup adds null, which
            // later loops skip.
            for (int i = 0; i < mTrans.childCount; ++i)
            {
                Transform t = mTrans.GetChild(i);

                if (t != null)
                {
                    slotGroupList.Add(t.GetComponent<SlotGroup>());
                }
                else
                {
                    slotGroupList.Add(null);
                    ret = false;
                }
            }
            return ret;
        }

        protected bool CacheScrollView()
        {
            mTrans = transform;
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            mScroll = mPanel.GetComponent<UIScrollView>();
            if (mScroll == null) return false;

            if (mScroll.movement == UIScrollView.Movement.Horizontal)
            {
                mHorizontal = true;
            }
            else if (mScroll.movement == UIScrollView.Movement.Vertical)
            {
                mHorizontal = false;
            }
            else
            {
                return false;
            }
            return true;
        }

        void ResetChildPositions()
        {
            for (int i = 0; i < slotGroupList.size; ++i)
            {
                Transform t = slotGroupList[i] != null ? slotGroupList[i].transform : null;

                if (t != null)
                {

                    // E.g. itemSize 100 puts child 2 at x = 200 horizontally or y = -200
                    // vertically, since vertical lists grow downwards.
                    float pos = i * itemSize;
                    t.localPosition = mHorizontal ? new Vector3(pos, 0f, 0f) : new Vector3(0f, -pos, 0f);
                }
            }
        }

        public void WrapContent()
        {
            bool changed = false;

            // Half the span of all groups: with 6 groups of size 100 it is 300, so a group farther
            // than 300 from the panel center is moved by the full 600.
            float extents = itemSize * slotGroupList.size * 0.5f;

            Vector3[] corners = mPanel.worldCorners;

            for (int i = 0; i < 4; ++i)
            {
                Vector3 v = corners[i];
                // Panel corners are brought into this transform's local space so they compare with
                // the groups' local positions; corners 0 and 2 are opposite, and their midpoint is
                // the center.
                v = mTrans.InverseTransformPoint(v);
                corners[i] = v;
            }

            Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

            if (mHorizontal)
            {
                float min = corners[0].x - itemSize;
                float max = corners[2].x + itemSize;

                for (int i = 0; i < slotGroupList.size; ++i)
                {
                    Transform t = slotGroupList[i] != null ? slotGroupList[i].transform : null;

                    if (t == null)
                    {
                        continue;
                    }

                    Vector3 localPos = t.localPosition;
                    float distance = localPos.x - center.x;

                    if (distance < -extents)
                    {
                        // A group left of the window moves right and takes a later index (Index
                        // plus the group count); it stays put when that index falls outside
                        // ItemCount.
                        if (UpdateItem(t, i, false))
                        {
                            t.localPosition += new Vector3(extents * 2f, 0f, 0f);
                            distance = t.localPosition.x - center.x;
                            changed = true;
                        }
                    }
                    else if (distance > extents)
                    {
                        if (UpdateItem(t, i, true))
                        {
                            t.localPosition -= new Vector3(extents * 2f, 0f, 0f);
                            distance = t.localPosition.x - center.x;
                            changed = true;
                        }
                    }

                    if (cullContent)
                    {
                        // Culling measures the position against the clip offset and allows one
                        // itemSize of margin beyond the panel; a group that is being pressed is
                        // not toggled.
                        distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                        if (!UICamera.IsPressed(t.gameObject))
                        {
                            NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                        }
                    }
                }
            }
            else
            {
                float min = corners[0].y - itemSize;
                float max = corners[2].y + itemSize;

                for (int i = 0; i < slotGroupList.size; ++i)
                {
                    Transform t = slotGroupList[i] != null ? slotGroupList[i].transform : null;

                    if (t == null)
                    {
                        continue;
                    }

                    Vector3 localPos = t.localPosition;

                    float distance = localPos.y - center.y;

                    if (distance < -extents)
                    {
                        // Vertically the directions flip: a group below the window moves up and
                        // takes an earlier index, and one above moves down to a later one.
                        if (UpdateItem(t, i, true))
                        {
                            t.localPosition += new Vector3(0f, extents * 2f, 0f);
                            distance = t.localPosition.y - center.y;
                            changed = true;
                        }
                    }
                    else if (distance > extents)
                    {
                        if (UpdateItem(t, i, false))
                        {
                            t.localPosition -= new Vector3(0f, extents * 2f, 0f);
                            distance = t.localPosition.y - center.y;
                            changed = true;
                        }
                    }

                    if (cullContent)
                    {
                        distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                        if (!UICamera.IsPressed(t.gameObject))
                        {
                            NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                        }
                    }
                }
            }
            if (changed)
            {
                // Re-sorting by Index keeps slotGroupList in logical order after groups swap ends;
                // list positions then no longer follow child order.
                slotGroupList.Sort(SortSlotGroup);
            }
        }

        int GetSlotGroupIndex(int i)
        {
            // Returns -1 for a position past the list.
            if (slotGroupList.size > i)
            {
                return slotGroupList[i].Index;
            }

            return -1;
        }

        /// <summary>
        /// Shifts the slot group's index by one page of groups.
        /// </summary>
        /// <param name="moveToFirst">true to move towards the start of the list</param>
        protected virtual bool UpdateItem(Transform item, int index, bool moveToFirst)
        {
            if (GetSlotGroupIndex(index) != -1)
            {
                // E.g. Index 2 with 6 groups becomes 8 when moving forward or -4 backward; -4 is
                // rejected, and 8 is kept only if ItemCount exceeds 8.
                int realIndex = slotGroupList[index].Index + (!moveToFirst ? slotGroupList.size : -slotGroupList.size);

                if (realIndex >= 0 && realIndex < ItemCount)
                {
                    slotGroupList[index].Index = realIndex;
                    return true;
                }
            }

            return false;
        }
    }
}
